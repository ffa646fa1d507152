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
			TitleLabel = new Label { AutoSize = true, Dock = DockStyle.Left, TextAlign = ContentAlignment.MiddleLeft };
			UnitLabel = new Label { AutoSize = true, Dock = DockStyle.Right, TextAlign = ContentAlignment.MiddleRight };
			UpDownControl = new CustomNumericUpDown { Dock = DockStyle.Fill };

			// The box is docked last, so it fills what the labels leave.
			Controls.Add(UpDownControl);
			Controls.Add(UnitLabel);
			Controls.Add(TitleLabel);
			Size = new Size(150, UpDownControl.PreferredHeight);
		}

		public Label TitleLabel { get; }

		public Label UnitLabel { get; }

		public CustomNumericUpDown UpDownControl { get; }

		/// <summary>
		/// The size it is given, so a tool strip that hosts it keeps that size.
		/// </summary>
		public override Size GetPreferredSize(Size proposedSize)
		{
			return Size;
		}
	}
}
