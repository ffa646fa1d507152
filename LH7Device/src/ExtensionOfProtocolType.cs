namespace LH7Device
{
	using System;
	using System.Collections.Generic;
	using System.Linq;

	/// <summary>
	/// ProtocolTypeの拡張メソッド群
	/// </summary>
	public static class ExtensionOfProtocolType
	{
		/// <summary>
		/// 表示用の情報の取得
		/// </summary>
		/// <param name="source">拡張メソッド適用対象</param>
		/// <returns>表示用の情報</returns>
		public static string GetDisplayText(this ProtocolType source)
		{
			// A missing or empty resource entry falls back to the enum member name.
			string value = Properties.ProtocolType.ResourceManager.GetString(source.ToString());
			return string.IsNullOrEmpty(value) ? source.ToString() : value;
		}

		/// <summary>
		/// カスタム属性列挙子の取得
		/// </summary>
		/// <typeparam name="TAttribyte">カスタム属性</typeparam>
		/// <param name="source">拡張メソッド適用対象</param>
		/// <returns>カスタム属性列挙子</returns>
		public static IEnumerable<TAttribyte> EnumerateCustomAttributes<TAttribyte>(this ProtocolType source) where TAttribyte : Attribute
		{
			// Throws when the value is not a defined member, since the name lookup returns null.
			return typeof(ProtocolType).GetField(Enum.GetName(typeof(ProtocolType), source)).GetCustomAttributes(typeof(TAttribyte), false).Cast<TAttribyte>();
		}

		/// <summary>
		/// Int32への変換
		/// </summary>
		/// <param name="source">拡張メソッド適用対象</param>
		/// <returns>Int32</returns>
		public static int ToInt32(this ProtocolType source)
		{
			// Treated as signed 16-bit, unlike the other option types, so 65535 comes back as -1.
			return (Int16)source;
		}

		/// <summary>
		/// バイト配列への変換
		/// </summary>
		/// <param name="source">拡張メソッド適用対象</param>
		/// <returns>バイト配列</returns>
		public static byte[] ToBytes(this ProtocolType source)
		{
			// Two signed bytes in machine order; -1 becomes FF FF.
			return BitConverter.GetBytes((Int16)source);
		}

		/// <summary>
		/// ProtocolTypeへの変換
		/// </summary>
		/// <param name="source">拡張メソッド適用対象</param>
		/// <returns>ProtocolType</returns>
		public static ProtocolType ToProtocolType(this int source)
		{
			// Inputs outside -32768..32767 wrap, so 32768 becomes -32768.
			return (ProtocolType)(Int16)source;
		}

		/// <summary>
		/// ProtocolTypeへの変換
		/// </summary>
		/// <param name="source">拡張メソッド適用対象</param>
		/// <returns>ProtocolType</returns>
		public static ProtocolType ToProtocolType(this byte[] source)
		{
			// Needs at least two bytes; the top bit of the second byte makes the result negative.
			return (ProtocolType)BitConverter.ToInt16(source, 0);
		}
	}
}
