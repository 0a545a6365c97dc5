// Stand-in for the DotNetBar UI library (not served by any registry): only the members this project uses, built on Windows Forms.
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    /// <summary>
    /// 选项卡的内容面板：Windows Forms 的 Panel，TabControl 只显示选中选项卡的面板
    /// </summary>
    public class TabControlPanel : Panel
    {
        private readonly ItemStyle style = new ItemStyle();

        public TabControlPanel()
        {
            ResizeRedraw = true;
        }

        public eDotNetBarStyle ColorSchemeStyle { get; set; }

        public Color DisabledBackColor { get; set; }

        public ItemStyle Style
        {
            get { return style; }
        }

        public TabItem TabItem { get; set; }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
            style.paint(e.Graphics, ClientRectangle);
        }
    }
}
