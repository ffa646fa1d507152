using System;
using System.Collections.Generic;
using C1.Win.C1FlexGrid;
using Common.Device;
using RalveTor;

namespace Common.Parameter
{
	/// <summary>
	/// 確定モードです。
	/// </summary>
	public enum ConfirmMode
	{
		/// <summary>
		/// Confirms the edited value when Enter is used.
		/// </summary>
		Enter,
		/// <summary>
		/// Leaves the cell when Escape is used.
		/// </summary>
		Escape,
		/// <summary>
		/// Represents the Round confirmation mode.
		/// </summary>
		Round
	}

	/// <summary>
	/// パラメータのセルのインターフェイスです。
	/// </summary>
	public interface IParameterCell
	{
		/// <summary>
		/// パラメータが変更された際に発生します。
		/// </summary>
		event EventHandler<CancelEventArgs<ParameterRecord>> ParameterChanged;

		/// <summary>
		/// グリッドを取得します。
		/// </summary>
		C1FlexGrid Grid { get; }
		/// <summary>
		/// 行を取得します。
		/// </summary>
		int Row { get; }
		/// <summary>
		/// 列を取得します。
		/// </summary>
		int Column { get; }
		/// <summary>
		/// パラメータのレコード数を取得します。
		/// </summary>
		int Count { get; }
		/// <summary>
		/// 編集中のセルが値を持つ場合は <code>true</code>。それ以外の場合は <code>false</code>。
		/// </summary>
		bool HasEdited { get; }

		/// <summary>
		/// セルをロック状態にする場合は <code>true</code>。それ以外の場合は <code>false</code> を取得または設定します。
		/// </summary>
		bool Enable { get; set; }
		/// <summary>
		/// エラーが発生した場合は <code>true</code>。それ以外の場合は <code>false</code> を取得または設定します。
		/// </summary>
		bool HasError { get; set; }
		/// <summary>
		/// パラメータのリストを取得します。
		/// </summary>
		List<ParameterRecord> Parameters { get; }

		/// <summary>
		/// パラメータのレコードを設定します。
		/// </summary>
		/// <param name="collection">パラメータのレコード。</param>
		void SetParameterRecord(ParameterCollection collection);
		/// <summary>
		/// スタイルを更新します。
		/// </summary>
		void UpdateStyle();
		/// <summary>
		/// 指定した値の有無に応じてスタイルを更新します。
		/// </summary>
		/// <param name="isEdited">値の有無。</param>
		void UpdateStyle(bool isEdited);
	}
}
