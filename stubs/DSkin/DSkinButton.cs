// Stand-in for the DSkin UI library (not served by any registry): only the members this project uses, built on Windows Forms.
using System.Drawing;
using System.Windows.Forms;
using DSkin.Common;
using DSkin.DirectUI;

namespace DSkin.Controls
{
    /// <summary>
    /// 平面按钮：底色、悬停色、按下色和边框映射到 FlatAppearance，NormalImage 作背景图，
    /// DUIControls 里的元素画出背景图；其余外观属性只保存数值
    /// </summary>
    public class DSkinButton : Button
    {
        private Color buttonBorderColor = Color.Gray;
        private int buttonBorderWidth = 1;
        private bool showButtonBorder = true;
        private Image normalImage;

        public DSkinButton()
        {
            this.FlatStyle = FlatStyle.Flat;
            this.DUIControls = new Collection<DuiBaseControl>();
            this.applyBorder();
        }

        public bool AdaptImage { get; set; }

        public Color BaseColor
        {
            get { return this.BackColor; }
            set { this.BackColor = value; }
        }

        public Color ButtonBorderColor
        {
            get { return this.buttonBorderColor; }
            set { this.buttonBorderColor = value; this.applyBorder(); }
        }

        public int ButtonBorderWidth
        {
            get { return this.buttonBorderWidth; }
            set { this.buttonBorderWidth = value; this.applyBorder(); }
        }

        public bool ShowButtonBorder
        {
            get { return this.showButtonBorder; }
            set { this.showButtonBorder = value; this.applyBorder(); }
        }

        public Collection<DuiBaseControl> DUIControls { get; private set; }

        public Color HoverColor
        {
            get { return this.FlatAppearance.MouseOverBackColor; }
            set { this.FlatAppearance.MouseOverBackColor = value; }
        }

        public Color PressColor
        {
            get { return this.FlatAppearance.MouseDownBackColor; }
            set { this.FlatAppearance.MouseDownBackColor = value; }
        }

        /// <summary>
        /// HoverImage and PressedImage are only stored. This button shows NormalImage in every
        /// state, while the library's button switches to HoverImage under the mouse and to
        /// PressedImage while it is pressed.
        /// </summary>
        public Image HoverImage { get; set; }

        public Image NormalImage
        {
            get { return this.normalImage; }
            set { this.normalImage = value; this.BackgroundImage = value; }
        }

        public Image PressedImage { get; set; }

        public bool IsPureColor { get; set; }

        public int Radius { get; set; }

        public Padding TextInnerPadding { get; set; }

        public int TextPadding { get; set; }

        private void applyBorder()
        {
            // 平面按钮的边框色不接受透明色
            if (this.buttonBorderColor.A == 255)
            {
                this.FlatAppearance.BorderColor = this.buttonBorderColor;
            }
            this.FlatAppearance.BorderSize = this.showButtonBorder ? System.Math.Max(0, this.buttonBorderWidth) : 0;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // 画出附加元素的背景图（如按钮上的小图标）
            foreach (DuiBaseControl item in this.DUIControls)
            {
                Image image = item.BackgroundImage;
                if (image == null)
                {
                    continue;
                }
                Rectangle rect = new Rectangle(item.Location, item.Size);
                if (item.BackgroundImageLayout == ImageLayout.Center)
                {
                    rect = new Rectangle(rect.X + (rect.Width - image.Width) / 2, rect.Y + (rect.Height - image.Height) / 2, image.Width, image.Height);
                }
                e.Graphics.DrawImage(image, rect);
            }
        }
    }
}
