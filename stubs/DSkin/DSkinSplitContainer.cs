// Stand-in for the DSkin UI library (not served by any registry): only the members this project uses, built on Windows Forms.
using System.Windows.Forms;

namespace DSkin.Controls
{
    /// <summary>
    /// 分隔容器：普通 SplitContainer
    /// </summary>
    public class DSkinSplitContainer : SplitContainer
    {
    }
}
