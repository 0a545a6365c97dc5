// Stand-in for the DotNetBar UI library (not served by any registry): only the members this project uses, built on Windows Forms.
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    /// <summary>
    /// 按钮：Windows Forms 的 Button，ColorTable、Style 只保存设置的值
    /// </summary>
    public class ButtonX : Button
    {
        public eButtonColor ColorTable { get; set; }

        public eDotNetBarStyle Style { get; set; }
    }
}
