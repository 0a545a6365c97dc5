// Stand-in for the DotNetBar UI library (not served by any registry): only the members this project uses, built on Windows Forms.
using System.Windows.Forms;

namespace DevComponents.AdvTree
{
    /// <summary>
    /// 树节点：Windows Forms 的 TreeNode，带 DataKey，子节点也是 Node
    /// </summary>
    public class Node : TreeNode
    {
        private NodeCollection nodes;

        public object DataKey { get; set; }

        public new NodeCollection Nodes
        {
            get
            {
                if (nodes == null)
                {
                    nodes = new NodeCollection(base.Nodes);
                }
                return nodes;
            }
        }

        public bool Expanded
        {
            get { return IsExpanded; }
            set
            {
                if (value)
                {
                    Expand();
                }
                else
                {
                    Collapse();
                }
            }
        }
    }

    /// <summary>
    /// Node 的集合（包着 TreeView/TreeNode 自己的节点集合）
    /// </summary>
    public class NodeCollection
    {
        private readonly TreeNodeCollection nodes;

        internal NodeCollection(TreeNodeCollection nodes)
        {
            this.nodes = nodes;
        }

        public int Count
        {
            get { return nodes.Count; }
        }

        public Node this[int index]
        {
            get { return (Node)nodes[index]; }
        }

        public void Add(Node node)
        {
            nodes.Add(node);
        }
    }
}
