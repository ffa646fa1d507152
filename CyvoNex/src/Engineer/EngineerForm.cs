/*
 * Reads a set of parameters from the device into an EngineerParameter, lets the user edit them in
 * a property grid, and writes them back. Read sends each read command from the parameter object
 * through a new ParameterManager over the shared link and stores each reply back into that object.
 * The write button confirms, validates, then sends every write command the same way. Both paths
 * share the one _parameter instance that the grid shows.
 */
using System;
using System.Windows.Forms;
using Common;
using RalveTor.Communicator;
using CyvoNex.Properties;

namespace CyvoNex.Engineer
{
    /// <summary>
    /// Reads the device's communication settings over the engineering link, shows them in a
    /// property grid and writes them back.
    /// </summary>
    public partial class EngineerForm : Form, IEngineerForm
    {
        private readonly ICommunication _comm;

        /// <summary>
        /// The single object the grid edits: Read fills it, and the write button sends from it.
        /// </summary>
        private readonly EngineerParameter _parameter = new EngineerParameter();

        public EngineerForm(ICommunication comm, string productName)
        {
            this.InitializeComponent();

            this._comm = comm;
            this.Text = productName;
            // The grid is bound to _parameter, so grid edits change it directly and need no copy
            // step.
            this.propertyGrid.SelectedObject = this._parameter;
        }

        /// <summary>
        /// Asks before anything is sent to the device.
        /// </summary>
        public bool Confirm(IWin32Window owner)
        {
            return MessageBox.Show(owner, Resources.EngineerForm_ConnectConfirm, this.Text, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK;
        }

        /// <summary>
        /// Reads the communication settings from the device into the grid.
        /// </summary>
        public void Read()
        {
            try
            {
                var manager = new ParameterManager();
                foreach (var command in this._parameter.GetReadCommands())
                {
                    // Each reply is stored under the command's first item, and the command's
                    // second item is what gets sent.
                    this._parameter.SetReceiveCommand(command.Item1, manager.CommProc(this._comm, command.Item2));
                }
            }
            catch (Exception ex)
            {
                // Values stored before the failure stay in _parameter, and the grid refresh below
                // is skipped.
                throw new InvalidOperationException(Resources.CommunicationConfigForm_ReadError, ex);
            }

            this.propertyGrid.Refresh();
        }

        private void WriteButton_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(this, Resources.EngineerForm_WriteConfirm, this.Text, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
            {
                return;
            }

            try
            {
                // Validation runs before any command is sent, so an invalid setting throws here
                // and nothing is written.
                this._parameter.ValidateConfig();
                var manager = new ParameterManager();
                foreach (var command in this._parameter.GetWriteCommands())
                {
                    // Replies are ignored, and a failure partway leaves the earlier commands
                    // already sent.
                    manager.CommProc(this._comm, command.Item2);
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex);
                // Unlike Read, the error is shown here and not rethrown.
                MessageBox.Show(this, Resources.CommunicationConfigForm_WriteError + Environment.NewLine + ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            MessageBox.Show(this, Resources.EngineerForm_WriteFinished, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
