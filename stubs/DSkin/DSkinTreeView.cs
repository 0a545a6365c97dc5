// Stand-in for the DSkin UI library (not served by any registry): only the members this project uses, built on Windows Forms.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DSkin.Common;

namespace DSkin.Controls
{
    /// <summary>
    /// 树：普通 TreeView，Nodes 是 DSkinTreeViewNode 的集合并与真正的节点集合同步，
    /// 所以 AfterSelect、NodeMouseClick、SelectedNode 照常可用；IconSize 只保存数值
    /// </summary>
    public class DSkinTreeView : TreeView, ISupportInitialize
    {
        public DSkinTreeView()
        {
            this.Nodes = new TreeNodeList(base.Nodes);
        }

        public new Collection<DSkinTreeViewNode> Nodes { get; private set; }

        public Size IconSize { get; set; }

        public bool ShowCheckBox
        {
            get { return this.CheckBoxes; }
            set { this.CheckBoxes = value; }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    /// <summary>
    /// 树节点：普通 TreeNode，子节点集合同 DSkinTreeView.Nodes；图标、复选框和字体只保存数值
    /// </summary>
    public class DSkinTreeViewNode : TreeNode
    {
        public DSkinTreeViewNode()
        {
            this.Nodes = new TreeNodeList(base.Nodes);
        }

        public new Collection<DSkinTreeViewNode> Nodes { get; private set; }

        public Image CheckBoxCheckedNormal { get; set; }

        public CheckState CheckState { get; set; }

        public Font Font { get; set; }

        public Image Icon { get; set; }

        public bool ShowCheckBox { get; set; }

        public bool ShowIcon { get; set; }
    }

    /// <summary>
    /// 增删改时同步到真正的 TreeNodeCollection
    /// </summary>
    internal class TreeNodeList : Collection<DSkinTreeViewNode>
    {
        private readonly TreeNodeCollection treeNodes;

        public TreeNodeList(TreeNodeCollection treeNodes)
        {
            this.treeNodes = treeNodes;
        }

        protected override void InsertItem(int index, DSkinTreeViewNode item)
        {
            // 先加入真正的集合：节点已属于别的树时在这里出错，两边保持一致
            this.treeNodes.Insert(index, item);
            base.InsertItem(index, item);
        }
    }
}
