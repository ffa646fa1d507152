using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

namespace RalveTor.Windows.Forms
{
	/// <summary>
	/// A text box for a number: it refuses keys that would not leave a number of the allowed
	/// shape, shows values with <see cref="DecimalPlace"/> digits after the point, and treats a
	/// value outside <see cref="Minimum"/>..<see cref="Maximum"/> as <see cref="ValidateAction"/> says.
	/// </summary>
	public class NumericTextBox : TextBox
	{
		private double _accepted;

		public bool AllowMinus { get; set; } = true;

		/// <summary>
		/// The number of integer digits that can be typed.
		/// </summary>
		public int DecimalDigits { get; set; } = 3;

		/// <summary>
		/// The number of digits after the point.
		/// </summary>
		public int DecimalPlace { get; set; }

		public DecimalPlaceFormat DecimalPlaceFormat { get; set; }

		public decimal Maximum { get; set; } = 99999;

		public decimal Minimum { get; set; } = -99999;

		public ValidateRangeAction ValidateAction { get; set; } = ValidateRangeAction.OnFocusLost;

		/// <summary>
		/// Shows the value, unless the range action refuses it; then the previous value stays.
		/// </summary>
		public void SetValue(double value)
		{
			var checkedValue = NumericText.Check(value, (double)Minimum, (double)Maximum, ValidateAction);
			if (checkedValue.HasValue)
			{
				_accepted = checkedValue.Value;
			}

			Text = NumericText.Format(_accepted, DecimalPlace, DecimalPlaceFormat, false);
		}

		/// <summary>
		/// The number in the text; throws when the text is not a number.
		/// </summary>
		public double GetDoubleValue()
		{
			return double.Parse(Text, NumberStyles.Float, CultureInfo.InvariantCulture);
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			if (!char.IsControl(e.KeyChar)
				&& !NumericText.IsTypable(NumericText.AfterKeyPress(this, e.KeyChar), AllowMinus, false, DecimalDigits, DecimalPlace))
			{
				e.Handled = true;
			}

			base.OnKeyPress(e);
		}

		protected override void OnValidating(CancelEventArgs e)
		{
			if (ValidateAction != ValidateRangeAction.None && ValidateAction != ValidateRangeAction.DoFinish)
			{
				ApplyRange();
			}

			base.OnValidating(e);
		}

		/// <summary>
		/// Takes the typed number through the range action; text that is not a number brings the
		/// previous value back.
		/// </summary>
		private void ApplyRange()
		{
			SetValue(NumericText.TryParse(Text, out var typed) ? typed : _accepted);
		}
	}
}
