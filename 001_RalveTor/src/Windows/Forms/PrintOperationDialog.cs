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
			printButton.Click += (sender, e) => this.Print();
			previewButton.Click += (sender, e) => this.Preview();

			this.Text = "Print";
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.ClientSize = new Size(306, 47);
			this.AcceptButton = printButton;
			this.CancelButton = cancelButton;
			this.Controls.AddRange(new Control[] { printButton, previewButton, cancelButton });
		}

		public PrintDocument Document { get; set; }

		public bool AllowCurrentPage { get; set; }

		public bool AllowSelection { get; set; }

		public bool AllowSomePages { get; set; }

		private void Print()
		{
			using (var dialog = new PrintDialog())
			{
				dialog.Document = this.Document;
				dialog.AllowCurrentPage = this.AllowCurrentPage;
				dialog.AllowSelection = this.AllowSelection;
				dialog.AllowSomePages = this.AllowSomePages;
				dialog.UseEXDialog = true;
				if (dialog.ShowDialog(this) != DialogResult.OK)
				{
					return;
				}
			}

			// The preview leaves its own controller on the document; printing takes a standard one.
			this.Document.PrintController = new StandardPrintController();
			this.Document.Print();
			this.DialogResult = DialogResult.OK;
		}

		private void Preview()
		{
			using (var dialog = new PrintPreviewDialog())
			{
				dialog.Document = this.Document;
				dialog.ShowDialog(this);
			}
		}
	}
}
