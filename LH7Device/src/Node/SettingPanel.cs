/*
 * A Windows Forms panel that shows and edits a device's settings in two grids: a short list of
 * general settings, and a 31-row channel table with a Use value and a device number for each
 * channel. Initialize(IDevice) stores the device and binds every grid cell to a record in the
 * device's parameter collection, gathering those records in Parameters. The read, write and
 * initialize buttons queue Read, Write or InitializeWrite on the device. Each of these exchanges
 * data through a ParameterManager, re-reads three code blocks and hands the result to the device
 * between BeginUpdate and EndUpdate. Both grids take keyboard copy, cut, paste and delete, and
 * Print draws both grids on one landscape page.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using C1.Win.C1FlexGrid;
using Common;
using Common.Device;
using Common.Parameter;
using RalveTor;
using RalveTor.Collections.Generic;
using RalveTor.Communicator;
using LH7Device.Properties;

namespace LH7Device.Node
{
    /// <summary>
    /// The methods share two pieces of state. Device is set once in Initialize(IDevice) and used by
    /// every device exchange. Parameters is rebuilt on each Initialize(collection).
    /// </summary>
    public class SettingPanel : UserControl, INodeParameter, INode, IParameterPanel
    {
        private System.ComponentModel.IContainer components;
        private RalveTor.Windows.Forms.CSToolStrip toolStrip;
        private System.Windows.Forms.ToolStripButton readButton;
        private System.Windows.Forms.ToolStripButton writeButton;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
        private System.Windows.Forms.Label titleLabel;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton initializeButton;
        private System.Windows.Forms.SplitContainer splitContainer;
        private C1.Win.C1FlexGrid.C1FlexGrid parameterflexGrid1;
        private C1.Win.C1FlexGrid.C1FlexGrid parameterflexGrid2;

        /// <summary>
        /// Initialize(IDevice) sets this node's Tag to the panel, so the node leads back to it. Its
        /// Text is also NodeName, which titles every message box and the printed header.
        /// </summary>
        public TreeNode Node { get; private set; } = new TreeNode(LH7Device.Properties.SettingPanel.Node_Title);

        /// <summary>
        /// A flat list of every record bound to a cell in either grid. Write sends only the records
        /// whose IsEdited is true.
        /// </summary>
        [XmlIgnore]
        public List<ParameterRecord> Parameters { get; private set; } = new List<ParameterRecord>();

        public SettingPanel()
        {
            // The title label is styled after InitializeComponent because the designer code is
            // what creates the label.
            this.InitializeComponent();
            this.titleLabel.BackgroundImage = Resources.sectionBG;
            this.titleLabel.BackgroundImageLayout = ImageLayout.Stretch;
        }

        public void Initialize(ParameterCollection collection)
        {
            // Both grids add their records again, so the previous ones are dropped first.
            this.Parameters.Clear();
            // Grid1 is filled before Grid2. Parameters therefore holds the general settings first,
            // then each channel's Use and device number records.
            this.InitializeGrid1(collection);
            this.InitializeGrid2(collection);
        }

        /// <summary>
        /// Start, Stop and Close are left empty for this panel.
        /// </summary>
        public void Start()
        {
        }

        public void Stop()
        {
        }

        public void Close()
        {
        }

        /// <summary>
        /// Suspends redraw of both grids and shows the wait cursor before device results are
        /// applied. It returns at once if the control has not been created yet. Called off the UI
        /// thread, it re-runs itself there through Invoke, which blocks the caller until it
        /// finishes.
        /// </summary>
        public void BeginUpdate()
        {
            if (!this.Created)
                return;
            if (InvokeRequired) {
                Invoke(new MethodInvoker(BeginUpdate));
                return;
            }
            this.Cursor = Cursors.WaitCursor;
            parameterflexGrid1.BeginUpdate();
            parameterflexGrid2.BeginUpdate();
        }

        /// <summary>
        /// Counterpart of BeginUpdate, with the same guard and thread marshalling. Read, Write and
        /// InitializeWrite call it from finally, so the cursor returns to default and the grids
        /// redraw even when the exchange throws.
        /// </summary>
        public void EndUpdate()
        {
            if (!this.Created)
                return;
            if (InvokeRequired) {
                Invoke(new MethodInvoker(EndUpdate));
                return;
            }
            parameterflexGrid1.EndUpdate();
            parameterflexGrid2.EndUpdate();
            this.Cursor = Cursors.Default;
        }

        private void InitializeGrid1(ParameterCollection collection)
        {
            C1.Win.C1FlexGrid.C1FlexGrid flexGrid = this.parameterflexGrid1;
            // Setting Rows.Count to Rows.Fixed drops every data row, so calling Initialize again
            // does not duplicate rows.
            flexGrid.Rows.Count = flexGrid.Rows.Fixed;
            // Codes 40001 to 40004 lie inside the ten-code block read from 40001. Codes 41101 and
            // 41102 lie inside the three-code block read from 41101. Every row here is therefore
            // covered by the blocks that Read, Write and InitializeWrite fetch.
            var param = new[] {
                new {
                    Name = LH7Device.Properties.SettingPanel.Header_Protocol, Code = 40001, isCombo = true, Readonly = true
                }, new {
                    Name = LH7Device.Properties.SettingPanel.Header_Baudrate, Code = 40003, isCombo = true, Readonly = false
                }, new {
                    Name = LH7Device.Properties.SettingPanel.Header_Character, Code = 40004, isCombo = true, Readonly = false
                }, new {
                    Name = LH7Device.Properties.SettingPanel.Header_SetDeviceID, Code = 41101, isCombo = true, Readonly = false
                }, new {
                    Name = LH7Device.Properties.SettingPanel.Header_DeviceID, Code = 41102, isCombo = false, Readonly = false
                }
            };
            foreach (var item in param) {
                var row = flexGrid.Rows.Add();
                row.Caption = item.Name;
                // Read-only rows get AllowEditing false and no editor, and Paste checks the same
                // flag to skip them. For editable rows, isCombo picks a combo-box editor;
                // otherwise a numeric text editor is used.
                row.AllowEditing = !item.Readonly;
                if (!item.Readonly) {
                    if (item.isCombo)
                        row.Editor = new ParameterComboBoxCellEditor();
                    else
                        row.Editor = new ParameterNumericTextCellEditor();
                }

                // The cell binds to the record matching its ReferenceCode in the collection. Its
                // records go into Parameters so that edits can later be written.
                ParameterNumericTextCell cell = new ParameterNumericTextCell(flexGrid, row.Index, 1) { ReferenceCode = item.Code };
                cell.SetParameterRecord(collection);
                cell.Enable = !item.Readonly;
                row[1] = cell;
                Parameters.AddRange(cell.Parameters);
                cell.UpdateStyle();
            }
        }

        private void InitializeGrid2(ParameterCollection collection)
        {
            C1.Win.C1FlexGrid.C1FlexGrid flexGrid = this.parameterflexGrid2;
            // Editors are assigned once per column rather than per row: column 1 (Use) gets a
            // combo box and column 2 (device number) gets numeric text.
            flexGrid.Cols[1].Caption = LH7Device.Properties.SettingPanel.Header_Use;
            flexGrid.Cols[1].Editor = new ParameterComboBoxCellEditor();
            flexGrid.Cols[2].Caption = LH7Device.Properties.SettingPanel.Header_DeviceNo;
            flexGrid.Cols[2].Editor = new ParameterNumericTextCellEditor();

            flexGrid.Rows.Count = flexGrid.Rows.Fixed;
            int ch = 1;
            // Channel ch uses codes i and i+1, where i = 40101 + 5·(ch−1). So CH1 uses
            // 40101/40102, CH2 uses 40106/40107 and CH31 uses 40251/40252. 31 channels × 5 codes =
            // 155, which is the length of the block read from 40101.
            for (int i = 40101; ch <= 31; ch++, i += 5) {
                var row = flexGrid.Rows.Add();
                row.Caption = string.Format(LH7Device.Properties.SettingPanel.Header_CH, ch);

                ParameterNumericTextCell cell = new ParameterNumericTextCell(flexGrid, row.Index, 1) { ReferenceCode = i };
                cell.SetParameterRecord(collection);
                // The first channel's Use cell is disabled, which matches
                // ParameterflexGrid2_BeforeEdit cancelling edits of that cell.
                cell.Enable = ch != 1;
                row[1] = cell;
                Parameters.AddRange(cell.Parameters);
                cell.UpdateStyle();

                var deviceNoCell = new ParameterNumericTextCell(flexGrid, row.Index, 2) { ReferenceCode = i + 1 };
                deviceNoCell.SetParameterRecord(collection);
                row[2] = deviceNoCell;
                Parameters.AddRange(deviceNoCell.Parameters);
            }
        }

        /// <summary>
        /// Runs as an action queued by ReadButton_Click. If the connected device's model does not
        /// match, it throws the mismatch message before reading anything. Otherwise it reads 10
        /// codes from 40001, 155 from 40101 and 3 from 41101, then passes them to
        /// Device.ReadDevice.
        /// </summary>
        private void Read(ICommunication comm)
        {
            try {
                var manager = new ParameterManager();

                if (!manager.ValidateModel(comm, Device.Address, this.Device.Model))
                    throw new InvalidOperationException(Resources.Exception_MismatchDevice);

                // パラメータを読み込み
                manager.ReadDevice(comm, 40001, DeviceFunction.AnalogConfigRead, Device.Address, 10, Device.Collection);
                manager.ReadDevice(comm, 40101, DeviceFunction.AnalogConfigRead, Device.Address, 155, Device.Collection);
                manager.ReadDevice(comm, 41101, DeviceFunction.AnalogConfigRead, Device.Address, 3, Device.Collection);
                // BeginUpdate comes after the reads, so the wait cursor and suspended redraw last
                // only while the results are being applied.
                this.BeginUpdate();
                // 読み込んだパラメータをパネルに表示する
                this.Device.ReadDevice(manager.Parameters);
            } finally {
                this.EndUpdate();
            }
        }

        /// <summary>
        /// Checks the model, then sends only the records marked IsEdited. It then clears
        /// manager.Parameters and re-reads the same three blocks, so the grids show what the device
        /// holds after the write rather than what was typed.
        /// </summary>
        private void Write(ICommunication comm)
        {
            var manager = new ParameterManager();
            try {
                if (!manager.ValidateModel(comm, Device.Address, this.Device.Model))
                    throw new InvalidOperationException(Resources.Exception_MismatchDevice);

                // The query is deferred, so the edited records are picked when WriteDevice
                // enumerates it.
                var param = Parameters.Where(r => r.IsEdited).Select(r => r.CreateParameterEntry());
                manager.WriteDevice(comm, Device.Address, param);

                manager.Parameters.Clear();
                manager.ReadDevice(comm, 40001, DeviceFunction.AnalogConfigRead, Device.Address, 10, Device.Collection);
                manager.ReadDevice(comm, 40101, DeviceFunction.AnalogConfigRead, Device.Address, 155, Device.Collection);
                manager.ReadDevice(comm, 41101, DeviceFunction.AnalogConfigRead, Device.Address, 3, Device.Collection);
                this.BeginUpdate();
                // 読み込んだパラメータをパネルに表示する
                this.Device.ReadDevice(manager.Parameters);
            } finally {
                this.EndUpdate();
            }
        }


        /// <summary>
        /// Walks the channel rows top to bottom, comparing each Use value with the one before and
        /// counting changes; a second change throws the intermittent-use message. For example, Use
        /// values 1,1,0,0 give one change and pass, while 1,0,1 give two changes and throw. Fixed
        /// rows (DataIndex &lt; 0) are skipped. The method returns without error if column 1 holds
        /// no parameter cell.
        /// </summary>
        private void ValidateParameter()
        {
            C1.Win.C1FlexGrid.C1FlexGrid flexGrid = this.parameterflexGrid2;

            int? previousUse = null;
            int error = 0;
            foreach (Row row in flexGrid.Rows) {
                if (row.DataIndex < 0)
                    continue;

                var cell = row[1] as ParameterNumericTextCell;
                if (cell == null)
                    return;

                if (previousUse.HasValue && previousUse.Value != cell.Parameter.DigitValue) {
                    error++;
                    if (error > 1)
                        throw new InvalidOperationException(LH7Device.Properties.SettingPanel.Exception_Intermittent);
                }
                previousUse = cell.Parameter.DigitValue;
            }
        }

        /// <summary>
        /// Runs without a model check. It writes entry 48052 with two data bytes, sends entry 48061
        /// through WriteOnlyDevice, waits one second, and writes 48052 again. It then clears and
        /// re-reads the three blocks as Read does.
        /// </summary>
        private void InitializeWrite(ICommunication comm)
        {
            var manager = new ParameterManager();
            try {
                //念のため
                ParameterEntry pe = new ParameterEntry(48052, (byte)3, (byte)6)
                {
                    Data = new byte[] { 0xAA, 0x55 }
                };
                manager.WriteDevice(comm, Device.Address, pe);
                {
                    ParameterEntry initialize = new ParameterEntry(48061, (byte)3, (byte)6)
                    {
                        Data = new byte[] { 0x01, 0x00 }
                    };
                    manager.WriteOnlyDevice(comm, Device.Address, initialize);
                }

                System.Threading.Thread.Sleep(1000);

                // The same entry object is written again, now carrying a new two-byte array of
                // zeros.
                pe.Data = new byte[2];
                manager.WriteDevice(comm, Device.Address, pe);

                manager.Parameters.Clear();
                manager.ReadDevice(comm, 40001, DeviceFunction.AnalogConfigRead, Device.Address, 10, Device.Collection);
                manager.ReadDevice(comm, 40101, DeviceFunction.AnalogConfigRead, Device.Address, 155, Device.Collection);
                manager.ReadDevice(comm, 41101, DeviceFunction.AnalogConfigRead, Device.Address, 3, Device.Collection);
                this.BeginUpdate();
                // 読み込んだパラメータをパネルに表示する
                this.Device.ReadDevice(manager.Parameters);
            } finally {
                this.EndUpdate();
            }
        }

        /// <summary>
        /// Copies the selection to the clipboard as tab-separated text, one line per visible row,
        /// each line ending with a newline. For example, a 2×2 selection holding a, b / c, d gives
        /// "a\tb", newline, "c\td", newline. Parameter cells contribute their ToString, other cells
        /// their display text, and hidden rows and columns are left out.
        /// </summary>
        private void Copy(C1.Win.C1FlexGrid.C1FlexGrid grid)
        {
            grid.BeginUpdate();
            try {
                string text = string.Empty;

                CellRange range = grid.Selection;
                // Normalize orders the corners, so a selection dragged upward or leftward still
                // runs from top-left to bottom-right.
                range.Normalize();

                for (int row = range.TopRow; row <= range.BottomRow; row++) {
                    if (!grid.Rows[row].IsVisible)
                        continue;

                    List<string> values = new List<string>();
                    for (int col = range.LeftCol; col <= range.RightCol; col++) {
                        if (!grid.Cols[col].IsVisible)
                            continue;
                        var cell = grid[row, col] as IParameterControl;
                        string display = cell != null ? cell.ToString() : grid.GetDataDisplay(row, col);
                        values.Add(display);
                    }
                    text += string.Join("\t", values) + Environment.NewLine;
                }
                // The clipboard is left unchanged when nothing was collected, for example when
                // every selected row is hidden.
                if (!string.IsNullOrEmpty(text))
                    Clipboard.SetText(text);
            } finally {
                grid.EndUpdate();
            }
        }

        /// <summary>
        /// Puts the same text on the clipboard as Copy, then clears every cell in the selected
        /// range. Parameter cells are cleared through Reset; plain cells get an empty string.
        /// </summary>
        private void Cut(C1.Win.C1FlexGrid.C1FlexGrid grid)
        {
            grid.BeginUpdate();
            try {
                string text = string.Empty;

                CellRange range = grid.Selection;
                range.Normalize();

                for (int row = range.TopRow; row <= range.BottomRow; row++) {
                    if (!grid.Rows[row].IsVisible)
                        continue;

                    List<string> values = new List<string>();
                    for (int col = range.LeftCol; col <= range.RightCol; col++) {
                        if (!grid.Cols[col].IsVisible)
                            continue;
                        var cell = grid[row, col] as IParameterControl;
                        string display = cell != null ? cell.ToString() : grid.GetDataDisplay(row, col);
                        values.Add(display);
                    }
                    text += string.Join("\t", values) + Environment.NewLine;
                }
                if (!string.IsNullOrEmpty(text))
                    Clipboard.SetText(text);

                for (int row = range.TopRow; row <= range.BottomRow; row++) {
                    for (int col = range.LeftCol; col <= range.RightCol; col++) {
                        var cell = grid[row, col] as IParameterControl;
                        if (cell != null)
                            cell.Reset();
                        else
                            grid[row, col] = string.Empty;
                    }
                }
            } finally {
                grid.EndUpdate();
            }
        }

        /// <summary>
        /// Pastes tab- and newline-separated text starting at the selection's top row and left
        /// column, one line per row and one field per column, moving past hidden rows and columns.
        /// </summary>
        private void Paste(C1.Win.C1FlexGrid.C1FlexGrid grid)
        {
            if (!Clipboard.ContainsText())
                return;

            string text = Clipboard.GetText();
            if (string.IsNullOrEmpty(text))
                return;

            grid.BeginUpdate();
            try {
                // The trailing newline that Copy writes is removed first, so it does not turn into
                // an empty last line.
                if (text.EndsWith(Environment.NewLine))
                    text = text.Remove(text.Length - Environment.NewLine.Length, Environment.NewLine.Length);
                var rows = text.Split(new[] { Environment.NewLine }, StringSplitOptions.None);

                CellRange range = grid.Selection;

                int row = range.TopRow;
                foreach (string line in rows) {
                    // Lines beyond the grid's last row are ignored.
                    if (row >= grid.Rows.Count)
                        break;
                    while (!grid.Rows[row].IsVisible)
                        row++;
                    // A row that does not allow editing uses up the current line without writing
                    // it, so the next line lands on the row below.
                    if (!grid.Rows[row].AllowEditing) {
                        row++;
                        continue;
                    }

                    var cols = line.Split(new[] { "\t" }, StringSplitOptions.None);
                    int col = range.LeftCol;
                    foreach (string value in cols) {
                        if (col >= grid.Cols.Count)
                            break;
                        while (!grid.Cols[col].IsVisible)
                            col++;
                        // A field aimed at a non-editable column is dropped but still advances the
                        // column, keeping later fields aligned with the copied layout.
                        if (grid.Cols[col].AllowEditing) {
                            var cell = grid[row, col] as IParameterControl;
                            if (cell != null)
                                cell.FromString(value);
                            else
                                grid[row, col] = value;
                        }
                        col++;
                    }
                    row++;
                }
            } catch (Exception ex) {
                throw new InvalidOperationException(Resources.Exception_InvalidatePaste, ex);
            } finally {
                grid.EndUpdate();
            }
        }

        /// <summary>
        /// Asks with an OK/Cancel warning, then clears every cell in the selection. Parameter cells
        /// are cleared through Reset; other cells are set to an empty string.
        /// </summary>
        private void Delete(C1.Win.C1FlexGrid.C1FlexGrid grid)
        {
            if (MessageBox.Show(this, Resources.Message_ConfirmClearCell, NodeName, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel)
                return;

            grid.BeginUpdate();
            try {
                CellRange range = grid.Selection;

                for (int row = range.TopRow; row <= range.BottomRow; row++) {
                    for (int col = range.LeftCol; col <= range.RightCol; col++) {
                        var cell = grid[row, col] as IParameterControl;
                        if (cell != null)
                            cell.Reset();
                        else
                            grid[row, col] = string.Empty;
                    }
                }
            } finally {
                grid.EndUpdate();
            }
        }

        /// <summary>
        /// Works like Delete but clears whole rows. For each selected row it clears every column
        /// with DataIndex ≥ 0, which leaves out fixed columns such as the row captions.
        /// </summary>
        private void DeleteRow(C1.Win.C1FlexGrid.C1FlexGrid grid)
        {
            if (MessageBox.Show(this, Resources.Message_ConfirmClearRow, NodeName, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel)
                return;

            grid.BeginUpdate();
            try {
                CellRange range = grid.Selection;
                for (int row = range.TopRow; row <= range.BottomRow; row++) {
                    foreach (C1.Win.C1FlexGrid.Column column in grid.Cols) {
                        if (column.DataIndex < 0)
                            continue;

                        var cell = grid[row, column.Index] as IParameterControl;
                        if (cell != null)
                            cell.Reset();
                        else
                            grid[row, column.Index] = string.Empty;
                    }
                }
            } finally {
                grid.EndUpdate();
            }
        }


        /// <summary>
        /// Queues Read on the device. Any exception raised by AddAction is written to Trace and
        /// shown in a message box.
        /// </summary>
        private void ReadButton_Click(object sender, EventArgs e)
        {
            try {
                Device.AddAction(Read);
            } catch (Exception ex) {
                Trace.WriteLine(ex);
                MessageBox.Show(this, ex.Message, NodeName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Validation runs before the confirmation, so an intermittent channel layout is reported
        /// without asking. Cancel returns without queuing Write.
        /// </summary>
        private void WriteButton_Click(object sender, EventArgs e)
        {
            try {
                ValidateParameter();

                if (MessageBox.Show(this, Resources.Message_WriteConfirm, NodeName, MessageBoxButtons.OKCancel, MessageBoxIcon.Information) != DialogResult.OK)
                    return;

                Device.AddAction(Write);
            } catch (Exception ex) {
                Trace.WriteLine(ex);
                MessageBox.Show(this, ex.Message, NodeName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Asks for confirmation, then queues InitializeWrite. Exceptions are traced and shown as
        /// in the other button handlers.
        /// </summary>
        private void InitializeButton_Click(object sender, EventArgs e)
        {
            try {
                if (MessageBox.Show(this, Resources.Message_InitializeConfirm, NodeName, MessageBoxButtons.OKCancel, MessageBoxIcon.Information) != DialogResult.OK)
                    return;

                Device.AddAction(InitializeWrite);
            } catch (Exception ex) {
                Trace.WriteLine(ex);
                MessageBox.Show(this, ex.Message, NodeName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Shared KeyDown handler for both grids. Ctrl+C, Ctrl+X and Ctrl+V go to Copy, Cut and
        /// Paste, and Delete, with or without Ctrl, goes to Delete. Errors are shown but not
        /// traced, unlike in the button handlers.
        /// </summary>
        private void FlexGrid_KeyDown(object sender, KeyEventArgs e)
        {
            C1.Win.C1FlexGrid.C1FlexGrid grid = sender as C1.Win.C1FlexGrid.C1FlexGrid;
            if (grid == null)
                return;

            try {
                if (e.Control) {
                    if (e.KeyCode == Keys.C) {
                        this.Copy(grid);
                        e.Handled = true;
                    }
                    if (e.KeyCode == Keys.X) {
                        this.Cut(grid);
                        e.Handled = true;
                    }
                    if (e.KeyCode == Keys.V) {
                        this.Paste(grid);
                        e.Handled = true;
                    }
                }
                if (e.KeyCode == Keys.Delete) {
                    this.Delete(grid);
                    e.Handled = true;
                }
            } catch (Exception ex) {
                MessageBox.Show(this, ex.Message, NodeName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Cancels editing of row 1, column 1, which is CH1's Use cell when one fixed row sits
        /// above the data. This is a second guard beside the Enable flag set in InitializeGrid2.
        /// </summary>
        private void ParameterflexGrid2_BeforeEdit(object sender, RowColEventArgs e)
        {
            if (e.Row == 1 && e.Col == 1) {
                //CH1は必ず使用
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Disposes the designer's component container, then the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: two grids in a split container under a title label, plus a toolbar with
        /// read, write and initialize buttons. Both grids share FlexGrid_KeyDown; only the channel
        /// grid handles BeforeEdit.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingPanel));
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.parameterflexGrid1 = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.parameterflexGrid2 = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.titleLabel = new System.Windows.Forms.Label();
            this.toolStrip = new RalveTor.Windows.Forms.CSToolStrip();
            this.readButton = new System.Windows.Forms.ToolStripButton();
            this.writeButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.initializeButton = new System.Windows.Forms.ToolStripButton();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).BeginInit();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.parameterflexGrid1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.parameterflexGrid2)).BeginInit();
            this.tableLayoutPanel.SuspendLayout();
            this.toolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer
            // 
            resources.ApplyResources(this.splitContainer, "splitContainer");
            this.splitContainer.Name = "splitContainer";
            // 
            // splitContainer.Panel1
            // 
            this.splitContainer.Panel1.Controls.Add(this.parameterflexGrid1);
            // 
            // splitContainer.Panel2
            // 
            this.splitContainer.Panel2.Controls.Add(this.parameterflexGrid2);
            // 
            // parameterflexGrid1
            // 
            resources.ApplyResources(this.parameterflexGrid1, "parameterflexGrid1");
            this.parameterflexGrid1.Name = "parameterflexGrid1";
            this.parameterflexGrid1.Rows.Count = 1;
            this.parameterflexGrid1.Rows.DefaultSize = 24;
            this.parameterflexGrid1.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.parameterflexGrid1.ScrollOptions = C1.Win.C1FlexGrid.ScrollFlags.DelayedScroll;
            this.parameterflexGrid1.StyleInfo = resources.GetString("parameterflexGrid1.StyleInfo");
            this.parameterflexGrid1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FlexGrid_KeyDown);
            // 
            // parameterflexGrid2
            // 
            resources.ApplyResources(this.parameterflexGrid2, "parameterflexGrid2");
            this.parameterflexGrid2.Name = "parameterflexGrid2";
            this.parameterflexGrid2.Rows.Count = 1;
            this.parameterflexGrid2.Rows.DefaultSize = 24;
            this.parameterflexGrid2.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.parameterflexGrid2.ScrollOptions = C1.Win.C1FlexGrid.ScrollFlags.DelayedScroll;
            this.parameterflexGrid2.StyleInfo = resources.GetString("parameterflexGrid2.StyleInfo");
            this.parameterflexGrid2.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.ParameterflexGrid2_BeforeEdit);
            this.parameterflexGrid2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FlexGrid_KeyDown);
            // 
            // tableLayoutPanel
            // 
            resources.ApplyResources(this.tableLayoutPanel, "tableLayoutPanel");
            this.tableLayoutPanel.Controls.Add(this.titleLabel, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.splitContainer, 0, 1);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            // 
            // titleLabel
            // 
            this.titleLabel.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.titleLabel, "titleLabel");
            this.titleLabel.Name = "titleLabel";
            // 
            // toolStrip
            // 
            this.toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip.ImageScalingSize = new System.Drawing.Size(48, 48);
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.readButton,
            this.writeButton,
            this.toolStripSeparator1,
            this.initializeButton});
            resources.ApplyResources(this.toolStrip, "toolStrip");
            this.toolStrip.Name = "toolStrip";
            // 
            // readButton
            // 
            resources.ApplyResources(this.readButton, "readButton");
            this.readButton.Image = global::LH7Device.Properties.Resources.DeviceLoad;
            this.readButton.Name = "readButton";
            this.readButton.Click += new System.EventHandler(this.ReadButton_Click);
            // 
            // writeButton
            // 
            resources.ApplyResources(this.writeButton, "writeButton");
            this.writeButton.Image = global::LH7Device.Properties.Resources.DeviceSave;
            this.writeButton.Name = "writeButton";
            this.writeButton.Click += new System.EventHandler(this.WriteButton_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // initializeButton
            // 
            resources.ApplyResources(this.initializeButton, "initializeButton");
            this.initializeButton.Image = global::LH7Device.Properties.Resources.initialize;
            this.initializeButton.Name = "initializeButton";
            this.initializeButton.Click += new System.EventHandler(this.InitializeButton_Click);
            // 
            // SettingPanel
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel);
            this.Controls.Add(this.toolStrip);
            this.DoubleBuffered = true;
            this.Name = "SettingPanel";
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).EndInit();
            this.splitContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.parameterflexGrid1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.parameterflexGrid2)).EndInit();
            this.tableLayoutPanel.ResumeLayout(false);
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }


        /// <summary>
        /// The setter ignores its value, so the name always follows Node.Text; AllowEditName
        /// returning false matches this.
        /// </summary>
        [XmlIgnore]
        public string NodeName { get { return this.Node?.Text; } set { } }

        [XmlIgnore]
        public bool AllowEditName { get { return false; } }

        [XmlIgnore]
        public string HelpTag { get { return "Setting"; } }

        [XmlIgnore]
        public bool AllowClipBoard { get { return true; } }

        [XmlIgnore]
        public bool AllowDelete { get { return true; } }

        public bool CanPrint { get { return true; } }

        public bool Landscape { get { return true; } }

        /// <summary>
        /// Draws a framed title with NodeName, 22 units high, at the top of the margins. Thirty
        /// units lower it prints the general grid through PrintAssembly.PrintGrid. The channel grid
        /// goes to its right, 20 units past the width PrintGrid returned for the first grid.
        /// </summary>
        public void Print(PrintPageEventArgs ev)
        {
            // With no event arguments, nothing is drawn.
            if (ev == null)
                return;

            Rectangle rectangle = ev.MarginBounds;
            Graphics graphics = ev.Graphics;

            using (StringFormat format = new StringFormat { Alignment = StringAlignment.Near, LineAlignment = StringAlignment.Center }) {
                Rectangle rect = new Rectangle(rectangle.X, rectangle.Y, rectangle.Width, 22);

                graphics.DrawRectangle(Pens.Black, rect);

                graphics.DrawString(NodeName, PrintAssembly.Font, PrintAssembly.TextBrush, rect, format);
            }

            {
                PointF location = rectangle.Location.ToPointF();
                location.Y += 30;

                SizeF size = PrintAssembly.PrintGrid(this.parameterflexGrid1, graphics, location, new int[] { 150, 200 }, new int[] { 22 }).Size;
                location.X += size.Width + 20;
                size = PrintAssembly.PrintGrid(this.parameterflexGrid2, graphics, location, new int[] { 100, 100, 100, 100 }, new int[] { 18 }).Size;
            }
            
            // Printing ends after this single page.
            ev.HasMorePages = false;
        }

        /// <summary>
        /// Set only by Initialize(IDevice).
        /// </summary>
        [XmlIgnore]
        public IDevice Device { get; private set; }

        [XmlIgnore]
        public INodeParameter ParentParameter { get; private set; }

        public InterfaceList<INodeParameter> Children { get; private set; }

        /// <summary>
        /// Must run before any button is used, since Read, Write and InitializeWrite all go through
        /// Device. It points the tree node back at this panel, sets the node's image keys, stores
        /// the device and binds both grids to the device's collection.
        /// </summary>
        public void Initialize(IDevice dev)
        {
            this.Node.Tag = this;
            this.Node.ImageKey = "Parameter";
            this.Node.SelectedImageKey = "Parameter";
            this.Node.StateImageKey = "Parameter";

            this.Device = dev;
            this.Initialize(dev.Collection);
        }
    }
}
