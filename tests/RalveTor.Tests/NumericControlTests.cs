/*
 * Tests CustomNumericUpDown's range handling by typing text, raising validation through a subclass
 * and reading the value back.
 */
using System.ComponentModel;
using RalveTor.Windows.Forms;
using Xunit;

namespace RalveTor.Tests
{
	[Collection("Forms")]
	public class NumericControlTests
	{
		private class UpDown : CustomNumericUpDown
		{
			/// <summary>
			/// OnValidating is protected, so this subclass exposes it to act as a focus loss.
			/// </summary>
			public void LoseFocus() => this.OnValidating(new CancelEventArgs());
		}

		[Fact]
		public void UpDownClampsTypedIntervalAndReadsItBack()
		{
			using (var upDown = new UpDown { Minimum = 100, Maximum = 9999, ValidateAction = ValidateRangeAction.Clamp })
			{
				upDown.SetValue(500);
				Assert.Equal(500, upDown.GetInt32());

				upDown.Text = "20000";
				upDown.LoseFocus();
				Assert.Equal(9999, upDown.GetInt32());
				Assert.Equal(9999m, upDown.Value);

				// With OnFocusLost, the out-of-range 50 is neither clamped to 100 nor taken, and
				// the earlier 9999 stays.
				upDown.ValidateAction = ValidateRangeAction.OnFocusLost;
				upDown.Text = "50";
				upDown.LoseFocus();
				Assert.Equal(9999, upDown.GetInt32());
			}
		}
	}
}
