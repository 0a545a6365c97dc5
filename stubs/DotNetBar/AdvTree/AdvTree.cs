// Stand-in for the DotNetBar UI library (not served by any registry): only the members this project uses, built on Windows Forms.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevComponents.DotNetBar;

namespace DevComponents.AdvTree
{
    /// <summary>
    /// 树：Windows Forms 的 TreeView，节点是 Node；用户点击节点时先选中它，再触发 NodeClick
    /// </summary>
    public class AdvTree : TreeView, ISupportInitialize
    {
        private readonly ElementStyle backgroundStyle = new ElementStyle();
        private readonly List<ElementStyle> styles = new List<ElementStyle>();
        private NodeCollection nodes;

        public AdvTree()
        {
            //焦点不在树上时也显示选中的节点
            HideSelection = false;
        }

        /// <summary>
        /// BackgroundStyle, NodeStyle and Styles are only held here. The library's AdvTree paints
        /// its background and nodes from these element styles, but this one keeps the plain
        /// TreeView look.
        /// </summary>
        public ElementStyle BackgroundStyle
        {
            get { return backgroundStyle; }
        }

        public NodeConnector NodesConnector { get; set; }

        public ElementStyle NodeStyle { get; set; }

        public List<ElementStyle> Styles
        {
            get { return styles; }
        }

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

        public new Node SelectedNode
        {
            get { return base.SelectedNode as Node; }
            set { base.SelectedNode = value; }
        }

        /// <summary>
        /// 选中节点在它所在那一层中的序号（没有选中为 -1）；
        /// 设置时选中同一层（没有选中节点时为第一层）中该序号的节点
        /// </summary>
        public int SelectedIndex
        {
            get { return base.SelectedNode == null ? -1 : base.SelectedNode.Index; }
            set
            {
                TreeNode current = base.SelectedNode;
                TreeNodeCollection level = current == null || current.Parent == null ? base.Nodes : current.Parent.Nodes;
                base.SelectedNode = value >= 0 && value < level.Count ? level[value] : null;
            }
        }

        /// <summary>
        /// 用户点击节点时发生，此时 SelectedNode 已是被点击的节点
        /// </summary>
        public event TreeNodeMouseEventHandler NodeClick;

        /// <summary>
        /// 在整棵树中找 DataKey（按字符串比较）等于 dataKey 的节点，找不到返回 null
        /// </summary>
        public Node FindNodeByDataKey(object dataKey)
        {
            return findNode(base.Nodes, Convert.ToString(dataKey));
        }

        private static Node findNode(TreeNodeCollection items, string key)
        {
            foreach (TreeNode item in items)
            {
                Node node = item as Node;
                if (node != null && Convert.ToString(node.DataKey) == key)
                {
                    return node;
                }
                Node found = findNode(item.Nodes, key);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            // The connector colour is copied to TreeView.LineColor only once, at this point. In
            // the library the connector draws the lines itself, but here a LineColor set after
            // EndInit is never picked up.
            if (NodesConnector != null && !NodesConnector.LineColor.IsEmpty)
            {
                LineColor = NodesConnector.LineColor;
            }
        }

        protected override void OnNodeMouseClick(TreeNodeMouseClickEventArgs e)
        {
            base.OnNodeMouseClick(e);
            Node node = e.Node as Node;
            if (node == null || e.Button != MouseButtons.Left)
            {
                return;
            }
            //点在展开/折叠按钮上不算点击节点
            if (HitTest(e.Location).Location == TreeViewHitTestLocations.PlusMinus)
            {
                return;
            }
            SelectedNode = node;
            if (NodeClick != null)
            {
                NodeClick(this, new TreeNodeMouseEventArgs(node));
            }
        }
    }
}
