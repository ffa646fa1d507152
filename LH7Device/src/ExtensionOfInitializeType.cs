namespace LH7Device
{
	using System;
	using System.Collections.Generic;
	using System.Linq;

	/// <summary>
	/// InitializeTypeの拡張メソッド群
	/// </summary>
	public static class ExtensionOfInitializeType
	{
		/// <summary>
		/// 表示用の情報の取得
		/// </summary>
		/// <param name="source">拡張メソッド適用対象</param>
		/// <returns>表示用の情報</returns>
		public static string GetDisplayText(this InitializeType source)
		{
			// A missing resource entry gives null and an empty one gives an empty string; either
			// way the enum member name is shown instead.
			string value = Properties.InitializeType.ResourceManager.GetString(source.ToString());
			return string.IsNullOrEmpty(value) ? source.ToString() : value;
		}

		/// <summary>
		/// カスタム属性列挙子の取得
		/// </summary>
		/// <typeparam name="TAttribyte">カスタム属性</typeparam>
		/// <param name="source">拡張メソッド適用対象</param>
		/// <returns>カスタム属性列挙子</returns>
		public static IEnumerable<TAttribyte> EnumerateCustomAttributes<TAttribyte>(this InitializeType source) where TAttribyte : Attribute
		{
			// GetField needs a defined member name; for an undefined numeric value Enum.GetName
			// returns null and this call throws.
			return typeof(InitializeType).GetField(Enum.GetName(typeof(InitializeType), source)).GetCustomAttributes(typeof(TAttribyte), inherit: false).Cast<TAttribyte>();
		}

		/// <summary>
		/// Int32への変換
		/// </summary>
		/// <param name="source">拡張メソッド適用対象</param>
		/// <returns>Int32</returns>
		public static int ToInt32(this InitializeType source)
		{
			// Narrowing to ushort first means a value of 65536 or more wraps, so 65537 yields 1.
			return (ushort)source;
		}

		/// <summary>
		/// バイト配列への変換
		/// </summary>
		/// <param name="source">拡張メソッド適用対象</param>
		/// <returns>バイト配列</returns>
		public static byte[] ToBytes(this InitializeType source)
		{
			// Always two bytes in the machine's byte order, usually little-endian, so 1 becomes 01
			// 00.
			return BitConverter.GetBytes((ushort)source);
		}

		/// <summary>
		/// InitializeTypeへの変換
		/// </summary>
		/// <param name="source">拡張メソッド適用対象</param>
		/// <returns>InitializeType</returns>
		public static InitializeType ToInitializeType(this int source)
		{
			// Values outside 0..65535 wrap before the cast, for example -1 becomes 65535; no check
			// that the result is a defined member.
			return (InitializeType)(ushort)source;
		}

		/// <summary>
		/// InitializeTypeへの変換
		/// </summary>
		/// <param name="source">拡張メソッド適用対象</param>
		/// <returns>InitializeType</returns>
		public static InitializeType ToInitializeType(this byte[] source)
		{
			// Reads only the first two bytes and needs at least two; a shorter array throws.
			return (InitializeType)BitConverter.ToUInt16(source, 0);
		}
	}
}
