// Stand-in for the DotNetBar UI library (not served by any registry): only the members this project uses, built on Windows Forms.
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar.Controls
{
    /// <summary>
    /// 表格：Windows Forms 的 DataGridView，HighlightSelectedColumnHeaders 只保存设置的值
    /// </summary>
    public class DataGridViewX : DataGridView
    {
        private bool highlightSelectedColumnHeaders = true;

        public bool HighlightSelectedColumnHeaders
        {
            get { return highlightSelectedColumnHeaders; }
            set { highlightSelectedColumnHeaders = value; }
        }

        /// <summary>
        /// 隐藏列的单元格没有显示区域, 返回空矩形 (Mono 的 DataGridView 在此仍给出一个位置)
        /// </summary>
        public new Rectangle GetCellDisplayRectangle(int columnIndex, int rowIndex, bool cutOverflow)
        {
            if (columnIndex >= 0 && columnIndex < Columns.Count && !Columns[columnIndex].Visible)
            {
                return Rectangle.Empty;
            }
            return base.GetCellDisplayRectangle(columnIndex, rowIndex, cutOverflow);
        }
    }
}
