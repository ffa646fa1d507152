namespace LH7Device
{
	using System;
	using System.Collections.Generic;
	using System.Linq;

	/// <summary>
	/// MasterIDSetMethodの拡張メソッド群
	/// </summary>
	public static class ExtensionOfMasterIDSetMethod
	{
		/// <summary>
		/// 表示用の情報の取得
		/// </summary>
		/// <param name="source">拡張メソッド適用対象</param>
		/// <returns>表示用の情報</returns>
		public static string GetDisplayText(this MasterIDSetMethod source)
		{
			// A missing or empty localized string falls back to the enum member name.
			string value = Properties.MasterIDSetMethod.ResourceManager.GetString(source.ToString());
			return string.IsNullOrEmpty(value) ? source.ToString() : value;
		}

		/// <summary>
		/// カスタム属性列挙子の取得
		/// </summary>
		/// <typeparam name="TAttribyte">カスタム属性</typeparam>
		/// <param name="source">拡張メソッド適用対象</param>
		/// <returns>カスタム属性列挙子</returns>
		public static IEnumerable<TAttribyte> EnumerateCustomAttributes<TAttribyte>(this MasterIDSetMethod source) where TAttribyte : Attribute
		{
			// Only defined members have a field; any other value leaves the name null and this
			// throws.
			return typeof(MasterIDSetMethod).GetField(Enum.GetName(typeof(MasterIDSetMethod), source)).GetCustomAttributes(typeof(TAttribyte), inherit: false).Cast<TAttribyte>();
		}

		/// <summary>
		/// Int32への変換
		/// </summary>
		/// <param name="source">拡張メソッド適用対象</param>
		/// <returns>Int32</returns>
		public static int ToInt32(this MasterIDSetMethod source)
		{
			// Values are kept as unsigned 16-bit; larger values wrap.
			return (ushort)source;
		}

		/// <summary>
		/// バイト配列への変換
		/// </summary>
		/// <param name="source">拡張メソッド適用対象</param>
		/// <returns>バイト配列</returns>
		public static byte[] ToBytes(this MasterIDSetMethod source)
		{
			// Produces two bytes in the host byte order.
			return BitConverter.GetBytes((ushort)source);
		}

		/// <summary>
		/// MasterIDSetMethodへの変換
		/// </summary>
		/// <param name="source">拡張メソッド適用対象</param>
		/// <returns>MasterIDSetMethod</returns>
		public static MasterIDSetMethod ToMasterIDSetMethod(this int source)
		{
			// Out-of-range integers wrap modulo 65536, and the result is not checked against
			// defined members.
			return (MasterIDSetMethod)(ushort)source;
		}

		/// <summary>
		/// MasterIDSetMethodへの変換
		/// </summary>
		/// <param name="source">拡張メソッド適用対象</param>
		/// <returns>MasterIDSetMethod</returns>
		public static MasterIDSetMethod ToMasterIDSetMethod(this byte[] source)
		{
			// Reads the first two bytes only; a shorter array throws.
			return (MasterIDSetMethod)BitConverter.ToUInt16(source, 0);
		}
	}
}
