using System;
using Common.Device;
using RalveTor;
using RalveTor.Collections.Generic;
using RalveTor.Communicator;
using RalveTor.Diagnostics;

namespace Common.Device
{
	/// <summary>
	/// デバイスのインターフェースです。
	/// </summary>
	public interface IDevice : INode
	{
		#region プロパティ

		/// <summary>
		/// デバイスのインデックス値を取得または設定します。
		/// </summary>
		int Index { get; set; }
		/// <summary>
		/// デバイスの名称を取得します。
		/// </summary>
		string DeviceName { get; }
		/// <summary>
		/// デバイスのレジスターに使用する値の一覧を取得します。
		/// </summary>
		ParameterCollection Collection { get; }
		/// <summary>
		/// 親ノードのワークスペースを取得します。
		/// </summary>
		IWorkSpace WorkSpace { get; }

		/// <summary>
		/// 子ノードを取得または設定します。
		/// </summary>
		InterfaceList<INodeParameter> Children { get; set; }
		/// <summary>
		/// モデルを取得します。
		/// </summary>
		string Model { get; set; }
		/// <summary>
		/// アドレスを取得または設定します。
		/// </summary>
		int Address { get; set; }
		/// <summary>
		/// 表示用のアドレスを取得します。
		/// </summary>
		string DisplayAddress { get; }
		/// <summary>
		/// ツリーでの並び替えを許可する場合は true。それ以外の場合は false。
		/// </summary>
		bool AllowSort { get; }
		/// <summary>
		/// 工場出荷時モードを使用する場合は <code>true</code>。それ以外の場合は <code>false</code>。
		/// </summary>
		bool FactoryMode { get; set; }

		#endregion

		#region イベント

		/// <summary>
		/// 処理の実行を要求するイベントです。
		/// </summary>
		event EventHandler<EventArgs<Action<ICommunication>>> RequestCommunication;

		#endregion

		/// <summary>
		/// デバイスを初期化します。
		/// </summary>
		/// <param name="ws">ワークスペース。</param>
		void Initialize(IWorkSpace ws);

		/// <summary>
		/// コレクションを初期化します。
		/// </summary>
		void InitializeCollection();

		/// <summary>
		/// 既定のノードを取得します。
		/// </summary>
		/// <returns>既定のノード。</returns>
		INode GetDefaultNode();

		/// <summary>
		/// 印刷するノードを取得します。
		/// </summary>
		/// <returns>印刷するノードの配列。</returns>
		INode[] GetPrintNodes();

		/// <summary>
		/// セットアップします。
		/// </summary>
		void Setup();

		/// <summary>
		/// クリアします。
		/// </summary>
		void Clear();

		/// <summary>
		/// CSVに変換します。
		/// </summary>
		/// <returns>文字列。</returns>
		System.Collections.Generic.IEnumerable<string> ToCSV();

		/// <summary>
		/// 処理を追加します。
		/// </summary>
		/// <param name="action">処理。</param>
		void AddAction(Action<ICommunication> action);

		/// <summary>
		/// 全てのレジスタの値を読み込みます。
		/// </summary>
		/// <param name="comm">通信ポート。</param>
		void ReadAll(ICommunication comm);

		/// <summary>
		/// 全てのレジスタの値を書き込みます。
		/// </summary>
		/// <param name="comm">通信ポート。</param>
		void WriteAll(ICommunication comm);

		/// <summary>
		/// パラメーターを読み込みます。
		/// </summary>
		/// <param name="receiveCommands">レジスタ。</param>
		void ReadDevice(System.Collections.Generic.IEnumerable<IParameter> receiveCommands);
	}
}
