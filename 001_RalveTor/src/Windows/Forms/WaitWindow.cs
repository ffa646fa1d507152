using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace RalveTor.Windows.Forms
{
	/// <summary>
	/// A modal window that runs work on a <see cref="BackgroundWorker"/> once it is shown, with a
	/// message, a progress bar and, when allowed, a Cancel button. Without a completion handler it
	/// closes itself when the work ends: OK, Cancel when cancelled, Abort on an error.
	/// </summary>
	public class WaitWindow : Form
	{
		private readonly BackgroundWorker worker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };

		private readonly CancellationTokenSource cancelSource = new CancellationTokenSource();

		private readonly Label messageLabel = new Label { AutoEllipsis = true, Bounds = new Rectangle(12, 12, 336, 34) };

		private readonly ProgressBar progressBar = new ProgressBar { Bounds = new Rectangle(12, 50, 336, 20) };

		private readonly Button cancelButton = new Button { Text = "Cancel", Bounds = new Rectangle(273, 78, 75, 23) };

		private RunWorkerCompletedEventHandler completed;

		private bool allowCancel = true;

		private bool running;

		public WaitWindow()
		{
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.ControlBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.ClientSize = new Size(360, 110);
			this.Controls.AddRange(new Control[] { this.messageLabel, this.progressBar, this.cancelButton });
			this.cancelButton.Click += (sender, e) => this.Cancel();
			this.worker.RunWorkerCompleted += this.Worker_RunWorkerCompleted;
		}

		/// <summary>
		/// Whether the Cancel button is shown.
		/// </summary>
		public bool AllowCancel
		{
			get
			{
				return this.allowCancel;
			}
			set
			{
				this.allowCancel = value;
				this.cancelButton.Visible = value;
			}
		}

		public string Message
		{
			get { return this.messageLabel.Text; }
			set { this.messageLabel.Text = value; }
		}

		public ProgressBarStyle Style
		{
			get { return this.progressBar.Style; }
			set { this.progressBar.Style = value; }
		}

		/// <summary>
		/// The argument the work receives.
		/// </summary>
		public object Argument { get; set; }

		/// <summary>
		/// Cancelled together with the work when the user presses Cancel.
		/// </summary>
		public CancellationToken CancelToken
		{
			get { return this.cancelSource.Token; }
		}

		public void SetDoWork(DoWorkEventHandler handler)
		{
			this.worker.DoWork += handler;
		}

		public void SetProgressChanged(ProgressChangedEventHandler handler)
		{
			this.worker.ProgressChanged += handler;
		}

		/// <summary>
		/// Sets the handler that runs when the work ends; it then closes the window itself.
		/// </summary>
		public void SetRunWorkerCompleted(RunWorkerCompletedEventHandler handler)
		{
			this.completed += handler;
		}

		/// <summary>
		/// Shows the progress, kept within 0..100, and the message when one is given.
		/// </summary>
		public void SetRate(int percent, string message)
		{
			this.progressBar.Value = percent.RoundingRange(this.progressBar.Minimum, this.progressBar.Maximum);
			if (message != null)
			{
				this.messageLabel.Text = message;
			}
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			this.running = true;
			this.worker.RunWorkerAsync(this.Argument);
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			// The window stays until the work has ended.
			if (this.running)
			{
				e.Cancel = true;
			}

			base.OnFormClosing(e);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				this.worker.Dispose();
				this.cancelSource.Dispose();
			}

			base.Dispose(disposing);
		}

		private void Cancel()
		{
			this.cancelButton.Enabled = false;
			this.worker.CancelAsync();
			this.cancelSource.Cancel();
		}

		private void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			this.running = false;
			if (this.completed != null)
			{
				this.completed(sender, e);
				return;
			}

			if (e.Error != null)
			{
				Trace.WriteLine(e.Error);
			}

			this.DialogResult = e.Error != null ? DialogResult.Abort : e.Cancelled ? DialogResult.Cancel : DialogResult.OK;
		}
	}
}
