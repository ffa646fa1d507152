namespace Common.Register
{
	/// <summary>
	/// レジスタです。
	/// </summary>
	public class Register
	{
		/// <summary>
		/// データを取得または設定します。
		/// </summary>
		public byte Data { get; set; }
		/// <summary>
		/// シンボルを取得または設定します。
		/// </summary>
		public string Symbol { get; set; }
	}
}
