using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Common;
using Common.Device;
using CyvoNex.Engineer;
using CyvoNex.Node;
using RalveTor.Communicator;
using RalveTor.Communicator.Protocol;
using Stubs;
using Xunit;

namespace CyvoNex.Tests
{
	/// <summary>
	/// The LH1 plug-in's device jobs over the real Serial link (the engineering cable on COM12) and
	/// the controller stand-in at slave 1.
	/// </summary>
	public class DeviceTests : IDisposable
	{
		private readonly StandIn _standIn;

		private readonly DeviceInfo _info = new DeviceInfo();

		private readonly ICommunication _comm;

		public DeviceTests()
		{
			// Input type K (40001), one decimal place (40008) and the station number 1 (40063), as a
			// real unit has them.
			_standIn = new StandIn(12, "LH1-TEST", "40001=1", "40008=1", "40063=1", "40201=1234", "30101=567", "49558:SN0012345");
			_info.Config.Engineering.PortNo = 12;
			_comm = _info.Create(CommunicateType.Engineering);
		}

		public void Dispose()
		{
			_comm.Dispose();
			_standIn.Dispose();
		}

		/// <summary>A device set up as the program does it, with the factory node.</summary>
		private Device NewDevice()
		{
			var device = (Device)_info.CreateDevice();
			device.FactoryMode = true;
			((IDevice)device).Initialize(null);
			device.Setup();
			return device;
		}

		private static void Run(object node, string action, ICommunication comm)
		{
			node.GetType().GetMethod(action, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(node, new object[] { comm });
		}

		[Fact]
		public void ReadAllFillsTheRecordsFromTheDevice()
		{
			var device = NewDevice();
			device.ReadAll(_comm);

			Assert.Equal("LH1-TEST", device.Model);
			Assert.Equal(123.4, device.Collection[40201].Value);
			Assert.Equal(567, device.Collection[30101].DigitValue);
			Assert.False(device.Collection[40201].IsEdited);
		}

		[Fact]
		public void WriteAllSendsTheEditedValuesAndReadsThemBack()
		{
			var device = NewDevice();
			device.ReadAll(_comm);
			device.Collection[40201].SetValue(55.5);
			device.Collection[40206].SetValue(12.3);
			Assert.True(device.Collection[40201].IsEdited);

			device.WriteAll(_comm);

			Assert.Equal(555, _standIn.Controller[40201]);
			Assert.Equal(123, _standIn.Controller[40206]);
			Assert.False(device.Collection[40201].IsEdited);
			Assert.Equal(55.5, device.Collection[40201].Value);
		}

		/// <summary>
		/// Runs the job on this thread while a timer closes each message box it shows, which
		/// answers Cancel, and returns how many were closed.
		/// </summary>
		private static int CancelPrompts(Action job)
		{
			var closed = 0;
			using (var timer = new System.Windows.Forms.Timer { Interval = 200 })
			{
				timer.Tick += (sender, e) => Application.OpenForms.Cast<Form>().ToList().ForEach(r => { r.Close(); closed++; });
				timer.Start();
				job();
			}
			return closed;
		}

		[Fact]
		public void WriteAllAsksBeforeWritingToAnotherModelOrStation()
		{
			// Called on the UI thread, as a panel's own job would be: the prompt is shown and its
			// Cancel writes nothing.
			var device = NewDevice();
			device.Model = "LH1-OTHER";
			device.Collection[40201].SetValue(55.5);
			Assert.Equal(1, CancelPrompts(() => device.WriteAll(_comm)));
			Assert.Equal(1234, _standIn.Controller[40201]);

			// The unit address differs, with no panel to show the prompt on.
			_standIn.Controller[40063] = 2;
			Assert.Equal(1, CancelPrompts(() => Assert.False(new ParameterManager().ValidateDevice(_comm, 1, "LH1-TEST", null))));
		}

		[Fact]
		public void ReadDeviceReadsConsecutiveRegistersInOneFrame()
		{
			var manager = new ParameterManager();
			manager.Parameters.AddRange(new[] { 40201, 40202, 40203, 40206 }.Select(r => new ParameterEntry(r, 0x03, 0x06)));
			_standIn.Controller.Preload("40202=5,6");
			var frames = new List<string>();
			manager.ReadDevice(_comm, 1, null, (count, text) => frames.Add(text));

			Assert.Equal(new[] { "40201...", "40206..." }, frames);
			Assert.Equal(new[] { 1234, 5, 6, 0 }, manager.Parameters.Select(r => (int)BitConverter.ToUInt16(r.Data, 0)));
		}

		[Fact]
		public void SetupLeavesOnlyTheCurrentNodesInTheTree()
		{
			var device = NewDevice();
			var factory = device.Children.OfType<FactoryMode>().Single();

			// Factory mode switched off: its node leaves the tree and its panel is disposed.
			device.FactoryMode = false;
			device.Setup();
			Assert.True(factory.IsDisposed);
			Assert.Equal(device.Children.Select(r => r.Node), device.Node.Nodes.Cast<TreeNode>());

			// Cleared and set up again: only the new children's nodes are under the device.
			device.Clear();
			device.Setup();
			Assert.Equal(device.Children.Select(r => r.Node), device.Node.Nodes.Cast<TreeNode>());
		}

		[Fact]
		public void TheTableKeepsItsDecimalsUnderACommaDecimalCulture()
		{
			var culture = Thread.CurrentThread.CurrentCulture;
			Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
			try
			{
				var device = NewDevice();
				Assert.Equal(0.1, device.Collection[40012].Value);
				Assert.Equal(99.9, device.Collection[40012].Maximum);
				Assert.Equal(0.5, device.Collection[40022].Minimum);
			}
			finally
			{
				Thread.CurrentThread.CurrentCulture = culture;
			}
		}

		[Fact]
		public void SettingPanelWriteSendsOnlyTheEditedRecords()
		{
			var device = NewDevice();
			device.ReadAll(_comm);
			var panel = device.Children.OfType<SettingPanel>().Single();
			// The device changes P behind the panel's back; the panel edits SV only.
			_standIn.Controller[40206] = 77;
			device.Collection[40201].SetValue(12.5);

			Run(panel, "Write", _comm);

			Assert.Equal(125, _standIn.Controller[40201]);
			Assert.Equal(77, _standIn.Controller[40206]);
			// The read-back brings the device's P into the panel.
			Assert.Equal(7.7, device.Collection[40206].Value);
			Assert.False(device.Collection[40201].IsEdited);
		}

		[Fact]
		public void SettingPanelInitializeUnlocksInitializesAndReadsBack()
		{
			var device = NewDevice();
			var panel = device.Children.OfType<SettingPanel>().Single();

			Run(panel, "InitializeWrite", _comm);

			Assert.Equal(0x55AA, _standIn.Controller[48052]);
			Assert.Equal(1, _standIn.Controller[48061]);
			Assert.Equal(123.4, device.Collection[40201].Value);
		}

		[Fact]
		public void FactoryNodeReadsTheModelAndWritesItsEditedRegisters()
		{
			var device = NewDevice();
			var factory = device.Children.OfType<FactoryMode>().Single();
			_standIn.Controller[48062] = 3;

			Run(factory, "Read", _comm);
			Assert.Equal(3, device.Collection[48062].DigitValue);
			Assert.Equal("SN0012345", new string(Enumerable.Range(49558, 6)
				.SelectMany(r => System.Text.Encoding.ASCII.GetChars(device.Collection[r].Data.Reverse().ToArray())).ToArray()).Trim('\0'));

			device.Collection[48061].SetValue(2);
			Run(factory, "Write", _comm);
			Assert.Equal(2, _standIn.Controller[48061]);
			Assert.Equal(3, _standIn.Controller[48062]);
		}

		[Fact]
		public void SearchModuleFindsTheModelTheDeviceHolds()
		{
			var found = _info.SearchModule(_comm, 1, CancellationToken.None);
			Assert.Equal("LH1-TEST", found.Model);
			Assert.Equal(1, found.Address);
		}

		[Fact]
		public void SearchModuleGivesNullWhenNothingAnswers()
		{
			// Slave 2 is on the line but no unit answers it.
			Assert.Null(_info.SearchModule(_comm, 2, CancellationToken.None));
		}

		[Fact]
		public void ADeviceExceptionCodeComesBackAsTheErrorThatIsShown()
		{
			// 465536 lies past the last register: the device answers with exception code 2.
			var manager = new ParameterManager();
			var collection = new Dictionary<int, ParameterRecord> { { 465536, new ParameterRecord { ReferenceCode = 465536 } } };
			var error = Assert.Throws<CommErrorException>(() =>
				manager.ReadDevice(_comm, 465536, DeviceFunction.AnalogConfigRead, 1, 2, collection));

			Assert.Equal(CommErrorType.NAK, error.ErrorType);
			Assert.Equal((byte)2, error.ErrorCode);
			Assert.Equal(465536, error.ReferenceCode);
			Assert.Contains("465536", error.Message);
		}

		[Fact]
		public void EngineerFormReadsTheCommunicationSettings()
		{
			// Modbus ASCII, transmission mode, station 7, 38400 bps, 7E1.
			_standIn.Controller.Preload("40061=1,1,7,2,0");
			using (var form = (EngineerForm)_info.CreateEngineerForm(_comm, "SelleZo"))
			{
				form.Read();
				var parameter = (EngineerParameter)typeof(EngineerForm).GetField("_parameter", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
				Assert.Equal(ProtocolType.ASCII, parameter.Modbus);
				Assert.Equal(CommMode.Transmission, parameter.Function);
				Assert.Equal(7, parameter.DeviceNo);
				Assert.Equal(BaudrateType._38400bps, parameter.Baudrate);
				Assert.Equal(CharaType._7E1, parameter.Character);
			}
		}
	}
}
