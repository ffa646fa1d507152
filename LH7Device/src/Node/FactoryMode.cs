/*
 * Provides a device-node panel that shows factory-related parameters in a grid and lets the user
 * read them, write edited values, switch code 48081 between two values, and run a sequence that
 * writes a model and serial into the device and reads them back to check them. Button handlers
 * never talk to the device themselves: each one hands a method to Device.AddAction, and that
 * method is later called with an ICommunication. Those methods reach controls only through Invoke
 * or BeginInvoke, so they can run off the UI thread. Each device method ends with BeginUpdate and
 * ReadDevice so the grid shows what the device returned. EndUpdate sits in a finally block, so it
 * runs even when the device calls fail. Initialize(IDevice) must run before any button is used,
 * because it sets Device and builds the grid.
 */
using C1.Win.C1FlexGrid;
using Common;
using Common.Device;
using Common.Parameter;
using RalveTor.Collections.Generic;
using RalveTor.Communicator;
using LH7Device.Properties;
using System;
using System.ComponentModel;
using System.Drawing.Printing;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace LH7Device.Node
{
	public partial class FactoryMode : UserControl, INodeParameter, IParameterPanel
	{
		#region Public Properties

		[XmlIgnore]
		public string NodeName
		{
			get
			{
				// The tree node's text doubles as the panel name; the setter discards values,
				// matching AllowEditName returning false.
				return this.Node?.Text;
			}
			set
			{
			}
		}

		[XmlIgnore]
		public bool AllowEditName
		{
			get
			{
				return false;
			}
		}

		[XmlIgnore]
		public string HelpTag
		{
			get
			{
				return "Factory";
			}
		}

		[XmlIgnore]
		public bool AllowClipBoard
		{
			get
			{
				return true;
			}
		}

		[XmlIgnore]
		public bool AllowDelete
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Created with the localized title; Initialize(IDevice) later stores this panel in its Tag
		/// and sets its image keys.
		/// </summary>
		public TreeNode Node { get; private set; } = new TreeNode(Properties.FactoryMode.Node_Title);

		[XmlIgnore]
		public IDevice Device { get; private set; }

		[XmlIgnore]
		public INodeParameter ParentParameter { get; private set; }

		public InterfaceList<INodeParameter> Children { get; private set; }

		[XmlIgnore]
		public System.Collections.Generic.List<ParameterRecord> Parameters { get; private set; } = new System.Collections.Generic.List<ParameterRecord>();

		public bool CanPrint
		{
			get
			{
				return true;
			}
		}

		public bool Landscape
		{
			get
			{
				return true;
			}
		}

		public void Print(PrintPageEventArgs ev)
		{
		}

		#endregion Public Properties

		#region Constructors and Destructors

		public FactoryMode()
		{
			this.InitializeComponent();

			this.titleLabel.BackgroundImage = Resources.sectionBG;
			this.titleLabel.BackgroundImageLayout = ImageLayout.Stretch;
		}

		#endregion Constructors and Destructors

		#region Public Methods and Operators

		public void Initialize(ParameterCollection collection)
		{
			this.InitializeGrid(collection);
		}

		/// <summary>
		/// Until this runs, Device is null and every button handler would fail when it dereferences
		/// it.
		/// </summary>
		public void Initialize(IDevice dev)
		{
			this.Node.Tag = this;
			this.Node.ImageKey =
			this.Node.SelectedImageKey =
			this.Node.StateImageKey = "Parameter";
			this.Device = dev;

			this.Initialize(dev.Collection);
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

		public void BeginUpdate()
		{
			// Before the control's handle exists this does nothing; calls from another thread are
			// marshalled synchronously with Invoke, so flexGrid is only touched on the UI thread.
			if (!this.Created)
				return;

			if (this.InvokeRequired)
			{
				this.Invoke(new MethodInvoker(this.BeginUpdate));
				return;
			}

			this.flexGrid.BeginUpdate();
		}

		public void EndUpdate()
		{
			if (!this.Created)
				return;

			if (this.InvokeRequired)
			{
				this.Invoke(new MethodInvoker(this.EndUpdate));
				return;
			}

			this.flexGrid.EndUpdate();
		}

		#endregion Public Methods and Operators

		#region Methods

		private void InitializeGrid(ParameterCollection collection)
		{
			var grid = this.flexGrid;
			// Cutting back to the fixed header rows and clearing Parameters means a second
			// Initialize rebuilds the grid without duplicating rows or records.
			grid.Rows.Count = grid.Rows.Fixed;
			this.Parameters.Clear();
			// Each entry becomes one grid row whose cell covers Count consecutive reference codes
			// starting at Code. For example, the model row spans 49551–49557 and the serial row
			// spans 49558–49563; FinalProcess reads back and compares these same ranges.
			var rows = new[]
			{
				new { Name = Properties.FactoryMode.Header_FactoryMode, Code = 48052, isCombo = true, isString = false, Count = 1 },	//10, 11
				new { Name = Properties.FactoryMode.Header_RomProtect, Code = 48053, isCombo = true, isString = false, Count = 1 },	//12, 13
				new { Name = Properties.FactoryMode.Header_Initialize, Code = 48061, isCombo = true, isString = false, Count = 1 },	//20, 21
				new { Name = Properties.FactoryMode.Header_CPUReset, Code = 48071, isCombo = true, isString = false, Count = 1 },	//30, 31
				new { Name = Properties.FactoryMode.Header_Model, Code = 49551, isCombo = false, isString = true, Count = 7 },	//9, 10-15
				new { Name = Properties.FactoryMode.Header_Serial, Code = 49558, isCombo = false, isString = true, Count = 6 }	//16, 17-22
			};
			foreach (var itr in rows)
			{
				var row = grid.Rows.Add();
				row.Caption = itr.Name;
				// Every entry in the table sets isCombo or isString, so crtl is assigned before it
				// is used; a new entry with both false would leave it null.
				IParameterControl crtl = null;
				if (itr.isCombo)
				{
					row.Editor = new ParameterComboBoxCellEditor();
					crtl = new ParameterNumericTextCell(grid, row.Index, 1) { ReferenceCode = itr.Code, Count = itr.Count };
				}
				else if (itr.isString)
				{
					row.Editor = new ParameterTextCellEditor();
					crtl = new ParameterTextCell(grid, row.Index, 1) { ReferenceCode = itr.Code, Count = itr.Count };
				}
				crtl.SetParameterRecord(collection);
				row[1] = crtl;
				// Parameters collects every record behind the cells; Write later sends only those
				// flagged IsEdited.
				this.Parameters.AddRange(crtl.Records);
			}
		}

		private void Read(ICommunication comm)
		{
			try
			{
				var manager = new ParameterManager();
				// Two block reads. The first takes 20 codes from 48052, which covers 48052–48071
				// and so every combo row. The second takes 13 codes from 49551, which covers the
				// model and serial ranges. Both results accumulate in manager.Parameters.
				manager.ReadDevice(comm, 48052, DeviceFunction.AnalogConfigRead, this.Device.Address, 20, this.Device.Collection);
				manager.ReadDevice(comm, 49551, DeviceFunction.AnalogConfigRead, this.Device.Address, 13, this.Device.Collection);

                // Grid redraw is suspended only after the slow device reads, just before the
                // results are applied.
                this.BeginUpdate();

				this.Device.ReadDevice(manager.Parameters);
			}
			finally
			{
                this.EndUpdate();
			}
		}

		private void Write(ICommunication comm)
		{
			var manager = new ParameterManager();
			try
			{
				// The query is deferred, so it is evaluated when WriteDevice enumerates it;
				// unedited records are never sent.
				var target = this.Parameters.Where(r => r.IsEdited).Select(r => r.CreateParameterEntry());
				manager.WriteDevice(comm, this.Device.Address, target);
				// Clearing here keeps the written entries out of the list that is applied to the
				// grid after the read-back.
				manager.Parameters.Clear();

				manager.ReadDevice(comm, 48052, DeviceFunction.AnalogConfigRead, this.Device.Address, 20, this.Device.Collection);
				manager.ReadDevice(comm, 49551, DeviceFunction.AnalogConfigRead, this.Device.Address, 13, this.Device.Collection);

                this.BeginUpdate();

				this.Device.ReadDevice(manager.Parameters);
			}
			catch(Exception ex)
			{
				throw ex;
			}
			finally
			{
                this.EndUpdate();
			}
		}

		private void WriteON(ICommunication comm)
		{
			var manager = new ParameterManager();
			try
			{
				// WriteON and WriteOFF differ only in the value written to 48081 (1 here, 2
				// there). Each then reads that single code back so the grid shows what the device
				// holds.
				var parameter = new ParameterEntry(48081, 0x03, 0x06);
				// GetBytes follows machine byte order, so on a little-endian machine this is
				// {0x01, 0x00}.
				parameter.Data = BitConverter.GetBytes((short)0x01);
				manager.WriteDevice(comm, this.Device.Address, parameter);
				manager.Parameters.Clear();

				manager.ReadDevice(comm, 48081, DeviceFunction.AnalogConfigRead, this.Device.Address, 1, this.Device.Collection);

                this.BeginUpdate();
				this.Device.ReadDevice(manager.Parameters);
			}
			catch (Exception ex)
			{
				throw ex;
			}
			finally
			{
				this.EndUpdate();
			}
		}

		private void WriteOFF(ICommunication comm)
		{
			var manager = new ParameterManager();
			try
			{
				var parameter = new ParameterEntry(48081, 0x03, 0x06);
				parameter.Data = BitConverter.GetBytes((short)0x02);
				manager.WriteDevice(comm, this.Device.Address, parameter);
				manager.Parameters.Clear();

				manager.ReadDevice(comm, 48081, DeviceFunction.AnalogConfigRead, this.Device.Address, 1, this.Device.Collection);

                this.BeginUpdate();
				this.Device.ReadDevice(manager.Parameters);
			}
			catch (Exception ex)
			{
				throw ex;
			}
			finally
			{
                this.EndUpdate();
			}
		}

        private void FinalProcess(ICommunication comm)
        {
			// Disables the input panel, shows the wait cursor and clears the previous result
			// before any device traffic starts.
			this.Invoke(new MethodInvoker(this.BeginProcess));
			try
			{
				var manager = new ParameterManager();

				// Both values are padded with '\0' up to their text box MaxLength, so the number
				// of codes written is fixed by MaxLength and not by what was typed.
				var model = this.GetModel();
				var serial = this.GetSerial();

				this.AddLog("=============  Start ==============");
				this.AddLog($"Date [{DateTime.Now:yyyy/MM/dd HH:mm:ss}]");
				this.AddLog($"Model [{model.TrimEnd('\0')}]");
				this.AddLog($"Serial [{serial.TrimEnd('\0')}]");
				this.AddLog("");
				//Fatory mode on : EEPROM Unprotection
				var factoryModeOn = new ParameterEntry(48052) { Data = new byte[] { 0xaa, 0x55 } };
				manager.WriteDevice(comm, this.Device.Address, factoryModeOn);
				this.AddLog("---- FactoryMode ON");

				//EEPROM 영역 초기화
				var initialize = new ParameterEntry(48061) { Data = new byte[] { 0x02, 0x00 } };
				manager.WriteDevice(comm, this.Device.Address, initialize);
				this.AddLog("------- Initialize");
				// Waits one second after the initialize write before the next write is sent.
				Thread.Sleep(1000);

				//간혹가다 초기화 이후 Unprotection 작동안됨...
				manager.WriteDevice(comm, this.Device.Address, factoryModeOn);

				//Model 넣기
				var parameters = new System.Collections.Generic.List<IParameter>();
				// Packs two characters into each code with the later character first; for example
				// "AB" becomes Data {'B','A'}. The string length must be even, otherwise model[i +
				// 1] runs past the end. The number of codes is Length / 2, starting at 49551.
				for (int i = 0, num = 49551; i < model.Length; num++)
				{
					parameters.Add(new ParameterEntry(num, 0x03, 0x06) { Data = new byte[] { (byte)model[i + 1], (byte)model[i + 0] } });
					i += 2;
				}

				//Serial 넣기
				for (int i = 0, num = 49558; i < serial.Length; num++)
				{
					parameters.Add(new ParameterEntry(num, 0x03, 0x06) { Data = new byte[] { (byte)serial[i + 1], (byte)serial[i + 0] } });
					i += 2;
				}

				//Rom Protect
				parameters.Add(new ParameterEntry(48053, 0x03, 0x06) { Data = new byte[] { 0x01, 0x00 } });

				// Model, serial and the ROM-protect value are sent together in one call, after the
				// factory-mode write and before factory mode is switched off.
				manager.WriteDevice(comm, this.Device.Address, parameters);
                this.AddLog("------- Write Parameter"); 

				//Fatory mode off
				var factoryModeOff = new ParameterEntry(48052) { Data = new byte[2] };
				manager.WriteDevice(comm, this.Device.Address, factoryModeOff);
				this.AddLog("---- FactoryMode OFF");

				manager.Parameters.Clear();
				// Reads the same 13 codes that were written, so the check below compares against
				// the device and not against local data.
				manager.ReadDevice(comm, 49551, DeviceFunction.AnalogConfigRead, this.Device.Address, 13, this.Device.Collection);
				// Takes the model codes in code order, reverses each Data to undo the byte swap
				// used when writing, and decodes the bytes as ASCII. "AB" stored as {'B','A'}
				// therefore reads back as "AB". NUL padding is trimmed on both sides before the
				// comparison.
				var target = (from r in manager.Parameters where r.ReferenceCode.IsRanged(49551, 49557) orderby r.ReferenceCode
							  from c in Encoding.ASCII.GetChars(r.Data.Reverse().ToArray()) select c).ToArray();
				var recivedModel = (new string(target)).Trim('\0');
				// A mismatch throws, which skips Success and leads to the failure log and the
				// Failed display in the catch block.
				if (!model.TrimEnd('\0').Equals(recivedModel))
					throw new InvalidOperationException("※※※※※ [Check] ModelCode Failed");

                target = (from r in manager.Parameters where r.ReferenceCode.IsRanged(49558, 49563) orderby r.ReferenceCode
						  from c in Encoding.ASCII.GetChars(r.Data.Reverse().ToArray()) select c).ToArray();
                var recivedSerial = (new string(target)).Trim('\0');
                if (!serial.TrimEnd('\0').Equals(recivedSerial))
                    throw new InvalidOperationException("※※※※※ [Check] SerialNumber Failed");

				this.BeginUpdate();
				this.Device.ReadDevice(manager.Parameters);
				this.AddLog("============= Finish ==============");
                this.Invoke(new MethodInvoker(this.Success));
            }
			catch (Exception ex)
			{

				// Logs the message and marks failure, then rethrows so the caller of the queued
				// action also sees the error.
				this.AddLog("///////////// Failed //////////////");
				this.AddLog($"{ex.Message}");
				this.Invoke(new MethodInvoker(this.Failed));

				throw ex;
			}
			finally
			{
				// Runs on success and on failure: it restores the cursor, re-enables the panel,
				// clears both text boxes and focuses the model box for the next unit.
				this.Invoke(new MethodInvoker(this.EndProcess));
                this.EndUpdate();
			}

		}

		private void BeginProcess()
		{
			this.panel1.Enabled = false;
            this.Cursor = Cursors.WaitCursor;
			this.ClearResult();
		}

		private void EndProcess()
		{
			this.Cursor = Cursors.Default;
			this.panel1.Enabled = true;
			this.ClearParameter();
			this.modelTextBox.Focus();
		}

		private string GetModel()
		{
			if (this.InvokeRequired)
				return (string)this.Invoke(new Func<string>(this.GetModel));

			// Padding with '\0' to MaxLength gives FinalProcess a fixed-length string.
			return this.modelTextBox.Text.PadRight(this.modelTextBox.MaxLength, '\0');
		}

		private string GetSerial()
		{
			if (this.InvokeRequired)
				return (string)this.Invoke(new Func<string>(this.GetSerial));

			return this.serialTextBox.Text.PadRight(this.serialTextBox.MaxLength, '\0');
		}

		private void AddLog(string message)
		{
			if (this.InvokeRequired)
			{
				// Posted asynchronously, so logging from a worker thread never waits for the UI
				// thread.
				this.BeginInvoke((MethodInvoker)delegate
				{
					this.AddLog(message);
				});
				return;
			}

			// A newline is added only between entries, so the log never starts with a blank line.
			if (!string.IsNullOrEmpty(this.logBox.Text))
				this.logBox.AppendText(Environment.NewLine);
			this.logBox.AppendText(message);
		}

		private void ClearParameter()
		{
			this.modelTextBox.Clear();
			this.serialTextBox.Clear();
		}

		private void ClearResult()
		{
			this.logBox.Clear();
			this.successLabel.BackColor = System.Drawing.Color.White;
			this.successLabel.ForeColor = System.Drawing.Color.Silver;
			this.failedLabel.BackColor = System.Drawing.Color.White;
			this.failedLabel.ForeColor = System.Drawing.Color.Silver;
		}

		private void Success()
		{
			this.successLabel.BackColor = System.Drawing.Color.Lime;
			this.successLabel.ForeColor = System.Drawing.Color.Black;

			MessageBox.Show(this, Properties.FactoryMode.Message_WriteSuccessful, this.NodeName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
		}

		private void Failed()
		{
			this.failedLabel.BackColor = System.Drawing.Color.Red;
			this.failedLabel.ForeColor = System.Drawing.Color.White;

			MessageBox.Show(this, Properties.FactoryMode.Message_WriteFailed, this.NodeName, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		private void ValidateModel(string model)
		{
			// The model must be exactly 8 characters; the check runs on the UI thread before
			// anything is queued.
			if (model.Length != 8)
				throw new InvalidOperationException(Properties.FactoryMode.Message_InvalidModel);
		}

		private void ValidateSerial(string serial)
		{
			// The serial must be at least 9 characters long.
			if (serial.Length < 9)
				throw new InvalidOperationException(Properties.FactoryMode.Message_InvalidSerial);
		}

		private void ReadButton_Click(object sender, EventArgs e)
		{
			// The read is queued on the device and not performed here; Read receives its
			// ICommunication when the queue calls it.
			this.Device.AddAction(this.Read);
		}

		private void WriteButton_Click(object sender, EventArgs e)
		{
			// The user must confirm, because Write sends every edited record to the device.
			if (MessageBox.Show(this, Resources.Message_WriteConfirm, this.NodeName, MessageBoxButtons.OKCancel,
								MessageBoxIcon.Asterisk) != DialogResult.OK)
				return;

			this.Device.AddAction(this.Write);
		}

		private void AllOnButton_Click(object sender, EventArgs e)
		{
			this.Device.AddAction(this.WriteON);
		}

		private void AllOffButton_Click(object sender, EventArgs e)
		{
			this.Device.AddAction(this.WriteOFF);
		}

		/// <summary>
		/// Runs validation first, then asks for confirmation, and only then queues FinalProcess, so
		/// bad input never reaches the device.
		/// </summary>
		private void ProcessWriteButton_Click(object sender, EventArgs e)
		{
			try
			{
				this.ValidateModel(this.modelTextBox.Text);
				this.ValidateSerial(this.serialTextBox.Text);
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, ex.Message, this.NodeName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			if (MessageBox.Show(this, Resources.Message_WriteConfirm, this.NodeName, MessageBoxButtons.OKCancel,
								MessageBoxIcon.Asterisk) != DialogResult.OK)
				return;

			this.Device.AddAction(this.FinalProcess);
		}

		private void ModelTextBox_KeyDown(object sender, KeyEventArgs e)
		{
			// Enter moves focus forward in tab order, so an operator can type the model, then the
			// serial, and reach the write button with the keyboard.
			if (e.KeyCode == Keys.Enter)
				this.SelectNextControl((Control)sender, true, true, true, true);
		}

		private void SerialTextBox_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter)
				this.SelectNextControl((Control)sender, true, true, true, true);
		}

		#endregion Methods

		#region Windows Form Designer generated code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">
		/// true if managed resources should be disposed; otherwise, false.
		/// </param>
		protected override void Dispose(bool disposing)
		{
			// components is disposed only when disposing managed resources; the base class then
			// releases the controls.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FactoryMode));
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this.flexGrid = new C1.Win.C1FlexGrid.C1FlexGrid();
			this.panel1 = new System.Windows.Forms.Panel();
			this.label6 = new System.Windows.Forms.Label();
			this.logBox = new System.Windows.Forms.TextBox();
			this.failedLabel = new System.Windows.Forms.Label();
			this.successLabel = new System.Windows.Forms.Label();
			this.modelWriteButton = new System.Windows.Forms.Button();
			this.serialTextBox = new System.Windows.Forms.TextBox();
			this.modelTextBox = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this.titleLabel = new System.Windows.Forms.Label();
			this.toolStrip = new RalveTor.Windows.Forms.CSToolStrip();
			this.readButton = new System.Windows.Forms.ToolStripButton();
			this.writeButton = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.allOnButton = new System.Windows.Forms.ToolStripButton();
			this.allOffButton = new System.Windows.Forms.ToolStripButton();
			((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.flexGrid)).BeginInit();
			this.panel1.SuspendLayout();
			this.tableLayoutPanel.SuspendLayout();
			this.toolStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// splitContainer1
			// 
			resources.ApplyResources(this.splitContainer1, "splitContainer1");
			this.splitContainer1.Name = "splitContainer1";
			// 
			// splitContainer1.Panel1
			// 
			this.splitContainer1.Panel1.Controls.Add(this.flexGrid);
			// 
			// splitContainer1.Panel2
			// 
			this.splitContainer1.Panel2.Controls.Add(this.panel1);
			// 
			// flexGrid
			// 
			this.flexGrid.AllowMergingFixed = C1.Win.C1FlexGrid.AllowMergingEnum.RestrictAll;
			resources.ApplyResources(this.flexGrid, "flexGrid");
			this.flexGrid.EditOptions = C1.Win.C1FlexGrid.EditFlags.Standard;
			this.flexGrid.Name = "flexGrid";
			this.flexGrid.Rows.Count = 1;
			this.flexGrid.Rows.DefaultSize = 24;
			this.flexGrid.StyleInfo = resources.GetString("flexGrid.StyleInfo");
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.label6);
			this.panel1.Controls.Add(this.logBox);
			this.panel1.Controls.Add(this.failedLabel);
			this.panel1.Controls.Add(this.successLabel);
			this.panel1.Controls.Add(this.modelWriteButton);
			this.panel1.Controls.Add(this.serialTextBox);
			this.panel1.Controls.Add(this.modelTextBox);
			this.panel1.Controls.Add(this.label3);
			this.panel1.Controls.Add(this.label2);
			this.panel1.Controls.Add(this.label1);
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.Name = "panel1";
			// 
			// label6
			// 
			resources.ApplyResources(this.label6, "label6");
			this.label6.Name = "label6";
			// 
			// logBox
			// 
			resources.ApplyResources(this.logBox, "logBox");
			this.logBox.BackColor = System.Drawing.SystemColors.Window;
			this.logBox.Name = "logBox";
			this.logBox.ReadOnly = true;
			// 
			// failedLabel
			// 
			resources.ApplyResources(this.failedLabel, "failedLabel");
			this.failedLabel.BackColor = System.Drawing.Color.White;
			this.failedLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.failedLabel.ForeColor = System.Drawing.Color.Silver;
			this.failedLabel.Name = "failedLabel";
			// 
			// successLabel
			// 
			resources.ApplyResources(this.successLabel, "successLabel");
			this.successLabel.BackColor = System.Drawing.Color.White;
			this.successLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.successLabel.ForeColor = System.Drawing.Color.Silver;
			this.successLabel.Name = "successLabel";
			// 
			// modelWriteButton
			// 
			resources.ApplyResources(this.modelWriteButton, "modelWriteButton");
			this.modelWriteButton.Name = "modelWriteButton";
			this.modelWriteButton.UseVisualStyleBackColor = true;
			this.modelWriteButton.Click += new System.EventHandler(this.ProcessWriteButton_Click);
			// 
			// serialTextBox
			// 
			resources.ApplyResources(this.serialTextBox, "serialTextBox");
			this.serialTextBox.Name = "serialTextBox";
			this.serialTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SerialTextBox_KeyDown);
			// 
			// modelTextBox
			// 
			resources.ApplyResources(this.modelTextBox, "modelTextBox");
			this.modelTextBox.Name = "modelTextBox";
			this.modelTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ModelTextBox_KeyDown);
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// label1
			// 
			this.label1.BackColor = System.Drawing.Color.Gold;
			this.label1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// tableLayoutPanel
			// 
			resources.ApplyResources(this.tableLayoutPanel, "tableLayoutPanel");
			this.tableLayoutPanel.Controls.Add(this.titleLabel, 0, 0);
			this.tableLayoutPanel.Controls.Add(this.splitContainer1, 0, 1);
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
            this.allOnButton,
            this.allOffButton});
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
			// allOnButton
			// 
			resources.ApplyResources(this.allOnButton, "allOnButton");
			this.allOnButton.Image = global::LH7Device.Properties.Resources.led_on;
			this.allOnButton.Name = "allOnButton";
			this.allOnButton.Click += new System.EventHandler(this.AllOnButton_Click);
			// 
			// allOffButton
			// 
			resources.ApplyResources(this.allOffButton, "allOffButton");
			this.allOffButton.Image = global::LH7Device.Properties.Resources.led_off;
			this.allOffButton.Name = "allOffButton";
			this.allOffButton.Click += new System.EventHandler(this.AllOffButton_Click);
			// 
			// FactoryMode
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.tableLayoutPanel);
			this.Controls.Add(this.toolStrip);
			this.DoubleBuffered = true;
			this.Name = "FactoryMode";
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
			this.splitContainer1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.flexGrid)).EndInit();
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.tableLayoutPanel.ResumeLayout(false);
			this.toolStrip.ResumeLayout(false);
			this.toolStrip.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private IContainer components;

		#endregion Windows Form Designer generated code
		#region [.Field.]

		private RalveTor.Windows.Forms.CSToolStrip toolStrip;
		private ToolStripButton readButton;
		private ToolStripButton writeButton;
		private TableLayoutPanel tableLayoutPanel;
		private Label titleLabel;
		private SplitContainer splitContainer1;
		private C1FlexGrid flexGrid;
		private Panel panel1;
		private Label label1;
		private TextBox logBox;
		private Label failedLabel;
		private Label successLabel;
		private Button modelWriteButton;
		private TextBox serialTextBox;
		private TextBox modelTextBox;
		private Label label3;
		private Label label2;
		private Label label6;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripButton allOnButton;
		private ToolStripButton allOffButton;

		#endregion

	}
}
