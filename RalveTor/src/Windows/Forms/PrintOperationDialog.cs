using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace RalveTor.Windows.Forms
{
	/// <summary>
	/// Asks whether to print the <see cref="Document"/> or to preview it first. Print opens the
	/// printer dialog with the Allow settings, prints and closes with OK; Preview shows the pages and
	/// leaves the choice open.
	/// </summary>
	public class PrintOperationDialog : Form
	{
		public PrintOperationDialog()
		{
			var printButton = new Button { Text = "Print...", Bounds = new Rectangle(12, 12, 90, 23) };
			var previewButton = new Button { Text = "Preview...", Bounds = new Rectangle(108, 12, 90, 23) };
			var cancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Bounds = new Rectangle(204, 12, 90, 23) };
			printButton.Click += (sender, e) => Print();
			previewButton.Click += (sender, e) => Preview();

			Text = "Print";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(306, 47);
			AcceptButton = printButton;
			CancelButton = cancelButton;
			Controls.AddRange(new Control[] { printButton, previewButton, cancelButton });
		}

		public PrintDocument Document { get; set; }

		public bool AllowCurrentPage { get; set; }

		public bool AllowSelection { get; set; }

		public bool AllowSomePages { get; set; }

		private void Print()
		{
			using (var dialog = new PrintDialog())
			{
				dialog.Document = Document;
				dialog.AllowCurrentPage = AllowCurrentPage;
				dialog.AllowSelection = AllowSelection;
				dialog.AllowSomePages = AllowSomePages;
				dialog.UseEXDialog = true;
				if (dialog.ShowDialog(this) != DialogResult.OK)
				{
					return;
				}
			}

			// The preview leaves its own controller on the document; printing takes a standard one.
			Document.PrintController = new StandardPrintController();
			Document.Print();
			DialogResult = DialogResult.OK;
		}

		private void Preview()
		{
			using (var dialog = new PrintPreviewDialog())
			{
				dialog.Document = Document;
				dialog.ShowDialog(this);
			}
		}
	}
}
