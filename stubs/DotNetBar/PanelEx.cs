// Stand-in for the DotNetBar UI library (not served by any registry): only the members this project uses, built on Windows Forms.
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    /// <summary>
    /// 面板：Windows Forms 的 Panel，按 Style 画背景（BackColor1/BackColor2 的颜色）和边框
    /// </summary>
    public class PanelEx : Panel
    {
        private readonly ItemStyle style = new ItemStyle();

        public PanelEx()
        {
            ResizeRedraw = true;
        }

        public Color CanvasColor { get; set; }

        public eDotNetBarStyle ColorSchemeStyle { get; set; }

        public Color DisabledBackColor { get; set; }

        public ItemStyle Style
        {
            get { return style; }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
            style.paint(e.Graphics, ClientRectangle);
        }
    }
}
