/*
 * Drives a SmartGrid by feeding key presses straight into OnKeyDown, so no focus or message loop
 * is needed. The second column's DataMap turns stored 1 and 0 into On and Off: copying writes that
 * display text, pasting maps it back, and text outside the map leaves the cell as it was. Delete
 * empties the selected cells and reports their range through CellDeleted.
 */
using System.Collections;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Xunit;
using ZensaTor.Win.C1FlexGrid;

namespace Grid.Tests
{
	public class SmartGridTests
	{
		/// <summary>
		/// A SmartGrid whose keys the test presses.
		/// </summary>
		private class KeyedGrid : SmartGrid
		{
			public void Press(params Keys[] keys)
			{
				foreach (Keys key in keys)
					this.OnKeyDown(new KeyEventArgs(key));
			}
		}

		/// <summary>
		/// Rows 1 to 4 under a header, a text column and an On/Off column.
		/// </summary>
		private static KeyedGrid CreateGrid()
		{
			KeyedGrid grid = new KeyedGrid { ColumnInfo = "3,1" };
			// Keys are the stored values; the strings are what the cell shows and copies.
			grid.Cols[2].DataMap = new Hashtable { { 1, "On" }, { 0, "Off" } };
			for (int i = 1; i <= 4; i++)
				grid.Rows.Add();
			grid[1, 1] = "a";
			grid[1, 2] = 1;
			grid[2, 1] = "b";
			grid[2, 2] = 0;
			return grid;
		}

		[Fact]
		public void CopyAndPasteOfACellRangeKeepsDataMapValuesAndRevertsUnknownOnes()
		{
			using (KeyedGrid grid = CreateGrid())
			{
				grid.AutoClipboard = true;

				// Extends the selection over rows 1-2 and columns 1-2, as the copied text shows,
				// before copying.
				grid.Press(Keys.Shift | Keys.Down, Keys.Shift | Keys.Right, Keys.Control | Keys.C);
				// Columns are tab-separated and each row ends with a newline.
				Assert.Equal("a\tOn\nb\tOff\n".Replace("\n", System.Environment.NewLine), Clipboard.GetText());

				grid.Press(Keys.Down, Keys.Down, Keys.Control | Keys.V);
				// On and Off come back as their map keys 1 and 0.
				Assert.Equal(new object[] { "a", 1, "b", 0 }, new[] { grid[3, 1], grid[3, 2], grid[4, 1], grid[4, 2] });

				// "Maybe" is not in the column's data map: the cell keeps its value.
				Clipboard.SetText("x\tMaybe");
				grid.Press(Keys.Control | Keys.V);
				Assert.Equal(new object[] { "x", 1 }, new[] { grid[3, 1], grid[3, 2] });
			}
		}

		[Fact]
		public void DeleteClearsTheSelectionAndReportsIt()
		{
			using (KeyedGrid grid = CreateGrid())
			{
				CellRange deleted = new CellRange();
				grid.CellDeleted += (sender, e) => deleted = e.NewRange;

				grid.Press(Keys.Shift | Keys.Right, Keys.Shift | Keys.Down, Keys.Delete);

				Assert.Equal(new object[] { null, null, null, null }, new[] { grid[1, 1], grid[1, 2], grid[2, 1], grid[2, 2] });
				Assert.Equal(new[] { 1, 1, 2, 2 }, new[] { deleted.TopRow, deleted.LeftCol, deleted.BottomRow, deleted.RightCol });
			}
		}
	}
}
