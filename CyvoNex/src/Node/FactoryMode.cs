/*
 * Shows the factory registers of one device as a two-column grid and reads them from or writes
 * them to the device. Initialize(IDevice) must run first: it stores the device and builds one grid
 * row per register code, each bound to records from the device's parameter collection. The Read
 * and Write buttons queue actions on the device rather than running them in the click handler.
 * Each action reads the register blocks into a fresh ParameterManager and then pushes the results
 * into the device's collection, with grid redraw suspended between BeginUpdate and EndUpdate.
 * Write first sends the edited records and then reads everything back.
 */
using RalveTor.Collections.Generic;
using RalveTor.Communicator;
using RalveTor.Windows.Forms;
using Common;
using Common.Device;
using Common.Parameter;
using CyvoNex.Properties;
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace CyvoNex.Node
{
    /// <summary>
    /// The factory node shown in factory mode: the factory registers, the model name and the serial
    /// number, read from and written to the device.
    /// </summary>
    public class FactoryMode : UserControl, INodeParameter, IParameterPanel
    {
        /// <summary>
        /// The tree node's Tag is set to this panel in Initialize(IDevice), so a selected node can
        /// be mapped back to it.
        /// </summary>
        public TreeNode Node { get; private set; } = new TreeNode(Resources.FactoryMode_NodeTitle);

        /// <summary>
        /// Filled by Initialize(ParameterCollection) with the records of every grid cell; Write
        /// picks the edited ones from here.
        /// </summary>
        [XmlIgnore]
        public List<ParameterRecord> Parameters { get; private set; } = new List<ParameterRecord>();

        public FactoryMode()
        {
            this.InitializeComponent();
            // The title background is set in code, after the designer setup.
            this.titleLabel.BackgroundImage = Resources.sectionBG;
            this.titleLabel.BackgroundImageLayout = ImageLayout.Stretch;
        }

        public void Initialize(ParameterCollection collection)
        {
            var grid = this.flexGrid;
            // Rebuilds the rows, so calling this again does not duplicate them.
            grid.Rows.Count = grid.Rows.Fixed;
            // Cleared because every row adds its cell's records again below.
            this.Parameters.Clear();
            // Count > 1 marks a text spread over that many registers (model 7, serial 6).
            foreach (var v in new[] {
            new{Code=48052, isCombo=true, Count=1},
            new{Code=48053, isCombo=false, Count=1}, new{Code=48054, isCombo=false, Count=1},
            new{Code=48055, isCombo=false, Count=1}, new{Code=48056, isCombo=false, Count=1},
            new{Code=48057, isCombo=false, Count=1}, new{Code=48058, isCombo=false, Count=1},
            new{Code=48059, isCombo=false, Count=1}, new{Code=48060, isCombo=false, Count=1},
            new{Code=48061, isCombo=true, Count=1},
            new{Code=48062, isCombo=true, Count=1},
            new{Code=48063, isCombo=false, Count=1}, new{Code=48064, isCombo=false, Count=1},
            new{Code=48065, isCombo=false, Count=1}, new{Code=48066, isCombo=false, Count=1},
            new{Code=48070, isCombo=false, Count=1}, new{Code=48071, isCombo=false, Count=1},
            new{Code=48081, isCombo=false, Count=1},
            new{Code=49551, isCombo=false, Count=7},
            new{Code=49558, isCombo=false, Count=6},
            new{Code=49591, isCombo=false, Count=1}, new{Code=49592, isCombo=false, Count=1},
            new{Code=49594, isCombo=false, Count=1}, new{Code=49595, isCombo=false, Count=1},
            new{Code=49596, isCombo=false, Count=1}, new{Code=49597, isCombo=false, Count=1}})
            {
                var row = grid.Rows.Add();
                // The record gives the row caption, and its WriteCode decides whether the row can
                // be edited.
                var p = collection[v.Code];
                row.Caption = p.DataName;
                // Registers without a write function are shown only.
                row.AllowEditing = p.WriteCode.HasValue;
                IParameterControl cell;
                // A multi-register text gets a text cell that spans Count registers, and isCombo
                // is not consulted for it.
                if (1 < v.Count)
                {
                    row.Editor = new ParameterTextCellEditor();
                    cell = new ParameterTextCell(grid, row.Index, 1) { ReferenceCode = v.Code, Count = v.Count };
                }
                else
                {
                    // isCombo chooses only the editor; the cell is a numeric text cell bound to
                    // the single code either way.
                    if (v.isCombo)
                        row.Editor = new ParameterComboBoxCellEditor();
                    else
                        row.Editor = new ParameterNumericTextCellEditor();
                    cell = new ParameterNumericTextCell(grid, row.Index, 1) { ReferenceCode = v.Code };
                }
                // Binds the cell to its records in the collection; this must happen before
                // cell.Records is collected below.
                cell.SetParameterRecord(collection);
                row[1] = cell;
                // Collects the cell's records so that Write can find the edited ones.
                this.Parameters.AddRange(cell.Records);
            }
        }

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
        /// Called from queued device actions; marshalled to the UI thread, and ignored before the
        /// handle exists.
        /// </summary>
        public void BeginUpdate()
        {
            // Nothing is done before the control handle exists.
            if (!Created)
                return;
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(BeginUpdate));
                return;
            }
            // The wait cursor stays until EndUpdate restores the default cursor.
            this.Cursor = Cursors.WaitCursor;
            this.flexGrid.BeginUpdate();
        }

        public void EndUpdate()
        {
            if (!Created)
                return;
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(EndUpdate));
                return;
            }
            this.flexGrid.EndUpdate();
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Reads the factory block (48052-48071 and 48081), the model and serial registers and the
        /// block from 49591.
        /// </summary>
        private void ReadBlocks(ICommunication comm, ParameterManager mng)
        {
            // The counts cover code ranges: 48052 with 20 covers 48052 to 48071, 49551 with 13
            // covers the 7 model registers (49551 to 49557) and the 6 serial registers (49558 to
            // 49563), and 49591 with 7 covers 49591 to 49597.
            mng.ReadDevice(comm, 48052, DeviceFunction.AnalogConfigRead, this.Device.Address, 20, this.Device.Collection);
            mng.ReadDevice(comm, 48081, DeviceFunction.AnalogConfigRead, this.Device.Address, 1, this.Device.Collection);
            mng.ReadDevice(comm, 49551, DeviceFunction.AnalogConfigRead, this.Device.Address, 13, this.Device.Collection);
            mng.ReadDevice(comm, 49591, DeviceFunction.AnalogConfigRead, this.Device.Address, 7, this.Device.Collection);
        }

        private void Read(ICommunication comm)
        {
            try
            {
                // A new manager per action keeps records from earlier actions out of this read.
                var mng = new ParameterManager();
                this.ReadBlocks(comm, mng);
                // Redraw is suspended only after the device reads finish, so the grid stays live
                // during I/O. The finally block runs EndUpdate even when a read throws.
                this.BeginUpdate();
                // Pushes the read values into the device's collection, which the grid cells are
                // bound to.
                this.Device.ReadDevice(mng.Parameters);
            }
            finally
            {
                this.EndUpdate();
            }
        }

        /// <summary>
        /// Writes the edited records, then reads the blocks back.
        /// </summary>
        private void Write(ICommunication comm)
        {
            try
            {
                var mng = new ParameterManager();
                // The query is lazy and runs inside WriteDevice. Records whose
                // CreateParameterEntry returns null are dropped, so they send nothing.
                var updateRecords = this.Parameters.Where(r => r.IsEdited).Select(r => r.CreateParameterEntry()).Where(r => r != null);
                mng.WriteDevice(comm, this.Device.Address, updateRecords);
                // Clears the written entries so that Device.ReadDevice below receives only the
                // read-back records.
                mng.Parameters.Clear();
                this.ReadBlocks(comm, mng);
                this.BeginUpdate();
                this.Device.ReadDevice(mng.Parameters);
            }
            finally
            {
                this.EndUpdate();
            }
        }

        private void ReadButton_Click(object sender, EventArgs e)
        {
            // A read changes nothing on the device, so it is queued without confirmation.
            this.Device.AddAction(Read);
        }

        private void WriteButton_Click(object sender, EventArgs e)
        {
            // Any answer other than OK cancels. Nothing is queued, and the edited values stay
            // marked for a later write.
            if (MessageBox.Show(this, Resources.Message_WriteConfirm, this.NodeName, MessageBoxButtons.OKCancel, MessageBoxIcon.Information) != DialogResult.OK)
                return;
            this.Device.AddAction(Write);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components = null;
        private CSToolStrip toolStrip;
        private System.Windows.Forms.ToolStripButton readButton;
        private System.Windows.Forms.ToolStripButton writeButton;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
        private System.Windows.Forms.Label titleLabel;
        private C1.Win.C1FlexGrid.C1FlexGrid flexGrid;

        /// <summary>
        /// Designer layout: the title label and the grid sit in a table panel, above a tool strip
        /// whose read and write buttons are wired to the click handlers.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FactoryMode));
            this.flexGrid = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.titleLabel = new System.Windows.Forms.Label();
            this.toolStrip = new RalveTor.Windows.Forms.CSToolStrip();
            this.readButton = new System.Windows.Forms.ToolStripButton();
            this.writeButton = new System.Windows.Forms.ToolStripButton();
            ((System.ComponentModel.ISupportInitialize)(this.flexGrid)).BeginInit();
            this.tableLayoutPanel.SuspendLayout();
            this.toolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // flexGrid
            // 
            resources.ApplyResources(this.flexGrid, "flexGrid");
            this.flexGrid.Name = "flexGrid";
            this.flexGrid.Rows.Count = 1;
            this.flexGrid.Rows.DefaultSize = 24;
            this.flexGrid.StyleInfo = resources.GetString("flexGrid.StyleInfo");
            // 
            // tableLayoutPanel
            // 
            resources.ApplyResources(this.tableLayoutPanel, "tableLayoutPanel");
            this.tableLayoutPanel.Controls.Add(this.titleLabel, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.flexGrid, 0, 1);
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
            this.writeButton});
            resources.ApplyResources(this.toolStrip, "toolStrip");
            this.toolStrip.Name = "toolStrip";
            // 
            // readButton
            // 
            resources.ApplyResources(this.readButton, "readButton");
            this.readButton.Image = global::CyvoNex.Properties.Resources.DeviceLoad;
            this.readButton.Name = "readButton";
            this.readButton.Click += new System.EventHandler(this.ReadButton_Click);
            // 
            // writeButton
            // 
            resources.ApplyResources(this.writeButton, "writeButton");
            this.writeButton.Image = global::CyvoNex.Properties.Resources.DeviceSave;
            this.writeButton.Name = "writeButton";
            this.writeButton.Click += new System.EventHandler(this.WriteButton_Click);
            // 
            // FactoryMode
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel);
            this.Controls.Add(this.toolStrip);
            this.DoubleBuffered = true;
            this.Name = "FactoryMode";
            ((System.ComponentModel.ISupportInitialize)(this.flexGrid)).EndInit();
            this.tableLayoutPanel.ResumeLayout(false);
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #region INodeParameter

        [XmlIgnore]
        public string NodeName { get { return this.Node?.Text; } set { } }

        [XmlIgnore]
        public bool AllowEditName { get { return false; } }

        [XmlIgnore]
        public string HelpTag { get { return "Factory"; } }

        [XmlIgnore]
        public bool AllowClipBoard { get { return true; } }

        [XmlIgnore]
        public bool AllowDelete { get { return true; } }

        /// <summary>
        /// Nothing of this node is printed.
        /// </summary>
        public bool CanPrint { get { return false; } }

        public bool Landscape { get { return true; } }

        /// <summary>
        /// Draws nothing, matching CanPrint returning false.
        /// </summary>
        public void Print(PrintPageEventArgs ev)
        {
        }

        [XmlIgnore]
        public IDevice Device { get; private set; }

        [XmlIgnore]
        public INodeParameter ParentParameter { get; private set; }

        public InterfaceList<INodeParameter> Children { get; private set; }

        public void Initialize(IDevice dev)
        {
            // The tag lets a selected tree node be mapped back to this panel.
            this.Node.Tag = this;
            this.Node.ImageKey = "Parameter";
            this.Node.SelectedImageKey = "Parameter";
            this.Node.StateImageKey = "Parameter";
            // The queued Read and Write actions use the device's address and collection.
            this.Device = dev;
            // Builds the grid rows from the device's collection, so the cells and the later reads
            // share that collection.
            this.Initialize(dev.Collection);
        }

        #endregion
    }
}
