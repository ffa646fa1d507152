using System.Diagnostics;
using System.IO.Ports;
using System.Linq;
using System.Text;
using RalveTor.Communicator;
using RalveTor.Communicator.Protocol;
using Stubs;
using Xunit;

namespace Links.Tests
{
	/// <summary>
	/// The Serial, Ethernet and USB links exchanging frames with the controller stand-in.
	/// </summary>
	public class LinkTests : IClassFixture<LinkTests.Device>
	{
		/// <summary>The cable on COM11 and a controller at slave 1 whose model is LH1-TEST.</summary>
		public class Device : StandIn
		{
			public Device() : base(11, "LH1-TEST") { }
		}

		private readonly Device _device;

		public LinkTests(Device device)
		{
			_device = device;
		}

		private Serial OpenSerial(IProtocol protocol, Parity parity, int dataBits, int timeout)
		{
			var serial = new Serial(protocol, _device.PortName, 9600, parity, dataBits, StopBits.One, timeout, 2);
			serial.Open();
			return serial;
		}

		[Fact]
		public void Serial_Rtu_ReadsBackWhatAWriteStored()
		{
			using (var serial = OpenSerial(new ModbusRTUProtocol(), Parity.None, 8, 1000))
			{
				// Three registers from 40101, then read back.
				Assert.Equal(new byte[] { 1, 0x10, 0, 100, 0, 3 },
					serial.CommProcess(new byte[] { 1, 0x10, 0, 100, 0, 3, 6, 0x00, 0x01, 0x12, 0x34, 0xFF, 0xFE }));
				Assert.Equal(new byte[] { 1, 0x03, 6, 0x00, 0x01, 0x12, 0x34, 0xFF, 0xFE },
					serial.CommProcess(new byte[] { 1, 0x03, 0, 100, 0, 3 }));
			}
		}

		[Fact]
		public void Serial_Rtu_LongWriteAndReadCarryTwoByteCounts()
		{
			// 100 registers from 40201: past 64 the plug-ins write with 0x20 and read with 0x13.
			var data = Enumerable.Range(0, 200).Select(i => (byte)i).ToArray();
			using (var serial = OpenSerial(new ModbusRTUProtocol(), Parity.None, 8, 1000))
			{
				Assert.Equal(new byte[] { 1, 0x20, 0, 200, 0, 100 },
					serial.CommProcess(new byte[] { 1, 0x20, 0, 200, 0, 100, 0, 200 }.Concat(data).ToArray()));
				// The read ends as soon as the frame is whole, not after the protocol's 1 s wait.
				var watch = Stopwatch.StartNew();
				Assert.Equal(new byte[] { 1, 0x13, 0, 200 }.Concat(data),
					serial.CommProcess(new byte[] { 1, 0x13, 0, 200, 0, 100 }));
				Assert.InRange(watch.ElapsedMilliseconds, 0, 900);
			}
		}

		[Fact]
		public void Serial_Ascii_ReadsBackWhatAWriteStored()
		{
			using (var serial = OpenSerial(new ModbusASCIIProtocol(), Parity.Even, 7, 1000))
			{
				Assert.Equal(new byte[] { 1, 0x06, 0, 62, 0x01, 0x02 }, serial.CommProcess(new byte[] { 1, 0x06, 0, 62, 0x01, 0x02 }));
				Assert.Equal(new byte[] { 1, 0x03, 2, 0x01, 0x02 }, serial.CommProcess(new byte[] { 1, 0x03, 0, 62, 0, 1 }));
			}
		}

		[Fact]
		public void Serial_DeviceExceptionReplySurfacesAsNakWithItsCode()
		{
			using (var serial = OpenSerial(new ModbusRTUProtocol(), Parity.None, 8, 1000))
			{
				// Two registers from the last address run past the end of the table.
				var ex = Assert.Throws<CommErrorException>(() => serial.CommProcess(new byte[] { 1, 0x03, 0xFF, 0xFF, 0, 2 }));
				Assert.Equal(CommErrorType.NAK, ex.ErrorType);
				Assert.Equal((byte)0x83, ex.FunctionCode);
				Assert.Equal((byte)2, ex.ErrorCode);
				Assert.Equal(40001 + 0xFFFF, ex.ReferenceCode);
			}
		}

		[Fact]
		public void Serial_SilentLineTimesOutAfterTheRetries()
		{
			using (var serial = OpenSerial(new ModbusRTUProtocol(), Parity.None, 8, 300))
			{
				// No controller answers slave 2: the request is sent three times, 300 ms each.
				var watch = Stopwatch.StartNew();
				var ex = Assert.Throws<CommErrorException>(() => serial.CommProcess(new byte[] { 2, 0x03, 0, 0, 0, 1 }));
				Assert.Equal(CommErrorType.Timeout, ex.ErrorType);
				Assert.InRange(watch.ElapsedMilliseconds, 900, 5000);
			}
		}

		[Fact]
		public void Ethernet_ModbusTcp_ReadsTheModelText()
		{
			using (var ethernet = new Ethernet(new ModbusTCPProtocol { UseJalvalorTCP = false }, "127.0.0.1", _device.TcpPort, 1000, 2))
			{
				ethernet.Open();
				// Seven registers from 49551 hold the model name.
				var reply = ethernet.CommProcess(new byte[] { 1, 0x03, 0x25, 0x4E, 0, 7 });
				Assert.Equal(new byte[] { 1, 0x03, 14 }, reply.Take(3));
				Assert.Equal("LH1-TEST", Encoding.ASCII.GetString(reply, 3, 14).TrimEnd('\0'));
			}
		}

		[Fact]
		public void Usb_ReadsBackWhatAWriteStoredThroughTheDriver()
		{
			using (var usb = new USB(new USBProtocol(), 1, 1000, 2))
			{
				usb.Open();
				Assert.True(usb.IsOpen);
				Assert.Equal(new byte[] { 1, 0x06, 0, 10, 0x56, 0x78 }, usb.CommProcess(new byte[] { 1, 0x06, 0, 10, 0x56, 0x78 }));
				Assert.Equal(new byte[] { 1, 0x03, 2, 0x56, 0x78 }, usb.CommProcess(new byte[] { 1, 0x03, 0, 10, 0, 1 }));
				usb.Close();
				Assert.False(usb.IsOpen);
			}
		}
	}
}
