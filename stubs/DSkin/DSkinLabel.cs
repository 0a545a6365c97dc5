// Stand-in for the DSkin UI library (not served by any registry): only the members this project uses, built on Windows Forms.
using System.Windows.Forms;

namespace DSkin.Controls
{
    /// <summary>
    /// 标签：普通 Label
    /// </summary>
    public class DSkinLabel : Label
    {
    }
}
