using RalveTor.Communicator;

namespace Common.Device
{
	/// <summary>
	/// A register to send to or read from the device: its code, function codes and bytes.
	/// </summary>
	public class ParameterEntry : IParameter
	{
		/// <summary>
		/// A holding register: read with 0x03, written with 0x06.
		/// </summary>
		/// <param name="referenceCode">NO値。</param>
		public ParameterEntry(int referenceCode)
			: this(referenceCode, (byte)DeviceFunction.AnalogConfigRead, (byte)DeviceFunction.AnalogConfigWrite)
		{
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="referenceCode">NO値。</param>
		/// <param name="readCode">読み込み時のコマンド。</param>
		/// <param name="writeCode">書き込み時のコマンド。</param>
		public ParameterEntry(int referenceCode, byte? readCode, byte? writeCode)
		{
			this.ReferenceCode = referenceCode;
			this.ReadCode = readCode;
			this.WriteCode = writeCode;
		}

		/// <summary>
		/// NO値を取得または設定します。
		/// </summary>
		public int ReferenceCode { get; set; }
		/// <summary>
		/// 読み込み時のコマンドを取得または設定します。
		/// </summary>
		public byte? ReadCode { get; set; }
		/// <summary>
		/// 書き込み時のコマンドを取得または設定します。
		/// </summary>
		public byte? WriteCode { get; set; }
		/// <summary>
		/// バイナリデータを取得または設定します。
		/// </summary>
		public byte[] Data { get; set; }
	}
}
