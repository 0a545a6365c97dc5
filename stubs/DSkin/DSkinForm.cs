// Stand-in for the DSkin UI library (not served by any registry): only the members this project uses, built on Windows Forms.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DSkin.Forms
{
    /// <summary>
    /// 窗体拖动方式
    /// </summary>
    public enum MoveModes
    {
        Title,
        OnlyForm
    }

    /// <summary>
    /// 窗体显示动画
    /// </summary>
    public enum AnimationTypes
    {
        MixFormIn
    }

    /// <summary>
    /// 标题栏按钮（关闭、最大化、最小化、还原）的图片和大小
    /// </summary>
    public class DSkinFormBox
    {
        public Image HoverImage { get; set; }

        public Image NormalImage { get; set; }

        public Image PressImage { get; set; }

        public Size Size { get; set; }
    }

    /// <summary>
    /// 皮肤窗体：普通 Form，使用系统标题栏和边框；皮肤相关的设计器属性只保存数值
    /// </summary>
    public class DSkinForm : Form
    {
        private Padding padding;

        public DSkinForm()
        {
            this.CloseBox = new DSkinFormBox();
            this.MaxBox = new DSkinFormBox();
            this.MinBox = new DSkinFormBox();
            this.NormalBox = new DSkinFormBox();
        }

        public AnimationTypes AnimationType { get; set; }

        public Color BorderColor { get; set; }

        public int BorderWidth { get; set; }

        public bool CanResize { get; set; }

        public Point CaptionOffset { get; set; }

        public DSkinFormBox CloseBox { get; private set; }

        public bool DoubleClickMaximized { get; set; }

        public bool DrawIcon { get; set; }

        public bool EnableAnimation { get; set; }

        public Rectangle IconRectangle { get; set; }

        public bool IsLayeredWindowForm { get; set; }

        public DSkinFormBox MaxBox { get; private set; }

        public DSkinFormBox MinBox { get; private set; }

        public MoveModes MoveMode { get; set; }

        public DSkinFormBox NormalBox { get; private set; }

        public bool ShowShadow { get; set; }

        /// <summary>
        /// 负的内边距原本用来把内容拉到自绘标题栏上；这里用系统标题栏，只应用非负的部分
        /// </summary>
        public new Padding Padding
        {
            get { return this.padding; }
            set
            {
                this.padding = value;
                base.Padding = new Padding(Math.Max(0, value.Left), Math.Max(0, value.Top), Math.Max(0, value.Right), Math.Max(0, value.Bottom));
            }
        }
    }
}
