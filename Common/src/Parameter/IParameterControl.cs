using System.Collections.Generic;
using Common.Device;

namespace Common.Parameter
{
	/// <summary>
	/// パラメータを持つコントロールのインターフェイスです。
	/// </summary>
	public interface IParameterControl
	{
		/// <summary>
		/// NO値を取得します。
		/// </summary>
		int ReferenceCode { get; }

		/// <summary>
		/// パラメータのレコードを順序付けて取得します。
		/// </summary>
		IEnumerable<ParameterRecord> Records { get; }

		/// <summary>
		/// 状態をクリアします。
		/// </summary>
		void Reset();

		/// <summary>
		/// パラメータのレコードを設定します。
		/// </summary>
		/// <param name="collection">パラメータのレコード。</param>
		void SetParameterRecord(ParameterCollection collection);

		/// <summary>
		/// パラメータを更新します。
		/// </summary>
		void UpdateParameter();

		/// <summary>
		/// 書き込み用コマンドを順序付けて取得します。
		/// </summary>
		/// <returns>書き込みコマンド。</returns>
		IEnumerable<IParameter> GetWriteCommand();

		/// <summary>
		/// 文字列を使用して入力値を設定します。
		/// </summary>
		/// <param name="text">入力値。</param>
		void FromString(string text);
	}
}
