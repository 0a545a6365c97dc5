/*
 * A grid text cell that splits its width into two halves and paints each non-empty caption as a
 * link: the action text on the left and the delete text on the right. Mouse moves update
 * hoverPart, which underlines and recolors the hovered half and switches the grid cursor to a
 * hand. The cell repaints only when the hovered half changes. The static click helpers let a
 * form's CellMouseClick handler ask which half was clicked. They use the same half-width test as
 * hovering, so the hover highlight and the click result agree about which side was hit. A disabled
 * left caption is drawn gray and never shows hover styling.
 */
using System.Drawing;
using System.Windows.Forms;

namespace LANRETO.Custom
{
    /// <summary>
    /// 操作列单元格:左半边显示 textModify(如"阅读"),右半边显示 textDelete(如"删除"),以链接样式绘制
    /// </summary>
    public class DataGridViewActionButtonCell : DataGridViewTextBoxCell
    {
        //左侧操作文字
        public string textModify = "";
        //右侧删除文字
        public string textDelete = "";
        //左侧操作是否可用,不可用时灰色显示
        public bool enabledModify = true;

        //鼠标悬停的部分:0无 1左侧 2右侧
        private int hoverPart = 0;

        /// <summary>
        /// Normal color for both captions while they are not hovered.
        /// </summary>
        private static readonly Color linkColor = Color.FromArgb(0, 102, 204);
        //悬停时的链接颜色
        private static readonly Color hoverColor = Color.FromArgb(255, 102, 0);

        /// <summary>
        /// base.Clone creates a cell of this same type, so the cast succeeds, but it copies only
        /// base properties. The custom fields are copied here. hoverPart is not copied, so a clone
        /// starts with no hover.
        /// </summary>
        public override object Clone()
        {
            DataGridViewActionButtonCell cell = base.Clone() as DataGridViewActionButtonCell;
            cell.textModify = textModify;
            cell.textDelete = textDelete;
            cell.enabledModify = enabledModify;
            return cell;
        }

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            //背景和边框由基类绘制,文字自己画
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts & ~DataGridViewPaintParts.ContentForeground);
            // If the caller did not ask for foreground painting, stop once the background and
            // border are drawn.
            if ((paintParts & DataGridViewPaintParts.ContentForeground) == 0)
            {
                return;
            }
            // Example: a cell 121 pixels wide gives half = 60, a 60-pixel left rectangle and a
            // 61-pixel right one, so the odd pixel goes to the right side.
            int half = cellBounds.Width / 2;
            Rectangle leftRect = new Rectangle(cellBounds.X, cellBounds.Y, half, cellBounds.Height);
            Rectangle rightRect = new Rectangle(cellBounds.X + half, cellBounds.Y, cellBounds.Width - half, cellBounds.Height);
            // The style font may be null, so fall back to the default control font.
            Font font = cellStyle.Font ?? Control.DefaultFont;
            TextFormatFlags flags = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis;
            if (!string.IsNullOrEmpty(textModify))
            {
                // Hover counts on the left only while enabledModify is true, so a disabled action
                // stays gray and is never underlined.
                bool hover = hoverPart == 1 && enabledModify;
                // A font is derived with or without an underline on every paint and is disposed
                // right after drawing.
                using (Font f = new Font(font, hover ? FontStyle.Underline : FontStyle.Regular))
                {
                    TextRenderer.DrawText(graphics, textModify, f, leftRect, enabledModify ? (hover ? hoverColor : linkColor) : Color.Gray, flags);
                }
            }
            if (!string.IsNullOrEmpty(textDelete))
            {
                // The right caption has no enabled flag, so it always reacts to hover.
                bool hover = hoverPart == 2;
                using (Font f = new Font(font, hover ? FontStyle.Underline : FontStyle.Regular))
                {
                    TextRenderer.DrawText(graphics, textDelete, f, rightRect, hover ? hoverColor : linkColor, flags);
                }
            }
        }

        protected override void OnMouseMove(DataGridViewCellMouseEventArgs e)
        {
            base.OnMouseMove(e);
            // e.X is relative to the cell's left edge, which is what getPart compares against half
            // the width.
            int part = getPart(this, e.X);
            // The grid is touched only when the hovered half changes, which avoids a repaint on
            // every mouse move inside the same half.
            if (part != hoverPart)
            {
                hoverPart = part;
                if (DataGridView != null)
                {
                    // Part 0 also covers a half whose caption is empty, so the cursor stays the
                    // default over blank space.
                    DataGridView.Cursor = part == 0 ? Cursors.Default : Cursors.Hand;
                    DataGridView.InvalidateCell(ColumnIndex, e.RowIndex);
                }
            }
        }

        protected override void OnMouseLeave(int rowIndex)
        {
            base.OnMouseLeave(rowIndex);
            rePaintLeave(rowIndex);
        }

        /// <summary>
        /// 清除悬停效果并重绘单元格
        /// </summary>
        public void rePaintLeave(int rowIndex)
        {
            // The hover state is reset even when the cell is not in a grid, so the next paint is
            // drawn plainly.
            hoverPart = 0;
            // The indices are checked first because rows may already have been removed, for
            // example by Rows.Clear, before the leave arrives, and InvalidateCell rejects indices
            // outside the grid.
            if (DataGridView != null && rowIndex >= 0 && rowIndex < DataGridView.Rows.Count && ColumnIndex >= 0)
            {
                DataGridView.Cursor = Cursors.Default;
                DataGridView.InvalidateCell(ColumnIndex, rowIndex);
            }
        }

        /// <summary>
        /// 是否点击了左侧操作文字
        /// </summary>
        public static bool IsModifyButtonClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            return getClickPart(sender, e) == 1;
        }

        /// <summary>
        /// 是否点击了右侧删除文字
        /// </summary>
        public static bool IsDeleteButtonClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            return getClickPart(sender, e) == 2;
        }

        //点击落在操作单元格的哪一部分:0无 1左侧 2右侧
        private static int getClickPart(object sender, DataGridViewCellMouseEventArgs e)
        {
            DataGridView dgv = sender as DataGridView;
            // Only a left-button click on a data cell counts. Header clicks (index -1) and stale
            // indices outside the grid return 0.
            if (dgv == null || e.Button != MouseButtons.Left || e.RowIndex < 0 || e.ColumnIndex < 0
                || e.RowIndex >= dgv.Rows.Count || e.ColumnIndex >= dgv.Columns.Count)
            {
                return 0;
            }
            DataGridViewActionButtonCell cell = dgv.Rows[e.RowIndex].Cells[e.ColumnIndex] as DataGridViewActionButtonCell;
            // A click on a cell of any other type returns 0.
            return cell == null ? 0 : getPart(cell, e.X);
        }

        //按单元格内横坐标判断:左半边为操作,右半边为删除;文字为空的一边不算
        private static int getPart(DataGridViewActionButtonCell cell, int x)
        {
            // The column width is used when the cell has an owning column, otherwise the cell
            // size. Example: with width 120, x = 59 falls on the left (1 if textModify is set) and
            // x = 60 falls on the right (2 if textDelete is set).
            int width = cell.OwningColumn != null ? cell.OwningColumn.Width : cell.Size.Width;
            if (x < width / 2)
            {
                return string.IsNullOrEmpty(cell.textModify) ? 0 : 1;
            }
            return string.IsNullOrEmpty(cell.textDelete) ? 0 : 2;
        }
    }
}
