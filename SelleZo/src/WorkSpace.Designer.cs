using System.Windows.Forms;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;
using SelleZo.Properties;
using RalveTor;
using RalveTor.Communicator;
using RalveTor.Windows.Forms;
using SelleZo.Data;

namespace SelleZo
{
	public partial class WorkSpace
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WorkSpace));
			this.splitContainer = new System.Windows.Forms.SplitContainer();
			this.devicesListView = new System.Windows.Forms.ListView();
			this.indexColumn = new System.Windows.Forms.ColumnHeader();
			this.modelColumn = new System.Windows.Forms.ColumnHeader();
			this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.editMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
			this.addMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.removeMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
			this.copyMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.pasteMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.titleLabel1 = new System.Windows.Forms.Label();
			this.csToolStrip1 = new RalveTor.Windows.Forms.CSToolStrip();
			this.addButton1 = new System.Windows.Forms.ToolStripButton();
			this.removeButton1 = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.editButton = new System.Windows.Forms.ToolStripButton();
			this.upButton1 = new System.Windows.Forms.ToolStripButton();
			this.downButton1 = new System.Windows.Forms.ToolStripButton();
			this.searchListView = new System.Windows.Forms.ListView();
			this.indexColumn1 = new System.Windows.Forms.ColumnHeader();
			this.modelColumn1 = new System.Windows.Forms.ColumnHeader();
			this.titleLabel2 = new System.Windows.Forms.Label();
			this.csToolStrip2 = new RalveTor.Windows.Forms.CSToolStrip();
			this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
			this.searchButton1 = new System.Windows.Forms.ToolStripButton();
			this.updateButton1 = new System.Windows.Forms.ToolStripButton();
			this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			((System.ComponentModel.ISupportInitialize)(this.splitContainer)).BeginInit();
			this.splitContainer.Panel1.SuspendLayout();
			this.splitContainer.Panel2.SuspendLayout();
			this.splitContainer.SuspendLayout();
			this.contextMenuStrip.SuspendLayout();
			this.csToolStrip1.SuspendLayout();
			this.csToolStrip2.SuspendLayout();
			this.tableLayoutPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// splitContainer
			// 
			resources.ApplyResources(this.splitContainer, "splitContainer");
			this.splitContainer.BackColor = System.Drawing.SystemColors.Control;
			this.tableLayoutPanel.SetColumnSpan(this.splitContainer, 2);
			this.splitContainer.Name = "splitContainer";
			resources.ApplyResources(this.splitContainer.Panel1, "splitContainer.Panel1");
			this.splitContainer.Panel1.Controls.Add(this.devicesListView);
			this.splitContainer.Panel1.Controls.Add(this.titleLabel1);
			this.splitContainer.Panel1.Controls.Add(this.csToolStrip1);
			resources.ApplyResources(this.splitContainer.Panel2, "splitContainer.Panel2");
			this.splitContainer.Panel2.Controls.Add(this.searchListView);
			this.splitContainer.Panel2.Controls.Add(this.titleLabel2);
			this.splitContainer.Panel2.Controls.Add(this.csToolStrip2);
			// 
			// devicesListView
			// 
			resources.ApplyResources(this.devicesListView, "devicesListView");
			this.devicesListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.indexColumn,
            this.modelColumn});
			this.devicesListView.ContextMenuStrip = this.contextMenuStrip;
			this.devicesListView.FullRowSelect = true;
			this.devicesListView.HideSelection = false;
			this.devicesListView.MultiSelect = false;
			this.devicesListView.Name = "devicesListView";
			this.devicesListView.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.devicesListView.UseCompatibleStateImageBehavior = false;
			this.devicesListView.View = System.Windows.Forms.View.Details;
			// 
			// indexColumn
			// 
			resources.ApplyResources(this.indexColumn, "indexColumn");
			// 
			// modelColumn
			// 
			resources.ApplyResources(this.modelColumn, "modelColumn");
			// 
			// contextMenuStrip
			// 
			resources.ApplyResources(this.contextMenuStrip, "contextMenuStrip");
			this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.editMenuItem,
            this.toolStripMenuItem2,
            this.addMenuItem,
            this.removeMenuItem,
            this.toolStripMenuItem1,
            this.copyMenuItem,
            this.pasteMenuItem});
			this.contextMenuStrip.Name = "contextMenuStrip";
			// 
			// editMenuItem
			// 
			resources.ApplyResources(this.editMenuItem, "editMenuItem");
			this.editMenuItem.Name = "editMenuItem";
			// 
			// toolStripMenuItem2
			// 
			resources.ApplyResources(this.toolStripMenuItem2, "toolStripMenuItem2");
			this.toolStripMenuItem2.Name = "toolStripMenuItem2";
			// 
			// addMenuItem
			// 
			resources.ApplyResources(this.addMenuItem, "addMenuItem");
			this.addMenuItem.Name = "addMenuItem";
			this.addMenuItem.Click += new System.EventHandler(this.AddStripButton_Click);
			// 
			// removeMenuItem
			// 
			resources.ApplyResources(this.removeMenuItem, "removeMenuItem");
			this.removeMenuItem.Name = "removeMenuItem";
			this.removeMenuItem.Click += new System.EventHandler(this.RemoveStripButton_Click);
			// 
			// toolStripMenuItem1
			// 
			resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			// 
			// copyMenuItem
			// 
			resources.ApplyResources(this.copyMenuItem, "copyMenuItem");
			this.copyMenuItem.Name = "copyMenuItem";
			// 
			// pasteMenuItem
			// 
			resources.ApplyResources(this.pasteMenuItem, "pasteMenuItem");
			this.pasteMenuItem.Name = "pasteMenuItem";
			// 
			// titleLabel1
			// 
			resources.ApplyResources(this.titleLabel1, "titleLabel1");
			this.titleLabel1.BackColor = System.Drawing.SystemColors.Control;
			this.titleLabel1.Name = "titleLabel1";
			// 
			// csToolStrip1
			// 
			resources.ApplyResources(this.csToolStrip1, "csToolStrip1");
			this.csToolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.csToolStrip1.ImageScalingSize = new System.Drawing.Size(48, 48);
			this.csToolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addButton1,
            this.removeButton1,
            this.toolStripSeparator4,
            this.editButton,
            this.upButton1,
            this.downButton1});
			this.csToolStrip1.Name = "csToolStrip1";
			// 
			// addButton1
			// 
			resources.ApplyResources(this.addButton1, "addButton1");
			this.addButton1.Image = global::SelleZo.Properties.Resources.device_add;
			this.addButton1.Name = "addButton1";
			this.addButton1.Click += new System.EventHandler(this.AddStripButton_Click);
			// 
			// removeButton1
			// 
			resources.ApplyResources(this.removeButton1, "removeButton1");
			this.removeButton1.Image = global::SelleZo.Properties.Resources.device_remove;
			this.removeButton1.Name = "removeButton1";
			this.removeButton1.Click += new System.EventHandler(this.RemoveStripButton_Click);
			// 
			// toolStripSeparator4
			// 
			resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			// 
			// editButton
			// 
			resources.ApplyResources(this.editButton, "editButton");
			this.editButton.Image = global::SelleZo.Properties.Resources.Options;
			this.editButton.Name = "editButton";
			// 
			// upButton1
			// 
			resources.ApplyResources(this.upButton1, "upButton1");
			this.upButton1.Image = global::SelleZo.Properties.Resources.up;
			this.upButton1.Name = "upButton1";
			this.upButton1.Click += new System.EventHandler(this.UpStripButton_Click);
			// 
			// downButton1
			// 
			resources.ApplyResources(this.downButton1, "downButton1");
			this.downButton1.Image = global::SelleZo.Properties.Resources.down;
			this.downButton1.Name = "downButton1";
			this.downButton1.Click += new System.EventHandler(this.DownStripButton_Click);
			// 
			// searchListView
			// 
			resources.ApplyResources(this.searchListView, "searchListView");
			this.searchListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.indexColumn1,
            this.modelColumn1});
			this.searchListView.FullRowSelect = true;
			this.searchListView.HideSelection = false;
			this.searchListView.MultiSelect = false;
			this.searchListView.Name = "searchListView";
			this.searchListView.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.searchListView.UseCompatibleStateImageBehavior = false;
			this.searchListView.View = System.Windows.Forms.View.Details;
			// 
			// indexColumn1
			// 
			resources.ApplyResources(this.indexColumn1, "indexColumn1");
			// 
			// modelColumn1
			// 
			resources.ApplyResources(this.modelColumn1, "modelColumn1");
			// 
			// titleLabel2
			// 
			resources.ApplyResources(this.titleLabel2, "titleLabel2");
			this.titleLabel2.BackColor = System.Drawing.SystemColors.Control;
			this.titleLabel2.Name = "titleLabel2";
			// 
			// csToolStrip2
			// 
			resources.ApplyResources(this.csToolStrip2, "csToolStrip2");
			this.csToolStrip2.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.csToolStrip2.ImageScalingSize = new System.Drawing.Size(48, 48);
			this.csToolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSeparator8,
            this.searchButton1,
            this.updateButton1});
			this.csToolStrip2.Name = "csToolStrip2";
			// 
			// toolStripSeparator8
			// 
			resources.ApplyResources(this.toolStripSeparator8, "toolStripSeparator8");
			this.toolStripSeparator8.Name = "toolStripSeparator8";
			// 
			// searchButton1
			// 
			resources.ApplyResources(this.searchButton1, "searchButton1");
			this.searchButton1.Image = global::SelleZo.Properties.Resources.search;
			this.searchButton1.Name = "searchButton1";
			this.searchButton1.Click += new System.EventHandler(this.SearchStripButton_Click);
			// 
			// updateButton1
			// 
			resources.ApplyResources(this.updateButton1, "updateButton1");
			this.updateButton1.Image = global::SelleZo.Properties.Resources.RefreshArrow;
			this.updateButton1.Name = "updateButton1";
			this.updateButton1.Click += new System.EventHandler(this.DeviceUpdateButton_Click);
			// 
			// tableLayoutPanel
			// 
			resources.ApplyResources(this.tableLayoutPanel, "tableLayoutPanel");
			this.tableLayoutPanel.Controls.Add(this.splitContainer, 0, 1);
			this.tableLayoutPanel.Name = "tableLayoutPanel";
			// 
			// WorkSpace
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.tableLayoutPanel);
			this.DoubleBuffered = true;
			this.Name = "WorkSpace";

			this.splitContainer.Panel1.ResumeLayout(false);
			this.splitContainer.Panel1.PerformLayout();
			this.splitContainer.Panel2.ResumeLayout(false);
			this.splitContainer.Panel2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.splitContainer)).EndInit();
			this.splitContainer.ResumeLayout(false);
			this.contextMenuStrip.ResumeLayout(false);
			this.csToolStrip1.ResumeLayout(false);
			this.csToolStrip1.PerformLayout();
			this.csToolStrip2.ResumeLayout(false);
			this.csToolStrip2.PerformLayout();
			this.tableLayoutPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private TableLayoutPanel tableLayoutPanel;
		private SplitContainer splitContainer;
		private CSToolStrip csToolStrip1;
		private ToolStripButton addButton1;
		private ToolStripButton removeButton1;
		private ToolStripSeparator toolStripSeparator4;
		private ToolStripButton upButton1;
		private ToolStripButton downButton1;
		private CSToolStrip csToolStrip2;
		private ToolStripSeparator toolStripSeparator8;
		private ToolStripButton searchButton1;
		private ToolStripButton updateButton1;
		private Label titleLabel1;
		private Label titleLabel2;
		private ListView devicesListView;
		private ColumnHeader indexColumn;
		private ColumnHeader modelColumn;
		private ContextMenuStrip contextMenuStrip;
		private ToolStripMenuItem addMenuItem;
		private ToolStripMenuItem editMenuItem;
		private ToolStripSeparator toolStripMenuItem1;
		private ToolStripMenuItem copyMenuItem;
		private ToolStripMenuItem pasteMenuItem;
		private ToolStripSeparator toolStripMenuItem2;
		private ToolStripMenuItem removeMenuItem;
		private ListView searchListView;
		private ToolStripButton editButton;
		private ColumnHeader indexColumn1;
		private ColumnHeader modelColumn1;

	}
}
