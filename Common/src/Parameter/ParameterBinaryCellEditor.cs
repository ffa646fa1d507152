/*
 * Hex text box that the grid embeds to edit a ParameterBinaryCell in place. C1EditorInitialize
 * shows the cell's Data as one unprefixed hex string, lowest address first.
 * C1EditorKeyDownFinishEdit records how the edit ended, C1EditorValueIsValid checks each register
 * against its record, and C1EditorGetValue writes the text back to Data. _mode carries the ending
 * between these calls and is set to Escape after every GetValue, so a repeated call without a
 * fresh C1EditorInitialize writes nothing.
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
using RalveTor;
using RalveTor.Windows.Forms;

namespace Common.Parameter
{
    [DesignTimeVisible(false)]
    public class ParameterBinaryCellEditor : PermitTextBox, IC1EmbeddedEditor
    {
        public ParameterBinaryCellEditor()
        {
            this.PermitType = PermitType.Hex;
        }

        #region Property

        /// <summary>
        /// Stays null when the grid passes something other than a ParameterBinaryCell, and every
        /// member then does nothing.
        /// </summary>
        private ParameterBinaryCell _cell = default(ParameterBinaryCell);

        /// <summary>
        /// Round is the default ending, editing left without Enter, Tab or Escape; both Round and
        /// Enter commit the text.
        /// </summary>
        private ConfirmMode _mode = ConfirmMode.Round;

        #endregion

        #region IC1EmbeddedEditor メンバ

        /// <summary>
        /// The value and mask are ignored; the grid shows the text as typed.
        /// </summary>
        public string C1EditorFormat(object value, string mask)
        {
            return this.Text;
        }

        public UITypeEditorEditStyle C1EditorGetStyle()
        {
            return UITypeEditorEditStyle.None;
        }

        public object C1EditorGetValue()
        {
            if (_cell == null)
                return null;

            if (_mode != ConfirmMode.Escape)
            {
                // Setting Data notifies each record in turn, so repainting is held until all have
                // changed, and finally releases it even after a failure.
                _cell.Grid?.BeginUpdate();
                try
                {
                    // Left padding keeps the typed digits as the low end of the value, as
                    // validation does.
                    var text = this.Text.PadLeft(_cell.Count * 4, '0');
                    // With Count 2, "12345678" gives bytes 12 34 56 78, reordered to 78 56 34 12,
                    // and the Data setter then puts 34 12 at the lowest address and 78 56 at the
                    // next.
                    var text_list = new List<byte>();
                    for (int i = 0; i < text.Length; i += 2)
                    {
                        text_list.Add(Convert.ToByte(text.Substring(i, 2), 16));
                    }

                    // The bytes are reversed as a whole, the reverse of the text shown, which is
                    // the layout Data expects: each register low byte first, the highest first.
                    _cell.Data = text_list.Chunk(2).Reverse().SelectMany(r => r.Reverse()).ToArray();
                }
                catch
                {
                    // A digit pair that cannot be read is swallowed, so the cell keeps its old
                    // Data and is still returned.
                    ;
                }
                finally
                {
                    _cell.Grid?.EndUpdate();
                }
            }
            _mode = ConfirmMode.Escape;
            return _cell;
        }

        public void C1EditorInitialize(object value, IDictionary editorAttributes)
        {
            if ((_cell = value as ParameterBinaryCell) == null)
                return;

            _mode = ConfirmMode.Round;
            this.Font = (Font)editorAttributes["Font"];
            // Data {78,56,34,12} reversed shows as "12345678".
            this.Text = string.Concat(_cell.Data.Reverse().Select(r => r.ToString("X2")));
        }

        public bool C1EditorKeyDownFinishEdit(KeyEventArgs e)
        {
            // KeyData includes modifiers, so Shift+Tab or Ctrl+Enter does not match and does not
            // end the edit here; Return and Enter are the same Keys value.
            if (new Keys[] { Keys.Return, Keys.Enter, Keys.Tab }.Contains(e.KeyData))
            {
                // Enter and Tab are checked by C1EditorValueIsValid as leaving the cell is.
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
            // The editor sits one pixel higher and one pixel shorter than the cell.
            this.Bounds = new Rectangle(rc.Left, rc.Top - 1, rc.Width, rc.Height - 1);
        }

        public bool C1EditorValueIsValid()
        {
            if (_cell == null)
                return true;

            // Enter and Round (the editor losing focus) are range-checked; Escape cancels unchecked.
            if (_mode == ConfirmMode.Escape)
                return true;

            try
            {
                // Padded on the left as when stored, so short input is checked as the value stored.
                var text = this.Text.PadLeft(_cell.Count * 4, '0');

                var text_list = new List<byte>();
                for (int i = 0; i < text.Length; i += 2)
                {
                    text_list.Add(Convert.ToByte(text.Substring(i, 2), 16));
                }

                byte[] binary = new byte[2] { 0x00, 0x00 };
                var target = text_list.ToArray();
                // Each register's two text bytes, high first, are reversed for ToUInt16 and
                // checked against Parameters[i] in ascending address order; "12345678" checks
                // 0x1234 (4660) for the first register and 0x5678 (22136) for the second.
                for (int i = 0; i < _cell.Count; i++)
                {
                    Array.ConstrainedCopy(target, i * 2, binary, 0, 2);

                    double value = BitConverter.ToUInt16(binary.Reverse().ToArray(), 0);
                    // Registers with no bound record at that position are not checked.
                    var parameter = _cell.Parameters.ElementAtOrDefault(i);
                    if (parameter != null)
                        parameter.Validate(value);
                }

                return true;
            }
            catch (Exception ex)
            {
                // The error is shown under the first record's DataName, and the false result keeps
                // the edit from being accepted.
                _mode = ConfirmMode.Round;
                MessageBox.Show(this, ex.Message, _cell.Parameter.DataName, MessageBoxButtons.OK, MessageBoxIcon.Error);

                return false;
            }
        }

        #endregion Implements : IC1EmbeddedEditor

    }
}
