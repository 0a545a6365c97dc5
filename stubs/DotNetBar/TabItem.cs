// Stand-in for the DotNetBar UI library (not served by any registry): only the members this project uses, built on Windows Forms.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    /// <summary>
    /// 选项卡：TabControl.Tabs 中的一项，选中时显示 AttachedControl
    /// </summary>
    public class TabItem : Component
    {
        internal TabControl owner;
        private string text;

        public TabItem(IContainer container)
        {
            container.Add(this);
        }

        public Control AttachedControl { get; set; }

        public string Name { get; set; }

        public string Text
        {
            get { return text; }
            set
            {
                text = value;
                if (owner != null)
                {
                    owner.Invalidate();
                }
            }
        }

        public bool IsSelected
        {
            get { return owner != null && owner.Tabs.IndexOf(this) == owner.SelectedTabIndex; }
        }

        /// <summary>
        /// 用户点击该选项卡时发生（此时它已是选中的选项卡）
        /// </summary>
        public event EventHandler Click;

        internal void raiseClick()
        {
            if (Click != null)
            {
                Click(this, EventArgs.Empty);
            }
        }
    }
}
