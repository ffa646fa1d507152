using System.Drawing;
using System.Windows.Forms;

namespace RalveTor.Windows.Forms
{
	/// <summary>
	/// A title, an up-down box and a unit side by side.
	/// </summary>
	public class SpinControl : UserControl
	{
		public SpinControl()
		{
			this.TitleLabel = new Label { AutoSize = true, Dock = DockStyle.Left, TextAlign = ContentAlignment.MiddleLeft };
			this.UnitLabel = new Label { AutoSize = true, Dock = DockStyle.Right, TextAlign = ContentAlignment.MiddleRight };
			this.UpDownControl = new CustomNumericUpDown { Dock = DockStyle.Fill };

			// The box is docked last, so it fills what the labels leave.
			this.Controls.Add(this.UpDownControl);
			this.Controls.Add(this.UnitLabel);
			this.Controls.Add(this.TitleLabel);
			this.Size = new Size(150, this.UpDownControl.PreferredHeight);
		}

		public Label TitleLabel { get; }

		public Label UnitLabel { get; }

		public CustomNumericUpDown UpDownControl { get; }

		/// <summary>
		/// The size it is given, so a tool strip that hosts it keeps that size.
		/// </summary>
		public override Size GetPreferredSize(Size proposedSize)
		{
			return this.Size;
		}
	}
}
