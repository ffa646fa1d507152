/*
 * Builds the device's fixed parameter table from comma-separated rows written directly in this
 * file. CreateParameteres joins four groups: analog set, analog input, digital set and digital
 * input. Each group passes its rows through Parse, which turns one eleven-field row into a
 * ParameterRecord. The fields are, in order: reference code, read code, write code, default,
 * minimum reference, minimum, maximum reference, maximum, decimal reference, decimal place and
 * status reference.
 */
namespace LH7Device
{
	using Common.Device;
	using LH7Device.Properties;
	using System;
	using System.Collections.Generic;

	/// <summary>
	/// パラメーターの拡張メソッド群
	/// </summary>
	public static class Parameteres
	{
		/// <summary>
		/// パラメーターを解析する
		/// </summary>
		/// <param name="line">1行分の文字列</param>
		/// <returns>解析したパラメーター</returns>
		private static ParameterRecord Parse(string line)
		{
			// Any format or overflow exception from the number parsing below reaches the caller
			// unchanged.
			try
			{
				// Split keeps empty fields, so "40001,3,6,0,,0,,0,,0," yields exactly eleven
				// values, and its trailing comma supplies an empty status reference.
				string[] values = line.Split(',');
				// A row with any other field count gives null instead of throwing, and the group
				// methods add that null to their list as it is.
				if (values.Length != 11)
				{
					return null;
				}

				var result = new ParameterRecord();

				result.ReferenceCode = int.Parse(values[0]);
				// An empty field leaves the code null; for example, row "48052,,6,..." has a write
				// code but no read code.
				result.ReadCode = !values[1].IsNullOrEmpty() ? (byte?)byte.Parse(values[1]) : null;
				result.WriteCode = !values[2].IsNullOrEmpty() ? (byte?)byte.Parse(values[2]) : null;
				result.DecimalReference = !values[8].IsNullOrEmpty() ? (int?)int.Parse(values[8]) : null;
				// Decimal place falls back to 0 when the field is empty, so the default value is
				// then stored unscaled.
				result.DecimalPlace = values[9].IsNullOrEmpty() ? 0 : int.Parse(values[9]);
				// Range checking is enabled only when both minimum and maximum are present. Rows
				// 49551 to 49563 leave both empty, so they skip this block and their range
				// properties are left unassigned.
				result.AllowValidate = ((!values[5].IsNullOrEmpty()) && (!values[7].IsNullOrEmpty()));
				if (result.AllowValidate)
				{
					result.MinimumReference = !values[4].IsNullOrEmpty() ? (int?)int.Parse(values[4]) : null;
					result.Minimum = double.Parse(values[5]);
					result.MaximumReference = !values[6].IsNullOrEmpty() ? (int?)int.Parse(values[6]) : null;
					result.Maximum = double.Parse(values[7]);
				}
				// The display name comes from the resources under the key "PARAM_" plus the
				// reference code, for example "PARAM_40006".
				result.DataName = ParameterResources.ResourceManager.GetString($"PARAM_{result.ReferenceCode}");
				result.StatusReference = !values[10].IsNullOrEmpty() ? (int?)int.Parse(values[10]) : null;

				double? defaultValue = !values[3].IsNullOrEmpty() ? (double?)double.Parse(values[3]) : null;
				// Negative values are allowed when the default, the maximum or the minimum is
				// below zero. Every row in this file has non-negative values, so here this
				// evaluates to false.
				result.AllowMinus = (((defaultValue.HasValue) && (defaultValue.Value < 0)) || (result.Maximum < 0) || (result.Minimum < 0));
				if (defaultValue.HasValue)
				{
					// The default is scaled by 10 to the power of the decimal place and stored as
					// two bytes in the machine's byte order. A negative default is cast through
					// short (two's complement) and any other default through ushort. For example,
					// default 500 with decimal place 0 gives 500 (0x01F4); a default of 1.5 with
					// decimal place 1 would give 15.
					result.DefaultData = ((result.AllowMinus && defaultValue < 0) ? BitConverter.GetBytes((short)(defaultValue.Value * Math.Pow(10, result.DecimalPlace))) : BitConverter.GetBytes((ushort)(defaultValue.Value * Math.Pow(10, result.DecimalPlace))));
					// Data and DefaultData refer to the same array, so a change made inside one
					// array's contents shows in the other.
					result.Data = result.DefaultData;
				}
				return result;
			}
			catch (Exception)
			{
				throw;
			}
		}

		/// <summary>
		/// パラメーターを作成する
		/// </summary>
		/// <returns>作成したパラメーター</returns>
		public static IEnumerable<ParameterRecord> CreateParameteres()
		{
			// Records appear in group order: analog set first, then analog input, then the two
			// digital groups.
			var result = new List<ParameterRecord>();

			result.AddRange(AnalogSetParameteres());
			result.AddRange(AnalogInputParameteres());
			result.AddRange(DigitalSetParameteres());
			result.AddRange(DigitalInputParameteres());

			return result;
		}

		#region 作成処理

		/// <summary>
		/// アナログ設定パラメーターを作成する
		/// </summary>
		/// <returns>作成したパラメーター</returns>
		public static IEnumerable<ParameterRecord> AnalogSetParameteres()
		{
			// Every row is parsed again on each call, so each caller receives a new list of new
			// records. All rows here use read code 3 and, except three, write code 6.
			return new List<ParameterRecord>()
			{
				Parse("40001,3,6,0,,0,,0,,0,"),
				Parse("40002,3,6,1,,1,,99,,0,"),
				Parse("40003,3,6,0,,0,,2,,0,"),
				Parse("40004,3,6,0,,0,,5,,0,"),
				Parse("40005,3,6,0,,0,,50,,0,"),
				Parse("40006,3,6,500,,0,,10000,,0,"),
				Parse("40007,3,6,5,,0,,10000,,0,"),
				Parse("40008,3,6,20,,0,,10000,,0,"),
				Parse("40009,3,6,1000,,0,,60000,,0,"),
				Parse("40101,3,6,1,,0,,1,,0,"),
				Parse("40102,3,6,1,,1,,99,,0,"),
				Parse("40103,3,6,1,,1,,1,,0,"),
				Parse("40106,3,6,0,,0,,1,,0,"),
				Parse("40107,3,6,2,,1,,99,,0,"),
				Parse("40108,3,6,1,,1,,1,,0,"),
				Parse("40111,3,6,0,,0,,1,,0,"),
				Parse("40112,3,6,3,,1,,99,,0,"),
				Parse("40113,3,6,1,,1,,1,,0,"),
				Parse("40116,3,6,0,,0,,1,,0,"),
				Parse("40117,3,6,4,,1,,99,,0,"),
				Parse("40118,3,6,1,,1,,1,,0,"),
				Parse("40121,3,6,0,,0,,1,,0,"),
				Parse("40122,3,6,5,,1,,99,,0,"),
				Parse("40123,3,6,1,,1,,1,,0,"),
				Parse("40126,3,6,0,,0,,1,,0,"),
				Parse("40127,3,6,6,,1,,99,,0,"),
				Parse("40128,3,6,1,,1,,1,,0,"),
				Parse("40131,3,6,0,,0,,1,,0,"),
				Parse("40132,3,6,7,,1,,99,,0,"),
				Parse("40133,3,6,1,,1,,1,,0,"),
				Parse("40136,3,6,0,,0,,1,,0,"),
				Parse("40137,3,6,8,,1,,99,,0,"),
				Parse("40138,3,6,1,,1,,1,,0,"),
				Parse("40141,3,6,0,,0,,1,,0,"),
				Parse("40142,3,6,9,,1,,99,,0,"),
				Parse("40143,3,6,1,,1,,1,,0,"),
				Parse("40146,3,6,0,,0,,1,,0,"),
				Parse("40147,3,6,10,,1,,99,,0,"),
				Parse("40148,3,6,1,,1,,1,,0,"),
				Parse("40151,3,6,0,,0,,1,,0,"),
				Parse("40152,3,6,11,,1,,99,,0,"),
				Parse("40153,3,6,1,,1,,1,,0,"),
				Parse("40156,3,6,0,,0,,1,,0,"),
				Parse("40157,3,6,12,,1,,99,,0,"),
				Parse("40158,3,6,1,,1,,1,,0,"),
				Parse("40161,3,6,0,,0,,1,,0,"),
				Parse("40162,3,6,13,,1,,99,,0,"),
				Parse("40163,3,6,1,,1,,1,,0,"),
				Parse("40166,3,6,0,,0,,1,,0,"),
				Parse("40167,3,6,14,,1,,99,,0,"),
				Parse("40168,3,6,1,,1,,1,,0,"),
				Parse("40171,3,6,0,,0,,1,,0,"),
				Parse("40172,3,6,15,,1,,99,,0,"),
				Parse("40173,3,6,1,,1,,1,,0,"),
				Parse("40176,3,6,0,,0,,1,,0,"),
				Parse("40177,3,6,16,,1,,99,,0,"),
				Parse("40178,3,6,1,,1,,1,,0,"),
				Parse("40181,3,6,0,,0,,1,,0,"),
				Parse("40182,3,6,17,,1,,99,,0,"),
				Parse("40183,3,6,1,,1,,1,,0,"),
				Parse("40186,3,6,0,,0,,1,,0,"),
				Parse("40187,3,6,18,,1,,99,,0,"),
				Parse("40188,3,6,1,,1,,1,,0,"),
				Parse("40191,3,6,0,,0,,1,,0,"),
				Parse("40192,3,6,19,,1,,99,,0,"),
				Parse("40193,3,6,1,,1,,1,,0,"),
				Parse("40196,3,6,0,,0,,1,,0,"),
				Parse("40197,3,6,20,,1,,99,,0,"),
				Parse("40198,3,6,1,,1,,1,,0,"),
				Parse("40201,3,6,0,,0,,1,,0,"),
				Parse("40202,3,6,21,,1,,99,,0,"),
				Parse("40203,3,6,1,,1,,1,,0,"),
				Parse("40206,3,6,0,,0,,1,,0,"),
				Parse("40207,3,6,22,,1,,99,,0,"),
				Parse("40208,3,6,1,,1,,1,,0,"),
				Parse("40211,3,6,0,,0,,1,,0,"),
				Parse("40212,3,6,23,,1,,99,,0,"),
				Parse("40213,3,6,1,,1,,1,,0,"),
				Parse("40216,3,6,0,,0,,1,,0,"),
				Parse("40217,3,6,24,,1,,99,,0,"),
				Parse("40218,3,6,1,,1,,1,,0,"),
				Parse("40221,3,6,0,,0,,1,,0,"),
				Parse("40222,3,6,25,,1,,99,,0,"),
				Parse("40223,3,6,1,,1,,1,,0,"),
				Parse("40226,3,6,0,,0,,1,,0,"),
				Parse("40227,3,6,26,,1,,99,,0,"),
				Parse("40228,3,6,1,,1,,1,,0,"),
				Parse("40231,3,6,0,,0,,1,,0,"),
				Parse("40232,3,6,27,,1,,99,,0,"),
				Parse("40233,3,6,1,,1,,1,,0,"),
				Parse("40236,3,6,0,,0,,1,,0,"),
				Parse("40237,3,6,28,,1,,99,,0,"),
				Parse("40238,3,6,1,,1,,1,,0,"),
				Parse("40241,3,6,0,,0,,1,,0,"),
				Parse("40242,3,6,29,,1,,99,,0,"),
				Parse("40243,3,6,1,,1,,1,,0,"),
				Parse("40246,3,6,0,,0,,1,,0,"),
				Parse("40247,3,6,30,,1,,99,,0,"),
				Parse("40248,3,6,1,,1,,1,,0,"),
				Parse("40251,3,6,0,,0,,1,,0,"),
				Parse("40252,3,6,31,,1,,99,,0,"),
				Parse("40253,3,6,1,,1,,1,,0,"),
				Parse("41101,3,6,0,,0,,1,,0,"),
				Parse("41102,3,6,0,,0,,65535,,0,"),
				Parse("41103,3,6,1,,0,,1,,0,"),
				Parse("48052,,6,0,,0,,65535,,0,"),
				Parse("48053,3,6,1,,0,,1,,0,"),
				Parse("48061,,6,0,,0,,2,,0,"),
				Parse("48071,,6,0,,0,,1,,0,"),
				Parse("48081,3,6,0,,0,,2,,0,"),
				Parse("49551,3,6,,,,,,,0,"),
				Parse("49552,3,6,,,,,,,0,"),
				Parse("49553,3,6,,,,,,,0,"),
				Parse("49554,3,6,,,,,,,0,"),
				Parse("49555,3,6,,,,,,,0,"),
				Parse("49556,3,6,,,,,,,0,"),
				Parse("49557,3,6,,,,,,,0,"),
				Parse("49558,3,6,,,,,,,0,"),
				Parse("49559,3,6,,,,,,,0,"),
				Parse("49560,3,6,,,,,,,0,"),
				Parse("49561,3,6,,,,,,,0,"),
				Parse("49562,3,6,,,,,,,0,"),
				Parse("49563,3,6,,,,,,,0,"),
			};
		}

		/// <summary>
		/// アナログ入力パラメーターを作成する
		/// </summary>
		/// <returns>作成したパラメーター</returns>
		public static IEnumerable<ParameterRecord> AnalogInputParameteres()
		{
			// Input rows have read code 4, no write code and no default, so DefaultData and Data
			// are never assigned. Their range is 0 to 65535, which is the full span the ushort
			// encoding allows.
			return new List<ParameterRecord>()
			{
				Parse("30001,4,,,,0,,65535,,0,"),
				Parse("30002,4,,,,0,,65535,,0,"),
				Parse("30003,4,,,,0,,65535,,0,"),
				Parse("30004,4,,,,0,,65535,,0,"),
				Parse("30005,4,,,,0,,65535,,0,"),
				Parse("30006,4,,,,0,,65535,,0,"),
				Parse("30007,4,,,,0,,65535,,0,"),
				Parse("30008,4,,,,0,,65535,,0,"),
				Parse("30009,4,,,,0,,65535,,0,"),
				Parse("30010,4,,,,0,,65535,,0,"),
				Parse("30011,4,,,,0,,65535,,0,"),
				Parse("30012,4,,,,0,,65535,,0,"),
				Parse("30013,4,,,,0,,65535,,0,"),
				Parse("30014,4,,,,0,,65535,,0,"),
				Parse("30015,4,,,,0,,65535,,0,"),
			};
		}

		/// <summary>
		/// デジタル設定パラメーターを作成する
		/// </summary>
		/// <returns>作成したパラメーター</returns>
		public static IEnumerable<ParameterRecord> DigitalSetParameteres()
		{
			// This list has no rows, so it adds nothing to the table.
			return new List<ParameterRecord>()
			{
			};
		}

		/// <summary>
		/// デジタル入力パラメーターを作成する
		/// </summary>
		/// <returns>作成したパラメーター</returns>
		public static IEnumerable<ParameterRecord> DigitalInputParameteres()
		{
			// This list is also empty, so analog rows alone make up the table.
			return new List<ParameterRecord>()
			{
			};
		}

		#endregion
	}
}
