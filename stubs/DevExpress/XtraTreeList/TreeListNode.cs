// Stand-in for DevExpress.XtraTreeList.Nodes.TreeListNode (DevExpress WinForms): a node of a TreeList,
// kept on a System.Windows.Forms.TreeNode, with one value per column.
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Columns;

namespace DevExpress.XtraTreeList.Nodes
{
    public class TreeListNode
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        internal TreeListNode(TreeList treeList, TreeListNode parentNode)
        {
            TreeList = treeList;
            ParentNode = parentNode;
            TreeNode = new TreeNode { Tag = this };
            Nodes = new TreeListNodes(treeList, TreeNode.Nodes);
        }

        internal TreeNode TreeNode { get; }
        public TreeList TreeList { get; }
        public TreeListNode ParentNode { get; }
        public TreeListNodes Nodes { get; }
        public object Tag { get; set; }

        private static string Key(object columnID) => columnID is TreeListColumn column ? column.FieldName : columnID?.ToString();

        public object GetValue(object columnID) => values.TryGetValue(Key(columnID) ?? string.Empty, out var value) ? value : null;

        /// <summary>Sets the node's value for a column (the column itself or its field name).</summary>
        public void SetValue(object columnID, object value)
        {
            values[Key(columnID) ?? string.Empty] = value;
            TreeList.NodeValueChanged(this);
        }
    }

    /// <summary>The child nodes of a node, or the root nodes of a TreeList.</summary>
    public class TreeListNodes : IEnumerable<TreeListNode>
    {
        private readonly TreeList treeList;
        private readonly TreeNodeCollection treeNodes;

        internal TreeListNodes(TreeList treeList, TreeNodeCollection treeNodes)
        {
            this.treeList = treeList;
            this.treeNodes = treeNodes;
        }

        internal TreeNodeCollection TreeNodes => treeNodes;

        public int Count => treeNodes.Count;

        public TreeListNode this[int index] => (TreeListNode)treeNodes[index].Tag;

        public void Clear()
        {
            treeNodes.Clear();
            treeList.NodesCleared();
        }

        public IEnumerator<TreeListNode> GetEnumerator() => treeNodes.Cast<TreeNode>().Select(n => (TreeListNode)n.Tag).GetEnumerator();

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
