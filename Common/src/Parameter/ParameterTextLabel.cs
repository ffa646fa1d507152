using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

using Common.Device;

namespace Common.Parameter
{
    /// <summary>
    /// A label showing the ASCII text of Count registers, as ParameterTextCell decodes it.
    /// </summary>
    public class ParameterTextLabel : Label
    {
        private readonly List<ParameterRecord> _records = new List<ParameterRecord>();

        [Category("パラメータ")]
        [Description("開始アドレスを指定します。")]
        [Browsable(true)]
        public int ReferenceCode { get; set; }

        [Category("パラメータ")]
        [Description("アドレス数を指定します。")]
        [Browsable(true)]
        public int Count { get; set; } = 1;

        /// <summary>
        /// Binds the Count records from ReferenceCode once and shows their text.
        /// </summary>
        public void SetParameterRecord(ParameterCollection collection)
        {
            if (_records.Any())
                return;

            for (int addr = this.ReferenceCode; addr < this.ReferenceCode + this.Count; addr++)
            {
                var record = collection[addr];
                _records.Add(record);
                record.ValueChanged += Parameter_ValueChanged;
            }
            this.Text = ParameterTextCell.ToText(_records);
        }

        private void Parameter_ValueChanged(object sender, EventArgs ev)
        {
            // Reads arrive on the communication thread; the text is set on the label's thread.
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() => Parameter_ValueChanged(sender, ev)));
                return;
            }

            this.Text = ParameterTextCell.ToText(_records);
        }
    }
}
