/*
 * Keeps the settings for two kinds of link, a general serial link and an engineering cable link.
 * It saves them to XML, loads them back, and builds ICommunication objects from the current
 * values. Every setting property on the two part classes records its value from before the first
 * edit since the last Commit in a nullable twin field. IsModify compares current values with those
 * snapshots, Revert copies the snapshots back, and Commit sets them to null so the current values
 * become the new baseline. ConnectionConfig forwards IsModify, Commit and Revert to both parts,
 * and its Commit also raises ConfigChanged.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing.Design;
using System.IO;
using System.IO.Ports;
using System.Xml.Serialization;
using RalveTor;
using RalveTor.Communicator;
using RalveTor.Communicator.Protocol;
using RalveTor.Controls;
using RalveTor.IO;
using CyvoNex.Properties;

namespace CyvoNex.Config
{
	/// <summary>
	/// 通信コンフィグクラス
	/// </summary>
	public class ConnectionConfig
	{
		/// <summary>
		/// Save(DirectoryInfo) and Load(DirectoryInfo) join this name to the directory's full path,
		/// so both overloads read and write the same file.
		/// </summary>
		public const string FileName = "LHConnectConfig.xml";

		/// <summary>
		/// シリアルCOM設定値を取得または設定します。
		/// </summary>
		public SerialCommConfig Serial { get; set; }

		/// <summary>
		/// ケーブル設定値を取得または設定します。
		/// </summary>
		public EngineerCommConfig Engineering { get; set; }

		/// <summary>
		/// コンフィグが変更されたときに呼び出されるイベントハンドラです。
		/// </summary>
		public event EventHandler ConfigChanged;

		/// <summary>
		/// ConfigChangedイベントを呼び出します。
		/// </summary>
		public void OnConfigChanged()
		{
			// The null-conditional call makes raising with no subscribers a no-op; within this
			// file only Commit calls this method.
			ConfigChanged?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>
		/// コンストラクタです。
		/// </summary>
		public ConnectionConfig()
		{
			// Both parts are created here so that IsModify, Commit, Revert and Create can forward
			// to them on any newly constructed instance.
			Serial = new SerialCommConfig();
			Engineering = new EngineerCommConfig();
		}

		/// <summary>
		/// 値が変更されているかどうかを判定する処理を行います。
		/// </summary>
		/// <returns>変更されている場合はtrue</returns>
		public bool IsModify()
		{
			// Checks the serial part first and stops at the first part that reports a change.
			if (Serial.IsModify()) return true;
			if (Engineering.IsModify()) return true;
			return false;
		}

		/// <summary>
		/// 値を確定する処理を行います。
		/// </summary>
		public void Commit()
		{
			// Both parts drop their snapshots before ConfigChanged fires, so handlers see IsModify
			// return false; the event fires even when nothing was edited.
			Serial.Commit();
			Engineering.Commit();
			OnConfigChanged();
		}

		/// <summary>
		/// 値を元に戻す処理を行います。
		/// </summary>
		public void Revert()
		{
			// Values go back to the last committed state, but no property change events and no
			// ConfigChanged are raised.
			Serial.Revert();
			Engineering.Revert();
		}

		/// <summary>
		/// 通信のインスタンスを生成します。
		/// </summary>
		/// <param name="type">通信種別</param>
		/// <returns>通信クラスインスタンス</returns>
		public ICommunication Create(CommunicateType type)
		{
			// Any type other than Serial or Engineering returns null, so callers must handle a
			// null result.
			switch (type)
			{
				case CommunicateType.Serial:
					return Serial.Create();
				case CommunicateType.Engineering:
					return Engineering.Create();
				default:
					return null;
			}
		}

		/// <summary>
		/// 通信のインスタンスを指定COMポートで生成します。
		/// </summary>
		/// <param name="type">通信種別</param>
		/// <param name="portNo">COMポート番号</param>
		/// <returns></returns>
		public ICommunication Create(CommunicateType type, int portNo)
		{
			// For example, portNo 3 gives "COM3". Only the Engineering branch uses it; the Serial
			// branch builds from the serial part's own PortNo.
			string portName = string.Format("COM{0}", portNo);
			switch (type)
			{
				case CommunicateType.Serial:
					return Serial.Create();
				case CommunicateType.Engineering:
					return Engineering.Create(portName);
				default:
					return null;
			}
		}

		/// <summary>
		/// Returns the shortest allowed polling cycle in ms. Serial at 9600 or 19200 gives 5000; at
		/// 38400 it gives 5000 for ASCII and 1000 otherwise; Engineer gives 1000; anything else
		/// keeps 500.
		/// </summary>
		public int GetMinimumCycle( CommunicateType type )
		{
			// 500 is kept only for types other than Serial and Engineering, or for a Serial
			// baudrate outside the three values tested below.
			int cycle = 500;
			if( type == CommunicateType.Serial )
			{
				if( Serial.Baudrate == BaudrateType._9600bps )
				{
					cycle  = 5000;
				}
				else if( Serial.Baudrate == BaudrateType._19200bps )
				{
					cycle  = 5000;
				}
				else if( Serial.Baudrate == BaudrateType._38400bps )
				{
					// The live Baudrate and Protocol are read, so uncommitted edits already change
					// the result; for example, 38400 with RTU gives 1000.
					if( Serial.Protocol == ProtocolType.ASCII )
					{
						cycle  = 5000;
					}
					else
					{
						cycle  = 1000;
					}
				}
			}
			else if( type == CommunicateType.Engineering )
			{
				cycle  = 1000;
			}
			
			return cycle;
		}
		/// <summary>
		/// 指定されたディレクトリにコンフィグデータを保存します。
		/// </summary>
		/// <param name="directory">保存先のディレクトリ</param>
		public void Save(DirectoryInfo directory)
		{
			string path = Path.Combine(directory.FullName, FileName);
			Save(path);
		}

		/// <summary>
		/// 指定された場所にコンフィグデータを保存します。
		/// </summary>
		/// <param name="path">保存先のパス</param>
		public void Save(string path)
		{
			try
			{
				// Any serialization failure is rethrown as InvalidOperationException with the
				// original as its inner exception, so callers need to catch only that one type.
				XmlFileSerializer.Serialize(path, this);
			}
			catch (Exception e)
			{
				throw new InvalidOperationException(Resources.Exception_FileWriteError, e);
			}
		}

		/// <summary>
		/// 指定されたディレクトリからコンフィグデータを読み込みます。
		/// </summary>
		/// <param name="directory">保存先のディレクトリ</param>
		/// <returns>コンフィグクラスのインスタンス</returns>
		public static ConnectionConfig Load(DirectoryInfo directory)
		{
			string path = Path.Combine(directory.FullName, FileName);
			return Load(path);
		}

		/// <summary>
		/// 指定された場所からコンフィグデータを読み込みます。
		/// </summary>
		/// <param name="path">コンフィグファイルのパス</param>
		/// <returns>コンフィグクラスのインスタンス</returns>
		public static ConnectionConfig Load(string path)
		{
			ConnectionConfig config = null;

			try
			{
				// Commit clears any snapshots the setters recorded while the values were being
				// assigned, so a freshly loaded config reports IsModify false.
				config = XmlFileSerializer.Deserialize<ConnectionConfig>(path);
				config.Commit();
			}
			catch (Exception e)
			{
				// Failures are written to the trace output and swallowed; Load never throws for a
				// bad or unreadable file.
				Trace.WriteLine(new InvalidOperationException(Resources.Exception_FileReadError, e));
			}

			// When loading fails before config is assigned, or the deserializer returns null, the
			// defaults are returned: port 1, 9600, 8N1, RTU, 3 retries and 500 ms. If only Commit
			// threw, the deserialized object is still returned.
			return config ?? new ConnectionConfig();
		}
	}

	/// <summary>
	/// ケーブル設定クラスです。
	/// </summary>
	public class EngineerCommConfig : ICommunicationConfig
	{
		/// <summary>
		/// Each setting has a nullable twin that holds its value from the last Commit; null means
		/// the setting has not been set since then.
		/// </summary>
		private int _portNo = 1;
		private int? _oldPortNo;
		private int _retryCount = 3;
		private int? _oldRetryCount;
		private int _timeout = 500;
		private int? _oldTimeout;

		/// <summary>
		/// 通信に利用するシリアルポート番号を取得または設定します。
		/// </summary>
		[LocalizeCategory("Category_Serial")]
		[LocalizeDisplayName("Property_EngineerPortNo")]
		[LocalizeDescription("Description_EngineerPortNo")]
		[DefaultValue(1)]
		[Editor(typeof(SerialPortPropertyEditor), typeof(UITypeEditor))]
		public int PortNo
		{
			get
			{
				return _portNo;
			}
			set
			{
				// The early return compares the raw input, not the RoundingRange result, so an
				// input that maps back to the current value still passes this check and raises
				// PortNoChanged.
				if (_portNo == value) return;

				// The value stored is the result of RoundingRange with bounds 1 and 255, not the
				// raw input.
				int clamped = value.RoundingRange(1, 255);
				// Only the first edit after a Commit saves the baseline. For example, editing 1 to
				// 5 and then back to 1 leaves the old value at 1, so IsPortNoChanged is false
				// again.
				if (!_oldPortNo.HasValue)
				{
					_oldPortNo = _portNo;
				}

				_portNo = clamped;
				PortNoChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		[Browsable(false)]
		public bool IsPortNoChanged
		{
			get
			{
				if (!_oldPortNo.HasValue) return false;
				return _portNo != _oldPortNo.Value;
			}
		}

		[Browsable(false)]
		public event EventHandler PortNoChanged;

		/// <summary>
		/// Derived from PortNo and excluded from XML; PortNo 3 gives "COM3".
		/// </summary>
		[XmlIgnore]
		[Browsable(false)]
		public string PortName
		{
			get
			{
				return "COM" + PortNo;
			}
		}
		[LocalizeCategory("Category_Device")]
		[LocalizeDisplayName("Property_RetryCount")]
		[LocalizeDescription("Description_RetryCount")]
		[DefaultValue(3)]
		public int RetryCount
		{
			get
			{
				return _retryCount;
			}
			set
			{
				if (_retryCount == value) return;

				// Bounds 0 and 99 here, the same bounds the serial part uses for RetryCount.
				int clamped = value.RoundingRange(0, 99);
				if (!_oldRetryCount.HasValue)
				{
					_oldRetryCount = _retryCount;
				}

				_retryCount = clamped;
				RetryCountChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		[Browsable(false)]
		public bool IsRetryCountChanged
		{
			get
			{
				if (!_oldRetryCount.HasValue) return false;
				return _retryCount != _oldRetryCount.Value;
			}
		}

		[Browsable(false)]
		public event EventHandler RetryCountChanged;

		/// <summary>
		/// 通信に関するタイムアウト時間（ms)を取得または設定します。
		/// </summary>
		[LocalizeCategory("Category_Device")]
		[LocalizeDisplayName("Property_Timeout")]
		[LocalizeDescription("Description_Timeout")]
		[DefaultValue(500)]
		public int Timeout
		{
			get
			{
				return _timeout;
			}
			set
			{
				if (_timeout == value) return;

				// Bounds 200 and 99999 in milliseconds, matching the serial part's Timeout.
				int clamped = value.RoundingRange(200, 99999);
				if (!_oldTimeout.HasValue)
				{
					_oldTimeout = _timeout;
				}

				_timeout = clamped;
				TimeoutChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		[Browsable(false)]
		public bool IsTimeoutChanged
		{
			get
			{
				if (!_oldTimeout.HasValue) return false;
				return _timeout != _oldTimeout.Value;
			}
		}

		[Browsable(false)]
		public event EventHandler TimeoutChanged;

		/// <summary>
		/// コンストラクタです
		/// </summary>
		public EngineerCommConfig()
		{
			// Sets the same defaults as the field initializers and clears every snapshot, so a new
			// instance reports no modification.
			_portNo = 1;
			_oldPortNo = null;

			_retryCount = 3;
			_oldRetryCount = null;

			_timeout = 500;
			_oldTimeout = null;
		}

		/// <summary>
		/// 変更されているかどうかを判定します。
		/// </summary>
		/// <returns>プロパティに変更がある場合にTrue</returns>
		public bool IsModify()
		{
			if (IsPortNoChanged) return true;
			if (IsRetryCountChanged) return true;
			if (IsTimeoutChanged) return true;
			return false;
		}

		/// <summary>
		/// 変更を確定します。
		/// </summary>
		public void Commit()
		{
			// Setting each snapshot to null makes the current values the baseline that later
			// IsModify and Revert calls work against.
			_oldPortNo = default(int?);
			_oldRetryCount = default(int?);
			_oldTimeout = default(int?);
		}

		/// <summary>
		/// 最後にコミットした値に戻します。
		/// </summary>
		public void Revert()
		{
			// Only settings with a snapshot are restored. The fields are written directly, so no
			// change events fire and no range check runs; the snapshots stay but now equal the
			// values.
			if (_oldPortNo.HasValue) _portNo = _oldPortNo.Value;
			if (_oldRetryCount.HasValue) _retryCount = _oldRetryCount.Value;
			if (_oldTimeout.HasValue) _timeout = _oldTimeout.Value;
		}

		/// <summary>
		/// 現在の設定値を利用して通信インスタンスを新規作成します。
		/// </summary>
		/// <returns></returns>
		public ICommunication Create()
		{
			// Uses this part's own PortName; the overload taking portName lets ConnectionConfig
			// choose another port.
			return Create(PortName);
		}

		/// <summary>
		/// 現在の設定値を利用して通信インスタンスを新規作成します。
		/// </summary>
		/// <param name="portName">COMポート名</param>
		/// <returns></returns>
		public ICommunication Create(string portName)
		{
			// The cable link always uses Modbus RTU at 19200 baud, no parity, 8 data bits and one
			// stop bit. Only the port, Timeout and RetryCount come from the settings.
			return new Serial(new ModbusRTUProtocol(), portName, 19200, Parity.None, 8, StopBits.One, Timeout, RetryCount)
			{
				MaxDataCount = 64
			};
		}
	}

	/// <summary>
	/// シリアルCOMの設定クラスです。
	/// </summary>
	[DefaultProperty(nameof(PortNo))]
	public class SerialCommConfig : ICommunicationConfig
	{
		/// <summary>
		/// Same snapshot pattern as the cable part, with six tracked settings.
		/// </summary>
		private int _portNo = 1;
		private int? _oldPortNo;
		private ProtocolType _protocol = ProtocolType.RTU;
		private ProtocolType? _oldProtocol;
		private BaudrateType _baudrate = BaudrateType._9600bps;
		private BaudrateType? _oldBaudrate;
		private CharaType _character = CharaType._8N1;
		private CharaType? _oldCharacter;
		private int _retryCount = 3;
		private int? _oldRetryCount;
		private int _timeout = 500;
		private int? _oldTimeout;

		/// <summary>
		/// 通信に利用するシリアルポート番号を取得または設定します。
		/// </summary>
		[LocalizeCategory("Category_Serial")]
		[LocalizeDisplayName("Property_PortNo")]
		[LocalizeDescription("Description_PortNo")]
		[DefaultValue(1)]
		[Editor(typeof(SerialPortPropertyEditor), typeof(UITypeEditor))]
		public int PortNo
		{
			get
			{
				return _portNo;
			}
			set
			{
				if (_portNo == value) return;

				// Bounds 1 and 99 here, compared with 1 and 255 for the cable part's PortNo.
				int clamped = value.RoundingRange(1, 99);
				if (!_oldPortNo.HasValue)
				{
					_oldPortNo = _portNo;
				}

				_portNo = clamped;
				PortNoChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		[Browsable(false)]
		public bool IsPortNoChanged
		{
			get
			{
				if (!_oldPortNo.HasValue) return false;
				return _portNo != _oldPortNo.Value;
			}
		}

		[Browsable(false)]
		public event EventHandler PortNoChanged;
		
		[XmlIgnore]
		[Browsable(false)]
		public string PortName
		{
			get
			{
				return "COM" + PortNo;
			}
		}

		/// <summary>
		/// 通信に利用するプロトコルを取得または設定します。
		/// </summary>
		[LocalizeCategory("Category_Serial")]
		[LocalizeDisplayName("Property_ProtocolType")]
		[LocalizeDescription("Description_ProtocolType")]
		[TypeConverter(typeof(LocalizeEnumConverter))]
		[DefaultValue(ProtocolType.RTU)]
		public ProtocolType Protocol
		{
			get
			{
				return _protocol;
			}
			set
			{
				if (_protocol == value) return;

				if (!_oldProtocol.HasValue)
				{
					_oldProtocol = _protocol;
				}

				// _protocol must be stored before Character is assigned below. Otherwise,
				// switching from RTU to another protocol would run the Character setter's RTU
				// check against 7E1 and throw. If Character already holds the forced value, its
				// setter returns early and CharacterChanged does not fire.
				_protocol = value;
				// Changing the protocol also forces the character type: RTU gets 8N1, any other
				// protocol gets 7E1. This assignment runs through the Character setter, so it
				// records its own old value and raises CharacterChanged before ProtocolChanged
				// fires.
				Character = (_protocol == ProtocolType.RTU ? CharaType._8N1 : CharaType._7E1);
				ProtocolChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		[Browsable(false)]
		public bool IsProtocolChanged
		{
			get
			{
				if (!_oldProtocol.HasValue) return false;
				return _protocol != _oldProtocol.Value;
			}
		}

		[Browsable(false)]
		public event EventHandler ProtocolChanged;

		/// <summary>
		/// 通信に利用するボーレートを取得または設定します。
		/// </summary>
		[LocalizeCategory("Category_Serial")]
		[LocalizeDisplayName("Property_BaudrateType")]
		[LocalizeDescription("Description_BaudrateType")]
		[DefaultValue(BaudrateType._9600bps)]
		public BaudrateType Baudrate
		{
			get
			{
				return _baudrate;
			}
			set
			{
				// Baudrate has no range adjustment; any enum value is stored as given.
				if (_baudrate == value) return;

				if (!_oldBaudrate.HasValue)
				{
					_oldBaudrate = _baudrate;
				}

				_baudrate = value;
				BaudrateChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		[Browsable(false)]
		public bool IsBaudrateChanged
		{
			get
			{
				if (!_oldBaudrate.HasValue) return false;
				return _baudrate != _oldBaudrate.Value;
			}
		}

		[Browsable(false)]
		public event EventHandler BaudrateChanged;

		/// <summary>
		/// 通信に利用するキャラクタタイプを取得または設定します。
		/// </summary>
		/// <exception cref="InvalidEnumArgumentException">キャラクタタイプが指定の範囲外の値だった場合にスローされます。</exception>
		[LocalizeCategory("Category_Serial")]
		[LocalizeDisplayName("Property_CharaType")]
		[LocalizeDescription("Description_CharaType")]
		[DefaultValue(CharaType._8N1)]
		public CharaType Character
		{
			get
			{
				return _character;
			}
			set
			{
				// Assigning the current value returns here before validation, so it never throws.
				if (_character == value) return;

				// ビット数が違う場合はエラー
				if (this.Protocol == ProtocolType.RTU)
				{
					if (value.GetDataBits() == 7)
						throw new InvalidEnumArgumentException(Resources.Exception_CharacterType);
				}

				if (!_oldCharacter.HasValue)
				{
					_oldCharacter = _character;
				}

				_character = value;
				CharacterChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		[Browsable(false)]
		public bool IsCharacterChanged
		{
			get
			{
				if (!_oldCharacter.HasValue) return false;
				return _character != _oldCharacter.Value;
			}
		}

		[Browsable(false)]
		public event EventHandler CharacterChanged;

		/// <summary>
		/// 再送回数を取得または設定します。
		/// </summary>
		[LocalizeCategory("Category_Device")]
		[LocalizeDisplayName("Property_RetryCount")]
		[LocalizeDescription("Description_RetryCount")]
		[DefaultValue(3)]
		public int RetryCount
		{
			get
			{
				return _retryCount;
			}
			set
			{
				if (_retryCount == value) return;

				int clamped = value.RoundingRange(0, 99);
				if (!_oldRetryCount.HasValue)
				{
					_oldRetryCount = _retryCount;
				}

				_retryCount = clamped;
				RetryCountChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		[Browsable(false)]
		public bool IsRetryCountChanged
		{
			get
			{
				if (!_oldRetryCount.HasValue) return false;
				return _retryCount != _oldRetryCount.Value;
			}
		}

		[Browsable(false)]
		public event EventHandler RetryCountChanged;

		/// <summary>
		/// リトライ回数が有効範囲内かどうかを判定します。
		/// </summary>
		/// <param name="value">リトライ回数</param>
		/// <returns>指定範囲内であればTrue</returns>
		private bool ValidateRetryCount(int value)
		{
			// Uses the same bounds, 0 and 99, that the RetryCount setter passes to RoundingRange.
			return value.IsRanged(0, 99);
		}

		/// <summary>
		/// 通信に関するタイムアウト時間（ms)を取得または設定します。
		/// </summary>
		[LocalizeCategory("Category_Device")]
		[LocalizeDisplayName("Property_Timeout")]
		[LocalizeDescription("Description_Timeout")]
		[DefaultValue(500)]
		public int Timeout
		{
			get
			{
				return _timeout;
			}
			set
			{
				if (_timeout == value) return;

				int clamped = value.RoundingRange(200, 99999);
				if (!_oldTimeout.HasValue)
				{
					_oldTimeout = _timeout;
				}

				_timeout = clamped;
				TimeoutChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		[Browsable(false)]
		public bool IsTimeoutChanged
		{
			get
			{
				if (!_oldTimeout.HasValue) return false;
				return _timeout != _oldTimeout.Value;
			}
		}

		[Browsable(false)]
		public event EventHandler TimeoutChanged;

		/// <summary>
		/// コンストラクタです
		/// </summary>
		public SerialCommConfig()
		{
			// Matches the field initializers. RTU with 8N1 is a pair the Character setter accepts,
			// and every snapshot starts null.
			_portNo = 1;
			_oldPortNo = null;

			_baudrate = BaudrateType._9600bps;
			_oldBaudrate = null;

			_character = CharaType._8N1;
			_oldCharacter = null;

			_protocol = ProtocolType.RTU;
			_oldProtocol = null;

			_retryCount = 3;
			_oldRetryCount = null;

			_timeout = 500;
			_oldTimeout = null;
		}

		/// <summary>
		/// 変更されているかどうかを判定します。
		/// </summary>
		/// <returns>プロパティに変更がある場合にTrue</returns>
		public bool IsModify()
		{
			// Each flag compares only against its own snapshot, so a Protocol edit that also
			// forced Character reports true through both flags.
			if (IsPortNoChanged) return true;
			if (IsBaudrateChanged) return true;
			if (IsCharacterChanged) return true;
			if (IsProtocolChanged) return true;
			if (IsRetryCountChanged) return true;
			if (IsTimeoutChanged) return true;

			return false;
		}

		/// <summary>
		/// 変更を確定します。
		/// </summary>
		public void Commit()
		{
			// All six snapshots are cleared together, so Protocol and Character share one
			// baseline.
			_oldPortNo = default(int?);
			_oldBaudrate = default(BaudrateType?);
			_oldCharacter = default(CharaType?);
			_oldProtocol = default(ProtocolType?);
			_oldRetryCount = default(int?);
			_oldTimeout = default(int?);
		}

		/// <summary>
		/// 最後にコミットした値に戻します。
		/// </summary>
		public void Revert()
		{
			// The fields are written directly, without going through the setters. The committed
			// Protocol and Character pair is restored as it was, with no RTU check and no events.
			if (_oldPortNo.HasValue) _portNo = _oldPortNo.Value;
			if (_oldBaudrate.HasValue) _baudrate = _oldBaudrate.Value;
			if (_oldCharacter.HasValue) _character = _oldCharacter.Value;
			if (_oldProtocol.HasValue) _protocol = _oldProtocol.Value;
			if (_oldRetryCount.HasValue) _retryCount = _oldRetryCount.Value;
			if (_oldTimeout.HasValue) _timeout = _oldTimeout.Value;
		}

		/// <summary>
		/// 現在の設定値を利用して通信インスタンスを新規作成します。
		/// </summary>
		/// <returns></returns>
		public ICommunication Create()
		{
			// Built from the live values, so uncommitted edits are included. Parity, data bits and
			// stop bits all come from the single Character value.
			return new Serial(Protocol.GetProtocol(), this.PortName, Baudrate.GetBaudrate(), Character.GetParity(), Character.GetDataBits(), Character.GetStopBits(), Timeout, RetryCount)
			{
				MaxDataCount = 64
			};
		}
	}
}
