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
		private readonly BackgroundWorker _worker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };

		private readonly CancellationTokenSource _cancelSource = new CancellationTokenSource();

		private readonly Label _messageLabel = new Label { AutoEllipsis = true, Bounds = new Rectangle(12, 12, 336, 34) };

		private readonly ProgressBar _progressBar = new ProgressBar { Bounds = new Rectangle(12, 50, 336, 20) };

		private readonly Button _cancelButton = new Button { Text = "Cancel", Bounds = new Rectangle(273, 78, 75, 23) };

		private RunWorkerCompletedEventHandler _completed;

		private bool _allowCancel = true;

		private bool _running;

		public WaitWindow()
		{
			FormBorderStyle = FormBorderStyle.FixedDialog;
			ControlBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(360, 110);
			Controls.AddRange(new Control[] { _messageLabel, _progressBar, _cancelButton });
			_cancelButton.Click += (sender, e) => Cancel();
			_worker.RunWorkerCompleted += Worker_RunWorkerCompleted;
		}

		/// <summary>
		/// Whether the Cancel button is shown.
		/// </summary>
		public bool AllowCancel
		{
			get
			{
				return _allowCancel;
			}
			set
			{
				_allowCancel = value;
				_cancelButton.Visible = value;
			}
		}

		public string Message
		{
			get { return _messageLabel.Text; }
			set { _messageLabel.Text = value; }
		}

		public ProgressBarStyle Style
		{
			get { return _progressBar.Style; }
			set { _progressBar.Style = value; }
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
			get { return _cancelSource.Token; }
		}

		public void SetDoWork(DoWorkEventHandler handler)
		{
			_worker.DoWork += handler;
		}

		public void SetProgressChanged(ProgressChangedEventHandler handler)
		{
			_worker.ProgressChanged += handler;
		}

		/// <summary>
		/// Sets the handler that runs when the work ends; it then closes the window itself.
		/// </summary>
		public void SetRunWorkerCompleted(RunWorkerCompletedEventHandler handler)
		{
			_completed += handler;
		}

		/// <summary>
		/// Shows the progress, kept within 0..100, and the message when one is given.
		/// </summary>
		public void SetRate(int percent, string message)
		{
			_progressBar.Value = percent.RoundingRange(_progressBar.Minimum, _progressBar.Maximum);
			if (message != null)
			{
				_messageLabel.Text = message;
			}
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			_running = true;
			_worker.RunWorkerAsync(Argument);
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			// The window stays until the work has ended.
			if (_running)
			{
				e.Cancel = true;
			}

			base.OnFormClosing(e);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				_worker.Dispose();
				_cancelSource.Dispose();
			}

			base.Dispose(disposing);
		}

		private void Cancel()
		{
			_cancelButton.Enabled = false;
			_worker.CancelAsync();
			_cancelSource.Cancel();
		}

		private void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			_running = false;
			if (_completed != null)
			{
				_completed(sender, e);
				return;
			}

			if (e.Error != null)
			{
				Trace.WriteLine(e.Error);
			}

			DialogResult = e.Error != null ? DialogResult.Abort : e.Cancelled ? DialogResult.Cancel : DialogResult.OK;
		}
	}
}
