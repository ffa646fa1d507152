// Stand-in for the commercial grid control (namespace C1.Win.C1FlexGrid), which cannot be had here.
// Written from this repository's callers only: the styles, ranges, events, editor interface and
// option enums that they use.
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;

namespace C1.Win.C1FlexGrid
{
	/// <summary>
	/// Edit options; stored by the grid, with no effect.
	/// </summary>
	[Flags]
	public enum EditFlags
	{
		AutoSearch = 1,
		CycleOnDoubleClick = 2,
		MultiCheck = 4,
		UseMouseWheel = 8,
		ExitOnLeftRightKeys = 16,
		UseNumericEditor = 64,
		Standard = AutoSearch | CycleOnDoubleClick | MultiCheck | UseMouseWheel | ExitOnLeftRightKeys,
	}

	/// <summary>
	/// Scroll options; stored by the grid, with no effect.
	/// </summary>
	[Flags]
	public enum ScrollFlags
	{
		DelayedScroll = 1,
	}

	/// <summary>
	/// Merging of cells; stored by the grid, which never merges.
	/// </summary>
	public enum AllowMergingEnum
	{
		None,
		RestrictAll,
	}

	/// <summary>
	/// What <see cref="CellRange.Clear"/> clears.
	/// </summary>
	[Flags]
	public enum ClearFlags
	{
		Content = 1,
	}

	/// <summary>
	/// A control that edits a cell in place. The grid places it over the cell, hands it the cell's
	/// object, lets it decide which keys finish the edit, and stores what it returns.
	/// </summary>
	public interface IC1EmbeddedEditor
	{
		void C1EditorInitialize(object value, IDictionary editorAttributes);
		object C1EditorGetValue();
		bool C1EditorValueIsValid();
		void C1EditorUpdateBounds(Rectangle rc);
		bool C1EditorKeyDownFinishEdit(KeyEventArgs e);
		string C1EditorFormat(object value, string mask);
		UITypeEditorEditStyle C1EditorGetStyle();
	}

	/// <summary>
	/// Look of a cell, row or column. Empty colours, a null font and so on fall back to the next
	/// style (cell, then column, then row) and then to the grid's own.
	/// </summary>
	public class CellStyle
	{
		public string Format { get; set; }
		public Font Font { get; set; }
		public Color BackColor { get; set; }
		public Color ForeColor { get; set; }
		public IDictionary DataMap { get; set; }
		public Control Editor { get; set; }
	}

	/// <summary>
	/// A block of cells from (TopRow, LeftCol) to (BottomRow, RightCol). The first corner is the
	/// grid's cursor, so the range is reversed when it was extended up or left until
	/// <see cref="Normalize"/> is called.
	/// </summary>
	public struct CellRange
	{
		private readonly C1FlexGrid _grid;

		internal CellRange(C1FlexGrid grid, int row1, int col1, int row2, int col2)
		{
			this._grid = grid;
			this.TopRow = row1;
			this.LeftCol = col1;
			this.BottomRow = row2;
			this.RightCol = col2;
		}

		public int TopRow { get; private set; }
		public int LeftCol { get; private set; }
		public int BottomRow { get; private set; }
		public int RightCol { get; private set; }

		/// <summary>
		/// Puts the top left corner first.
		/// </summary>
		public void Normalize()
		{
			this = new CellRange(this._grid, Math.Min(this.TopRow, this.BottomRow), Math.Min(this.LeftCol, this.RightCol),
				Math.Max(this.TopRow, this.BottomRow), Math.Max(this.LeftCol, this.RightCol));
		}

		/// <summary>
		/// Empties every cell of the range.
		/// </summary>
		public void Clear(ClearFlags clearFlags)
		{
			CellRange range = this;
			range.Normalize();
			if (range.TopRow < 0 || (clearFlags & ClearFlags.Content) == 0)
				return;

			for (int row = range.TopRow; row <= range.BottomRow; row++)
			{
				for (int col = range.LeftCol; col <= range.RightCol; col++)
					this._grid[row, col] = null;
			}
		}
	}

	public class RowColEventArgs : EventArgs
	{
		public RowColEventArgs(int row, int col)
		{
			this.Row = row;
			this.Col = col;
		}

		public int Row { get; private set; }
		public int Col { get; private set; }

		/// <summary>
		/// Set by a BeforeEdit handler to refuse the edit.
		/// </summary>
		public bool Cancel { get; set; }
	}

	public delegate void RowColEventHandler(object sender, RowColEventArgs e);

	public class RangeEventArgs : EventArgs
	{
		public RangeEventArgs(CellRange oldRange, CellRange newRange)
		{
			this.NewRange = newRange;
		}

		public CellRange NewRange { get; private set; }
	}

	public delegate void RangeEventHandler(object sender, RangeEventArgs e);
}
