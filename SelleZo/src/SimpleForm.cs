/*
 * Main window for editing the parameters of one device. The constructor builds the device from the
 * IDeviceInfo and creates the Communicator. OnLoad calls Initialize, which restores the saved
 * window bounds and splitter distances, makes the device node the tree root, shows the default
 * node's panel and starts communication. The first OnShown either loads a matching file named on
 * the command line or offers to read the device. Selecting a tree node swaps the panel in
 * elementContainer.Panel1: BeforeSelect stops and clears the old panel, and AfterSelect adds and
 * starts the new one. Open, drop and Wakeup call Confirm before LoadTo, and every path treats
 * TaskCanceledException as a user cancel.
 */
using RalveTor;
using RalveTor.Communicator;
using RalveTor.IO;
using RalveTor.Windows.Forms;
using SelleZo.Properties;
using static SelleZo.Program;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace SelleZo
{
    using Common;
    using Common.Device;
    using SelleZo.Data;

    public partial class SimpleForm : Form, IRemoteObject
    {
        /// <summary>
        /// Name of the XML file in DirectoryHierarchy.ConfigDirectory that holds the window bounds.
        /// Initialize reads it and OnFormClosed writes it.
        /// </summary>
        public const string FileName = "MainFormConfig.xml";

        /// <summary>
        /// Settings passed in by the caller. This form reads and writes the splitter distances and
        /// the communication type here, and saves the object when the form closes.
        /// </summary>
        private SystemConfig _sysConfig;
        /// <summary>
        /// Created in the constructor, started at the end of Initialize and stopped in
        /// OnFormClosed. Both the device's own requests and the read-all job in ReadDevice reach
        /// the device through AddCommunication.
        /// </summary>
        private Communicator _commManager;
        private IDeviceInfo _info;
        /// <summary>
        /// The single device this form edits. Its Node is the only tree root, and LoadTo brackets
        /// it and its direct Children with BeginUpdate and EndUpdate.
        /// </summary>
        private IDevice _device;

        /// <summary>
        /// Stays true until the first OnShown has finished. While it is true, Wakeup drops its
        /// call, so a request from outside cannot load a file before the startup load or read has
        /// run.
        /// </summary>
        private bool _isFirst = true;
        /// <summary>
        /// Path of the file last loaded or saved; it is empty until one succeeds. When it is empty,
        /// the Save menu and Confirm fall back to the Save As dialog. UpdateWindowTitle shows its
        /// file name.
        /// </summary>
        private string _savepath = string.Empty;

        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "CArea4 發生這個錯誤")]
        public SimpleForm(SystemConfig sysConfig, IDeviceInfo info)
        {
            // Must run first, because imageList and Text are used further down.
            this.InitializeComponent();

            this._sysConfig = sysConfig;
            // The stored communication type is always replaced with the engineering cable.
            // Initialize copies it to the communicator.
            this._sysConfig.CommunicationType = CommunicateType.Engineering;

            this._info = info;
            // The device is named from its trimmed Model string, set to Program.FactoryMode,
            // initialized and set up before any handler is attached. RequestCommunication is
            // therefore forwarded only from the next line on.
            this._device = this._info.CreateDevice();

            this._device.NodeName = this._device.Model.Trim();
            this._device.FactoryMode = Program.FactoryMode;
            this._device.Initialize(null);
            this._device.Setup();

            // Each communication action the device asks for is handed unchanged to _commManager by
            // Device_RequestCommunication.
            this._device.RequestCommunication += this.Device_RequestCommunication;

            this._commManager = new Communicator(System.Windows.Forms.Application.CurrentCulture, this._info);
            this.Icon = info.DeviceIcon;

            // Adds the device image under the SeriesCode key, next to the designer's "spacer.png"
            // and "Parameter" keys.
            this.imageList.Images.Add(info.SeriesCode, info.DeviceImage);
            // UpdateWindowTitle rebuilds this same text later and adds the file name once
            // _savepath is set.
            this.Text = Resources.General_ProductName;
            if (Program.FactoryMode)
            {
                this.Text += " - [FactoryMode]";
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Initialize runs here rather than in the constructor, so the designer layout exists
            // before the saved bounds and splitter distances are applied and communication starts.
            this.Initialize();
        }

        /// <summary>
        /// Raises the <see cref="Control.Shown" /> event.
        /// </summary>
        /// <param name="e">An <see cref="EventArgs" /> that contains the event data.</param>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            // The flag is cleared after the try block, even when loading failed or was canceled,
            // and from then on Wakeup acts on its calls.
            if (this._isFirst)
            {
                this.TopScreen();
                try
                {
                    // GetCommandLineArgs also contains the program path. Only the first existing
                    // file whose extension matches is loaded. Path.GetExtension keeps the dot and
                    // the == comparison is case-sensitive, so "a.ABC" does not match ".abc" and
                    // _info.Extension must include the dot.
                    var args = Environment.GetCommandLineArgs();
                    var found = false;
                    foreach (var arg in args)
                    {
                        if (File.Exists(arg) && Path.GetExtension(arg) == this._info.Extension)
                        {
                            this.LoadTo(arg);
                            found = true;
                            break;
                        }
                    }

                    if (!found)
                    {
                        // Runs only when no argument matched, so a file given at start-up replaces
                        // the offer to read the device.
                        this.ReadDevice();
                    }
                }
                catch (TaskCanceledException)
                {
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(ex);
                    MessageBox.Show(this, ex.Message, Resources.General_ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                this._isFirst = false;
            }
        }

        /// <summary>
        /// Raises the <see cref="Form.Closing" /> event.
        /// </summary>
        /// <param name="e">A <see cref="CancelEventArgs" /> that contains the event data.</param>
        protected override void OnClosing(CancelEventArgs e)
        {
            this.treeView.Focus();
            if (MessageBox.Show(this, // 視窗物件
                                MainForm_Resources.Confirm_Close,
                                Resources.General_ProductName,
                                MessageBoxButtons.YesNo,
                                MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
            {
                // Returning here skips base.OnClosing, so subscribers of the Closing event are not
                // told about a close the user declined.
                e.Cancel = true;
                return;
            }

            base.OnClosing(e);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Saves the bounds first, then copies the current splitter distances into _sysConfig
            // and saves it, and stops communication last. Initialize reads the same file and
            // fields back on the next start.
            XmlFileSerialization.ToXmlFile(
                new FormBounds().SetFormBounds(this),
                Path.Combine(DirectoryHierarchy.ConfigDirectory, FileName));

            this._sysConfig.TreeDistance = this.contentsContainer.SplitterDistance;
            this._sysConfig.HelpDistance = this.elementContainer.SplitterDistance;
            this._sysConfig.Save();

            this._commManager.StopComm();

            base.OnFormClosed(e);
        }

        /// <summary>
        /// IRemoteObject entry point. A call from a thread other than the UI thread is re-posted
        /// with BeginInvoke and returns at once. A call that arrives before the first OnShown is
        /// dropped, not deferred. When no argument names an existing file with the matching
        /// extension, the window is only brought to the front.
        /// </summary>
        public void Wakeup(params string[] args)
        {
            if (this._isFirst)
            {
                return;
            }

            if (this.InvokeRequired)
            {
                // The lambda captures args, so the re-posted call runs the same check again on the
                // UI thread.
                this.BeginInvoke((System.Windows.Forms.MethodInvoker)(() => this.Wakeup(args)));
                return;
            }

            this.TopScreen();
            try
            {
                foreach (var arg in args)
                {
                    if (File.Exists(arg) && Path.GetExtension(arg) == this._info.Extension)
                    {
                        // Asks to save the current parameters first, as Open and a drop do.
                        this.Confirm();
                        this.LoadTo(arg);
                        return;
                    }
                }
            }
            catch (TaskCanceledException)
            {
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex);
                MessageBox.Show(this, ex.Message, Resources.General_ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Unlike Wakeup, this uses Invoke, which blocks the calling thread until the UI thread
        /// returns the series code.
        /// </summary>
        public string GetSeriesCode()
        {
            if (this.InvokeRequired)
            {
                return (string)this.Invoke((Func<string>)this.GetSeriesCode);
            }

            return this._info.SeriesCode;
        }

        /// <summary>
        /// Makes the form TopMost, restores it if it was minimized, then keeps calling Activate and
        /// Focus until it is the active form or 300 ms have passed. This busy loop runs on the UI
        /// thread. If the form becomes active on the first pass, the loop ends at once. The finally
        /// block always clears TopMost so the window does not stay above other windows.
        /// </summary>
        private void TopScreen()
        {
            this.TopMost = true;
            try
            {
                if (this.WindowState == FormWindowState.Minimized)
                {
                    this.WindowState = FormWindowState.Normal;
                }
                var timer = Stopwatch.StartNew();
                while (ActiveForm != this && timer.ElapsedMilliseconds <= 300)
                {
                    this.Activate();
                    this.Focus();
                }
            }
            finally
            {
                this.TopMost = false;
            }
        }

        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "CArea4 發生這個錯誤")]
        private void Initialize()
        {
            // A null result leaves the designer's bounds in place, because of the ?. call below.
            var formBounds = XmlFileSerialization.FromXmlFile<FormBounds>(null, Path.Combine(DirectoryHierarchy.ConfigDirectory, FileName));
            formBounds?.ApplyTo(this);

            // A null distance means nothing has been stored yet. The designer's value is recorded
            // then, and on later runs the saved value is applied to the splitter instead.
            if (this._sysConfig.TreeDistance == null)
            {
                this._sysConfig.TreeDistance = this.contentsContainer.SplitterDistance;
            }
            else
            {
                this.contentsContainer.SplitterDistance = this._sysConfig.TreeDistance.Value;
            }

            if (this._sysConfig.HelpDistance == null)
            {
                this._sysConfig.HelpDistance = this.elementContainer.SplitterDistance;
            }
            else
            {
                this.elementContainer.SplitterDistance = this._sysConfig.HelpDistance.Value;
            }

            // Copies the Engineering type set in the constructor into the communicator before
            // StartComm runs.
            this._commManager.CommunicationType = this._sysConfig.CommunicationType;

            // TreeView
            var node = this._device.Node;
            // The device node becomes the single root, so GetDefaultNode can only point at this
            // node or one below it.
            this.treeView.Nodes.Add(node);
            this.webBrowser.Navigate(DirectoryHierarchy.GetHelpFilePath(this._info.HelpFileName));

            // 找出最先要顯示的節點
            var defaultNode = this._device.GetDefaultNode() ?? this._device;

            // 顯示節點對應的參數設定
            this.treeView.SelectedNode = defaultNode.Node;
            this.elementContainer.Panel1.Controls.Clear();
            // The default node, or the device itself when GetDefaultNode returns null, is cast to
            // Control. A node that is not a Control throws InvalidCastException here.
            var control = (Control)defaultNode;
            this.elementContainer.Panel1.Controls.Add(control);
            control.Visible = true;
            control.Dock = DockStyle.Fill;
            (defaultNode as IParameterPanel)?.Start();

            // The handler is attached before StartComm, so an error raised while communication
            // starts is already reported and stops the selected panel.
            this._commManager.ExceptionOccurrenced += this.Communicator_ExceptionOccurrenced;
            this._commManager.StartComm();
        }

        /// <summary>
        /// Returns the first IParameterPanel in Panel1, or null when it holds none. Every panel
        /// swap clears Panel1 first, so the panel found is the one on screen.
        /// </summary>
        private IParameterPanel GetCurrentPanel()
        {
            foreach (Control control in this.elementContainer.Panel1.Controls)
            {
                if (control is IParameterPanel panel)
                {
                    return panel;
                }
            }
            return null;
        }

        /// <summary>
        /// Confirm runs before the dialog and can throw TaskCanceledException, either from its own
        /// Cancel or from a canceled Save As. That exception is swallowed below, so the file dialog
        /// never opens. The load callback is handed, with the dialog result, to
        /// ExtensionOfDialogResult.DoOK.
        /// </summary>
        private void Open()
        {
            try
            {
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                this.Confirm();

                using (var dlg = new OpenFileDialog())
                {
                    dlg.AddExtension = true;
                    var extention = this._info.Extension;
                    dlg.DefaultExt = extention;
                    dlg.Filter = string.Format(Resources.FileDialog_Filter, extention);
                    dlg.CheckFileExists = true;
                    dlg.Multiselect = false;
                    dlg.RestoreDirectory = true;
                    dlg.Title = Resources.OpenFileDialog_Title;
                    ExtensionOfDialogResult.DoOK(
                        dlg.ShowDialog(this),
                        () =>
                    {
                        var info = new FileInfo(dlg.FileName);
                        // A file that no longer exists is skipped silently, with no message.
                        if (info.Exists)
                        {
                            this.LoadTo(info.FullName);
                        }
                    });
                }
            }
            catch (TaskCanceledException)
            {
                // 使用者取消
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex);
                MessageBox.Show(this, ex.Message, Resources.General_ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
        }

        /// <summary>
        /// BeginUpdate is called on the device and its direct Children only; grandchildren are not
        /// bracketed. The finally block always calls EndUpdate, even when DBManager.LoadDevice
        /// throws. _savepath, the message and the title change only after a successful load.
        /// Exceptions go back to the caller.
        /// </summary>
        private void LoadTo(string filepath)
        {
            try
            {
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

                // 開始批次更新
                (this._device as IParameterPanel)?.BeginUpdate();
                foreach (var child in this._device.Children)
                {
                    (child as IParameterPanel)?.BeginUpdate();
                }

                DBManager.LoadDevice(filepath, this._device, this._info);

                this._savepath = filepath;
                MessageBox.Show(
                    this,
                    Resources.Message_FileLoaded,
                    Resources.General_ProductName,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
                this.UpdateWindowTitle();
            }
            finally
            {
                // 結束批次更新
                (this._device as IParameterPanel)?.EndUpdate();
                foreach (var child in this._device.Children)
                {
                    (child as IParameterPanel)?.EndUpdate();
                }
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
        }

        /// <summary>
        /// Save As flow. The suggested name is the current local time formatted as yyyyMMddHHmmss,
        /// a 14-digit number, followed by the extension. _savepath and the title change only after
        /// DialogResult.OK and a successful write.
        /// </summary>
        private void Save()
        {
            try
            {
                using (var dlg = new SaveFileDialog())
                {
                    dlg.AddExtension = true;
                    var extention = this._info.Extension;
                    dlg.Filter = string.Format(Resources.FileDialog_Filter, extention);
                    dlg.DefaultExt = extention;
                    dlg.FileName = string.Format("{0:yyyyMMddHHmmss}{1}", DateTime.Now, extention);
                    dlg.RestoreDirectory = true;
                    dlg.Title = Resources.SaveFileDialog_Title;
                    var result = dlg.ShowDialog(this);
                    if (result == DialogResult.OK)
                    {
                        this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                        var info = new FileInfo(dlg.FileName);
                        this.Save(info.FullName);
                        this._savepath = info.FullName;
                        MessageBox.Show(
                            this,
                            Resources.Message_FileSaved,
                            Resources.General_ProductName,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Information);
                        this.UpdateWindowTitle();
                    }
                    else if (result == DialogResult.Cancel)
                    {
                        // Cancel is turned into TaskCanceledException, so Confirm and the menu
                        // handlers stop the whole operation. Any other result that is neither OK
                        // nor Cancel returns quietly.
                        throw new TaskCanceledException(Resources.Loading_Canceled);
                    }
                }
            }
            finally
            {
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
        }

        /// <summary>
        /// Writes to the given path only. It does not change _savepath or the title and shows no
        /// message, so the Save menu and Confirm overwrite the known file silently.
        /// </summary>
        private void Save(string filepath)
        {
            try
            {
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

                // 寫入資料庫檔案
                DBManager.SaveDevice(filepath, this._device);
            }
            finally
            {
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
        }

        /// <summary>
        /// With FactoryMode on and _savepath ending in "name.ext", the title becomes the product
        /// name + " - [FactoryMode] -- name.ext --".
        /// </summary>
        private void UpdateWindowTitle()
        {
            var title = Resources.General_ProductName;
            if (Program.FactoryMode)
            {
                title += " - [FactoryMode]";
            }
            if (!string.IsNullOrEmpty(this._savepath))
            {
                title += string.Format(" -- {0} --", Path.GetFileName(this._savepath));
            }
            this.Text = title;
        }

        /// <summary>
        /// Yes saves first, to the known path or through Save As when there is none. No goes on
        /// without saving. Cancel, or a canceled Save As inside Yes, throws TaskCanceledException,
        /// and every caller treats that as stopping the load.
        /// </summary>
        private void Confirm()
        {
            var result = MessageBox.Show(
                this, // 視窗物件
                Resources.Confirm_ClearParameter,
                Resources.General_ProductName,
                MessageBoxButtons.YesNoCancel,
                MessageBoxIcon.Question);

            if (result == DialogResult.Yes)
            {
                if (string.IsNullOrEmpty(this._savepath))
                {
                    this.Save();
                }
                else
                {
                    this.Save(this._savepath);
                }
            }
            else if (result == DialogResult.Cancel)
            {
                throw new TaskCanceledException(Resources.Loading_Canceled);
            }
        }

        /// <summary>
        /// ValidatePort is called before the user is asked, so a port error appears in its own
        /// message box without the question. Read errors are shown inside ReadDevice(IDevice) and
        /// not rethrown, so _info.Save runs after any read the user accepted.
        /// </summary>
        private void ReadDevice()
        {
            if (this._info == null)
            {
                return;
            }
            try
            {
                this._info.ValidatePort(); // 驗證通訊埠是否存在

                var result = MessageBox.Show(this, Resources.Confirm_ReadDevice, Resources.General_ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                if (result == DialogResult.OK)
                {
                    this.ReadDevice(this._device);
                    this._info.Save(new DirectoryInfo(DirectoryHierarchy.ConfigDirectory));
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, Resources.General_ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "CArea4 發生這個錯誤")]
        private void ReadDevice(IDevice device)
        {
            if (device == null)
            {
                return;
            }

            // Non-cancelable, marquee-style wait dialog. The device to read is passed in as the
            // worker argument and comes back as the worker result.
            using (var waitDialog = new WaitWindow())
            {
                waitDialog.AllowCancel = false;
                waitDialog.Message = Resources.Device_Creating;
                waitDialog.Style = ProgressBarStyle.Marquee;
                waitDialog.Argument = device;
                waitDialog.SetDoWork((sender, e) =>
                {
                    // The handler needs the BackgroundWorker to report progress, so it does
                    // nothing when sender is not one.
                    if (!(sender is BackgroundWorker worker))
                    {
                        return;
                    }
                    var dev = e.Argument as IDevice;
                    e.Result = dev; // 方便外部改變值

                    Exception exception = null;
                    // The worker thread wakes up in one of two ways: the queued action's finally
                    // block sets the event, or the communicator's exception event captures the
                    // error and sets it.
                    var waitEvent = new ManualResetEvent(false);
                    EventHandler<RalveTor.EventArgs<Exception>> communicationExptionOccurrence = (obj, ev) =>
                    {
                        exception = ev.Value;
                        waitEvent.Set();
                    };

                    try
                    {
                        this._commManager.ExceptionOccurrenced += communicationExptionOccurrence;

                        var message = string.Format(Resources.Progress_Reading, dev.Address, dev.Model);
                        // The percentage stays fixed at 100 because the bar is a marquee. Only the
                        // message, built from the device's Address and Model, changes what is
                        // shown.
                        worker.ReportProgress(100, message);

                        waitEvent.Reset();
                        this._commManager.AddCommunication(comm =>
                        {
                            try
                            {
                                dev?.ReadAll(comm);
                            }
                            finally
                            {
                                waitEvent.Set();
                            }
                        });

                        // Blocks the worker thread, not the UI thread, until the read action has
                        // finished or the communicator has reported an error.
                        waitEvent.WaitOne();

                        if (exception != null)
                        {
                            // Rethrowing on the worker thread makes BackgroundWorker pass the
                            // error to RunWorkerCompleted as e.Error.
                            throw exception;
                        }
                    }
                    finally
                    {
                        // Removed in finally, so this temporary handler does not stay attached
                        // after the read. While the read runs, Communicator_ExceptionOccurrenced
                        // also receives the same error.
                        this._commManager.ExceptionOccurrenced -= communicationExptionOccurrence;
                    }
                });

                // 進度表更新
                waitDialog.SetProgressChanged((sender, e) =>
                {
                    // The percentage and the UserState message string from ReportProgress are
                    // passed to the dialog.
                    waitDialog.SetRate(e.ProgressPercentage, (string)e.UserState);
                });

                // 完成
                waitDialog.SetRunWorkerCompleted((sender, e) =>
                {
                    try
                    {
                        if (e.Error != null)
                        {
                            Trace.WriteLine(e.Error);
                            // Abort is set on error and OK on success. The finally block always
                            // closes the dialog, so ShowDialog below returns in either case.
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
                });

                // Modal until the completed handler closes the dialog.
                waitDialog.ShowDialog(this);
            }
        }

        private void OpenMenuItem_Click(object sender, EventArgs e)
        {
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            try
            {
                // TaskCanceledException from Confirm or the dialog means the user canceled, so it
                // is swallowed without a message.
                this.Open();
            }
            catch (TaskCanceledException)
            {
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex);
                MessageBox.Show(this, ex.Message, Resources.General_ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
        }

        private void SaveMenuItem_Click(object sender, EventArgs e)
        {
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            try
            {
                // With a known path the file is overwritten silently; otherwise the Save As dialog
                // opens.
                if (string.IsNullOrEmpty(this._savepath))
                {
                    this.Save();
                }
                else
                {
                    this.Save(this._savepath);
                }
            }
            catch (TaskCanceledException)
            {
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex);
                MessageBox.Show(this, ex.Message, Resources.General_ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
        }

        private void SaveAsMenuItem_Click(object sender, EventArgs e)
        {
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            try
            {
                this.Save();
            }
            catch (TaskCanceledException)
            {
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex);
                MessageBox.Show(this, ex.Message, Resources.General_ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
        }

        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "CArea4 發生這個錯誤")]
        private void PrintMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Application.ThreadException is subscribed only while printing. UI-thread
                // exceptions raised while the print dialog is shown are logged and reported here.
                // The finally block removes the handler on every path, including the early return
                // when there are no nodes.
                Application.ThreadException += this.Application_ThreadException;

                var nodes = this._device.GetPrintNodes();
                if (!nodes.Any())
                {
                    MessageBox.Show(this, Resources.Printing_NotfoundNode, Resources.General_ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                using (var printAssembly = new PrintAssembly())
                {
                    printAssembly.Nodes.AddRange(nodes);
                    printAssembly.ShowDialog(this, true);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex);
                MessageBox.Show(this, ex.Message, Resources.General_ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Application.ThreadException -= this.Application_ThreadException;
            }
        }

        private void QuitMenuItem_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "CArea4 發生這個錯誤")]
        private void CommunicationMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (this._info == null)
                {
                    return;
                }

                // The communication settings are written to the config directory only through the
                // DoOK callback, together with the dialog result.
                using (var form = this._info.GetConfigForm(Resources.General_ProductName))
                {
                    ExtensionOfDialogResult.DoOK(
                        form.ShowDialog(this),
                        () => this._info.Save(new DirectoryInfo(DirectoryHierarchy.ConfigDirectory)));
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex);
                MessageBox.Show(this, ex.Message, Resources.General_ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void ManualMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (this._info == null)
                {
                    return;
                }
                var name = this._info.ManualFileName;
                // Opens the file named by ManualFileName in the "Manual" folder under the
                // application's startup directory. A start failure is reported by the catch below.
                Process.Start(Path.Combine(Application.StartupPath, "Manual", name));
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex);
                MessageBox.Show(this, ex.Message, Resources.General_ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void VersionMenuItem_Click(object sender, EventArgs e)
        {
            using (var dlg = new VersionDialog())
            {
                dlg.Icon = this._info.DeviceIcon;
                dlg.ShowDialog(this);
            }
        }

        /// <summary>
        /// A node whose Tag is not an INode leaves the current panel in place. Selecting the node
        /// already shown is ignored; INode and IParameterPanel are compared by reference. Otherwise
        /// the old panel is stopped and Panel1 is cleared before AfterSelect adds the new one. An
        /// exception cancels the selection, and the tree stays on the old node.
        /// </summary>
        private void TreeView_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            try
            {
                if (!(e.Node.Tag is INode newNode))
                {
                    return;
                }

                var older = this.GetCurrentPanel();
                if (newNode == older)
                {
                    return;
                }

                if (older != null)
                {
                    older.Stop();
                }
                this.elementContainer.Panel1.Controls.Clear();
            }
            catch (Exception ex)
            {
                e.Cancel = true;
                Trace.WriteLine(ex);
                MessageBox.Show(this, ex.Message, Resources.General_ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Runs after BeforeSelect has cleared Panel1. It docks the node's control, starts it if it
        /// is an IParameterPanel, moves the help page to the anchor "#" + HelpTag and allows
        /// renaming only for nodes with AllowEditName.
        /// </summary>
        private void TreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            try
            {
                if (!(e.Node.Tag is INode newNode))
                {
                    return;
                }
                var older = this.GetCurrentPanel();
                if (newNode == older)
                {
                    return;
                }

                var newControl = newNode as Control;
                if (newControl != null)
                {
                    this.elementContainer.Panel1.Controls.Add(newControl);
                    newControl.Dock = DockStyle.Fill;
                }

                (newNode as IParameterPanel)?.Start();
                this.webBrowser.Navigate(DirectoryHierarchy.GetHelpFilePath(this._info.HelpFileName) + "#" + newNode.HelpTag);
                this.treeView.LabelEdit = newNode.AllowEditName;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex);
                MessageBox.Show(this, ex.Message, Resources.General_ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void TreeView_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            // 更新節點名稱
            try
            {
                // e.Label is null when the user ends editing without a change. A null or empty
                // label, or a node that does not allow renaming, cancels the edit so the tree
                // keeps the old text.
                if (e.Node.Tag is INode node &&
                    node.AllowEditName &&
                    !string.IsNullOrEmpty(e.Label))
                {
                    node.NodeName = e.Label;
                }
                // 不允許編輯名稱
                else
                {
                    e.CancelEdit = true; // 將原本的默認名稱寫回去。
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex);
                MessageBox.Show(this, ex.Message, Resources.General_ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Allows a drop only for exactly one file path with the matching extension. Any other
        /// data, including data with no FileDrop, where GetData returns null, gets
        /// DragDropEffects.None and cannot be dropped.
        /// </summary>
        private void SimpleForm_DragEnter(object sender, DragEventArgs e)
        {
            var result = DragDropEffects.None;
            var paths = (string[])e.Data.GetData(DataFormats.FileDrop, false);
            if (paths != null && paths.Length == 1 && Path.GetExtension(paths[0]) == this._info.Extension)
            {
                result = DragDropEffects.Copy;
            }
            e.Effect = result;
        }

        private void SimpleForm_DragDrop(object sender, DragEventArgs e)
        {
            var paths = (string[])e.Data.GetData(DataFormats.FileDrop, false);
            try
            {
                // The same single-file, extension rule as DragEnter. Confirm runs before loading,
                // as Open does.
                if (paths.Length == 1 && Path.GetExtension(paths[0]) == this._info.Extension)
                {
                    this.Confirm();
                    this.LoadTo(paths[0]);
                }
            }
            catch (TaskCanceledException ex)
            {
                // Unlike the menu handlers, a canceled drop shows the cancel message as a warning.
                MessageBox.Show(this, ex.Message, Resources.General_ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            catch (Exception ex)
            {
                Trace.Write(ex);
                MessageBox.Show(this, ex.Message, Resources.General_ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void Device_RequestCommunication(object sender, RalveTor.EventArgs<Action<ICommunication>> e)
        {
            this._commManager.AddCommunication(e.Value);
        }

        /// <summary>
        /// May be raised on the communication side, so it is re-posted to the UI thread with
        /// BeginInvoke. It stops the selected node's panel when that node's Tag is an
        /// IParameterPanel, then shows the error. During ReadDevice the temporary handler there
        /// also receives the same error.
        /// </summary>
        private void Communicator_ExceptionOccurrenced(object sender, RalveTor.EventArgs<Exception> e)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke((System.Windows.Forms.MethodInvoker)
                    (() => this.Communicator_ExceptionOccurrenced(sender, e)));
                return;
            }
            var ex = e.Value;
            Trace.WriteLine(ex);

            // 關閉節點
            (this.treeView.SelectedNode?.Tag as IParameterPanel)?.Stop();

            MessageBox.Show(this, ex.Message, Resources.General_ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Attached only for the duration of PrintMenuItem_Click. It logs the exception and shows
        /// its message.
        /// </summary>
        private void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            Trace.WriteLine(e.Exception);
            MessageBox.Show(this, e.Exception.Message, Resources.General_ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
