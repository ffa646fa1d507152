using System;
using System.Windows.Forms;

namespace RalveTor.Windows.Forms
{
	/// <summary>
	/// A text box that refuses typed characters its <see cref="PermitType"/> does not allow.
	/// </summary>
	public class PermitTextBox : TextBox
	{
		public PermitType PermitType { get; set; }

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			if (!char.IsControl(e.KeyChar) && PermitType == PermitType.Hex && !Uri.IsHexDigit(e.KeyChar))
			{
				e.Handled = true;
			}

			base.OnKeyPress(e);
		}
	}
}
