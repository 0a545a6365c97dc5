// Stand-in for the DotNetBar UI library (not served by any registry): only the members this project uses, built on Windows Forms.
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    /// <summary>
    /// 分隔条：Windows Forms 的 Splitter，颜色和配色方案项只保存设置的值
    /// </summary>
    public class ExpandableSplitter : Splitter
    {
        /// <summary>
        /// None of these colours or scheme parts is ever drawn. The library's splitter paints its
        /// gradient, grip and expand button from them, while this one paints as a plain Splitter.
        /// </summary>
        public Color BackColor2 { get; set; }

        public eColorSchemePart BackColor2SchemePart { get; set; }

        public eColorSchemePart BackColorSchemePart { get; set; }

        public Color ExpandFillColor { get; set; }

        public eColorSchemePart ExpandFillColorSchemePart { get; set; }

        public Color ExpandLineColor { get; set; }

        public eColorSchemePart ExpandLineColorSchemePart { get; set; }

        public Color GripDarkColor { get; set; }

        public eColorSchemePart GripDarkColorSchemePart { get; set; }

        public Color GripLightColor { get; set; }

        public eColorSchemePart GripLightColorSchemePart { get; set; }

        public Color HotBackColor { get; set; }

        public Color HotBackColor2 { get; set; }

        public eColorSchemePart HotBackColor2SchemePart { get; set; }

        public eColorSchemePart HotBackColorSchemePart { get; set; }

        public Color HotExpandFillColor { get; set; }

        public eColorSchemePart HotExpandFillColorSchemePart { get; set; }

        public Color HotExpandLineColor { get; set; }

        public eColorSchemePart HotExpandLineColorSchemePart { get; set; }

        public Color HotGripDarkColor { get; set; }

        public eColorSchemePart HotGripDarkColorSchemePart { get; set; }

        public Color HotGripLightColor { get; set; }

        public eColorSchemePart HotGripLightColorSchemePart { get; set; }

        public eSplitterStyle Style { get; set; }
    }
}
