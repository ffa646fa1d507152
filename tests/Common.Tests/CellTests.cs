using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Common.Device;
using Common.Parameter;
using Xunit;

namespace Common.Tests
{
	/// <summary>
	/// Editing parameter cells in a grid with Common's editors.
	/// </summary>
	public class CellTests
	{
		/// <summary>
		/// A grid whose keys the test presses.
		/// </summary>
		private class KeyedGrid : C1FlexGrid
		{
			public void Press(Keys key)
			{
				this.OnKeyDown(new KeyEventArgs(key));
			}

			public void PressInEditor(Keys key)
			{
				var message = new Message();
				this.ProcessCmdKey(ref message, key);
			}
		}

		[Fact]
		public void NumericCellEditMarksTheRecordEditedAndRefusesAValueOutOfRangeWithTheParameterMessage()
		{
			var collection = new ParameterCollection();
			collection.Initialize(new[] { new ParameterRecord { ReferenceCode = 40002, DecimalPlace = 1, AllowValidate = true, Maximum = 50, DataName = "Power" } });
			var record = collection[40002];
			record.SetData(new byte[] { 0x0C, 0x01 });

			using (var form = new Form())
			{
				var editor = new ParameterNumericTextCellEditor();
				var grid = ShowGrid(form, editor);
				var cell = new ParameterNumericTextCell(grid, 1, 1, 40002, collection);
				grid[1, 1] = cell;

				Assert.Equal("26.8", grid.GetDataDisplay(1, 1));
				Assert.False(record.IsEdited);

				grid.Press(Keys.F2);
				editor.Text = "30.5";
				grid.PressInEditor(Keys.Enter);
				Assert.Equal(30.5, record.Value);
				Assert.True(record.IsEdited);
				Assert.Same(cell.Edited, grid.GetCellStyle(1, 1));

				// 99.9 is above 50: Enter brings up the parameter's error box and keeps the edit
				// open on the typed number; Escape then cancels it.
				grid.Press(Keys.F2);
				editor.Text = "99.9";
				Assert.Equal("Power", ErrorBoxCaption(form, () => grid.PressInEditor(Keys.Enter)));
				Assert.True(editor.Visible);
				Assert.Equal("99.9", editor.Text);
				grid.PressInEditor(Keys.Escape);
				Assert.False(editor.Visible);
				Assert.Equal(30.5, record.Value);

				// Ending the edit on 99.9 without a key (here by starting another one) does the same.
				grid.Press(Keys.F2);
				editor.Text = "99.9";
				Assert.Equal("Power", ErrorBoxCaption(form, () => grid.Press(Keys.F2)));
				Assert.True(editor.Visible);
				Assert.Equal(30.5, record.Value);
			}
		}

		[Fact]
		public void NumericCellOfTwoWordsShowsAndStoresTheWholeValueWithTheHighWordAtTheLowerAddress()
		{
			var collection = new ParameterCollection();
			collection.Initialize(new[] { 40100, 40101 }.Select(code => new ParameterRecord { ReferenceCode = code, DecimalPlace = 2, Maximum = 100000 }));
			collection[40100].SetData(new byte[] { 0x01, 0x00 });

			using (var form = new Form())
			{
				var editor = new ParameterNumericTextCellEditor();
				var grid = ShowGrid(form, editor);
				var cell = new ParameterNumericTextCell(grid, 1, 1) { ReferenceCode = 40100, Count = 2 };
				cell.SetParameterRecord(collection);
				grid[1, 1] = cell;

				Assert.Equal("655.36", grid.GetDataDisplay(1, 1));

				// 1024.1 is 102410 hundredths, 0x0001900A; times 100 it comes out just below as a double.
				grid.Press(Keys.F2);
				editor.Text = "1024.1";
				grid.PressInEditor(Keys.Enter);
				Assert.Equal("1024.10", grid.GetDataDisplay(1, 1));
				Assert.Equal(new byte[] { 0x01, 0x00 }, collection[40100].Data);
				Assert.Equal(new byte[] { 0x0A, 0x90 }, collection[40101].Data);
			}
		}

		[Fact]
		public void BinaryCellOfTwoRegistersShowsTheLowerAddressAsTheHighWordAndStoresTypedOrPastedHexTheSameWay()
		{
			var collection = new ParameterCollection();
			collection.Initialize(new[]
			{
				new ParameterRecord { ReferenceCode = 40100, DataName = "Mask" },
				new ParameterRecord { ReferenceCode = 40101, AllowValidate = true, Maximum = 0x7FFF, DataName = "Mask" },
			});
			var high = collection[40100];
			var low = collection[40101];
			high.SetData(new byte[] { 0x34, 0x12 });
			low.SetData(new byte[] { 0x78, 0x56 });

			using (var form = new Form())
			{
				var editor = new ParameterBinaryCellEditor();
				var grid = ShowGrid(form, editor);
				var cell = new ParameterBinaryCell(grid, 1, 1) { ReferenceCode = 40100, Count = 2 };
				cell.SetParameterRecord(collection);
				grid[1, 1] = cell;
				Assert.Equal("0x12345678", grid.GetDataDisplay(1, 1));

				// Confirming the text shown stores the registers as they were.
				grid.Press(Keys.F2);
				Assert.Equal("12345678", editor.Text);
				grid.PressInEditor(Keys.Enter);
				Assert.Equal(new byte[] { 0x34, 0x12 }, high.Data);
				Assert.Equal(new byte[] { 0x78, 0x56 }, low.Data);

				// 0x8000 in 40101 is above its 0x7FFF: Enter, and leaving the cell on the same
				// value typed short, bring up its error box and keep the edit open.
				grid.Press(Keys.F2);
				editor.Text = "00018000";
				Assert.Equal("Mask", ErrorBoxCaption(form, () => grid.PressInEditor(Keys.Enter)));
				Assert.True(editor.Visible);
				editor.Text = "8000";
				Assert.Equal("Mask", ErrorBoxCaption(form, () => grid.Press(Keys.F2)));
				Assert.True(editor.Visible);
				grid.PressInEditor(Keys.Escape);
				Assert.Equal(new byte[] { 0x78, 0x56 }, low.Data);

				// Pasted text reads as the cell shows it; short text is the low end of the value.
				cell.FromString("0x0ABC5432");
				Assert.Equal("0x0ABC5432", cell.ToString());
				cell.FromString("7F");
				Assert.Equal("0x0000007F", cell.ToString());

				// Converters see Data as one little-endian value, and what one gives back is stored so.
				cell.ToStringConverter = (c, data) => System.BitConverter.ToUInt32(data, 0).ToString();
				cell.FromStringConverter = (c, text) => System.BitConverter.GetBytes(uint.Parse(text));
				cell.FromString("305419896");
				Assert.Equal("305419896", cell.ToString());
				Assert.Equal(new byte[] { 0x34, 0x12 }, high.Data);
			}
		}

		/// <summary>
		/// Shows on the form a grid of one fixed and one editable cell, edited with the editor.
		/// </summary>
		private static KeyedGrid ShowGrid(Form form, Control editor)
		{
			var grid = new KeyedGrid { Dock = DockStyle.Fill };
			form.Controls.Add(grid);
			grid.Cols.Count = 2;
			grid.Cols.Fixed = 1;
			grid.Rows.Count = 2;
			grid.Rows.Fixed = 1;
			grid.Cols[1].Editor = editor;
			form.Show();
			grid.Focus();
			Application.DoEvents();
			return grid;
		}

		/// <summary>
		/// Runs the action, closing the message box it brings up; the box's caption, or null when none came.
		/// </summary>
		private static string ErrorBoxCaption(Form form, System.Action action)
		{
			string caption = null;
			using (var closer = new Timer { Interval = 100 })
			{
				closer.Tick += (sender, ev) =>
				{
					var box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != form);
					caption = caption ?? box?.Text;
					box?.Close();
				};
				closer.Start();
				action();
			}

			return caption;
		}

		[Fact]
		public void TextCellPacksTwoCharactersPerRegisterAndWritesThemAll()
		{
			var collection = new ParameterCollection();
			collection.Initialize(Enumerable.Range(49551, 3).Select(code => new ParameterRecord { ReferenceCode = code }));
			collection[49551].SetData(new byte[] { 0x48, 0x4C });
			collection[49552].SetData(new byte[] { 0x00, 0x37 });
			var cell = new ParameterTextCell { ReferenceCode = 49551, Count = 3 };
			cell.SetParameterRecord(collection);
			Assert.Equal("LH7", cell.ToString());
			Assert.Empty(cell.GetWriteCommand());

			cell.FromString("AB1");
			Assert.Equal(new byte[] { 0x42, 0x41 }, collection[49551].Data);
			Assert.Equal(new byte[] { 0x00, 0x31 }, collection[49552].Data);
			Assert.Equal(new[] { 49551, 49552, 49553 }, cell.GetWriteCommand().Select(p => p.ReferenceCode));
		}
	}
}
