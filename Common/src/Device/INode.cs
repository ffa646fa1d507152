using System.Collections.Generic;
using RalveTor.Collections.Generic;

namespace Common.Device
{
	/// <summary>
	/// ノードのインターフェイスです。
	/// </summary>
	public interface INode
	{
		#region プロパティ

		/// <summary>
		/// ノードを取得します。
		/// </summary>
		System.Windows.Forms.TreeNode Node { get; }
		/// <summary>
		/// ノードの名前を取得または設定します。
		/// </summary>
		string NodeName { get; set; }
		/// <summary>
		/// ノード名の編集を可能とする場合は true。それ以外の場合は false。。
		/// </summary>
		bool AllowEditName { get; }
		/// <summary>
		/// ヘルプのタグとなる文字列を取得します。
		/// </summary>
		string HelpTag { get; }
		/// <summary>
		/// クリップボードを使用する場合は <c>true</c>。それ以外の場合は <c>false</c>。
		/// </summary>
		bool AllowClipBoard { get; }
		/// <summary>
		/// ノードの削除を可能とする場合は <c>true</c>。それ以外の場合は <c>false</c>。
		/// </summary>
		bool AllowDelete { get; }

		/// <summary>
		/// 印刷可能かどうかを取得します。
		/// </summary>
		bool CanPrint { get; }
		/// <summary>
		/// ページを横向きで印刷するかどうかを取得します。
		/// </summary>
		bool Landscape { get; }

		#endregion

		/// <summary>
		/// スクリーンに表示されている内容を印刷します。
		/// </summary>
		/// <param name="ev">印刷プレビューで使用される描画用パラメーター。</param>
		void Print(System.Drawing.Printing.PrintPageEventArgs ev);
	}

	/// <summary>
	/// パラメーターノードのインターフェイスです。
	/// </summary>
	public interface INodeParameter : INode
	{
		/// <summary>
		/// 親デバイスを取得します。
		/// </summary>
		IDevice Device { get; }
		/// <summary>
		/// 親ノードを取得します。
		/// </summary>
		INodeParameter ParentParameter { get; }
		/// <summary>
		/// 子ノードを順序付けて取得します。
		/// </summary>
		InterfaceList<INodeParameter> Children { get; }
		/// <summary>
		/// パラメーターのリストを取得します。
		/// </summary>
		List<ParameterRecord> Parameters { get; }

		/// <summary>
		/// ノードを初期化します。
		/// </summary>
		/// <param name="dev">親デバイス。</param>
		void Initialize(IDevice dev);
	}

}
