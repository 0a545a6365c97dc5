// Stand-in for the DotNetBar UI library (not served by any registry): only the members this project uses, built on Windows Forms.
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    /// <summary>
    /// 标签：Windows Forms 的 Label，BackgroundStyle 只保存设置的值
    /// </summary>
    public class LabelX : Label
    {
        private readonly ElementStyle backgroundStyle = new ElementStyle();

        public ElementStyle BackgroundStyle
        {
            get { return backgroundStyle; }
        }
    }
}
