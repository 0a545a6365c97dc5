// Stand-in for the DSkin UI library (not served by any registry): only the members this project uses, built on Windows Forms.
using System.Drawing;
using System.Windows.Forms;

namespace DSkin.Controls
{
    /// <summary>
    /// 文本框：为空且没有焦点时显示水印文字 WaterText；BitmapCache、TransparencyKey 只保存数值
    /// </summary>
    public class DSkinTextBox : TextBox
    {
        private const int WM_PAINT = 0x000F;

        private string waterText = string.Empty;

        public DSkinTextBox()
        {
            this.WaterColor = Color.Gray;
            this.WaterFont = this.Font;
        }

        public bool BitmapCache { get; set; }

        public Color TransparencyKey { get; set; }

        public Color WaterColor { get; set; }

        public Font WaterFont { get; set; }

        public string WaterText
        {
            get { return this.waterText; }
            set { this.waterText = value ?? string.Empty; this.Invalidate(); }
        }

        public Point WaterTextOffset { get; set; }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            if (m.Msg == WM_PAINT && this.TextLength == 0 && !this.Focused && this.waterText.Length > 0)
            {
                // 在文本框自身绘制之后叠加水印
                Font font = this.WaterFont ?? this.Font;
                Rectangle rect = this.ClientRectangle;
                TextFormatFlags flags = TextFormatFlags.Left | TextFormatFlags.NoPrefix;
                if (font.Height + this.WaterTextOffset.Y <= rect.Height)
                {
                    rect.Offset(this.WaterTextOffset);
                }
                else
                {
                    // 框不够高时不用偏移，垂直居中，免得水印被截掉
                    flags |= TextFormatFlags.VerticalCenter;
                }
                using (Graphics g = this.CreateGraphics())
                {
                    TextRenderer.DrawText(g, this.waterText, font, rect, this.WaterColor, flags);
                }
            }
        }

        protected override void OnTextChanged(System.EventArgs e)
        {
            base.OnTextChanged(e);
            this.Invalidate();
        }

        protected override void OnGotFocus(System.EventArgs e)
        {
            base.OnGotFocus(e);
            this.Invalidate();
        }

        protected override void OnLostFocus(System.EventArgs e)
        {
            base.OnLostFocus(e);
            this.Invalidate();
        }
    }
}
