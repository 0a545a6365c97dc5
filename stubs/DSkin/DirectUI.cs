// Stand-in for the DSkin UI library (not served by any registry): only the members this project uses, built on Windows Forms.
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

namespace DSkin.DirectUI
{
    /// <summary>
    /// 轻量元素：不是窗口控件，由宿主控件绘制（DSkinButton 画出它的背景图）
    /// </summary>
    public class DuiBaseControl
    {
        public bool AutoSize { get; set; }

        public Image BackgroundImage { get; set; }

        public ImageLayout BackgroundImageLayout { get; set; }

        public Font Font { get; set; }

        public Point Location { get; set; }

        public string Name { get; set; }

        public Size Size { get; set; }
    }

    /// <summary>
    /// 文字元素；作为 DSkinComboBox 的下拉项时显示它的 Text
    /// </summary>
    public class DuiLabel : DuiBaseControl
    {
        public string Text { get; set; }

        public TextRenderingHint TextRenderMode { get; set; }

        public ContentAlignment TextAlign { get; set; }

        public Color BackColor { get; set; }

        public event EventHandler MouseEnter;

        public event EventHandler MouseLeave;

        public override string ToString()
        {
            return this.Text ?? string.Empty;
        }
    }
}
