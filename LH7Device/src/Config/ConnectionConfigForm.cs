/*
 * Dialog that shows the shared ConnectionConfig's Engineering object in a PropertyGrid, which
 * edits that object in place. The Regist button commits the edits and closes with OK. Closing any
 * other way while edits remain asks for confirmation: Yes reverts the edits, and No keeps the
 * dialog open.
 */
using System;
using System.Windows.Forms;
using RalveTor;

namespace LH7Device.Config
{
    public partial class ConnectionConfigForm : Form
    {
        /**********************************************************/
        #region Properties
        private ConnectionConfig _config;

        public string Product { get; set; } = string.Empty;
        #endregion

        #region Constructors

        public ConnectionConfigForm(ConnectionConfig config)
        {
            this.InitializeComponent();
            this.Product = this.Text;

            this._config = config;
        }
        #endregion

        /**********************************************************/
        #region Events

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            this.engineerPropertyGrid.SelectedObject = this._config.Engineering;
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            base.OnClosing(e);
            this._config.IsModify().DoTrue(() =>
            {
                var result = MessageBox.Show(this, Properties.Resources.CommunicationConfigForm_CancelConfirm,
                this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                if (result == System.Windows.Forms.DialogResult.Yes)
                {
                    // The grid has already written the edits into the shared config, so Revert is
                    // what undoes them when the user discards.
                    this._config.Revert();
                }
                else if (result == System.Windows.Forms.DialogResult.No)
                {
                    // Cancelling the close keeps the dialog open with the edits still pending.
                    e.Cancel = true;
                }
            });
        }

        private void RegistButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Commit runs before DialogResult is set, so when the form closes, OnClosing finds
                // no pending edits and does not prompt.
                this._config.Commit();
                this.DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                // On failure DialogResult stays unset, so the dialog stays open and shows the
                // message.
                MessageBox.Show(this, ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion
    }

}
