namespace CyvoNex
{
    partial class Device
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Device));
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.flexgrid = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.alartPanel = new System.Windows.Forms.Panel();
            this.systemerrorLabel2 = new Common.Parameter.ParameterStatusLabel();
            this.systemerrorLabel1 = new Common.Parameter.ParameterStatusLabel();
            this.systemerrorLabel0 = new Common.Parameter.ParameterStatusLabel();
            this.titlePanel = new System.Windows.Forms.Panel();
            this.daysLabel = new System.Windows.Forms.Label();
            this.workingDaysLabel = new System.Windows.Forms.Label();
            this.romVersionParameterLabel = new Common.Parameter.ParameterTextLabel();
            this.serialNumberParameterLabel = new Common.Parameter.ParameterTextLabel();
            this.deviceNameParameterLabel = new Common.Parameter.ParameterTextLabel();
            this.serialNumberLabel = new System.Windows.Forms.Label();
            this.romVersionLabel = new System.Windows.Forms.Label();
            this.lastUpdateText = new System.Windows.Forms.Label();
            this.lastUpdateLabel = new System.Windows.Forms.Label();
            this.deviceNameLabel = new System.Windows.Forms.Label();
            this.alartStateButton = new System.Windows.Forms.Button();
            this.periodTimer = new System.Windows.Forms.Timer(this.components);
            this.toolStrip = new RalveTor.Windows.Forms.CSToolStrip();
            this.monitorButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.autoSwitchButton = new System.Windows.Forms.ToolStripButton();
            this.intervalSpin = new Common.Controls.ToolStripSpin();
            this.atButton = new System.Windows.Forms.ToolStripButton();
            this.runReadyButton = new System.Windows.Forms.ToolStripButton();
            this.tableLayoutPanel.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flexgrid)).BeginInit();
            this.alartPanel.SuspendLayout();
            this.titlePanel.SuspendLayout();
            this.toolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel
            // 
            resources.ApplyResources(this.tableLayoutPanel, "tableLayoutPanel");
            this.tableLayoutPanel.Controls.Add(this.panel1, 0, 3);
            this.tableLayoutPanel.Controls.Add(this.alartPanel, 0, 2);
            this.tableLayoutPanel.Controls.Add(this.titlePanel, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.alartStateButton, 0, 1);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.flexgrid);
            this.panel1.Name = "panel1";
            // 
            // flexgrid
            // 
            resources.ApplyResources(this.flexgrid, "flexgrid");
            this.flexgrid.AllowEditing = false;
            this.flexgrid.EditOptions = ((C1.Win.C1FlexGrid.EditFlags)(95));
            this.flexgrid.Name = "flexgrid";
            this.flexgrid.Rows.Count = 1;
            this.flexgrid.Rows.DefaultSize = 22;
            this.flexgrid.StyleInfo = resources.GetString("flexgrid.StyleInfo");
            // 
            // alartPanel
            // 
            resources.ApplyResources(this.alartPanel, "alartPanel");
            this.alartPanel.Controls.Add(this.systemerrorLabel2);
            this.alartPanel.Controls.Add(this.systemerrorLabel1);
            this.alartPanel.Controls.Add(this.systemerrorLabel0);
            this.alartPanel.Name = "alartPanel";
            // 
            // systemerrorLabel2
            // 
            resources.ApplyResources(this.systemerrorLabel2, "systemerrorLabel2");
            this.systemerrorLabel2.BackColor = System.Drawing.Color.Silver;
            this.systemerrorLabel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.systemerrorLabel2.ForeColor = System.Drawing.Color.Black;
            this.systemerrorLabel2.Format = "";
            this.systemerrorLabel2.IsDrawValue = false;
            this.systemerrorLabel2.Name = "systemerrorLabel2";
            this.systemerrorLabel2.ReferenceCode = 30143;
            this.systemerrorLabel2.Tag = "2";
            this.systemerrorLabel2.Value = ((short)(0));
            // 
            // systemerrorLabel1
            // 
            resources.ApplyResources(this.systemerrorLabel1, "systemerrorLabel1");
            this.systemerrorLabel1.BackColor = System.Drawing.Color.Silver;
            this.systemerrorLabel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.systemerrorLabel1.ForeColor = System.Drawing.Color.Black;
            this.systemerrorLabel1.Format = "";
            this.systemerrorLabel1.IsDrawValue = false;
            this.systemerrorLabel1.Name = "systemerrorLabel1";
            this.systemerrorLabel1.ReferenceCode = 30143;
            this.systemerrorLabel1.Tag = "1";
            this.systemerrorLabel1.Value = ((short)(0));
            // 
            // systemerrorLabel0
            // 
            resources.ApplyResources(this.systemerrorLabel0, "systemerrorLabel0");
            this.systemerrorLabel0.BackColor = System.Drawing.Color.Silver;
            this.systemerrorLabel0.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.systemerrorLabel0.ForeColor = System.Drawing.Color.Black;
            this.systemerrorLabel0.Format = "";
            this.systemerrorLabel0.IsDrawValue = false;
            this.systemerrorLabel0.Name = "systemerrorLabel0";
            this.systemerrorLabel0.ReferenceCode = 30143;
            this.systemerrorLabel0.Tag = "0";
            this.systemerrorLabel0.Value = ((short)(0));
            // 
            // titlePanel
            // 
            resources.ApplyResources(this.titlePanel, "titlePanel");
            this.titlePanel.Controls.Add(this.daysLabel);
            this.titlePanel.Controls.Add(this.workingDaysLabel);
            this.titlePanel.Controls.Add(this.romVersionParameterLabel);
            this.titlePanel.Controls.Add(this.serialNumberParameterLabel);
            this.titlePanel.Controls.Add(this.deviceNameParameterLabel);
            this.titlePanel.Controls.Add(this.serialNumberLabel);
            this.titlePanel.Controls.Add(this.romVersionLabel);
            this.titlePanel.Controls.Add(this.lastUpdateText);
            this.titlePanel.Controls.Add(this.lastUpdateLabel);
            this.titlePanel.Controls.Add(this.deviceNameLabel);
            this.titlePanel.Name = "titlePanel";
            // 
            // daysLabel
            // 
            resources.ApplyResources(this.daysLabel, "daysLabel");
            this.daysLabel.ForeColor = System.Drawing.SystemColors.Window;
            this.daysLabel.Name = "daysLabel";
            // 
            // workingDaysLabel
            // 
            resources.ApplyResources(this.workingDaysLabel, "workingDaysLabel");
            this.workingDaysLabel.BackColor = System.Drawing.Color.Transparent;
            this.workingDaysLabel.ForeColor = System.Drawing.Color.Yellow;
            this.workingDaysLabel.Name = "workingDaysLabel";
            // 
            // romVersionParameterLabel
            // 
            resources.ApplyResources(this.romVersionParameterLabel, "romVersionParameterLabel");
            this.romVersionParameterLabel.BackColor = System.Drawing.Color.Transparent;
            this.romVersionParameterLabel.Count = 3;
            this.romVersionParameterLabel.ForeColor = System.Drawing.SystemColors.Window;
            this.romVersionParameterLabel.Name = "romVersionParameterLabel";
            this.romVersionParameterLabel.ReferenceCode = 30004;
            // 
            // serialNumberParameterLabel
            // 
            resources.ApplyResources(this.serialNumberParameterLabel, "serialNumberParameterLabel");
            this.serialNumberParameterLabel.BackColor = System.Drawing.Color.Transparent;
            this.serialNumberParameterLabel.Count = 6;
            this.serialNumberParameterLabel.ForeColor = System.Drawing.SystemColors.Window;
            this.serialNumberParameterLabel.Name = "serialNumberParameterLabel";
            this.serialNumberParameterLabel.ReferenceCode = 49558;
            // 
            // deviceNameParameterLabel
            // 
            resources.ApplyResources(this.deviceNameParameterLabel, "deviceNameParameterLabel");
            this.deviceNameParameterLabel.BackColor = System.Drawing.Color.Transparent;
            this.deviceNameParameterLabel.Count = 7;
            this.deviceNameParameterLabel.ForeColor = System.Drawing.SystemColors.Window;
            this.deviceNameParameterLabel.Name = "deviceNameParameterLabel";
            this.deviceNameParameterLabel.ReferenceCode = 49551;
            // 
            // serialNumberLabel
            // 
            resources.ApplyResources(this.serialNumberLabel, "serialNumberLabel");
            this.serialNumberLabel.BackColor = System.Drawing.Color.Transparent;
            this.serialNumberLabel.ForeColor = System.Drawing.Color.Yellow;
            this.serialNumberLabel.Name = "serialNumberLabel";
            // 
            // romVersionLabel
            // 
            resources.ApplyResources(this.romVersionLabel, "romVersionLabel");
            this.romVersionLabel.BackColor = System.Drawing.Color.Transparent;
            this.romVersionLabel.ForeColor = System.Drawing.Color.Yellow;
            this.romVersionLabel.Name = "romVersionLabel";
            // 
            // lastUpdateText
            // 
            resources.ApplyResources(this.lastUpdateText, "lastUpdateText");
            this.lastUpdateText.BackColor = System.Drawing.Color.Transparent;
            this.lastUpdateText.ForeColor = System.Drawing.Color.White;
            this.lastUpdateText.Name = "lastUpdateText";
            // 
            // lastUpdateLabel
            // 
            resources.ApplyResources(this.lastUpdateLabel, "lastUpdateLabel");
            this.lastUpdateLabel.BackColor = System.Drawing.Color.Transparent;
            this.lastUpdateLabel.ForeColor = System.Drawing.Color.Yellow;
            this.lastUpdateLabel.Name = "lastUpdateLabel";
            // 
            // deviceNameLabel
            // 
            resources.ApplyResources(this.deviceNameLabel, "deviceNameLabel");
            this.deviceNameLabel.BackColor = System.Drawing.Color.Transparent;
            this.deviceNameLabel.ForeColor = System.Drawing.Color.Yellow;
            this.deviceNameLabel.Name = "deviceNameLabel";
            // 
            // alartStateButton
            // 
            resources.ApplyResources(this.alartStateButton, "alartStateButton");
            this.alartStateButton.Image = global::CyvoNex.Properties.Resources.collapse;
            this.alartStateButton.Name = "alartStateButton";
            this.alartStateButton.UseVisualStyleBackColor = true;
            this.alartStateButton.Click += new System.EventHandler(this.AlartStateButton_Click);
            // 
            // periodTimer
            // 
            this.periodTimer.Interval = 500;
            this.periodTimer.Tick += new System.EventHandler(this.PeriodTimer_Tick);
            // 
            // toolStrip
            // 
            resources.ApplyResources(this.toolStrip, "toolStrip");
            this.toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip.ImageScalingSize = new System.Drawing.Size(48, 48);
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.monitorButton,
            this.toolStripSeparator1,
            this.autoSwitchButton,
            this.intervalSpin,
            this.atButton,
            this.runReadyButton});
            this.toolStrip.Name = "toolStrip";
            // 
            // monitorButton
            // 
            resources.ApplyResources(this.monitorButton, "monitorButton");
            this.monitorButton.Image = global::CyvoNex.Properties.Resources.play;
            this.monitorButton.Name = "monitorButton";
            this.monitorButton.Click += new System.EventHandler(this.MonitorButton_Click);
            // 
            // toolStripSeparator1
            // 
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            // 
            // autoSwitchButton
            // 
            resources.ApplyResources(this.autoSwitchButton, "autoSwitchButton");
            this.autoSwitchButton.Image = global::CyvoNex.Properties.Resources.AutoManual;
            this.autoSwitchButton.Name = "autoSwitchButton";
            this.autoSwitchButton.Click += new System.EventHandler(this.AutoSwitchButton_Click);
            // 
            // intervalSpin
            // 
            resources.ApplyResources(this.intervalSpin, "intervalSpin");
            this.intervalSpin.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.intervalSpin.AllowMinus = false;
            this.intervalSpin.BackColor = System.Drawing.Color.Transparent;
            this.intervalSpin.DecimalDigits = 4;
            this.intervalSpin.Increment = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.intervalSpin.Margin = new System.Windows.Forms.Padding(0, 1, 5, 2);
            this.intervalSpin.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.intervalSpin.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.intervalSpin.Name = "intervalSpin";
            this.intervalSpin.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.intervalSpin.ValidateAction = RalveTor.Windows.Forms.ValidateRangeAction.Clamp;
            this.intervalSpin.Validated += new System.EventHandler(this.IntervalSpin_Validated);
            // 
            // atButton
            // 
            resources.ApplyResources(this.atButton, "atButton");
            this.atButton.Image = global::CyvoNex.Properties.Resources.AT;
            this.atButton.Name = "atButton";
            this.atButton.Click += new System.EventHandler(this.ATButton_Click);
            // 
            // runReadyButton
            // 
            resources.ApplyResources(this.runReadyButton, "runReadyButton");
            this.runReadyButton.Image = global::CyvoNex.Properties.Resources.switch_1;
            this.runReadyButton.Name = "runReadyButton";
            this.runReadyButton.Click += new System.EventHandler(this.RunReadyButton_Click);
            // 
            // Device
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.tableLayoutPanel);
            this.Controls.Add(this.toolStrip);
            this.DoubleBuffered = true;
            this.Name = "Device";
            this.tableLayoutPanel.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.flexgrid)).EndInit();
            this.alartPanel.ResumeLayout(false);
            this.titlePanel.ResumeLayout(false);
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private RalveTor.Windows.Forms.CSToolStrip toolStrip;
        private System.Windows.Forms.ToolStripButton monitorButton;
        private System.Windows.Forms.ToolStripButton autoSwitchButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
        private System.Windows.Forms.Button alartStateButton;
        private Common.Controls.ToolStripSpin intervalSpin;
        private System.Windows.Forms.ToolStripButton atButton;
        private System.Windows.Forms.Timer periodTimer;
        private System.Windows.Forms.Panel titlePanel;
        private Common.Parameter.ParameterTextLabel romVersionParameterLabel;
        private Common.Parameter.ParameterTextLabel serialNumberParameterLabel;
        private Common.Parameter.ParameterTextLabel deviceNameParameterLabel;
        private System.Windows.Forms.Label serialNumberLabel;
        private System.Windows.Forms.Label romVersionLabel;
        private System.Windows.Forms.Label lastUpdateText;
        private System.Windows.Forms.Label lastUpdateLabel;
        private System.Windows.Forms.Label deviceNameLabel;
        private System.Windows.Forms.Panel alartPanel;
        private Common.Parameter.ParameterStatusLabel systemerrorLabel0;
        private System.Windows.Forms.Panel panel1;
        private C1.Win.C1FlexGrid.C1FlexGrid flexgrid;
        private System.Windows.Forms.ToolStripButton runReadyButton;
        private Common.Parameter.ParameterStatusLabel systemerrorLabel2;
        private Common.Parameter.ParameterStatusLabel systemerrorLabel1;
        private System.Windows.Forms.Label workingDaysLabel;
        private System.Windows.Forms.Label daysLabel;
    }
}
