/*
 * A WinForms control that stands for one device in a workspace tree. It owns a
 * ParameterCollection, hangs child panels (a SettingPanel, plus a FactoryMode panel when
 * FactoryMode is set) under its TreeNode, and shows model, serial and version values in a
 * read-only grid. Communication is never started here directly: Read, ReadAll and WriteAll take an
 * ICommunication, and the read button routes Read through AddAction so a RequestCommunication
 * subscriber runs it. The reads and writes use Collection, so Setup or InitializeCollection must
 * build it first. Grid updates are marshalled to the UI thread through BeginUpdate, EndUpdate and
 * UpdateDisplay.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace LH7Device
{
	using RalveTor;
	using RalveTor.Collections.Generic;
	using RalveTor.Windows.Forms;
	using RalveTor.Communicator;
	using Common;
	using Common.Device;
	using Common.Parameter;
	using System.Diagnostics;
	using System.Drawing.Printing;
	using System.Xml.Serialization;
	
	using LH7Device.Node;

	public class Device : UserControl, IDevice, INode, IParameterPanel
	{
		#region Parameter
		/// <summary>
		/// Defaults to 1. The four-argument constructor writes this field directly, so no
		/// PropertyChanged is raised there, unlike assignments through Address.
		/// </summary>
		private int _address = 1;

		public bool Landscape { get; set; } = true;

		/// <summary>
		/// Text form of Address for editing. Text that is not an integer is ignored, so "12" sets
		/// Address to 12 and "abc" leaves it unchanged. The property is excluded from XML so only
		/// Address is serialized.
		/// </summary>
		[XmlIgnore]
		public virtual string DisplayAddress
		{
			get { return this.Address.ToString(); }
			set
			{
				int address = 0;
				if (int.TryParse(value, out address))
				{
					this.Address = address;
				}
			}
		}

		#endregion

		#region Constructor
		public Device()
		{
			this.InitializeComponent();
			this.Children = new InterfaceList<INodeParameter>();
			// Node is still null while NodeName is read here, so the getter returns string.Empty
			// and the node starts with empty text. Tag points back at the device so tree handlers
			// can reach it.
			this.Node = new TreeNode(this.NodeName);
			this.Node.Tag = this;
		}

		public Device(string name, int address, string model, string seriesName)
			: this()
		{
			// Goes through the NodeName setter, so the node text is set and NodeNameChanged is
			// raised. The series name becomes all three image keys.
			this.NodeName = name;
			this._address = address;
			this.Model = model;
			this.Node.ImageKey = seriesName;
			this.Node.SelectedImageKey = seriesName;
			this.Node.StateImageKey = seriesName;
		}
		#endregion

		#region IDevice
		private int _index;
		public int Index
		{
			get
			{
				return this._index;
			}
			set
			{
				// IndexChanged fires only on a real change. Address, by contrast, raises
				// PropertyChanged on every assignment, even an unchanged value.
				if (this._index != value)
				{
					this._index = value;
					this.OnIndexChanged();
				}
			}
		}

		public event EventHandler IndexChanged;
		protected virtual void OnIndexChanged()
		{
			this.IndexChanged?.Invoke(this, EventArgs.Empty);
		}

		public string DeviceName
		{
			get { return Properties.Resources.Genral_DeviceName; }
		}

		public ParameterCollection Collection { get; set; }

		[XmlIgnore]
		public IWorkSpace WorkSpace { get; set; }

		public InterfaceList<INodeParameter> Children { get; set; }

		public virtual string Model { get; set; }

		public virtual int Address
		{
			get { return this._address; }
			set
			{
				this._address = value;
				this.OnPropertyChanged();
			}
		}

		[XmlIgnore]
		public bool AllowSort { get { return true; } }

		public bool FactoryMode { get; set; }

		protected virtual void OnPropertyChanged()
		{
			this.PropertyChanged.Raise(this, EventArgs.Empty);
		}

		public event EventHandler PropertyChanged;

		public void Initialize(IWorkSpace ws)
		{
			this.WorkSpace = ws;
		}

		/// <summary>
		/// Builds the collection and its data maps only when none exists. An existing collection is
		/// left exactly as it is, whereas Setup also rebuilds a missing Dictionary.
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

		/// <summary>
		/// Returns null until Setup has added the SettingPanel.
		/// </summary>
		public INode GetDefaultNode()
		{
			return this.Children.FirstOrDefault(r => r is SettingPanel);
		}

		public void Clear()
		{
			// Child panels are closed and disposed here, and their tree nodes leave the device
			// node. The collection is dropped too, so the next Setup or InitializeCollection builds
			// a new one.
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
		/// Three cases for the collection: none means build it and attach the data maps; one
		/// without a Dictionary means rebuild the dictionary and reattach the maps; otherwise it is
		/// kept. The panel tree is then brought in line with FactoryMode.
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
				this.Collection.InitializeDictionary();
				this.InitializeParameter();
			}

			try
			{
				// TreeView is null while the node is not yet in a tree. The finally block makes
				// sure EndUpdate runs even if a panel's Initialize throws.
				this.Node.TreeView?.BeginUpdate();

				this.Initialize(this.Collection);
				// The Any checks let Setup run repeatedly without adding a second SettingPanel or
				// FactoryMode panel.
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
					// The removed panel is closed and disposed, and its tree node leaves the tree.
					var node = this.Children.FirstOrDefault(r => r is FactoryMode);
					if (node != null)
					{
						this.Children.Remove(node);
						this.Node.Nodes.Remove(node.Node);
						(node as IParameterPanel)?.Close();
						(node as UserControl)?.Dispose();
					}
				}

				// Every child is re-initialized against this device on each call. A node is added
				// only when it is missing, so repeated calls do not duplicate tree entries.
				foreach (var node in this.Children)
				{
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
		#endregion

		#region Method
		#region Initialize
		/// <summary>
		/// Returns two lines, a header and the values. Address 3, name "Unit" and model "X" give
		/// "3,Unit,X".
		/// </summary>
		public IEnumerable<string> ToCSV()
		{
			return new List<string>()
			{
				Properties.Resources.Device_CSVHeader,
				string.Format("{0},{1},{2}", this.Address, this.NodeName, this.Model)
			};
		}
		#endregion

		#region Communication
		/// <summary>
		/// Nothing runs here. The action goes to the RequestCommunication subscriber, which decides
		/// when to call it with a connection; with no subscriber the action is dropped.
		/// </summary>
		public void AddAction(Action<ICommunication> action)
		{
			this.RequestCommunication?.Invoke(this, new EventArgs<Action<ICommunication>>(action));
		}
		public event EventHandler<EventArgs<Action<ICommunication>>> RequestCommunication;

		/// <summary>
		/// Matches each received parameter to a collection entry by ReferenceCode; codes the
		/// collection lacks are skipped. A failing SetData is traced with its reference code and
		/// data, then rethrown, which stops the remaining parameters.
		/// </summary>
		public void ReadDevice(IEnumerable<IParameter> receiveCommands)
		{
			foreach (var command in receiveCommands)
			{
				if (this.Collection.ContainsKey(command.ReferenceCode))
				{
					try
					{
						this.Collection[command.ReferenceCode].SetData(command.Data);
					}
					catch (Exception ex)
					{
						Trace.WriteLine($"★☆★☆★☆★☆★☆★☆★☆★☆★☆ Error Reference[{command.ReferenceCode}], Data[{command.Data.ToBinaryString()}]");
						Trace.WriteLine(ex);
						throw ex;
					}
				}
			}
		}

		/// <summary>
		/// Six block reads. Configuration: 40001 for 10 registers, 40101 for 155 (31 ports of 5
		/// registers each, the same stride InitializeParameter uses), 41101 for 3, 48052 for 20 and
		/// 49551 for 13. Input registers: 30001 for 15.
		/// </summary>
		public void ReadAll(ICommunication comm)
		{
			try
			{
				ParameterManager manager = new ParameterManager();
				manager.ReadDevice(comm, 40001, DeviceFunction.AnalogConfigRead, this.Address, 10, this.Collection);
				manager.ReadDevice(comm, 40101, DeviceFunction.AnalogConfigRead, this.Address, 155, this.Collection);
				manager.ReadDevice(comm, 41101, DeviceFunction.AnalogConfigRead, this.Address, 3, this.Collection);
				manager.ReadDevice(comm, 48052, DeviceFunction.AnalogConfigRead, this.Address, 20, this.Collection);
				manager.ReadDevice(comm, 49551, DeviceFunction.AnalogConfigRead, this.Address, 13, this.Collection);
				manager.ReadDevice(comm, 30001, DeviceFunction.AnalogInputRead, this.Address, 15, this.Collection);

				// The grid is suspended only after the device traffic finishes, just while the
				// received values are applied.
				this.BeginUpdate();
				this.ReadDevice(manager.Parameters);

				// The model name is built from the parameters in the 49551–49557 range in code
				// order. Each register's bytes are reversed before ASCII decoding, so data {0x42,
				// 0x41} yields "AB". NUL padding is trimmed from both ends.
				this.Model = new string(manager.Parameters
					.Where(r => r.ReferenceCode.IsRanged(49551, 49557))
					.OrderBy(r => r.ReferenceCode)
					.SelectMany(r => Encoding.ASCII.GetChars(r.Data.Reverse().ToArray())).ToArray()).Trim('\0');
			}
			finally
			{
				// Runs even when a read throws, so the grid is never left suspended.
				this.EndUpdate();
				this.UpdateDisplay();
			}
		}

		/// <summary>
		/// Nothing is written if ValidateDevice rejects the device; the finally block still runs.
		/// Otherwise entries with a non-zero WriteCode are written, one per ReferenceCode, and the
		/// written list is then applied back into the collection through ReadDevice.
		/// </summary>
		public void WriteAll(ICommunication comm)
		{
			try
			{
				ParameterManager manager = new ParameterManager();

				if (!manager.ValidateDevice(comm, this.Address, this.Model, this)) return;

				// The query is lazy and is evaluated only by AddRange. Entries whose
				// CreateParameterEntry returns null are dropped.
				var items = this.Collection.Collection
					.Where(r => r?.WriteCode != null && r.WriteCode.Value != 0)
					.Distinct(r => r.ReferenceCode)
					.Select(r => r.CreateParameterEntry())
					.Where(r => r != null);
				manager.Parameters.AddRange(items);

				manager.WriteDevice(comm, this.Address, manager.Parameters);

				this.BeginUpdate();
				this.ReadDevice(manager.Parameters);
			}
			finally
			{
				this.EndUpdate();
				this.UpdateDisplay();
			}
		}
		#endregion

		#region INode
		[XmlIgnore]
		public TreeNode Node { get; private set; }
		public event EventHandler NodeNameChanged;

		/// <summary>
		/// Backed by Node.Text and empty when there is no node. The setter raises NodeNameChanged
		/// even when Node is null or the text is unchanged.
		/// </summary>
		public string NodeName
		{
			get
			{
				var retValue = string.Empty;
				if (this.Node != null)
				{
					retValue = this.Node.Text;
				}

				return retValue;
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

		[XmlIgnore]
		public bool AllowEditName { get { return true; } }

		[XmlIgnore]
		public string HelpTag { get { return "Information"; } }

		[XmlIgnore]
		public bool AllowClipBoard { get { return true; } }

		[XmlIgnore]
		public bool AllowDelete { get { return false; } }

		protected virtual void OnNodeNameChanged()
		{
			this.NodeNameChanged?.Invoke(this, EventArgs.Empty);
		}
		#endregion

		#region Panel
		/// <summary>
		/// Only rebuilds the information grid. The child panels are initialized separately in Setup
		/// and UpdateDevices.
		/// </summary>
		public void Initialize(ParameterCollection collection)
		{
			this.InitializeGrid(collection);
		}
		#endregion

		#region Device
		public void Start()
		{
		}

		public void Stop()
		{
		}

		public void Close()
		{
		}
		#endregion
		#endregion

		#region Control Event
		private void ReadButton_Click(object sender, EventArgs e)
		{
			// Read is queued through AddAction rather than called here, so it runs wherever the
			// RequestCommunication subscriber executes it.
			this.AddAction(this.Read);
		}

		/// <summary>
		/// Only Ctrl+C is handled. Copy errors are shown in a message box and do not propagate out
		/// of the event.
		/// </summary>
		private void FlexGrid_KeyDown(object sender, KeyEventArgs e)
		{
			var grid = sender as C1.Win.C1FlexGrid.C1FlexGrid;
			if (grid == null) return;

			try
			{
				if (e.Control)
				{
					if (e.KeyCode == Keys.C)
					{
						this.Copy(grid);
						e.Handled = true;
					}
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, ex.Message, this.NodeName, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		#endregion

		#region BeginUpdate & EndUpdate
		/// <summary>
		/// Does nothing before the control's handle exists. From another thread it re-enters itself
		/// on the UI thread through the blocking Invoke. Each call must be paired with EndUpdate.
		/// </summary>
		public void BeginUpdate()
		{
			if (!this.Created) return;

			if (this.InvokeRequired)
			{
				this.Invoke(new MethodInvoker(this.BeginUpdate));
				return;
			}

			this.infomationGrid.BeginUpdate();
		}

		public void EndUpdate()
		{
			if (!this.Created) return;

			if (this.InvokeRequired)
			{
				this.Invoke(new MethodInvoker(this.EndUpdate));
				return;
			}

			this.infomationGrid.EndUpdate();
		}
		#endregion

		#region Parameter Setup
		/// <summary>
		/// Truncates the grid to its fixed rows, then adds six read-only rows. Each row gets a
		/// ParameterTextCell covering Count registers from Code. Model covers 49551–49557 and
		/// Serial continues at 49558–49563. Hardware, Software, MainCPU and SubCPU lie in
		/// 30001–30015, the same 15 input registers that Read and ReadAll fetch.
		/// </summary>
		private void InitializeGrid(ParameterCollection collection)
		{
			var grid = this.infomationGrid;
			grid.Rows.Count = grid.Rows.Fixed;

			foreach (var p in new[]
			{
				new { Name = Properties.Device.Header_Model, Code = 49551, Count = 7 },
				new { Name = Properties.Device.Header_Serial, Code = 49558, Count = 6 },
				new { Name = Properties.Device.Header_Hardware, Code = 30001, Count = 3 },
				new { Name = Properties.Device.Header_Software, Code = 30004, Count = 3 },
				new { Name = Properties.Device.Header_MainCPU, Code = 30010, Count = 3 },
				new { Name = Properties.Device.Header_SubCPU, Code = 30013, Count = 3 },
			})
			{
				var row = grid.Rows.Add();
				row.Caption = p.Name;
				row.AllowEditing = false;

				var cell = new ParameterTextCell(grid, row.Index, 1)
				{
					ReferenceCode = p.Code,
					Count = p.Count,
				};

				cell.SetParameterRecord(collection);

				row[1] = cell;
			}
		}

		/// <summary>
		/// Stores the workspace, then runs the parameterless Setup.
		/// </summary>
		public void Setup(IWorkSpace space)
		{
			this.WorkSpace = space;

			this.Node.Text = this.NodeName;
			this.Setup();
		}

		/// <summary>
		/// Refreshes the grid and the existing children against the current collection without
		/// adding or removing panels.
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
		/// Marshals to the UI thread, then walks the child tree recursively; a null Children list
		/// ends a branch.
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
		#endregion

		#region Initialize
		/// <summary>
		/// Attaches DataMap dictionaries that pair raw register bytes with display text, one
		/// dictionary per enum-valued register. Setup and InitializeCollection call this right
		/// after the collection or its dictionary is built.
		/// </summary>
		private void InitializeParameter()
		{
			//通信プロトコル
			var item40001 = this.Collection[40001];
			item40001.DataMap = new Dictionary<byte[], string>();
			// The protocol register maps only RTU.
			item40001.DataMap.Add(ProtocolType.RTU.ToBytes(), ProtocolType.RTU.GetDisplayText());

			//通信速度
			var item40003 = this.Collection[40003];
			item40003.DataMap = new Dictionary<byte[], string>();
			foreach (BaudrateType value in Enum.GetValues(typeof(BaudrateType)))
			{
				item40003.DataMap.Add(value.ToBytes(), value.GetDisplayText());
			}

			//フレーム
			var item40004 = this.Collection[40004];
			item40004.DataMap = new Dictionary<byte[], string>();
			foreach (CharaType value in Enum.GetValues(typeof(CharaType)))
			{
				item40004.DataMap.Add(value.ToBytes(), value.GetDisplayText());
			}

			//ポートモード
			var dctPortMode = new Dictionary<byte[], string>();
			foreach (PortMode value in Enum.GetValues(typeof(PortMode)))
			{
				dctPortMode.Add(value.ToBytes(), value.GetDisplayText());
			}

			//Input Registerポート1～31
			for (int i = 0, addr = 40101; i < 31; i++, addr += 5)
			{
				if (!this.Collection.ContainsKey(addr)) continue;
				var item = this.Collection[addr];
				if (item != null) item.DataMap = dctPortMode;
			}

			//機種認識方法
			var item41101 = this.Collection[41101];
			item41101.DataMap = new Dictionary<byte[], string>();
			foreach (IDSetMethod value in Enum.GetValues(typeof(IDSetMethod)))
			{
				item41101.DataMap.Add(value.ToBytes(), value.GetDisplayText());
			}

			//マスター機認識方法
			var item41103 = this.Collection[41103];
			item41103.DataMap = new Dictionary<byte[], string>();
			foreach (MasterIDSetMethod value in Enum.GetValues(typeof(MasterIDSetMethod)))
			{
				item41103.DataMap.Add(value.ToBytes(), value.GetDisplayText());
			}

			//機種名変更許可
			var item48052 = this.Collection[48052];
			item48052.DataMap = new Dictionary<byte[], string>();
			// 48052 has two fixed byte patterns rather than an enum: 00 00 shows OFF and AA 55
			// shows ON.
			item48052.DataMap.Add(new byte[] { 0x00, 0x00 }, "OFF");
			item48052.DataMap.Add(new byte[] { 0xAA, 0x55 }, "ON");

			//機種名変更ﾊﾟｽﾜｰﾄﾞ
			var item48053 = this.Collection[48053];
			item48053.DataMap = new Dictionary<byte[], string>();
			foreach (ProtectMode value in Enum.GetValues(typeof(ProtectMode)))
			{
				item48053.DataMap.Add(value.ToBytes(), value.GetDisplayText());
			}

			//初期化モード
			var item48061 = this.Collection[48061];
			item48061.DataMap = new Dictionary<byte[], string>();
			foreach (InitializeType value in Enum.GetValues(typeof(InitializeType)))
			{
				item48061.DataMap.Add(value.ToBytes(), value.GetDisplayText());
			}

			//リセットモード
			var item48071 = this.Collection[48071];
			item48071.DataMap = new Dictionary<byte[], string>();
			foreach (ResetMode value in Enum.GetValues(typeof(ResetMode)))
			{
				item48071.DataMap.Add(value.ToBytes(), value.GetDisplayText());
			}
		}
		#endregion

		#region Communication
		/// <summary>
		/// A lighter read than ReadAll. It first checks the model and throws on a mismatch, then
		/// fetches only the 13 model/serial registers and the 15 input registers shown in the grid.
		/// Unlike ReadAll, it does not call UpdateDisplay. On failure it calls Stop before
		/// rethrowing.
		/// </summary>
		public void Read(ICommunication comm)
		{
			try
			{
				ParameterManager manager = new ParameterManager();

				if (!manager.ValidateModel(comm, this.Address, this.Model))
				{
					throw new InvalidOperationException(Properties.Resources.Exception_MismatchDevice);
				}

				manager.ReadDevice(comm, 49551, DeviceFunction.AnalogConfigRead, this.Address, 13, this.Collection);
				manager.ReadDevice(comm, 30001, DeviceFunction.AnalogInputRead, this.Address, 15, this.Collection);

				this.BeginUpdate();
				this.ReadDevice(manager.Parameters);

				this.Model = new string(manager.Parameters
					.Where(r => r.ReferenceCode.IsRanged(49551, 49557))
					.OrderBy(r => r.ReferenceCode)
					.SelectMany(r => Encoding.ASCII.GetChars(r.Data.Reverse().ToArray())).ToArray()).Trim('\0');
			}
			catch (Exception ex)
			{
				this.Stop();
				throw ex;
			}
			finally
			{
				this.EndUpdate();
			}
		}
		#endregion

		#region Clipboard
		private void Copy(C1.Win.C1FlexGrid.C1FlexGrid grid)
		{
			grid.BeginUpdate();

			try
			{
				var text = string.Empty;
				var cr = grid.Selection;
				// Normalize orders the corners so the loops run top to bottom and left to right
				// even when the selection was dragged upward or leftward.
				cr.Normalize();

				for (int r = cr.TopRow; r <= cr.BottomRow; r++)
				{
					if (!grid.Rows[r].IsVisible) continue;

					var items = new List<string>();
					for (int c = cr.LeftCol; c <= cr.RightCol; c++)
					{
						if (!grid.Cols[c].IsVisible) continue;

						var cell = grid[r, c] as IParameterControl;
						// Parameter cells supply their own text; other cells use the grid's
						// display text.
						var value = (cell != null) ? cell.ToString() : grid.GetDataDisplay(r, c);
						items.Add(value);
					}
					// Cells are tab-separated and each visible row ends with a newline, so a 2×2
					// selection gives "a\tb" + NewLine + "c\td" + NewLine.
					text += string.Join("\t", items) + Environment.NewLine;
				}

				// A selection that has no visible rows yields empty text and leaves the clipboard
				// unchanged.
				if (!text.IsNullOrEmpty())
				{
					Clipboard.SetText(text);
				}
			}
			finally
			{
				grid.EndUpdate();
			}
		}

		/// <summary>
		/// Copies like Copy, then clears the whole rectangle, hidden rows and columns included.
		/// Parameter cells are Reset; other cells become empty strings.
		/// </summary>
		private void Cut(C1.Win.C1FlexGrid.C1FlexGrid grid)
		{
			grid.BeginUpdate();
			try
			{
				var text = string.Empty;
				var cr = grid.Selection;
				cr.Normalize();

				for (int r = cr.TopRow; r <= cr.BottomRow; r++)
				{
					if (!grid.Rows[r].IsVisible) continue;

					var items = new List<string>();
					for (int c = cr.LeftCol; c <= cr.RightCol; c++)
					{
						if (!grid.Cols[c].IsVisible) continue;

						var cell = grid[r, c] as IParameterControl;
						var value = (cell != null) ? cell.ToString() : grid.GetDataDisplay(r, c);
						items.Add(value);
					}
					text += string.Join("\t", items) + Environment.NewLine;
				}

				if (!text.IsNullOrEmpty())
				{
					Clipboard.SetText(text);
				}

				for (int r = cr.TopRow; r <= cr.BottomRow; r++)
				{
					for (int c = cr.LeftCol; c <= cr.RightCol; c++)
					{
						var cell = grid[r, c] as IParameterControl;
						if (cell != null)
						{
							cell.Reset();
						}
						else
						{
							grid[r, c] = string.Empty;
						}
					}
				}
			}
			finally
			{
				grid.EndUpdate();
			}
		}

		private void Paste(C1.Win.C1FlexGrid.C1FlexGrid grid)
		{
			if (!Clipboard.ContainsText()) return;

			string text = Clipboard.GetText();
			if (text.IsNullOrEmpty()) return;

			grid.BeginUpdate();
			try
			{
				// One trailing newline is removed so the split does not produce an empty last row.
				if (text.EndsWith(Environment.NewLine))
				{
					text = text.Remove(text.Length - Environment.NewLine.Length, Environment.NewLine.Length);
				}
				var rows = text.Split(new[] { Environment.NewLine }, StringSplitOptions.None);
				var cr = grid.Selection;
				var r = cr.TopRow;

				for (int i = 0; i < rows.Length && grid.Rows.Count > r; i++)
				{
					while (!grid.Rows[r].IsVisible) r++;
					// A read-only row still consumes a clipboard line, because the for loop
					// advances i, so that line is discarded rather than moved down.
					if (!grid.Rows[r].AllowEditing)
					{
						r++;
						continue;
					}

					var cols = rows[i].Split(new[] { "\t" }, StringSplitOptions.None);
					int c = cr.LeftCol;

					foreach (var val in cols)
					{
						// Pasted columns past the grid's last column are ignored.
						if (grid.Cols.Count <= c) break;

						while (!grid.Cols[c].IsVisible) c++;
						var cell = grid[r, c] as IParameterControl;
						if (cell != null)
						{
							cell.FromString(val);
						}
						else
						{
							grid[r, c] = val;
						}
						c++;
					}
					r++;
				}
			}
			catch (Exception ex)
			{
				// Any failure is rethrown as InvalidOperationException with the paste message,
				// keeping the cause as the inner exception.
				throw new InvalidOperationException(Properties.Resources.Exception_InvalidatePaste, ex);
			}
			finally
			{
				grid.EndUpdate();
			}
		}

		/// <summary>
		/// Asks for confirmation first; Cancel leaves the grid untouched. Every cell in the
		/// selected rectangle is then cleared, hidden ones included.
		/// </summary>
		private void Delete(C1.Win.C1FlexGrid.C1FlexGrid grid)
		{
			if (MessageBox.Show(
				  this,
				  Properties.Resources.Message_ConfirmClearCell,
				  this.NodeName,
				  MessageBoxButtons.OKCancel,
				  MessageBoxIcon.Warning) == DialogResult.Cancel)
			{
				return;
			}

			grid.BeginUpdate();
			try
			{
				var cr = grid.Selection;

				for (int r = cr.TopRow; r <= cr.BottomRow; r++)
				{
					for (int c = cr.LeftCol; c <= cr.RightCol; c++)
					{
						var cell = grid[r, c] as IParameterControl;
						if (cell != null)
						{
							cell.Reset();
						}
						else
						{
							grid[r, c] = string.Empty;
						}
					}
				}
			}
			finally
			{
				grid.EndUpdate();
			}
		}

		/// <summary>
		/// Clears whole selected rows after confirmation. Columns with a negative DataIndex are
		/// skipped.
		/// </summary>
		private void DeleteRow(C1.Win.C1FlexGrid.C1FlexGrid grid)
		{
			if (MessageBox.Show(
				this,
				Properties.Resources.Message_ConfirmClearRow,
				this.NodeName,
				MessageBoxButtons.OKCancel,
				MessageBoxIcon.Warning) == DialogResult.Cancel)
			{
				return;
			}

			grid.BeginUpdate();
			try
			{
				var cr = grid.Selection;

				for (int r = cr.TopRow; r <= cr.BottomRow; r++)
				{
					foreach (C1.Win.C1FlexGrid.Column col in grid.Cols)
					{
						if (col.DataIndex < 0) continue;

						var cell = grid[r, col.Index] as IParameterControl;
						if (cell != null)
						{
							cell.Reset();
						}
						else
						{
							grid[r, col.Index] = string.Empty;
						}
					}
				}
			}
			finally
			{
				grid.EndUpdate();
			}
		}
		#endregion

		#region Printing
		/// <summary>
		/// The device itself is never printable, so GetPrintNodes returns only printable
		/// descendants.
		/// </summary>
		public bool CanPrint { get { return false; } }

		public INode[] GetPrintNodes()
		{
			var lst = new List<INode>();
			if (this.CanPrint) lst.Add(this);

			if (this.Children != null)
			{
				foreach (var node in this.Children)
				{
					lst.AddRange(this.GetPrintNodes(node));
				}
			}
			return lst.ToArray();
		}

		/// <summary>
		/// Collects depth-first, adding each node before its children. A null Children list ends a
		/// branch.
		/// </summary>
		public INode[] GetPrintNodes(INodeParameter node)
		{
			var lst = new List<INode>();
			if (node.CanPrint) lst.Add(node);

			if (node.Children != null)
			{
				foreach (var child in node.Children)
				{
					lst.AddRange(this.GetPrintNodes(child));
				}
			}
			return lst.ToArray();
		}

		public void Print(PrintPageEventArgs ev)
		{
		}
		#endregion

		#region Component Designer generated code
		private System.ComponentModel.IContainer components = null;
		private CSToolStrip toolStrip;
		private ToolStripButton readButton;
		private C1.Win.C1FlexGrid.C1FlexGrid infomationGrid;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The grid starts with one row and editing turned off. InitializeGrid later truncates it
		/// back to its fixed rows and adds the information rows.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Device));
			this.toolStrip = new CSToolStrip();
			this.readButton = new ToolStripButton();
			this.infomationGrid = new C1.Win.C1FlexGrid.C1FlexGrid();
			this.toolStrip.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.infomationGrid)).BeginInit();
			this.SuspendLayout();
			// 
			// toolStrip
			// 
			this.toolStrip.GripStyle = ToolStripGripStyle.Hidden;
			this.toolStrip.ImageScalingSize = new System.Drawing.Size(48, 48);
			this.toolStrip.Items.AddRange(new ToolStripItem[] {
			this.readButton});
			resources.ApplyResources(this.toolStrip, "toolStrip");
			this.toolStrip.Name = "toolStrip";
			// 
			// readButton
			// 
			resources.ApplyResources(this.readButton, "readButton");
			this.readButton.Image = Properties.Resources.DeviceLoad;
			this.readButton.Name = "readButton";
			this.readButton.Click += new EventHandler(this.ReadButton_Click);
			// 
			// infomationGrid
			// 
			this.infomationGrid.AllowEditing = false;
			resources.ApplyResources(this.infomationGrid, "infomationGrid");
			this.infomationGrid.EditOptions = ((C1.Win.C1FlexGrid.EditFlags)((((((C1.Win.C1FlexGrid.EditFlags.AutoSearch | C1.Win.C1FlexGrid.EditFlags.CycleOnDoubleClick) 
			| C1.Win.C1FlexGrid.EditFlags.MultiCheck) 
			| C1.Win.C1FlexGrid.EditFlags.UseMouseWheel) 
			| C1.Win.C1FlexGrid.EditFlags.ExitOnLeftRightKeys) 
			| C1.Win.C1FlexGrid.EditFlags.UseNumericEditor)));
			this.infomationGrid.Name = "infomationGrid";
			this.infomationGrid.Rows.Count = 1;
			this.infomationGrid.Rows.DefaultSize = 22;
			this.infomationGrid.ScrollBars = ScrollBars.Vertical;
			this.infomationGrid.ScrollOptions = C1.Win.C1FlexGrid.ScrollFlags.DelayedScroll;
			this.infomationGrid.StyleInfo = resources.GetString("infomationGrid.StyleInfo");
			// 
			// Device
			// 
			this.AutoScaleMode = AutoScaleMode.None;
			this.Controls.Add(this.infomationGrid);
			this.Controls.Add(this.toolStrip);
			this.DoubleBuffered = true;
			resources.ApplyResources(this, "$this");
			this.Name = "Device";
			this.toolStrip.ResumeLayout(false);
			this.toolStrip.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.infomationGrid)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
