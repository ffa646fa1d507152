using System;
using System.Collections.Generic;

namespace Common
{
	/// <summary>
	/// エンジニアパラメーターのインターフェイスです。
	/// </summary>
	public interface IEngineerParameter
	{
		/// <summary>
		/// ユニットNoを取得します。
		/// </summary>
		short DeviceNo { get; }
		/// <summary>
		/// モデル名を取得または設定します。
		/// </summary>
		string ModelName { get; set; }
		/// <summary>
		/// 製造番号を取得または設定します。
		/// </summary>
		string SerialCode { get; set; }
		/// <summary>
		/// ROMバージョンを取得または設定します。
		/// </summary>
		string ROMVersion { get; set; }

		/// <summary>
		/// 情報を検証し、形式を整えます。
		/// </summary>
		void ValidateConfig();

		/// <summary>
		/// 読み込み用コマンドを順序付けて取得します。
		/// </summary>
		/// <returns>読み込みコマンド。</returns>
		IEnumerable<Tuple<int, byte[]>> GetReadCommands();
		/// <summary>
		/// 受信したコマンドを設定します。
		/// </summary>
		/// <param name="reference">値。</param>
		/// <param name="command">受信したコマンド。</param>
		void SetReceiveCommand(int reference, byte[] command);
		/// <summary>
		/// 書き込み用コマンドを順序付けて取得します。
		/// </summary>
		/// <returns>書き込みコマンド。</returns>
		IEnumerable<Tuple<int, byte[]>> GetWriteCommands();
	}
}
