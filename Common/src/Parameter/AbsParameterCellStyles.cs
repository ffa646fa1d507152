using System.Drawing;

using C1.Win.C1FlexGrid;

namespace Common.Parameter
{
    /// <summary>
    /// The grid styles a parameter cell shows: normal, edited, error and disabled.
    /// </summary>
    public abstract class AbsParameterCellStyles
    {
        /// <summary>
        /// 通常のスタイル
        /// </summary>
        public CellStyle Normal { get; private set; }

        /// <summary>
        /// 編集済みのスタイル
        /// </summary>
        public CellStyle Edited { get; private set; }

        /// <summary>
        /// エラーのスタイル
        /// </summary>
        public CellStyle Error { get; private set; }

        /// <summary>
        /// 無効のスタイル
        /// </summary>
        public CellStyle Disable { get; private set; }

        /// <summary>
        /// Creates the four styles for the cell at the given position of the grid.
        /// </summary>
        public void InitializeStyles(C1FlexGrid grid, int row, int col)
        {
            Normal = new CellStyle { BackColor = SystemColors.Window, ForeColor = SystemColors.WindowText };
            Edited = new CellStyle { BackColor = Color.LightSkyBlue, ForeColor = SystemColors.WindowText };
            Error = new CellStyle { BackColor = Color.Pink, ForeColor = SystemColors.WindowText };
            Disable = new CellStyle { BackColor = Color.DarkGray, ForeColor = SystemColors.WindowText };
        }
    }
}
