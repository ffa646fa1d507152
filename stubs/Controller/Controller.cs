// Stand-in for the temperature controller at the other end of the engineering cable, and for one
// reached over Modbus TCP. It keeps a table of 16-bit registers (all zero unless given) and answers
// Modbus requests from it: RTU or ASCII frames on a serial line, and on TCP at 127.0.0.1 either RTU
// frames or frames with the Modbus TCP header. Anything it does not support, or that lies out of
// range, gets the Modbus exception reply.
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Stubs
{
	/// <summary>
	/// The controller stand-in: a register table, its Modbus answers, and the lines it listens on.
	/// </summary>
	public class Controller : IDisposable
	{
		/// <summary>Silence that ends a frame on a line, in milliseconds.</summary>
		private const int Gap = 20;

		/// <summary>Registers by kind (0 coils, 1 inputs, 3 input registers, 4 holding registers) and address.</summary>
		private readonly Dictionary<int, ushort> _table = new Dictionary<int, ushort>();

		/// <summary>What closes the open lines.</summary>
		private readonly List<Action> _closers = new List<Action>();

		private volatile bool _stopped;

		/// <summary>Starts a controller that answers requests for the slave address given.</summary>
		public Controller(int address)
		{
			Address = address;
		}

		/// <summary>Slave address.</summary>
		public int Address { get; private set; }

		/// <summary>
		/// A register by its reference code: 1 and up coils, 10001 inputs, 30001 input registers,
		/// 40001 holding registers, or the six-digit forms (400001 and so on).
		/// </summary>
		public ushort this[int code]
		{
			get { lock (_table) { return Get(Key(code)); } }
			set { lock (_table) { _table[Key(code)] = value; } }
		}

		/// <summary>
		/// Presets registers: "40001=1,2,3" gives consecutive values, "49551:TEXT" gives ASCII text,
		/// two characters a register, the first in the high byte.
		/// </summary>
		public void Preload(string setting)
		{
			var at = setting.IndexOfAny(new[] { '=', ':' });
			var key = Key(int.Parse(setting.Substring(0, at)));
			var value = setting.Substring(at + 1);
			var words = setting[at] == '='
				? value.Split(',').Select(r => (ushort)int.Parse(r))
				: Encoding.ASCII.GetBytes(value.Length % 2 == 0 ? value : value + "\0")
					.Select((r, i) => new { r, i }).GroupBy(r => r.i / 2)
					.Select(r => (ushort)(r.First().r << 8 | r.Last().r));
			lock (_table)
			{
				foreach (var word in words)
				{ _table[key++] = word; }
			}
		}

		/// <summary>Answers on a serial line, such as the stand-in end of the cable.</summary>
		public void ListenSerial(string portName)
		{
			var port = new SerialPort(portName) { ReadTimeout = Gap };
			port.Open();
			lock (_closers) { _closers.Add(port.Close); }
			Run(() => Serve(buffer =>
			{
				try
				{ return port.Read(buffer, 0, buffer.Length); }
				catch (TimeoutException)
				{ return 0; }
			}, reply => port.Write(reply, 0, reply.Length)));
		}

		/// <summary>Answers Modbus TCP on 127.0.0.1.</summary>
		public void ListenTcp(int portNo)
		{
			var listener = new TcpListener(IPAddress.Loopback, portNo);
			listener.Start();
			lock (_closers) { _closers.Add(listener.Stop); }
			Run(() =>
			{
				while (!_stopped)
				{
					var client = listener.AcceptTcpClient();
					lock (_closers) { _closers.Add(client.Close); }
					Run(() => Serve(buffer => Receive(client.Client, buffer), reply => client.GetStream().Write(reply, 0, reply.Length)));
				}
			});
		}

		/// <summary>Closes every line.</summary>
		public void Dispose()
		{
			_stopped = true;
			lock (_closers)
			{
				_closers.ForEach(r => r());
				_closers.Clear();
			}
		}

		/// <summary>
		/// Answers one frame as it came off a line, in the same framing; null when the frame is
		/// damaged or for another slave.
		/// </summary>
		private byte[] Answer(byte[] frame)
		{
			var length = frame.Length;
			if (3 < length && frame[0] == ':' && frame[length - 2] == '\r' && frame[length - 1] == '\n')
			{
				// Modbus ASCII: hex pairs ending in an LRC that brings the byte sum to zero.
				var text = Encoding.ASCII.GetString(frame, 1, length - 3);
				if (text.Length % 2 != 0 || !text.All(Uri.IsHexDigit))
				{ return null; }
				var bytes = Enumerable.Range(0, text.Length / 2).Select(i => Convert.ToByte(text.Substring(i * 2, 2), 16)).ToArray();
				if (bytes.Length < 3 || bytes.Aggregate(0, (sum, r) => sum + r) % 256 != 0)
				{ return null; }
				var reply = Process(bytes.Take(bytes.Length - 1).ToArray());
				if (reply == null)
				{ return null; }
				var lrc = (byte)-reply.Aggregate(0, (sum, r) => sum + r);
				return Encoding.ASCII.GetBytes(":" + string.Concat(reply.Concat(new[] { lrc }).Select(r => r.ToString("X2"))) + "\r\n");
			}
			if (3 < length && Crc(frame) == 0)
			{
				// Modbus RTU: the CRC, low byte first, brings the CRC of the whole frame to zero.
				var reply = Process(frame.Take(length - 2).ToArray());
				return reply == null ? null : reply.Concat(BitConverter.GetBytes(Crc(reply))).ToArray();
			}
			if (7 < length && frame[2] == 0 && frame[3] == 0 && (frame[4] << 8 | frame[5]) == length - 6)
			{
				// Modbus TCP: transaction, protocol 0 and the length of what follows.
				var reply = Process(frame.Skip(6).ToArray());
				return reply == null ? null
					: new[] { frame[0], frame[1], (byte)0, (byte)0, (byte)(reply.Length >> 8), (byte)reply.Length }.Concat(reply).ToArray();
			}
			return null;
		}

		/// <summary>Runs a line's loop on a background thread until the line closes.</summary>
		private void Run(Action loop)
		{
			new Thread(() =>
			{
				try
				{ loop(); }
				catch (Exception ex)
				{
					if (!_stopped)
					{ Console.Error.WriteLine(ex.Message); }
				}
			}) { IsBackground = true }.Start();
		}

		/// <summary>
		/// Collects bytes into a frame until it is a whole RTU request or the line is quiet, then
		/// answers it. read gives the byte count, 0 after a quiet gap and -1 when the line closed.
		/// </summary>
		private void Serve(Func<byte[], int> read, Action<byte[]> write)
		{
			var buffer = new byte[8192];
			var frame = new List<byte>();
			for (var count = read(buffer); 0 <= count && !_stopped; count = read(buffer))
			{
				frame.AddRange(buffer.Take(count));
				// Requests sent back to back, closer than the gap, are each taken whole.
				for (var length = count == 0 ? frame.Count : RtuLength(frame); 0 < length; length = RtuLength(frame))
				{
					var reply = Answer(frame.Take(length).ToArray());
					frame.RemoveRange(0, length);
					if (reply != null)
					{ write(reply); }
				}
			}
		}

		/// <summary>
		/// The length of the RTU request that the bytes start with, known from its function code,
		/// when it is whole and its CRC checks; else 0, as for an ASCII frame.
		/// </summary>
		private static int RtuLength(List<byte> frame)
		{
			if (frame.Count < 8 || frame[0] == ':')
			{ return 0; }
			var length = frame[1] == 0x0F || frame[1] == 0x10 ? 9 + frame[6]
				: frame[1] == 0x20 ? 10 + (frame[6] << 8 | frame[7]) : 8;
			return length <= frame.Count && Crc(frame.Take(length).ToArray()) == 0 ? length : 0;
		}

		private static int Receive(Socket socket, byte[] buffer)
		{
			if (!socket.Poll(Gap * 1000, SelectMode.SelectRead))
			{ return 0; }
			var count = socket.Receive(buffer);
			return count == 0 ? -1 : count;
		}

		/// <summary>
		/// Carries out a request (slave, function, data) and returns the reply, the exception
		/// reply, or null when the request is for another slave.
		/// </summary>
		private byte[] Process(byte[] request)
		{
			if (request[0] != Address)
			{ return null; }
			var reply = new List<byte> { request[0], request[1] };
			byte error;
			lock (_table)
			{ error = Execute(request, reply); }
			return error == 0 ? reply.ToArray() : new[] { request[0], (byte)(request[1] | 0x80), error };
		}

		/// <summary>Adds the reply data for a request; returns 0, or the Modbus exception code.</summary>
		private byte Execute(byte[] request, List<byte> reply)
		{
			// Function: register kind, most items a request may carry, count bytes in the frame.
			int kind, limit, countBytes;
			switch (request[1])
			{
				case 0x01: kind = 0; limit = 2000; countBytes = 1; break;
				case 0x02: kind = 1; limit = 2000; countBytes = 1; break;
				case 0x03: kind = 4; limit = 125; countBytes = 1; break;
				case 0x04: kind = 3; limit = 125; countBytes = 1; break;
				case 0x05: kind = 0; limit = 1; countBytes = 0; break;
				case 0x06: kind = 4; limit = 1; countBytes = 0; break;
				case 0x0F: kind = 0; limit = 1968; countBytes = 1; break;
				case 0x10: kind = 4; limit = 123; countBytes = 1; break;
				case 0x13: kind = 4; limit = 3000; countBytes = 2; break;
				case 0x14: kind = 3; limit = 3000; countBytes = 2; break;
				case 0x20: kind = 4; limit = 3000; countBytes = 2; break;
				default: return 1;
			}
			if (request.Length < 6)
			{ return 3; }
			var address = request[2] << 8 | request[3];
			var count = request[4] << 8 | request[5];
			var key = kind << 16 | address;
			var bits = kind < 3;
			if (countBytes == 0)
			{
				// Single write: the value follows the address (a coil is on when it is not 0); the reply
				// echoes the request.
				if (request.Length != 6)
				{ return 3; }
				_table[key] = (ushort)count;
				reply.AddRange(request.Skip(2));
				return 0;
			}
			if (count < 1 || limit < count)
			{ return 3; }
			if (0x10000 < address + count)
			{ return 2; }
			var size = bits ? (count + 7) / 8 : count * 2;
			if (request[1] == 0x0F || request[1] == 0x10 || request[1] == 0x20)
			{
				// Multiple write: count, byte count, data; the reply gives address and count.
				var declared = request.Length < 6 + countBytes ? -1
					: countBytes == 1 ? request[6] : request[6] << 8 | request[7];
				if (declared != size || request.Length != 6 + countBytes + size)
				{ return 3; }
				var dataStart = 6 + countBytes;
				for (var i = 0; i < count; i++)
				{
					_table[key + i] = bits ? (ushort)(request[dataStart + i / 8] >> (i % 8) & 1)
						: (ushort)(request[dataStart + i * 2] << 8 | request[dataStart + i * 2 + 1]);
				}
				reply.AddRange(request.Skip(2).Take(4));
				return 0;
			}
			// Read: byte count, then bits (first item in the lowest bit) or registers high byte first.
			if (request.Length != 6)
			{ return 3; }
			if (countBytes == 2)
			{ reply.Add((byte)(size >> 8)); }
			reply.Add((byte)size);
			var items = Enumerable.Range(key, count).Select(Get).ToArray();
			reply.AddRange(bits
				? Enumerable.Range(0, size).Select(i => (byte)items.Skip(i * 8).Take(8).Select((r, j) => r != 0 ? 1 << j : 0).Sum())
				: items.SelectMany(r => new[] { (byte)(r >> 8), (byte)r }));
			return 0;
		}

		private ushort Get(int key)
		{
			ushort value;
			_table.TryGetValue(key, out value);
			return value;
		}

		/// <summary>Table key of a reference code.</summary>
		private static int Key(int code)
		{
			return code < 100000 ? code / 10000 << 16 | code % 10000 - 1 : code / 100000 << 16 | code % 100000 - 1;
		}

		/// <summary>Modbus CRC-16.</summary>
		private static ushort Crc(byte[] frame)
		{
			var crc = 0xFFFF;
			foreach (var r in frame)
			{
				crc ^= r;
				for (var i = 0; i < 8; i++)
				{ crc = (crc & 1) != 0 ? crc >> 1 ^ 0xA001 : crc >> 1; }
			}
			return (ushort)crc;
		}

		/// <summary>
		/// Controller.exe [--serial PORT] [--tcp PORTNO] [CODE=V,V... | CODE:TEXT]...
		/// runs the stand-in for slave address 1 until it is stopped.
		/// </summary>
		public static void Main(string[] args)
		{
			var options = new Dictionary<string, string>();
			var presets = new List<string>();
			for (var i = 0; i < args.Length; i++)
			{
				if (args[i].StartsWith("--") && i + 1 < args.Length)
				{ options[args[i]] = args[++i]; }
				else
				{ presets.Add(args[i]); }
			}
			string value;
			var controller = new Controller(1);
			presets.ForEach(controller.Preload);
			if (options.TryGetValue("--serial", out value))
			{ controller.ListenSerial(value); }
			if (options.TryGetValue("--tcp", out value))
			{ controller.ListenTcp(int.Parse(value)); }
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
