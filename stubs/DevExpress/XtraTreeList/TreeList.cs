// Stand-in for DevExpress.XtraTreeList.TreeList (DevExpress WinForms): a System.Windows.Forms.TreeView
// whose node text joins the values of the visible columns, with a caption above it and a summary
// footer under it.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
    public enum FilterMode { Default, Standard, Smart, Extended, ParentBranch, EntireBranch, Matches }

    public enum SummaryItemType { Sum, Max, Min, Count, Average, Custom, None }

    public delegate void FocusedNodeChangedEventHandler(object sender, FocusedNodeChangedEventArgs e);

    public class FocusedNodeChangedEventArgs : EventArgs
    {
        public FocusedNodeChangedEventArgs(TreeListNode oldNode, TreeListNode node)
        {
            OldNode = oldNode;
            Node = node;
        }

        public TreeListNode OldNode { get; }
        public TreeListNode Node { get; }
    }

    public class TreeListAppearanceCollection
    {
        public AppearanceObject FocusedCell { get; } = new AppearanceObject();
        public AppearanceObject FocusedRow { get; } = new AppearanceObject();
        public AppearanceObject SelectedRow { get; } = new AppearanceObject();
    }

    public class TreeListOptionsView
    {
        internal Action Changed;
        private bool showCaption;
        private bool showSummaryFooter;

        public bool ShowCaption { get => showCaption; set { showCaption = value; Changed?.Invoke(); } }
        public bool ShowSummaryFooter { get => showSummaryFooter; set { showSummaryFooter = value; Changed?.Invoke(); } }
    }

    public class TreeListOptionsFilter
    {
        public FilterMode FilterMode { get; set; }
        public bool AllowFilterEditor { get; set; }
    }

    public class TreeListOptionsBehavior
    {
        public bool EnableFiltering { get; set; }
    }

    public class TreeList : UserControl, ISupportInitialize
    {
        private readonly TreeView treeView = new TreeView { Dock = DockStyle.Fill, HideSelection = false };
        private readonly Label captionLabel = new Label { Dock = DockStyle.Top, Height = 20, TextAlign = System.Drawing.ContentAlignment.MiddleCenter, Visible = false };
        private readonly Label footerLabel = new Label { Dock = DockStyle.Bottom, Height = 20, Visible = false };
        private TreeListNode focusedNode;
        private string caption;

        public TreeList()
        {
            Controls.Add(treeView);
            Controls.Add(captionLabel);
            Controls.Add(footerLabel);
            Nodes = new TreeListNodes(this, treeView.Nodes);
            OptionsView.Changed = UpdateFooter;
            Columns.Changed = () => { foreach (var node in AllNodes(Nodes)) node.TreeNode.Text = TextOf(node); UpdateFooter(); };
            treeView.AfterSelect += (s, e) => FocusNode(e.Node?.Tag as TreeListNode);
            // A right click focuses the node under the mouse, so a context menu works on it.
            treeView.NodeMouseClick += (s, e) => { if (e.Button == MouseButtons.Right) treeView.SelectedNode = e.Node; };
        }

        public TreeListAppearanceCollection Appearance { get; } = new TreeListAppearanceCollection();
        public TreeListOptionsView OptionsView { get; } = new TreeListOptionsView();
        /// <summary>
        /// The filter and filtering options are kept but never read, so nothing is ever filtered,
        /// unlike the DevExpress TreeList, which filters its nodes by them.
        /// </summary>
        public TreeListOptionsFilter OptionsFilter { get; } = new TreeListOptionsFilter();
        public TreeListOptionsBehavior OptionsBehavior { get; } = new TreeListOptionsBehavior();
        public TreeListColumnCollection Columns { get; } = new TreeListColumnCollection();
        public TreeListNodes Nodes { get; }

        public string Caption
        {
            get => caption;
            set { caption = value; UpdateFooter(); }
        }

        public TreeListNode FocusedNode
        {
            get => focusedNode;
            set => treeView.SelectedNode = value?.TreeNode;
        }

        public event FocusedNodeChangedEventHandler FocusedNodeChanged;

        /// <summary>Adds a node under the parent (a root node when the parent is null).</summary>
        public TreeListNode AppendNode(object nodeData, TreeListNode parentNode)
        {
            var node = new TreeListNode(this, parentNode);
            if (nodeData is object[] values)
                for (int i = 0; i < values.Length && i < Columns.Count; i++)
                    node.SetValue(Columns[i], values[i]);
            (parentNode?.Nodes ?? Nodes).TreeNodes.Add(node.TreeNode);
            node.TreeNode.Text = TextOf(node);
            UpdateFooter();
            return node;
        }

        public void BeginInit() => treeView.BeginUpdate();

        public void EndInit() => treeView.EndUpdate();

        /// <summary>After nodes are removed the focused node may be gone; the footer is worked out again.</summary>
        internal void NodesCleared()
        {
            if (treeView.SelectedNode == null)
                focusedNode = null;
            UpdateFooter();
        }

        private void FocusNode(TreeListNode node)
        {
            if (node == focusedNode)
                return;
            var old = focusedNode;
            focusedNode = node;
            FocusedNodeChanged?.Invoke(this, new FocusedNodeChangedEventArgs(old, node));
        }

        private IEnumerable<TreeListColumn> ShownColumns => Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex);

        private string TextOf(TreeListNode node) => string.Join("  ", ShownColumns.Select(c => Convert.ToString(node.GetValue(c))));

        private static IEnumerable<TreeListNode> AllNodes(TreeListNodes nodes) => nodes.SelectMany(n => new[] { n }.Concat(AllNodes(n.Nodes)));

        /// <summary>Redraws the node's text and puts it back in the order of the sorted column.</summary>
        internal void NodeValueChanged(TreeListNode node)
        {
            node.TreeNode.Text = TextOf(node);
            // Only the first column with a sort order counts, unlike DevExpress, where nodes can
            // be sorted by several columns in turn.
            var sortColumn = Columns.FirstOrDefault(c => c.SortOrder != SortOrder.None);
            var siblings = node.TreeNode.Parent?.Nodes ?? (node.TreeNode.TreeView != null ? treeView.Nodes : null);
            if (sortColumn == null || siblings == null)
                return;
            var key = node.GetValue(sortColumn);
            siblings.Remove(node.TreeNode);
            int index = 0;
            while (index < siblings.Count && Compare(((TreeListNode)siblings[index].Tag).GetValue(sortColumn), key, sortColumn.SortOrder) <= 0)
                index++;
            siblings.Insert(index, node.TreeNode);
        }

        private static int Compare(object a, object b, SortOrder order)
        {
            int result = a is IComparable ca && b != null && a.GetType() == b.GetType()
                ? ca.CompareTo(b)
                : string.Compare(Convert.ToString(a), Convert.ToString(b), StringComparison.CurrentCulture);
            return order == SortOrder.Descending ? -result : result;
        }

        /// <summary>Shows the caption and the footer summaries (worked out over the root nodes).</summary>
        internal void UpdateFooter()
        {
            captionLabel.Text = caption;
            captionLabel.Visible = OptionsView.ShowCaption;
            var parts = new List<string>();
            foreach (var column in Columns.Where(c => c.SummaryFooter != SummaryItemType.None))
            {
                var values = Nodes.Select(n => n.GetValue(column)).Where(v => v != null).ToList();
                object result;
                switch (column.SummaryFooter)
                {
                    case SummaryItemType.Count: result = Nodes.Count; break;
                    case SummaryItemType.Sum: result = values.Sum(v => Convert.ToDecimal(v)); break;
                    case SummaryItemType.Max: result = values.Count > 0 ? values.Max(v => Convert.ToDecimal(v)) : 0m; break;
                    case SummaryItemType.Min: result = values.Count > 0 ? values.Min(v => Convert.ToDecimal(v)) : 0m; break;
                    case SummaryItemType.Average: result = values.Count > 0 ? values.Average(v => Convert.ToDecimal(v)) : 0m; break;
                    default: continue;
                }
                parts.Add(string.Format(string.IsNullOrEmpty(column.SummaryFooterStrFormat) ? "{0}" : column.SummaryFooterStrFormat, result));
            }
            footerLabel.Text = string.Join("    ", parts);
            footerLabel.Visible = OptionsView.ShowSummaryFooter;
        }
    }
}
