using CyvoNex.Properties;

namespace CyvoNex
{
	/// <summary>
	/// ボーレート（シリアルCOM）
	/// </summary>
	[System.ComponentModel.TypeConverterAttribute(typeof(CyvoNex.Properties.LocalizeEnumConverter))]
	public enum BaudrateType : short
	{
		/// <summary>
		/// 9600bps
		/// </summary>
		_9600bps,

		/// <summary>
		/// 19200bps
		/// </summary>
		_19200bps,

		/// <summary>
		/// 38400bps
		/// </summary>
		_38400bps,
	}

	/// <summary>
	/// キャラクタタイプ（シリアルCOM）
	/// </summary>
	[System.ComponentModel.TypeConverterAttribute(typeof(CyvoNex.Properties.LocalizeEnumConverter))]
	public enum CharaType : short
	{
		/// <summary>
		/// 7E1
		/// </summary>
		_7E1,

		/// <summary>
		/// 7E2
		/// </summary>
		_7E2,

		/// <summary>
		/// 7O1
		/// </summary>
		_7O1,

		/// <summary>
		/// 7O2
		/// </summary>
		_7O2,

		/// <summary>
		/// 8N1
		/// </summary>
		_8N1,

		/// <summary>
		/// 8N2
		/// </summary>
		_8N2,

		/// <summary>
		/// 8E1
		/// </summary>
		_8E1,

		/// <summary>
		/// 8E2
		/// </summary>
		_8E2,

		/// <summary>
		/// 8O1
		/// </summary>
		_8O1,

		/// <summary>
		/// 8O2
		/// </summary>
		_8O2,
	}

	/// <summary>
	/// 通信モード
	/// </summary>
	[System.ComponentModel.TypeConverterAttribute(typeof(CyvoNex.Properties.LocalizeEnumConverter))]
	public enum CommMode : short
	{
		/// <summary>
		/// 上位モード
		/// </summary>
		Upper,

		/// <summary>
		/// 伝送モード
		/// </summary>
		Transmission,

		/// <summary>
		/// デジタルリモートモード
		/// </summary>
		DigitalRemote,
	}

	/// <summary>
	/// EVENT入力割り付け
	/// </summary>
	public enum EventMode : ushort
	{
		/// <summary>
		/// EVENT入力を割り付けない
		/// </summary>
		NONE,

		/// <summary>
		/// High側PV設定値切換
		/// </summary>
		PV_H,

		/// <summary>
		/// Low側PV設定値切換
		/// </summary>
		PV_L,

		/// <summary>
		/// High側DV設定値切換
		/// </summary>
		DV_H,

		/// <summary>
		/// Low側DV設定値切換
		/// </summary>
		DV_L,

		/// <summary>
		/// High側ADV設定値切換
		/// </summary>
		ADV_H,

		/// <summary>
		/// Low側ADV設定値切換
		/// </summary>
		ADV_L,

		/// <summary>
		/// High側PV設定値切換（制御出力リセット有
		/// </summary>
		WAITPV_H,

		/// <summary>
		/// Low側PV設定値切換（制御出力リセット有
		/// </summary>
		WAITPV_L,

		/// <summary>
		/// High側DV設定値切換（制御出力リセット有
		/// </summary>
		WAITDV_H,

		/// <summary>
		/// Low側DV設定値切換（制御出力リセット有
		/// </summary>
		WAITDV_L,

		/// <summary>
		/// High側ADV設定値切換（制御出力リセット有
		/// </summary>
		WAITADV_H,

		/// <summary>
		/// Low側ADV設定値切換（制御出力リセット有
		/// </summary>
		WAITADV_L,

		/// <summary>
		/// LOOP解除
		/// </summary>
		LOOP,

		/// <summary>
		/// ｾﾝｻﾌｪｲﾙ解除
		/// </summary>
		FAIL,
	}

	/// <summary>
	/// 入力区分
	/// </summary>
	public enum InputKind
	{
		/// <summary>
		/// 熱電対入力
		/// </summary>
		Thermocouple,

		/// <summary>
		/// 測温抵抗体入力
		/// </summary>
		Resistor,
		
		/// <summary>
		/// 電圧入力
		/// </summary>
		Voltage,

		/// <summary>
		/// リモート入力
		/// </summary>
		Remote,

		/// <summary>
		/// 不明
		/// </summary>
		Unknown,
	}


	/// <summary>
	/// 入力センサ
	/// </summary>
	public enum InputType : ushort
	{
		/// <summary>
		/// Kタイプ
		/// </summary>
		K = 0x1,

		/// <summary>
		/// Jタイプ
		/// </summary>
		J = 0x2,

		/// <summary>
		/// Ptタイプ
		/// </summary>
		Pt = 0x3,
	}

	/// <summary>
	/// パラメータ切替機能
	/// </summary>
	public enum ParameterSwitchType : ushort
	{
		/// <summary>
		/// ±42mv
		/// </summary>
		_42mV,

		/// <summary>
		/// ±100mv
		/// </summary>
		_100mV,

		/// <summary>
		/// 電圧入力
		/// </summary>
		_400orm,

		/// <summary>
		/// RJ使用
		/// </summary>
		RJ,

		/// <summary>
		/// ITT入力
		/// </summary>
		ITT,
	}
}
