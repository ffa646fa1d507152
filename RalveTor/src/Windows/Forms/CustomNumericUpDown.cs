using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace RalveTor.Windows.Forms
{
	/// <summary>
	/// An up-down box that refuses keys that would not leave a number of the allowed shape, shows
	/// its value as <see cref="DecimalPlaceFormat"/> says, and treats a typed value outside its range
	/// as <see cref="ValidateAction"/> says. It always holds its value within Minimum..Maximum.
	/// </summary>
	public class CustomNumericUpDown : NumericUpDown
	{
		private bool _allowExponent;

		private DecimalPlaceFormat _decimalPlaceFormat;

		public CustomNumericUpDown()
		{
			Maximum = 99999;
			Minimum = -99999;
		}

		/// <summary>
		/// Whether cut, copy and paste work in the box.
		/// </summary>
		public bool AllowClipboard
		{
			get { return EditBox.ShortcutsEnabled; }
			set { EditBox.ShortcutsEnabled = value; }
		}

		/// <summary>
		/// Whether numbers are typed and shown in exponent notation; then DecimalDigits and
		/// DecimalPlace are ignored, and ExponentMinimum..ExponentMaximum is the range checked.
		/// </summary>
		public bool AllowExponent
		{
			get
			{
				return _allowExponent;
			}
			set
			{
				_allowExponent = value;
				UpdateEditText();
			}
		}

		public bool AllowMinus { get; set; } = true;

		/// <summary>
		/// The number of integer digits that can be typed.
		/// </summary>
		public int DecimalDigits { get; set; } = 3;

		/// <summary>
		/// The number of digits after the point.
		/// </summary>
		public int DecimalPlace
		{
			get { return DecimalPlaces; }
			set { DecimalPlaces = value; }
		}

		public DecimalPlaceFormat DecimalPlaceFormat
		{
			get
			{
				return _decimalPlaceFormat;
			}
			set
			{
				_decimalPlaceFormat = value;
				UpdateEditText();
			}
		}

		public double ExponentMaximum { get; set; } = 99999;

		public double ExponentMinimum { get; set; } = -99999;

		public ValidateRangeAction ValidateAction { get; set; } = ValidateRangeAction.OnFocusLost;

		private TextBoxBase EditBox
		{
			get { return Controls.OfType<TextBoxBase>().First(); }
		}

		/// <summary>
		/// Takes the value, unless the range action refuses it.
		/// </summary>
		public void SetValue(double value)
		{
			var checkedValue = AllowExponent
				? NumericText.Check(value, ExponentMinimum, ExponentMaximum, ValidateAction)
				: NumericText.Check(value, (double)Minimum, (double)Maximum, ValidateAction);
			if (checkedValue.HasValue)
			{
				Value = (decimal)checkedValue.Value.RoundingRange((double)Minimum, (double)Maximum);
			}
		}

		/// <summary>
		/// The number in the text rounded to an integer, or null when the text is no such number.
		/// </summary>
		public int? GetInt32()
		{
			return NumericText.TryParse(Text, out var value) && value.IsRanged(int.MinValue, int.MaxValue)
				? (int?)Math.Round(value)
				: null;
		}

		protected override void OnTextBoxKeyPress(object source, KeyPressEventArgs e)
		{
			if (!char.IsControl(e.KeyChar)
				&& !NumericText.IsTypable(NumericText.AfterKeyPress(EditBox, e.KeyChar), AllowMinus, AllowExponent, DecimalDigits, DecimalPlace))
			{
				e.Handled = true;
				return;
			}

			// The base class refuses the exponent characters, so they skip it.
			if (!AllowExponent || "eE+".IndexOf(e.KeyChar) < 0)
			{
				base.OnTextBoxKeyPress(source, e);
			}
		}

		/// <summary>
		/// Takes the typed number through the range action; a refused value or text that is not a
		/// number brings the previous value back.
		/// </summary>
		protected override void ValidateEditText()
		{
			if (NumericText.TryParse(Text, out var typed))
			{
				SetValue(typed);
			}

			UserEdit = false;
			UpdateEditText();
		}

		/// <summary>
		/// Takes typed text before the box and its containers report themselves validated.
		/// </summary>
		protected override void OnValidating(CancelEventArgs e)
		{
			if (UserEdit)
			{
				ValidateEditText();
			}

			base.OnValidating(e);
		}

		protected override void UpdateEditText()
		{
			// ChangingText keeps this change from counting as typing; an unchanged text raises no
			// TextChanged to clear it, so it is cleared here.
			ChangingText = true;
			Text = NumericText.Format((double)Value, DecimalPlaces, DecimalPlaceFormat, AllowExponent);
			ChangingText = false;
		}
	}
}
