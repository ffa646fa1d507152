namespace CyvoNex.Config
{
    partial class ConnectionConfigForm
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConnectionConfigForm));
            this.tabControl = new System.Windows.Forms.TabControl();
            this.serialTabPage = new System.Windows.Forms.TabPage();
            this.serialPropertyGrid = new System.Windows.Forms.PropertyGrid();
            this.engineerTabPage = new System.Windows.Forms.TabPage();
            this.engineerPropertyGrid = new System.Windows.Forms.PropertyGrid();
            this.registButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.tabControl.SuspendLayout();
            this.serialTabPage.SuspendLayout();
            this.engineerTabPage.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            resources.ApplyResources(this.tabControl, "tabControl");
            this.tabControl.Controls.Add(this.serialTabPage);
            this.tabControl.Controls.Add(this.engineerTabPage);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            // 
            // serialTabPage
            // 
            this.serialTabPage.Controls.Add(this.serialPropertyGrid);
            resources.ApplyResources(this.serialTabPage, "serialTabPage");
            this.serialTabPage.Name = "serialTabPage";
            this.serialTabPage.UseVisualStyleBackColor = true;
            // 
            // serialPropertyGrid
            // 
            resources.ApplyResources(this.serialPropertyGrid, "serialPropertyGrid");
            this.serialPropertyGrid.Name = "serialPropertyGrid";
            this.serialPropertyGrid.PropertySort = System.Windows.Forms.PropertySort.Categorized;
            this.serialPropertyGrid.ToolbarVisible = false;
            // 
            // engineerTabPage
            // 
            this.engineerTabPage.Controls.Add(this.engineerPropertyGrid);
            resources.ApplyResources(this.engineerTabPage, "engineerTabPage");
            this.engineerTabPage.Name = "engineerTabPage";
            this.engineerTabPage.UseVisualStyleBackColor = true;
            // 
            // engineerPropertyGrid
            // 
            resources.ApplyResources(this.engineerPropertyGrid, "engineerPropertyGrid");
            this.engineerPropertyGrid.Name = "engineerPropertyGrid";
            this.engineerPropertyGrid.PropertySort = System.Windows.Forms.PropertySort.Categorized;
            this.engineerPropertyGrid.ToolbarVisible = false;
            // 
            // registButton
            // 
            resources.ApplyResources(this.registButton, "registButton");
            this.registButton.Name = "registButton";
            this.registButton.UseVisualStyleBackColor = true;
            this.registButton.Click += new System.EventHandler(this.RegistButton_Click);
            // 
            // cancelButton
            // 
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // ConnectionConfigForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.registButton);
            this.Controls.Add(this.tabControl);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConnectionConfigForm";
            this.tabControl.ResumeLayout(false);
            this.serialTabPage.ResumeLayout(false);
            this.engineerTabPage.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage serialTabPage;
        private System.Windows.Forms.PropertyGrid serialPropertyGrid;
        private System.Windows.Forms.TabPage engineerTabPage;
        private System.Windows.Forms.PropertyGrid engineerPropertyGrid;
        private System.Windows.Forms.Button registButton;
        private System.Windows.Forms.Button cancelButton;
    }
}
