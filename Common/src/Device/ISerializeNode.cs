using System;
using System.Collections.Generic;
using System.Windows.Forms;
using RalveTor.Collections.Generic;

namespace Common.Device
{
	/// <summary>
	/// コレクションとの共有を可能にする値のインターフェース。
	/// </summary>
	public interface ISerializeNode : INode
	{
		/// <summary>
		/// 値を順序付けて取得します。
		/// </summary>
		/// <returns>順序付けられた値。</returns>
		IEnumerable<Tuple<string, byte[]>> GetValues();
		/// <summary>
		/// 値を順序付けて設定します。
		/// </summary>
		/// <param name="values">値。</param>
		void SetValues(IEnumerable<Tuple<string, byte[]>> values);
		/// <summary>
		/// キーと値を設定します。
		/// </summary>
		/// <param name="key">キー。</param>
		/// <param name="value">値。</param>
		void SetValues(string key, byte[] value);

	}
}
