/*
 * Runs device communication on one background thread: callers queue actions, and each action
 * receives an open connection. The worker runs at most one queued action per
 * WorkSpace.PeriodicSpan milliseconds. StartComm starts the thread and StopComm stops it. The
 * worker shares volatile stop, pause and reconnect flags with callers: changing CommunicationType,
 * a device config change or ReConnection sets the reconnect flag, and power suspend and resume
 * toggle the pause. A failure during a pass is reported through ExceptionOccurrenced and does not
 * end the loop.
 */
using Common.Device;
using RalveTor;
using RalveTor.Communicator;
using SelleZo.Properties;
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Runtime.Remoting;
using System.Threading;
using Microsoft.Win32;

namespace SelleZo
{
	public class Communicator
	{
		/// <summary>
		/// Device used to create connections; when it is null, CreateComm takes the first device in
		/// DeviceManager.Devices and keeps it.
		/// </summary>
		private IDeviceInfo _devInfo;
		private Thread _thread;
		private volatile bool _requestStop;
		/// <summary>
		/// Set by ReConnection and cleared by the worker just before it recreates the connection.
		/// </summary>
		private volatile bool _rebootConnect;
		/// <summary>
		/// While set, the worker closes the connection once and then checks again every 100 ms
		/// instead of running actions.
		/// </summary>
		private volatile bool _requestPause;

		private CommunicateType _type;
		public CommunicateType CommunicationType
		{
			get
			{
				return this._type;
			}
			set
			{
				// Only a real change schedules a reconnect; assigning the same type does nothing.
				if (this._type != value)
				{
					this._type = value;
					this.ReConnection();
				}
			}
		}

		/// <summary>
		/// True while the worker is not paused; the worker sets it on start even when no device was
		/// found.
		/// </summary>
		public bool PeriodicConnected { get; private set; }

		public event EventHandler CommunicationChanged;
		public void OnCommunicationChanged()
		{
			if (this.CommunicationChanged != null)
			{
				this.CommunicationChanged(this, EventArgs.Empty);
			}
		}

		public event EventHandler<EventArgs<Exception>> ExceptionOccurrenced;
		public void OnExceptionOccurrenced(Exception ex)
		{
			if (this.ExceptionOccurrenced != null)
			{
				this.ExceptionOccurrenced(this, new EventArgs<Exception>(ex));
			}
		}

		/// <summary>
		/// Pending actions in arrival order; the worker peeks at the head and removes it only after
		/// running it.
		/// </summary>
		private ConcurrentQueue<Action<ICommunication>> _que = new ConcurrentQueue<Action<ICommunication>>();
		public Communicator(CultureInfo culture)
		{
			if (this._thread != null)
			{
				return;
			}

			this._thread = new Thread(new ThreadStart(this.Period));
			this._thread.CurrentCulture = culture;
			this._thread.CurrentUICulture = culture;
			this._thread.IsBackground = true;
			this._thread.Priority = ThreadPriority.AboveNormal;
			this._requestStop = false;

			// The handler toggles pause on suspend and resume; StopComm removes it again because
			// SystemEvents is static and would keep this instance subscribed.
			SystemEvents.PowerModeChanged += this.SystemEvents_PowerModeChanged;
		}

		public Communicator(CultureInfo culture, IDeviceInfo info)
			: this(culture)
		{
			this._devInfo = info;
		}
		/// <summary>
		/// A Thread can be started only once, and StopComm sets the reference to null, so the
		/// worker cannot be restarted.
		/// </summary>
		public void StartComm()
		{
			this._thread.Start();
		}

		private ICommunication CreateComm()
		{
			if (this._devInfo == null)
			{
				this._devInfo = DeviceManager.Devices.FirstOrDefault();
			}

			if (this._devInfo == null)
			{
				return null;
			}

			// Removing the handler before adding it keeps exactly one subscription, however often
			// the connection is recreated.
			this._devInfo.ConfigChanged -= this.Device_ConfigChanged;
			this._devInfo.ConfigChanged += this.Device_ConfigChanged;

			var comm = this._devInfo.Create(this.CommunicationType);
			// Raised on the worker thread, since only Period calls this method.
			this.OnCommunicationChanged();
			return comm;
		}

		private void Period()
		{
			var elapsed = Stopwatch.StartNew();
			ICommunication comm = this.CreateComm();

			this.PeriodicConnected = true;
			try
			{
				while (this._requestStop == false)
				{
					Thread.Yield();

					if (this._requestPause == true)
					{
						if (this.PeriodicConnected)
						{
							this.PeriodicConnected = false;

							if (comm != null)
							{
								comm.Close();
							}
						}
						Thread.Sleep(100);
						continue;
					}

					// Until the span has passed, the loop only yields and checks again; with a
					// span of 500 ms, three queued actions need at least about 1.5 s.
					if (elapsed.ElapsedMilliseconds <= WorkSpace.PeriodicSpan)
					{
						continue;
					}

					elapsed.Restart();
					Action<ICommunication> action = null;
					try
					{
						// The old connection is closed and disposed before the replacement is
						// created. The flag is cleared first, so a request made during creation
						// makes the next pass create the connection again.
						if (true == this._rebootConnect)
						{
							this._rebootConnect = false;
							if (comm != null) comm.Close();
							if (comm != null) comm.Dispose();

							comm = this.CreateComm();
						}

						// With no device nothing can run, so queued actions stay in the queue
						// until a connection exists.
						if (comm == null)
						{
							continue;
						}

						if (!this.PeriodicConnected)
						{
							this.PeriodicConnected = true;
						}

						// Peeking leaves the running action in the queue, so AddCommunication
						// still sees it as a duplicate until it is removed.
						if (!this._que.TryPeek(out action))
						{
							continue;
						}

						try
						{
							// Each action gets a connection opened just for it, which the finally
							// block closes again.
							if (comm.IsOpen == false)
							{
								comm.Open();
							}

							if (action != null)
							{
								action(comm);
							}
						}
						finally
						{
							// The action is removed in finally, so an action that throws is
							// dropped and not retried on the next pass.
							this._que.TryDequeue(out action);
							if (comm.IsOpen == true)
							{
								comm.Close();
							}
						}
					}
					catch (CommErrorException comm_ex)
					{
						Trace.WriteLine(comm_ex);

						var msg = comm_ex.Message;
						// Some device error codes are replaced by localized resource messages;
						// other codes, or no code, keep the exception's own text, which is wrapped
						// in an InvalidOperationException.
						if (comm_ex.ErrorCode.HasValue)
						{
							if (comm_ex.ErrorCode == 17)
							{
								msg = Resources.Exception_OutofRangeParameter;
							}
							else if (comm_ex.ErrorCode == 18)
							{
								msg = Resources.Exception_InvalidParameter;
							}
							else if (comm_ex.ErrorCode == 7)
							{
								msg = Resources.Exception_RetryDevice;
							}
						}

						if (this.ExceptionOccurrenced != null)
						{
							this.ExceptionOccurrenced(this, new EventArgs<Exception>(new InvalidOperationException(msg)));
						}
					}
					catch (AggregateException aggregate_e)
					{
						Trace.WriteLine(aggregate_e);

						// Reports the first inner exception, or the aggregate itself when it has
						// none.
						var inner_e = aggregate_e.InnerExceptions.FirstOrDefault();
						if (inner_e != null)
						{
							if (this.ExceptionOccurrenced != null)
							{
								this.ExceptionOccurrenced(this, new EventArgs<Exception>(inner_e));
							}
						}
						else
						{
							if (this.ExceptionOccurrenced != null)
							{
								this.ExceptionOccurrenced(this, new EventArgs<Exception>(aggregate_e));
							}
						}
					}
					catch (Exception e)
					{
						Trace.WriteLine(e);
						if (this.ExceptionOccurrenced != null)
						{
							this.ExceptionOccurrenced(this, new EventArgs<Exception>(e));
						}
					}
				}
			}
			finally
			{
				// Runs when the loop ends after StopComm, and also when Thread.Abort interrupts
				// the worker.
				if (comm != null) comm.Close();
				if (comm != null) comm.Dispose();
			}
		}
		public void StopComm()
		{
			// Set before joining so the worker leaves its loop; the worker gets one second before
			// it is aborted.
			this._requestStop = true;

			if (this._thread == null)
			{
				return;
			}

			if (this._thread.IsAlive == true)
			{
				if (!this._thread.Join(1000))
				{
					this._thread.Abort();
				}
			}

			SystemEvents.PowerModeChanged -= this.SystemEvents_PowerModeChanged;

			if (this._devInfo != null)
			{
				this._devInfo.ConfigChanged -= this.Device_ConfigChanged;
			}

			this._thread = null;
		}
		/// <summary>
		/// Delegate equality decides duplicates, so a delegate with the same target and method as
		/// one already queued is ignored.
		/// </summary>
		public void AddCommunication(Action<ICommunication> action)
		{
			if (this._que.Contains(action))
			{
				return;
			}

			this._que.Enqueue(action);
		}

		public void BeginPause()
		{
			this._requestPause = true;
		}

		public void EndPause()
		{
			this._requestPause = false;
		}

		public void ReConnection()
		{
			this._rebootConnect = true;
		}




		/// <summary>
		/// Other power modes, such as a status change, leave the pause state unchanged.
		/// </summary>
		private void SystemEvents_PowerModeChanged(object sender, PowerModeChangedEventArgs e)
		{
			if (e.Mode == PowerModes.Suspend)
			{
				this.BeginPause();
				return;
			}

			if (e.Mode == PowerModes.Resume)
			{
				this.EndPause();
				return;
			}
		}

		private void Device_ConfigChanged(object sender, EventArgs e)
		{
			this.ReConnection();
		}
	}
}
