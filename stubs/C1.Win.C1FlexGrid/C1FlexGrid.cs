// Stand-in for the commercial grid control (namespace C1.Win.C1FlexGrid), which cannot be had here.
// Written from this repository's callers only: a grid of cells holding objects, with fixed header
// rows and columns, per-cell styles, a range selection moved by keys and mouse, a vertical scroll
// bar, in-place editing through the IC1EmbeddedEditor controls set on rows and columns, and, with
// AutoClipboard, copy and paste of the selection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

namespace C1.Win.C1FlexGrid
{
	public class C1FlexGrid : Control, ISupportInitialize
	{
		private readonly VScrollBar _scrollBar = new VScrollBar { Dock = DockStyle.Right, Visible = false };
		private int _topRow = 1;
		private int _row = -1, _col = -1, _rowSel = -1, _colSel = -1;
		private bool _dragging;
		private int _updating;
		private string _columnInfo;
		private ScrollBars _scrollBars = ScrollBars.Both;
		private Control _editor;
		private int _editRow, _editCol;
		private bool _finishing;

		public C1FlexGrid()
		{
			this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint |
				ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
			this.BackColor = SystemColors.Window;
			this.Cols = new ColumnCollection(this);
			this.Rows = new RowCollection(this);
			this._scrollBar.ValueChanged += (sender, e) => this.SetTopRow(this.Rows.Fixed + this._scrollBar.Value);
			this.Controls.Add(this._scrollBar);
		}

		#region Data

		public RowCollection Rows { get; private set; }

		public ColumnCollection Cols { get; private set; }

		public object this[int row, int col]
		{
			get { return this.Rows[row][col]; }
			set { this.Rows[row][col] = value; }
		}

		/// <summary>
		/// The text a cell shows: its object through the data map and format that apply, computed
		/// anew each time, since cell objects change their text without a write to the grid.
		/// </summary>
		public string GetDataDisplay(int row, int col)
		{
			object value = this[row, col];
			IDictionary dataMap = this.DataMapOf(row, col);
			if (value != null && dataMap != null && dataMap.Contains(value))
				value = dataMap[value];

			string format = this.StylesOf(row, col).Select(s => s.Format).FirstOrDefault(f => !string.IsNullOrEmpty(f));
			IFormattable formattable = value as IFormattable;
			if (formattable != null && format != null)
				return formattable.ToString(format, CultureInfo.CurrentCulture);

			return value == null ? string.Empty : value.ToString() ?? string.Empty;
		}

		/// <summary>
		/// The cell's own style, or null.
		/// </summary>
		public CellStyle GetCellStyle(int row, int col)
		{
			return this.Rows[row].GetStyle(col);
		}

		/// <summary>
		/// Sets the cell's own style; null removes it.
		/// </summary>
		public void SetCellStyle(int row, int col, CellStyle newStyle)
		{
			this.Rows[row].SetStyle(col, newStyle);
		}

		/// <summary>
		/// Column count and fixed column count, then optionally one "width" or "width:caption"
		/// per column, all separated by commas: "3,1,80,120:Use,120:Device No.".
		/// </summary>
		[Localizable(true)]
		public string ColumnInfo
		{
			get { return this._columnInfo; }
			set
			{
				this._columnInfo = value;
				string[] parts = value.Split(',');
				this.Cols.Count = int.Parse(parts[0], CultureInfo.InvariantCulture);
				this.Cols.Fixed = int.Parse(parts[1], CultureInfo.InvariantCulture);
				for (int col = 0; col + 2 < parts.Length && col < this.Cols.Count; col++)
				{
					string[] entry = parts[col + 2].Split(new[] { ':' }, 2);
					this.Cols[col].Width = int.Parse(entry[0], CultureInfo.InvariantCulture);
					if (entry.Length > 1)
						this.Cols[col].Caption = entry[1];
				}
			}
		}

		/// <summary>
		/// Looks of the built-in styles; accepted and ignored.
		/// </summary>
		public string StyleInfo { get; set; }

		public AllowMergingEnum AllowMergingFixed { get; set; }

		public EditFlags EditOptions { get; set; }

		public ScrollFlags ScrollOptions { get; set; }

		/// <summary>
		/// With Vertical, a scroll bar shows when the rows do not fit.
		/// </summary>
		public ScrollBars ScrollBars
		{
			get { return this._scrollBars; }
			set
			{
				this._scrollBars = value;
				this.UpdateScrollBar();
			}
		}

		#endregion

		#region Updating

		/// <summary>
		/// Holds back repainting until the matching <see cref="EndUpdate"/>.
		/// </summary>
		public void BeginUpdate()
		{
			this._updating++;
		}

		public void EndUpdate()
		{
			if (this._updating > 0)
				this._updating--;
			if (this._updating == 0)
				this.Invalidate();
		}

		public void BeginInit()
		{
			this.BeginUpdate();
		}

		public void EndInit()
		{
			this.EndUpdate();
		}

		internal void Repaint()
		{
			if (this._updating == 0)
				this.Invalidate();
		}

		/// <summary>
		/// Keeps the cursor on a scrollable cell (-1 when there is none) after rows or columns
		/// change.
		/// </summary>
		internal void OnShapeChanged()
		{
			if (this.Rows == null || this.Cols == null)
				return;

			this._row = Clamp(this._row, this.Rows.Fixed, this.Rows.Count);
			this._rowSel = Clamp(this._rowSel, this.Rows.Fixed, this.Rows.Count);
			this._col = Clamp(this._col, this.Cols.Fixed, this.Cols.Count);
			this._colSel = Clamp(this._colSel, this.Cols.Fixed, this.Cols.Count);
			this.UpdateScrollBar();
			this.Repaint();
		}

		private static int Clamp(int index, int first, int count)
		{
			return count <= first ? -1 : Math.Max(first, Math.Min(count - 1, index));
		}

		#endregion

		#region Layout and painting

		private int RowHeight
		{
			get { return this.Rows.DefaultSize; }
		}

		private int FixedHeight
		{
			get { return Math.Min(this.Rows.Fixed, this.Rows.Count) * this.RowHeight; }
		}

		/// <summary>
		/// How many scrollable rows fit below the fixed ones.
		/// </summary>
		private int VisibleRows
		{
			get { return Math.Max(1, (this.ClientSize.Height - this.FixedHeight) / this.RowHeight); }
		}

		private Rectangle CellRect(int row, int col)
		{
			int left = 0;
			for (int c = 0; c < col; c++)
				left += this.Cols[c].Width;
			int top = row < this.Rows.Fixed ? row * this.RowHeight : this.FixedHeight + (row - this._topRow) * this.RowHeight;
			return new Rectangle(left, top, this.Cols[col].Width, this.RowHeight);
		}

		private void HitTest(Point point, out int row, out int col)
		{
			row = point.Y < this.FixedHeight ? point.Y / this.RowHeight : this._topRow + (point.Y - this.FixedHeight) / this.RowHeight;
			if (row >= this.Rows.Count)
				row = -1;
			col = -1;
			for (int c = 0, left = 0; c < this.Cols.Count && col < 0; left += this.Cols[c].Width, c++)
			{
				if (point.X >= left && point.X < left + this.Cols[c].Width)
					col = c;
			}
		}

		/// <summary>
		/// The styles that apply to a cell, most specific first: the cell's, the column's, the
		/// row's.
		/// </summary>
		private IEnumerable<CellStyle> StylesOf(int row, int col)
		{
			return new[] { this.GetCellStyle(row, col), this.Cols[col].Style, this.Rows[row].Style }.Where(s => s != null);
		}

		private Color StyleColor(int row, int col, Func<CellStyle, Color> color, Color fallback)
		{
			Color found = this.StylesOf(row, col).Select(color).FirstOrDefault(c => !c.IsEmpty);
			return found.IsEmpty ? fallback : found;
		}

		private Font StyleFont(int row, int col)
		{
			return this.StylesOf(row, col).Select(s => s.Font).FirstOrDefault(f => f != null) ?? this.Font;
		}

		private IDictionary DataMapOf(int row, int col)
		{
			CellStyle style = this.GetCellStyle(row, col);
			return (style == null ? null : style.DataMap) ?? this.Cols[col].DataMap ?? this.Rows[row].DataMap;
		}

		private bool IsSelected(int row, int col)
		{
			return row >= Math.Min(this._row, this._rowSel) && row <= Math.Max(this._row, this._rowSel) &&
				col >= Math.Min(this._col, this._colSel) && col <= Math.Max(this._col, this._colSel);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			int fixedRows = Math.Min(this.Rows.Fixed, this.Rows.Count);
			for (int row = 0; row < this.Rows.Count; row++)
			{
				if (row == fixedRows && this._topRow > row)
					row = this._topRow;
				if (row >= this.Rows.Count || this.CellRect(row, 0).Top >= this.ClientSize.Height)
					break;
				for (int col = 0; col < this.Cols.Count; col++)
					this.PaintCell(e.Graphics, row, col);
			}
		}

		private void PaintCell(Graphics g, int row, int col)
		{
			Rectangle rect = this.CellRect(row, col);
			bool isFixed = row < this.Rows.Fixed || col < this.Cols.Fixed;
			bool isCursor = row == this._row && col == this._col;
			bool highlight = !isFixed && !isCursor && this.IsSelected(row, col);

			Color back = isFixed ? SystemColors.Control : highlight ? SystemColors.Highlight : this.StyleColor(row, col, s => s.BackColor, this.BackColor);
			Color fore = isFixed ? SystemColors.ControlText : highlight ? SystemColors.HighlightText : this.StyleColor(row, col, s => s.ForeColor, this.ForeColor);
			using (Brush brush = new SolidBrush(back))
				g.FillRectangle(brush, rect);

			Rectangle textRect = new Rectangle(rect.X + 3, rect.Y, rect.Width - 6, rect.Height);
			TextRenderer.DrawText(g, this.GetDataDisplay(row, col), this.StyleFont(row, col), textRect, fore,
				TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);

			using (Pen pen = new Pen(isFixed ? SystemColors.ControlDark : Color.LightGray))
			{
				g.DrawLine(pen, rect.Right - 1, rect.Top, rect.Right - 1, rect.Bottom - 1);
				g.DrawLine(pen, rect.Left, rect.Bottom - 1, rect.Right - 1, rect.Bottom - 1);
			}
			if (isCursor)
			{
				using (Pen pen = new Pen(SystemColors.Highlight, 2))
					g.DrawRectangle(pen, rect.X + 1, rect.Y + 1, rect.Width - 3, rect.Height - 3);
			}
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			this.UpdateScrollBar();
		}

		private void UpdateScrollBar()
		{
			int scrollable = this.Rows.Count - this.Rows.Fixed;
			this._scrollBar.Visible = (this.ScrollBars & ScrollBars.Vertical) != 0 && scrollable > this.VisibleRows;
			this._scrollBar.Maximum = Math.Max(0, scrollable - 1);
			this._scrollBar.LargeChange = this.VisibleRows;
			this.SetTopRow(this._topRow);
		}

		/// <summary>
		/// Scrolls so that the given row is the first scrollable row shown; finishes an edit first.
		/// </summary>
		private void SetTopRow(int topRow)
		{
			topRow = Math.Max(this.Rows.Fixed, Math.Min(topRow, this.Rows.Count - this.VisibleRows));
			if (topRow != this._topRow && !this.FinishEditing())
				topRow = this._topRow;
			this._topRow = topRow;
			if (this._scrollBar.Value != topRow - this.Rows.Fixed)
				this._scrollBar.Value = Math.Min(topRow - this.Rows.Fixed, this._scrollBar.Maximum);
			this.Repaint();
		}

		private void ShowRow(int row)
		{
			if (row < this._topRow)
				this.SetTopRow(row);
			else if (row >= this._topRow + this.VisibleRows)
				this.SetTopRow(row - this.VisibleRows + 1);
		}

		#endregion

		#region Selection, keys and mouse

		/// <summary>
		/// From the cursor cell to the far corner of the selection.
		/// </summary>
		public CellRange Selection
		{
			get { return new CellRange(this, this._row, this._col, this._rowSel, this._colSel); }
		}

		/// <summary>
		/// Moves the cursor (and collapses the selection onto it), or with extend moves the far
		/// corner of the selection.
		/// </summary>
		private void MoveTo(int row, int col, bool extend)
		{
			if (this._row < 0 || this._col < 0)
				return;
			row = Clamp(row, this.Rows.Fixed, this.Rows.Count);
			col = Clamp(col, this.Cols.Fixed, this.Cols.Count);
			this._rowSel = row;
			this._colSel = col;
			if (!extend)
			{
				this._row = row;
				this._col = col;
			}
			this.ShowRow(row);
			this.Invalidate();
		}

		protected override bool IsInputKey(Keys keyData)
		{
			switch (keyData & ~Keys.Shift)
			{
				case Keys.Up:
				case Keys.Down:
				case Keys.Left:
				case Keys.Right:
				case Keys.PageUp:
				case Keys.PageDown:
				case Keys.Home:
				case Keys.End:
				case Keys.Tab:
					return true;
			}
			return base.IsInputKey(keyData);
		}

		/// <summary>
		/// Raises KeyDown first; a key its handlers leave unhandled moves the selection, starts an
		/// edit (F2) or, with AutoClipboard, copies or pastes.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			if (e.Handled || this._row < 0 || this._col < 0)
				return;

			bool extend = e.Shift && e.KeyCode != Keys.Tab;
			int row = extend ? this._rowSel : this._row;
			int col = extend ? this._colSel : this._col;
			switch (e.KeyData & ~Keys.Shift)
			{
				case Keys.Up: row--; break;
				case Keys.Down: row++; break;
				case Keys.Left: col--; break;
				case Keys.Right: col++; break;
				case Keys.PageUp: row -= this.VisibleRows; break;
				case Keys.PageDown: row += this.VisibleRows; break;
				case Keys.Home: row = this.Rows.Fixed; break;
				case Keys.End: row = this.Rows.Count - 1; break;
				case Keys.Tab:
					col += e.Shift ? -1 : 1;
					if (col >= this.Cols.Count)
					{
						col = this.Cols.Fixed;
						row++;
					}
					else if (col < this.Cols.Fixed)
					{
						col = this.Cols.Count - 1;
						row--;
					}
					break;
				case Keys.F2:
					this.StartEditing(this._row, this._col);
					e.Handled = true;
					return;
				case Keys.Control | Keys.C:
				case Keys.Control | Keys.V:
					if (!this.AutoClipboard)
						return;
					if (e.KeyCode == Keys.C)
						this.CopySelection();
					else
						this.Paste();
					e.Handled = true;
					return;
				default:
					return;
			}
			e.Handled = true;
			this.MoveTo(row, col, extend);
		}

		/// <summary>
		/// Typing a character starts an edit of the cursor cell and hands the character on.
		/// </summary>
		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			base.OnKeyPress(e);
			if (e.Handled || char.IsControl(e.KeyChar) || this._row < 0 || this._col < 0 || !this.StartEditing(this._row, this._col))
				return;

			e.Handled = true;
			KeyPressEventArgs press = new KeyPressEventArgs(e.KeyChar);
			typeof(Control).GetMethod("OnKeyPress", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(this._editor, new object[] { press });
			TextBoxBase box = this._editor as TextBoxBase;
			if (!press.Handled && box != null)
				box.SelectedText = press.KeyChar.ToString();
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (!this.FinishEditing())
				return;
			this.Focus();

			int row, col;
			this.HitTest(e.Location, out row, out col);
			if (e.Button == MouseButtons.Left && row >= this.Rows.Fixed && col >= this.Cols.Fixed)
			{
				this.MoveTo(row, col, (Control.ModifierKeys & Keys.Shift) != 0);
				this._dragging = true;
			}
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			int row, col;
			this.HitTest(e.Location, out row, out col);
			if (this._dragging && row >= this.Rows.Fixed && col >= this.Cols.Fixed && (row != this._rowSel || col != this._colSel))
				this.MoveTo(row, col, true);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			this._dragging = false;
		}

		protected override void OnMouseDoubleClick(MouseEventArgs e)
		{
			base.OnMouseDoubleClick(e);
			int row, col;
			this.HitTest(e.Location, out row, out col);
			if (row >= 0 && col >= 0)
				this.StartEditing(row, col);
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			base.OnMouseWheel(e);
			this.SetTopRow(this._topRow - e.Delta / 120 * 3);
		}

		#endregion

		#region Clipboard

		/// <summary>
		/// With true, Ctrl+C copies the selection's text and Ctrl+V pastes text into the cells from
		/// the selection's top left corner, each pasted cell going through BeforeEdit and AfterEdit.
		/// </summary>
		public bool AutoClipboard { get; set; }

		private void CopySelection()
		{
			CellRange range = this.Selection;
			range.Normalize();
			StringBuilder text = new StringBuilder();
			for (int row = range.TopRow; row <= range.BottomRow; row++)
			{
				for (int col = range.LeftCol; col <= range.RightCol; col++)
					text.Append(col > range.LeftCol ? "\t" : string.Empty).Append(this.GetDataDisplay(row, col));
				text.Append(Environment.NewLine);
			}
			Clipboard.SetText(text.ToString());
		}

		private void Paste()
		{
			if (!Clipboard.ContainsText())
				return;
			string[] lines = Clipboard.GetText().Replace("\r\n", "\n").TrimEnd('\n').Split('\n');
			CellRange range = this.Selection;
			range.Normalize();

			this.BeginUpdate();
			try
			{
				for (int line = 0; line < lines.Length && range.TopRow + line < this.Rows.Count; line++)
				{
					string[] values = lines[line].Split('\t');
					for (int i = 0; i < values.Length && range.LeftCol + i < this.Cols.Count; i++)
					{
						int row = range.TopRow + line, col = range.LeftCol + i;
						if (!this.CanEdit(row, col) || this.CancelledByBeforeEdit(new RowColEventArgs(row, col)))
							continue;
						this[row, col] = this.ValueOf(row, col, values[i]);
						this.OnAfterEdit(new RowColEventArgs(row, col));
					}
				}
			}
			finally
			{
				this.EndUpdate();
			}
		}

		/// <summary>
		/// Pasted text that a data map shows stands for the map's key.
		/// </summary>
		private object ValueOf(int row, int col, string text)
		{
			IDictionary dataMap = this.DataMapOf(row, col);
			if (dataMap != null)
			{
				foreach (DictionaryEntry entry in dataMap)
				{
					if (Convert.ToString(entry.Value, CultureInfo.CurrentCulture) == text)
						return entry.Key;
				}
			}
			return text;
		}

		#endregion

		#region Editing

		public bool AllowEditing { get; set; } = true;

		public event RowColEventHandler BeforeEdit;

		public event RowColEventHandler AfterEdit;

		protected virtual void OnBeforeEdit(RowColEventArgs e)
		{
			if (this.BeforeEdit != null)
				this.BeforeEdit(this, e);
		}

		protected virtual void OnAfterEdit(RowColEventArgs e)
		{
			if (this.AfterEdit != null)
				this.AfterEdit(this, e);
		}

		private bool CanEdit(int row, int col)
		{
			return row >= this.Rows.Fixed && col >= this.Cols.Fixed && this.AllowEditing && this.Rows[row].AllowEditing && this.Cols[col].AllowEditing;
		}

		/// <summary>
		/// Raises BeforeEdit; true when a handler cancelled.
		/// </summary>
		private bool CancelledByBeforeEdit(RowColEventArgs args)
		{
			this.OnBeforeEdit(args);
			return args.Cancel;
		}

		/// <summary>
		/// Opens the cell's editor (the cell style's, else the column's, else the row's) over the
		/// cell, handing it the cell's object.
		/// </summary>
		private bool StartEditing(int row, int col)
		{
			if (!this.FinishEditing() || !this.CanEdit(row, col))
				return false;
			CellStyle style = this.GetCellStyle(row, col);
			Control editor = (style == null ? null : style.Editor) ?? this.Cols[col].Editor ?? this.Rows[row].Editor;
			IC1EmbeddedEditor embedded = editor as IC1EmbeddedEditor;
			if (embedded == null || this.CancelledByBeforeEdit(new RowColEventArgs(row, col)))
				return false;

			this.ShowRow(row);
			if (editor.Parent != this)
			{
				editor.Visible = false;
				this.Controls.Add(editor);
			}
			editor.Leave -= this.Editor_Leave;
			editor.Leave += this.Editor_Leave;
			this._editor = editor;
			this._editRow = row;
			this._editCol = col;

			Hashtable attributes = new Hashtable();
			attributes["Font"] = this.StyleFont(row, col);
			attributes["BackColor"] = this.StyleColor(row, col, s => s.BackColor, this.BackColor);
			attributes["ForeColor"] = this.StyleColor(row, col, s => s.ForeColor, this.ForeColor);
			attributes["Format"] = this.StylesOf(row, col).Select(s => s.Format).FirstOrDefault(f => !string.IsNullOrEmpty(f)) ?? string.Empty;
			embedded.C1EditorInitialize(this[row, col], attributes);
			embedded.C1EditorUpdateBounds(this.CellRect(row, col));
			editor.Visible = true;
			editor.BringToFront();
			editor.Focus();
			return true;
		}

		/// <summary>
		/// Ends an open edit: an invalid value keeps the editor open; else the editor's value is
		/// stored and AfterEdit raised. Runs once at a time, as the editors show message boxes while
		/// they validate. True when no edit is open afterwards.
		/// </summary>
		private bool FinishEditing()
		{
			if (this._editor == null || this._finishing)
				return this._editor == null;

			this._finishing = true;
			try
			{
				IC1EmbeddedEditor embedded = (IC1EmbeddedEditor)this._editor;
				if (!embedded.C1EditorValueIsValid())
				{
					this._editor.Focus();
					return false;
				}
				this[this._editRow, this._editCol] = embedded.C1EditorGetValue();
				this.Focus();
				this._editor.Visible = false;
				this._editor = null;
				this.OnAfterEdit(new RowColEventArgs(this._editRow, this._editCol));
				this.Invalidate();
				return true;
			}
			finally
			{
				this._finishing = false;
			}
		}

		/// <summary>
		/// Finishes the edit once the focus has settled outside the editor: a click or a message
		/// box can make it leave more than once.
		/// </summary>
		private void Editor_Leave(object sender, EventArgs e)
		{
			this.BeginInvoke(new MethodInvoker(() =>
			{
				if (sender == this._editor && !this._editor.ContainsFocus)
					this.FinishEditing();
			}));
		}

		private static readonly MethodInfo EditorOnKeyDown = typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic);

		/// <summary>
		/// Lets the editor finish on its keys (Enter, Tab, Escape...) before a form or dialog
		/// takes them; the editor still sees the key first, so it can check or round its value.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			IC1EmbeddedEditor embedded = this._editor as IC1EmbeddedEditor;
			KeyEventArgs key = new KeyEventArgs(keyData);
			if (embedded != null && this._editor.ContainsFocus && embedded.C1EditorKeyDownFinishEdit(key))
			{
				EditorOnKeyDown.Invoke(this._editor, new object[] { key });
				this.FinishEditing();
				return true;
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}

		#endregion
	}
}
