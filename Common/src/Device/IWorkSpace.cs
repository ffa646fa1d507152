using System;
using RalveTor.Collections.Generic;
using RalveTor.Communicator;

namespace Common.Device
{
	/// <summary>
	/// ワークスペースのインターフェイスです。
	/// </summary>
	public interface IWorkSpace
	{
		#region プロパティ

		/// <summary>
		/// 子ノードを取得します。
		/// </summary>
		SortableBindingList<IDevice> Devices { get; }

		/// <summary>
		/// ロギングを使用する場合は <code>true</code>。それ以外の場合 <code>false</code> を取得または設定します。
		/// </summary>
		bool Recording { get; set; }
		/// <summary>
		/// モニターを使用する場合は <code>true</code>。それ以外の場合 <code>false</code> を取得または設定します。
		/// </summary>
		bool Monitoring { get; set; }

		#endregion

		/// <summary>
		/// 処理を追加します。
		/// </summary>
		/// <param name="action">処理。</param>
		void AddQue(Action<ICommunication> action);
	}
}
