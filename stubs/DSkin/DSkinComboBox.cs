// Stand-in for the DSkin UI library (not served by any registry): only the members this project uses, built on Windows Forms.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DSkin.Controls
{
    /// <summary>
    /// 下拉选择框：普通只选不输的 ComboBox，Items 里放 DuiLabel（显示它的 Text）；
    /// 外观属性只保存数值
    /// </summary>
    public class DSkinComboBox : ComboBox
    {
        public DSkinComboBox()
        {
            this.DropDownStyle = ComboBoxStyle.DropDownList;
            this.InnerListBox = new DSkinComboBoxListBox();
            this.ToolStripDropDown = new DSkinComboBoxDropDown();
        }

        public bool AdaptImage { get; set; }

        public bool AutoDrawSelecedItem { get; set; }

        public Color BaseColor { get; set; }

        public Color ButtonBorderColor { get; set; }

        public int ButtonBorderWidth { get; set; }

        public DialogResult DialogResult { get; set; }

        public Color HoverColor { get; set; }

        public Image HoverImage { get; set; }

        public DSkinComboBoxListBox InnerListBox { get; private set; }

        public bool IsDrawText { get; set; }

        public bool IsPureColor { get; set; }

        public Color ItemHoverBackColor { get; set; }

        public Image NormalImage { get; set; }

        public int PaddingLeft { get; set; }

        public Color PressColor { get; set; }

        public Image PressedImage { get; set; }

        public int Radius { get; set; }

        public bool ShowArrow { get; set; }

        public bool ShowButtonBorder { get; set; }

        public ContentAlignment TextAlign { get; set; }

        public int TextPadding { get; set; }

        public DSkinComboBoxDropDown ToolStripDropDown { get; private set; }
    }

    /// <summary>
    /// 下拉框内部列表的设计器设置（只保存数值）
    /// </summary>
    public class DSkinComboBoxListBox : ISupportInitialize
    {
        public Point Location { get; set; }

        public string Name { get; set; }

        public Size Size { get; set; }

        public int TabIndex { get; set; }

        public double Value { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    /// <summary>
    /// 下拉框弹出层的设计器设置（只保存数值）
    /// </summary>
    public class DSkinComboBoxDropDown
    {
        public Color BorderColor { get; set; }

        public ToolStripLayoutStyle LayoutStyle { get; set; }

        public Size MinimumSize { get; set; }

        public string Name { get; set; }

        public bool Resizable { get; set; }

        public Color ResizeGridColor { get; set; }

        public Size ResizeGridSize { get; set; }

        public Size Size { get; set; }

        public ResizeGridLocation WhereIsResizeGrid { get; set; }
    }
}
