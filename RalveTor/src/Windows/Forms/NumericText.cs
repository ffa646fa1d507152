using System;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace RalveTor.Windows.Forms
{
	/// <summary>
	/// Typing, parsing, formatting and range rules shared by <see cref="NumericTextBox"/> and
	/// <see cref="CustomNumericUpDown"/>. Numbers are written with a point as the decimal separator.
	/// </summary>
	internal static class NumericText
	{
		/// <summary>
		/// Whether the text may stand in the box while it is typed: an optional minus sign, at most
		/// <paramref name="digits"/> integer digits and <paramref name="places"/> digits after the
		/// point; with <paramref name="exponent"/>, any number in exponent notation.
		/// </summary>
		public static bool IsTypable(string text, bool minus, bool exponent, int digits, int places)
		{
			var sign = minus ? "-?" : string.Empty;
			var pattern = exponent
				? @"^" + sign + @"\d*\.?\d*([eE][-+]?\d*)?$"
				: @"^" + sign + @"\d{0," + digits + "}" + (places > 0 ? @"(\.\d{0," + places + "})?$" : "$");
			return Regex.IsMatch(text, pattern);
		}

		/// <summary>
		/// The text as it would be after the key press replaced the selection.
		/// </summary>
		public static string AfterKeyPress(TextBoxBase box, char key)
		{
			return box.Text.Remove(box.SelectionStart, box.SelectionLength).Insert(box.SelectionStart, key.ToString());
		}

		public static bool TryParse(string text, out double value)
		{
			return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
		}

		public static string Format(double value, int places, DecimalPlaceFormat format, bool exponent)
		{
			if (exponent)
			{
				return value.ToString("0.######E+0", CultureInfo.InvariantCulture);
			}

			var number = (decimal)value;
			var scale = (decimal)Math.Pow(10, places);
			number = format == DecimalPlaceFormat.Round
				? Math.Round(number, places, MidpointRounding.AwayFromZero)
				: decimal.Truncate(number * scale) / scale;
			return number.ToString("F" + places, CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// The value the box takes under the action, or null when the action refuses it.
		/// </summary>
		public static double? Check(double value, double minimum, double maximum, ValidateRangeAction action)
		{
			switch (action)
			{
				case ValidateRangeAction.None:
					return value;
				case ValidateRangeAction.Clamp:
					return value.RoundingRange(minimum, maximum);
				default:
					return value.IsRanged(minimum, maximum) ? value : (double?)null;
			}
		}
	}
}
