using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using C1.Win.C1FlexGrid;

using Common.Device;

namespace Common.Parameter
{
    /// <summary>
    /// A grid cell showing ASCII text spread over Count registers, two characters each.
    /// </summary>
    public class ParameterTextCell : AbsParameterCellStyles, IParameterControl
    {
        public C1FlexGrid Grid { get; private set; }

        public int Row { get; private set; }

        public int Column { get; private set; }

        [Category("パラメータ"), Description("開始アドレスを指定します。")]
        [Browsable(true)]
        public int ReferenceCode { get; set; }

        /// <summary>
        /// The number of registers; the text holds up to twice as many characters.
        /// </summary>
        public int Count { get; set; } = 1;

        [Browsable(false)]
        public List<ParameterRecord> Parameters { get; private set; } = new List<ParameterRecord>();

        [Browsable(false)]
        public IEnumerable<ParameterRecord> Records { get { return Parameters; } }

        public ParameterTextCell()
        {
        }

        public ParameterTextCell(C1FlexGrid grid, int row, int col)
        {
            this.Grid = grid;
            this.Row = row;
            this.Column = col;

            InitializeStyles(grid, row, col);
        }

        /// <summary>
        /// Decodes registers in ascending order, each holding its first character in the high
        /// byte, with the '\0' padding trimmed.
        /// </summary>
        internal static string ToText(IEnumerable<ParameterRecord> records)
        {
            var bytes = records.OrderBy(r => r.ReferenceCode).SelectMany(r => r.Data.Reverse()).ToArray();
            return Encoding.ASCII.GetString(bytes).Trim('\0');
        }

        /// <summary>
        /// Binds the Count records from ReferenceCode once; a missing code throws.
        /// </summary>
        public void SetParameterRecord(ParameterCollection collection)
        {
            if (this.Parameters.Any())
                return;

            for (int addr = this.ReferenceCode; addr < this.ReferenceCode + this.Count; addr++)
            {
                var param = collection[addr];
                this.Parameters.Add(param);
                param.ValueChanged += Parameter_ValueChanged;
            }
            UpdateStyle();
        }

        public void Reset()
        {
            this.Parameters.ForEach(r => { r.ResetValue(); });
        }

        public void UpdateParameter()
        {
        }

        public IEnumerable<IParameter> GetWriteCommand()
        {
            // The text goes out whole when any of its registers was edited.
            if (Parameters.Any(r => r.IsEdited))
                return Parameters.Select(r => r.CreateParameterEntry()).ToArray();

            return Enumerable.Empty<IParameter>();
        }

        /// <summary>
        /// Packs the text two characters per register, padded with '\0'; characters past
        /// Count * 2 are dropped.
        /// </summary>
        public void FromString(string text)
        {
            var bytes = Encoding.ASCII.GetBytes(text.PadRight(this.Count * 2, '\0'));
            int index = 0;
            foreach (var param in this.Parameters.OrderBy(r => r.ReferenceCode))
            {
                param.Data = new byte[] { bytes[index + 1], bytes[index] };
                param.OnValueChanged();
                index += 2;
            }
        }

        public override string ToString()
        {
            return ToText(this.Parameters);
        }

        private void UpdateStyle()
        {
            if (this.Grid == null || this.Grid.IsDisposed)
                return;

            this.Grid.SetCellStyle(this.Row, this.Column, Parameters.Any(r => r.IsEdited) ? this.Edited : this.Normal);
        }

        private void Parameter_ValueChanged(object sender, EventArgs ev)
        {
            if (this.Grid == null || this.Grid.IsDisposed)
                return;

            // Reads arrive on the communication thread; the style is set on the grid's thread.
            if (this.Grid.InvokeRequired)
            {
                this.Grid.Invoke(new MethodInvoker(UpdateStyle));
                return;
            }

            UpdateStyle();
        }
    }
}
