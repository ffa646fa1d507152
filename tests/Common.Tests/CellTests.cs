using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Common.Device;
using Common.Parameter;
using Xunit;

namespace Common.Tests
{
	/// <summary>
	/// Editing parameter cells in a grid with 004's editors.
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
				var grid = new KeyedGrid { Dock = DockStyle.Fill };
				form.Controls.Add(grid);
				grid.Cols.Count = 2;
				grid.Cols.Fixed = 1;
				grid.Rows.Count = 2;
				grid.Rows.Fixed = 1;
				var editor = new ParameterNumericTextCellEditor();
				grid.Cols[1].Editor = editor;
				var cell = new ParameterNumericTextCell(grid, 1, 1, 40002, collection);
				grid[1, 1] = cell;
				form.Show();
				grid.Focus();
				Application.DoEvents();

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
