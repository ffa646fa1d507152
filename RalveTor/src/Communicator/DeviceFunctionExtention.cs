/*
 * Extension methods describing each DeviceFunction: the base of the absolute code range it
 * addresses, conversion between absolute codes and the 16-bit relative codes carried in commands,
 * its bytes per item, the expected reply length for a number of items, whether it reads or writes,
 * and which write variant suits a given item count. Ethernet and Serial use GetAbsoluteCode to
 * restore the reference code reported with a NAK. Every switch throws InvalidEnumArgumentException
 * on an unlisted value, except GetWriteFunction, which returns that value unchanged.
 */
using System;
using System.ComponentModel;

namespace RalveTor.Communicator
{
	/// <summary>
	/// 機械コードの演算処理
	/// </summary>
	public static class DeviceFunctionExtention
	{

		/// <summary>機械コードの相対処理コード取得</summary>
		/// <param name="function">機械コード列挙子</param>
		/// <returns>
		/// 機械コードの基準となる絶対コード（相対コード0に対応する値）
		/// </returns>
		public static int GetRelativeNum(this DeviceFunction function)
		{
			// Functions that share a base share one code space. Reading and writing analog data
			// both count from 40001, so absolute 40001 is relative 0 for either; LoopbackTest has
			// base 0.
			switch (function)
			{
				case DeviceFunction.LoopbackTest:
					// ループバックテスト
					return 0;
				case DeviceFunction.DigitalBitRead:
				case DeviceFunction.DigitalConfigWrite:
				case DeviceFunction.MultiDigitalWrite:
					// デジタルデータ取得
					// デジタルデータ書込
					// 複数デジタルデータ書込
					return 1;
				case DeviceFunction.DigitalInputRead:
					// デジタル入力値取得
					return 10001;
				case DeviceFunction.AnalogInputRead:
				case DeviceFunction.LargeAnalogInputRead:
					// アナログ入力値取得
					// 大容量アナログ入力値取得
					return 30001;
				case DeviceFunction.AnalogConfigRead:
				case DeviceFunction.AnalogConfigWrite:
				case DeviceFunction.MultiAnalogWrite:
				case DeviceFunction.LargeAnalogConfigRead:
				case DeviceFunction.LargeMultiAnalogWrite:
					// アナログデータ取得
					// アナログデータ書込
					// 複数アナログデータ書込
					// 大容量アナログデータ取得
					// 大容量複数アナログデータ書込
					return 40001;
				case DeviceFunction.ParamConfigRead:
				case DeviceFunction.ParamConfigWrite:
				case DeviceFunction.MultiParamWrite:
					// パラメータ取得
					// パラメータ書込
					// 複数パラメータ書込
					return 70001;
				case DeviceFunction.RealDataRead:
					// リアルデータ取得
					return 80001;
				default:
					throw new InvalidEnumArgumentException("function", (int)function, function.GetType());
			}
		}

		/// <summary>
		/// 絶対コードから相対コードを取得
		/// </summary>
		/// <param name="function">機械コード列挙子</param>
		/// <param name="code">絶対コード</param>
		/// <returns>相対コード
		/// 絶対コードが6桁以上の場合は、基準値を(基準値-1)*10+1として計算する。
		/// </returns>
		public static ushort GetRelativeCode(this DeviceFunction function, int code)
		{
			// 機械コードの相対コードの整数値取得
			int num = GetRelativeNum(function);
			// Codes of six or more digits use a base scaled by ten. For an analog function 40001
			// becomes (40001 - 1) * 10 + 1 = 400001, so 400011 and the five-digit 40011 both give
			// relative code 10. GetAbsoluteCode always uses the unscaled base, so it returns 40011
			// for 10.
			if (100000 <= code)
				// 数値の６桁以上の場合
				num = (num - 1) * 10 + 1;

			// 相対コードを返す
			return (ushort)(code - num);
		}

		/// <summary>相対コードから絶対コードを取得</summary>
		/// <param name="function">機械コード列挙子</param>
		/// <param name="code">相対コード</param>
		/// <returns>絶対コード</returns>
		public static int GetAbsoluteCode(this DeviceFunction function, ushort code)
		{
			// 絶対コードを返す
			return (code + GetRelativeNum(function));
		}

		/// <summary>機械コードで指定したコードのエラーが発生しているか？</summary>
		/// <param name="function">機械コード列挙子</param>
		/// <returns>
		/// 機械コードで指定したコードのエラーが発生しているならtrue
		/// </returns>
		public static bool HasError(this DeviceFunction function)
		{
			// HasFlag is true only when every bit of DeviceFunction.Error is set in the value, so
			// a function code with that bit added reports an error whatever its other bits are.
			return function.HasFlag(DeviceFunction.Error);
		}

		/// <summary>機械コードで指定したコードのデータサイズの取得</summary>
		/// <param name="function">機械コード列挙子</param>
		/// <returns>
		/// 機械コードで指定したコードのデータサイズの
		/// デジタル系の場合は2 ( 2バイトの意味であって2ビットではない)
		/// アナログ系の場合は2 ( 2バイトの意味であって2ビットではない)
		/// パラメータ系の場合は4 ( 4バイトの意味であって4ビットではない)を返す
		/// </returns>
		public static int GetDataSize(this DeviceFunction function)
		{
			// Digital and analog items both take 2 bytes, and parameter and real-data items take
			// 4. LoopbackTest is sized as analog.
			switch (function)
			{
				case DeviceFunction.DigitalBitRead:
				case DeviceFunction.DigitalInputRead:
				case DeviceFunction.DigitalConfigWrite:
				case DeviceFunction.MultiDigitalWrite:
					// デジタルデータ取得
					// デジタル入力値取得
					// デジタルデータ書込
					// 複数デジタルデータ書込
					return 2;
				case DeviceFunction.AnalogConfigRead:
				case DeviceFunction.AnalogInputRead:
				case DeviceFunction.AnalogConfigWrite:
				case DeviceFunction.LoopbackTest:
				case DeviceFunction.MultiAnalogWrite:
				case DeviceFunction.LargeAnalogConfigRead:
				case DeviceFunction.LargeAnalogInputRead:
				case DeviceFunction.LargeMultiAnalogWrite:
					// アナログデータ取得
					// アナログ入力値取得
					// アナログデータ書込
					// ループバックテスト
					// 複数アナログデータ書込
					// 大容量アナログデータ取得
					// 大容量アナログ入力値取得
					// 大容量複数アナログデータ書込
					return 2;
				case DeviceFunction.ParamConfigRead:
				case DeviceFunction.ParamConfigWrite:
				case DeviceFunction.MultiParamWrite:
				case DeviceFunction.RealDataRead:
					// パラメータ取得
					// パラメータ書込
					// 複数パラメータ書込
					// リアルデータ取得
					return 4;
				default:
					throw new InvalidEnumArgumentException("function", (int)function, function.GetType());
			}
		}

		/// <summary>通信バイト数の計算</summary>
		/// <param name="function">機械コード</param>
		/// <param name="dataCount">取得データ数</param>
		/// <returns>
		/// 受信コマンドのバイト数
		/// デジタル系値取得の場合は 3 + データ数/8（小数点以下切り上げ）
		/// 例）dataCount = 12798の時→3 + 1600 = 1603
		/// アナログ系値取得の場合は 3 + データ数 * 2
		/// 例）dataCount = 12798の時→3 + 25596 = 25599
		/// </returns>
		public static int GetSize(this DeviceFunction function, int dataCount)
		{
			// Reads return a fixed 3 bytes plus their data bytes, or 4 fixed bytes for the large
			// analog reads. Every write and the loopback test expect a fixed 6 bytes, whatever
			// dataCount is.
			switch (function)
			{
				// Digital items are packed eight to a byte and rounded up: 10 items need ceil(10 /
				// 8) = 2 bytes, for 5 in all, and 0 items give 3.
				case DeviceFunction.DigitalBitRead:
				case DeviceFunction.DigitalInputRead:
					// デジタルデータ取得
					// デジタル入力値取得
					return 3 + (int)Math.Ceiling(((double)dataCount / 8));
				// Analog reads use 2 bytes per item, so 10 items give 3 + 20 = 23.
				case DeviceFunction.AnalogConfigRead:
				case DeviceFunction.AnalogInputRead:
					// アナログデータ取得
					// アナログ入力値取得
					return 3 + (2 * dataCount);
				case DeviceFunction.DigitalConfigWrite:
				case DeviceFunction.AnalogConfigWrite:
				case DeviceFunction.LoopbackTest:
				case DeviceFunction.MultiDigitalWrite:
				case DeviceFunction.MultiAnalogWrite:
					// デジタルデータ書込
					// アナログデータ書込
					// ループバックテスト
					// 複数デジタルデータ書込
					// 複数アナログデータ書込
					return 6;
				// Large analog reads add 4 fixed bytes rather than 3, so 100 items give 4 + 200 =
				// 204.
				case DeviceFunction.LargeAnalogConfigRead:
				case DeviceFunction.LargeAnalogInputRead:
					// 大容量アナログデータ取得
					// 大容量アナログ入力値取得
					return 4 + dataCount * 2;
				case DeviceFunction.LargeMultiAnalogWrite:
					// 大容量複数アナログデータ書込
					return 6;
				// These reads use four bytes per item, matching GetDataSize, so 5 items give 3 +
				// 20 = 23.
				case DeviceFunction.ParamConfigRead:
				case DeviceFunction.RealDataRead:
					// パラメータ取得
					// リアルデータ取得
					return 3 + (2 * dataCount) * 2;
				case DeviceFunction.ParamConfigWrite:
				case DeviceFunction.MultiParamWrite:
					// パラメータ書込
					// 複数パラメータ書込
					return 6;
				default:
					throw new InvalidEnumArgumentException("function", (int)function, function.GetType());
			}
		}

		/// <summary>機械コードの書込処理への取得</summary>
		/// <param name="function">機械コードenum</param>
		/// <param name="count">指定書込する機械コードの設定数</param>
		/// <returns>
		/// 指定書込機械コードを引数に取得数が 2個～64個なら複数書込処理機械コード を返す
		/// 同様に 65個～3000個取得なら大容量複数アナログデータ書込の機械コード を返す
		/// 1個なら書込処理コードを返す。
		/// </returns>
		public static DeviceFunction GetWriteFunction(this DeviceFunction function, int count)
		{
			// Any member of a write family is accepted, and only count picks the variant.
			// MultiAnalogWrite with a count of 1 therefore still yields AnalogConfigWrite.
			switch (function)
			{
				// Counts outside both ranges, such as 0 or 5000, fall through to the single analog
				// write rather than failing.
				case DeviceFunction.AnalogConfigWrite:
				case DeviceFunction.MultiAnalogWrite:
				case DeviceFunction.LargeMultiAnalogWrite:
					// アナログデータ書込
					// 複数アナログデータ書込
					// 大容量複数アナログデータ書込

					// 2～64の場合
					if (count.IsRanged(2, 64))
						return DeviceFunction.MultiAnalogWrite;
					// 65～3000
					if (count.IsRanged(65, 3000))
						return DeviceFunction.LargeMultiAnalogWrite;
					// 1は、上記以外
					return DeviceFunction.AnalogConfigWrite;
				// Digital and parameter writes have no large variant. A count of 100 gives the
				// single write here, whereas analog writes would choose LargeMultiAnalogWrite.
				case DeviceFunction.DigitalConfigWrite:
				case DeviceFunction.MultiDigitalWrite:
					// デジタルデータ書込
					// 複数デジタルデータ書込
					// 上限値はRZ-B4のハード制約

					// 2～64
					if (count.IsRanged(2, 64))
						return DeviceFunction.MultiDigitalWrite;

					// 1
					return DeviceFunction.DigitalConfigWrite;
				case DeviceFunction.ParamConfigWrite:
				case DeviceFunction.MultiParamWrite:
					// パラメータ書込
					// 複数パラメータ書込

					// 2～64
					if (count.IsRanged(2, 64))
						return DeviceFunction.MultiParamWrite;

					// 1
					return DeviceFunction.ParamConfigWrite;
				// Read functions and any other value come back unchanged, without an exception.
				default:
					return function;
			}
		}

		/// <summary>読込機械コードならならtrueを戻す</summary>
		/// <param name="function">機械コード列挙子</param>
		/// <returns>
		/// 読込機械コードならならtrueを
		/// 違うならfalseを戻す
		/// </returns>
		public static bool IsReadFunction(this DeviceFunction function)
		{
			// LoopbackTest counts as a read. IsWriteFunction lists the same values with the
			// results swapped, so for every listed value exactly one of the two methods returns
			// true, and both throw on any other value.
			switch (function)
			{
				case DeviceFunction.DigitalBitRead:     // デジタルデータ取得
				case DeviceFunction.DigitalInputRead:   // デジタル入力値取得
				case DeviceFunction.AnalogConfigRead:   // アナログデータ取得 
				case DeviceFunction.AnalogInputRead:    // アナログ入力値取得
				case DeviceFunction.LoopbackTest:       // ループバックテスト
				case DeviceFunction.LargeAnalogConfigRead:   // 大容量アナログデータ取得
				case DeviceFunction.LargeAnalogInputRead:    // 大容量アナログ入力値取得
				case DeviceFunction.ParamConfigRead:         // パラメータ取得
				case DeviceFunction.RealDataRead:            // リアルデータ取得
					return true;
				case DeviceFunction.DigitalConfigWrite:      // デジタルデータ書込
				case DeviceFunction.AnalogConfigWrite:       // アナログデータ書込
				case DeviceFunction.MultiDigitalWrite:       // 複数デジタルデータ書込
				case DeviceFunction.MultiAnalogWrite:          // 複数アナログデータ書込
				case DeviceFunction.LargeMultiAnalogWrite:     // 大容量複数アナログデータ書込
				case DeviceFunction.ParamConfigWrite:          // パラメータ書込
				case DeviceFunction.MultiParamWrite:          // 複数パラメータ書込
					return false;
				default:
					throw new InvalidEnumArgumentException("function", (int)function, function.GetType());
			}
		}

		/// <summary>書込機械コードならならtrueを戻す</summary>
		/// <param name="function">機械コード列挙子</param>
		/// <returns>
		/// 書込機械コードならならtrueを
		/// 違うならfalseを戻す
		/// </returns>
		public static bool IsWriteFunction(this DeviceFunction function)
		{
			switch (function)
			{
				case DeviceFunction.DigitalBitRead:      // デジタルデータ取得
				case DeviceFunction.DigitalInputRead:    // デジタル入力値取得
				case DeviceFunction.AnalogConfigRead:    // アナログデータ取得
				case DeviceFunction.AnalogInputRead:     // アナログ入力値取得
				case DeviceFunction.LoopbackTest:        // ループバックテスト
				case DeviceFunction.LargeAnalogConfigRead:    // 大容量アナログデータ取得
				case DeviceFunction.LargeAnalogInputRead:     // 大容量アナログ入力値取得
				case DeviceFunction.ParamConfigRead:          // パラメータ取得
				case DeviceFunction.RealDataRead:             // リアルデータ取得
					return false;
				case DeviceFunction.DigitalConfigWrite:       // デジタルデータ書込
				case DeviceFunction.AnalogConfigWrite:        // アナログデータ書込
				case DeviceFunction.MultiDigitalWrite:        // 複数デジタルデータ書込
				case DeviceFunction.MultiAnalogWrite:         // 複数アナログデータ書込
				case DeviceFunction.LargeMultiAnalogWrite:    // 大容量複数アナログデータ書込
				case DeviceFunction.ParamConfigWrite:         // パラメータ書込
				case DeviceFunction.MultiParamWrite:          // 複数パラメータ書込
					return true;
				default:
					throw new InvalidEnumArgumentException("function", (int)function, function.GetType());
			}
		}

		/// <summary>機械コード値が有効な値かどうかを返す</summary>
		/// <param name="value">機械コード値</param>
		/// <returns>機械コード値が有効な値なら true それ以外は false を返す</returns>
		public static bool Validate(this DeviceFunction value)
		{
			// Only exact matches with a declared member pass. An undefined integer cast to
			// DeviceFunction, or a combination of members that is not itself declared, returns
			// false.
			var values = Enum.GetValues(typeof(DeviceFunction));
			foreach (var v in values)
			{ if ((DeviceFunction)v == value) return true; }
			return false;
		}
	}
}
