/*
 * Shows a device's settings in two grids and lets the user read them from the device, write edited
 * values back, or run an initialize sequence. Initialize(IDevice) stores the device, sets up the
 * tree node and fills both grids from the device's parameter collection. Each grid row is bound to
 * one reference code, and every cell's records are gathered into Parameters. The toolbar handlers
 * pass Read, Write or InitializeWrite to Device.AddAction. Each of these uses a ParameterManager
 * to talk to the device, then calls Device.ReadDevice between BeginUpdate and EndUpdate. Print
 * draws the title and both grids side by side on one page.
 */
using RalveTor;
using RalveTor.Collections.Generic;
using RalveTor.Communicator;
using RalveTor.Windows.Forms;
using Common;
using Common.Device;
using Common.Parameter;
using CyvoNex.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;
using Res = CyvoNex.Properties.SettingPanel;

namespace CyvoNex.Node
{
    /// <summary>
    /// 設定画面を定義するパラメータコンテナです。
    /// </summary>
    public class SettingPanel : UserControl, INodeParameter, IParameterPanel
    {
        /// <summary>
        /// このパラメータオブジェクトによって管理される画面を取得します。
        /// このプロパティによって取得されるノードは、親ノードの子ノードとして追加されることを前提としています。
        /// </summary>
        public TreeNode Node { get; private set; } = new TreeNode(Res.Node_Title);

        /// <summary>
        /// このパラメータによって管理されるパラメータ一覧を取得します。
        /// コレクションは通信デバイスより読み取った状態が格納されています。
        /// </summary>
        [XmlIgnore]
        public List<ParameterRecord> Parameters { get; private set; } = new List<ParameterRecord>();

        /// <summary>
        /// SettingPanel クラスのインスタンスを初期化します。
        /// </summary>
        public SettingPanel()
        {
            // InitializeComponent creates titleLabel and the other controls, so it must run before
            // any of them is touched.
            this.InitializeComponent();
            this.titleLabel.BackgroundImage = Resources.sectionBG;
            this.titleLabel.BackgroundImageLayout = ImageLayout.Stretch;
        }
        /// <summary>
        /// 指定したパラメータコレクションを元にノードの状態を初期化します。
        /// </summary>
        /// <param name="collection">コレクション。</param>
        public void Initialize(ParameterCollection collection)
        {
            // Both grids add their records again, so the previous ones are dropped first.
            this.Parameters.Clear();
            // Grid 1 is filled before grid 2, so Parameters holds grid 1's records first; Write
            // sends edited records in that order.
            this.InitializeGrid1(collection);
            this.InitializeGrid2(collection);

        }
        #region INodeTrees の実装

        /// <summary>
        /// ノード実行を開始します。
        /// </summary>
        public void Start()
        {
        }

        /// <summary>
        /// ノード実行を停止します。
        /// </summary>
        public void Stop()
        {
        }

        /// <summary>
        /// ノード実行を終了します。
        /// </summary>
        public void Close()
        {
        }
        /// <summary>
        /// Does nothing until the control's handle exists. When called from a thread other than the
        /// UI thread, it re-invokes itself on the UI thread through Invoke and waits for it. It
        /// then shows the wait cursor and suspends redraw of both grids; each call is meant to be
        /// balanced by EndUpdate.
        /// </summary>
        public void BeginUpdate()
        {
            // Created is false before the handle is made and after it is destroyed, so Invoke is
            // never reached without a handle.
            if (!Created)
                return;
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(BeginUpdate));
                return;
            }
            this.Cursor = Cursors.WaitCursor;
            this.parameterflexGrid1.BeginUpdate();
            this.parameterflexGrid2.BeginUpdate();
        }
        /// <summary>
        /// Mirrors BeginUpdate with the same handle check and thread marshalling: it resumes both
        /// grids, then restores the default cursor.
        /// </summary>
        public void EndUpdate()
        {
            if (!Created)
                return;
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(EndUpdate));
                return;
            }
            this.parameterflexGrid1.EndUpdate();
            this.parameterflexGrid2.EndUpdate();
            this.Cursor = Cursors.Default;
        }
        #endregion
        /// <summary>
        /// Rebuilds grid 1 with 15 rows, one per entry of the table below, in table order. Each
        /// entry gives the row caption, the reference code the value cell is bound to, and which
        /// editor to use.
        /// </summary>
        private void InitializeGrid1(ParameterCollection collection)
        {
            var grid = this.parameterflexGrid1;
            // Cutting the count back to the fixed header rows removes all data rows, so a second
            // Initialize call rebuilds the grid instead of appending duplicates.
            grid.Rows.Count = grid.Rows.Fixed;
            foreach (var v in new[] {
            new{Name=Res.Header_SV, Code=40201, isCombo=false},
            new{Name= Res.Header_OperationSwitch, Code=49503, isCombo=true},
            new{Name= Res.Header_MV, Code=49504, isCombo=false},
            new{Name= Res.Header_RUNREADY, Code=49510, isCombo=true},
            new{Name= Res.Header_P, Code=40206, isCombo=false},
            new{Name= Res.Header_I, Code=40207, isCombo=false},
            new{Name= Res.Header_D, Code=40208, isCombo=false},
            new{Name= Res.Header_InputType, Code=40001, isCombo=true},
            new{Name= Res.Header_EventMode, Code=40031, isCombo=true},
            new{Name= Res.Header_Event, Code=40231, isCombo=false},
            new{Name= Res.Header_PulseCycle, Code=40022, isCombo=false},
            new{Name= Res.Header_Protocol, Code=40061, isCombo=true},
            new{Name= Res.Header_DeviceNo, Code=40063, isCombo=false},
            new{Name= Res.Header_Baudrate, Code=40064, isCombo=true},
            new{Name= Res.Header_Character, Code=40065, isCombo=true}})
            {
                var row = grid.Rows.Add();
                var p = collection[v.Code];
                row.Caption = v.Name;
                // Only the editor depends on isCombo; the value cell is a ParameterNumericTextCell
                // in both cases.
                if (v.isCombo)
                    row.Editor = new ParameterComboBoxCellEditor();
                else
                    row.Editor = new ParameterNumericTextCellEditor();
                // The value sits in column 1 of the new row; the caption is set on the row itself.
                var cellValue = new ParameterNumericTextCell(grid, row.Index, 1)
                {
                    ReferenceCode = v.Code,
                };
                // ReferenceCode is set in the object initializer before this call, so the cell can
                // look up its own code in the collection.
                cellValue.SetParameterRecord(collection);
                row[1] = cellValue;
                // The cell's records are collected here so Write can later pick out the edited
                // ones.
                this.Parameters.AddRange(cellValue.Parameters);
            }
        }
        /// <summary>
        /// Same steps as InitializeGrid1, for the 28 entries below.
        /// </summary>
        private void InitializeGrid2(ParameterCollection collection)
        {
            var grid = this.parameterflexGrid2;
            grid.Rows.Count = grid.Rows.Fixed;
            // Rows appear in table order, not code order; for example SVRateH (40117) comes before
            // SVRateL (40116).
            foreach (var v in new[] {
            new{Name=Res.Header_RangeL, Code=40004, isCombo=false},
            new{Name=Res.Header_RangeH, Code=40005, isCombo=false},
            new{Name=Res.Header_Correction, Code=40213, isCombo=false},
            new{Name=Res.Header_Filter, Code=40012, isCombo=false},
            new{Name=Res.Header_DisplayPos, Code=40020, isCombo=false},
            new{Name=Res.Header_LimitL, Code=40209, isCombo=false},
            new{Name=Res.Header_LimitH, Code=40210, isCombo=false},
            new{Name=Res.Header_EventDeadzone, Code=40032, isCombo=false},
            new{Name=Res.Header_EventOutputPhase, Code=40033, isCombo=true},
            new{Name=Res.Header_LoopAlartTime, Code=40126, isCombo=false},
            new{Name=Res.Header_RelaySwitch, Code=40240, isCombo=true},
            new{Name=Res.Header_SVRateH, Code=40117, isCombo=false},
            new{Name=Res.Header_SVRateL, Code=40116, isCombo=false},
            new{Name=Res.Header_SVRateUnit, Code=40118, isCombo=true},
            new{Name=Res.Header_PVStart, Code=40119, isCombo=true},
            new{Name=Res.Header_ReadyAction, Code=40093, isCombo=true},
            new{Name=Res.Header_Deadzone, Code=40124, isCombo=false},
            new{Name=Res.Header_OutputPreset, Code=40216, isCombo=false},
            new{Name=Res.Header_OutputRateLimitL, Code=40211, isCombo=false},
            new{Name=Res.Header_OutputRateLimitH, Code=40212, isCombo=false},
            new{Name=Res.Header_PVAlartOutput, Code=40113, isCombo=false},
            new{Name=Res.Header_PresetManual, Code=40707, isCombo=false},
            new{Name=Res.Header_PowerOnAction, Code=40092, isCombo=true},
            new{Name=Res.Header_RemoteShift, Code=40246, isCombo=false},
            new{Name=Res.Header_ComFunction, Code=40062, isCombo=true},
            new{Name=Res.Header_ExternalInput, Code=48001, isCombo=true},
            new{Name=Res.Header_KeyLock, Code=49501, isCombo=true},
            new{Name=Res.Header_ParameterStore, Code=49589, isCombo=true}})
            {
                var row = grid.Rows.Add();
                var p = collection[v.Code];
                row.Caption = v.Name;
                if (v.isCombo)
                    row.Editor = new ParameterComboBoxCellEditor();
                else
                    row.Editor = new ParameterNumericTextCellEditor();
                var cellValue = new ParameterNumericTextCell(grid, row.Index, 1)
                {
                    ReferenceCode = v.Code,
                };
                cellValue.SetParameterRecord(collection);
                row[1] = cellValue;
                this.Parameters.AddRange(cellValue.Parameters);
            }
        }
        /// <summary>
        /// 指定されたパラメータコレクションを読み取ります。
        /// </summary>
        /// <param name="comm"></param>
        private void Read(ICommunication comm)
        {
            // Each ReadDevice call gives a starting reference code, a count and the device's
            // collection, and the records read collect in mng.Parameters. Only after every block
            // has been read is the device updated, with grid redraw suspended.
            try
            {
                var mng = new ParameterManager();
                mng.ReadDevice(comm, 40001, DeviceFunction.AnalogConfigRead, this.Device.Address, 64, this.Device.Collection);   // 入力種類
                mng.ReadDevice(comm, 40065, DeviceFunction.AnalogConfigRead, this.Device.Address, 64, this.Device.Collection);   // 通信 3種類
                mng.ReadDevice(comm, 40201, DeviceFunction.AnalogConfigRead, this.Device.Address, 64, this.Device.Collection);   // コントローラSV
                mng.ReadDevice(comm, 40707, DeviceFunction.AnalogConfigRead, this.Device.Address, 1, this.Device.Collection);    // 表示即値設定ボタン
                mng.ReadDevice(comm, 48001, DeviceFunction.AnalogConfigRead, this.Device.Address, 1, this.Device.Collection);    // 外部入力
                mng.ReadDevice(comm, 49501, DeviceFunction.AnalogConfigRead, this.Device.Address, 64, this.Device.Collection);   //鍵操作
                mng.ReadDevice(comm, 49551, DeviceFunction.AnalogConfigRead, this.Device.Address, 50, this.Device.Collection);   //機種名称
                // The ROM version block is read from the input registers.
                mng.ReadDevice(comm, 30004, DeviceFunction.AnalogInputRead, this.Device.Address, 3, this.Device.Collection);   //mem-SW随時転送
                // BeginUpdate comes after all the reads, so the grids are suspended only while
                // Device.ReadDevice applies the new values.
                this.BeginUpdate();
                this.Device.ReadDevice(mng.Parameters);
                // Builds the model name from the records whose codes fall in the 49551–49557
                // range, sorted by code. Each record's data bytes are reversed before ASCII
                // decoding, and the characters are joined in that order. For example, data {0x42,
                // 0x41} becomes {0x41, 0x42}, giving "AB". Trim('\0') then strips NUL padding from
                // both ends.
                this.Device.Model = new string(mng.Parameters.Where(r => r.ReferenceCode.IsRanged(49551, 49557)).OrderBy(r => r.ReferenceCode)
                                            .SelectMany(r => Encoding.ASCII.GetChars(r.Data.Reverse().ToArray())).ToArray()).Trim('\0');
            }
            finally
            {
                // The finally block runs EndUpdate even when a read throws, so the wait cursor is
                // put back.
                this.EndUpdate();
            }
        }

        /// <summary>
        /// 指定されたパラメータコレクションを書込みます。
        /// </summary>
        /// <param name="comm"></param>
        private void Write(ICommunication comm)
        {
            // Sends only edited records, then reads the same blocks as Read, apart from the 30004
            // input block, so the grids and model name show what the device now holds.
            var mng = new ParameterManager();
            try
            {
                //更新パラメータだけ抽出
                var updateRecords = this.Parameters.Where(r => r.IsEdited).Select(r => r.CreateParameterEntry());
                mng.WriteDevice(comm, this.Device.Address, updateRecords);
                // Clearing here means the model-name query and Device.ReadDevice below see only
                // the records from the reads that follow.
                mng.Parameters.Clear();
                mng.ReadDevice(comm, 40001, DeviceFunction.AnalogConfigRead, this.Device.Address, 64, this.Device.Collection);   // 入力種類
                mng.ReadDevice(comm, 40065, DeviceFunction.AnalogConfigRead, this.Device.Address, 64, this.Device.Collection);   // 通信 3種類
                mng.ReadDevice(comm, 40201, DeviceFunction.AnalogConfigRead, this.Device.Address, 64, this.Device.Collection);   // コントローラSV
                mng.ReadDevice(comm, 40707, DeviceFunction.AnalogConfigRead, this.Device.Address, 1, this.Device.Collection);    // 表示即値設定ボタン
                mng.ReadDevice(comm, 48001, DeviceFunction.AnalogConfigRead, this.Device.Address, 1, this.Device.Collection);    // 外部入力
                mng.ReadDevice(comm, 49501, DeviceFunction.AnalogConfigRead, this.Device.Address, 64, this.Device.Collection);   // 鍵操作
                mng.ReadDevice(comm, 49551, DeviceFunction.AnalogConfigRead, this.Device.Address, 50, this.Device.Collection);   // 機種名称

                // As in Read, redraw is suspended only while the freshly read values are applied.
                this.BeginUpdate();
                this.Device.ReadDevice(mng.Parameters);
                // Same model-name decoding as in Read.
                this.Device.Model = new string(mng.Parameters.Where(r => r.ReferenceCode.IsRanged(49551, 49557)).OrderBy(r => r.ReferenceCode)
                                            .SelectMany(r => System.Text.Encoding.ASCII.GetChars(r.Data.Reverse().ToArray())).ToArray()).Trim('\0');
            }
            finally
            {
                // Runs whether the write or any read-back throws.
                this.EndUpdate();
            }
        }

        /// <summary>
        /// 指定されたパラメータコレクションを初期化書込みます。
        /// </summary>
        /// <param name="comm"></param>
        private void InitializeWrite(ICommunication comm)
        {
            // Runs two single-entry writes in a fixed order: data {0xaa, 0x55} to code 48052
            // through WriteDevice, then {0x01, 0x00} to code 48061 through WriteOnlyDevice. It
            // then reads back the setting blocks, plus the block starting at 49588 in place of the
            // model-name block, so Device.Model is left unchanged here.
            var mng = new ParameterManager();
            try
            {
                var writeLocked = new ParameterEntry(48052, 3, 6);
                writeLocked.Data = new byte[] { 0xaa, 0x55 };
                mng.Parameters.Add(writeLocked);
                mng.WriteDevice(comm, this.Device.Address, mng.Parameters);
                // The list is emptied between steps so each call sends only its own entry, and the
                // read-back starts empty.
                mng.Parameters.Clear();
                var initialize = new ParameterEntry(48061, 3, 6);
                initialize.Data = new byte[] { 0x01, 0x00 };
                mng.Parameters.Add(initialize);
                mng.WriteOnlyDevice(comm, this.Device.Address, mng.Parameters);
                mng.Parameters.Clear();
                mng.ReadDevice(comm, 40001, DeviceFunction.AnalogConfigRead, this.Device.Address, 64, this.Device.Collection);   // 入力種類
                mng.ReadDevice(comm, 40065, DeviceFunction.AnalogConfigRead, this.Device.Address, 64, this.Device.Collection);   // 通信 3種類
                mng.ReadDevice(comm, 40201, DeviceFunction.AnalogConfigRead, this.Device.Address, 64, this.Device.Collection);   // コントローラSV
                mng.ReadDevice(comm, 40707, DeviceFunction.AnalogConfigRead, this.Device.Address, 1, this.Device.Collection);    // 表示即値設定ボタン
                mng.ReadDevice(comm, 48001, DeviceFunction.AnalogConfigRead, this.Device.Address, 1, this.Device.Collection);    // 外部入力
                mng.ReadDevice(comm, 49501, DeviceFunction.AnalogConfigRead, this.Device.Address, 64, this.Device.Collection);   // 鍵操作
                mng.ReadDevice(comm, 49588, DeviceFunction.AnalogConfigRead, this.Device.Address, 64, this.Device.Collection);   // 書き込み保護
                // Applied with redraw suspended, as in Read and Write.
                this.BeginUpdate();
                this.Device.ReadDevice(mng.Parameters);
            }
            finally
            {
                // Restores the cursor and grid redraw even if a step throws.
                this.EndUpdate();
            }
        }

        /// <summary>
        /// 読取りボタンクリックイベントハンドラ。
        /// </summary>
        /// <param name="sender">発生源。</param>
        /// <param name="e">イベント引数。</param>
        private void ReadButton_Click(object sender, EventArgs e)
        {
            // The panel does not call Read itself; it passes Read to Device.AddAction, which
            // supplies the ICommunication argument.
            this.Device.AddAction(Read);
        }

        /// <summary>
        /// 書込みボタンクリックイベントハンドラ。
        /// </summary>
        /// <param name="sender">発生源。</param>
        /// <param name="e">イベント引数。</param>
        private void WriteButton_Click(object sender, EventArgs e)
        {
            // The write is handed to the device only when the user answers OK; Cancel or closing
            // the box returns without any change.
            if (MessageBox.Show(this, Resources.Message_WriteConfirm, this.NodeName, MessageBoxButtons.OKCancel, MessageBoxIcon.Information) != DialogResult.OK)
                return;
            this.Device.AddAction(Write);
        }
        /// <summary>
        /// 初期化ボタンクリックイベントハンドラ。
        /// </summary>
        /// <param name="sender">発生源。</param>
        /// <param name="e">イベント引数。</param>
        private void InitializeButton_Click(object sender, EventArgs e)
        {
            // Initialization has its own confirmation message; nothing is handed to the device
            // unless the user answers OK.
            if (MessageBox.Show(this, Resources.Message_InitializeConfirm, this.NodeName, MessageBoxButtons.OKCancel, MessageBoxIcon.Information) != DialogResult.OK)
                return;
            this.Device.AddAction(InitializeWrite);
        }

        #region 破棄処理
        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            // Standard designer dispose pattern: the components container is released only on an
            // explicit Dispose, not from a finalizer.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Holds designer-created components so Dispose can release them together; it may stay
        /// null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private CSToolStrip toolStrip;
        private System.Windows.Forms.ToolStripButton readButton;
        private System.Windows.Forms.ToolStripButton writeButton;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
        private System.Windows.Forms.Label titleLabel;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton initializeButton;
        private System.Windows.Forms.SplitContainer splitContainer;
        /// <summary>
        /// Left-hand grid, placed in the split container's first panel and filled by
        /// InitializeGrid1.
        /// </summary>
        private C1.Win.C1FlexGrid.C1FlexGrid parameterflexGrid1;
        /// <summary>
        /// Right-hand grid, placed in the second panel and filled by InitializeGrid2.
        /// </summary>
        private C1.Win.C1FlexGrid.C1FlexGrid parameterflexGrid2;

        #endregion
        /// <summary>
        /// Windows フォーム デザイナーのサポートに必要なメソッドです。
        /// このメソッドの内容をコード エディターで変更しないでください。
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
            this.parameterflexGrid1.StyleInfo = resources.GetString("parameterflexGrid1.StyleInfo");
            // 
            // parameterflexGrid2
            // 
            resources.ApplyResources(this.parameterflexGrid2, "parameterflexGrid2");
            this.parameterflexGrid2.Name = "parameterflexGrid2";
            this.parameterflexGrid2.Rows.Count = 1;
            this.parameterflexGrid2.Rows.DefaultSize = 24;
            this.parameterflexGrid2.StyleInfo = resources.GetString("parameterflexGrid2.StyleInfo");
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
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // initializeButton
            // 
            resources.ApplyResources(this.initializeButton, "initializeButton");
            this.initializeButton.Image = global::CyvoNex.Properties.Resources.initialize;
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
        #region INodeParameter の実装
        /// <summary>
        /// ノード名を取得・設定します。
        /// </summary>
        [XmlIgnore]
        public string NodeName { get { return this.Node?.Text; } set { } }
        /// <summary>
        /// ノード編集が可能かどうかを取得します。
        /// </summary>
        [XmlIgnore]
        public bool AllowEditName { get { return false; } }
        /// <summary>
        /// ヘルプタグを取得・設定します。
        /// </summary>
        [XmlIgnore]
        public string HelpTag { get { return "Setting"; } }
        /// <summary>
        /// クリップボードコピー可能かどうかを取得します。
        /// </summary>
        [XmlIgnore]
        public bool AllowClipBoard { get { return true; } }
        /// <summary>
        /// ノードを削除できるかどうかを取得・設定します。
        /// </summary>
        [XmlIgnore]
        public bool AllowDelete { get { return true; } }
        /// <summary>
        /// 印刷可能かどうかを取得します。
        /// </summary>
        public bool CanPrint { get { return true; } }
        /// <summary>
        /// ページの向きを横向きにするかを取得します。
        /// </summary>
        public bool Landscape { get { return true; } }
        /// <summary>
        /// 印刷を実行します。
        /// </summary>
        public void Print(PrintPageEventArgs ev)
        {
            // With no event arguments there is nothing to draw on, so nothing is printed.
            if (ev == null)
                return;
            var area = ev.MarginBounds;
            var graphics = ev.Graphics;
            using (var fmt = new StringFormat() { Alignment = StringAlignment.Near, LineAlignment = StringAlignment.Center })
            {
                // The title box is 22 units high and spans the full margin width, outlined in
                // black, with the node name left-aligned and centred vertically.
                var rect = new Rectangle(area.X, area.Y, area.Width, 22);
                graphics.DrawRectangle(Pens.Black, rect);
                graphics.DrawString(this.NodeName, PrintAssembly.Font, PrintAssembly.TextBrush, rect, fmt);
            }
            var pos = area.Location.ToPointF();
            // The grids start 30 units below the top margin, leaving an 8-unit gap under the
            // 22-unit title box.
            pos.Y += 30f;
            // Prints with columns 150 and 160 wide and rows 22 high. The returned size puts the
            // second grid 20 units to the right of the first.
            var size = PrintAssembly.PrintGrid(this.parameterflexGrid1, graphics, pos, new[] { 150, 160 }, new[] { 22 });
            pos.X += size.Width + 20;
            size = PrintAssembly.PrintGrid(this.parameterflexGrid2, graphics, pos, new[] { 150, 160 }, new[] { 22 });

            // Everything goes on this one page; no further pages are requested.
            ev.HasMorePages = false;
        }
        #endregion
        #region INode の実装
        /// <summary>
        /// デバイスを取得します。
        /// </summary>
        [XmlIgnore]
        public IDevice Device { get; private set; }
        /// <summary>
        /// このパラメータの親ノードを取得します。
        /// </summary>
        [XmlIgnore]
        public INodeParameter ParentParameter { get; private set; }
        /// <summary>
        /// このノードの子ノードを取得します。
        /// </summary>
        public InterfaceList<INodeParameter> Children { get; private set; }
        /// <summary>
        /// デバイスを元に初期化します。
        /// </summary>
        /// <param name="dev">デバイス。</param>
        public void Initialize(IDevice dev)
        {
            // Tag links the tree node back to this panel instance.
            this.Node.Tag = this;
            this.Node.ImageKey = "Parameter";
            this.Node.SelectedImageKey = "Parameter";
            this.Node.StateImageKey = "Parameter";
            this.Device = dev;
            // Device is set before the grids are built, and the toolbar actions later use it for
            // its address and collection.
            this.Initialize(dev.Collection);
        }
        #endregion
    }
}
