using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO.Ports;
using System.Linq;
using System.Management;

namespace RalveTor.Controls
{
	/// <summary>
	/// シリアルポートユーティリティ クラス
	/// </summary>
	public class SerialPortUtility
	{
		/// <summary>シリアルポート情報</summary>
		public class SerialInfomation
		{
			/// <summary>エンジニアリングソフトで使用してるポート名</summary>
			private const string EngineerName = "CHINO RZ-EC6 Port";
			/// <summary>ポート番号</summary>
			public int PortNo { get; private set; }
			/// <summary>ポート名</summary>
			public string Port { get; private set; } = string.Empty;
			/// <summary>説明</summary>
			public string Description { get; private set; } = string.Empty;
			/// <summary>エンジニアリングソフトで使用してる?</summary>
			public bool IsEngineerPort { get; private set; }
			/// <summary>表示名</summary>
			public string DisplayName { get; private set; } = string.Empty;

			/// <summary>
			/// シリアルポート情報作成
			/// </summary>
			/// <param name="port">ポート名</param>
			/// <param name="collection">検索結果</param>
			/// <returns>シリアルポート情報</returns>
			public static SerialInfomation Create(string port, ManagementObjectCollection collection)
			{
				SerialInfomation info = null;
				try
				{
					// An empty port name yields null, which GetPorts skips.
					if (port.IsNullOrEmpty()) { return null; }

					// ポート番号を取得
					var number = Convert.ToInt32(port.Replace("COM", string.Empty));

					// info is created only after the number parses, so a name without a numeric
					// suffix throws and Create returns null.
					info = new SerialInfomation();
					info.Port = port;
					info.PortNo = number;

					// デバイスマネージャー情報を検索
					foreach (ManagementBaseObject entity in collection)
					{
						var caption = (string)entity["Caption"];

						// The caption holds the port name in parentheses, e.g. "USB Serial Port (COM1)",
						// so matching "(COM1)" keeps COM1 from taking COM10's entry; the last match wins.
						if (caption.Contains("(" + port + ")"))
						{ info.Description = (string)entity["Description"]; }
					}

					// 表示名の組み立て
					info.IsEngineerPort = info.Description.Equals(EngineerName);
					info.DisplayName = string.Format("{0} : {1}", info.Port, info.Description);
				}
				catch (Exception ex)
				{
					Trace.WriteLine(ex);
					// If the lookup fails after parsing, the port is still listed, showing only
					// its name.
					if (info != null)
					{ info.DisplayName = string.Format("{0}", info.Port); }
				}
				return info;
			}
		}

		/// <summary>
		/// 標準コンストラクタ
		/// </summary>
		public SerialPortUtility()
		{
		}

		/// <summary>
		/// シリアルポートの名称取得
		/// </summary>
		/// <returns>シリアルポート情報</returns>
		public static SerialInfomation[] GetPorts()
		{
			// ポート名称を取得
			string[] portNames = SerialPort.GetPortNames();
			var ret = new List<SerialInfomation>();
			// The WMI query runs once and its result collection is reused for every port name.
			using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT * FROM Win32_PnPEntity WHERE Caption Like '%(COM%'"))
			{
				// ポート情報を取得
				using var collection = searcher.Get();
				foreach (string port in portNames)
				{
					// ポート名称と識別名を合わせて表示させる
					var info = SerialInfomation.Create(port, collection);
					if (info != null)
						ret.Add(info);
				}
			}
			return ret.ToArray();
		}
	}

}
