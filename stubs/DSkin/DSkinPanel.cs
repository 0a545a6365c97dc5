// Stand-in for the DSkin UI library (not served by any registry): only the members this project uses, built on Windows Forms.
using System.Drawing;
using System.Windows.Forms;

namespace DSkin.Controls
{
    /// <summary>
    /// 面板：普通 Panel，RightBottom 只保存数值
    /// </summary>
    public class DSkinPanel : Panel
    {
        public Image RightBottom { get; set; }
    }
}
