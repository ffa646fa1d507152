/*
 * WorkSpace is a control that owns the device list, the tree node for it and one Communicator
 * queue that every device transfer goes through. Devices that join the list forward their
 * communication requests to that queue, and the list view and tree are rebuilt from Devices after
 * each change. Add, bulk replace, read, write and search each run on a WaitWindow background
 * worker, which queues one action per device or slave and blocks on a ManualResetEvent until that
 * action ends or the communicator reports an exception. After devices are added or loaded,
 * Initialize and then Setup are called on each before the list view and tree are refreshed. Saving
 * and loading go through DBManager.
 */
using System;
using System.Linq;
using System.Data;
using System.Text;
using System.Threading;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using SelleZo.Properties;
using RalveTor;
using RalveTor.Communicator;
using RalveTor.Collections.Generic;
using RalveTor.Windows.Forms;
using Common.Device;
using SelleZo.Data;

namespace SelleZo
{
	public partial class WorkSpace : UserControl, INode, IWorkSpace, IParameterPanel
	{
		public const int PeriodicSpan = 33;

		/// <summary>
		/// Created once in the constructor and shared by every queued operation below, so transfers
		/// from all devices run through the same queue.
		/// </summary>
		private Communicator _communitor;
		public Communicator Communicator { get { return _communitor; } }
		/// <summary>
		/// XmlIgnore keeps this run-time flag out of XmlSerializer output, as with the other marked
		/// members.
		/// </summary>
		[XmlIgnore()]
		public bool Recording { get; set; }
		[XmlIgnore()]
		public bool Monitoring { get; set; }
		[XmlIgnore()]
		public string SavePath { get; set; } = string.Empty;
		/// <summary>
		/// The setter is private, so the instance stays fixed and the ListChanged handler attached
		/// in the constructor stays attached to it.
		/// </summary>
		public SortableBindingList<IDevice> Devices { get; private set; } = new SortableBindingList<IDevice>();

		[XmlIgnore()]
		public bool AllowEditName { get; private set; } = true;
		[XmlIgnore()]
		public string HelpTag { get; private set; } = "SystemConst";

		public WorkSpace()
		{
			// Must run before the label lines below, because the designer code is what creates
			// titleLabel1 and titleLabel2.
			InitializeComponent();

			this.titleLabel1.BackgroundImage = Resources.sectionBG;
			this.titleLabel1.BackgroundImageLayout = ImageLayout.Stretch;
			this.titleLabel2.BackgroundImage = Resources.sectionBG;
			this.titleLabel2.BackgroundImageLayout = ImageLayout.Stretch;

			// The communicator is built with the current UI culture, and the exception handler is
			// attached for the life of the control.
			this._communitor = new Communicator(Application.CurrentCulture);
			this._communitor.ExceptionOccurrenced += Communitor_ExceptionOccurrenced;
			// Every device that joins the list (added, adopted from a search, loaded from a file)
			// hands its requests to this workspace's queue, once.
			this.Devices.ListChanged += (sender, e) =>
			{
				// Only ItemAdded is handled; on a replace the new device arrives through Add, so
				// it goes through this path too.
				if (e.ListChangedType == ListChangedType.ItemAdded)
				{
					this.Devices[e.NewIndex].RequestCommunication -= Device_RequestCommunication;
					this.Devices[e.NewIndex].RequestCommunication += Device_RequestCommunication;
				}
			};

			// At this point Devices is still empty, so this only creates the tree node with no
			// children.
			this.Initialize(null);
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
		}

		/// <summary>
		/// The action is not run here; the communicator runs it later with its ICommunication, and
		/// callers that need the result wait on their own event.
		/// </summary>
		public void AddQue(Action<ICommunication> action)
		{
			if (_communitor == null) { return; }

			_communitor.AddCommunication(action);
		}

		#region INode

		[XmlIgnore()]
		public TreeNode Node { get; private set; }
		/// <summary>
		/// Before the node exists the getter gives null and the setter does nothing.
		/// </summary>
		public string NodeName { get { return Node?.Name; } set { if (Node != null) { Node.Name = value; } } }

		// パラメータパネル.
		[XmlIgnore()]
		public IParameterPanel Panel { get { return this; } }
		public bool AllowClipBoard { get { return false; } }
		public bool AllowDelete { get { return false; } }
		// パラメータ印刷.
		public bool CanPrint { get { return true; } }
		public bool Landscape { get { return false; } }
		public void Print(System.Drawing.Printing.PrintPageEventArgs ev)
		{
		}

		/// <summary>
		/// The node is created on the first call only; later calls reuse it and only rebuild its
		/// children. Children are added in list order and each device is bound to this workspace,
		/// whereas UpdateNodes orders them by Index.
		/// </summary>
		public void Initialize(ParameterCollection records)
		{
			if (Node == null)
			{
				Node = new TreeNode(Resources.Default_WorkSpaceName);
				Node.Tag = this;
				Node.ImageKey = "Workspace";
				Node.SelectedImageKey = "Workspace";
				Node.StateImageKey = "Workspace";
			}

			Node.Nodes.Clear();
			foreach (var v in this.Devices)
			{
				v.Initialize(this);
				Node.Nodes.Add(v.Node);
			}
			// TreeView is null until the node is placed in a tree, so the refresh is skipped in
			// that case.
			Node.TreeView?.Update();
		}

		// 書込.
		public IEnumerable<IParameter> GetWriteParameter() { return null; }
		// 記録.
		public IEnumerable<ParameterRecord> EnumerateParameter() { return null; }
		// 開始.
		public void Start() { }
		// 終了.
		public void Stop() { }
		// 閉じる.
		public void Close() { _communitor.StopComm(); }
		// 単体リセット.
		public void Reset() { }
		// グリッドの更新.
		public void UpdateGrid() { }
		#endregion

		/// <summary>
		/// ビルドを開始.
		/// </summary>
		public void BeginUpdate()
		{
			if (!this.Created) { return; }

			// Called from another thread, the method re-runs itself on the UI thread through
			// Invoke and blocks until that call ends.
			if (this.InvokeRequired)
			{
				this.Invoke(new MethodInvoker(this.BeginUpdate));
			}
			else
			{

			}
		}

		/// <summary>
		/// ビルドを終了.
		/// </summary>
		public void EndUpdate()
		{
			if (!this.Created) { return; }

			if (this.InvokeRequired)
			{
				this.Invoke(new MethodInvoker(this.EndUpdate));
			}
			else
			{

			}
		}

		/// <summary>
		/// Each device's CSV lines are followed by one empty line. For example, two devices of
		/// three lines each give eight lines in the file.
		/// </summary>
		public void SaveCSV(string filepath)
		{
			var lines = new List<string>();

			foreach (var device in this.Devices)
			{
				lines.AddRange(device.ToCSV());

				lines.Add(string.Empty);
			}
			// The file is written in Shift-JIS, replacing any existing file at that path.
			File.WriteAllLines(filepath, lines, Encoding.GetEncoding("Shift-JIS"));
		}

		/// <summary>
		/// Only the first device gets Selected. The designer sets ascending sorting, so rows are
		/// ordered by the address text, with "10" before "2".
		/// </summary>
		public void UpdateDeviceList()
		{
			this.devicesListView.Items.Clear();

			var select = true;
			foreach (var device in this.Devices)
			{
				var item = new ListViewItem(new string[] { device.Address.ToString(), device.Model });
				item.Tag = device;
				item.Selected = select;
				this.devicesListView.Items.Add(item);
				if (select) { select = false; }
			}
		}

		/// <summary>
		/// The tree follows each device's Index, not its place in Devices; MoveDevice keeps the two
		/// in line.
		/// </summary>
		public void UpdateNodes()
		{
			try
			{
				this.Node.TreeView?.BeginUpdate();

				var orderBy = Devices.OrderBy(r => r.Index);
				this.Node.Nodes.Clear();
				foreach (var device in orderBy)
				{
					Node.Nodes.Add(device.Node);
				}
			}
			finally
			{
				// EndUpdate is in finally so the tree is not left frozen if adding a node throws.
				this.Node.TreeView?.EndUpdate();
			}
		}

		/// <summary>
		/// MultiSelect is off, so there is at most one selected item; null is returned when nothing
		/// is selected.
		/// </summary>
		private IDevice GetSelectedDevice()
		{
			var itemBy = this.devicesListView.SelectedItems;

			if (0 < itemBy.Count)
			{
				return itemBy[0].Tag as IDevice;
			}
			return default(IDevice);
		}

		private void SetSelectedDevice(IDevice device)
		{
			foreach (ListViewItem v in this.devicesListView.Items)
			{
				// Matches by reference on the Tag, so only the item built for this exact device
				// instance gets selected.
				v.Selected = v.Tag == device;
			}
		}

		/// <summary>
		/// Only the first device with the address is removed from Devices, but every list row with
		/// that address is removed.
		/// </summary>
		private void RemoveDevice(int deviceAddress)
		{
			var removeBy = Devices.FirstOrDefault(r => r.Address == deviceAddress);
			if (removeBy != null)
			{
				Devices.Remove(removeBy);
			}
			var itemBy = new List<ListViewItem>();
			var indexBy = 0;

			// indexBy ends as the index of the last matching row and is used to pick the row that
			// now sits in its place.
			foreach (ListViewItem v in this.devicesListView.Items)
			{
				var d = v.Tag as IDevice;
				if (d != null && d.Address == deviceAddress)
				{
					itemBy.Add(v);
					indexBy = v.Index;
				}
			}

			foreach (var v in itemBy)
			{
				this.devicesListView.Items.Remove(v);
			}
			if (this.devicesListView.Items.Count <= 0) { return; }

			// Clamps to the new last row. Example: with rows 0..2, removing row 2 leaves two rows,
			// so indexBy becomes 1.
			if (this.devicesListView.Items.Count <= indexBy) { indexBy = this.devicesListView.Items.Count - 1; }
			this.devicesListView.Items[indexBy].Selected = true;
		}

		private void AddDevice()
		{
			// Returns only when Count is already greater than MaxDeviceCount.
			if (ConstantValues.MaxDeviceCount < this.Devices.Count) { return; }

			int address = 1;

			// Finds the lowest free address. Example: with addresses {1, 2, 4} the loop breaks at
			// 3. If every address up to the maximum is taken, the loop ends at MaxDeviceCount + 1.
			for (address = 1; address <= ConstantValues.MaxDeviceCount; ++address)
			{
				if (!this.Devices.Any(r => r.Address == address)) { break; }
			}

			// The new device is made from the first device type that DeviceManager lists.
			var device = DeviceManager.Devices.FirstOrDefault().CreateDevice(address);
			this.AddDevice(device);
		}

		/// <summary>
		/// An existing device at the same address is replaced only after the user confirms; Cancel
		/// returns with nothing changed.
		/// </summary>
		private void AddDevice(IDevice device)
		{
			var format = Resources.Device_Adding;

			if (Devices.Any(r => r.Address == device.Address))
			{
				if (MessageBox.Show(this, Resources.Confirm_OverwriteDevice, Resources.General_ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel) { return; }
				format = Resources.Device_Updating;
			}
			var message = string.Format(format, device.Address, device.Model);

			using (var waitDialog = new WaitWindow())
			{
				waitDialog.AllowCancel = false;
				waitDialog.Message = message;
				waitDialog.Style = ProgressBarStyle.Marquee;
				waitDialog.Argument = device;

				waitDialog.SetDoWork
				(
					(sender, e) =>
					{
						// When the sender is not a BackgroundWorker, the handler returns before
						// anything is set or added.
						if (!(sender is BackgroundWorker))
						{
							return;
						}
						var dev = e.Argument as IDevice;
						e.Result = dev;

						// Remove-then-add keeps at most one device per address; the ListChanged
						// handler hooks up the new one.
						var removeBy = Devices.FirstOrDefault(r => r.Address == dev.Address);
						if (removeBy != null)
						{
							Devices.Remove(removeBy);
						}
						Devices.Add(dev);
					}
				);
				// DialogResult is set before Close so that ShowDialog returns Abort on error and
				// OK on success.
				waitDialog.SetRunWorkerCompleted
				(
					(sender, e) =>
					{
						try
						{
							if (e.Error != null)
							{
								System.Diagnostics.Trace.WriteLine(e.Error);
								waitDialog.DialogResult = DialogResult.Abort;
								MessageBox.Show(this, e.Error.GetMessage(), Resources.General_ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
							}
							else
							{
								waitDialog.DialogResult = DialogResult.OK;
							}
						}
						finally
						{
							waitDialog.Close();
						}
					}
				);

				var result = waitDialog.ShowDialog(this);
				// Initialize and Setup run after the dialog whatever its result, so they also run
				// when the worker failed.
				if (device != null)
				{
					device.Initialize(this);
					device.Setup();
				}

				// The list is rebuilt from Devices with only the new device selected, and the tree
				// is then reordered by Index.
				this.devicesListView.Items.Clear();
				foreach (var v in this.Devices)
				{
					var item = new ListViewItem(new string[] { v.Address.ToString(), v.Model });
					item.Tag = v;
					item.Selected = device == v;
					this.devicesListView.Items.Add(item);
				}

				this.UpdateNodes();

				// Reading the device is only offered when the add succeeded.
				if (result == DialogResult.OK)
				{
					if (MessageBox.Show(this, Resources.Confirm_ReadAddDevice, Resources.General_ProductName, MessageBoxButtons.YesNo) == DialogResult.Yes)
					{
						AllReadDevice(device);
					}
				}
			}
		}

		/// <summary>
		/// Replaces the whole device list with the given devices, so confirmation is asked only
		/// when devices already exist.
		/// </summary>
		private void AddDevice(IDevice[] devices)
		{
			if (!devices.Any()) { return; }

			if (devices.Any() && Devices.Any())
			{
				if (MessageBox.Show(this, Resources.Device_AllAddConfirm, Resources.General_ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel) { return; }
			}

			using (var waitDialog = new WaitWindow())
			{
				waitDialog.AllowCancel = false;
				waitDialog.Message = Resources.Device_Creating;
				waitDialog.Style = ProgressBarStyle.Marquee;
				waitDialog.Argument = devices;

				waitDialog.SetDoWork
				(
					(sender, e) =>
					{
						var backWorker = sender as BackgroundWorker;
						if (backWorker == null) { return; }

						// Each old device is cleared before the list is emptied, so the new batch
						// starts from an empty list.
						this.Devices.ForEach(r => r.Clear());
						this.Devices.Clear();

						var argument = e.Argument as IDevice[];
						e.Result = argument;

						var progress = 0.0;
						foreach (var dev in argument)
						{
							string format = Resources.Device_Adding;
							// After the clear, a match can only be an earlier entry of this same
							// batch at the same address, which is then replaced.
							var removeBy = Devices.FirstOrDefault(r => r.Address == dev.Address);
							if (removeBy != null)
							{
								this.Devices.Remove(removeBy);
								format = Resources.Device_Updating;
							}
							var message = string.Format(format, dev.Address, dev.Model);

							// progress is taken before the increment, so four devices report 0,
							// 25, 50 and 75; 100 is never reported from the loop.
							backWorker.ReportProgress((int)Math.Round(progress++ / argument.Count() * 100.0), message);

							Devices.Add(dev);
						}
					}
				);

				waitDialog.SetProgressChanged
				(
					(sender, e) =>
					{
						waitDialog.SetRate(e.ProgressPercentage, (string)e.UserState);
					}
				);

				waitDialog.SetRunWorkerCompleted
				(
					(sender, e) =>
					{
						try
						{
							if (e.Error != null)
							{
								System.Diagnostics.Trace.WriteLine(e.Error);
								waitDialog.DialogResult = DialogResult.Abort;
								MessageBox.Show(this, e.Error.GetMessage(), Resources.General_ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
							}
							else
							{
								waitDialog.DialogResult = DialogResult.OK;
							}
						}
						finally
						{
							waitDialog.Close();
						}
					}
				);

				var result = waitDialog.ShowDialog(this);
				foreach (var device in devices)
				{
					device.Initialize(this);
					device.Setup();
				}

				this.devicesListView.Items.Clear();
				foreach (var v in this.Devices)
				{
					var item = new ListViewItem(new string[] { v.Address.ToString(), v.Model });
					item.Tag = v;
					// Selects every row whose device came in this batch, matched by reference.
					item.Selected = devices.Any(r => r == v);
					this.devicesListView.Items.Add(item);
				}

				this.UpdateNodes();

				if (result == DialogResult.OK)
				{
					if (MessageBox.Show(this, Resources.Confirm_ReadAddDevice, Resources.General_ProductName, MessageBoxButtons.YesNo) == DialogResult.Yes)
					{
						this.AllReadDevice(devices);
					}
				}
			}
		}

		public void AllReadDevice()
		{
			AllReadDevice(this.Devices.ToArray());
		}

		private void AllReadDevice(IDevice device)
		{
			AllReadDevice(new IDevice[] { device });
		}

		/// <summary>
		/// Reads the devices one at a time in order, each as one queued ReadAll, with this worker
		/// blocked until that device is done.
		/// </summary>
		private void AllReadDevice(IDevice[] devices)
		{
			if (!devices.Any()) { return; }

			using (var waitDialog = new WaitWindow())
			{
				waitDialog.AllowCancel = false;
				waitDialog.Message = Resources.Device_Creating;
				waitDialog.Style = ProgressBarStyle.Marquee;
				waitDialog.Argument = devices;

				waitDialog.SetDoWork
				(
					(sender, e) =>
					{
						var backWorker = sender as BackgroundWorker;
						if (backWorker == null) { return; }

						var argument = e.Argument as IDevice[];
						e.Result = argument;

						var waitEvent = new ManualResetEvent(false);
						// If the communicator reports an exception, this handler releases the wait
						// so the loop does not hang. The exception is not kept, so the loop goes
						// on with the next device.
						EventHandler<EventArgs<Exception>> onCommunicatorExceptionOccurrenced = (obj, ev) =>
						{
							waitEvent.Set();
						};
						try
						{
							_communitor.ExceptionOccurrenced += onCommunicatorExceptionOccurrenced;

							var progress = 0.0;
							foreach (var dev in argument)
							{
								var message = string.Format(Resources.Progress_Reading, dev.Address, dev.Model);
								backWorker.ReportProgress((int)Math.Round(progress++ / argument.Count() * 100.0), message);

								// Reset comes before queuing so that a Set left over from the
								// previous device cannot release this wait early.
								waitEvent.Reset();
								this.AddQue(
									(comm) =>
									{
										try
										{
											dev?.ReadAll(comm);
										}
										finally
										{
											// Set is in finally so the worker is released even
											// when ReadAll throws.
											waitEvent.Set();
										}
									});
								waitEvent.WaitOne();
							}
						}
						finally
						{
							// The handler is removed so that later errors on the shared
							// communicator do not signal this event.
							_communitor.ExceptionOccurrenced -= onCommunicatorExceptionOccurrenced;
						}
					}
				);
				waitDialog.SetProgressChanged
				(
					(sender, e) =>
					{
						waitDialog.SetRate(e.ProgressPercentage, (string)e.UserState);
					}
				);
				waitDialog.SetRunWorkerCompleted
				(
					(sender, e) =>
					{
						try
						{
							if (e.Error != null)
							{
								System.Diagnostics.Trace.WriteLine(e.Error);
								waitDialog.DialogResult = DialogResult.Abort;
								MessageBox.Show(this, e.Error.GetMessage(), Resources.General_ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
							}
							else
							{
								waitDialog.DialogResult = DialogResult.OK;
							}
						}
						finally
						{
							waitDialog.Close();
						}
					}
				);

				waitDialog.ShowDialog(this);
			}
		}

		public void AllWriteDevice()
		{
			AllWriteDevice(this.Devices.ToArray());
		}

		private void AllWriteDevice(IDevice device)
		{
			AllWriteDevice(new IDevice[] { device });
		}

		/// <summary>
		/// Same pattern as AllReadDevice but calls WriteAll; an exception releases the wait and the
		/// next device is still written.
		/// </summary>
		private void AllWriteDevice(IDevice[] devices)
		{
			if (!devices.Any()) { return; }

			using (var waitDialog = new WaitWindow())
			{
				waitDialog.AllowCancel = false;
				waitDialog.Message = Resources.Device_Creating;
				waitDialog.Style = ProgressBarStyle.Marquee;
				waitDialog.Argument = devices;

				waitDialog.SetDoWork
				(
					(sender, e) =>
					{
						var backWorker = sender as BackgroundWorker;
						if (backWorker == null) { return; }

						var argument = e.Argument as IDevice[];
						e.Result = argument;

						var waitEvent = new ManualResetEvent(false);
						EventHandler<EventArgs<Exception>> onCommunicatorExceptionOccurrenced = (obj, ev) =>
						{
							waitEvent.Set();
						};
						try
						{
							_communitor.ExceptionOccurrenced += onCommunicatorExceptionOccurrenced;

							var progress = 0.0;
							foreach (var dev in argument)
							{
								var message = string.Format(Resources.Progress_Writing, dev.Address, dev.Model);
								backWorker.ReportProgress((int)Math.Round(progress++ / argument.Count() * 100.0), message);

								waitEvent.Reset();
								this.AddQue(
									(comm) =>
									{
										try
										{
											dev?.WriteAll(comm);
										}
										finally
										{
											waitEvent.Set();
										}
									});
								waitEvent.WaitOne();
							}
						}
						finally
						{
							_communitor.ExceptionOccurrenced -= onCommunicatorExceptionOccurrenced;
						}
					}
				);
				waitDialog.SetProgressChanged
				(
					(sender, e) =>
					{
						waitDialog.SetRate(e.ProgressPercentage, (string)e.UserState);
					}
				);
				waitDialog.SetRunWorkerCompleted
				(
					(sender, e) =>
					{
						try
						{
							if (e.Error != null)
							{
								System.Diagnostics.Trace.WriteLine(e.Error);
								waitDialog.DialogResult = DialogResult.Abort;
								MessageBox.Show(this, e.Error.GetMessage(), Resources.General_ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
							}
							else
							{
								waitDialog.DialogResult = DialogResult.OK;
							}
						}
						finally
						{
							waitDialog.Close();
						}
					}
				);

				waitDialog.ShowDialog(this);
			}
		}

		/// <summary>
		/// Called from the queued search action off the UI thread, so it re-enters through Invoke
		/// before touching the list view.
		/// </summary>
		public void AddSearchDevice(IDevice dev)
		{
			if (this.InvokeRequired)
			{
				this.Invoke(new MethodInvoker(() => { AddSearchDevice(dev); }));
				return;
			}
			var item = new ListViewItem(new[] { dev.Address.ToString(), dev.Model });

			item.Tag = dev;
			searchListView.Items.Add(item);
			// Enables the update button once at least one device has been found; SearchDeviceClear
			// disables it again.
			updateButton1.Enabled = true;
		}

		public void SearchDevice()
		{
			// Probes slave 1 only.
			SearchDevice(1, 1);
		}

		/// <summary>
		/// Probes slaves startSlave..endSlave in turn. Devices found are listed in searchListView
		/// only; they join Devices only through the update button.
		/// </summary>
		public void SearchDevice(int startSlave, int endSlave)
		{
			var devinfo = DeviceManager.Devices.FirstOrDefault();
			using (var waitDialog = new WaitWindow())
			{
				waitDialog.AllowCancel = true;
				waitDialog.Message = Resources.Progress_Search;
				waitDialog.Style = ProgressBarStyle.Marquee;
				// The dialog's cancel token is passed into each probe, so a cancel can also reach
				// a probe that is already running.
				var token = waitDialog.CancelToken;

				waitDialog.SetDoWork
				(
					(sender, e) =>
					{
						var backWorker = sender as BackgroundWorker;
						if (backWorker == null) { return; }

						var devices = new List<IDevice>();
						e.Result = devices;
						Exception exception = null;
						var waitEvent = new ManualResetEvent(false);
						EventHandler<EventArgs<Exception>> onCommunicatorExceptionOccurrenced = (obj, ev) =>
						{
							exception = ev.Value;
							waitEvent.Set();
						};
						try
						{
							_communitor.ExceptionOccurrenced += onCommunicatorExceptionOccurrenced;

							for (var slave = startSlave; slave <= endSlave; ++slave)
							{
								// Cancellation is checked between probes. When it is set, the
								// result list holds the devices found so far.
								if (backWorker.CancellationPending)
								{
									e.Cancel = true;
									return;
								}

								// The slave number itself is passed as the progress value.
								backWorker.ReportProgress(slave, string.Format(Resources.Progress_SearchStart, slave));

								waitEvent.Reset();
								this.AddQue(
									(comm) =>
									{
										try
										{
											// The lambda captures the loop variable slave, which
											// all iterations share. The wait below comes before
											// ++slave, so each probe sees its own number.
											var dev = devinfo.SearchModule(comm, slave, token);
											if (dev != null)
											{
												devices.Add(dev);
												AddSearchDevice(dev);
											}
										}
										finally
										{
											waitEvent.Set();
										}
									});
								waitEvent.WaitOne();
								// A communicator exception is rethrown on the worker thread, which
								// ends the scan at this slave.
								if (exception != null) { throw exception; }
							}

						}
						finally
						{
							_communitor.ExceptionOccurrenced -= onCommunicatorExceptionOccurrenced;
						}
					}
				);
				waitDialog.SetProgressChanged
				(
					(sender, e) =>
					{
						waitDialog.SetRate(e.ProgressPercentage, (string)e.UserState);
					}
				);

				waitDialog.ShowDialog(this);
			}
		}

		public void SearchDeviceClear()
		{
			this.searchListView.Items.Clear();
			this.updateButton1.Enabled = false;
		}

		/// <summary>
		/// Empties Devices and probes slave 1 only; a device that answers becomes the single member
		/// of Devices.
		/// </summary>
		public void SearchAndRead()
		{
			var devinfo = DeviceManager.Devices.FirstOrDefault();
			using (var waitDialog = new WaitWindow())
			{
				waitDialog.AllowCancel = false;

				waitDialog.Message = Resources.Progress_Search;
				waitDialog.Style = ProgressBarStyle.Marquee;
				var token = waitDialog.CancelToken;

				waitDialog.SetDoWork
				(
					(sender, e) =>
					{
						var backWorker = sender as BackgroundWorker;
						if (backWorker == null) { return; }

						this.Devices.Clear();
						IDevice device = null;
						Exception exception = null;
						var waitEvent = new ManualResetEvent(false);
						EventHandler<EventArgs<Exception>> onCommunicatorExceptionOccurrenced = (obj, ev) =>
						{
							exception = ev.Value;
							waitEvent.Set();
						};
						try
						{
							var slave = 1;
							_communitor.ExceptionOccurrenced += onCommunicatorExceptionOccurrenced;

							backWorker.ReportProgress(slave, string.Format(Resources.Progress_SearchStart, slave));

							waitEvent.Reset();
							this.AddQue(
								(comm) =>
								{
									try
									{
										// device and the result are set on the communicator
										// thread; the worker only moves on after the event
										// confirms this has finished.
										device = devinfo.SearchModule(comm, slave, token);
										e.Result = device;
										if (device != null)
										{
											this.Devices.Add(device);
										}
									}
									finally
									{
										waitEvent.Set();
									}
								});
							waitEvent.WaitOne();
							if (exception != null) { throw exception; }
						}
						finally
						{
							_communitor.ExceptionOccurrenced -= onCommunicatorExceptionOccurrenced;
						}
					}
				);
				waitDialog.SetProgressChanged
				(
					(sender, e) =>
					{
						waitDialog.SetRate(e.ProgressPercentage, (string)e.UserState);
					}
				);

				var result = waitDialog.ShowDialog(this);

				// When nothing was found, the list view and tree are emptied along with Devices.
				if (!Devices.Any()) { this.devicesListView.Items.Clear(); this.UpdateNodes(); return; }

				// The found device is bound and set up before the list view and tree are rebuilt
				// from it.
				foreach (var v in this.Devices)
				{
					v.Initialize(this);
					v.Setup();
				}

				this.devicesListView.Items.Clear();
				foreach (var v in this.Devices)
				{
					var item = new ListViewItem(new string[] { v.Address.ToString(), v.Model });
					item.Tag = v;
					item.Selected = Devices.Any(r => r == v);
					this.devicesListView.Items.Add(item);
				}

				this.UpdateNodes();

				// Reading is offered only when the dialog returns OK.
				if (result == DialogResult.OK)
				{
					if (MessageBox.Show(this, Resources.Confirm_ReadAddDevice, Resources.General_ProductName, MessageBoxButtons.YesNo) == DialogResult.Yes)
					{
						this.AllReadDevice(this.Devices.ToArray());
					}
				}
			}
		}

		public void SaveTo(string path)
		{
			try
			{
				// SavePath changes only after DBManager.SaveTo returns, so a failed save leaves
				// the old path in place.
				DBManager.SaveTo(path, this);
				this.SavePath = path;
				MessageBox.Show(this, Resources.Message_FileSaved, Resources.General_ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			catch (Exception e)
			{
				// Any failure, including one from the message box, is rethrown as a write error
				// that wraps the original.
				throw new InvalidOperationException(Resources.FileIO_WriteError, e);
			}
		}

		/// <summary>
		/// A failure is thrown as a read error with the original error inside, as SaveTo does, so
		/// the caller keeps the workspace it has open.
		/// </summary>
		public static WorkSpace LoadFrom(string path)
		{
			WorkSpace workspace = null;
			try
			{
				workspace = DBManager.LoadFrom(path);

				// Each loaded device is bound to the new workspace and set up before
				// DBManager.LoadNodes runs and before the list and tree are built.
				foreach (var v in workspace.Devices) { v.Initialize(workspace); v.Setup(); }
				DBManager.LoadNodes(path, workspace);

				workspace.UpdateDeviceList();
				workspace.UpdateNodes();
				workspace.SavePath = path;
				MessageBox.Show(workspace, Resources.Message_FileLoaded, Resources.General_ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			catch (Exception e)
			{
				throw new InvalidOperationException(Resources.FileIO_ReadError, e);
			}

			return workspace ?? new WorkSpace();
		}

		private void AddStripButton_Click(object sender, EventArgs e)
		{
			try
			{
				// The wait dialog's own handlers report errors during the add; this catch shows
				// anything thrown outside them.
				this.AddDevice();

				// The selection is made before UpdateNodes; the first row gets it when the add
				// left nothing selected.
				if (this.GetSelectedDevice() == null && 0 < this.devicesListView.Items.Count)
				{
					this.devicesListView.Items[0].Selected = true;
				}
				this.UpdateNodes();
			}
			catch (Exception ex)
			{
				System.Diagnostics.Trace.WriteLine(ex);
				MessageBox.Show(this, ex.Message, Resources.General_ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void RemoveStripButton_Click(object sender, EventArgs e)
		{
			try
			{
				var device = this.GetSelectedDevice();
				if (device != null)
				{
					// The device's node name is shown in the confirmation, and Cancel leaves the
					// list unchanged.
					var message = string.Format(Resources.Confirm_RemoveDevice, device.NodeName);
					if (MessageBox.Show(this, message, Resources.General_ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel) { return; }

					this.RemoveDevice(device.Address);
					this.UpdateNodes();
				}
			}
			catch (Exception ex)
			{
				System.Diagnostics.Trace.WriteLine(ex);
				MessageBox.Show(this, ex.Message, Resources.General_ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void SearchStripButton_Click(object sender, EventArgs e)
		{
			// Earlier results are cleared first, so the list shows only devices found by this
			// scan.
			this.SearchDeviceClear();
			this.SearchDevice();
		}

		private void UpStripButton_Click(object sender, EventArgs e)
		{
			this.MoveDevice(-1);
		}

		private void DownStripButton_Click(object sender, EventArgs e)
		{
			this.MoveDevice(1);
		}

		/// <summary>
		/// Moves the selected device one place up (-1) or down (1) in Devices, when it allows sorting
		/// and is not already at that end; each device's Index becomes its place, which the tree follows.
		/// </summary>
		private void MoveDevice(int step)
		{
			var device = this.GetSelectedDevice();
			var index = this.Devices.IndexOf(device);
			// Example: with three devices, moving index 0 by -1 gives -1 and returns, and moving
			// index 2 by +1 gives 3 and returns. Moving index 1 by +1 removes it and inserts it at
			// 2.
			if (device == null || !device.AllowSort || index + step < 0 || this.Devices.Count <= index + step) { return; }

			this.Devices.RemoveAt(index);
			this.Devices.Insert(index + step, device);
			// Indexes are renumbered 0..n-1 so that UpdateNodes, which orders by Index, matches
			// the new list order.
			for (var i = 0; i < this.Devices.Count; i++) { this.Devices[i].Index = i; }
			// UpdateDeviceList selects the first row, so SetSelectedDevice then moves the
			// selection back to the moved device.
			this.UpdateDeviceList();
			this.UpdateNodes();
			this.SetSelectedDevice(device);
		}

		private void DeviceUpdateButton_Click(object sender, EventArgs e)
		{
			try
			{
				if (this.searchListView.Items.Count == 0)
				{
					MessageBox.Show(this, Resources.Device_NotExist, Resources.General_ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}
				var devices = new List<IDevice>();
				// Every searched device with a device Tag is gathered, and AddDevice(IDevice[])
				// replaces the whole Devices list with them.
				foreach (var i in this.searchListView.Items)
				{
					var v = i as ListViewItem;
					var dev = v.Tag as IDevice;
					if (dev != null)
					{
						devices.Add(dev);
					}
				}

				this.AddDevice(devices.ToArray());
			}
			catch (Exception ex)
			{
				System.Diagnostics.Trace.WriteLine(ex);
				MessageBox.Show(this, ex.Message, Resources.General_ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void Device_RequestCommunication(object sender, EventArgs<Action<ICommunication>> e)
		{
			// A device's request is placed in the shared queue, so it runs in order with the
			// workspace's own reads, writes and searches.
			this.AddQue(e.Value);
		}

		/// <summary>
		/// 通信で異常が発生した.
		/// </summary>
		private void Communitor_ExceptionOccurrenced(object sender, EventArgs<Exception> e)
		{
			// Invoke is synchronous, so the communicator thread waits until the message box below
			// has been closed.
			if (this.InvokeRequired)
			{
				this.Invoke(new MethodInvoker(() => { Communitor_ExceptionOccurrenced(sender, e); }));
			}
			else
			{
				try
				{
					// The exception is rethrown only so the catch clauses can sort it by type:
					// cancellations are ignored and any other error is shown.
					throw e.Value;
				}
				catch (OperationCanceledException)
				{
					// キャンセル.
				}
				catch (Exception ex)
				{
					MessageBox.Show(this, ex.GetMessage(), Resources.General_ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}
	}
}
