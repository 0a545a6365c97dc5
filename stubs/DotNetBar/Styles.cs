// Stand-in for the DotNetBar UI library (not served by any registry): only the members this project uses, built on Windows Forms.
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace DevComponents.DotNetBar
{
    /// <summary>
    /// 元素样式（LabelX、AdvTree 的 BackgroundStyle，AdvTree 的 NodeStyle），只保存设置的值
    /// </summary>
    public class ElementStyle : Component
    {
        public string Name { get; set; }

        public string Class { get; set; }

        public eCornerType CornerType { get; set; }

        public Color TextColor { get; set; }
    }

    /// <summary>
    /// 颜色：具体颜色或配色方案中的一项
    /// </summary>
    public class SchemeColor
    {
        public Color Color { get; set; }

        public eColorSchemePart ColorSchemePart { get; set; }
    }

    /// <summary>
    /// PanelEx、TabControlPanel 的 Style：背景渐变和边框
    /// </summary>
    public class ItemStyle
    {
        private readonly SchemeColor backColor1 = new SchemeColor();
        private readonly SchemeColor backColor2 = new SchemeColor();
        private readonly SchemeColor borderColor = new SchemeColor();
        private readonly SchemeColor foreColor = new SchemeColor();

        public StringAlignment Alignment { get; set; }

        public SchemeColor BackColor1
        {
            get { return backColor1; }
        }

        public SchemeColor BackColor2
        {
            get { return backColor2; }
        }

        public eBorderType Border { get; set; }

        public SchemeColor BorderColor
        {
            get { return borderColor; }
        }

        public eBorderSide BorderSide { get; set; }

        public SchemeColor ForeColor
        {
            get { return foreColor; }
        }

        public int GradientAngle { get; set; }

        //画背景（设了 BackColor1.Color 时）和边框
        internal void paint(Graphics g, Rectangle rect)
        {
            if (rect.Width <= 0 || rect.Height <= 0)
            {
                return;
            }
            if (!backColor1.Color.IsEmpty)
            {
                Brush brush = backColor2.Color.IsEmpty
                    ? (Brush)new SolidBrush(backColor1.Color)
                    : new LinearGradientBrush(rect, backColor1.Color, backColor2.Color, GradientAngle);
                using (brush)
                {
                    g.FillRectangle(brush, rect);
                }
            }
            if (Border == eBorderType.SingleLine)
            {
                bool all = BorderSide == 0;
                int right = rect.Right - 1;
                int bottom = rect.Bottom - 1;
                using (Pen pen = new Pen(borderColor.Color.IsEmpty ? SystemColors.ControlDark : borderColor.Color))
                {
                    if (all)
                    {
                        g.DrawLine(pen, rect.Left, rect.Top, right, rect.Top);
                    }
                    if (all || (BorderSide & eBorderSide.Left) != 0)
                    {
                        g.DrawLine(pen, rect.Left, rect.Top, rect.Left, bottom);
                    }
                    if (all || (BorderSide & eBorderSide.Right) != 0)
                    {
                        g.DrawLine(pen, right, rect.Top, right, bottom);
                    }
                    if (all || (BorderSide & eBorderSide.Bottom) != 0)
                    {
                        g.DrawLine(pen, rect.Left, bottom, right, bottom);
                    }
                }
            }
        }
    }
}
