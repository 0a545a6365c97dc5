/*
 * Holds small WinForms and DotNetBar control customizations that share one house style for lists
 * and grids. One group blocks keyboard navigation in a tree control. Another configures a grid so
 * that it never shows a selection and stripes its rows. Two custom cell and column types paint
 * extra content on top of the normal text cell. TextAndImageColumn carries a default image and
 * left padding, which TextAndImageCell (in its own file) falls back to when a cell has no image of
 * its own.
 */
using DevComponents.AdvTree;
using DevComponents.DotNetBar.Controls;
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace LANRETO.Custom
{
    class CustomClass
    {
        public CustomClass()
        {

        }

    }


    /// <summary>
    /// 不能用上下按钮控制鼠标选中的节点。
    /// </summary>
    public class AdvTreeWithoutKey : DevComponents.AdvTree.AdvTree
    {
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Returning true marks the key as handled, so the base tree never gets Up, Down, Left
            // or Right and the selected node cannot be moved from the keyboard. All other keys go
            // to the base handler unchanged.
            switch (keyData)
            {
                case Keys.Up:
                    return true;
                case Keys.Down:
                    return true;
                case Keys.Left:
                    return true;
                case Keys.Right:
                    return true;
                default:
                    return base.ProcessCmdKey(ref msg, keyData);
            }
        }
    }


    /// <summary>
    /// combobox项
    /// </summary>
    public class ComboxItem
    {
        public int valueMember { get; set; }
        public string displayMember { get; set; }
    }

    /// <summary>
    /// DataGridViewActionButtonColumn
    /// </summary>
    public class DataGridViewActionButtonColumn : DataGridViewColumn
    {
        public DataGridViewActionButtonColumn()
        {
            // The grid copies this template for every new row, so each cell in the column is a
            // DataGridViewActionButtonCell.
            CellTemplate = new DataGridViewActionButtonCell();
            HeaderText = "操作";
        }
    }

    /// <summary>
    /// 统一规范DataGridView相关属性
    /// </summary>
    public class DataGridViewCustome : DataGridViewX
    {
        public DataGridViewCustome()
        {
            this.Dock = DockStyle.Fill;
            this.HighlightSelectedColumnHeaders = false;//列头加亮
            this.SelectionMode = DataGridViewSelectionMode.FullRowSelect;//全行选取
            this.RowHeadersVisible = false;//去除行头
            this.ScrollBars = ScrollBars.None;//去除水平滚动条
            // The selection back color is made the same as the selection fore color.
            this.DefaultCellStyle.SelectionBackColor = this.DefaultCellStyle.SelectionForeColor;//无背景色
            this.AllowUserToResizeRows = false; //不可调整行高
            this.AllowUserToResizeColumns = true; //可调整列宽
            this.AllowUserToOrderColumns = false; //不可调整列顺序
            this.AllowUserToAddRows = false; //不可增添删除行 解决最后添加空行问题
            this.AllowUserToDeleteRows = false;
            this.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing; //不可调整列头高度
            this.ColumnHeadersHeight = 40; //列头高度
            this.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill; //列宽铺满
            //DataGridView默认为灰蒙蒙一片看起来很不舒服，去掉其背景色
            this.BackgroundColor = System.Drawing.Color.White;

            this.BorderStyle = BorderStyle.None;

            //设置默认不可编辑
            this.EditMode = DataGridViewEditMode.EditProgrammatically;

            //设置初始化时表格默认不选中
            this.ClearSelection();
        }


        //这里执行Cell的点击事件
        protected override void OnCellClick(DataGridViewCellEventArgs e)
        {
            // The base handler runs first, so CellClick subscribers still see the clicked cell
            // before the selection is cleared. The same order is used in each override below.
            base.OnCellClick(e);
            //这里随便取消行和列的选中状态
            this.ClearSelection();
        }

        protected override void OnCellDoubleClick(DataGridViewCellEventArgs e)
        {
            base.OnCellDoubleClick(e);
            //这里随便取消行和列的选中状态
            this.ClearSelection();
        }

        protected override void OnSorted(EventArgs e)
        {
            base.OnSorted(e);
            //ClearSelection（）可以用于取消datagridview中被选定的所有行
            this.ClearSelection();
        }

        protected override void OnCellContentClick(DataGridViewCellEventArgs e)
        {
            base.OnCellContentClick(e);
            //这里随便取消行和列的选中状态
            this.ClearSelection();
        }

        protected override void OnCellContentDoubleClick(DataGridViewCellEventArgs e)
        {
            base.OnCellContentDoubleClick(e);
            //这里随便取消行和列的选中状态
            this.ClearSelection();
        }

        protected override void OnCellMouseClick(DataGridViewCellMouseEventArgs e)
        {
            base.OnCellMouseClick(e);
            //这里随便取消行和列的选中状态
            this.ClearSelection();
        }
        protected override void OnCellMouseDoubleClick(DataGridViewCellMouseEventArgs e)
        {
            base.OnCellMouseDoubleClick(e);
            //这里随便取消行和列的选中状态
            this.ClearSelection();
        }

        protected override void OnRowStateChanged(int rowIndex, DataGridViewRowStateChangedEventArgs e)
        {
            // Clearing here as well catches row selections made from code or by keyboard, which no
            // click or sort handler sees.
            base.OnRowStateChanged(rowIndex, e);
            //这里随便取消行和列的选中状态
            this.ClearSelection();
        }

        protected override void OnRowPrePaint(DataGridViewRowPrePaintEventArgs e)
        {
            base.OnRowPrePaint(e);
            DataGridViewRow dr = this.Rows[e.RowIndex];
            // Rows are striped by index. For example, rows 0 and 2 get the pale blue-gray
            // (243,248,251) and rows 1 and 3 get white. The color is set again before every row
            // paint, so sorting or removing rows re-stripes by the new positions.
            if (e.RowIndex % 2 == 0)
            {
                dr.DefaultCellStyle.BackColor = Color.FromArgb(243, 248, 251);
            }
            else
            {
                dr.DefaultCellStyle.BackColor = Color.FromArgb(255, 255, 255);
            }
        }
    }

    /// <summary>
    /// DataGridViewLabelCell
    /// </summary>
    public class DataGridViewLabelCell : DataGridViewTextBoxCell
    {
        protected string text;//自定义字段，用于绘制区域的字体
        protected Color color; //自定义字段，用于绘制区域的颜色

        public override object Clone()
        {
            // Text and Color are copied by hand so that cells cloned from this template keep the
            // badge content and color.
            DataGridViewLabelCell cell = base.Clone() as DataGridViewLabelCell;
            cell.Text = Text;
            cell.Color = Color;
            return cell;
        }

        public string Text
        {
            set;
            get;
        }

        public Color Color
        {
            set;
            get;
        }

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            //自己先把其他细节画完
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);

            //定义待绘制的内容：字体
            Font font = new Font("Arial", 8);
            //计算待绘制内容的大小，即绘制区域的大小
            Size labelSz = TextRenderer.MeasureText(graphics, Text.Trim(), font, new Size(0, 0), TextFormatFlags.NoPadding);

            //确定绘制区域
            Rectangle labelRt = cellBounds;
            // Worked example: text measuring 40×14 gives a 56×22 badge. In a cell 200 wide and 30
            // high with X=0, the badge lands at X = 200 - 56 - 4 = 140, which leaves a 4 px right
            // margin. Its Y offset is (30 - 22) / 2 - 1 = 3, which centers it vertically and lifts
            // it by one pixel.
            labelRt.Width = labelSz.Width + 16;
            labelRt.Height = labelSz.Height + 8;
            labelRt.X += cellBounds.Width - labelRt.Width - 4;
            labelRt.Y += (cellBounds.Height - labelRt.Height) / 2 - 1;

            using Brush brush = new SolidBrush(Color);
            // The badge is filled with the cell's Color and outlined in white, and both are drawn
            // over the text that base.Paint already placed.
            graphics.FillRectangle(brush, labelRt);
            graphics.DrawRectangle(Pens.White, labelRt);

            // The offsets of 8 and 4 are half of the 16 and 8 added to the badge size, so the
            // white text sits centered inside the badge.
            labelRt.X += 8;
            labelRt.Y += 4;
            graphics.DrawString(Text, font, Brushes.White, labelRt);
            font.Dispose();
        }
    }

    /// <summary>
    /// 数据表格自定义列图片文本列
    /// </summary>
    public class TextAndImageColumn : DataGridViewTextBoxColumn
    {
        private Image imageValue;
        private Size imageSize;

        public TextAndImageColumn()
        {
            this.CellTemplate = new TextAndImageCell();
        }

        /// <summary>
        /// 克隆当前的列
        /// </summary>
        /// <returns>克隆的新列</returns>
        public override object Clone()
        {
            TextAndImageColumn c = base.Clone() as TextAndImageColumn;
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
                return this.imageValue;
            }
            set
            {
                // When the same image is assigned again, the setter does nothing, so the padding
                // is not reset.
                if (this.Image != value)
                {
                    this.imageValue = value;
                    // null clears the image.
                    this.imageSize = value?.Size ?? Size.Empty;
                    if (this.InheritedStyle != null)
                    {
                        Padding inheritedPadding = this.InheritedStyle.Padding;
                        // The left padding becomes the image width and the other three sides keep
                        // their inherited values. For example, a 16×16 image gives a left padding
                        // of 16, which pushes the text of cells in this column to the right of the
                        // image.
                        this.DefaultCellStyle.Padding = new Padding(imageSize.Width, inheritedPadding.Top, inheritedPadding.Right, inheritedPadding.Bottom);
                    }
                }
            }
        }

        /// <summary>
        /// 获取或设置列的单元格模板
        /// </summary>
        public override DataGridViewCell CellTemplate
        {
            get
            {
                return base.CellTemplate;
            }
            set
            {
                // Ensure that the cell used for the template is a TextAndImageCell.
                TextAndImageCell cellTemplate = value as TextAndImageCell;
                // Null is accepted and passed to the base; any other cell type is rejected.
                if (value != null && cellTemplate == null)
                {
                    throw new InvalidCastException("Value provided for CellTemplate must be of type TextAndImageCell or derive from it.");
                }
                base.CellTemplate = value;
            }
        }

        /// <summary>
        /// 获取用于显示图像的空间大小
        /// </summary>
        public Size ImageSize
        {
            get
            {
                return this.imageSize;
            }
        }

    }

}
