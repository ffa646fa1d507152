using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace RalveTor.Windows.Forms
{
	/// <summary>
	/// The About box: the product name, version and copyright of the program that runs, beside the
	/// dialog's icon.
	/// </summary>
	public class VersionDialog : Form
	{
		private readonly PictureBox iconBox = new PictureBox { Bounds = new Rectangle(12, 12, 32, 32), SizeMode = PictureBoxSizeMode.Zoom };

		public VersionDialog()
		{
			var assembly = Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly();
			var product = assembly.GetCustomAttribute<AssemblyProductAttribute>()?.Product ?? assembly.GetName().Name;
			var copyright = assembly.GetCustomAttribute<AssemblyCopyrightAttribute>()?.Copyright;
			var okButton = new Button { Text = "OK", DialogResult = DialogResult.OK, Bounds = new Rectangle(243, 84, 75, 23) };

			this.Text = product;
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.ClientSize = new Size(330, 119);
			this.AcceptButton = okButton;
			this.CancelButton = okButton;
			this.Controls.AddRange(new Control[]
			{
				this.iconBox,
				new Label { Bounds = new Rectangle(56, 12, 262, 66), Text = product + Environment.NewLine + "Version " + assembly.GetName().Version + Environment.NewLine + copyright },
				okButton,
			});
		}

		protected override void OnLoad(EventArgs e)
		{
			this.iconBox.Image = this.Icon?.ToBitmap();
			base.OnLoad(e);
		}
	}
}
