/*
 * Builds an About box from the running program's assembly attributes, laying out the text and OK
 * button in the constructor and filling in the icon picture only when the form loads.
 */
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
		private readonly PictureBox _iconBox = new PictureBox { Bounds = new Rectangle(12, 12, 32, 32), SizeMode = PictureBoxSizeMode.Zoom };

		public VersionDialog()
		{
			// Where there is no entry assembly, this library's own assembly supplies the values.
			var assembly = Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly();
			// Without a product attribute, the assembly's simple name serves as the title and
			// first line.
			var product = assembly.GetCustomAttribute<AssemblyProductAttribute>()?.Product ?? assembly.GetName().Name;
			var copyright = assembly.GetCustomAttribute<AssemblyCopyrightAttribute>()?.Copyright;
			var okButton = new Button { Text = "OK", DialogResult = DialogResult.OK, Bounds = new Rectangle(243, 84, 75, 23) };

			Text = product;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(330, 119);
			AcceptButton = okButton;
			// Escape and Enter both close the box with OK.
			CancelButton = okButton;
			Controls.AddRange(new Control[]
			{
				_iconBox,
				new Label { Bounds = new Rectangle(56, 12, 262, 66), Text = product + Environment.NewLine + "Version " + assembly.GetName().Version + Environment.NewLine + copyright },
				okButton,
			});
		}

		protected override void OnLoad(EventArgs e)
		{
			// Read at load rather than in the constructor, so an icon the caller sets after
			// construction still appears.
			_iconBox.Image = Icon?.ToBitmap();
			base.OnLoad(e);
		}
	}
}
