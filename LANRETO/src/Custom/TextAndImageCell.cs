/*
 * Defines a grid text cell that draws a small image at its left edge, with the text shifted to the
 * right of it. The image comes from the cell itself or, when the cell has none, from an owning
 * TextAndImageColumn. Paint first lets the base draw the text and then draws the image on top. It
 * then widens the cell's left padding so that later layout keeps the text clear of the image.
 */
using System.Windows.Forms;
using System.Drawing;

namespace LANRETO.Custom
{
    /// <summary>
    /// 数据表格自定义显示图片文本单元
    /// </summary>
    public class TextAndImageCell : DataGridViewTextBoxCell
    {
        private Image imageValue;
        private Size imageSize;

        /// <summary>
        /// 克隆当前的单元格
        /// </summary>
        /// <returns>克隆的新单元格</returns>
        public override object Clone()
        {
            TextAndImageCell c = base.Clone() as TextAndImageCell;
            // The image and its size are copied because the base clone does not know about these
            // fields.
            c.imageValue = this.imageValue;
            c.imageSize = this.imageSize;
            return c;
        }

        /// <summary>
        /// 获取或设置要在单元格中显示的图像
        /// </summary>
        public Image Image
        {
            get
            {
                // With no owning column, or with a column of another type, only the cell's own
                // image is used.
                if (this.OwningColumn == null || this.OwningTextAndImageColumn == null)
                {
                    return this.imageValue;
                }
                else
                {
                    if (this.imageValue != null)
                    {
                        return this.imageValue;
                    }
                    else
                    {
                        // When the cell has no image of its own, it shows the column-wide default.
                        return this.OwningTextAndImageColumn.Image;
                    }
                }
            }
            set
            {
                if (this.imageValue != value)
                {
                    this.imageValue = value;
                    // null clears the image.
                    this.imageSize = value?.Size ?? Size.Empty;
                }
            }
        }

        /// <summary>
        /// 绘制当前单元格
        /// </summary>
        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText,
                                            cellStyle, advancedBorderStyle, paintParts);
            if (this.Image != null)
            {
                Rectangle bounds = cellBounds;
                bounds.X += 2;
                bounds.Y += 2;
                // The image is always scaled to 20×20 at a 2 px inset, whatever its real size.
                graphics.DrawImage(this.Image, new Rectangle(bounds.X, bounds.Y, 20, 20));
                if (this.InheritedStyle != null)
                {
                    Padding inheritedPadding = this.InheritedStyle.Padding;
                    // A left padding of 24 is the 2 px inset plus the 20 px image plus a 2 px gap,
                    // so text laid out after this keeps clear of the image.
                    this.Style.Padding = new Padding(24, inheritedPadding.Top, inheritedPadding.Right, inheritedPadding.Bottom);
                }
            }
        }

        /// <summary>
        /// 获取所在单元格所在列
        /// </summary>
        private TextAndImageColumn OwningTextAndImageColumn
        {
            get
            {
                return this.OwningColumn as TextAndImageColumn;
            }
        }
    }
}
