namespace Common.Device
{
	/// <summary>
	/// パラメーターのインターフェイスです。
	/// </summary>
	public interface IParameter
	{
		/// <summary>
		/// NO値を取得または設定します。
		/// </summary>
		int ReferenceCode { get; set; }
		/// <summary>
		/// 読み込み時のコマンドを取得または設定します。
		/// </summary>
		byte? ReadCode { get; set; }
		/// <summary>
		/// 書き込み時のコマンドを取得または設定します。
		/// </summary>
		byte? WriteCode { get; set; }
		/// <summary>
		/// バイナリデータを取得または設定します。
		/// </summary>
		byte[] Data { get; set; }
	}
}
