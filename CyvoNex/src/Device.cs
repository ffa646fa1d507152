/*
 * Presents one device as a WinForms user control and as a tree node. It builds a
 * ParameterCollection of records keyed by reference code, gives the records display maps and limit
 * rules between paired values, and binds header labels, alarm labels and a grid of live values to
 * them. Setup adds SettingPanel and, in factory mode, FactoryMode children under the node. Device
 * I/O runs inside methods that take an ICommunication, and the control queues its own requests by
 * raising RequestCommunication. Each exchange goes through a ParameterManager, and ReadDevice
 * stores the received data between BeginUpdate and EndUpdate. Initialize(IWorkSpace) must run
 * before Setup, because Setup binds controls that InitializeComponent creates.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;
using C1.Win.C1FlexGrid;
using RalveTor;
using RalveTor.Collections.Generic;
using RalveTor.Communicator;
using Common;
using Common.Device;
using Common.Parameter;
using CyvoNex.Node;
using CyvoNex.Properties;
using DeviceResources = CyvoNex.Properties.Device;
using SettingPanel = CyvoNex.Node.SettingPanel;

namespace CyvoNex
{
    public partial class Device : UserControl, IDevice, INode, IParameterPanel, ISerializeNode
    {
        /// <summary>
        /// Threshold for the operating-days label: a day count below 1825 shows white, and 1825 or
        /// more shows red. It is applied both in Initialize and on every change of the days record.
        /// </summary>
        public const ushort OperatingLimit = 1825;

        /// <summary>
        /// Device address, starting at 1. It is set by the four-argument constructor or through
        /// Address and DisplayAddress, and it is passed to every ParameterManager read and write.
        /// </summary>
        private int _address = 1;

        /// <summary>
        /// Format string for the last-update time, taken from lastUpdateText's designer text before
        /// that text is cleared. EndUpdate formats DateTime.Now with it, so it must be captured
        /// before the first EndUpdate.
        /// </summary>
        private string DateTimeFormat;

        #region コンストラクタ

        /// <summary>
        /// Builds only the child list and the tree node, whose Tag points back to this control so
        /// the node can lead to the device. Controls are created here only in DesignMode; at run
        /// time Initialize(IWorkSpace) creates them.
        /// </summary>
        public Device()
        {
            if (this.DesignMode)
            {
                InitializeComponent();

                // The button Tags start as false because the click handlers cast them to bool;
                // without these assignments the first click would fail on a null unbox.
                this.DateTimeFormat = lastUpdateText.Text;
                this.lastUpdateText.Text = string.Empty;
                this.alartStateButton.Tag = false;
                this.monitorButton.Tag = false;
            }

            this.Children = new InterfaceList<INodeParameter>();
            // NodeName reads Node.Text, and Node is still null at this point, so the node starts
            // with empty text; the four-argument constructor then sets the real name through
            // NodeName.
            this.Node = new TreeNode(this.NodeName);
            this.Node.Tag = this;
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so Node exists before NodeName writes to
        /// it. The series code is used as the image, selected image and state image key, so the
        /// tree shows the same icon in every state.
        /// </summary>
        public Device(string name, int address, string model, string seriesCode)
            : this()
        {
            this.NodeName = name;
            this._address = address;
            this.Model = model;
            this.Node.ImageKey = seriesCode;
            this.Node.SelectedImageKey = seriesCode;
            this.Node.StateImageKey = seriesCode;
        }

        #endregion

        private int _index;
        public int Index
        {
            get { return this._index; }
            set
            {
                // Only a real change stores the value and raises IndexChanged; assigning the
                // current index again does nothing.
                if (this._index != value)
                {
                    this._index = value;
                    this.OnIndexChanged();
                }
            }
        }

        [XmlIgnore]
        public Image DeviceImage
        {
            get { return null; }
        }

        public string DeviceName
        {
            get { return Resources.Genral_DeviceName; }
        }

        public bool FactoryMode { get; set; }

        [XmlIgnore]
        public virtual string DisplayAddress
        {
            // The address as text. A value that does not parse as an int, such as "A1", leaves
            // Address unchanged, while "5" sets Address to 5 and raises PropertyChanged through
            // the Address setter.
            get { return Address.ToString(); }
            set
            {
                int address = 0;

                if (int.TryParse(value, out address))
                {
                    Address = address;
                }
            }
        }

        /// <summary>
        /// Records keyed by reference code. It is null until InitializeCollection or Setup builds
        /// it, and Clear sets it back to null.
        /// </summary>
        public ParameterCollection Collection { get; set; }

        [XmlIgnore]
        public IWorkSpace WorkSpace { get; set; }

        /// <summary>
        /// Gates Start, every timer tick and the three command buttons. The monitor button sets and
        /// clears it, and any failure in Read, PeriodicRead or a button write clears it.
        /// </summary>
        public bool DoMonitoring { get; set; }

        /// <summary>
        /// Timer period in milliseconds. It is saved and restored as "Interval" by GetValues and
        /// SetValues, and Initialize(ParameterCollection) loads it into intervalSpin.
        /// </summary>
        public int MonitorInterval { get; set; } = 500;

        public bool Landscape { get; set; } = true;

        /// <summary>
        /// Monitor配下にぶら下がるGroupまたはModel
        /// </summary>
        public InterfaceList<INodeParameter> Children { get; set; }

        /// <summary>
        /// Model name. The constructor sets it, ReadAll and Read overwrite it from the device's
        /// name records, and WriteAll passes it to ValidateDevice before writing.
        /// </summary>
        public virtual string Model { get; set; }

        public virtual int Address
        {
            get { return this._address; }
            set
            {
                // Every assignment raises PropertyChanged, even when the value is unchanged,
                // unlike the Index setter.
                this._address = value;
                this.OnPropertyChanged();
            }
        }

        [XmlIgnore]
        public bool AllowSort
        {
            get { return true; }
        }

        /// <summary>
        /// デバイス接続開始時の処理
        /// </summary>
        public void Initialize(IWorkSpace ws)
        {
            // Creates the controls at run time and then takes the same first steps as the
            // design-time branch of the constructor. Setup, UpdateDevices and
            // Initialize(ParameterCollection) use these controls, so this call must come first.
            this.InitializeComponent();

            this.DateTimeFormat = lastUpdateText.Text;
            this.lastUpdateText.Text = string.Empty;
            this.alartStateButton.Tag = false;
            this.monitorButton.Tag = false;

            this.WorkSpace = ws;
        }

        /// <summary>
        /// Builds the collection once. When Collection is already set nothing happens, so existing
        /// records and their handlers stay as they are. The records must be created before
        /// InitializeParameter, because that method looks each one up by code.
        /// </summary>
        public void InitializeCollection()
        {
            if (this.Collection == null)
            {
                this.Collection = new ParameterCollection();
                this.Collection.Initialize(Parameteres.CreateParameteres());
                this.InitializeParameter();
            }
        }

        public INode GetDefaultNode()
        {
            // Returns the first SettingPanel child, or null when Setup has not yet added one.
            return this.Children.FirstOrDefault(r => r is SettingPanel);
        }

        public void Clear()
        {
            // Children are closed and disposed before the list, their tree nodes and the
            // collection are dropped. Collection set to null makes the next Setup rebuild every
            // parameter rule.
            foreach (var node in this.Children)
            {
                (node as IParameterPanel)?.Close();
                (node as UserControl)?.Dispose();
            }

            this.Children.Clear();
            this.Node.Nodes.Clear();
            this.Collection = null;
        }

        /// <summary>
        /// Makes sure the collection and its rules exist, then binds this control's own labels and
        /// grid. It then reconciles the children: one SettingPanel always, and one FactoryMode only
        /// while FactoryMode is true. Each child is initialized against this device, and its tree
        /// node is added once.
        /// </summary>
        public void Setup()
        {
            if (this.Collection == null)
            {
                this.Collection = new ParameterCollection();
                this.Collection.Initialize(Parameteres.CreateParameteres());
                this.InitializeParameter();
            }
            else if (this.Collection.Dictionary == null)
            {
                // A collection that exists but has no Dictionary gets its lookup rebuilt, and then
                // InitializeParameter runs again so the display maps and handlers are attached to
                // the records.
                this.Collection.InitializeDictionary();
                this.InitializeParameter();
            }

            try
            {
                // Suspends tree redrawing while nodes change. When the node is not yet in a tree,
                // TreeView is null and both calls are skipped. The finally block resumes drawing
                // even if a child's Initialize throws.
                this.Node.TreeView?.BeginUpdate();

                // Binds the interval spin, alarm labels, header labels, days label and grid to the
                // collection before any child is initialized.
                this.Initialize(this.Collection);

                // The Any check keeps exactly one SettingPanel across repeated Setup calls;
                // FactoryMode is guarded the same way below.
                if (!this.Children.Any(r => r is SettingPanel))
                {
                    this.Children.Add(new SettingPanel());
                }

                if (this.FactoryMode)
                {
                    if (!this.Children.Any(r => r is FactoryMode))
                    {
                        this.Children.Add(new FactoryMode());
                    }
                }
                else
                {
                    // Outside factory mode, a FactoryMode child left by an earlier Setup is taken
                    // out.
                    var fc = this.Children.FirstOrDefault(r => r is FactoryMode);

                    // The removed child is closed and disposed, and its tree node leaves the tree.
                    if (fc != null)
                    {
                        this.Children.Remove(fc);
                        this.Node.Nodes.Remove(fc.Node);
                        (fc as IParameterPanel)?.Close();
                        (fc as UserControl)?.Dispose();
                    }
                }

                foreach (var node in this.Children)
                {
                    // Every child, new or kept, is initialized again with this device. The
                    // Contains check stops a kept child's node from being added a second time.
                    node.Initialize(this);

                    if (!this.Node.Nodes.Contains(node.Node))
                    {
                        this.Node.Nodes.Add(node.Node);
                    }
                }
            }
            finally
            {
                this.Node.TreeView?.EndUpdate();
            }
        }

        /// <summary>
        /// Stores the workspace and sets the node text from NodeName before running the shared
        /// Setup.
        /// </summary>
        public void Setup(IWorkSpace space)
        {
            this.WorkSpace = space;
            this.Node.Text = this.NodeName;
            this.Setup();
        }

        /// <summary>
        /// Rebinds this control's labels and grid and re-initializes each existing child, without
        /// adding or removing children or tree nodes. Collection must already exist.
        /// </summary>
        public void UpdateDevices()
        {
            this.Initialize(this.Collection);

            foreach (var node in this.Children)
            {
                node.Initialize(this);
            }
        }

        /// <summary>
        /// When called off the UI thread, it re-runs itself synchronously through Invoke. It then
        /// walks every child and, recursively, each child's Children; a null Children list ends
        /// that branch.
        /// </summary>
        private void UpdateDisplay()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(this.UpdateDisplay));
                return;
            }

            this.Children.ForEach(r => this.UpdateDisplay(r));
        }

        private void UpdateDisplay(INodeParameter param)
        {
            param.Children?.ForEach(r => this.UpdateDisplay(r));
        }

        /// <summary>
        /// Returns two lines: the header text from resources, then the address, node name and model
        /// joined by commas, for example "1,Device1,ABC".
        /// </summary>
        public IEnumerable<string> ToCSV()
        {
            return new List<string>(new[]
            {
            Resources.Device_CSVHeader,
            string.Format("{0},{1},{2}", Address, NodeName, Model)
            });
        }

        #region IDevice Members


        ///<summary>
        /// デバイスにテレグラムを送信するためのイベント
        ///</summary>
        public event EventHandler<EventArgs<Action<ICommunication>>> RequestCommunication;

        /// <summary>
        /// Wraps the action in event args and raises RequestCommunication. With no subscriber the
        /// action is dropped and never runs.
        /// </summary>
        public void AddAction(Action<ICommunication> action)
        {
            this.RequestCommunication?.Invoke(this, new EventArgs<Action<ICommunication>>(action));
        }

        /// <summary> 通信結果を読み込んで、GUIに反映させる</summary>
        public void ReadDevice(IEnumerable<IParameter> receiveCommands)
        {
            // Stores the raw bytes of each received parameter in the record with the same
            // reference code; codes missing from the collection are skipped. When SetData fails,
            // the code and data are traced in binary form and the exception is rethrown, so later
            // parameters in the batch are not applied.
            foreach (var cmd in receiveCommands)
            {
                ParameterRecord rec;
                if (this.Collection.ContainsKey(cmd.ReferenceCode))
                {
                    try
                    {
                        rec = this.Collection[cmd.ReferenceCode];
                        rec.SetData(cmd.Data);
                    }
                    catch (Exception ex)
                    {
                        System.Diagnostics.Trace.WriteLine($"★☆★☆★☆★☆★☆★☆★☆★☆★☆ Error Reference[{cmd.ReferenceCode}], Data[{cmd.Data.ToBinaryString()}]");
                        System.Diagnostics.Trace.WriteLine(ex);

                        throw ex;
                    }
                }
            }
        }

        /// <summary>
        /// Reads a configuration block starting at 40001 and an input block starting at 30004,
        /// stores the results and derives Model from them. EndUpdate and UpdateDisplay run in
        /// finally, so they also run when a read fails, and the exception still propagates to the
        /// caller.
        /// </summary>
        public void ReadAll(ICommunication comm)
        {
            try
            {
                ParameterManager pm = new ParameterManager();
                pm.ReadDevice(comm, 40001, DeviceFunction.AnalogConfigRead, this.Address, 10000, this.Collection);
                pm.ReadDevice(comm, 30004, DeviceFunction.AnalogInputRead, this.Address, 300, this.Collection);

                this.BeginUpdate();
                this.ReadDevice(pm.Parameters);

                // The Model text comes from the records IsRanged(49551, 49557) selects, sorted by
                // code. Each record's bytes are reversed before ASCII decoding, so bytes {0x42,
                // 0x41} become "AB". NUL characters are trimmed from both ends.
                this.Model = new string(pm.Parameters
                        .Where(r => r.ReferenceCode.IsRanged(49551, 49557))
                        .OrderBy(r => r.ReferenceCode)
                        .SelectMany(r => Encoding.ASCII.GetChars(r.Data.Reverse().ToArray()))
                        .ToArray()).Trim('\0');
            }
            finally
            {
                this.EndUpdate();
                this.UpdateDisplay();
            }
        }

        /// <summary>
        /// Calls ValidateDevice with the address and model first; when it returns false, nothing is
        /// written, but the finally block still runs. Otherwise every writable record goes to the
        /// device in one WriteDevice call. The same entries are then fed back through ReadDevice,
        /// so the display shows what was sent.
        /// </summary>
        public void WriteAll(ICommunication comm)
        {
            try
            {
                ParameterManager pm = new ParameterManager();

                if (!pm.ValidateDevice(comm, this.Address, this.Model, this))
                {
                    return;
                }

                // Works on a separate list of the collection's records rather than the live list.
                List<ParameterRecord> writeTargetParameter = new List<ParameterRecord>(this.Collection.Collection);

                // Leaves out null records, records without a WriteCode and records whose WriteCode
                // is 0. It keeps one entry per reference code and drops any null that
                // CreateParameterEntry returns.
                var writable = writeTargetParameter
                    .Where(r => r != null && r.WriteCode.HasValue && r.WriteCode.Value != 0)
                    .Distinct(r => r.ReferenceCode)
                    .Select(r => r.CreateParameterEntry())
                    .Where(r => r != null);

                pm.Parameters.AddRange(writable);
                pm.WriteDevice(comm, this.Address, pm.Parameters);

                this.BeginUpdate();
                this.ReadDevice(pm.Parameters);
            }
            finally
            {
                this.EndUpdate();
                this.UpdateDisplay();
            }
        }

        #endregion

        #region INode Members

        /// <summary>
        /// Loads MonitorInterval into the spin, then binds each ParameterStatusLabel in alartPanel
        /// and the three header labels to the collection. It shows the day count, subscribes to its
        /// changes and rebuilds the grid.
        /// </summary>
        public void Initialize(ParameterCollection collection)
        {
            this.intervalSpin.Spin.UpDownControl.SetValue(this.MonitorInterval);

            foreach (var item in this.alartPanel.Controls)
            {
                var psl = item as ParameterStatusLabel;

                if (psl != null)
                {
                    psl.SetParameterRecord(collection);

                    // The label's Tag holds a bit number as text: "0", "1" and "2" in the
                    // designer. A set bit in DigitValue turns the label white on red, and a clear
                    // bit turns it black on silver. For example, DigitValue 5 (binary 101) lights
                    // the labels tagged 0 and 2 and leaves tag 1 silver.
                    psl.ParameterChanged += (sender, ev) =>
                        {
                            var label = sender as ParameterStatusLabel;

                            // A label without a Tag keeps its colours. A Tag must be numeric text,
                            // or Convert.ToInt32 throws.
                            if (label == null || label.Tag == null)
                            {
                                return;
                            }

                            var val = Convert.ToInt32((string)label.Tag);

                            if ((label.Parameter.DigitValue & (1 << val)) != 0)
                            {
                                label.BackColor = Color.Red;
                                label.ForeColor = Color.White;
                            }
                            else
                            {
                                label.BackColor = Color.Silver;
                                label.ForeColor = Color.Black;
                            }
                        };
                }
            }

            this.deviceNameParameterLabel.SetParameterRecord(collection);
            this.serialNumberParameterLabel.SetParameterRecord(collection);
            this.romVersionParameterLabel.SetParameterRecord(collection);

            // Reads the day count from record 49594 now, then subscribes to that record so the
            // label follows every later read, such as the four-record block PeriodicRead fetches
            // from 49594.
            var daysRecord = collection[49594];

            var days = daysRecord.DigitValue;
            this.daysLabel.Text = days.ToString();
            // For example, 1824 days shows white and 1825 shows red.
            this.daysLabel.ForeColor = days < Device.OperatingLimit ? Color.White : Color.Red;
            daysRecord.ValueChanged += this.DaysParameter_ValueChanged;

            this.InitializeGrid(collection);
        }

        /// <summary>
        /// Does nothing unless DoMonitoring is set. Otherwise it does what the monitor start button
        /// does: it updates the button and queues a full Read.
        /// </summary>
        public void Start()
        {
            if (!this.DoMonitoring)
            {
                return;
            }

            this.StartComm();
        }

        /// <summary>
        /// Stops the timer and resets the monitor button but leaves DoMonitoring alone, so a later
        /// Start resumes monitoring if the flag is still set.
        /// </summary>
        public void Stop()
        {
            this.StopComm();
        }

        public void Close()
        {
        }

        /// <summary>
        /// Does nothing until the control's handle exists. From another thread it runs itself on
        /// the UI thread through Invoke and waits. Each caller in this control pairs it with
        /// EndUpdate in a finally block.
        /// </summary>
        public void BeginUpdate()
        {
            if (!this.Created)
            {
                return;
            }

            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(this.BeginUpdate));
                return;
            }

            this.flexgrid.BeginUpdate();
        }

        /// <summary>
        /// Resumes grid drawing and stamps lastUpdateText with the current time in DateTimeFormat.
        /// Because callers run it from finally blocks, the stamp also moves after a failed
        /// exchange.
        /// </summary>
        public void EndUpdate()
        {
            if (!this.Created)
            {
                return;
            }

            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(this.EndUpdate));
                return;
            }

            this.flexgrid.EndUpdate();

            this.lastUpdateText.Text = DateTime.Now.ToString(this.DateTimeFormat);
        }

        /// <summary>
        /// Adds one read-only row per caption and code pair, in the order listed, so PV is the
        /// first row below the fixed rows. Column 1 holds a ParameterNumericTextCell bound to that
        /// row's reference code.
        /// </summary>
        void InitializeGrid(ParameterCollection collection)
        {
            var grid = this.flexgrid;
            // Cutting the row count back to the fixed rows removes rows from earlier calls, so
            // repeated Initialize calls do not duplicate the list.
            grid.Rows.Count = grid.Rows.Fixed;

            foreach (var item in new[]
            { 
                Tuple.Create(DeviceResources.Header_PV,   30101),
                Tuple.Create(DeviceResources.Header_PVStatus,   30102),
                Tuple.Create(DeviceResources.Header_RealSV,   30103),
                Tuple.Create(DeviceResources.Header_SVStatus,   30104),
                Tuple.Create(DeviceResources.Header_MV,   30105),
                Tuple.Create(DeviceResources.Header_MVStatus,   30106),
                Tuple.Create(DeviceResources.Header_Event,   30110),
                Tuple.Create(DeviceResources.Header_EventStatus,   30142),
                Tuple.Create(DeviceResources.Header_SettingSV,   30109),
                Tuple.Create(DeviceResources.Header_AT,    49502),
                Tuple.Create(DeviceResources.Header_RunReady,    49510),
                Tuple.Create(DeviceResources.Header_AutoManual,    49503),
            })
            {
                var r = grid.Rows.Add();
                r.Caption = item.Item1;
                r.AllowEditing = false;

                var pnc = new ParameterNumericTextCell(grid, r.Index, 1);
                pnc.ReferenceCode = item.Item2;
                pnc.SetParameterRecord(collection);
                r[1] = pnc;
            }
        }

        #endregion

        #region ISerializeNode Members

        /// <summary> 定義XMLで使用するNode</summary>
        [XmlIgnore]
        public TreeNode Node
        {
            // Has a private setter and is assigned only in the parameterless constructor;
            // serialization skips it.
            get;
            private set;
        }

        ///<summary> TreeViewのNodeのNode名</summary>
        public string NodeName
        {
            // The name is stored in Node.Text, not in a field. It reads as empty while Node is
            // null, and a write made then is lost, yet NodeNameChanged is still raised.
            get
            {
                var name = string.Empty;
                if (this.Node != null)
                {
                    name = this.Node.Text;
                }

                return name;
            }
            set
            {
                if (this.Node != null)
                {
                    this.Node.Text = value;
                }

                this.OnNodeNameChanged();
            }
        }

        /// <summary>Nodeの名称を変更可能にする</summary>
        [XmlIgnore]
        public bool AllowEditName
        {
            // The device node can be renamed but, as the next properties state, cannot be copied
            // through the clipboard or deleted.
            get { return true; }
        }

        /// <summary> Node上で使用できるヘルプのTag</summary>
        [XmlIgnore]
        public string HelpTag
        {
            get { return "Monitor"; }
        }

        [XmlIgnore]
        public bool AllowClipBoard
        {
            get { return false; }
        }

        /// <summary> 指定ノードの削除を許可するかを取得する</summary> 
        [XmlIgnore]
        public bool AllowDelete
        {
            get { return false; }
        }

        /// <summary> 監視設定 取得</summary>
        public IEnumerable<Tuple<string, byte[]>> GetValues()
        {
            // Interval is the only monitoring setting saved. BitConverter writes it as 4 bytes in
            // machine byte order; 500 becomes {0xF4, 0x01, 0x00, 0x00} on a little-endian machine.
            return new List<Tuple<string, byte[]>>
            {
                Tuple.Create("Interval",BitConverter.GetBytes(this.MonitorInterval)),
            };
        }

        /// <summary> 監視設定値の設定</summary>
        public void SetValues(IEnumerable<Tuple<string, byte[]>> values)
        {
            // Applies the pairs in order, so when a key appears twice the later value wins.
            foreach (var item in values)
            {
                this.SetValues(item.Item1, item.Item2);
            }
        }

        /// <summary> 監視設定値の設定</summary>
        public void SetValues(string key, byte[] value)
        {
            // Keys other than "Interval" are ignored. The value needs at least 4 bytes, or
            // BitConverter.ToInt32 throws.
            if (key.Equals("Interval"))
            {
                this.MonitorInterval = BitConverter.ToInt32(value, 0);
            }
        }


        public event EventHandler NodeNameChanged;
        /// <summary>
        /// ノード名が更新された際に発生する
        /// </summary>
        protected virtual void OnNodeNameChanged()
        {
            NodeNameChanged?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler IndexChanged;
        /// <summary>
        /// 表示状態が更新された際に発生する
        /// </summary>
        protected virtual void OnIndexChanged()
        {
            IndexChanged?.Invoke(this, EventArgs.Empty);
        }

        #endregion//ISerializeNode Members


        #region IParameterPanel

        public event EventHandler PropertyChanged;

        protected virtual void OnPropertyChanged()
        {
            this.PropertyChanged.Raise(this, EventArgs.Empty);
        }

        public bool CanPrint
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Collects printable nodes depth-first, each parent before its children. The device itself
        /// is never included because CanPrint is false, so the result holds only descendants whose
        /// CanPrint is true.
        /// </summary>
        public INode[] GetPrintNodes()
        {
            var l = new List<INode>();
            if (this.CanPrint)
            {
                l.Add(this);
            }
            if (this.Children != null)
            {
                foreach (var child in this.Children)
                {
                    l.AddRange(this.GetPrintNodes(child));
                }
            }
            return l.ToArray();
        }

        /// <summary>
        /// Same depth-first collection for one subtree: the node itself when it can print, then its
        /// children in order.
        /// </summary>
        public INode[] GetPrintNodes(INodeParameter node)
        {
            var l = new List<INode>();
            if (node.CanPrint)
            {
                l.Add(node);
            }
            if (node.Children != null)
            {
                foreach (var child in node.Children)
                {
                    l.AddRange(this.GetPrintNodes(child));
                }
            }
            return l.ToArray();
        }

        public void Print(System.Drawing.Printing.PrintPageEventArgs ev)
        {
        }
        #endregion

        #region ControlAction

        private void AlartStateButton_Click(object sender, EventArgs e)
        {
            // The Tag holds the state from before the click. Starting from false, the first click
            // stores true, shows alartPanel and sets the expand image; the next click hides the
            // panel and restores the collapse image.
            bool shown = (bool)this.alartStateButton.Tag;

            this.alartStateButton.Tag = !shown;
            this.alartStateButton.Image = shown ? Resources.collapse : Resources.expand;
            this.alartPanel.Visible = !shown;
        }

        private void MonitorButton_Click(object sender, EventArgs e)
        {
            // A true Tag, set by StartComm and cleared by StopComm, means monitoring is running.
            // Stopping halts communication before clearing the flag. Starting sets the flag first,
            // so ticks after the first Read are not skipped.
            if ((bool)this.monitorButton.Tag)
            {
                this.StopComm();
                this.DoMonitoring = false;
            }
            else
            {
                this.DoMonitoring = true;
                this.StartComm();
            }
        }

        private void IntervalSpin_Validated(object sender, EventArgs e)
        {
            // Empty or non-numeric input gives null and leaves the interval unchanged. The
            // designer makes the spin clamp its value to the range 100 to 9999, so an entry of 50
            // becomes 100. The new interval applies to the timer at once.
            var num = this.intervalSpin.Spin.UpDownControl.GetInt32();

            if (num == null)
            {
                return;
            }

            this.MonitorInterval = num.Value;
            this.periodTimer.Interval = this.MonitorInterval;
        }

        private void AutoSwitchButton_Click(object sender, EventArgs e)
        {
            // Requires monitoring, so the value of record 49503 read below comes from recent
            // polls. A value of 0 (AUTO in its map) prepares a switch to manual; any other value
            // prepares a switch to auto.
            if (!this.DoMonitoring)
            {
                MessageBox.Show(this, DeviceResources.Message_NotMonitorWarning, this.NodeName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            var rec = Collection[49503];
            var cmd = rec.CreateParameterEntry();

            string message = string.Empty;

            if (rec.DigitValue == 0)
            {
                message = DeviceResources.Message_ConfirmManual;
                // {1, 0} is the value 1 with the low byte first, the same layout the DataMap keys
                // use; new byte[2] is the value 0.
                cmd.Data = new byte[] { 1, 0 };
            }
            else
            {
                message = DeviceResources.Message_ConfirmAuto;
                cmd.Data = new byte[2];
            }

            if (MessageBox.Show(this, message, this.NodeName, MessageBoxButtons.YesNo, MessageBoxIcon.Question)==DialogResult.No)
            {
                return;
            }

            // The entry is built at click time and runs later, when whoever handles
            // RequestCommunication executes the action. Record changes made by polls in between do
            // not alter what is written.
            this.RequestCommunication?.Invoke(this, new EventArgs<Action<ICommunication>>(comm =>
            {
                try
                {
                    ParameterManager pm = new ParameterManager();
                    pm.Parameters.Add(cmd);
                    pm.WriteDevice(comm, this.Address, pm.Parameters);

                    this.BeginUpdate();
                    this.ReadDevice(pm.Parameters);
                }
                catch (Exception ex)
                {
                    // On failure the timer stops, the button resets and DoMonitoring is cleared,
                    // so ticks and Start stay idle until the user restarts monitoring. The
                    // exception then goes to whoever ran the action.
                    this.Stop();
                    this.DoMonitoring = false;
                    throw ex;
                }
                finally
                {
                    this.EndUpdate();
                }
            }));
        }

        /// <summary> AT開始ボタン</summary>
        private void ATButton_Click(object sender, EventArgs e)
        {
            // Toggles record 49502 in the same way as the auto/manual switch: 0 (END in its map)
            // asks to start and writes 1, and any other value asks to end and writes 0.
            if (!this.DoMonitoring)
            {
                MessageBox.Show(this, DeviceResources.Message_NotMonitorWarning, this.NodeName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            string message = string.Empty;

            var rec = Collection[49502];
            var cmd = rec.CreateParameterEntry();

            if (rec.DigitValue == 0)
            {
                message = DeviceResources.Message_ConfirmATStart;
                cmd.Data = new byte[] { 1, 0 };
            }
            else
            {
                message = DeviceResources.Message_ConfirmATEnd;
                cmd.Data = new byte[2];
            }

            if (MessageBox.Show(this, message, this.NodeName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
            {
                return;
            }

            this.RequestCommunication?.Invoke(this, new EventArgs<Action<ICommunication>>(comm =>
            {
                try
                {
                    ParameterManager pm = new ParameterManager();
                    pm.Parameters.Add(cmd);
                    pm.WriteDevice(comm, this.Address, pm.Parameters);

                    this.BeginUpdate();
                    this.ReadDevice(pm.Parameters);
                }
                catch (Exception ex)
                {
                    this.Stop();
                    this.DoMonitoring = false;
                    throw ex;
                }
                finally
                {
                    this.EndUpdate();
                }
            }));
        }

        /// <summary> RUN/READY</summary>
        private void RunReadyButton_Click(object sender, EventArgs e)
        {
            // Toggles record 49510: 0 (RUN in its map) asks to go to READY and writes 1, and any
            // other value asks for RUN and writes 0. The write then runs through
            // RequestCommunication as the other buttons do.
            if (!this.DoMonitoring)
            {
                MessageBox.Show(this, DeviceResources.Message_NotMonitorWarning, this.NodeName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            string message = string.Empty;

            var rec = Collection[49510];
            var cmd = rec.CreateParameterEntry();

            if (rec.DigitValue == 0)
            {
                message = DeviceResources.Message_ConfirmReady;
                cmd.Data = new byte[] { 1, 0 };
            }
            else
            {
                message = DeviceResources.Message_ConfirmRun;
                cmd.Data = new byte[2];
            }

            if (MessageBox.Show(this, message, this.NodeName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
            {
                return;
            }

            this.RequestCommunication?.Invoke(this, new EventArgs<Action<ICommunication>>(comm =>
            {
                try
                {
                    ParameterManager pm = new ParameterManager();
                    pm.Parameters.Add(cmd);
                    pm.WriteDevice(comm, this.Address, pm.Parameters);

                    this.BeginUpdate();
                    this.ReadDevice(pm.Parameters);
                }
                catch (Exception ex)
                {
                    this.Stop();
                    this.DoMonitoring = false;
                    throw ex;
                }
                finally
                {
                    this.EndUpdate();
                }
            }));
        }

        private void DaysParameter_ValueChanged(object sender, EventArgs e)
        {
            // The record can change during a read that is not on the UI thread, so the handler
            // re-runs itself on the UI thread with the same arguments before it touches the label.
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() => DaysParameter_ValueChanged(sender, e)));
                return;
            }

            var rec = sender as ParameterRecord;
            var days = rec.DigitValue;

            this.daysLabel.Text = days.ToString();
            this.daysLabel.ForeColor = days < Device.OperatingLimit ? Color.White : Color.Red;
        }

        #endregion

        #region Parameter定義

        /// <summary>
        /// Gives records, looked up directly by reference code, DataMap tables that turn raw
        /// two-byte values into display text, and handlers that keep paired limits consistent. Map
        /// keys have the low byte first, so {1, 0} is the value 1. This runs only when a collection
        /// or its dictionary is built or rebuilt.
        /// </summary>
        private void InitializeParameter()
        {
            ParameterRecord rec = null;

            #region 40001

            //入力方式
            rec = this.Collection[40001];
            rec.DataMap = new Dictionary<byte[], string>();
            foreach (InputType item in Enum.GetValues(typeof(InputType)))
            {
                // Enum values become keys through BitConverter on a ushort, which on a
                // little-endian machine gives the same low-byte-first layout as the literal keys.
                var bytes = BitConverter.GetBytes((ushort)item);
                rec.DataMap.Add(bytes, item.GetDisplayText());

            }

            #endregion

            #region 40004

            //SVH
            rec = this.Collection[40004];
            // Keeps record 40005's lower bound one display step above this value. With one decimal
            // place and a value of 100.0, the Minimum becomes 100.1; with no decimal places, 101.
            rec.ValueChanged += (sender, ev) =>
            {
                var r = sender as ParameterRecord;
                var toSet = this.Collection[r.ReferenceCode + 1];

                toSet.Minimum = r.Value + (1 / Math.Pow(10, toSet.DecimalPlace));
            };

            // The event's value is read as an InputType, and its range is chosen by the unit in
            // record 49564, where 1 is labelled °F. The range is scaled by 10 to the power of
            // DecimalPlace, so a raw minimum of -2000 with one place gives -200.0. The value is
            // then reset to the new minimum.
            rec.StatusChanged += (sender, ev) =>
                {
                    var r = sender as ParameterRecord;
                    var value = (ushort)ev.Value.DigitValue;
                    var isFahrenheit = this.Collection[49564].DigitValue == 1;
                    var range = ((InputType)value).GetRange(isFahrenheit);

                    r.Maximum = range.Maximum / Math.Pow(10, r.DecimalPlace);
                    r.Minimum = range.Minimum / Math.Pow(10, r.DecimalPlace);
                    r.SetValue(r.Minimum);
                };

            #endregion

            #region 40005

            //SVL
            rec = this.Collection[40005];
            // Mirrors 40004: it keeps 40004's upper bound one step below this value. After an
            // input type change this record resets to the range maximum, so the pair spans the
            // whole range.
            rec.ValueChanged += (sender, ev) =>
            {
                var r = sender as ParameterRecord;
                var toSet = this.Collection[r.ReferenceCode - 1];

                toSet.Maximum = r.Value - (1 / Math.Pow(10, toSet.DecimalPlace));
            };

            rec.StatusChanged += (sender, ev) =>
            {
                var r = sender as ParameterRecord;
                var value = (ushort)ev.Value.DigitValue;
                var isFahrenheit = this.Collection[49564].DigitValue == 1;
                var range = ((InputType)value).GetRange(isFahrenheit);

                r.Maximum = range.Maximum / Math.Pow(10, r.DecimalPlace);
                r.Minimum = range.Minimum / Math.Pow(10, r.DecimalPlace);
                r.SetValue(r.Maximum);
            };

            #endregion

            #region 40209,40210

            // Same one-step rule for the pair 40209 and 40210: 40209 stays below 40210.
            this.Collection[40209].ValueChanged += (sender, ev) =>
            {
                var r = sender as ParameterRecord;
                var toSet = this.Collection[r.ReferenceCode + 1];

                toSet.Minimum = r.Value + (1 / Math.Pow(10, toSet.DecimalPlace));
            };

            this.Collection[40210].ValueChanged += (sender, ev) =>
            {
                var r = sender as ParameterRecord;
                var toSet = this.Collection[r.ReferenceCode - 1];

                toSet.Maximum = r.Value - (1 / Math.Pow(10, toSet.DecimalPlace));
            };

            #endregion

            #region 40012

            //AT
            rec = this.Collection[40012];
            rec.DataMap = new Dictionary<byte[], string>();
            rec.DataMap.Add(new byte[] { 0, 0 }, "OFF");

            #endregion

            #region 40031

            //PV1パターン
            rec = this.Collection[40031];
            rec.DataMap = new Dictionary<byte[], string>();
            foreach (EventMode item in Enum.GetValues(typeof(EventMode)))
            {
                var bytes = BitConverter.GetBytes((ushort)item);
                rec.DataMap.Add(bytes, item.GetDisplayText());
            }

            #endregion

            #region 40033

            //正逆動作
            rec = this.Collection[40033];
            rec.DataMap = new Dictionary<byte[], string>();
            rec.DataMap.Add(new byte[] { 0, 0 }, "0:NORMAL");
            rec.DataMap.Add(new byte[] { 1, 0 }, "1:REVERSE");

            #endregion

            #region 40061

            rec = this.Collection[40061];

            rec.DataMap = new Dictionary<byte[], string>();
            rec.DataMap.Add(new byte[] { 0, 0 }, "0:Modbus RTU");
            rec.DataMap.Add(new byte[] { 1, 0 }, "1:Modbus ASCII");

            // Rebuilds record 40065's choices from CharaType each time 40061 changes. For value 0
            // (Modbus RTU in its map) the types with 7 data bits are left out. The value is then
            // set to 4 for RTU or 0 for ASCII. The handler clears 40065's DataMap, which this
            // method creates further down.
            rec.ValueChanged += (sender, ev) =>
            {
                var r = sender as ParameterRecord;
                var characterRecord = this.Collection[40065];
                var val = r.DigitValue;

                characterRecord.DataMap.Clear();

                foreach (CharaType item in Enum.GetValues(typeof(CharaType)))
                {
                    if (val == 0)
                    {

                        if (item.GetDataBits() == 7)
                        {
                            continue;
                        }
                    }
                    var bytes = BitConverter.GetBytes((ushort)item);
                    characterRecord.DataMap.Add(bytes, item.GetDisplayText());
                }

                characterRecord.Value = val == 0 ? 4 : 0;
            };

            #endregion

            #region 40062

            //通信モード
            rec = this.Collection[40062];
            rec.DataMap = new Dictionary<byte[], string>();
            foreach (CommMode item in Enum.GetValues(typeof(CommMode)))
            {
                var bytes = BitConverter.GetBytes((ushort)item);
                rec.DataMap.Add(bytes, item.GetDisplayText());
            }

            #endregion

            #region 40064

            //ボーレート
            rec = this.Collection[40064];
            rec.DataMap = new Dictionary<byte[], string>();
            foreach (BaudrateType item in Enum.GetValues(typeof(BaudrateType)))
            {
                var bytes = BitConverter.GetBytes((ushort)item);
                rec.DataMap.Add(bytes, item.GetDisplayText());
            }

            #endregion

            #region 40065

            // Builds the first list of 40065 from 40061's value at setup time, using the same
            // 7-bit filter as the handler above.
            var mode = this.Collection[40061].DigitValue;

            rec = this.Collection[40065];
            rec.DataMap = new Dictionary<byte[], string>();

            foreach (CharaType item in Enum.GetValues(typeof(CharaType)))
            {
                if (mode == 0)
                {
                    if (item.GetDataBits() == 7)
                    {
                        continue;
                    }
                }

                var bytes = BitConverter.GetBytes((ushort)item);
                rec.DataMap.Add(bytes, item.GetDisplayText());
            }

            #endregion

            #region 40092

            //OUT1
            rec = this.Collection[40092];
            rec.DataMap = new Dictionary<byte[], string>();
            rec.DataMap.Add(new byte[] { 0, 0 }, "0:CONTINUE");
            rec.DataMap.Add(new byte[] { 1, 0 }, "1:READY");

            #endregion

            #region 40093

            //ALM1
            rec = this.Collection[40093];
            rec.DataMap = new Dictionary<byte[], string>();
            rec.DataMap.Add(new byte[] { 0, 0 }, "0:OFF");
            rec.DataMap.Add(new byte[] { 1, 0 }, "1:ON");

            #endregion

            #region 40118

            //単位
            rec = this.Collection[40118];
            rec.DataMap = new Dictionary<byte[], string>();
            rec.DataMap.Add(new byte[] { 1, 0 }, "1:MIN");
            rec.DataMap.Add(new byte[] { 2, 0 }, "2:HOUR");

            #endregion

            #region 40119

            //Iゾーン保持
            rec = this.Collection[40119];
            rec.DataMap = new Dictionary<byte[], string>();
            rec.DataMap.Add(new byte[] { 0, 0 }, "0:SV");
            rec.DataMap.Add(new byte[] { 1, 0 }, "1:PV");

            #endregion

            #region 40207

            //入力加算積分
            rec = this.Collection[40207];
            rec.DataMap = new Dictionary<byte[], string>();
            rec.DataMap.Add(new byte[] { 0, 0 }, "0:∞");

            #endregion

            #region 40208

            //入力移動慣性
            rec = this.Collection[40208];
            rec.DataMap = new Dictionary<byte[], string>();
            rec.DataMap.Add(new byte[] { 0, 0 }, "0:OFF");

            #endregion

            #region 40240

            //設定SV EEPROM
            rec = this.Collection[40240];
            rec.DataMap = new Dictionary<byte[], string>();
            rec.DataMap.Add(new byte[] { 0, 0 }, "0:OFF");
            rec.DataMap.Add(new byte[] { 1, 0 }, "1:ON");

            #endregion

            #region 48001

            //動作モード
            rec = this.Collection[48001];
            rec.DataMap = new Dictionary<byte[], string>();
            rec.DataMap.Add(new byte[] { 0, 0 }, "0:NON");
            rec.DataMap.Add(new byte[] { 1, 0 }, "1:READY");
            rec.DataMap.Add(new byte[] { 2, 0 }, "2:MANUAL");
            rec.DataMap.Add(new byte[] { 3, 0 }, "3:RELAY");

            #endregion

            #region 48052

            //ERAM
            rec = this.Collection[48052];
            rec.DataMap = new Dictionary<byte[], string>();
            rec.DataMap.Add(new byte[] { 0, 0 }, "OFF");
            // The ON key is the two-byte pattern {0xAA, 0x55}, not 1, so any other nonzero value
            // has no label in this map.
            rec.DataMap.Add(new byte[] { 0xAA, 0x55 }, "ON");

            #endregion

            #region 48053

            //PV1倍率
            for (int id = 48053; id <= 48060; id++)
            {
                // Codes 48053 through 48060 inclusive, eight records, accept negative values.
                this.Collection[id].AllowMinus = true;
            }

            #endregion

            #region 48061

            //Setting移行
            rec = this.Collection[48061];
            rec.DataMap = new Dictionary<byte[], string>();
            rec.DataMap.Add(new byte[] { 0, 0 }, "0:NON");
            rec.DataMap.Add(new byte[] { 1, 0 }, "1:USER");
            rec.DataMap.Add(new byte[] { 2, 0 }, "2:FACTORY");
            rec.DataMap.Add(new byte[] { 3, 0 }, "3:DEVICE");
            rec.DataMap.Add(new byte[] { 4, 0 }, "4:ALL");

            #endregion

            #region 48062

            rec = this.Collection[48062];
            rec.DataMap = new Dictionary<byte[], string>();
            foreach (var item in Enum.GetValues(typeof(ParameterSwitchType)))
            {
                // These keys come from ParameterSwitchType.ToBytes instead of BitConverter.
                rec.DataMap.Add(((ParameterSwitchType)item).ToBytes(), ((ParameterSwitchType)item).GetDisplayText());
            }

            #endregion

            #region 49501

            //読込
            rec = this.Collection[49501];
            rec.DataMap = new Dictionary<byte[], string>();
            rec.DataMap.Add(new byte[] { 0, 0 }, "0:NON");
            rec.DataMap.Add(new byte[] { 1, 0 }, "1:OPERATE");
            rec.DataMap.Add(new byte[] { 2, 0 }, "2:ALL");

            #endregion

            #region 49502

            //AT実行
            rec = this.Collection[49502];
            rec.DataMap = new Dictionary<byte[], string>();
            rec.DataMap.Add(new byte[] { 0, 0 }, "0:END");
            rec.DataMap.Add(new byte[] { 1, 0 }, "1:START");

            #endregion

            #region 49503

            //モード切替
            rec = this.Collection[49503];
            rec.DataMap = new Dictionary<byte[], string>();
            rec.DataMap.Add(new byte[] { 0, 0 }, "0:AUTO");
            rec.DataMap.Add(new byte[] { 1, 0 }, "1:MANUAL");

            #endregion

            #region 49510

            //RUN/READY
            rec = this.Collection[49510];
            rec.DataMap = new Dictionary<byte[], string>();
            rec.DataMap.Add(new byte[] { 0, 0 }, "0:RUN");
            rec.DataMap.Add(new byte[] { 1, 0 }, "1:READY");

            #endregion

            #region 49564

            //°C/°F
            rec = this.Collection[49564];
            rec.DataMap = new Dictionary<byte[], string>();
            rec.DataMap.Add(new byte[] { 0, 0 }, "0:°C");
            rec.DataMap.Add(new byte[] { 1, 0 }, "1:°F");

            #endregion

            #region 49588

            //キー操作ロック
            rec = this.Collection[49588];
            rec.DataMap = new Dictionary<byte[], string>();
            rec.DataMap.Add(new byte[] { 0, 0 }, "0:OFF");
            rec.DataMap.Add(new byte[] { 1, 0 }, "1:ON");

            #endregion

            #region 49589

            //スタート・ストップ Ｄｉ
            rec = this.Collection[49589];
            rec.DataMap = new Dictionary<byte[], string>();
            rec.DataMap.Add(new byte[] { 0, 0 }, "0:ON");
            rec.DataMap.Add(new byte[] { 1, 0 }, "1:OFF");

            #endregion

            #region 30101

            //PV
            rec = this.Collection[30101];
            rec.DataMap = new Dictionary<byte[], string>();
            // {0xff, 0x7f} is 0x7FFF and {0x00, 0x80} is 0x8000, the ends of the signed 16-bit
            // range; they show as +OVR and -OVR instead of numbers. AllowMinus lets other negative
            // readings display with a sign.
            rec.DataMap.Add(new byte[] { 0xff, 0x7f }, "+OVR");
            rec.DataMap.Add(new byte[] { 0x00, 0x80 }, "-OVR");
            rec.AllowMinus = true;

            #endregion

            #region 30102

            //PVステータス
            rec = this.Collection[30102];
            rec.DataMap = new Dictionary<byte[], string>();
            rec.DataMap.Add(new byte[] { 0, 0 }, "NORMAL");
            rec.DataMap.Add(new byte[] { 1, 0 }, "+OVR");
            rec.DataMap.Add(new byte[] { 2, 0 }, "-OVR");

            #endregion

            #region 30104

            //SV
            rec = this.Collection[30104];
            rec.DataMap = new Dictionary<byte[], string>();
            rec.DataMap.Add(new byte[] { 0, 0 }, "SV");
            rec.DataMap.Add(new byte[] { 1, 0 }, "REMOTE");
            rec.DataMap.Add(new byte[] { 2, 0 }, "SLOPE");

            #endregion

            #region 30106

            //メイン出力ステータス
            rec = this.Collection[30106];
            rec.DataMap = new Dictionary<byte[], string>();
            rec.DataMap.Add(new byte[] { 0, 0 }, "AUTO");
            rec.DataMap.Add(new byte[] { 1, 0 }, "MANUAL");
            rec.DataMap.Add(new byte[] { 2, 0 }, "AT");
            rec.DataMap.Add(new byte[] { 3, 0 }, "END");
            rec.DataMap.Add(new byte[] { 4, 0 }, "PVFAIL");

            #endregion

            #region 30142 

            //ステータス

            rec = this.Collection[30142];
            rec.DataMap = new Dictionary<byte[], string>();
            rec.DataMap.Add(new byte[] { 0, 0 }, "OFF");
            rec.DataMap.Add(new byte[] { 1, 0 }, "ON");
            rec.DataMap.Add(new byte[] { 2, 0 }, "WAIT");

            #endregion
        }

        #endregion

        #region 通信用メソッド

        /// <summary> 全送受信を行う</summary>
        public void Read(ICommunication comm)
        {
            // The first monitoring exchange, queued by StartComm. It reads the name block from
            // 49551, the configuration from 40001, the operating block from 49502, the device
            // information from 30004 and the inputs from 30101, then stores them and derives
            // Model. The timer starts only after these steps succeed; a failure stops monitoring
            // and rethrows.
            try
            {
                var pm = new ParameterManager();

                //EEPROM 見出し
                pm.ReadDevice(comm, 49551, DeviceFunction.AnalogConfigRead, this.Address, 50, this.Collection);

                //指定方式信号
                pm.ReadDevice(comm, 40001, DeviceFunction.AnalogConfigRead, this.Address, 8, this.Collection);

                //動作モード
                pm.ReadDevice(comm, 49502, DeviceFunction.AnalogConfigRead, this.Address, 10, this.Collection);

                //機器情報
                pm.ReadDevice(comm, 30004, DeviceFunction.AnalogInputRead, this.Address, 3, this.Collection);

                //よく使うところだけ
                pm.ReadDevice(comm, 30101, DeviceFunction.AnalogInputRead, this.Address, 50, this.Collection);


                this.BeginUpdate();
                this.ReadDevice(pm.Parameters);

                this.Model = new string(pm.Parameters
                        .Where(r => r.ReferenceCode.IsRanged(49551, 49557))
                        .OrderBy(r => r.ReferenceCode)
                        .SelectMany(r => Encoding.ASCII.GetChars(r.Data.Reverse().ToArray()))
                        .ToArray()).Trim('\0');

                // StartPeriod checks the monitor button's Tag, so the timer starts only if
                // monitoring was not stopped while this read was waiting in the queue.
                this.StartPeriod(this.MonitorInterval);
            }
            catch (Exception ex)
            {
                this.Stop();
                this.DoMonitoring = false;
                throw ex;
            }
            finally
            {
                this.EndUpdate();
            }
        }

        /// <summary>
        /// The read for each tick. It skips the name block, so Model is not refreshed, but adds the
        /// four records from 49594 that carry the day count. A failure stops the timer, clears
        /// DoMonitoring and rethrows.
        /// </summary>
        public void PeriodicRead(ICommunication comm)
        {
            try
            {
                var pm = new ParameterManager();

                //指定方式信号
                pm.ReadDevice(comm, 40001, DeviceFunction.AnalogConfigRead, this.Address, 8, this.Collection);

                //動作モード
                pm.ReadDevice(comm, 49502, DeviceFunction.AnalogConfigRead, this.Address, 10, this.Collection);

                //運転日数
                pm.ReadDevice(comm, 49594, DeviceFunction.AnalogConfigRead, this.Address, 4, this.Collection);

                //機器情報
                pm.ReadDevice(comm, 30004, DeviceFunction.AnalogInputRead, this.Address, 3, this.Collection);

                //よく使うところだけ
                pm.ReadDevice(comm, 30101, DeviceFunction.AnalogInputRead, this.Address, 50, this.Collection);

                this.BeginUpdate();
                this.ReadDevice(pm.Parameters);
            }
            catch (Exception ex)
            {
                this.Stop();
                this.DoMonitoring = false;
                throw ex;
            }
            finally
            {
                this.EndUpdate();
            }
        }
        #endregion

        #region 開始・停止

        /// <summary>
        /// Does nothing until the handle exists, and marshals itself to the UI thread. The Tag is
        /// set to true before Read is queued, so the StartPeriod call at the end of Read sees
        /// monitoring as running.
        /// </summary>
        private void StartComm()
        {
            if (!this.Created)
            {
                return;
            }

            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(this.StartComm));
                return;
            }

            //表示部分のボタン
            this.monitorButton.Text = DeviceResources.MonitorButton_Stop;
            this.monitorButton.Image = Resources.stop;
            this.monitorButton.ToolTipText = DeviceResources.MonitorButton_StopTooltip;
            this.monitorButton.Tag = true;

            //通信
            this.RequestCommunication?.Invoke(this, new EventArgs<Action<ICommunication>>(this.Read));
        }

        /// <summary>
        /// Read passes MonitorInterval. The call does nothing before the handle exists, and it
        /// marshals itself to the UI thread.
        /// </summary>
        public void StartPeriod(int interval)
        {
            if (!this.Created)
            {
                return;
            }

            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() => StartPeriod(interval)));
                return;
            }

            // When the user stopped monitoring after Read was queued, the Tag is false and the
            // timer stays off.
            if (!(bool)monitorButton.Tag)
            {
                return;
            }

            this.periodTimer.Interval = interval;
            this.periodTimer.Start();
        }

        /// <summary>
        /// Stops the timer first, so no new tick can queue a read, then resets the button.
        /// DoMonitoring is left to the callers, and requests already handed to RequestCommunication
        /// are not withdrawn.
        /// </summary>
        private void StopComm()
        {
            if (!this.Created)
            {
                return;
            }

            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(this.StopComm));
                return;
            }

            this.periodTimer.Stop();

            //表示部分のボタン
            this.monitorButton.Text = DeviceResources.MonitorButton_Start;
            this.monitorButton.Image = Resources.play;
            this.monitorButton.ToolTipText = DeviceResources.MonitorButton_StartTooltip;
            this.monitorButton.Tag = false;
        }

        private void PeriodTimer_Tick(object sender, EventArgs e)
        {
            // Each tick queues one PeriodicRead without waiting for the previous one to finish;
            // with DoMonitoring false the tick does nothing.
            if (!this.DoMonitoring)
            {
                return;
            }

            this.RequestCommunication?.Invoke(this, new EventArgs<Action<ICommunication>>(this.PeriodicRead));
        }
        #endregion
    }
}
