using System;
using System.Collections.Generic;
using System.Windows.Forms;
using RalveTor.Communicator;
using System.Drawing;
using System.Threading;

namespace Common.Device
{
	/// <summary>
	/// デバイス情報のインターフェイスです。
	/// </summary>
	public interface IDeviceInfo
	{
		#region プロパティ

		/// <summary>
		/// シリーズ名を取得します。
		/// </summary>
		string SeriesCode { get; }
		/// <summary>
		/// 製品名を取得または設定します。
		/// </summary>
		string ProductName { get; set; }
		/// <summary>
		/// 拡張子を示す文字列を取得します。
		/// </summary>
		string Extension { get; }
		/// <summary>
		/// マニュアルのファイル名を取得します。
		/// </summary>
		string ManualFileName { get; }
		/// <summary>
		/// ヘルプのファイル名を取得します。
		/// </summary>
		string HelpFileName { get; }
		/// <summary>
		/// デバイスを示す画像を取得します。
		/// </summary>
		Image DeviceImage { get; }
		/// <summary>
		/// デバイスを示すアイコンを取得します。
		/// </summary>
		Icon DeviceIcon { get; }

		#endregion

		#region イベント

		/// <summary>
		/// コンフィグが変更された時に発生します。
		/// </summary>
		event EventHandler ConfigChanged;

		#endregion

		#region メソッド

		/// <summary>
		/// 指定した製品が使用可能な通信方式を順序付けて取得します。
		/// </summary>
		/// <returns>使用可能な通信方式。</returns>
		IEnumerable<CommunicateType> ValidCommunication();

		/// <summary>
		/// 指定した製品のコンフィグウィンドウを取得します。
		/// </summary>
		/// <param name="productName">製品名。</param>
		/// <returns>コンフィグウィンドウ。</returns>
		Form GetConfigForm(string productName);

		/// <summary>
		/// ポートが正しいかどうかを検証します。
		/// </summary>
		void ValidatePort();

		/// <summary>
		/// 通信方式から通信ポートを作成します。
		/// </summary>
		/// <param name="type">通信方式。</param>
		/// <returns>作成された通信ポート。</returns>
		ICommunication Create(CommunicateType type);
		/// <summary>
		/// 指定したデバイスを作成します。
		/// </summary>
		/// <returns>デバイス。</returns>
		IDevice CreateDevice();
		/// <summary>
		/// 指定したデバイスをスレーブ番号を指定して作成します。
		/// </summary>
		/// <param name="slave">スレーブ番号。</param>
		/// <returns>デバイス。</returns>
		IDevice CreateDevice(int slave);
		/// <summary>
		/// Creates a device with the given slave number along with a name and a model, so both can
		/// be fixed at creation rather than taken from the device's defaults.
		/// </summary>
		IDevice CreateDevice(int slave, string name, string model);
		/// <summary>
		/// Searches the given communication port for a module at the given slave number; the token
		/// lets a long search be stopped before it finishes.
		/// </summary>
		IDevice SearchModule(ICommunication comm, int slave, CancellationToken token);

		/// <summary>
		/// エンジニアフォームを作成します。
		/// </summary>
		/// <param name="comm">通信ポート。</param>
		/// <param name="productName">製品名。</param>
		/// <returns>エンジニアフォーム。</returns>
		IEngineerForm CreateEngineerForm(ICommunication comm, string productName);

		/// <summary>
		/// 指定したフォルダからデバイス情報を復元します。
		/// </summary>
		/// <param name="directory">フォルダ。</param>
		void Load(System.IO.DirectoryInfo directory);

		/// <summary>
		/// 指定したフォルダにコレクションを保存します。
		/// </summary>
		/// <param name="directory">フォルダ。</param>
		void Save(System.IO.DirectoryInfo directory);

		#endregion
	}
}
