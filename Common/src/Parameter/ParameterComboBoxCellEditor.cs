/*
 * Drop-down list editor for a ParameterNumericTextCell whose values come from a value-to-name map.
 * C1EditorInitialize fills the list from the record's DataMap, or else the cell's, and selects the
 * cell's current value after passing it through ToConverter. C1EditorGetValue maps the selection
 * back through FromConverter and stores it in Value. _mode records how editing ended and decides
 * whether validation runs; only Round is validated, so Enter and Tab commit without a range check.
 */
using C1.Win.C1FlexGrid;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;

namespace Common.Parameter
{
    [DesignTimeVisible(false)]
    public class ParameterComboBoxCellEditor : ComboBox, IC1EmbeddedEditor
    {
        public ParameterComboBoxCellEditor()
        {
            // DropDownList allows only listed items, so no free text reaches the value conversion.
            this.DropDownStyle = ComboBoxStyle.DropDownList;
        }

        #region Property

        /// <summary>
        /// When false, the list is not rebuilt and keeps whatever DataSource it had.
        /// </summary>
        public bool UseDatamap { get; set; } = true;

        private ParameterNumericTextCell _cell = default(ParameterNumericTextCell);

        private ConfirmMode _mode = ConfirmMode.Round;

        #endregion

        #region IC1EmbeddedEditor メンバ

        public string C1EditorFormat(object value, string mask)
        {
            return this.Text;
        }

        public UITypeEditorEditStyle C1EditorGetStyle()
        {
            // DropDown makes the grid show a drop-down button for this cell.
            return UITypeEditorEditStyle.DropDown;
        }

        public object C1EditorGetValue()
        {
            if (_cell == null)
                return null;

            if (_mode != ConfirmMode.Escape)
            {
                _cell.Grid?.BeginUpdate();
                try
                {
                    // Convert.ToInt16 turns a null SelectedValue into 0, so a missing selection
                    // stores 0 after any FromConverter.
                    double value = Convert.ToInt16(this.SelectedValue);
                    if (_cell.FromConverter != null)
                        value = _cell.FromConverter(_cell, value);

                    // Only the Round ending is range-checked here; a failing check is swallowed
                    // below, leaving Value unchanged.
                    if (_mode == ConfirmMode.Round)
                        _cell.Parameter.Validate(value);

                    _cell.Value = value;
                }
                catch
                {
                    ;
                }
                finally
                {
                    _cell.Grid?.EndUpdate();
                }
            }
            // Later calls without a new C1EditorInitialize return the cell without storing
            // anything.
            _mode = ConfirmMode.Escape;
            return _cell;
        }

        public void C1EditorInitialize(object value, IDictionary editorAttributes)
        {
            if ((_cell = value as ParameterNumericTextCell) == null)
                return;

            _mode = ConfirmMode.Round;
            var cell = _cell;
            var parameter = cell.Parameter;
            var datamap = parameter.DataMap;
            this.Font = (Font)editorAttributes["Font"];
            if (this.UseDatamap)
            {
                // The source is cleared and the member names reset first, so Item1 and Item2 are
                // set while nothing is bound and the new list is bound afterward.
                this.DataSource = null;
                this.ValueMember = string.Empty;
                this.DisplayMember = string.Empty;
                this.ValueMember = "Item1";
                this.DisplayMember = "Item2";
                IList data_source = null;
                // The record's map takes precedence over the cell's, and keys are cast to Int16 to
                // match how SelectedValue is read; with neither map, the list becomes empty.
                if (datamap != null)
                    data_source = datamap.Select(r => Tuple.Create(r.Key.ToInt16(), r.Value)).ToList();
                else if (cell.DataMap != null)
                    data_source = cell.DataMap.Select(r => Tuple.Create(Convert.ToInt16(r.Key), r.Value)).ToList();

                this.DataSource = data_source;
            }
            // Raised even when UseDatamap is false and nothing was rebound.
            this.OnDataSourceChanged(EventArgs.Empty);

            if (_cell.ToConverter != null)
            {
                // ToConverter maps the stored value to the list key, the reverse of FromConverter
                // in C1EditorGetValue.
                this.SelectedValue = Convert.ToInt16(_cell.ToConverter(_cell, _cell.Value));
            }
            else
            {
                this.SelectedValue = Convert.ToInt16(_cell.Value);
            }
        }

        public bool C1EditorKeyDownFinishEdit(KeyEventArgs e)
        {
            // Same key handling as the binary editor: Return, Enter and Tab mean Enter and Escape
            // means cancel.
            if (new Keys[] { Keys.Return, Keys.Enter, Keys.Tab }.Contains(e.KeyData))
            {
                _mode = ConfirmMode.Enter;
                return true;
            }
            if (new Keys[] { Keys.Escape }.Contains(e.KeyData))
            {
                _mode = ConfirmMode.Escape;
                return true;
            }
            return false;
        }

        public void C1EditorUpdateBounds(Rectangle rc)
        {
            this.Bounds = new Rectangle(rc.Left, rc.Top - 1, rc.Width, rc.Height - 1);
        }

        public bool C1EditorValueIsValid()
        {
            if (_cell == null)
                return true;

            // Enter, Tab and Escape all pass unchecked; only the Round ending is validated.
            if (_mode != ConfirmMode.Round)
                return true;

            try
            {
                double value = Convert.ToInt16(this.SelectedValue);
                if (_cell.FromConverter != null)
                {
                    // The converted value is checked, the same value C1EditorGetValue would store.
                    _cell.Parameter.Validate(_cell.FromConverter(_cell, value));
                }
                else
                {
                    _cell.Parameter.Validate(value);
                }

                return true;
            }
            catch (Exception ex)
            {
                // The error is shown under the record's DataName, and the false result keeps the
                // edit from being accepted.
                _mode = ConfirmMode.Round;
                MessageBox.Show(this, ex.Message, _cell.Parameter.DataName, MessageBoxButtons.OK, MessageBoxIcon.Error);

                return false;
            }
        }

        #endregion Implements : IC1EmbeddedEditor

    }

}
