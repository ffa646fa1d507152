using System;
using System.Collections.Generic;
using System.Drawing;

namespace Common.Register
{
	/// <summary>
	/// レジスタ一覧のインターフェイス。
	/// </summary>
	public interface IRegisterList
	{
		/// <summary>
		/// 名前を取得します。
		/// </summary>
		string Name { get; }
		/// <summary>
		/// アイコンを取得します。
		/// </summary>
		Image Icon { get; }
		/// <summary>
		/// レジスタを順序付けて取得します。
		/// </summary>
		List<Register> RegisterList { get; }

		/// <summary>
		/// データに対応したレジスタを取得します。
		/// </summary>
		/// <param name="data">データ。</param>
		/// <returns>対応したレジスタ。</returns>
		Register this[byte data] { get; }
		/// <summary>
		/// シンボルに対応したレジスタを取得します。
		/// </summary>
		/// <param name="symbol">シンボル。</param>
		/// <returns>対応したレジスタ。</returns>
		Register this[string symbol] { get; }

		/// <summary>
		/// 一覧を初期化します。
		/// </summary>
		void Initialize();

		/// <summary>
		/// 文字列を解析してレジスタを取得します。
		/// </summary>
		/// <param name="text">文字列。</param>
		/// <returns>レジスタとNO値の組み合わせ。</returns>
		Tuple<Register, ushort> FromString(string text);
	}
}
