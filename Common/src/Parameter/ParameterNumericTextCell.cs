/*
 * Binds one grid cell to one or more consecutive parameter records (words) starting at
 * ReferenceCode, converts between those records and a single double, and shows the state through
 * the cell's style. SetCell attaches the grid position, and a SetParameterRecord overload then
 * registers Count records from ReferenceCode upward and subscribes to their ValueChanged. A record
 * change is marshalled to the grid's thread and either raises ParameterChanged or restyles the
 * cell. FromString and Value write text or numbers back into the records, ToString and Value read
 * them, and GetWriteCommand collects entries once any record is edited.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;

using C1.Win.C1FlexGrid;

using RalveTor;
using RalveTor.Windows.Forms;

using Common.Device;

namespace Common.Parameter
{
    /// <summary>
    /// パラメータ制御を管理する
    /// </summary>
    public partial class ParameterNumericTextCell : AbsParameterCellStyles, IParameterControl, IParameterClearControl, IParameterCell
    {
        /// <summary>
        /// アサインしているグリッドを取得
        /// </summary>
        public C1FlexGrid Grid { get; private set; } = null;

        /// <summary>
        /// アサインしているセル位置の行を取得
        /// </summary>
        public int Row { get; private set; } = 0;

        /// <summary>
        /// アサインしているセル位置の列を取得
        /// </summary>
        public int Column { get; private set; } = 0;

        /// <summary>
        /// モジュール番号を取得/設定する
        /// </summary>
        public int ModuleNo { get; set; }

        /// <summary>
        /// チャネル番号を取得/設定する
        /// </summary>
        public int Channel { get; set; }

        /// <summary>
        /// 編集されているかを取得
        /// </summary>
        public bool HasEdited { get; private set; } = false;

        /// <summary>
        /// エラーがあるかを取得/設定する
        /// </summary>
        public bool HasError { get; set; } = false;

        /// <summary>
        /// データ型をシングルで取り扱うか？
        /// </summary>
        public bool IsSingle { get; set; } = false;

        //--------------------------------------------------

        /// <summary>
        /// アドレスを取得/設定する
        /// </summary>
        [Category("パラメータ")]
        [Description("アドレスを指定します。")]
        [Browsable(true)]
        public int ReferenceCode { get; set; }

        /// <summary>
        /// 値を取得/設定する
        /// </summary>
        public double Value
        {
            // With one word the record converts its own value; with more, the words are joined
            // highest address first, so the word at ReferenceCode ends up in the high-order bytes.
            get
            {
                // A single word is left to the record's own conversion, so IsSingle and the byte
                // joining only apply from two words up.
                if (Count == 1)
                {
                    return Parameter.Value;
                }

                // Example: two words, ReferenceCode 100 holds 0x0001 and 101 holds 0x0002, giving
                // 0x00010002 before scaling by DecimalPlace.
                var source = Parameters
                    .OrderByDescending(r => r.ReferenceCode)
                    .SelectMany(r => r.Data);

                // IsSingle selects between a scaled 32-bit integer and an IEEE single read from
                // the same joined bytes.
                if (IsSingle == false)
                {
                    return source.ToInt32() / Math.Pow(10, Parameter.DecimalPlace);
                }
                else
                {
                    return source.ToSingle();
                }
            }
            set
            {
                if (Count == 1)
                {
                    Parameter.Value = value;
                    return;
                }

                // data is built most significant byte first, the reverse of BitConverter's output
                // on a little-endian machine, to match the word order of the records.
                byte[] data;

                if (IsSingle == false)
                {
                    // Rounded to the nearest step as the record does, so 1.239 with DecimalPlace 2
                    // is stored as 124; values beyond the int range do not fit the two words.
                    data = BitConverter.GetBytes((int)Math.Round(value * Math.Pow(10, Parameter.DecimalPlace), MidpointRounding.AwayFromZero)).Reverse().ToArray();
                }
                else
                {
                    // Example: 1.5f gives the bytes 3F C0 00 00 after reversal, so the record at
                    // ReferenceCode receives the word 3F C0.
                    data = BitConverter.GetBytes(Convert.ToSingle(value)).Reverse().ToArray();
                }

                // Rebuilds the stored bytes in the same high-word-first order as data, so the
                // comparison below is byte for byte.
                var current = Parameters
                    .OrderBy(r => r.ReferenceCode)
                    .SelectMany(r => r.Data.Reverse());

                // An unchanged value returns here, so the records are not rewritten and no
                // ValueChanged is raised.
                if (data.SequenceEqual(current))
                {
                    return;
                }

                var entries = Parameters.OrderBy(r => r.ReferenceCode);

                // data holds four bytes, enough for two records; each pass copies the next two
                // into this buffer.
                var bytes = new byte[2];

                int index = 0;

                foreach (var record in entries)
                {
                    Array.ConstrainedCopy(data, index, bytes, 0, 2);
                    // Each word is stored low byte first, so 0x00010002 gives the record at
                    // ReferenceCode the bytes 01 00 and the next one 02 00.
                    record.Data = bytes.Reverse().ToArray();
                    // Raised per record after its data is set, so listeners such as
                    // Parameter_ValueChanged see each word as soon as it changes.
                    record.OnValueChanged();
                    index += 2;
                }
            }
        }

        /// <summary>
        /// 小数書きの仕様を取得/設定する
        /// </summary>
        public int DecimalPlace
        {
            // Read from the first record only; the setter keeps every record at the same
            // DecimalPlace so they stay consistent.
            get { return Parameter.DecimalPlace; }
            set
            {
                foreach (var record in Parameters)
                {
                    record.DecimalPlace = value;
                }
            }
        }

        /// <summary>
        /// 記録を取得/設定する
        /// </summary>
        [Browsable(false)]
        public ParameterRecord Parameter { get; private set; }

        /// <summary>
        /// 記録を取得/設定する
        /// </summary>
        [Browsable(false)]
        public IEnumerable<ParameterRecord> Records { get { return Parameters; } }

        /// <summary>
        /// Cell-level text for specific values: ToString shows the text when Value is a key, and
        /// FromString turns that text back into the key.
        /// </summary>
        public Dictionary<double, string> DataMap { get; set; }

        /// <summary>
        /// Applied by GetValue to the decoded value before returning it.
        /// </summary>
        public Func<ParameterNumericTextCell, double, double> ToConverter { get; set; }

        /// <summary>
        /// Applied by SetValue to the incoming value before it is encoded.
        /// </summary>
        public Func<ParameterNumericTextCell, double, double> FromConverter { get; set; }

        /// <summary>
        /// When set, ToString returns its result and skips all other formatting.
        /// </summary>
        public Func<ParameterNumericTextCell, double, string> ToStringConverter { get; set; }

        /// <summary>
        /// When set, FromString assigns its result to Value and skips the DataMap and parsing
        /// steps.
        /// </summary>
        public Func<ParameterNumericTextCell, string, double> FromStringConverter { get; set; }

        /// <summary>
        /// 値が変更された時に発生するイベント
        /// </summary>
        public event EventHandler<CancelEventArgs<ParameterRecord>> ParameterChanged;

        /// <summary>
        /// ParameterChangedイベントを発生させる
        /// </summary>
        public void OnParameterChanged(ParameterRecord record)
        {
            // A null record, for example a sender that is not a ParameterRecord, raises nothing
            // and leaves the style as it is.
            if (record == null)
            {
                return;
            }

            // A subscribed handler takes over; UpdateStyle is then not called here.
            if (ParameterChanged != null)
            {
                ParameterChanged(this, new CancelEventArgs<ParameterRecord>(record));
                return;
            }

            // With no handler, the cell restyles itself from the edited flags of all its records.
            UpdateStyle();
        }

        //--------------------------------------------------

        /// <summary>
        /// アドレス（ワード）単位の数値
        /// </summary>
        public int Count { get; set; } = 1;

        /// <summary>
        /// フォーマットを取得/設定する
        /// </summary>
        public string Format { get; set; } = string.Empty;

        /// <summary>
        /// 有効か?
        /// </summary>
        public bool Enable { get; set; } = true;

        /// <summary>
        /// Filled in ascending address order from ReferenceCode by SetParameterRecord; Value,
        /// GetWriteCommand and Reset work over this list.
        /// </summary>
        [Browsable(false)]
        public List<ParameterRecord> Parameters { get; private set; } = new List<ParameterRecord>();
    }

    // for Implement IParameterControl
    partial class ParameterNumericTextCell
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ParameterNumericTextCell()
            : base()
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ParameterNumericTextCell(C1FlexGrid grid, int row, int col)
            : this()
        {
            // The grid and position are set before any record is bound, because SetParameterRecord
            // ends by calling UpdateStyle, which needs the grid.
            SetCell(grid, row, col);
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ParameterNumericTextCell(C1FlexGrid grid, int row, int col, ParameterRecord record)
            : this(grid, row, col)
        {
            // ReferenceCode is taken from the record, and Count must already cover every word
            // wanted; with the default of 1, only this record is bound.
            SetParameterRecord(record);
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ParameterNumericTextCell(C1FlexGrid grid, int row, int col, ParameterRecord[] records)
            : this(grid, row, col)
        {
            // The lowest ReferenceCode in the array becomes the start; with codes 10 and 11 and
            // Count 2, Parameter is record 10 and Parameters holds 10 and 11.
            SetParameterRecord(records);
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ParameterNumericTextCell(C1FlexGrid grid, int row, int col, int address, ParameterCollection collection)
            : this(grid, row, col)
        {
            // ReferenceCode must be set before binding, since the collection lookup starts at this
            // address.
            ReferenceCode = address;
            SetParameterRecord(collection);
        }

        /// <summary>
        /// セル情報を設定する
        /// </summary>
        public void SetCell(C1FlexGrid grid, int row, int col)
        {
            // InitializeStyles needs this position, so it is set first.
            Grid = grid;
            Row = row;
            Column = col;

            // スタイルを生成
            InitializeStyles(Grid, Row, Column);
        }

        /// <summary>
        /// スタイルを更新
        /// </summary>
        public void UpdateStyle()
        {
            // The cell counts as edited when any one of its words is edited.
            UpdateStyle(Parameters.Any(r => r.IsEdited));
        }

        public void UpdateStyle(bool isEdited)
        {
            // After ClearParameterRecord or disposal of the grid there is no cell to style, so the
            // call does nothing.
            if ((Grid == null) || Grid.IsDisposed)
            {
                return;
            }

            // Styles are applied on the thread that owns the grid's parent; Invoke blocks until
            // the UI thread has run it.
            if (Grid.Parent.InvokeRequired)
            {
                Grid.Parent.Invoke((MethodInvoker)(() => { UpdateStyle(isEdited); }));
                return;
            }

            HasEdited = isEdited;

            CellStyle style = null;

            // Disabled wins over everything, then an error, then the edited state; Normal is used
            // only when none applies.
            if (this.Enable == false)
            {
                style = Disable;
            }
            else
            {
                style = HasError ? Error : (HasEdited ? Edited : Normal);
            }

            Grid.SetCellStyle(Row, Column, style);
        }

        /// <summary>
        /// Unhooks from the records and detaches the grid; Parameter and Parameters are kept, so a
        /// later SetParameterRecord call still returns at its first check.
        /// </summary>
        public void ClearParameterRecord()
        {
            foreach (var record in Parameters)
            {
                record.ValueChanged -= Parameter_ValueChanged;
            }
            Grid = null;
            Row = 0;
            Column = 0;
        }

        /// <summary>
        /// 値をリセットする
        /// </summary>
        public void Reset()
        {
            // Each record resets itself and raises its own change notifications as the record
            // defines.
            Parameters.ForEach(r => { r.ResetValue(); });
        }

        #region 

        /// <summary>
        /// 記録を設定する
        /// </summary>
        public void SetParameterRecord(ParameterRecord record)
        {
            if (record != null)
            {
                this.ReferenceCode = record.ReferenceCode;
                SetParameterRecord(new ParameterRecord[] { record });
            }
        }

        /// <summary>
        /// 記録を設定する
        /// </summary>
        public void SetParameterRecord(ParameterRecord[] records)
        {
            if (records != null)
            {
                // ToDictionary below throws ArgumentException when two records share a
                // ReferenceCode.
                this.ReferenceCode = records.Min(r => r.ReferenceCode);

                SetParameterRecord(records.ToDictionary(key => key.ReferenceCode, value => value));
            }
        }

        /// <summary>
        /// 記録を設定する
        /// </summary>
        public void SetParameterRecord(IDictionary<int, ParameterRecord> collection)
        {
            // Binding happens once; later calls are ignored while Parameter is set.
            if (this.Parameter != null)
            {
                return;
            }

            try
            {
                // A missing address throws from the dictionary indexer (KeyNotFoundException), and
                // the catch below rethrows it unchanged.
                this.Parameter = collection[ReferenceCode];

                // アドレス数分の記録を登録
                for (int address = ReferenceCode; address < ReferenceCode + this.Count; address++)
                {
                    ParameterRecord record = collection[address];

                    Parameters.Add(record);

                    record.ValueChanged += Parameter_ValueChanged;
                }

                UpdateStyle();
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Same binding as the dictionary overload, but looked up through the ParameterCollection
        /// indexer.
        /// </summary>
        public void SetParameterRecord(ParameterCollection collection)
        {
            if (this.Parameter != null)
            {
                return;
            }

            try
            {
                this.Parameter = collection[ReferenceCode];

                // アドレス数分の記録を登録
                for (int address = ReferenceCode; address < ReferenceCode + this.Count; address++)
                {
                    ParameterRecord record = collection[address];

                    Parameters.Add(record);

                    record.ValueChanged += Parameter_ValueChanged;
                }

                UpdateStyle();
            }
            catch (Exception)
            {
                throw;
            }
        }

        #endregion

        /// <summary>
        /// テキストを記録に反映する
        /// </summary>
        public void UpdateParameter()
        {

        }

        /// <summary>
        /// Once any word is edited, entries for every word are returned, so a multi-word value is
        /// written as a whole; otherwise nothing is written.
        /// </summary>
        public IEnumerable<IParameter> GetWriteCommand()
        {
            // 変更されている
            if (Parameters.Any(r => r.IsEdited))
            {
                return Parameters.Select(r => r.CreateParameterEntry()).ToArray();
            }

            return Enumerable.Empty<IParameter>();
        }

        private double GetValue()
        {
            // The records' bytes are joined and the whole array is reversed, giving the
            // little-endian layout BitConverter reads.
            var data = Parameters.SelectMany(r => r.Data.Reverse()).Reverse().ToArray();

            double value = 0;

            // Count picks the width: with IsSingle, 2 words are a float, 4 words a double,
            // anything else a scaled Int16; without it, 2 words are a scaled Int32, anything else
            // a scaled Int16.
            if (IsSingle)
            {
                if (this.Count == 2)
                {
                    value = BitConverter.ToSingle(data, 0);
                }
                else if (this.Count == 4)
                {
                    value = BitConverter.ToDouble(data, 0);
                }
                else
                {
                    value = BitConverter.ToInt16(data, 0) / Math.Pow(10, this.DecimalPlace);
                }
            }
            else
            {
                int buffer = 0;

                if (this.Count == 2)
                {
                    buffer = BitConverter.ToInt32(data, 0);
                }
                else
                {
                    buffer = BitConverter.ToInt16(data, 0);
                }

                value = buffer / Math.Pow(10, this.DecimalPlace);
            }
            if (ToConverter != null)
            {
                return ToConverter(this, value);
            }
            return value;
        }

        /// <summary>
        /// Reverse of GetValue: FromConverter runs first, then the value is encoded by the same
        /// Count and IsSingle rules and spread over the records.
        /// </summary>
        private void SetValue(double value)
        {
            var source = value;

            if (FromConverter != null)
            {
                source = FromConverter(this, source);
            }

            byte[] buffer = null;

            if (IsSingle)
            {
                if (this.Count == 2)
                {
                    buffer = BitConverter.GetBytes(Convert.ToSingle(source)).Reverse().ToArray();
                }
                else if (this.Count == 4)
                {
                    buffer = BitConverter.GetBytes(source).Reverse().ToArray();
                }
                else
                {
                    buffer = BitConverter.GetBytes((short)(source * Math.Pow(10, this.DecimalPlace))).Reverse().ToArray();
                }
            }
            else
            {
                if (this.Count == 2)
                {
                    // The cast truncates toward zero, so 1.239 with DecimalPlace 2 becomes 123.
                    buffer = BitConverter.GetBytes((int)(source * Math.Pow(10, this.DecimalPlace))).Reverse().ToArray();
                }
                else
                {
                    buffer = BitConverter.GetBytes((short)(source * Math.Pow(10, this.DecimalPlace))).Reverse().ToArray();
                }
            }

            // Splits the high-byte-first buffer into one two-byte word per address, in address
            // order.
            var split = buffer.Chunk(2);

            var index = 0;

            for (int addr = this.ReferenceCode; addr < this.ReferenceCode + this.Count; addr++)
            {
                var record = Parameters.FirstOrDefault(r => r.ReferenceCode == addr);

                if (record != null)
                {
                    // Each word goes back through the record's SetValue as a scaled number; the
                    // word 0x007B with DecimalPlace 2 is passed as 1.23.
                    record.SetValue((double)BitConverter.ToInt16(split.ElementAt(index).Reverse().ToArray(), 0) / Math.Pow(10, this.DecimalPlace));
                }

                index++;
            }
        }
    }

    // テキスト
    partial class ParameterNumericTextCell
    {
        /// <summary>
        /// 文字列から値を設定する
        /// </summary>
        public void FromString(string text)
        {
            // Order of precedence: the string converter, then for one word the record's DataMap,
            // the cell's DataMap, and finally numeric parsing.
            if (FromStringConverter != null)
            {
                this.Value = FromStringConverter(this, text);
            }
            else if (this.Count == 1)
            {
                var record = this.Parameter;

                if (record.DataMap != null
                    && record.DataMap.Any(r => r.Value == text))
                {
                    var entry = record.DataMap.FirstOrDefault(r => r.Value == text);

                    // The record's DataMap is keyed by raw data, so the matching key's bytes are
                    // stored directly, bypassing Value.
                    record.Data = entry.Key;

                    record.OnValueChanged();
                }
                else if (this.DataMap != null
                    && this.DataMap.Any(r => r.Value == text))
                {
                    var entry = this.DataMap.FirstOrDefault(r => r.Value == text);
                    this.Value = entry.Key;
                }
                else
                {
                    // Parsed with the current culture; text that is not a number throws
                    // FormatException before any record is changed.
                    var value = Convert.ToDouble(text);

                    // Only the one-word path validates against the record before writing.
                    record.Validate(value);

                    this.Value = value;
                }
            }
            else
            {
                // Multi-word text is parsed and written without DataMap lookups or record
                // validation.
                this.Value = Convert.ToDouble(text);
            }
        }

        /// <summary>
        /// 現在の値から文字列出力
        /// </summary>
        public override string ToString()
        {
            if (ToStringConverter != null)
            {
                return ToStringConverter(this, Value);
            }

            //Wordの時、アドレスが1のときはrecordの値でしか出力できない
            var format = this.Format;

            // The DataMap lookups and the default format only apply to integer data with a bound
            // record; otherwise Value is formatted directly.
            if (IsSingle == false)
            {
                var param = Parameter;

                if (param != null)
                {
                    // The record's own map is matched on the raw bytes, so it is checked before
                    // any scaling.
                    if (param.DataMap != null && param.DataMap.Any(r => r.Key.SequenceEqual(param.Data)))
                    {
                        return param.DataMap.FirstOrDefault(r => r.Key.SequenceEqual(param.Data)).Value;
                    }
                    else if (this.DataMap != null && this.DataMap.ContainsKey(this.Value))
                    {
                        // The cell's map is matched on the exact double produced by Value.
                        return this.DataMap[this.Value];
                    }
                    else
                    {
                        if (format.IsNullOrEmpty())
                        {
                            // With DecimalPlace 2 this gives "F2", so 12.5 is shown as 12.50.
                            format = string.Format("F{0}", this.Parameter.DecimalPlace);
                        }

                        // A record holds one word; more words are shown as their joined value.
                        return this.Count == 1 ? param.ToString(format) : this.Value.ToString(format);
                    }
                }
            }

            return Value.ToString(format);
        }

        /// <summary>
        /// Reached on whichever thread changed the record.
        /// </summary>
        private void Parameter_ValueChanged(object sender, EventArgs ev)
        {
            if ((Grid == null) || Grid.IsDisposed)
            {
                return;
            }

            // Invoke blocks the caller until the UI thread has handled the change.
            if (Grid.InvokeRequired)
            {
                Grid.Invoke((MethodInvoker)(() => { Parameter_ValueChanged(sender, ev); }));
                return;
            }

            // A sender that is not a ParameterRecord becomes null, and OnParameterChanged then
            // does nothing.
            this.OnParameterChanged(sender as ParameterRecord);
        }
    }
}
