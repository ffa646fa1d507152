using System.ComponentModel;
using RalveTor.Windows.Forms;
using Xunit;

namespace RalveTor.Tests
{
	[Collection("Forms")]
	public class NumericControlTests
	{
		private class TextBox : NumericTextBox
		{
			public void LoseFocus() => this.OnValidating(new CancelEventArgs());
		}

		private class UpDown : CustomNumericUpDown
		{
			public void LoseFocus() => this.OnValidating(new CancelEventArgs());
		}

		[Fact]
		public void TextBoxRefusesOrClampsAnOutOfRangeValue()
		{
			using (var box = new TextBox { Minimum = 0, Maximum = 100, DecimalPlace = 1 })
			{
				box.SetValue(12.36);
				Assert.Equal("12.3", box.Text);

				box.Text = "150";
				box.LoseFocus();
				Assert.Equal("12.3", box.Text);

				box.Text = "abc";
				box.LoseFocus();
				Assert.Equal("12.3", box.Text);

				box.ValidateAction = ValidateRangeAction.Clamp;
				box.Text = "150";
				box.LoseFocus();
				Assert.Equal("100.0", box.Text);

				box.ValidateAction = ValidateRangeAction.None;
				box.DecimalPlaceFormat = DecimalPlaceFormat.Round;
				box.SetValue(150.25);
				Assert.Equal("150.3", box.Text);
			}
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

				upDown.ValidateAction = ValidateRangeAction.OnFocusLost;
				upDown.Text = "50";
				upDown.LoseFocus();
				Assert.Equal(9999, upDown.GetInt32());
			}
		}
	}
}
