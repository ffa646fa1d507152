/*
 * Builds a grid of two numeric cells bound to parameter records, one at its default and one
 * changed, and wraps it in a node whose Print hands the grid to PrintAssembly.PrintGrid. It then
 * prints a PrintAssembly holding that node onto bitmaps and reads pixel colours to see which cells
 * were shaded. PrintToBitmaps calls the document's begin, query-settings and print-page handlers
 * in the order a print controller does.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Reflection;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Common.Device;
using Common.Parameter;
using Xunit;

namespace Common.Tests
{
	/// <summary>
	/// PrintAssembly prints a node's grid, shading the values that differ from their defaults.
	/// </summary>
	public class PrintTests
	{
		private class GridNode : INode
		{
			public C1FlexGrid Grid = new C1FlexGrid { Parent = new Panel() };
			public TreeNode Node { get; } = new TreeNode();
			public string NodeName { get; set; } = "Grid";
			public bool AllowEditName => false;
			public string HelpTag => null;
			public bool AllowClipBoard => false;
			public bool AllowDelete => false;
			public bool CanPrint => true;
			public bool Landscape => false;

			public void Print(PrintPageEventArgs ev)
			{
				// Widths 100 and 80 and the row height 20 are laid out from the margin corner,
				// which PrintToBitmaps sets at (100,100).
				PrintAssembly.PrintGrid(this.Grid, ev.Graphics, ev.MarginBounds.Location, new[] { 100, 80 }, new[] { 20 });
			}
		}

		[Fact]
		public void NodeWithGridIsPrintedWithChangedValuesShaded()
		{
			var collection = new ParameterCollection();
			// Record 40002 holds 7 against a default of 5, so only its cell should be shaded;
			// 40001 equals its default.
			collection.Initialize(new[]
			{
				new ParameterRecord { ReferenceCode = 40001, DefaultData = new byte[] { 5, 0 }, Data = new byte[] { 5, 0 } },
				new ParameterRecord { ReferenceCode = 40002, DefaultData = new byte[] { 5, 0 }, Data = new byte[] { 7, 0 } },
			});
			var node = new GridNode();
			node.Grid.Cols.Count = 2;
			node.Grid.Cols.Fixed = 1;
			node.Grid.Rows.Count = 3;
			node.Grid.Rows.Fixed = 1;
			for (int row = 1; row < 3; row++)
			{
				// Reference code 40000 + row binds row 1 to 40001 and row 2 to 40002.
				node.Grid[row, 1] = new ParameterNumericTextCell(node.Grid, row, 1, 40000 + row, collection);
			}

			var pages = new List<Bitmap>();
			using (var print = new PrintAssembly())
			{
				print.Nodes.Add(node);
				PrintToBitmaps(print.Document, pages);
			}

			// Margins of 100 put the grid's value column at x 200-280, rows at y 120 and 140.
			Assert.Single(pages);
			// y 130 lies in row 1 (unchanged), y 150 in row 2 (changed), and (105,105) in the
			// fixed header corner.
			Assert.Equal(Color.White.ToArgb(), pages[0].GetPixel(240, 130).ToArgb());
			Assert.Equal(Color.LightSkyBlue.ToArgb(), pages[0].GetPixel(240, 150).ToArgb());
			Assert.Equal(Color.LightGray.ToArgb(), pages[0].GetPixel(105, 105).ToArgb());
		}

		/// <summary>
		/// Runs the document's print loop onto A4 bitmaps, as a print controller would; Mono's
		/// own loop needs an installed printer.
		/// </summary>
		private static void PrintToBitmaps(PrintDocument document, List<Bitmap> pages)
		{
			// OnBeginPrint, OnQueryPageSettings and OnPrintPage are protected on PrintDocument,
			// hence the non-public instance lookup.
			var flags = BindingFlags.Instance | BindingFlags.NonPublic;
			document.GetType().GetMethod("OnBeginPrint", flags).Invoke(document, new object[] { new PrintEventArgs() });
			// Declared outside the loop so the while condition reads HasMorePages from the page
			// just printed.
			PrintPageEventArgs page;
			do
			{
				var settings = new PageSettings();
				document.GetType().GetMethod("OnQueryPageSettings", flags).Invoke(document, new object[] { new QueryPageSettingsEventArgs(settings) });
				// 827 by 1169 is A4 in hundredths of an inch, the unit print graphics use.
				var bitmap = new Bitmap(827, 1169);
				pages.Add(bitmap);
				using (var graphics = Graphics.FromImage(bitmap))
				{
					graphics.Clear(Color.White);
					// The margin rectangle leaves 100 on each side: 827 - 200 = 627 wide and 1169
					// - 200 = 969 high.
					page = new PrintPageEventArgs(graphics, new Rectangle(100, 100, 627, 969), new Rectangle(0, 0, 827, 1169), settings);
					document.GetType().GetMethod("OnPrintPage", flags).Invoke(document, new object[] { page });
				}
			}
			while (page.HasMorePages);
		}
	}
}
