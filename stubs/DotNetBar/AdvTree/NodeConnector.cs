// Stand-in for the DotNetBar UI library (not served by any registry): only the members this project uses, built on Windows Forms.
using System.Drawing;

namespace DevComponents.AdvTree
{
    /// <summary>
    /// 节点连线：AdvTree 在 EndInit 时把 LineColor 用作树的连线颜色
    /// </summary>
    public class NodeConnector
    {
        public Color LineColor { get; set; }
    }
}
