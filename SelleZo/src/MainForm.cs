using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Threading.Tasks;
using System.Threading;

using RalveTor.Communicator;
using RalveTor.Windows.Forms;
using Common;
using Common.Device;
using SelleZo.Properties;

namespace SelleZo
{
    /// <summary>
    /// Main editor window. Wakeup and GetSeriesCode can be reached from outside the UI thread
    /// through IRemoteObject, so both check InvokeRequired.
    /// </summary>
    public class MainForm : Form, Program.IRemoteObject
    {
        /// <summary>
        /// Name of the window-bounds XML file. Initialize and OnFormClosed both combine it with the
        /// config directory, so a change here moves both the read and the write.
        /// </summary>
        public const string FileName = "MainFormConfig.xml";

        /// <summary>
        /// Shared configuration received by the constructor. It holds the two splitter distances
        /// and the connection type, and it is saved when a connector is chosen and when the window
        /// closes. Every method that reads it assumes the constructor was given a non-null
        /// instance.
        /// </summary>
        private SystemConfig _sysConfig = null;

        /// <summary>
        /// Owns designer components such as the image list and the context menu. Dispose releases
        /// it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.MenuStrip mainMenu;
        private System.Windows.Forms.ToolStripMenuItem fileMenuItem;
        private System.Windows.Forms.ToolStripMenuItem newMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openMenuItem;
        private System.Windows.Forms.ToolStripMenuItem closeMenuItem;
        private System.Windows.Forms.ToolStripSeparator splitMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem saveMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveAsMenuItem;
        private System.Windows.Forms.ToolStripMenuItem editMenuItem;
        private System.Windows.Forms.ToolStripMenuItem commMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpMenuItem;
        private System.Windows.Forms.ToolStripSeparator splitMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem exportMenuItem;
        private System.Windows.Forms.ToolStripSeparator splitMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem quitMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cutMenuItem;
        private System.Windows.Forms.ToolStripMenuItem copyMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pasteMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteMenuItem;
        private System.Windows.Forms.ToolStripMenuItem allReadMenuItem;
        private System.Windows.Forms.ToolStripMenuItem allWriteMenuItem;
        private System.Windows.Forms.ToolStripMenuItem versionMenuItem;
        /// <summary>
        /// Panel1 holds the tree and Panel2 holds elementContainer. Its splitter distance is stored
        /// in config as TreeDistance.
        /// </summary>
        private System.Windows.Forms.SplitContainer contentsContainer;
        /// <summary>
        /// Panel1 is the editor pane, which GetCurrentPanel searches and ClearEditor and
        /// SetWorkSpace empty. Panel2 holds the help browser. The splitter distance is stored as
        /// HelpDistance.
        /// </summary>
        private System.Windows.Forms.SplitContainer elementContainer;
        /// <summary>
        /// Help pane. It shows the help file, an anchor inside it for the selected node, or
        /// about:blank once the workspaces are cleared.
        /// </summary>
        private System.Windows.Forms.WebBrowser webBrowser;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pasteToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;
        /// <summary>
        /// Image source for the tree nodes, with keys assigned in InitializeComponent.
        /// </summary>
        private System.Windows.Forms.ImageList imageList;
        private System.Windows.Forms.ToolStripMenuItem printMenuItem;
        private System.Windows.Forms.ToolStripMenuItem manualMenuItem;
        private System.Windows.Forms.ToolStripMenuItem commSetupMenuItem;
        private System.Windows.Forms.ToolStripMenuItem engineerMenuItem;
        private System.Windows.Forms.ToolStripMenuItem dataRecordingMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem communicationMenuItem;
        /// <summary>
        /// Submenu whose designer items are replaced in the constructor by one item per
        /// communication type. Each item's Tag holds a CommunicateType.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem connectorStripMenuItem;
        /// <summary>
        /// Created by the designer but removed again when InitializeConnector clears the connector
        /// submenu.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem serialStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem engineeringStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem4;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        /// <summary>
        /// Root nodes are workspaces, tagged with their WorkSpace. Deeper nodes carry INode tags,
        /// which the select, label-edit and context-menu handlers read.
        /// </summary>
        private System.Windows.Forms.TreeView treeView;

        /// <summary>
        /// Gate for the one-time command-line handling in OnShown. OnLoad sets it to true, and the
        /// first OnShown sets it back to false.
        /// </summary>
        private bool _isFirst = true;

        /// <summary>
        /// Needs a non-null SystemConfig. The bounds, the splitters and the checked connector are
        /// applied later, in OnLoad, once the handle and the layout exist.
        /// </summary>
        public MainForm(SystemConfig sysConfig)
        {
            // Must run first, because the lines that follow and InitializeConnector all touch
            // designer-created controls.
            InitializeComponent();
            _sysConfig = sysConfig;

            // Overrides the designer's caption with the product name from resources.
            Text = Resources.General_ProductName;

            // Read once at construction, so the suffix does not follow later changes to the mode.
            if (Program.FactoryMode)
            {
                this.Text = this.Text + " - [FactoryMode]";
            }

            // The connector menu must be built here, before OnLoad's Initialize calls
            // SetConnectionType; otherwise no connector item gets checked.
            InitializeConnector();
        }

        #region IRemoteObject メンバ

        /// <summary>
        /// Startup and remote entry point. Calls from other threads are re-posted to the UI thread
        /// without blocking the caller. args follow command-line form, with the program path first.
        /// </summary>
        public void Wakeup(params string[] args)
        {
            // Both the BeginInvoke path and the direct path end in the same code, because the
            // posted delegate calls Wakeup again on the UI thread.
            if (InvokeRequired)
            {
                // BeginInvoke returns at once, so a remote caller is not held while dialogs open.
                // The args array is captured by the closure and read later on the UI thread.
                BeginInvoke((MethodInvoker)(() => { Wakeup(args); }));
                return;
            }

            // The window is raised before any probing or loading, so the prompts that follow are
            // shown over a foreground window.
            TopScreen();
            try
            {
                // One element means no file was given, so a connected device is probed. Two
                // elements means args[1] is a workspace file. Any other count only brings the
                // window forward.
                if (args.Count() == 1)
                {
                    ReadDevice();
                }
                else if (args.Count() == 2)
                {
                    // Example: args {"prog.exe", "data.ext"} passes "data.ext" to LoadWorkSpace,
                    // which may prompt and then throw TaskCanceledException if the user declines.
                    // That exception is caught below and ignored.
                    LoadWorkSpace(args[1]);
                }
            }
            catch (TaskCanceledException)
            {
            }
            catch (Exception ex)
            {
                // Errors are traced and then shown in a modal box. When the call was posted
                // through BeginInvoke, the original caller has already returned and never sees
                // them.
                System.Diagnostics.Trace.WriteLine(ex);

                MessageBox.Show(
                    this,
                    ex.Message,
                    Resources.General_ProductName,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error
                );
            }
        }

        /// <summary>
        /// Invoke is synchronous here because the caller needs the return value. The series code is
        /// fixed.
        /// </summary>
        public string GetSeriesCode()
        {
            // A caller on another thread is blocked until the UI thread runs the method and hands
            // back the string.
            if (InvokeRequired)
            {
                return (string)Invoke(new Func<string>(GetSeriesCode));
            }

            return "LH1";
        }

        #endregion

        #region オーバーライド

        protected override void OnLoad(EventArgs e)
        {
            // The base call raises Load handlers before the saved state is applied.
            base.OnLoad(e);

            // Restores the bounds, the splitters and the connector check mark before the window
            // first appears.
            Initialize();

            // Reset on every load so that the following OnShown processes the command line.
            _isFirst = true;
        }
        /// <summary>
        /// Startup work runs only on the first Shown, after the window is visible, so any
        /// confirmation or error dialog from Wakeup appears over it.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            // The base call raises Shown handlers before the startup work begins.
            base.OnShown(e);

            if (_isFirst)
            {
                // Cleared before Wakeup runs, so a later Shown does not process the command line
                // again. Example: {"prog.exe", "/WorkSpace", "a.ext"} is filtered to {"prog.exe",
                // "a.ext"}, and index 0 is kept even if it starts with a slash.
                _isFirst = false;

                // Switches such as /WorkSpace are left out, so the counts below see only the
                // program path and a file.
                Wakeup(Environment.GetCommandLineArgs().Where((r, i) => i == 0 || !r.StartsWith("/")).ToArray());
            }
        }
        /// <summary>
        /// Closing is refused without a prompt while the selected workspace is recording. Otherwise
        /// the user must confirm with Yes.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // Only the workspace owning the selected node is checked. With nothing selected, the
            // recording test is skipped and only the confirmation applies.
            var ws = SelectedWorkSpace();
            if (ws != null && ws.Recording)
            {
                // Setting Cancel keeps the window open without showing any message.
                e.Cancel = true;
                return;
            }

            // Only Yes lets the close continue, because the box offers only Yes and No.
            if (MessageBox.Show(
                this,
                MainForm_Resources.Confirm_Close,
                Resources.General_ProductName,
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
            {
                e.Cancel = true;
                return;
            }

            // Base Closing handlers run only after both checks have passed.
            base.OnClosing(e);
        }

        /// <summary>
        /// Saves window bounds to FileName in the config directory and the two splitter positions
        /// to SystemConfig. Initialize restores both on the next start.
        /// </summary>
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Captures this form's current bounds and writes them as XML, which Initialize reads
            // on the next start.
            var bounds = new RalveTor.Windows.Forms.FormBounds().SetFormBounds(this);
            RalveTor.IO.XmlFileSerialization.ToXmlFile(bounds, Path.Combine(DirectoryHierarchy.ConfigDirectory, FileName));

            // The splitter distances are copied into config just before Save, so the values
            // written are those at closing time.
            _sysConfig.TreeDistance = contentsContainer.SplitterDistance;
            _sysConfig.HelpDistance = elementContainer.SplitterDistance;

            // Saving here also writes any other config values changed during the session.
            _sysConfig.Save();

            base.OnFormClosed(e);
        }

        /// <summary>
        /// Standard designer disposal. The component container is released only when disposing is
        /// true.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region private メソッド

        /// <summary>
        /// A minimized window is restored first. Activate is then retried until this form is
        /// active, for at most 300 ms, so the UI thread cannot spin without limit when activation
        /// keeps failing.
        /// </summary>
        private void TopScreen()
        {
            if (WindowState == FormWindowState.Minimized)
            {
                WindowState = FormWindowState.Normal;
            }

            // The loop ends as soon as ActiveForm reports this form. If Activate never succeeds,
            // it gives up once the stopwatch passes 300 ms.
            var sw = System.Diagnostics.Stopwatch.StartNew();
            while (ActiveForm != this && sw.ElapsedMilliseconds <= 300)
            {
                Activate();
            }
        }

        /// <summary>
        /// A missing bounds file leaves the designer layout. A splitter value of null means nothing
        /// has been saved yet, so the current designer distance is recorded and config always holds
        /// a value afterwards.
        /// </summary>
        private void Initialize()
        {
            // The null first argument is the value passed to FromXmlFile alongside the path. A
            // null result skips ApplyTo, so the designer bounds stay.
            var bounds = RalveTor.IO.XmlFileSerialization.FromXmlFile<RalveTor.Windows.Forms.FormBounds>(null, Path.Combine(DirectoryHierarchy.ConfigDirectory, FileName));
            if (bounds != null)
            {
                bounds.ApplyTo(this);
            }

            if (_sysConfig.TreeDistance == null)
            {
                _sysConfig.TreeDistance = contentsContainer.SplitterDistance;
            }
            else
            {
                // Example: a saved TreeDistance of 250 puts the tree splitter 250 pixels from the
                // left edge of the container.
                contentsContainer.SplitterDistance = _sysConfig.TreeDistance.Value;
            }

            if (_sysConfig.HelpDistance == null)
            {
                _sysConfig.HelpDistance = elementContainer.SplitterDistance;
            }
            else
            {
                elementContainer.SplitterDistance = _sysConfig.HelpDistance.Value;
            }

            // Checks the connector item that matches the saved type. This relies on the submenu
            // the constructor built through InitializeConnector.
            SetConnectionType(_sysConfig.CommunicationType);
        }

        /// <summary>
        /// Probes the first registered device over serial by opening and closing a connection. Any
        /// exception during Open counts as "not reachable", and the editor is left untouched.
        /// </summary>
        private void ReadDevice()
        {
            // Only the first registered device is probed. With no devices registered, startup
            // leaves the editor empty.
            var devInfo = DeviceManager.Devices.FirstOrDefault();
            if (devInfo == null)
            {
                return;
            }

            var result = false;
            // The using block disposes the communicator once the probe is done, so the port is not
            // held when the workspace starts its own communication.
            using (var comm = devInfo.Create(CommunicateType.Serial))
            {
                try
                {
                    comm.Open();
                    // Reached only when Open returned without throwing, so result is true only for
                    // a device that answered.
                    result = true;
                }
                catch (Exception)
                {
                }
                finally
                {
                    // Runs whether or not Open succeeded, before the communicator is disposed.
                    comm.Close();
                }
            }

            if (result)
            {
                // This must be set before SetWorkSpace, because SetWorkSpace copies the configured
                // type into the new workspace's communicator.
                _sysConfig.CommunicationType = CommunicateType.Serial;

                // A new empty workspace is shown and its communicator started before SearchAndRead
                // fills it with the devices it finds.
                var ws = new WorkSpace();
                SetWorkSpace(ws);

                ws.SearchAndRead();

                // Guarded because the search may find no device, or a device with no children.
                // Otherwise the first child is selected so its editor appears.
                if (ws.Devices.Any() && ws.Devices.First().Children.Any())
                {
                    // Setting SelectedNode raises BeforeSelect and AfterSelect, which clear the
                    // pane and dock and start the child's editor.
                    this.treeView.SelectedNode = ws.Devices.First().Children.First().Node;
                }
            }
        }

        /// <summary>
        /// Uses the same first-device rule as ReadDevice and the communication settings menu.
        /// Returns null when no device is registered.
        /// </summary>
        private IDeviceInfo GetDefaultDevice()
        {
            return DeviceManager.Devices.FirstOrDefault();
        }

        /// <summary>
        /// Builds the connector submenu from the union of the communication types that all devices
        /// support. Distinct keeps each type once.
        /// </summary>
        private void InitializeConnector()
        {
            // コネクタ
            var communicationTypes = DeviceManager.Devices
                .SelectMany(r => r.ValidCommunication())
                .Distinct();

            // This removes the designer-created items as well, so only discovered types remain.
            // Every item must carry a CommunicateType Tag, because SetConnectionType and
            // ConnectorMenuItem_Click cast it.
            this.connectorStripMenuItem.DropDownItems.Clear();

            // Each type gets one item, labelled with its display name and sharing the same click
            // handler. With no devices registered, the submenu ends up empty.
            foreach (var communicationType in communicationTypes)
            {
                var item = new ToolStripMenuItem(communicationType.GetDisplayName());
                item.Tag = communicationType;
                item.Click += ConnectorMenuItem_Click;
                this.connectorStripMenuItem.DropDownItems.Add(item);
            }
        }

        /// <summary>
        /// Returns the first IParameterPanel in the editor pane. Returns null when the pane is
        /// empty or holds only other controls.
        /// </summary>
        private IParameterPanel GetCurrentPanel()
        {
            // Controls are checked in collection order, and the first one that implements
            // IParameterPanel wins.
            foreach (Control obj in this.elementContainer.Panel1.Controls)
            {
                var panel = obj as IParameterPanel;
                if (panel != null)
                {
                    return panel;
                }
            }

            return null;
        }

        /// <summary>
        /// Synchronous marshalling to the UI thread. The panel is stopped before removal, ending
        /// its monitoring. Controls.Clear detaches controls without disposing them, so node panels
        /// can be shown again later.
        /// </summary>
        private void ClearEditor(IParameterPanel panel)
        {
            if (InvokeRequired)
            {
                // Invoke blocks the calling thread until the clear has finished on the UI thread,
                // so the caller may assume the pane is empty on return.
                Invoke((MethodInvoker)(() => { ClearEditor(panel); }));
                return;
            }

            if (panel != null)
            {
                // A null panel skips Stop, but the pane is still cleared.
                panel.Stop();
            }
            this.elementContainer.Panel1.Controls.Clear();
        }

        /// <summary>
        /// Walks up from the selected node to its root, whose Tag is the workspace. Returns null
        /// when nothing is selected or the root Tag is not a WorkSpace.
        /// </summary>
        private WorkSpace SelectedWorkSpace()
        {
            var selectedNode = this.treeView.SelectedNode;
            // Mono keeps a cleared tree's last selection, which is no longer in the tree.
            if (selectedNode == null || selectedNode.TreeView == null)
            {
                return null;
            }

            var node = selectedNode;
            // Example: for a selected parameter node under a device under a workspace, the walk
            // visits parameter, device and root, and node holds the root when GetParentNode
            // returns null.
            while (selectedNode != null)

            {
                node = selectedNode;
                selectedNode = GetParentNode(selectedNode);
            }

            return node.Tag as WorkSpace;
        }

        /// <summary>
        /// Returns null for a root node, which ends the walk in SelectedWorkSpace.
        /// </summary>
        private TreeNode GetParentNode(TreeNode node)
        {
            if (node.Parent != null)
            {
                return node.Parent;
            }

            return null;
        }

        /// <summary>
        /// Shows a workspace. Selecting its root node raises the tree's select events, and then the
        /// editor pane is replaced with the workspace panel.
        /// </summary>
        private void SetWorkSpace(WorkSpace ws)
        {
            // The root node's Tag must be the workspace, so that SelectedWorkSpace and
            // ClearWorkSpace can find it from the tree.
            var node = ws.Node;
            this.treeView.Nodes.Add(node);
            this.treeView.SelectedNode = node;

            // Shows the help file without an anchor until a node is selected.
            this.webBrowser.Navigate(DirectoryHierarchy.HelpFilePath);

            // Whatever the select events placed in the editor pane is removed here, so only the
            // workspace panel remains.
            this.elementContainer.Panel1.Controls.Clear();
            // ws.Panel is cast to Control. An object that is not a Control makes this cast throw.
            var panel = (Control)ws.Panel;
            this.elementContainer.Panel1.Controls.Add(panel);
            panel.Visible = true;
            panel.Dock = DockStyle.Fill;

            // This set of items must match the set that ClearWorkSpace disables.
            saveMenuItem.Enabled
                = saveAsMenuItem.Enabled
                = closeMenuItem.Enabled
                = exportMenuItem.Enabled
                = printMenuItem.Enabled
                = allReadMenuItem.Enabled
                = allWriteMenuItem.Enabled
                = dataRecordingMenuItem.Enabled
                = true;

            // The connection type comes from config and is applied before StartComm, so
            // communication starts on the chosen connector.
            ws.Communicator.CommunicationType = _sysConfig.CommunicationType;
            // Updates the connector check mark to the type just given to the workspace.
            SetConnectionType(ws.Communicator.CommunicationType);

            // Started last, after the node, the panel, the menus and the connection type are all
            // in place.
            ws.Communicator.StartComm();
        }

        /// <summary>
        /// ワークスペースをクリアします。
        /// </summary>
        private void ClearWorkSpace()
        {
            // Every root node is visited. Nodes whose Tag is not a WorkSpace are skipped, and each
            // workspace is closed before the tree is emptied.
            foreach (TreeNode node in this.treeView.Nodes)
            {
                var ws = node.Tag as WorkSpace;
                if (ws != null)
                {
                    ws.Close();
                }
            }

            this.treeView.Nodes.Clear();

            // The current editor is stopped and removed after the nodes are gone, so no panel from
            // a closed workspace remains visible.
            ClearEditor(GetCurrentPanel());

            // Empties the help pane while no workspace is shown.
            this.webBrowser.Navigate("about:blank");

            saveMenuItem.Enabled
                = saveAsMenuItem.Enabled
                = closeMenuItem.Enabled
                = exportMenuItem.Enabled
                = printMenuItem.Enabled
                = allReadMenuItem.Enabled
                = allWriteMenuItem.Enabled
                = dataRecordingMenuItem.Enabled
                = false;
        }

        /// <summary>
        /// Always asks for a path. Cancel throws TaskCanceledException so the calling operation,
        /// such as New or Open, is aborted as a whole. The finally block restores the cursor even
        /// when it throws.
        /// </summary>
        private void SaveWorkSpace(WorkSpace ws)
        {
            try
            {
                using (var sfd = new SaveFileDialog())
                {
                    sfd.AddExtension = true;
                    var ext = Resources.WorkSpace_Extension;
                    // The extension resource is inserted into the filter format string, so both
                    // the filter and the default extension follow the same value.
                    sfd.Filter = string.Format(Resources.FileDialog_Filter, ext);
                    sfd.DefaultExt = ext;
                    sfd.RestoreDirectory = true;
                    sfd.Title = Resources.SaveFileDialog_Title;

                    // A result other than OK or Cancel neither saves nor throws, and the method
                    // returns normally.
                    var result = sfd.ShowDialog(this);
                    if (result == DialogResult.OK)
                    {
                        // The wait cursor covers only the save itself. The finally block below
                        // resets it.
                        Cursor = Cursors.WaitCursor;

                        // The chosen name is resolved to a full path before SaveTo writes the
                        // workspace.
                        ws.SaveTo(new FileInfo(sfd.FileName).FullName);
                    }
                    else if (result == DialogResult.Cancel)
                    {
                        throw new TaskCanceledException(Resources.Loading_Canceled);
                    }
                }
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Does nothing when no workspace is open. Yes saves, No discards, and Cancel, or
        /// cancelling the save dialog, aborts the caller.
        /// </summary>
        private void ConfirmWorkSpace()
        {
            var ws = SelectedWorkSpace();
            if (ws != null)
            {
                // The prompt appears only when a workspace is selected. With none, callers go on
                // without asking.
                var ret = MessageBox.Show(
                    this,
                    Resources.Confirm_ClearWorkSpace,
                    Resources.General_ProductName,
                    MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

                if (ret == DialogResult.Yes)
                {
                    // Yes always opens the save dialog, even when the workspace already has a
                    // SavePath, because SaveWorkSpace always asks for a path.
                    SaveWorkSpace(ws);
                }
                else if (ret == DialogResult.Cancel)
                {
                    throw new System.Threading.Tasks.TaskCanceledException(Resources.Loading_Canceled);
                }
            }
        }

        /// <summary>
        /// ファイルからワークスペースを読み込んで展開
        /// </summary>
        private void LoadWorkSpace(string filepath)
        {
            // The same FileInfo supplies the name shown in the prompt and the existence and
            // extension checks below.
            var fi = new FileInfo(filepath);
            // With a workspace open, the user is first asked whether to open the new file and
            // then, through ConfirmWorkSpace, whether to save the current one.
            if (SelectedWorkSpace() != null)
            {
                var message = string.Format(
                    Resources.Loading_ConfirmOpenFile,
                    fi.Name);
                var result = MessageBox.Show(
                    this,
                    message,
                    Resources.General_ProductName,
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question);
                // Declining aborts through the exception, which Wakeup and MainForm_DragDrop catch
                // and ignore.
                if (result == DialogResult.No)
                {
                    throw new System.Threading.Tasks.TaskCanceledException(Resources.Loading_Canceled);
                }

                ConfirmWorkSpace();
            }

            // The == comparison is case-sensitive, so a file whose extension differs only in
            // letter case is ignored without a message.
            if (fi.Exists && fi.Extension == Resources.WorkSpace_Extension)
            {
                // LoadAndInit replaces the current workspace only after the new file has loaded.
                LoadAndInit(fi.FullName);
            }
        }

        /// <summary>
        /// 新規作成
        /// </summary>
        private void New()
        {
            try
            {
                // The wait cursor spans the save prompt and the workspace setup, and the finally
                // block restores it on every path.
                Cursor = Cursors.WaitCursor;

                ConfirmWorkSpace();

                // Reached only when ConfirmWorkSpace did not throw, so cancelling leaves the
                // current workspace intact.
                ClearWorkSpace();

                // A fresh workspace goes through the same SetWorkSpace path as a loaded one, so
                // its communicator starts at once.
                var ws = new WorkSpace();
                SetWorkSpace(ws);
            }
            catch (TaskCanceledException)
            {
            }
            catch (Exception ex)
            {
                // Errors from saving, clearing or setting up are traced and shown. Cancellation
                // was handled silently above.
                System.Diagnostics.Trace.WriteLine(ex);

                MessageBox.Show(
                    this,
                    ex.Message,
                    Resources.General_ProductName,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error
                );
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// ファイルから開く
        /// </summary>
        private void Open()
        {
            try
            {
                Cursor = Cursors.WaitCursor;

                // The save prompt comes before the file dialog, so it appears even if the user
                // then cancels the open dialog.
                ConfirmWorkSpace();

                using (var dlg = new OpenFileDialog())
                {
                    dlg.AddExtension = true;

                    var ext = Resources.WorkSpace_Extension;
                    dlg.DefaultExt = ext;
                    dlg.Filter = string.Format(Resources.FileDialog_Filter, ext);
                    dlg.CheckFileExists = true;
                    dlg.Multiselect = false;
                    dlg.RestoreDirectory = true;
                    dlg.Title = Resources.OpenFileDialog_Title;

                    // The load runs inside the callback passed to DoOK with the dialog's result.
                    dlg.ShowDialog(this).DoOK(() =>
                    {
                        var fi = new FileInfo(dlg.FileName);
                        // The existence check is repeated just before loading, in addition to the
                        // dialog's CheckFileExists.
                        if (fi.Exists)
                        {
                            LoadAndInit(fi.FullName);
                        }
                    });
                }
            }
            catch (TaskCanceledException)
            {
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex);

                MessageBox.Show(
                    this,
                    ex.Message,
                    Resources.General_ProductName,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error
                );
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// The file is loaded before the current workspace is cleared, so a load that throws leaves
        /// the open workspace in place.
        /// </summary>
        private void LoadAndInit(string filepath)
        {
            try
            {
                Cursor = Cursors.WaitCursor;

                // The workspace is built from the file before anything on screen is touched.
                var ws = WorkSpace.LoadFrom(filepath);
                // ClearWorkSpace runs only for a non-null result. SetWorkSpace then adds the
                // loaded workspace.
                if (ws != null)
                {
                    ClearWorkSpace();
                }

                SetWorkSpace(ws);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Radio-style check: only the item whose Tag equals type is checked.
        /// </summary>
        private void SetConnectionType(CommunicateType type)
        {
            // Example: with items for Serial and one other type and type set to Serial, only the
            // Serial item ends up checked. A type with no item leaves every item unchecked.
            foreach (ToolStripMenuItem item in this.connectorStripMenuItem.DropDownItems)
            {
                item.Checked = (CommunicateType)item.Tag == type;
            }
        }

        /// <summary>
        /// エンジニアフォームを起動
        /// </summary>
        private async void OpenEngineerForm()
        {
            // The engineer form works with the first registered device. With none registered, the
            // menu does nothing.
            var devInfo = GetDefaultDevice();
            if (devInfo == null)
            {
                return;
            }

            // Read before the try block, so the finally block can end the pause on this same
            // workspace.
            var ws = SelectedWorkSpace();
            try
            {
                // A serial communicator for the engineer form. Its Timeout also sets how long the
                // pause wait may take.
                var comm = devInfo.Create(CommunicateType.Serial);
                // Pausing is needed only when the workspace also talks over serial, the same
                // connection type the engineer form is created with.
                if (ws != null
                    && ws.Communicator.CommunicationType == CommunicateType.Serial)
                {
                    // Declining returns before any pause or dialog, and the finally block still
                    // runs.
                    if (!ConfirmEngineerConnect(ws))
                    {
                        return;
                    }

                    // A returned exception is rethrown here so that the error dialog below reports
                    // it.
                    var ex = await PauseEngineerConnect(ws, comm.Timeout);
                    if (ex != null)
                    {
                        throw ex;
                    }

                    // モニタ終了
                    if (ws.Monitoring)
                    {
                        // The current editor panel is stopped and the workspace flag cleared, so
                        // the workspace no longer reports monitoring.
                        StopMonitoring();
                        ws.Monitoring = false;
                    }

                    // 記録停止
                    if (ws.Recording)
                    {
                        StopRecording();
                    }
                }

                // The engineer form is disposed when its modal dialog closes or when an exception
                // leaves the block.
                using (var form = devInfo.CreateEngineerForm(comm, Resources.General_ProductName))
                {
                    // If the form's own confirmation is declined, nothing is read and no dialog is
                    // shown.
                    if (!form.Confirm(this))
                    {
                        return;
                    }

                    // The device is read before the dialog opens, so the form shows current
                    // values.
                    form.Read();
                    form.ShowDialog(this);
                }
            }
            catch (Exception ex)
            {
                // Errors from pausing, including the timeout exception rethrown above, and from
                // the engineer form are traced and shown here.
                System.Diagnostics.Trace.WriteLine(ex);
                MessageBox.Show(
                    this,
                    ex.Message,
                    Resources.General_ProductName,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error
                );
            }
            finally
            {
                // The workspace talks again once the engineer form has closed.
                ws?.Communicator.EndPause();
            }
        }

        /// <summary>
        /// Writes the selected workspace as CSV to a path the user picks. Without a workspace it
        /// returns before any dialog, and the finally block still resets the cursor.
        /// </summary>
        private void Export()
        {
            try
            {
                Cursor = Cursors.WaitCursor;

                var ws = SelectedWorkSpace();
                if (ws == null)
                {
                    return;
                }

                using (var sfd = new SaveFileDialog())
                {
                    // No prompt is shown for a new file, but overwriting an existing one asks
                    // first.
                    sfd.CreatePrompt = false;
                    sfd.Filter = Resources.Export_Filter;
                    sfd.DefaultExt = Resources.Export_Extension;
                    // The default name is built from the current time through the resource format
                    // string.
                    sfd.FileName = string.Format(Resources.Export_FileNameFormat, DateTime.Now);
                    sfd.Title = Resources.Export_Title;
                    sfd.OverwritePrompt = true;
                    sfd.RestoreDirectory = true;

                    // Any result other than OK writes nothing.
                    if (sfd.ShowDialog(this) == DialogResult.OK)
                    {
                        ws.SaveCSV(sfd.FileName);
                    }
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex);

                MessageBox.Show(
                    this,
                    ex.Message,
                    Resources.General_ProductName,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error
                );
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        private void Copy()
        {
        }
        private void Cut()
        {
        }
        private void Paste()
        {
        }
        private void Delete()
        {
        }

        /// <summary>
        /// Stops the panel currently in the editor pane. An empty pane makes this do nothing.
        /// </summary>
        private void StopMonitoring()
        {
            var panel = GetCurrentPanel();
            if (panel == null)
            {
                return;
            }

            panel.Stop();
        }

        private void StopRecording()
        {
        }

        /// <summary>
        /// Returns true when there is no workspace or when it is neither monitoring nor recording.
        /// Returns false only when the user answers No.
        /// </summary>
        private bool ConfirmEngineerConnect(WorkSpace ws)
        {
            if (ws == null)
            {
                return true;
            }

            // The user is asked only when monitoring or recording would be interrupted.
            if (!ws.Monitoring && !ws.Recording)
            {
                return true;
            }

            var result = MessageBox.Show(
                this,
                Resources.Engineer_Confirm,
                Resources.General_ProductName,
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Question);

            if (result == DialogResult.No)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Pauses the workspace's periodic communication so the engineer form can use the serial
        /// line. A timeout is returned as an exception rather than thrown.
        /// </summary>
        private async Task<Exception> PauseEngineerConnect(WorkSpace ws, int timeoutTime)
        {
            // Without a workspace there is nothing to pause, and null signals success.
            if (ws == null)
            {
                return null;
            }

            // Polling runs on a pool thread, so the UI thread stays responsive while the periodic
            // connection winds down.
            return await Task.Run(() =>
            {
                // BeginPause runs on the pool thread, just before the wait starts.
                ws.Communicator.BeginPause();

                var sw = System.Diagnostics.Stopwatch.StartNew();
                // The wait limit never drops below ten seconds, in milliseconds. A communicator
                // timeout of 3000 waits up to 10000 ms, and one of 15000 waits 15000 ms.
                var timeout = Math.Max(timeoutTime, 10 * 1000);
                // BeginPause only requests the pause. The loop waits until the periodic connection
                // actually reports it has stopped, and returns null once it has.
                while (ws.Communicator.PeriodicConnected)
                {
                    // Gives up the rest of the time slice between checks of PeriodicConnected, so
                    // the loop spins more gently.
                    Thread.Yield();
                    // The comparison is strict, so the wait ends only once elapsed time exceeds
                    // the limit. With a 10000 ms limit, it gives up after roughly 10001 ms.
                    if (timeout < sw.ElapsedMilliseconds)
                    {
                        // Returned as a value, so the caller decides whether to throw it.
                        return new InvalidOperationException(Resources.Engineer_CannotStoped);
                    }
                }

                return null;
            });
        }

        #endregion

        #region イベント

        private void NewMenuItem_Click(object sender, EventArgs e)
        {
            New();
        }

        private void OpenMenuItem_Click(object sender, EventArgs e)
        {
            Open();
        }

        /// <summary>
        /// Confirms first, then clears. Cancel in the prompt or in the save dialog throws before
        /// ClearWorkSpace, so the workspace stays open.
        /// </summary>
        private void CloseMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                ConfirmWorkSpace();
                ClearWorkSpace();
            }
            catch (TaskCanceledException)
            {
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex);

                MessageBox.Show(
                    this,
                    ex.Message,
                    Resources.General_ProductName,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error
                );
            }
        }

        private void SaveMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                var ws = SelectedWorkSpace();
                if (ws != null)
                {
                    // Example: a workspace never saved has an empty SavePath and gets the dialog,
                    // while one loaded or saved before is written straight back to its path.
                    if (string.IsNullOrEmpty(ws.SavePath))
                    {
                        SaveWorkSpace(ws);
                    }
                    else
                    {
                        Cursor = Cursors.WaitCursor;

                        // The wait cursor is set only for the direct save. The dialog path sets
                        // its own cursor.
                        ws.SaveTo(ws.SavePath);
                    }
                }
            }
            catch (TaskCanceledException)
            {
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex);

                MessageBox.Show(
                    this,
                    ex.Message,
                    Resources.General_ProductName,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error
                );
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Always asks for a new path through SaveWorkSpace. Cancelling that dialog ends quietly.
        /// </summary>
        private void SaveAsMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                var ws = SelectedWorkSpace();
                if (ws != null)
                {
                    SaveWorkSpace(ws);
                }
            }
            catch (TaskCanceledException)
            {
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex);

                MessageBox.Show(
                    this,
                    ex.Message,
                    Resources.General_ProductName,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error
                );
            }
        }

        private void ExportMenuItem_Click(object sender, EventArgs e)
        {
            Export();
        }

        private void PrintMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Exceptions on the UI thread while the print dialog is open are shown as messages.
                System.Windows.Forms.Application.ThreadException += Application_ThreadException;

                // Print nodes are gathered from every device of the selected workspace. An empty
                // result shows a warning and opens no dialog.
                var nodes = SelectedWorkSpace().Devices.SelectMany(r => r.GetPrintNodes()).ToArray();
                if (!nodes.Any())
                {
                    MessageBox.Show(this, Resources.Printing_NotfoundNode, Resources.General_ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                using (var printAssembly = new PrintAssembly())
                {
                    // The collected nodes are handed to the print dialog, which is disposed after
                    // it closes.
                    printAssembly.Nodes.AddRange(nodes);
                    printAssembly.ShowDialog(this, true);
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex);

                MessageBox.Show(
                    this,
                    ex.Message,
                    Resources.General_ProductName,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error
                );
            }
            finally
            {
                // Unsubscribed in the finally block, so the handler is attached only while
                // printing, including when an exception left the try block.
                System.Windows.Forms.Application.ThreadException -= Application_ThreadException;
            }
        }

        /// <summary>
        /// Traces the exception and shows its message. It is attached only during
        /// PrintMenuItem_Click.
        /// </summary>
        private void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            System.Diagnostics.Trace.WriteLine(e.Exception);

            MessageBox.Show(
                    this,
                    e.Exception.Message,
                    Resources.General_ProductName,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error
                );
        }

        private void QuitMenuItem_Click(object sender, EventArgs e)
        {
            // Closing goes through OnClosing, so the recording check and the confirmation still
            // apply.
            Close();
        }

        private void CutMenuItem_Click(object sender, EventArgs e)
        {
            Cut();
        }

        private void CopyMenuItem_Click(object sender, EventArgs e)
        {
            Copy();
        }

        private void PasteMenuItem_Click(object sender, EventArgs e)
        {
            Paste();
        }

        private void DeleteMenuItem_Click(object sender, EventArgs e)
        {
            Delete();
        }

        /// <summary>
        /// Reads every device of the selected workspace. Any exception is traced and shown.
        /// </summary>
        private void AllReadMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                var ws = SelectedWorkSpace();
                ws.AllReadDevice();
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex);

                MessageBox.Show(
                    this,
                    ex.Message,
                    Resources.General_ProductName,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error
                );
            }
        }

        private void AllWriteMenuItem_Click(object sender, EventArgs e)
        {
            // Writing to the device needs an explicit OK. Any other answer returns before anything
            // is sent.
            if (MessageBox.Show(
                this,
                Resources.Message_WriteConfirm,
                Resources.General_ProductName,
                MessageBoxButtons.OKCancel,
                MessageBoxIcon.Information
                ) != DialogResult.OK)
            {
                return;
            }

            try
            {
                var ws = SelectedWorkSpace();
                // Reached only after the user pressed OK. Any exception from writing is traced and
                // shown.
                ws.AllWriteDevice();
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex);

                MessageBox.Show(
                    this,
                    ex.Message,
                    Resources.General_ProductName,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error
                );
            }
        }

        /// <summary>
        /// Opens the configuration form of the first registered device and saves that device's
        /// settings to the config directory after the form closes.
        /// </summary>
        private void CommunicationMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                var devInfo = DeviceManager.Devices.FirstOrDefault();
                if (devInfo == null)
                {
                    return;
                }

                using (var form = devInfo.GetConfigForm(Resources.General_ProductName))
                {
                    form.ShowDialog(this).DoOK(() =>
                    {
                        // The device settings are saved to the config directory inside the
                        // callback passed to DoOK.
                        devInfo.Save(new DirectoryInfo(DirectoryHierarchy.ConfigDirectory));
                    });
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex);

                MessageBox.Show(
                    this,
                    ex.Message,
                    Resources.General_ProductName,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error
                );
            }
        }

        private void EngineerMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // OpenEngineerForm is async void, so this try block catches only what it throws
                // before its first await. Later errors are handled inside that method.
                OpenEngineerForm();
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex);

                MessageBox.Show(
                    this,
                    ex.Message,
                    Resources.General_ProductName,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error
                );
            }
        }

        /// <summary>
        /// The choice is saved to config immediately, not only on exit. A live workspace switches
        /// its connection type and reconnects.
        /// </summary>
        private void ConnectorMenuItem_Click(object sender, EventArgs e)
        {
            // Only menu items are handled. Any other sender is ignored.
            var item = sender as ToolStripMenuItem;
            if (item == null)
            {
                return;
            }

            // The Tag set by InitializeConnector gives the chosen type.
            var type = (CommunicateType)item.Tag;
            _sysConfig.CommunicationType = type;
            _sysConfig.Save();

            // The check marks are updated before the workspace reconnects.
            SetConnectionType(type);

            // ワークスーペース機能

            var ws = SelectedWorkSpace();
            if (ws != null)
            {
                ws.Communicator.CommunicationType = type;
                // Reconnects the live workspace with the new type. Without a workspace, only the
                // config and the menu change.
                ws.Communicator.ReConnection();
            }
        }

        private void DataRecordingMenuItem_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Opens the manual from the Manual folder under the application's startup path.
        /// </summary>
        private void ManualMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Opens the PDF through its shell file association. A missing file or missing
                // viewer is reported as an error.
                System.Diagnostics.Process.Start(Path.Combine(Application.StartupPath, "Manual", "SB1-11-1.pdf"));
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex);
                MessageBox.Show(
                    this,
                    ex.Message,
                    Resources.General_ProductName,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error
                );
            }
        }

        private void VersionMenuItem_Click(object sender, EventArgs e)
        {
            // The version dialog is modal and disposed after it closes.
            using (var dlg = new VersionDialog())
            {
                dlg.ShowDialog(this);
            }
        }

        /// <summary>
        /// Stops and removes the current editor unless the target node's Tag is that same panel.
        /// Nodes whose Tag is not an INode leave the editor as it is.
        /// </summary>
        private void TreeView_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            try
            {
                // Only nodes with an INode tag affect the editor. A workspace root whose Tag is a
                // WorkSpace is handled only if that type implements INode.
                var node = e.Node.Tag as INode;
                if (node == null)
                {
                    return;
                }

                var panel = GetCurrentPanel();
                // Reference comparison, because a node's tag may itself be the panel shown in the
                // editor pane.
                if (node == panel)
                {
                    return;
                }
                // Stops the current panel and empties the pane before AfterSelect adds the new
                // one.
                ClearEditor(panel);
            }
            catch (Exception ex)
            {
                // Cancelling the selection keeps the tree and the editor pane consistent when
                // tearing down the old editor fails.
                e.Cancel = true;
                System.Diagnostics.Trace.WriteLine(ex);

                MessageBox.Show(
                    this,
                    ex.Message,
                    Resources.General_ProductName,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error
                );
            }
        }

        private void TreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            try
            {
                // Uses the same INode check as BeforeSelect, so both handlers skip the same nodes.
                var node = e.Node.Tag as INode;
                if (node == null)
                {
                    return;
                }

                var panel = GetCurrentPanel();
                // Returning when the panel is already shown avoids adding it twice or calling
                // Start again.
                if (node == panel)
                {
                    return;
                }

                // The two tests are independent. An INode that is a Control is docked, one that is
                // an IParameterPanel is started, and a node may be both, either or neither.
                var control = node as Control;
                if (control != null)
                {
                    this.elementContainer.Panel1.Controls.Add(control);
                    control.Dock = DockStyle.Fill;
                }

                var parameterPanel = node as IParameterPanel;
                if (parameterPanel != null)
                {
                    parameterPanel.Start();
                }

                // The help pane jumps to the node's anchor in the help file.
                webBrowser.Navigate(DirectoryHierarchy.HelpFilePath + "#" + node.HelpTag);

                // Renaming and deleting are permitted per node.
                treeView.LabelEdit = node.AllowEditName;
                // The Edit menu's Delete item follows the node's permission. The context menu sets
                // its own item when it opens.
                deleteMenuItem.Enabled = node.AllowDelete;
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex);

                MessageBox.Show(
                    this,
                    ex.Message,
                    Resources.General_ProductName,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error
                );
            }
        }

        private void TreeView_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            try
            {
                var node = e.Node.Tag as INode;
                // e.Label is null when the user left the text unchanged. Null, empty and
                // disallowed names all cancel the edit, so the old label stays.
                if (node != null
                    && node.AllowEditName
                    && !string.IsNullOrEmpty(e.Label))
                {
                    // The new name is written to the node model. With CancelEdit left false, the
                    // tree keeps the typed label.
                    node.NodeName = e.Label;
                }
                else
                {
                    e.CancelEdit = true;
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex);

                MessageBox.Show(
                    this,
                    ex.Message,
                    Resources.General_ProductName,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error
                );
            }
        }

        private void TreeView_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // The Delete key calls the same method as the Delete menu items. Handled stops the
                // tree from processing the key further.
                if (e.KeyCode == Keys.Delete)
                {
                    Delete();
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex);

                MessageBox.Show(
                    this,
                    ex.Message,
                    Resources.General_ProductName,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error
                );
            }
        }

        private void TreeView_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Button != System.Windows.Forms.MouseButtons.Right)
            {
                return;
            }

            // A right-click does not change the tree selection, so the context menu appears only
            // when the clicked node is already selected.
            if (treeView.SelectedNode == e.Node)
            {
                // A node without an INode tag keeps Delete disabled in the context menu.
                var allowDelete = false;
                var node = e.Node.Tag as INode;
                if (node != null)
                {
                    allowDelete = node.AllowDelete;
                }

                this.deleteToolStripMenuItem.Enabled = allowDelete;

                // The menu opens at the click point, in the tree's own coordinates.
                this.contextMenuStrip.Show(this.treeView, e.Location);
            }
        }

        private void MainForm_DragEnter(object sender, DragEventArgs e)
        {
            DragDropEffects effect = DragDropEffects.None;

            // Asks for the file-drop list without conversion. The result is null when the drag
            // holds no files.
            string[] filenames = (string[])e.Data.GetData(DataFormats.FileDrop, false);
            // Only a single dropped file with the workspace extension is accepted. Anything else
            // shows the no-drop cursor.
            if (filenames != null && filenames.Length == 1 && Path.GetExtension(filenames[0]) == Resources.WorkSpace_Extension)
            {
                // Copy is the only effect offered, and only for the single-file case.
                effect = DragDropEffects.Copy;
            }

            e.Effect = effect;
        }

        private void MainForm_DragDrop(object sender, DragEventArgs e)
        {
            // The data was accepted in DragEnter, so a file list is expected here.
            string[] filenames = (string[])e.Data.GetData(DataFormats.FileDrop, false);
            try
            {
                // The same conditions are checked again before loading the dropped file.
                if (filenames.Length == 1 && Path.GetExtension(filenames[0]) == Resources.WorkSpace_Extension)
                {
                    // LoadWorkSpace may prompt about the open workspace. Declining throws
                    // TaskCanceledException, which is ignored below.
                    LoadWorkSpace(filenames[0]);
                }
            }
            catch (TaskCanceledException)
            {
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex);

                MessageBox.Show(
                    this,
                    ex.Message,
                    Resources.General_ProductName,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error
                );
            }
        }

        #endregion

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// Builds the menus, the tree, the split panes, the help browser and the context menu, and
        /// applies localized resources to each. It wires the tree events, every menu Click and the
        /// form's drag events, with AllowDrop enabled. The context menu's cut, copy, paste and
        /// delete items share their handlers with the Edit menu. The two designer items in the
        /// connector submenu are replaced later by InitializeConnector.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.contentsContainer = new System.Windows.Forms.SplitContainer();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.treeView = new System.Windows.Forms.TreeView();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.elementContainer = new System.Windows.Forms.SplitContainer();
            this.webBrowser = new System.Windows.Forms.WebBrowser();
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mainMenu = new System.Windows.Forms.MenuStrip();
            this.fileMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.newMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.closeMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.splitMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.saveMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.splitMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.exportMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.splitMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.quitMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cutMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.deleteMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.commMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.allReadMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.allWriteMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.dataRecordingMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.commSetupMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.communicationMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.engineerMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
            this.connectorStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.serialStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.engineeringStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.manualMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.versionMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.contentsContainer)).BeginInit();
            this.contentsContainer.Panel1.SuspendLayout();
            this.contentsContainer.Panel2.SuspendLayout();
            this.contentsContainer.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.elementContainer)).BeginInit();
            this.elementContainer.Panel2.SuspendLayout();
            this.elementContainer.SuspendLayout();
            this.contextMenuStrip.SuspendLayout();
            this.mainMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // contentsContainer
            // 
            this.contentsContainer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.contentsContainer, "contentsContainer");
            this.contentsContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.contentsContainer.Name = "contentsContainer";
            this.contentsContainer.Panel1.Controls.Add(this.tableLayoutPanel1);
            this.contentsContainer.Panel2.Controls.Add(this.elementContainer);
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.treeView, 0, 1);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // treeView
            // 
            this.treeView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.treeView, "treeView");
            this.treeView.FullRowSelect = true;
            this.treeView.HideSelection = false;
            this.treeView.ImageList = this.imageList;
            this.treeView.LabelEdit = true;
            this.treeView.Name = "treeView";
            this.treeView.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.TreeView_AfterLabelEdit);
            this.treeView.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.TreeView_BeforeSelect);
            this.treeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.TreeView_AfterSelect);
            this.treeView.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.TreeView_NodeMouseClick);
            this.treeView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TreeView_KeyDown);
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "spacer.png");
            this.imageList.Images.SetKeyName(1, "Workspace");
            this.imageList.Images.SetKeyName(2, "Controller");
            this.imageList.Images.SetKeyName(3, "Parameter");
            this.imageList.Images.SetKeyName(4, "Communication");
            this.imageList.Images.SetKeyName(5, "DigitalIO");
            // 
            // elementContainer
            // 
            this.elementContainer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.elementContainer, "elementContainer");
            this.elementContainer.Name = "elementContainer";
            this.elementContainer.Panel2.Controls.Add(this.webBrowser);
            // 
            // webBrowser
            // 
            this.webBrowser.AllowWebBrowserDrop = false;
            resources.ApplyResources(this.webBrowser, "webBrowser");
            this.webBrowser.Name = "webBrowser";
            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cutToolStripMenuItem,
            this.copyToolStripMenuItem,
            this.pasteToolStripMenuItem,
            this.toolStripSeparator1,
            this.deleteToolStripMenuItem});
            this.contextMenuStrip.Name = "contextMenuStrip";
            resources.ApplyResources(this.contextMenuStrip, "contextMenuStrip");
            // 
            // cutToolStripMenuItem
            // 
            this.cutToolStripMenuItem.Image = global::SelleZo.Properties.Resources.CutHS;
            this.cutToolStripMenuItem.Name = "cutToolStripMenuItem";
            resources.ApplyResources(this.cutToolStripMenuItem, "cutToolStripMenuItem");
            this.cutToolStripMenuItem.Click += new System.EventHandler(this.CutMenuItem_Click);
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Image = global::SelleZo.Properties.Resources.CopyHS;
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            resources.ApplyResources(this.copyToolStripMenuItem, "copyToolStripMenuItem");
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.CopyMenuItem_Click);
            // 
            // pasteToolStripMenuItem
            // 
            this.pasteToolStripMenuItem.Image = global::SelleZo.Properties.Resources.PasteHS;
            this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
            resources.ApplyResources(this.pasteToolStripMenuItem, "pasteToolStripMenuItem");
            this.pasteToolStripMenuItem.Click += new System.EventHandler(this.PasteMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Image = global::SelleZo.Properties.Resources.DeleteHS;
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            resources.ApplyResources(this.deleteToolStripMenuItem, "deleteToolStripMenuItem");
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.DeleteMenuItem_Click);
            // 
            // mainMenu
            // 
            this.mainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileMenuItem,
            this.editMenuItem,
            this.commMenuItem,
            this.commSetupMenuItem,
            this.helpMenuItem});
            resources.ApplyResources(this.mainMenu, "mainMenu");
            this.mainMenu.Name = "mainMenu";
            // 
            // fileMenuItem
            // 
            this.fileMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newMenuItem,
            this.openMenuItem,
            this.closeMenuItem,
            this.splitMenuItem1,
            this.saveMenuItem,
            this.saveAsMenuItem,
            this.splitMenuItem2,
            this.exportMenuItem,
            this.printMenuItem,
            this.splitMenuItem3,
            this.quitMenuItem});
            this.fileMenuItem.Name = "fileMenuItem";
            resources.ApplyResources(this.fileMenuItem, "fileMenuItem");
            // 
            // newMenuItem
            // 
            this.newMenuItem.Image = global::SelleZo.Properties.Resources.NewDocumentHS;
            this.newMenuItem.Name = "newMenuItem";
            resources.ApplyResources(this.newMenuItem, "newMenuItem");
            this.newMenuItem.Click += new System.EventHandler(this.NewMenuItem_Click);
            // 
            // openMenuItem
            // 
            this.openMenuItem.Image = global::SelleZo.Properties.Resources.openHS;
            this.openMenuItem.Name = "openMenuItem";
            resources.ApplyResources(this.openMenuItem, "openMenuItem");
            this.openMenuItem.Click += new System.EventHandler(this.OpenMenuItem_Click);
            // 
            // closeMenuItem
            // 
            resources.ApplyResources(this.closeMenuItem, "closeMenuItem");
            this.closeMenuItem.Image = global::SelleZo.Properties.Resources.closeHS;
            this.closeMenuItem.Name = "closeMenuItem";
            this.closeMenuItem.Click += new System.EventHandler(this.CloseMenuItem_Click);
            // 
            // splitMenuItem1
            // 
            this.splitMenuItem1.Name = "splitMenuItem1";
            resources.ApplyResources(this.splitMenuItem1, "splitMenuItem1");
            // 
            // saveMenuItem
            // 
            resources.ApplyResources(this.saveMenuItem, "saveMenuItem");
            this.saveMenuItem.Image = global::SelleZo.Properties.Resources.saveHS;
            this.saveMenuItem.Name = "saveMenuItem";
            this.saveMenuItem.Click += new System.EventHandler(this.SaveMenuItem_Click);
            // 
            // saveAsMenuItem
            // 
            resources.ApplyResources(this.saveAsMenuItem, "saveAsMenuItem");
            this.saveAsMenuItem.Image = global::SelleZo.Properties.Resources.newSaveHS;
            this.saveAsMenuItem.Name = "saveAsMenuItem";
            this.saveAsMenuItem.Click += new System.EventHandler(this.SaveAsMenuItem_Click);
            // 
            // splitMenuItem2
            // 
            this.splitMenuItem2.Name = "splitMenuItem2";
            resources.ApplyResources(this.splitMenuItem2, "splitMenuItem2");
            // 
            // exportMenuItem
            // 
            resources.ApplyResources(this.exportMenuItem, "exportMenuItem");
            this.exportMenuItem.Image = global::SelleZo.Properties.Resources.exportHS;
            this.exportMenuItem.Name = "exportMenuItem";
            this.exportMenuItem.Click += new System.EventHandler(this.ExportMenuItem_Click);
            // 
            // printMenuItem
            // 
            this.printMenuItem.Image = global::SelleZo.Properties.Resources.PrintHS;
            this.printMenuItem.Name = "printMenuItem";
            resources.ApplyResources(this.printMenuItem, "printMenuItem");
            this.printMenuItem.Click += new System.EventHandler(this.PrintMenuItem_Click);
            // 
            // splitMenuItem3
            // 
            this.splitMenuItem3.Name = "splitMenuItem3";
            resources.ApplyResources(this.splitMenuItem3, "splitMenuItem3");
            // 
            // quitMenuItem
            // 
            this.quitMenuItem.Image = global::SelleZo.Properties.Resources.quit;
            this.quitMenuItem.Name = "quitMenuItem";
            resources.ApplyResources(this.quitMenuItem, "quitMenuItem");
            this.quitMenuItem.Click += new System.EventHandler(this.QuitMenuItem_Click);
            // 
            // editMenuItem
            // 
            this.editMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cutMenuItem,
            this.copyMenuItem,
            this.pasteMenuItem,
            this.toolStripMenuItem3,
            this.deleteMenuItem});
            this.editMenuItem.Name = "editMenuItem";
            resources.ApplyResources(this.editMenuItem, "editMenuItem");
            // 
            // cutMenuItem
            // 
            resources.ApplyResources(this.cutMenuItem, "cutMenuItem");
            this.cutMenuItem.Image = global::SelleZo.Properties.Resources.CutHS;
            this.cutMenuItem.Name = "cutMenuItem";
            this.cutMenuItem.Click += new System.EventHandler(this.CutMenuItem_Click);
            // 
            // copyMenuItem
            // 
            resources.ApplyResources(this.copyMenuItem, "copyMenuItem");
            this.copyMenuItem.Image = global::SelleZo.Properties.Resources.CopyHS;
            this.copyMenuItem.Name = "copyMenuItem";
            this.copyMenuItem.Click += new System.EventHandler(this.CopyMenuItem_Click);
            // 
            // pasteMenuItem
            // 
            resources.ApplyResources(this.pasteMenuItem, "pasteMenuItem");
            this.pasteMenuItem.Image = global::SelleZo.Properties.Resources.PasteHS;
            this.pasteMenuItem.Name = "pasteMenuItem";
            this.pasteMenuItem.Click += new System.EventHandler(this.PasteMenuItem_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            resources.ApplyResources(this.toolStripMenuItem3, "toolStripMenuItem3");
            // 
            // deleteMenuItem
            // 
            resources.ApplyResources(this.deleteMenuItem, "deleteMenuItem");
            this.deleteMenuItem.Image = global::SelleZo.Properties.Resources.DeleteHS;
            this.deleteMenuItem.Name = "deleteMenuItem";
            this.deleteMenuItem.Click += new System.EventHandler(this.DeleteMenuItem_Click);
            // 
            // commMenuItem
            // 
            this.commMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.allReadMenuItem,
            this.allWriteMenuItem,
            this.toolStripMenuItem2,
            this.dataRecordingMenuItem});
            this.commMenuItem.Name = "commMenuItem";
            resources.ApplyResources(this.commMenuItem, "commMenuItem");
            // 
            // allReadMenuItem
            // 
            resources.ApplyResources(this.allReadMenuItem, "allReadMenuItem");
            this.allReadMenuItem.Image = global::SelleZo.Properties.Resources.Load_16px;
            this.allReadMenuItem.Name = "allReadMenuItem";
            this.allReadMenuItem.Click += new System.EventHandler(this.AllReadMenuItem_Click);
            // 
            // allWriteMenuItem
            // 
            resources.ApplyResources(this.allWriteMenuItem, "allWriteMenuItem");
            this.allWriteMenuItem.Image = global::SelleZo.Properties.Resources.Save_16px;
            this.allWriteMenuItem.Name = "allWriteMenuItem";
            this.allWriteMenuItem.Click += new System.EventHandler(this.AllWriteMenuItem_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            resources.ApplyResources(this.toolStripMenuItem2, "toolStripMenuItem2");
            // 
            // dataRecordingMenuItem
            // 
            resources.ApplyResources(this.dataRecordingMenuItem, "dataRecordingMenuItem");
            this.dataRecordingMenuItem.Image = global::SelleZo.Properties.Resources.recordingHS;
            this.dataRecordingMenuItem.Name = "dataRecordingMenuItem";
            this.dataRecordingMenuItem.Click += new System.EventHandler(this.DataRecordingMenuItem_Click);
            // 
            // commSetupMenuItem
            // 
            this.commSetupMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.communicationMenuItem,
            this.engineerMenuItem,
            this.toolStripMenuItem4,
            this.connectorStripMenuItem});
            this.commSetupMenuItem.Name = "commSetupMenuItem";
            resources.ApplyResources(this.commSetupMenuItem, "commSetupMenuItem");
            // 
            // communicationMenuItem
            // 
            this.communicationMenuItem.Image = global::SelleZo.Properties.Resources.pc;
            this.communicationMenuItem.Name = "communicationMenuItem";
            resources.ApplyResources(this.communicationMenuItem, "communicationMenuItem");
            this.communicationMenuItem.Click += new System.EventHandler(this.CommunicationMenuItem_Click);
            // 
            // engineerMenuItem
            // 
            this.engineerMenuItem.Image = global::SelleZo.Properties.Resources.eng;
            this.engineerMenuItem.Name = "engineerMenuItem";
            resources.ApplyResources(this.engineerMenuItem, "engineerMenuItem");
            this.engineerMenuItem.Click += new System.EventHandler(this.EngineerMenuItem_Click);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            resources.ApplyResources(this.toolStripMenuItem4, "toolStripMenuItem4");
            // 
            // connectorStripMenuItem
            // 
            this.connectorStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.serialStripMenuItem,
            this.engineeringStripMenuItem});
            this.connectorStripMenuItem.Name = "connectorStripMenuItem";
            resources.ApplyResources(this.connectorStripMenuItem, "connectorStripMenuItem");
            // 
            // serialStripMenuItem
            // 
            this.serialStripMenuItem.CheckOnClick = true;
            this.serialStripMenuItem.Name = "serialStripMenuItem";
            resources.ApplyResources(this.serialStripMenuItem, "serialStripMenuItem");
            // 
            // engineeringStripMenuItem
            // 
            this.engineeringStripMenuItem.CheckOnClick = true;
            this.engineeringStripMenuItem.Name = "engineeringStripMenuItem";
            resources.ApplyResources(this.engineeringStripMenuItem, "engineeringStripMenuItem");
            // 
            // helpMenuItem
            // 
            this.helpMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.manualMenuItem,
            this.versionMenuItem});
            this.helpMenuItem.Name = "helpMenuItem";
            resources.ApplyResources(this.helpMenuItem, "helpMenuItem");
            // 
            // manualMenuItem
            // 
            this.manualMenuItem.Name = "manualMenuItem";
            resources.ApplyResources(this.manualMenuItem, "manualMenuItem");
            this.manualMenuItem.Click += new System.EventHandler(this.ManualMenuItem_Click);
            // 
            // versionMenuItem
            // 
            this.versionMenuItem.Image = global::SelleZo.Properties.Resources.versionHS;
            this.versionMenuItem.Name = "versionMenuItem";
            resources.ApplyResources(this.versionMenuItem, "versionMenuItem");
            this.versionMenuItem.Click += new System.EventHandler(this.VersionMenuItem_Click);
            // 
            // MainForm
            // 
            this.AllowDrop = true;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.contentsContainer);
            this.Controls.Add(this.mainMenu);
            this.DoubleBuffered = true;
            this.MainMenuStrip = this.mainMenu;
            this.Name = "MainForm";
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.MainForm_DragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.MainForm_DragEnter);
            this.contentsContainer.Panel1.ResumeLayout(false);
            this.contentsContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.contentsContainer)).EndInit();
            this.contentsContainer.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.elementContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.elementContainer)).EndInit();
            this.elementContainer.ResumeLayout(false);
            this.contextMenuStrip.ResumeLayout(false);
            this.mainMenu.ResumeLayout(false);
            this.mainMenu.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
