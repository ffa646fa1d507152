using System;
using System.Linq;

namespace RalveTor.Communicator
{
	/// <summary>
	/// チェックサム
	/// </summary>
	public static class CheckSum
	{
		/// <summary>CRCを作成する</summary>
		/// <param name="command">データ</param>
		/// <returns>CRCのバイト配列</returns>
		public static byte[] CreateCRC(byte[] command)
		{
			// An empty array gives to = -1, so the loop does not run and the result is the initial
			// 0xFFFF.
			return CreateCRC(command, 0, command.Length - 1);
		}

		/// <summary>CRCを作成する</summary>
		/// <param name="command">データ</param>
		/// <param name="from">開始インデックス</param>
		/// <param name="to">終端インデックス</param>
		/// <returns>CRCのバイト配列</returns>
		public static byte[] CreateCRC(byte[] command, int from, int to)
		{
			// CRCの値を計算
			ushort crc = ushort.MaxValue;
			// 0xA001 is the bit-reversed form of 0x8005, so the CRC is shifted right, least
			// significant bit first.
			const ushort Polynomial = 0xA001;
			for (int offset = from; offset <= to; offset++)
			{
				ushort input = command[offset];
				crc ^= input;
				for (int count = 0; count < 8; count++)
				{
					input = crc;
					crc >>= 1;
					if((input & 1) != 0)
					{ crc ^= Polynomial; }
				}
			}
			// BitConverter follows machine byte order, which is little-endian on x86/x64, so the
			// low byte comes first.
			return (BitConverter.GetBytes(crc));
		}

		/// <summary>
		/// CRCの付加
		/// </summary>
		/// <param name="command">通信コマンド</param>
		/// <returns>CRCを付加した通信コマンド</returns>
		public static byte[] AppendCRC(byte[] command)
		{
			// CRC付加
			byte[] crc = CreateCRC(command);
			return command.Concat(crc).ToArray();
		}

		/// <summary>
		/// CRC取り去り
		/// </summary>
		/// <param name="command">通信コマンド</param>
		/// <returns>CRCを取り除いた通信コマンド</returns>
		public static byte[] RemoveCRC(byte[] command)
		{
			// CRCを除く長さを取得
			var list = new System.Collections.Generic.List<byte>();
			// Arrays shorter than two bytes give an empty result rather than an exception.
			for (int i = 0; i < command.Length - 2; i++)
			{
				list.Add(command[i]);
			}
			return list.ToArray();
		}

		/// <summary>
		/// LRCを作成する
		/// </summary>
		/// <param name="command">コマンド</param>
		/// <returns>LRC値</returns>
		public static byte CreateLRC(byte[] command)
		{
			return CreateLRC(command, 0, command.Length - 1);
		}

		/// <summary>
		/// LRCを作成する
		/// </summary>
		/// <param name="command">コマンド</param>
		/// <param name="from">開始インデックス</param>
		/// <param name="to">終端インデックス</param>
		/// <returns>LRC値</returns>
		public static byte CreateLRC(byte[] command, int from, int to)
		{
			// The byte sum wraps modulo 256; for example 0x01 + 0x03 = 0x04 gives an LRC of 0xFC.
			byte sum = 0;
			for (int i = from; i <= to; i++)
			{ sum += command[i]; }
			// 2の補数
			return (byte)(~sum + 1);
		}

		/// <summary>
		/// LRCの付加
		/// </summary>
		/// <param name="command">通信コマンド</param>
		/// <returns>LRCを付加した通信コマンド</returns>
		public static byte[] AppendLRC(byte[] command)
		{
			var lrc = new byte[] { CreateLRC(command) };
			return command.Concat(lrc).ToArray();
		}


		/// <summary>
		/// LRC取り去り
		/// </summary>
		/// <param name="command">通信コマンド</param>
		/// <returns>LRCを取り除いた通信コマンド</returns>
		public static byte[] RemoveLRC(byte[] command)
		{
			// LRCを除く長さを取得
			var list = new System.Collections.Generic.List<byte>();
			// An empty array gives an empty result.
			for (int i = 0; i < command.Length - 1; i++)
			{
				list.Add(command[i]);
			}
			return list.ToArray();
		}
	}
}
