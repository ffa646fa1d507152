namespace LH7Device
{
	using System;
	using System.Collections.Generic;
	using System.Linq;

	/// <summary>
	/// IDSetMethodの拡張メソッド群
	/// </summary>
	public static class ExtensionOfIDSetMethod
	{
		/// <summary>
		/// 表示用の情報の取得
		/// </summary>
		/// <param name="source">拡張メソッド適用対象</param>
		/// <returns>表示用の情報</returns>
		public static string GetDisplayText(this IDSetMethod source)
		{
			// Falls back to the member name when the resource lookup gives null or empty text.
			string value = Properties.IDSetMethod.ResourceManager.GetString(source.ToString());
			return string.IsNullOrEmpty(value) ? source.ToString() : value;
		}

		/// <summary>
		/// カスタム属性列挙子の取得
		/// </summary>
		/// <typeparam name="TAttribyte">カスタム属性</typeparam>
		/// <param name="source">拡張メソッド適用対象</param>
		/// <returns>カスタム属性列挙子</returns>
		public static IEnumerable<TAttribyte> EnumerateCustomAttributes<TAttribyte>(this IDSetMethod source) where TAttribyte : Attribute
		{
			// Undefined numeric values make the name null and the lookup throws.
			return typeof(IDSetMethod).GetField(Enum.GetName(typeof(IDSetMethod), source)).GetCustomAttributes(typeof(TAttribyte), inherit: false).Cast<TAttribyte>();
		}

		/// <summary>
		/// Int32への変換
		/// </summary>
		/// <param name="source">拡張メソッド適用対象</param>
		/// <returns>Int32</returns>
		public static int ToInt32(this IDSetMethod source)
		{
			// Narrowing to ushort wraps values of 65536 and above.
			return (ushort)source;
		}

		/// <summary>
		/// バイト配列への変換
		/// </summary>
		/// <param name="source">拡張メソッド適用対象</param>
		/// <returns>バイト配列</returns>
		public static byte[] ToBytes(this IDSetMethod source)
		{
			// Two bytes in machine byte order, low byte first on little-endian hosts.
			return BitConverter.GetBytes((ushort)source);
		}

		/// <summary>
		/// IDSetMethodへの変換
		/// </summary>
		/// <param name="source">拡張メソッド適用対象</param>
		/// <returns>IDSetMethod</returns>
		public static IDSetMethod ToIDSetMethod(this int source)
		{
			// Wraps out-of-range input, so -1 gives 65535; the result may be an undefined member.
			return (IDSetMethod)(ushort)source;
		}

		/// <summary>
		/// IDSetMethodへの変換
		/// </summary>
		/// <param name="source">拡張メソッド適用対象</param>
		/// <returns>IDSetMethod</returns>
		public static IDSetMethod ToIDSetMethod(this byte[] source)
		{
			// The array must hold at least two bytes or this throws.
			return (IDSetMethod)BitConverter.ToUInt16(source, 0);
		}
	}
}
