/*
 * Runs WaitWindow modally with a BackgroundWorker job. It checks the dialog result the window
 * closes with, the progress text it shows, and that cancelling reaches both the worker and
 * CancelToken.
 */
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using RalveTor.Windows.Forms;
using Xunit;

namespace RalveTor.Tests
{
	[Collection("Forms")]
	public class WaitWindowTests
	{
		[Fact]
		public void RunsTheWorkWithItsArgumentAndClosesWithOK()
		{
			using (var window = new WaitWindow { Argument = 21, Style = ProgressBarStyle.Marquee })
			{
				var result = 0;
				string shown = null;
				// ReportProgress runs the progress handler, which passes the percentage and text
				// into the window through SetRate.
				window.SetDoWork((sender, e) =>
				{
					((BackgroundWorker)sender).ReportProgress(100, "reading");
					result = (int)e.Argument * 2;
				});
				window.SetProgressChanged((sender, e) =>
				{
					window.SetRate(e.ProgressPercentage, (string)e.UserState);
					shown = window.Message;
				});

				// OK comes back once the work has completed, so result and shown are set by then.
				Assert.Equal(DialogResult.OK, window.ShowDialog());
				Assert.Equal(42, result);
				Assert.Equal("reading", shown);
			}
		}

		[Fact]
		public void CancelStopsTheWorkAndTheToken()
		{
			using (var window = new WaitWindow { AllowCancel = true })
			{
				// The token is taken before the run, and pressing cancel must signal it as well.
				var token = window.CancelToken;
				window.SetDoWork((sender, e) =>
				{
					var worker = (BackgroundWorker)sender;
					// This report triggers the handler that clicks the window's only button, the
					// cancel.
					worker.ReportProgress(0);
					while (!worker.CancellationPending)
					{
						Thread.Sleep(10);
					}

					// Setting e.Cancel marks the job as cancelled, and the window turns that into
					// DialogResult.Cancel.
					e.Cancel = true;
				});
				window.SetProgressChanged((sender, e) => window.Controls.OfType<Button>().Single().PerformClick());

				Assert.Equal(DialogResult.Cancel, window.ShowDialog());
				Assert.True(token.IsCancellationRequested);
			}
		}
	}
}
