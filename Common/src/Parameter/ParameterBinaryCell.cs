/*
 * Binds one grid cell to a run of Count consecutive register records starting at ReferenceCode and
 * shows them as one multi-register hex value. A SetParameterRecord overload fills Parameters once
 * and subscribes to each record's ValueChanged. Those changes come back through
 * Parameter_ValueChanged, which moves to the grid's UI thread and then either raises
 * ParameterChanged or recolors the cell. Data, FromString and ToString convert between the
 * records' two-byte contents and a single value, in which the lowest address holds the most
 * significant word. GetWriteCommand turns every bound record into a write entry once any of them
 * is edited, and ClearParameterRecord unhooks the records and detaches the grid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

using RalveTor;

using C1.Win.C1FlexGrid;

using Common.Device;

namespace Common.Parameter
{
    /// <summary>
    /// パラメータ セル表示
    /// </summary>
    public class ParameterBinaryCell : AbsParameterCellStyles, IParameterControl , IParameterClearControl , IParameterCell
    {
        #region Property

        /// <summary>
        /// Grid, Row and Column are set only by SetCell and reset by ClearParameterRecord; while
        /// Grid is null or disposed, UpdateStyle and the change handler do nothing.
        /// </summary>
        public C1FlexGrid Grid { get; private set; }
        public int Row { get; private set; }

        public int Column { get; private set; }

        /// <summary>
        /// Set by UpdateStyle from its argument, so it reflects the last styling pass; it is not
        /// updated while the grid is missing or disposed.
        /// </summary>
        public bool HasEdited { get; private set; }

        /// <summary>
        /// Setting this does not restyle the cell by itself; the next UpdateStyle gives it priority
        /// over the edited state but not over Enable being false.
        /// </summary>
        public bool HasError { get; set; } = false;


        /// <summary>
        /// Lowest bound address; the collection overloads read it, so set it before binding, while
        /// SetParameterRecord(records) overwrites it with the smallest record address.
        /// </summary>
        [Category("パラメータ"), Description("開始アドレスを指定します。")]
        [Browsable(true)]
        public int ReferenceCode { get; set; } = 0;

        /// <summary>
        /// Number of two-byte registers bound from ReferenceCode on; it is not derived from the
        /// records given, so set it before binding, and the built-in FromString parsing handles
        /// only 1, 2 and 4.
        /// </summary>
        public int Count { get; set; } = 1;

        [Category("パラメータ"), Description("フォーマットを指定します。")]
        [Browsable(true)]
        public string Format { get; set; } = string.Empty;

        [Category("パラメータ"), Description("セルの内容を取得または設定します。")]
        [Browsable(true)]
        public byte[] Data
        {
            // Highest address comes first and each record's bytes keep their stored order; with
            // Count 2 at address 10, record 11 holding {78,56} and record 10 holding {34,12} give
            // {78,56,34,12}.
            get { return Parameters.OrderByDescending(r => r.ReferenceCode).SelectMany(r => r.Data).ToArray(); }
            set
            {
                // Incoming bytes are laid out as the getter builds them, so the last two go to
                // the lowest address. Fewer than two bytes per register makes ElementAt throw.
                var sources = value.Chunk(2).Reverse();
                int index = 0;
                // An address with no bound record is skipped without using up a chunk, and if
                // value holds more than Count chunks, its leading chunks are never reached.
                for ( int addr = ReferenceCode ; addr < ReferenceCode + Count ; addr++ )
                {
                    var param = Parameters.FirstOrDefault(r => r.ReferenceCode == addr);
                    if (param != null)
                    {
                        param.Data = sources.ElementAt(index).ToArray();
                        // Each record is notified right after its own bytes change, so a handler
                        // running then can still see the higher registers with their old bytes.
                        param.OnValueChanged();
                        index++;
                    }
                }
            }
        }

        /// <summary>
        /// The record at ReferenceCode; once it is non-null, every SetParameterRecord overload
        /// returns early, so a cell is bound only once.
        /// </summary>
        [Browsable(false)]
        public ParameterRecord Parameter { get; private set; }

        [Browsable(false)]
        public List<ParameterRecord> Parameters { get; private set; } = new List<ParameterRecord>();

        [Browsable(false)]
        public IEnumerable<ParameterRecord> Records { get { return Parameters; } }

        /// <summary>
        /// False selects the Disable style ahead of error and edit styles, but only at the next
        /// UpdateStyle.
        /// </summary>
        public bool Enable { get; set; } = true;

        /// <summary>
        /// 表示変換
        /// </summary>
        public Func<ParameterBinaryCell, byte[], string> ToStringConverter { get; set; } = null;

        /// <summary>
        /// 編集変換
        /// </summary>
        public Func<ParameterBinaryCell, string, byte[]> FromStringConverter { get; set; } = null;

        #endregion

        #region Event

        public event EventHandler<CancelEventArgs<ParameterRecord>> ParameterChanged = null;

        /// <summary>
        /// With a subscriber, the cell leaves restyling to the handler; only with no subscriber
        /// does it refresh its own style. A sender that is not a ParameterRecord arrives here as
        /// null and is dropped.
        /// </summary>
        public void OnParameterChanged(ParameterRecord record)
        {
            if (record == null)
                return;

            if (this.ParameterChanged != null)
                this.ParameterChanged(this, new CancelEventArgs<ParameterRecord>(record));
            else
                UpdateStyle();
        }

        #endregion

        #region Constructor / Destructor

        /// <summary>
        /// A cell built this way needs SetCell and a binding before it shows or tracks anything.
        /// </summary>
        public ParameterBinaryCell()
        {
        }
        public ParameterBinaryCell(C1FlexGrid grid, int row, int col)
        {
            SetCell(grid, row, col);
        }

        public ParameterBinaryCell(C1FlexGrid grid, int row, int col, ParameterRecord record)
            : this(grid, row, col)
        {
            SetParameterRecord(record);
        }

        public ParameterBinaryCell(C1FlexGrid grid, int row, int col, ParameterRecord[] records)
            : this(grid, row, col)
        {
            SetParameterRecord(records);
        }

        public ParameterBinaryCell(C1FlexGrid grid, int row, int col, int address, ParameterCollection collection)
            : this(grid, row, col)
        {
            // ReferenceCode is set before binding because the collection overload reads the
            // records from that address onward.
            this.ReferenceCode = address;
            SetParameterRecord(collection);
        }

        public void SetCell(C1FlexGrid grid, int row, int col)
        {
            this.Grid = grid;
            this.Row = row;
            this.Column = col;

            InitializeStyles(this.Grid, this.Row, this.Column);
        }

        public void UpdateStyle()
        {
            // The cell counts as edited if any one of its bound records is edited.
            UpdateStyle(Parameters.Any(r => r.IsEdited));
        }

        public void UpdateStyle(bool isEdited)
        {
            if (this.Grid == null || this.Grid.IsDisposed)
                return;

            // The check uses the grid's parent control, and the call repeats on that control's
            // thread with the same flag.
            if (this.Grid.Parent.InvokeRequired)
            {
                this.Grid.Parent.Invoke(new MethodInvoker(() => UpdateStyle(isEdited)));
                return;
            }

            this.HasEdited = isEdited;

            CellStyle style = null;
            // Disabled wins over error, error over edited, and edited over normal.
            if (!this.Enable) { style = this.Disable; }
            else if (this.HasError) { style = this.Error; }
            else { style = this.HasEdited ? this.Edited : this.Normal; }

            this.Grid?.SetCellStyle(this.Row, this.Column, style);
        }

        public void ClearParameterRecord()
        {
            // Parameters and Parameter are kept, so a later SetParameterRecord still returns early
            // on this cell.
            foreach (var param in this.Parameters)
                param.ValueChanged -= Parameter_ValueChanged;

            this.Grid = null;
            this.Row = 0;
            this.Column = 0;
        }

        public void Reset()
        {
            this.Parameters.ForEach(r => { r.ResetValue(); });
        }

        public void SetParameterRecord(ParameterRecord record)
        {
            SetParameterRecord(new ParameterRecord[] { record });
        }

        public void SetParameterRecord(ParameterRecord[] records)
        {
            if (records != null)
            {
                // Min throws on an empty array and ToDictionary throws on duplicate addresses.
                // Only Count records from the lowest address are bound: with Count 1, records 10,
                // 11 and 12 bind only record 10.
                ReferenceCode = records.Min(r => r.ReferenceCode);
                SetParameterRecord(records.ToDictionary(key => key.ReferenceCode, value => value));
            }
        }

        public void SetParameterRecord(IDictionary<int, ParameterRecord> collection)
        {
            if (this.Parameter != null)
                return;

            try
            {
                this.Parameter = collection[this.ReferenceCode];
                // Every address in the range must be present; a missing one makes the dictionary
                // indexer throw after the earlier records have already been added and hooked.
                for (int addr = this.ReferenceCode; addr < this.ReferenceCode + this.Count; addr++)
                {
                    var param = collection[addr];
                    this.Parameters.Add(param);
                    param.ValueChanged += Parameter_ValueChanged;
                }
                // The cell's first style comes from the edit flags of the records just bound.
                UpdateStyle();
            }
            catch (Exception)
            {
                throw;
            }
        }

        public void SetParameterRecord(ParameterCollection collection)
        {
            if (this.Parameter != null)
                return;

            try
            {
                this.Parameter = collection[this.ReferenceCode];
                for (int addr = this.ReferenceCode; addr < this.ReferenceCode + this.Count; addr++)
                {
                    var param = collection[addr];
                    this.Parameters.Add(param);
                    param.ValueChanged += Parameter_ValueChanged;
                }
                UpdateStyle();
            }
            catch (Exception)
            {
                throw;
            }
        }

        public void UpdateParameter()
        {
        }

        public IEnumerable<IParameter> GetWriteCommand()
        {
            // When any register is edited, all of them are written, so a multi-register value is
            // sent whole rather than split.
            if (Parameters.Any(r => r.IsEdited))
                return Parameters.Select(r2 => r2.CreateParameterEntry()).ToArray();

            return Enumerable.Empty<IParameter>();
        }
        #endregion

        /// <summary>
        /// 見た目の値を設定
        /// </summary>
        /// <param name="text"></param>
        public void FromString(string text)
        {
            // A custom converter bypasses hex parsing and Validate entirely.
            if (this.FromStringConverter != null)
            {
                this.Data = this.FromStringConverter(this, text);
                return;
            }

            try
            {
                // Prefixes are removed and the text is padded on the left to four hex digits per
                // register. For Count 2, "12" becomes "00000012".
                string data = text.Replace("0x", string.Empty).Replace("&h", string.Empty).PadLeft(Count * 4, '0');
                var buffer = new byte[0];
                // The width of the parsed type matches Count registers, so text with more than
                // Count * 4 digits overflows the parse and ends in the FormatException below.
                if (Count == 1)
                {
                    var source = UInt16.Parse(data, System.Globalization.NumberStyles.AllowHexSpecifier);
                    this.Parameter.Validate((double)source);
                    buffer = BitConverter.GetBytes(source);
                    // Parameter is also the first element of Parameters, so the loop below
                    // replaces this buffer with that record's own two bytes.
                    this.Parameter.Data = buffer;
                }
                else if (Count == 2)
                {
                    var source = UInt32.Parse(data, System.Globalization.NumberStyles.AllowHexSpecifier);
                    this.Parameter.Validate((double)source);
                    buffer = BitConverter.GetBytes(source);
                    this.Parameter.Data = buffer;
                }
                else if (Count == 4)
                {
                    var source = UInt64.Parse(data, System.Globalization.NumberStyles.AllowHexSpecifier);
                    this.Parameter.Validate((double)source);
                    // BitConverter uses machine byte order, the layout Data has, so the high word
                    // of the value goes to the lowest address, as ToString shows it.
                    buffer = BitConverter.GetBytes(source);
                    this.Parameter.Data = buffer;
                }

                // For Count 2 and "12345678", buffer is {78,56,34,12}, and the reversed chunks
                // give address 10 {34,12} and address 11 {78,56}. For any other Count, buffer
                // stays empty, so the first ElementAt throws.
                var sources = buffer.Chunk(2).Reverse();
                int index = 0;
                for (int addr = ReferenceCode; addr < ReferenceCode + Count; addr++)
                {
                    var param = Parameters.FirstOrDefault(r => r.ReferenceCode == addr);
                    if (param != null)
                    {
                        param.Data = sources.ElementAt(index).ToArray();
                        param.OnValueChanged();
                        index++;
                    }
                }
            }
            catch (Exception ex)
            {
                // Parse, validation and distribution failures all surface as this one exception
                // type, with the cause as its inner exception.
                throw new FormatException("変換出来ませんでした。", ex);
            }
        }

        /// <summary>
        /// 見た目の値を取得
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            if (this.ToStringConverter != null)
                return this.ToStringConverter(this, Data);

            // Records are read in ascending address order, each with its bytes reversed to read
            // high byte first, so the example data above shows as "0x12345678" with leading zeros
            // kept.
            var hex = Parameters.SelectMany(r1 => r1.Data.Reverse().Select(r2 => r2.ToString("X2")));
            return "0x" + string.Concat(hex);
        }

        #region Event Handler

        private void Parameter_ValueChanged(object sender, EventArgs ev)
        {
            if (this.Grid == null || this.Grid.IsDisposed)
                return;

            // Unlike UpdateStyle, this checks the grid itself rather than its parent.
            if (this.Grid.InvokeRequired)
            {
                this.Grid.Invoke(new MethodInvoker(() => Parameter_ValueChanged(sender, ev)));
                return;
            }

            this.OnParameterChanged(sender as ParameterRecord);
        }
        #endregion
    }
}
