/*
 * Encodes one fixed read request with each Modbus protocol and passes replies through CanComplate,
 * ValidateCommand and Decode in that order. Replies get their checks from the CheckSum helpers, so
 * only the protocol under test decides the framing. A corrupted check must raise a CheckSum error,
 * and an exception function code must raise a NAK.
 */
using System.Linq;
using System.Text;
using RalveTor.Communicator;
using RalveTor.Communicator.Protocol;
using Xunit;

namespace RalveTor.Tests
{
	/// <summary>
	/// Framing and checking of Modbus RTU, ASCII and TCP frames.
	/// </summary>
	public class ProtocolTests
	{
		// Read one holding register at 40001 of slave 1.
		private static readonly byte[] ReadRequest = { 0x01, 0x03, 0x00, 0x00, 0x00, 0x01 };

		// The reply to it: one register holding 0x1234.
		private static readonly byte[] ReadReply = { 0x01, 0x03, 0x02, 0x12, 0x34 };

		[Fact]
		public void Rtu_FramesWithCrcAndChecksReplies()
		{
			var rtu = new ModbusRTUProtocol();
			// RTU keeps the request bytes and appends a two-byte CRC.
			Assert.Equal(new byte[] { 0x01, 0x03, 0x00, 0x00, 0x00, 0x01, 0x84, 0x0A }, rtu.Encode(ReadRequest));

			var reply = CheckSum.AppendCRC(ReadReply);
			// The reply is 5 data bytes plus 2 CRC bytes, so 6 bytes are not yet a whole frame and
			// 7 bytes are.
			Assert.False(rtu.CanComplate(reply.Take(6).ToArray()));
			Assert.True(rtu.CanComplate(reply));
			rtu.ValidateCommand(reply);
			Assert.Equal(ReadReply, rtu.Decode(reply));

			// Flipping every bit of the last CRC byte must make validation fail.
			reply[reply.Length - 1] ^= 0xFF;
			Assert.Equal(CommErrorType.CheckSum, Assert.Throws<CommErrorException>(() => rtu.ValidateCommand(reply)).ErrorType);
		}

		[Fact]
		public void Rtu_ExceptionReplyIsNakWithItsCodeInTheMessage()
		{
			var rtu = new ModbusRTUProtocol();
			// 0x83 is function 3 with the high bit set, the Modbus exception form, and 0x11 is its
			// exception code.
			var nak = CheckSum.AppendCRC(new byte[] { 0x01, 0x83, 0x11 });
			Assert.True(rtu.CanComplate(nak));

			var ex = Assert.Throws<CommErrorException>(() => rtu.ValidateCommand(nak));
			Assert.Equal(CommErrorType.NAK, ex.ErrorType);
			Assert.Equal((byte)0x11, ex.ErrorCode);
			// ReferenceCode is set after the exception exists, yet the message must still contain
			// it along with the code.
			ex.ReferenceCode = 40001;
			Assert.Contains("40001", ex.Message);
			Assert.Contains("11", ex.Message);
		}

		[Fact]
		public void Ascii_FramesAsHexTextWithLrc()
		{
			var ascii = new ModbusASCIIProtocol();
			// ASCII frames start with ':', carry each byte as two hex digits followed by an LRC,
			// and end with CR LF.
			Assert.Equal(":010300000001FB\r\n", Encoding.ASCII.GetString(ascii.Encode(ReadRequest)));

			// The 1C in the template is replaced by the LRC computed from ReadReply, so the frame
			// is valid whatever that value is.
			var reply = Encoding.ASCII.GetBytes(":01030212341C\r\n".Replace("1C", CheckSum.CreateLRC(ReadReply).ToString("X2")));
			// Without its final LF the frame is not complete.
			Assert.False(ascii.CanComplate(reply.Take(reply.Length - 1).ToArray()));
			Assert.True(ascii.CanComplate(reply));
			ascii.ValidateCommand(reply);
			Assert.Equal(ReadReply, ascii.Decode(reply));

			var broken = Encoding.ASCII.GetBytes(":0103021234FF\r\n");
			Assert.Equal(CommErrorType.CheckSum, Assert.Throws<CommErrorException>(() => ascii.ValidateCommand(broken)).ErrorType);
		}

		[Fact]
		public void Tcp_FramesWithMbapHeader()
		{
			var tcp = new ModbusTCPProtocol { UseJalvalorTCP = false };
			// The MBAP header holds transaction 1, protocol 0 and length 6, which counts the unit
			// byte and the five PDU bytes.
			Assert.Equal(new byte[] { 0x00, 0x01, 0x00, 0x00, 0x00, 0x06 }.Concat(ReadRequest), tcp.Encode(ReadRequest));

			var reply = new byte[] { 0x00, 0x01, 0x00, 0x00, 0x00, 0x05 }.Concat(ReadReply).ToArray();
			Assert.True(tcp.CanComplate(reply));
			tcp.ValidateCommand(reply);
			Assert.Equal(ReadReply, tcp.Decode(reply));

			// Length 3 counts the unit byte, 0x83 and exception code 2.
			var nak = new byte[] { 0x00, 0x01, 0x00, 0x00, 0x00, 0x03, 0x01, 0x83, 0x02 };
			Assert.Equal(CommErrorType.NAK, Assert.Throws<CommErrorException>(() => tcp.ValidateCommand(nak)).ErrorType);
		}

		[Fact]
		public void Tcp_DeviceModeIsRtuOverTheSocket()
		{
			// With UseJalvalorTCP left at its default, the TCP protocol produces the same CRC
			// frame as RTU.
			Assert.Equal(new ModbusRTUProtocol().Encode(ReadRequest), new ModbusTCPProtocol().Encode(ReadRequest));
		}
	}
}
