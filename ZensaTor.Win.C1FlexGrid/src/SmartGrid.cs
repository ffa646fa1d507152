using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;

namespace ZensaTor.Win.C1FlexGrid
{
	/// <summary>
	/// 編集機能を向上させた C1FlexGrid
	/// </summary>
	public class SmartGrid : C1.Win.C1FlexGrid.C1FlexGrid
	{
		/// <summary>
		/// 編集開始時のセル内容を保存します。
		/// </summary>
		private object _cellCache;

		/// <summary>
		/// AllowCellDelete プロパティの既定値を示します。
		/// </summary>
		private const bool DefaultAllowCellDelete = true;

		/// <summary>
		/// 許可された場合に、Delete キーの押下でセルの内容をクリアするかどうかを示す値を保持します。
		/// </summary>
		private bool _allowCellDelete = DefaultAllowCellDelete;

		/// <summary>
		/// Windows フォーム デザイナ サポート用の変数です。
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Delete キーの押下でセルの内容をクリアするかどうかの値を取得または設定します。
		/// </summary>
		[
		Category("動作"),
		Description("Delete キーの押下でセルの内容をクリアするかどうかを示します。"),
		DefaultValue(DefaultAllowCellDelete),
		]
		public bool AllowCellDelete
		{
			get { return this._allowCellDelete; }
			set
			{
				// Setting the same value again raises no AllowCellDeleteChanged event.
				if (this._allowCellDelete == value)
					return;

				this._allowCellDelete = value;

                // The field is updated first, so handlers read the new value.
                this.OnAllowCellDeleteChanged(EventArgs.Empty);
			}
		}

        /// <summary>
        /// AllowCellDelete プロパティの値が変更された場合に発生します。
        /// </summary>
        [
        Category("プロパティ変更"),
        Description("AllowCellDelete プロパティの値が変更された場合に発生します。")
        ]
        public event EventHandler AllowCellDeleteChanged;

        /// <summary>
        /// AllowCellDelete プロパティの値が変更されたときに、AllowCellDeleteChanged イベントを発生させます。
        /// </summary>
        /// <param name="e">イベント データが格納されている EventArgs</param>
        protected virtual void OnAllowCellDeleteChanged(EventArgs e)
        {
            if (AllowCellDeleteChanged != null)
                AllowCellDeleteChanged(this, e);
        }

		/// <summary>
		/// Delete キーの押下でセルの内容がクリアされた場合に発生します。
		/// </summary>
		[
		Category("プロパティ変更"),
		Description("Delete キーの押下でセルの内容がクリアされた場合に発生します。")
		]
		public event RangeEventHandler CellDeleted;

		/// <summary>
		/// Delete キーの押下でセルの内容がクリアされたときに、CellDeleted イベントを発生させます。
		/// </summary>
		/// <param name="e">イベント データが格納されている RangeEventArgs</param>
		protected virtual void OnCellDeleted(RangeEventArgs e)
		{
			if (this.CellDeleted != null)
				this.CellDeleted(this, e);
		}

		#region インスタンス メソッド

		#region コンストラクタまたはイニシャライザ

		/// <summary>
		/// SmartGrid クラスの新しいインスタンスを初期化します。
		/// </summary>
		public SmartGrid()
		{
			this.InitializeComponent();
		}

		#endregion

		#region オーバーライド

		/// <summary>
		/// System.Windows.Forms.Control.KeyDown イベントを発生させます。
		/// </summary>
		/// <param name="e">イベント データが格納されている KeyEventArgs</param>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			// The base handler runs first, so a KeyDown subscriber that marks the key handled
			// stops the clear.
			base.OnKeyDown(e);

			// KeyData includes modifier keys, so only a bare Delete clears cells; Shift+Delete or
			// Ctrl+Delete does not.
			if (this.AllowCellDelete && !e.Handled && e.KeyData == Keys.Delete)
			{
				this.Selection.Clear(ClearFlags.Content);
				this.Selection.Normalize();
				// The same range is passed as both arguments, so handlers see the whole cleared
				// selection either way.
				this.OnCellDeleted(new RangeEventArgs(this.Selection, this.Selection));
			}
		}

        /// <summary>
        /// C1.Win.C1FlexGrid.C1FlexGrid.BeforeEdit イベントを発生させます。
        /// </summary>
        /// <param name="e">イベント データが格納されている C1.Win.C1FlexGrid.RowColEventArgs</param>
        protected override void OnBeforeEdit(RowColEventArgs e)
        {
            // The value is cached before the base event runs, so it is the cell content as it was
            // before any BeforeEdit handler acted.
            if (this.AutoClipboard)
                this._cellCache = this[e.Row, e.Col];

            base.OnBeforeEdit(e);
        }

        /// <summary>
        /// C1.Win.C1FlexGrid.C1FlexGrid.AfterEdit イベントを発生させます。
        /// </summary>
        /// <param name="e">イベント データが格納されている C1.Win.C1FlexGrid.RowColEventArgs</param>
        protected override void OnAfterEdit(RowColEventArgs e)
        {
            // All checks below run only when AutoClipboard is true, the same condition under which
            // OnBeforeEdit fills the cache they restore from.
            if (this.AutoClipboard)
            {
                // CellStyle から DataMap を取得する
                // (How can you get the DataMap property of CellStyle class?)
                IDictionary dataMap = this.GetCellStyle(e.Row, e.Col)?.DataMap;

                // 列と行の DataMap を取得し, 列の DataMap の優先順位を高くして使用する
                // (Dropdown list box not work in AfterEdit event on client side.)
                dataMap = dataMap ?? this.Cols[e.Col].DataMap ?? this.Rows[e.Row].DataMap;

                // CellStyle から IC1EmbeddedEditor を取得する
                // 行より列の IC1EmbeddedEditor を優先順位を高くして使用する
                // (How can you get the editor that is defined by the GetCellStyle method?)
                IC1EmbeddedEditor editor = this.GetCellStyle(e.Row, e.Col)?.Editor as IC1EmbeddedEditor ??
                                                 this.Cols[e.Col].Editor as IC1EmbeddedEditor ??
                                                 this.Rows[e.Row].Editor as IC1EmbeddedEditor;

                // セルに無効な値が設定された場合, 値を元に戻す
                if (editor == null && dataMap != null && this[e.Row, e.Col] != null &&
                    !dataMap.Contains(this[e.Row, e.Col]))
                {
                    // A null cell value skips the lookup check, so an emptied cell is kept even
                    // when the lookup list has no null key.
                    this[e.Row, e.Col] = this._cellCache;

                    // AfterEdit is still raised on this early return, so subscribers see every
                    // edit, including reverted ones.
                    base.OnAfterEdit(e);
                    return;
                }

                // コントロールベース編集機能
                if (editor != null)
                {
                    // 編集コントロールに渡す書式を取得
                    IDictionary attribute = this.CreateEditorAttribute(e.Row, e.Col);

                    // The editor receives the value already written to the cell; when it reports
                    // that value invalid, the cell is set back to the cached value.
                    editor.C1EditorInitialize(this[e.Row, e.Col], attribute);

                    // 値が有効かどうか
                    bool  isValid = editor.C1EditorValueIsValid();

                    // 編集した値／編集前の値
                    this[e.Row, e.Col] = isValid ? editor.C1EditorGetValue() : this._cellCache;
                }
            }

            base.OnAfterEdit(e);
        }

        #endregion

		#region パブリック メソッド

        /// <summary>
        /// 現在のセルのプロパティから Editor で使用する情報を生成し取得します
        /// </summary>
        /// <param name="row">編集するセルの行のインデックス</param>
        /// <param name="col">編集するセルの列のインデックス</param>
        /// <returns>編集コントロールに渡す Format, Font, BackColor, ForeColor のプロパティのディクショナリ</returns>
        /// <remarks>
        /// 行／列／セルのスタイルを使用した場合にも, 編集コントロールに渡す書式を取得できるようにします。
        /// </remarks>
        public IDictionary CreateEditorAttribute(int row, int col)
        {
            // A new dictionary is built on each call, always with the same four keys: Format,
            // Font, BackColor and ForeColor.
            Dictionary<string, object> attributes = new Dictionary<string, object>();

            CellStyle cellStyle = this.GetCellStyle(row, col);  // セルのスタイル

            if (cellStyle != null)
            {
                // セルのスタイルを使用する
                attributes["Format"] = cellStyle.Format;
                attributes["Font"] = cellStyle.Font;
                attributes["BackColor"] = cellStyle.BackColor;
                attributes["ForeColor"] = cellStyle.ForeColor;

                return attributes;
            }

            // Order of precedence is cell style, then column style, then row style. The row style
            // is used only when no column style is set; with both set, the column style wins.
            CellStyle rowStyle = this.Rows[row].Style;          // 行のスタイル
            CellStyle colStyle = this.Cols[col].Style;          // 列のスタイル

            if (rowStyle != null && colStyle == null)
            {
                // 行のスタイルを使用する
                attributes["Format"] = rowStyle.Format;
                attributes["Font"] = rowStyle.Font;
                attributes["BackColor"] = rowStyle.BackColor;
                attributes["ForeColor"] = rowStyle.ForeColor;

                return attributes;
            }

            if (colStyle != null)
            {
                // 列のスタイルを使用する
                attributes["Format"] = colStyle.Format;
                attributes["Font"] = colStyle.Font;
                attributes["BackColor"] = colStyle.BackColor;
                attributes["ForeColor"] = colStyle.ForeColor;

                return attributes;
            }

            // 既定のスタイルを使用する
            attributes["Format"] = string.Empty;
            // With no style at all, Format is an empty string and the grid's own font and colours
            // are used.
            attributes["Font"] = this.Font;
            attributes["BackColor"] = this.BackColor;
            attributes["ForeColor"] = this.ForeColor;

            return attributes;
        }

		#endregion

		#region Windows フォーム デザイナ部

		/// <summary>
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
		/// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
				this.components.Dispose();

			base.Dispose(disposing);
		}

		/// <summary> 
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// SmartGrid
			// 
			this.ResumeLayout(false);

		}
		#endregion

		#endregion
	}
}
