/*
 * Hosts the numeric text box that C1FlexGrid uses as the in-place editor for cells holding a
 * ParameterNumericTextCell. C1EditorInitialize binds the cell and loads its limits, decimal places
 * and current value, passing values through ToConverter into display units. Key handling records
 * in _mode whether the edit ended with Enter or Tab, with Escape, or otherwise.
 * C1EditorValueIsValid and C1EditorGetValue both read that mode: the first checks the typed value
 * against the first record, and the second writes it back through FromConverter into the cell's
 * Value.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;

using C1.Win.C1FlexGrid;

using RalveTor.Windows.Forms;

namespace Common.Parameter
{
    /// <summary>
    /// In-place FlexGrid editor for ParameterNumericTextCell values.
    /// </summary>
    [DesignTimeVisible(false)]
    public class ParameterNumericTextCellEditor : NumericTextBox, IC1EmbeddedEditor
    {
        /// <summary>
        /// Set by C1EditorInitialize; null when the grid value is not a ParameterNumericTextCell,
        /// which makes the other editor calls do nothing.
        /// </summary>
        private ParameterNumericTextCell _cell;

        /// <summary>
        /// Round covers an edit that ends without Enter, Tab or Escape, such as the editor losing
        /// focus.
        /// </summary>
        private ConfirmMode _mode = ConfirmMode.Round;

        /// <summary>
        /// データ型が０と1を変更可能とする
        /// </summary>
        public bool UseParameterProperty { get; set; } = true;

        //------------------------------------------------------

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ParameterNumericTextCellEditor()
        {
            // These settings are made once here; C1EditorInitialize changes DecimalPlace only when
            // UseParameterProperty is true.
            this.DecimalPlaceFormat = DecimalPlaceFormat.Round;
            this.DecimalDigits = 5;
        }

        public string C1EditorFormat(object value, string mask)
        {
            // The value and mask are ignored, so the grid gets whatever text is typed.
            return this.Text;
        }

        public UITypeEditorEditStyle C1EditorGetStyle()
        {
            // None means the grid shows no drop-down or dialog button for this editor.
            return UITypeEditorEditStyle.None;
        }

        /// <summary>
        /// Commits only for Round or Enter; Enter skips the range check because
        /// C1EditorValueIsValid has already run it.
        /// </summary>
        public object C1EditorGetValue()
        {
            if (_cell == null)
            {
                return null;
            }

            if (_mode != ConfirmMode.Escape)
            {
                // BeginUpdate is paired with EndUpdate in finally, so painting resumes even when
                // Validate throws.
                _cell.Grid?.BeginUpdate();
                try
                {
                    double value = GetDoubleValue();

                    if (_cell.FromConverter != null)
                    {
                        // The converter is applied to the raw text value, mapping display units
                        // back to stored units.
                        value = _cell.FromConverter(_cell, GetDoubleValue());
                    }

                    // エンターの場合はチェック有
                    if (_mode == ConfirmMode.Round)
                    {
                        // A value that fails Validate throws before the assignment below, so the
                        // cell keeps its old value.
                        _cell.Parameter.Validate(value);
                    }

                    // 値を設定
                    _cell.Value = value;
                }
                catch (Exception) { }
                finally
                {
                    _cell.Grid?.EndUpdate();
                }
            }

            // Resets to Escape so a repeated call does not commit the value twice.
            _mode = ConfirmMode.Escape;

            // The cell object goes back to the grid instead of a number, so the grid cell keeps
            // holding the cell; the new value already sits in its records.
            return _cell;
        }

        public void C1EditorInitialize(object value, IDictionary editorAttributes)
        {
            ParameterNumericTextCell cell = value as ParameterNumericTextCell;

            if (cell == null)
            {
                _cell = null;
                return;
            }

            // Each edit starts in Round, so an Escape from the previous edit does not carry over.
            this._mode = ConfirmMode.Round;
            this._cell = cell;

            this.Font = (Font)editorAttributes["Font"];

            /*---------------------------------------------------------------*/
            // 数値入力
            /*---------------------------------------------------------------*/

            this.AllowMinus = true;

            if (this.UseParameterProperty)
            {
                // 入力エラーのときは、更新しない
                this.ValidateAction = ValidateRangeAction.None;

                // 最大値と最小値の判定
                decimal max, min;

                if (_cell.ToConverter != null)
                {
                    // The limits come from the first record only, converted to display units like
                    // the shown value.
                    max = (decimal)_cell.ToConverter(_cell, _cell.Parameter.Maximum);
                    min = (decimal)_cell.ToConverter(_cell, _cell.Parameter.Minimum);
                }
                else
                {
                    max = (decimal)_cell.Parameter.Maximum;
                    min = (decimal)_cell.Parameter.Minimum;
                }

                // The converter may reverse the order, for example a negative scale, so the limits
                // are reordered.
                this.Maximum = Math.Max(min, max);
                // Example: with a converter that negates, Maximum 100 and Minimum 0 become -100
                // and 0, so the editor gets Maximum 0 and Minimum -100.
                this.Minimum = Math.Min(min, max);

                // 小数点以下桁数
                this.DecimalPlace = _cell.Parameter.DecimalPlace;

                if (_cell.ToConverter != null)
                {
                    this.SetValue(_cell.ToConverter(_cell, _cell.Value));
                }
                else
                {
                    this.SetValue(_cell.Value);
                }

                // Range handling is switched back on only after the limits, decimal places and
                // starting value are all loaded.
                this.ValidateAction = ValidateRangeAction.DoFinish;
            }
            else
            {
                if (_cell.ToConverter != null)
                {
                    this.SetValue(_cell.ToConverter(_cell, _cell.Value));
                }
                else
                {
                    this.SetValue(_cell.Value);
                }
            }

            // The whole text is selected, so typing replaces the current value.
            this.SelectAll();
        }

        public bool C1EditorKeyDownFinishEdit(KeyEventArgs e)
        {
            // Enter and Tab confirm; Escape cancels.
            if (new[] { Keys.Enter, Keys.Return, Keys.Tab }.Contains(e.KeyData))
            {
                this._mode = ConfirmMode.Enter;

                return true;
            }

            if (new[] { Keys.Escape }.Contains(e.KeyData))
            {
                this._mode = ConfirmMode.Escape;

                return true;
            }

            return false;
        }

        public void C1EditorUpdateBounds(Rectangle rc)
        {
            // Example: a cell rectangle of (10, 20, 80, 18) gives editor bounds of (10, 19, 80,
            // 17).
            this.Bounds = new Rectangle(rc.Left, rc.Top - 1, rc.Width, rc.Height - 1);
        }

        public bool C1EditorValueIsValid()
        {
            if (_cell == null)
            {
                return true;
            }

            // Enter and Round (the editor losing focus) are range-checked here; Escape cancels
            // the edit unchecked.
            if (_mode == ConfirmMode.Escape)
            {
                return true;
            }

            try
            {
                if (_cell.FromConverter != null)
                {
                    // The check is made on stored units, as in C1EditorGetValue, so converted
                    // limits and record limits agree.
                    double value = _cell.FromConverter(_cell, GetDoubleValue());

                    _cell.Parameter.Validate(value);
                }
                else
                {
                    _cell.Parameter.Validate(GetDoubleValue());
                }

                return true;
            }
            catch (Exception exp)
            {
                // Back to Round so the edit stays open and the check runs again when the value is
                // committed.
                _mode = ConfirmMode.Round;

                // The caption is the record's DataName and the text is the exception message from
                // Validate.
                MessageBox.Show(this, exp.Message, _cell.Parameter.DataName, MessageBoxButtons.OK, MessageBoxIcon.Error);

                return false;
            }
        }
    }
}
