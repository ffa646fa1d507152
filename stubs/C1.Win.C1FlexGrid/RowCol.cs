// Stand-in for the commercial grid control (namespace C1.Win.C1FlexGrid), which cannot be had here.
// Written from this repository's callers only: rows, columns and their collections. A row holds
// its cells; the first rows and columns (Fixed) are headers that never scroll or edit.
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace C1.Win.C1FlexGrid
{
	/// <summary>
	/// What rows and columns share.
	/// </summary>
	public abstract class RowCol
	{
		internal RowCol(C1FlexGrid grid, int index)
		{
			this.Grid = grid;
			this.Index = index;
		}

		internal C1FlexGrid Grid { get; private set; }

		/// <summary>
		/// Position in the grid, fixed rows or columns included.
		/// </summary>
		public int Index { get; private set; }

		/// <summary>
		/// Position among the scrollable rows or columns; -1 for a fixed one.
		/// </summary>
		public int DataIndex
		{
			get { return this.Index < this.FixedCount ? -1 : this.Index - this.FixedCount; }
		}

		internal abstract int FixedCount { get; }

		/// <summary>
		/// Nothing hides rows or columns, so each is visible.
		/// </summary>
		public bool IsVisible
		{
			get { return true; }
		}

		public bool AllowEditing { get; set; } = true;

		/// <summary>
		/// The <see cref="IC1EmbeddedEditor"/> control that edits the cells.
		/// </summary>
		public Control Editor { get; set; }

		/// <summary>
		/// Maps cell values to the text shown.
		/// </summary>
		public IDictionary DataMap { get; set; }

		/// <summary>
		/// Null until a style is set.
		/// </summary>
		public CellStyle Style { get; set; }

		/// <summary>
		/// The header text, held in the first fixed cell of the row or column.
		/// </summary>
		public abstract string Caption { get; set; }
	}

	public class Row : RowCol
	{
		private readonly Dictionary<int, object> _cells = new Dictionary<int, object>();
		private readonly Dictionary<int, CellStyle> _styles = new Dictionary<int, CellStyle>();

		internal Row(C1FlexGrid grid, int index)
			: base(grid, index)
		{
		}

		internal override int FixedCount
		{
			get { return this.Grid.Rows.Fixed; }
		}

		public object this[int col]
		{
			get
			{
				this.Grid.Cols.Check(col);
				object value;
				return this._cells.TryGetValue(col, out value) ? value : null;
			}
			set
			{
				this.Grid.Cols.Check(col);
				this._cells[col] = value;
				this.Grid.Repaint();
			}
		}

		internal CellStyle GetStyle(int col)
		{
			this.Grid.Cols.Check(col);
			CellStyle style;
			return this._styles.TryGetValue(col, out style) ? style : null;
		}

		internal void SetStyle(int col, CellStyle style)
		{
			this.Grid.Cols.Check(col);
			this._styles[col] = style;
			this.Grid.Repaint();
		}

		public override string Caption
		{
			get { return this[0] as string; }
			set { this[0] = value; }
		}
	}

	public class Column : RowCol
	{
		internal Column(C1FlexGrid grid, int index)
			: base(grid, index)
		{
		}

		internal override int FixedCount
		{
			get { return this.Grid.Cols.Fixed; }
		}

		/// <summary>
		/// Width in pixels, from ColumnInfo.
		/// </summary>
		internal int Width { get; set; } = 100;

		public override string Caption
		{
			get { return this.Grid[0, this.Index] as string; }
			set { this.Grid[0, this.Index] = value; }
		}
	}

	/// <summary>
	/// The rows or the columns of a grid. Setting Count drops or appends them at the end.
	/// </summary>
	public abstract class RowColCollection<T> : IEnumerable
		where T : RowCol
	{
		private readonly List<T> _items = new List<T>();

		internal RowColCollection(C1FlexGrid grid, int count)
		{
			this.Grid = grid;
			this.Count = count;
		}

		internal C1FlexGrid Grid { get; private set; }

		public int Count
		{
			get { return this._items.Count; }
			set
			{
				if (value < this._items.Count)
					this._items.RemoveRange(value, this._items.Count - value);
				while (this._items.Count < value)
					this._items.Add(this.Create(this._items.Count));
				this.Grid.OnShapeChanged();
			}
		}

		/// <summary>
		/// How many of the first rows or columns are headers.
		/// </summary>
		public int Fixed { get; set; } = 1;

		public T this[int index]
		{
			get { return this._items[index]; }
		}

		internal abstract T Create(int index);

		internal void Check(int index)
		{
			if (index < 0 || index >= this._items.Count)
				throw new System.ArgumentOutOfRangeException("index", index, "No such row or column.");
		}

		public IEnumerator GetEnumerator()
		{
			return this._items.GetEnumerator();
		}
	}

	public class RowCollection : RowColCollection<Row>
	{
		internal RowCollection(C1FlexGrid grid)
			: base(grid, 1)
		{
		}

		/// <summary>
		/// Height of every row in pixels.
		/// </summary>
		public int DefaultSize { get; set; } = 20;

		/// <summary>
		/// Appends a scrollable row.
		/// </summary>
		public Row Add()
		{
			this.Count++;
			return this[this.Count - 1];
		}

		internal override Row Create(int index)
		{
			return new Row(this.Grid, index);
		}
	}

	public class ColumnCollection : RowColCollection<Column>
	{
		internal ColumnCollection(C1FlexGrid grid)
			: base(grid, 2)
		{
		}

		internal override Column Create(int index)
		{
			return new Column(this.Grid, index);
		}
	}
}
