using System;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.Diagnostics;
using System.Windows.Forms;
using System.ComponentModel;

namespace RalveTor.Controls
{
	/// <summary>
	/// プロパティエディター
	/// </summary>
	public abstract class PropertyEditorBase : UITypeEditor
	{
		/// <summary>
		/// エディターサービス
		/// </summary>
		public IWindowsFormsEditorService EditorService { get; protected set; }
		
		/// <summary>
		/// エディットスタイルの取得
		/// </summary>
		/// <param name="context">実行時のコンテキスト</param>
		/// <returns>エディットスタイル</returns>
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			// Any exception while probing the editor falls through to DropDown, so a failing
			// GetEditor never blocks the property grid.
			try
			{
				// Dialogを戻り値にするとFormを表示する
				if (context != null &&
				   GetEditor(context.PropertyDescriptor.Name, context.PropertyDescriptor.GetValue(context.Instance)) is Form)
					return UITypeEditorEditStyle.Modal;
			}
			catch(Exception ex)
			{ Trace.WriteLine(ex); }
			return UITypeEditorEditStyle.DropDown;
		}

		/// <summary>
		/// エディター作成
		/// </summary>
		/// <param name="context">実行時のコンテキスト</param>
		/// <param name="provider">機能を提供するクラスオブジェクトを返します。</param>
		/// <param name="value">編集するオブジェクト</param>
		/// <returns>編集された値</returns>
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			try
			{
				// Without a context or service provider no editor is shown and the base
				// UITypeEditor result is returned.
				if (context != null && provider != null)
				{
					EditorService = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
					var property = context.PropertyDescriptor.Name;
					var control = GetEditor(property, value);
					if (EditorService != null && control != null)
					{
						// Escape closes the drop-down without a selection, so the flag is needed
						// to restore the original value instead of reading the list.
						var escapePressed = false;

						// ESCキーが押下されてたら、初期値を戻す
						// Removed again once the drop-down closes, as an editor may return the same control each time.
						PreviewKeyDownEventHandler escapeHandler = (sender, e) =>
						{
							if (e.KeyCode == Keys.Escape)
							{ escapePressed = true; }
						};
						control.PreviewKeyDown += escapeHandler;

						// コントロールの初期値を設定
						SetValue(property, value);

						// ドロップダウンリストを表示
						if (control is Form)
						{ EditorService.ShowDialog(control as Form); }
						else
						{ EditorService.DropDownControl(control); }
						control.PreviewKeyDown -= escapeHandler;

						// 編集値を返却
						if (escapePressed)
						{ return value; }
						// This point is reached only after the drop-down or dialog has closed,
						// because DropDownControl and ShowDialog block until then.
						return GetEditedValue(control, property, value);
					}
				}
			}
			catch (Exception ex)
			{ Trace.WriteLine(ex); }
			// Reached when the editor service or control is missing, or when any step above threw.
			return base.EditValue(context, provider, value);
		}

		/// <summary>
		/// ドロップダウンウィンドウを閉じる
		/// </summary>
		public void CloseDropDownWindow()
		{
			// Does nothing before EditValue has obtained an editor service.
			EditorService?.CloseDropDown();
		}

		/// <summary>
		/// エディターコントロールを取得
		/// </summary>
		/// <param name="property">プロパティ</param>
		/// <param name="value">値</param>
		/// <returns>エディター</returns>
		protected abstract Control GetEditor(string property, object value);

		/// <summary>
		/// 値をコントロールに設定する
		/// </summary>
		/// <param name="property">プロパティ</param>
		/// <param name="value">設定値</param>
		protected abstract void SetValue(string property, object value);

		/// <summary>
		/// 編集後の値を取得する
		/// </summary>
		/// <param name="editor">エディター</param>
		/// <param name="property">プロパティ</param>
		/// <param name="value">元の値</param>
		/// <returns>編集された値</returns>
		protected abstract object GetEditedValue(Control editor, string property, object value);

		/// <summary>
		/// 例外通知
		/// </summary>
		/// <param name="ex">例外</param>
		protected abstract void RiseException(Exception ex);
	}
}
