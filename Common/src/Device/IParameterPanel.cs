namespace Common.Device
{
	/// <summary>
	/// パラメータ入力のインターフェイスです。
	/// </summary>
	public interface IParameterPanel
	{
		/// <summary>
		/// レコード収集器を使用して初期化します。
		/// </summary>
		/// <param name="records">レコード収集器。</param>
		void Initialize(ParameterCollection records);
		/// <summary>
		/// パラメータの編集を開始します。
		/// </summary>
		void Start();
		/// <summary>
		/// パラメータの編集を停止します。
		/// </summary>
		void Stop();
		/// <summary>
		/// ウィンドウを閉じます。
		/// </summary>
		void Close();

		/// <summary>
		/// セルの更新を開始します。
		/// </summary>
		void BeginUpdate();
		/// <summary>
		/// セルの更新を再開し、再描画します。
		/// </summary>
		void EndUpdate();
	}
}
