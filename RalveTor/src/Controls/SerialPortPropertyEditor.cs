using System;
using System.Management;
using System.Drawing.Design;
using System.IO.Ports;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using System.ComponentModel;

namespace RalveTor.Controls
{
	/// <summary>
	/// コンポートプロパティエディター
	/// </summary>
	public class SerialPortPropertyEditor : PropertyEditorBase
	{
		/// <summary>
		/// ポート選択用コントロール
		/// </summary>
		private ListBox _listbox = new ListBox();

		/// <summary>
		/// 標準コンストラクタ
		/// </summary>
		public SerialPortPropertyEditor()
		{
			// The port list is filled once here, so ports attached after the editor instance is
			// created do not appear until a new instance is built.
			_listbox.SuspendLayout();
			_listbox.FormattingEnabled = true;
			_listbox.ItemHeight = 12;
			_listbox.BorderStyle = BorderStyle.None;
			_listbox.SelectionMode = SelectionMode.One;
			_listbox.MouseClick += _listbox_MouseClick;
			_listbox.KeyDown += _listbox_KeyDown;
			
			// ポート情報の列挙
			_listbox.BeginUpdate();
			_listbox.Items.Clear();
			foreach (var info in SerialPortUtility.GetPorts())
			{
				_listbox.Items.Add(info);
			}
			// Both members are set after the items are added; only DisplayName matters for the
			// visible text, and PortNo is what GetEditedValue returns.
			_listbox.ValueMember = "PortNo";
			_listbox.DisplayMember = "DisplayName";
			_listbox.EndUpdate();
			_listbox.ResumeLayout();
			_listbox.Refresh();
		}

		/// <summary>
		/// キー押下時の処理
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void _listbox_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter)
			{ CloseDropDownWindow(); }
		}

		/// <summary>
		/// マウスクリック時の処理
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void _listbox_MouseClick(object sender, MouseEventArgs e)
		{
			CloseDropDownWindow();
		}

		/// <summary>
		/// エディターコントロール取得
		/// </summary>
		/// <param name="property">プロパティ</param>
		/// <param name="value">値</param>
		/// <returns></returns>
		protected override Control GetEditor(string property, object value)
		{
			return _listbox;
		}

		/// <summary>
		/// 初期値設定
		/// </summary>
		/// <param name="property">プロパティ</param>
		/// <param name="value">値</param>
		protected override void SetValue(string property, object value)
		{
			// The cast throws if the edited property is not a boxed int; EditValue catches it,
			// traces it and falls back to the base result.
			var port = (int)value;
			var selected = default(SerialPortUtility.SerialInfomation);
			foreach (var item in _listbox.Items)
			{
				var info = item as SerialPortUtility.SerialInfomation;
				if (info != null && info.PortNo == port)
				{ selected = info; }
			}
			// When no listed port matches, selected stays null and the selection is cleared, so
			// GetEditedValue then returns the original value.
			_listbox.SelectedItem = selected;
		}

		/// <summary>
		/// 編集値取得
		/// </summary>
		/// <param name="editor">エディター</param>
		/// <param name="property">プロパティ</param>
		/// <param name="value">値</param>
		/// <returns></returns>
		protected override object GetEditedValue(Control editor, string property, object value)
		{
			// A null selection returns the incoming value unchanged rather than a default port
			// number.
			var item = _listbox.SelectedItem as SerialPortUtility.SerialInfomation;
			if (item != null)
			{ return item.PortNo; }
			return value;
		}

		/// <summary>
		/// エラー発生通知
		/// </summary>
		/// <param name="ex">例外情報</param>
		protected override void RiseException(Exception ex)
		{
			// Rethrowing with "throw ex" resets the stack trace to this method.
			throw ex;
		}
	}

}
