using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Common.Device;
using RalveTor.Communicator;
using Stubs;
using Xunit;

namespace SelleZo.Tests
{
	/// <summary>
	/// The workspace window's jobs through WorkSpace and DBManager as MainForm joins them: the first
	/// plug-in (LH1) over the Serial connector on COM15, with the controller stand-in at slave 1.
	/// </summary>
	[Collection("Forms")]
	public class WorkSpaceTests : IDisposable
	{
		private readonly string _path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

		private readonly StandIn _standIn = new StandIn(15, "LH1-WS", "40001=1", "40008=1", "40063=1", "40065=4", "40201=1234", "30101=567");

		private readonly WorkSpace _workSpace = new WorkSpace();

		private readonly IDeviceInfo _info;

		public WorkSpaceTests()
		{
			if (!DeviceManager.IsInitialized)
			{
				DeviceManager.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Devices"), SearchOption.TopDirectoryOnly);
			}
			_info = DeviceManager.Devices.First();
			((dynamic)_info).Config.Serial.PortNo = 15;
			// As MainForm.SetWorkSpace starts a workspace on the chosen connector.
			_workSpace.Communicator.CommunicationType = CommunicateType.Serial;
			_workSpace.Communicator.StartComm();
		}

		public void Dispose()
		{
			// The queue runs in order: once this runs, no read is cut off by the close, whose
			// abort would leave an error box open for the next test.
			var drained = false;
			_workSpace.AddQue(comm => drained = true);
			WaitFor(() => drained);
			_workSpace.Close();
			_standIn.Dispose();
		}

		/// <summary>A device joined to the workspace as a search result is.</summary>
		private IDevice Join(WorkSpace workSpace, int address, string name)
		{
			var device = _info.CreateDevice(address, name, "LH1");
			workSpace.Devices.Add(device);
			device.Initialize(workSpace);
			device.Setup();
			return device;
		}

		/// <summary>
		/// Runs a job, answering the message boxes it shows (closing them when no answer is given),
		/// and returns their texts.
		/// </summary>
		private static string Answered(Action job, DialogResult answer = DialogResult.None)
		{
			var texts = new StringBuilder();
			using (var timer = new System.Windows.Forms.Timer { Interval = 100 })
			{
				timer.Tick += (sender, e) =>
				{
					foreach (var box in Application.OpenForms.Cast<Form>().Where(r => r.GetType().Name.Contains("MessageBox")).ToArray())
					{
						texts.AppendLine(string.Join(" ", box.Controls.Cast<Control>().Select(r => r.Text)) + box.Text);
						if (answer == DialogResult.None) { box.Close(); } else { box.DialogResult = answer; }
					}
				};
				timer.Start();
				job();
			}
			return texts.ToString();
		}

		/// <summary>
		/// Shows the workspace with its list and tree filled; the list keeps its selection as on
		/// screen only in a shown window.
		/// </summary>
		private Form ShownInAWindow()
		{
			var host = new Form();
			host.Controls.Add(_workSpace);
			host.Show();
			_workSpace.UpdateDeviceList();
			_workSpace.UpdateNodes();
			return host;
		}

		private static void Press(object control, string name)
		{
			control.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { null, EventArgs.Empty });
		}

		private static void WaitFor(Func<bool> condition)
		{
			for (var i = 0; i < 100 && !condition(); i++)
			{
				Application.DoEvents();
				Thread.Sleep(100);
			}
		}

		[Fact]
		public void SavedWorkSpaceLoadsBackWithBothDevicesAndTheirValues()
		{
			var boiler = Join(_workSpace, 1, "Boiler");
			Join(_workSpace, 2, "Oven").Collection[40201].Data = new byte[] { 0x03, 0x09 };
			boiler.Collection[40201].Data = new byte[] { 0x01, 0x2C };

			Answered(() => _workSpace.SaveTo(_path));
			WorkSpace loaded = null;
			Answered(() => loaded = WorkSpace.LoadFrom(_path));

			Assert.Equal(_path, loaded.SavePath);
			Assert.Equal(new[] { "1 Boiler", "2 Oven" }, loaded.Devices.OrderBy(r => r.Address).Select(r => $"{r.Address} {r.NodeName}"));
			Assert.Equal(new byte[] { 0x01, 0x2C }, loaded.Devices.Single(r => r.Address == 1).Collection[40201].Data);
			Assert.Equal(new byte[] { 0x03, 0x09 }, loaded.Devices.Single(r => r.Address == 2).Collection[40201].Data);
			Assert.Equal(2, loaded.Node.Nodes.Count);
			loaded.Close();
		}

		[Fact]
		public void UpAndDownMoveTheSelectedDeviceInTheDevicesAndTheTree()
		{
			Join(_workSpace, 1, "Boiler");
			Join(_workSpace, 2, "Oven");
			using (ShownInAWindow())
			{
				Func<string> order = () => string.Join(" ", _workSpace.Devices.Select(r => r.NodeName)) + " / " + string.Join(" ", _workSpace.Node.Nodes.Cast<TreeNode>().Select(r => r.Text));

				// The first device is selected; Down moves it last, and there Down changes nothing.
				Press(_workSpace, "DownStripButton_Click");
				Press(_workSpace, "DownStripButton_Click");
				Assert.Equal("Oven Boiler / Oven Boiler", order());

				// Boiler stays selected: Up brings it back first, and there Up changes nothing.
				Press(_workSpace, "UpStripButton_Click");
				Press(_workSpace, "UpStripButton_Click");
				Assert.Equal("Boiler Oven / Boiler Oven", order());
			}
		}

		[Fact]
		public void AddGivesADeviceAtTheFreeAddressAndRemoveTakesItOff()
		{
			Join(_workSpace, 1, "Boiler");
			using (ShownInAWindow())
			{
				Func<string> rows = () => string.Join(" ", _workSpace.Devices.Select(r => r.Address)) + " / " + _workSpace.Node.Nodes.Count;

				// Address 1 is taken, so Add gives 2 and selects it; the read it offers is declined.
				Answered(() => Press(_workSpace, "AddStripButton_Click"));
				Assert.Equal("1 2 / 2", rows());

				Answered(() => Press(_workSpace, "RemoveStripButton_Click"), DialogResult.OK);
				Assert.Equal("1 / 1", rows());
			}
		}

		[Fact]
		public void SearchAndReadThatFindsNoDeviceEmptiesTheListAndTheTreeWithTheDevices()
		{
			Join(_workSpace, 1, "Boiler");
			Join(_workSpace, 2, "Oven");
			using (ShownInAWindow())
			{
				// The controller stops answering, so the probe at address 1 finds nothing.
				_standIn.Controller.Dispose();
				Answered(() => _workSpace.SearchAndRead());

				Assert.Empty(_workSpace.Devices);
				Assert.Empty(((ListView)_workSpace.Controls.Find("devicesListView", true).Single()).Items);
				Assert.Empty(_workSpace.Node.Nodes);
			}
		}

		[Fact]
		public void AllWriteSendsTheEditedValueToTheController()
		{
			var device = Join(_workSpace, 1, "Boiler");
			// The model the controller reports, as a read leaves it, so the write is not questioned.
			device.Model = "LH1-WS";
			device.Collection[40201].SetValue(55.5);

			Assert.Equal("", Answered(() => _workSpace.AllWriteDevice()));
			Assert.Equal(555, _standIn.Controller[40201]);
		}

		[Fact]
		public void MonitorShowsThePVAndRunReadyWritesTheConfirmedState()
		{
			var device = Join(_workSpace, 1, "Boiler");
			using (var host = new Form())
			{
				host.Controls.Add((Control)device);
				host.Show();
				var grid = (C1.Win.C1FlexGrid.C1FlexGrid)((Control)device).Controls.Find("flexgrid", true).Single();

				Press(device, "MonitorButton_Click");
				WaitFor(() => grid.GetDataDisplay(1, 1) == "56.7");
				Assert.Equal("56.7", grid.GetDataDisplay(1, 1));

				// RUN (0) turns to READY (1) once the question is answered Yes.
				Answered(() => Press(device, "RunReadyButton_Click"), DialogResult.Yes);
				WaitFor(() => _standIn.Controller[49510] == 1);
				Assert.Equal(1, _standIn.Controller[49510]);
				Press(device, "MonitorButton_Click");
			}
		}

		[Fact]
		public void AllReadFillsTheDevicesFromTheController()
		{
			var device = Join(_workSpace, 1, "Boiler");

			var boxes = Answered(() => _workSpace.AllReadDevice());

			Assert.Equal("", boxes);
			Assert.Equal("LH1-WS", device.Model);
			Assert.Equal(123.4, device.Collection[40201].Value);
		}

		[Fact]
		public void PanelReadInTheWorkSpaceReachesTheController()
		{
			var device = Join(_workSpace, 1, "Boiler");
			var panel = device.Children.Single(r => r.GetType().Name == "SettingPanel");

			// The panel's Read button hands its request to the device, which raises it to the workspace.
			Press(panel, "ReadButton_Click");
			WaitFor(() => device.Model == "LH1-WS");

			Assert.Equal("LH1-WS", device.Model);
			Assert.Equal(123.4, device.Collection[40201].Value);
		}

		[Fact]
		public void CsvHoldsEachDevicesLinesFollowedByABlankLine()
		{
			var boiler = Join(_workSpace, 1, "Boiler");
			var oven = Join(_workSpace, 2, "Oven");

			_workSpace.SaveCSV(_path);

			Assert.Equal(boiler.ToCSV().Concat(new[] { "" }).Concat(oven.ToCSV()).Concat(new[] { "" }), File.ReadAllLines(_path, Encoding.GetEncoding("Shift-JIS")));
			Assert.Contains("2,Oven,LH1", File.ReadAllLines(_path, Encoding.GetEncoding("Shift-JIS")));
		}
	}
}
