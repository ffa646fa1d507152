/*
 * An in-place grid editor for a text cell. C1EditorInitialize takes the ParameterTextCell, limits
 * input to two characters per register and fills in its current text. C1EditorKeyDownFinishEdit
 * records whether the edit ended with Enter, Tab or Escape. C1EditorGetValue then packs the text
 * into the cell's registers unless Escape ended it, and returns the cell itself as the value.
 */
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;

using C1.Win.C1FlexGrid;

namespace Common.Parameter
{
    /// <summary>
    /// In-place FlexGrid editor for ParameterTextCell text.
    /// </summary>
    [DesignTimeVisible(false)]
    public class ParameterTextCellEditor : TextBox, IC1EmbeddedEditor
    {
        private ParameterTextCell _cell;

        /// <summary>
        /// Each edit starts as Round, and every mode except Escape lets C1EditorGetValue store the
        /// text.
        /// </summary>
        private ConfirmMode _mode = ConfirmMode.Round;

        public string C1EditorFormat(object value, string mask)
        {
            return this.Text;
        }

        public UITypeEditorEditStyle C1EditorGetStyle()
        {
            return UITypeEditorEditStyle.None;
        }

        /// <summary>
        /// Stores the text unless the edit ended with Escape.
        /// </summary>
        public object C1EditorGetValue()
        {
            if (_cell == null)
                return null;

            if (_mode != ConfirmMode.Escape)
            {
                // Batches the grid's redraws while FromString raises ValueChanged on each register
                // in turn.
                _cell.Grid?.BeginUpdate();
                try
                {
                    _cell.FromString(this.Text);
                }
                finally
                {
                    _cell.Grid?.EndUpdate();
                }
            }
            // Set back to Escape after each call, so a repeated call stores nothing until
            // C1EditorInitialize starts a new edit.
            _mode = ConfirmMode.Escape;
            return _cell;
        }

        public void C1EditorInitialize(object value, IDictionary editorAttributes)
        {
            if ((_cell = value as ParameterTextCell) == null)
                return;

            _mode = ConfirmMode.Round;
            this.Font = (Font)editorAttributes["Font"];
            // Each of the Count registers holds two ASCII characters, and FromString would drop
            // any beyond that.
            this.MaxLength = _cell.Count * 2;
            this.Text = _cell.ToString();
            this.SelectAll();
        }

        public bool C1EditorKeyDownFinishEdit(KeyEventArgs e)
        {
            if (new[] { Keys.Return, Keys.Enter, Keys.Tab }.Contains(e.KeyData))
            {
                _mode = ConfirmMode.Enter;
                return true;
            }
            if (e.KeyData == Keys.Escape)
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
            return true;
        }
    }
}
