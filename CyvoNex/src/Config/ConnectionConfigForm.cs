using System;
using System.Windows.Forms;
using RalveTor;

namespace CyvoNex.Config
{
    /// <summary>
    /// The communication settings dialog: one property grid for each link of the config (the
    /// serial port and the engineering cable).
    /// </summary>
    public partial class ConnectionConfigForm : Form
    {
        private ConnectionConfig _config;

        public string Product { get; set; } = string.Empty;

        public ConnectionConfigForm(ConnectionConfig config)
        {
            this.InitializeComponent();
            this.Product = this.Text;

            this._config = config;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The grids edit the live config objects, so unsaved edits are reverted on close.
            this.serialPropertyGrid.SelectedObject = this._config.Serial;
            this.engineerPropertyGrid.SelectedObject = this._config.Engineering;
        }

        /// <summary>
        /// Runs on every close, including after Regist. Only uncommitted edits bring up the prompt.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            base.OnClosing(e);
            this._config.IsModify().DoTrue(() =>
            {
                var result = MessageBox.Show(this, Properties.Resources.CommunicationConfigForm_CancelConfirm,
                this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                if (result == DialogResult.Yes)
                {
                    this._config.Revert();
                }
                else if (result == DialogResult.No)
                {
                    // Answering No keeps the dialog open with the edits still in place.
                    e.Cancel = true;
                }
            });
        }

        private void RegistButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Commit raises ConfigChanged; it must come before DialogResult, which closes the
                // form, because the closing check looks at IsModify.
                this._config.Commit();
                this.DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
