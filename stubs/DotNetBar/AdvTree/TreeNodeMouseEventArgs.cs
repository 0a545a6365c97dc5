// Stand-in for the DotNetBar UI library (not served by any registry): only the members this project uses, built on Windows Forms.
using System;

namespace DevComponents.AdvTree
{
    public delegate void TreeNodeMouseEventHandler(object sender, TreeNodeMouseEventArgs e);

    /// <summary>
    /// AdvTree.NodeClick 的参数：被点击的节点
    /// </summary>
    public class TreeNodeMouseEventArgs : EventArgs
    {
        private readonly Node node;

        public TreeNodeMouseEventArgs(Node node)
        {
            this.node = node;
        }

        public Node Node
        {
            get { return node; }
        }
    }
}
