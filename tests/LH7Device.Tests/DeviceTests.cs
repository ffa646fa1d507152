using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Common.Device;
using LH7Device.Node;
using RalveTor.Communicator;
using Stubs;
using Xunit;

namespace LH7Device.Tests
{
	/// <summary>
	/// The plug-in's device and panels against the controller stand-in on COM13, over the
	/// engineering link its DeviceInfo creates.
	/// </summary>
	public class DeviceTests
	{
		private const int Port = 13;

		private static Device CreateDevice(bool factoryMode = false)
		{
			var device = (Device)new DeviceInfo().CreateDevice();
			device.FactoryMode = factoryMode;
			device.Setup();
			return device;
		}

		private static ICommunication CreateLink()
		{
			var info = new DeviceInfo();
			info.Config.Engineering.PortNo = Port;
			return info.Create(CommunicateType.Engineering);
		}

		/// <summary>
		/// Runs a private job of a panel, as its button would queue it.
		/// </summary>
		private static void Run(object panel, string job, params object[] args)
		{
			try
			{
				panel.GetType().GetMethod(job, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(panel, args);
			}
			catch (TargetInvocationException ex)
			{
				throw ex.InnerException;
			}
		}

		[Fact]
		public void ReadAllFillsTheInformationGridsModelAndSerial()
		{
			using (new StandIn(Port, "LH7-0123", "49558:SN1234567890"))
			using (var comm = CreateLink())
			{
				var device = CreateDevice();
				device.ReadAll(comm);

				Assert.Equal("LH7-0123", device.Model);
				var grid = (C1FlexGrid)device.Controls.Find("infomationGrid", true).Single();
				Assert.Equal("LH7-0123", grid[1, 1].ToString());
				Assert.Equal("SN1234567890", grid[2, 1].ToString());
			}
		}

		[Fact]
		public void WriteAllSendsTheDevicesRecordsAfterCheckingItsStationNumber()
		{
			using (var standIn = new StandIn(Port, "LH7-0123", "40002=1"))
			using (var comm = CreateLink())
			{
				var device = CreateDevice();
				device.ReadAll(comm);
				device.Collection[40003].SetValue(2);
				device.Collection[40151].SetValue(1);
				device.WriteAll(comm);

				Assert.Equal(2, standIn.Controller[40003]);
				Assert.Equal(1, standIn.Controller[40151]);
				Assert.Equal("LH7-0123", Text(standIn.Controller, 49551, 7));
			}
		}

		/// <summary>
		/// Runs the job on this thread while a timer closes each message box it shows, which
		/// answers Cancel, and returns how many were closed.
		/// </summary>
		private static int CancelPrompts(Action job)
		{
			var closed = 0;
			using (var timer = new Timer { Interval = 200 })
			{
				timer.Tick += (sender, e) => Application.OpenForms.Cast<Form>().ToList().ForEach(r => { r.Close(); closed++; });
				timer.Start();
				job();
			}
			return closed;
		}

		[Fact]
		public void WriteAllAsksBeforeWritingToAnotherSeriesOrStation()
		{
			using (var standIn = new StandIn(Port, "LH5-0123", "40002=1"))
			using (var comm = CreateLink())
			{
				// Called on the UI thread, as a panel's own job would be: the prompt is shown and
				// its Cancel writes nothing.
				var device = CreateDevice();
				device.Model = "LH7-0123";
				device.Collection[40003].SetValue(2);
				Assert.Equal(1, CancelPrompts(() => device.WriteAll(comm)));
				Assert.Equal(0, standIn.Controller[40003]);

				// The station number differs, with no panel to show the prompt on.
				standIn.Controller[40002] = 2;
				Assert.Equal(1, CancelPrompts(() => Assert.False(new ParameterManager().ValidateDevice(comm, 1, "LH5-0123", null))));
			}
		}

		[Fact]
		public void ReadDeviceReadsConsecutiveRegistersInOneFrame()
		{
			using (new StandIn(Port, "LH7-0123", "40001=1,2,3", "40010=9"))
			using (var comm = CreateLink())
			{
				var manager = new ParameterManager();
				manager.Parameters.AddRange(new[] { 40001, 40002, 40003, 40010 }.Select(r => new ParameterEntry(r, 0x03, 0x06)));
				var frames = new List<string>();
				manager.ReadDevice(comm, 1, null, (count, text) => frames.Add(text));

				Assert.Equal(new[] { "40001...", "40010..." }, frames);
				Assert.Equal(new[] { 1, 2, 3, 9 }, manager.Parameters.Select(r => (int)BitConverter.ToUInt16(r.Data, 0)));
			}
		}

		[Fact]
		public void SetupLeavesOnlyTheCurrentPanelsInTheTree()
		{
			var device = CreateDevice(true);
			var factory = device.Children.OfType<FactoryMode>().Single();

			// Factory mode switched off: its panel leaves the tree and is disposed.
			device.FactoryMode = false;
			device.Setup();
			Assert.True(factory.IsDisposed);
			Assert.Equal(device.Children.Select(r => r.Node), device.Node.Nodes.Cast<TreeNode>());

			// Cleared and set up again: only the new panels' nodes are under the device.
			device.Clear();
			device.Setup();
			Assert.Equal(device.Children.Select(r => r.Node), device.Node.Nodes.Cast<TreeNode>());
		}

		[Fact]
		public void SettingPanelWritesOnlyTheEditedValues()
		{
			using (var standIn = new StandIn(Port, "LH7-0123", "40003=2,3"))
			using (var comm = CreateLink())
			{
				var device = CreateDevice();
				var panel = device.Children.OfType<SettingPanel>().Single();
				Run(panel, "Read", comm);
				Assert.Equal(3, device.Collection[40004].DigitValue);

				// The baud rate is edited here; the character type changes on the device meanwhile.
				device.Collection[40003].SetValue(1);
				standIn.Controller[40004] = 4;
				Run(panel, "Write", comm);

				Assert.Equal(1, standIn.Controller[40003]);
				Assert.Equal(4, standIn.Controller[40004]);
				Assert.Equal(4, device.Collection[40004].DigitValue);
				Assert.False(device.Collection[40003].IsEdited);
			}
		}

		[Fact]
		public void SettingPanelRefusesChannelsInUseWithAGap()
		{
			var device = CreateDevice();
			var panel = device.Children.OfType<SettingPanel>().Single();
			// CH1 and CH2 in use, then the rest unused: one run.
			device.Collection[40106].SetValue(1);
			Run(panel, "ValidateParameter");

			// CH3 unused but CH4 in use.
			device.Collection[40116].SetValue(1);
			var error = Assert.Throws<InvalidOperationException>(() => Run(panel, "ValidateParameter"));
			Assert.Equal(new System.Resources.ResourceManager("LH7Device.Properties.SettingPanel", typeof(Device).Assembly).GetString("Exception_Intermittent"), error.Message);
		}

		/// <summary>
		/// Programs the model and serial through the factory panel, shown in a form whose message
		/// boxes are answered, and returns the panel's result lamps and whether it threw.
		/// </summary>
		private static Tuple<bool, Label, Label> ProgramModelAndSerial(Device device, ICommunication comm, string model, string serial)
		{
			var panel = device.Children.OfType<FactoryMode>().Single();
			using (var form = new Form())
			using (var timer = new Timer { Interval = 200 })
			{
				panel.Dock = DockStyle.Fill;
				form.Controls.Add(panel);
				form.Show();
				timer.Tick += (sender, e) => Application.OpenForms.Cast<Form>().Where(r => r != form).ToList().ForEach(r => r.Close());
				timer.Start();
				panel.Controls.Find("modelTextBox", true).Single().Text = model;
				panel.Controls.Find("serialTextBox", true).Single().Text = serial;
				var failed = false;
				try
				{
					Run(panel, "FinalProcess", comm);
				}
				catch (InvalidOperationException)
				{
					failed = true;
				}
				return Tuple.Create(failed, (Label)panel.Controls.Find("successLabel", true).Single(), (Label)panel.Controls.Find("failedLabel", true).Single());
			}
		}

		/// <summary>
		/// The ASCII text the controller holds in count registers from code, NULs trimmed.
		/// </summary>
		private static string Text(Controller controller, int code, int count)
		{
			return new string(Enumerable.Range(code, count)
				.SelectMany(r => new[] { (char)(controller[r] >> 8), (char)(controller[r] & 0xFF) }).ToArray()).TrimEnd('\0');
		}

		[Fact]
		public void FactoryModeProgramsModelAndSerial()
		{
			using (var standIn = new StandIn(Port, "LH7"))
			using (var comm = CreateLink())
			{
				var device = CreateDevice(true);
				var result = ProgramModelAndSerial(device, comm, "LH7-0456", "SN987654321");

				Assert.False(result.Item1);
				Assert.Equal(System.Drawing.Color.Lime, result.Item2.BackColor);
				Assert.Equal("LH7-0456", Text(standIn.Controller, 49551, 7));
				Assert.Equal("SN987654321", Text(standIn.Controller, 49558, 6));
				// Factory mode is switched off again and the ROM protected.
				Assert.Equal(0, standIn.Controller[48052]);
				Assert.Equal(1, standIn.Controller[48053]);
			}
		}

		[Fact]
		public void FactoryModeReportsAModelThatDoesNotReadBackAsFailure()
		{
			using (new StandIn(Port, "LH7"))
			using (var comm = CreateLink())
			{
				// A character outside ASCII is stored as a byte but reads back as '?'.
				var result = ProgramModelAndSerial(CreateDevice(true), comm, "LH7-045\u00e9", "SN987654321");

				Assert.True(result.Item1);
				Assert.Equal(System.Drawing.Color.Red, result.Item3.BackColor);
				Assert.Equal(System.Drawing.Color.White, result.Item2.BackColor);
			}
		}
	}
}
