namespace SelleZo
{
    partial class SimpleForm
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
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SimpleForm));
            this.contentsContainer = new System.Windows.Forms.SplitContainer();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.treeView = new System.Windows.Forms.TreeView();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.elementContainer = new System.Windows.Forms.SplitContainer();
            this.webBrowser = new System.Windows.Forms.WebBrowser();
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.fileMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.saveMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.printMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.quitMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.commSetupMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.communicationMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
            this.connectionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.serialToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.uSBEmgineeringToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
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
            this.menuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // contentsContainer
            // 
            this.contentsContainer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.contentsContainer, "contentsContainer");
            this.contentsContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.contentsContainer.Name = "contentsContainer";
            // 
            // contentsContainer.Panel1
            // 
            this.contentsContainer.Panel1.Controls.Add(this.tableLayoutPanel1);
            // 
            // contentsContainer.Panel2
            // 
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
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "spacer.png");
            this.imageList.Images.SetKeyName(1, "Parameter");
            // 
            // elementContainer
            // 
            this.elementContainer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.elementContainer, "elementContainer");
            this.elementContainer.Name = "elementContainer";
            // 
            // elementContainer.Panel2
            // 
            this.elementContainer.Panel2.Controls.Add(this.webBrowser);
            // 
            // webBrowser
            // 
            this.webBrowser.AllowWebBrowserDrop = false;
            resources.ApplyResources(this.webBrowser, "webBrowser");
            this.webBrowser.Name = "webBrowser";
            // 
            // menuStrip
            // 
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileMenuItem,
            this.commSetupMenuItem,
            this.helpMenuItem});
            resources.ApplyResources(this.menuStrip, "menuStrip");
            this.menuStrip.Name = "menuStrip";
            // 
            // fileMenuItem
            // 
            this.fileMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openMenuItem,
            this.toolStripMenuItem1,
            this.saveMenuItem,
            this.saveAsMenuItem,
            this.toolStripMenuItem2,
            this.printMenuItem,
            this.toolStripMenuItem3,
            this.quitMenuItem});
            this.fileMenuItem.Name = "fileMenuItem";
            resources.ApplyResources(this.fileMenuItem, "fileMenuItem");
            // 
            // openMenuItem
            // 
            this.openMenuItem.Image = global::SelleZo.Properties.Resources.openHS;
            this.openMenuItem.Name = "openMenuItem";
            resources.ApplyResources(this.openMenuItem, "openMenuItem");
            this.openMenuItem.Click += new System.EventHandler(this.OpenMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
            // 
            // saveMenuItem
            // 
            this.saveMenuItem.Image = global::SelleZo.Properties.Resources.saveHS;
            this.saveMenuItem.Name = "saveMenuItem";
            resources.ApplyResources(this.saveMenuItem, "saveMenuItem");
            this.saveMenuItem.Click += new System.EventHandler(this.SaveMenuItem_Click);
            // 
            // saveAsMenuItem
            // 
            this.saveAsMenuItem.Image = global::SelleZo.Properties.Resources.newSaveHS;
            this.saveAsMenuItem.Name = "saveAsMenuItem";
            resources.ApplyResources(this.saveAsMenuItem, "saveAsMenuItem");
            this.saveAsMenuItem.Click += new System.EventHandler(this.SaveAsMenuItem_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            resources.ApplyResources(this.toolStripMenuItem2, "toolStripMenuItem2");
            // 
            // printMenuItem
            // 
            this.printMenuItem.Image = global::SelleZo.Properties.Resources.PrintHS;
            this.printMenuItem.Name = "printMenuItem";
            resources.ApplyResources(this.printMenuItem, "printMenuItem");
            this.printMenuItem.Click += new System.EventHandler(this.PrintMenuItem_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            resources.ApplyResources(this.toolStripMenuItem3, "toolStripMenuItem3");
            // 
            // quitMenuItem
            // 
            this.quitMenuItem.Image = global::SelleZo.Properties.Resources.quit;
            this.quitMenuItem.Name = "quitMenuItem";
            resources.ApplyResources(this.quitMenuItem, "quitMenuItem");
            this.quitMenuItem.Click += new System.EventHandler(this.QuitMenuItem_Click);
            // 
            // commSetupMenuItem
            // 
            this.commSetupMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.communicationMenuItem,
            this.toolStripMenuItem4,
            this.connectionToolStripMenuItem});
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
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            resources.ApplyResources(this.toolStripMenuItem4, "toolStripMenuItem4");
            // 
            // connectionToolStripMenuItem
            // 
            this.connectionToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.serialToolStripMenuItem,
            this.uSBEmgineeringToolStripMenuItem});
            this.connectionToolStripMenuItem.Name = "connectionToolStripMenuItem";
            resources.ApplyResources(this.connectionToolStripMenuItem, "connectionToolStripMenuItem");
            // 
            // serialToolStripMenuItem
            // 
            this.serialToolStripMenuItem.Name = "serialToolStripMenuItem";
            resources.ApplyResources(this.serialToolStripMenuItem, "serialToolStripMenuItem");
            // 
            // uSBEmgineeringToolStripMenuItem
            // 
            this.uSBEmgineeringToolStripMenuItem.Image = global::SelleZo.Properties.Resources.eng;
            this.uSBEmgineeringToolStripMenuItem.Name = "uSBEmgineeringToolStripMenuItem";
            resources.ApplyResources(this.uSBEmgineeringToolStripMenuItem, "uSBEmgineeringToolStripMenuItem");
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
            this.manualMenuItem.Image = global::SelleZo.Properties.Resources.manual;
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
            // SimpleForm
            // 
            this.AllowDrop = true;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.contentsContainer);
            this.Controls.Add(this.menuStrip);
            this.MainMenuStrip = this.menuStrip;
            this.Name = "SimpleForm";
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.SimpleForm_DragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.SimpleForm_DragEnter);
            this.contentsContainer.Panel1.ResumeLayout(false);
            this.contentsContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.contentsContainer)).EndInit();
            this.contentsContainer.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.elementContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.elementContainer)).EndInit();
            this.elementContainer.ResumeLayout(false);
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.MenuStrip menuStrip;
        private System.Windows.Forms.ToolStripMenuItem fileMenuItem;
        private System.Windows.Forms.ToolStripMenuItem commSetupMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem saveMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveAsMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem printMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem quitMenuItem;
        private System.Windows.Forms.ToolStripMenuItem communicationMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem4;
        private System.Windows.Forms.ToolStripMenuItem connectionToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem versionMenuItem;
        private System.Windows.Forms.ToolStripMenuItem manualMenuItem;
        private System.Windows.Forms.ToolStripMenuItem serialToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem uSBEmgineeringToolStripMenuItem;
        private System.Windows.Forms.SplitContainer contentsContainer;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TreeView treeView;
        private System.Windows.Forms.SplitContainer elementContainer;
        private System.Windows.Forms.WebBrowser webBrowser;
        private System.Windows.Forms.ImageList imageList;
    }
}
