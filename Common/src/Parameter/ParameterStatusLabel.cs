/*
 * Label bound to the single parameter record at ReferenceCode. SetParameterRecord looks the record
 * up once, subscribes to its ValueChanged and copies its DigitValue into Value. A change is
 * marshalled to the label's thread, and if ParameterChanged has a subscriber it is raised instead
 * of the built-in update. Otherwise Value follows DigitValue, and Text follows the record's
 * formatted string when IsDrawValue is set. GetWriteCommand returns the record's entry whether or
 * not it was edited.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using RalveTor;

using Common.Device;

namespace Common.Parameter
{
    public partial class ParameterStatusLabel : Label, IParameterControl
    {
        /// <summary>
        /// アドレスを取得/設定する
        /// </summary>
        [Category("パラメータ")]
        [Description("開始アドレスを指定します。")]
        [Browsable(true)]
        public int ReferenceCode { get; set; }

        /// <summary>
        /// Set from the record's DigitValue when binding and on each change, so a value entered
        /// here is replaced once a record is bound.
        /// </summary>
        [Category("パラメータ")]
        [Description("送信値を指定します。")]
        [Browsable(true)]
        public short Value { get; set; }

        /// <summary>
        /// 記録を取得/設定する
        /// </summary>
        [Browsable(false)]
        public ParameterRecord Parameter { get; private set; }

        /// <summary>
        /// 記録を取得/設定する
        /// </summary>
        [Browsable(false)]
        public IEnumerable<ParameterRecord> Records { get { yield return Parameter; } }

        /// <summary>
        /// 数値の変更時に表示も更新するかを取得/設定する
        /// </summary>
        [Category("表示")]
        [Description("値に合わせて表示を更新有無を指定します。")]
        [Browsable(true)]
        public bool IsDrawValue { get; set; }

        //------------------------------------------------------

        /// <summary>
        /// 値が変更された時に発生するイベント
        /// </summary>
        public event EventHandler<EventArgs<ParameterRecord>> ParameterChanged;

        /// <summary>
        /// ParameterChangedイベントを発生させる
        /// </summary>
        public void OnParameterChanged(ParameterRecord record)
        {
            // A subscriber replaces the built-in update, so Value and Text are then left as they
            // are.
            if (ParameterChanged != null)
            {
                ParameterChanged(this, new EventArgs<ParameterRecord>(record));
                return;
            }

            if (record == null)
            {
                this.Value = Convert.ToInt16(record.GetValue());

                if (this.IsDrawValue)
                {
                    this.Text = record.ToString();
                }
            }
            else
            {
                // Value takes the record's DigitValue cast to short, and Text the record formatted
                // with Format.
                this.Value = (short)record.DigitValue;

                if (this.IsDrawValue)
                {
                    this.Text = record.ToString(Format);
                }
            }
        }

        /// <summary>
        /// Refreshes from the bound record without waiting for a change from it.
        /// </summary>
        public void OnParameterChanged()
        {
            OnParameterChanged(this.Parameter);
        }


        /// <summary>
        /// 表示フォーマットを取得/設定する
        /// </summary>
        [Category("表示")]
        [Description("表示フォーマットを指定します。")]
        [Browsable(true)]
        public string Format { get; set; } = string.Empty;
    }

    // for Implement IParameterControl
    partial class ParameterStatusLabel
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ParameterStatusLabel()
            : base()
        {

        }

        /// <summary>
        /// 値をリセットする
        /// </summary>
        public void Reset()
        {
            // Requires a bound record; the reset itself is handled by the record.
            this.Parameter.ResetValue();
        }

        /// <summary>
        /// 記録を設定する
        /// </summary>
        public void SetParameterRecord(ParameterCollection collection)
        {
            // Binding happens once; later calls are ignored while Parameter is set.
            if (this.Parameter != null)
            {
                return;
            }

            this.Parameter = collection[this.ReferenceCode];

            // The handler raises on the label's UI thread and always passes the bound record, not
            // the event's sender.
            this.Parameter.ValueChanged += delegate (object sender, EventArgs ev)
            {
                if (this.InvokeRequired)
                {
                    this.Invoke((MethodInvoker)(() =>
                    {
                        OnParameterChanged(this.Parameter);
                    }));
                    return;
                }

                OnParameterChanged(this.Parameter);
            };

            // Seeds Value when binding; Text is only set once a change arrives.
            this.Value = (short)this.Parameter.DigitValue;
        }

        /// <summary>
        /// 記録を反映する
        /// </summary>
        public void UpdateParameter()
        {
        }

        public IEnumerable<IParameter> GetWriteCommand()
        {
            // As an iterator, this runs only when enumerated and yields the one entry each time,
            // edited or not.
            yield return Parameter.CreateParameterEntry();
        }

        /// <summary>
        /// 文字列
        /// </summary>
        public void FromString(string text)
        {
        }
    }
}
