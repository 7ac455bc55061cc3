// Stand-in for Telerik's WinForms controls (Telerik.WinControls.UI): RadListView on ListView and
// RadTreeView on TreeView.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls.Enumerations;

namespace Telerik.WinControls.UI
{
    #region list view
    public enum ListViewType { ListView, IconsView, DetailsView }
    public enum ListViewBestFitColumnMode { None, HeaderCells, DataCells, AllCells, AllCellsExceptHeader }
    public enum ListViewAutoSizeColumnsMode { None, Fill }

    public class ListViewDetailColumn
    {
        internal ColumnHeader header;
        public ListViewDetailColumn(string name) : this(name, name) { }
        public ListViewDetailColumn(string name, string headerText) { Name = name; FieldName = name; HeaderText = headerText; }
        public string Name { get; set; }
        public string FieldName { get; set; }
        public string HeaderText { get => headerText; set { headerText = value; if (header != null) header.Text = value; } }
        private string headerText;
        public float Width { get => header?.Width ?? width; set { width = value; if (header != null) header.Width = (int)value; } }
        private float width = 100;
        /// <summary>
        /// Visible is only stored. RebuildColumns still adds a header for a hidden column, so the
        /// column stays on screen, unlike Telerik, which hides it.
        /// </summary>
        public bool Visible { get; set; } = true;
        public float MinWidth { get; set; }
        /// <summary>
        /// In this stub BestFit does something only while the view is DetailsView, because a header
        /// exists only then; in any other view it does nothing. Telerik resizes the column to fit
        /// its content.
        /// </summary>
        public void BestFit() { header?.AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent); }
        public ListViewBestFitColumnMode AutoSizeMode { get; set; }
        public object Tag { get; set; }
        public RadListView Owner { get; internal set; }
        public override string ToString() => Name;
    }

    public class ListViewColumnCollection : Collection<ListViewDetailColumn>
    {
        private readonly RadListView owner;
        internal ListViewColumnCollection(RadListView owner) { this.owner = owner; }
        public ListViewDetailColumn this[string name] => this.FirstOrDefault(c => c.Name == name);
        public void Add(string name) => Add(new ListViewDetailColumn(name));
        public void Add(string name, string header) => Add(new ListViewDetailColumn(name, header));
        public void AddRange(params ListViewDetailColumn[] columns) { foreach (var c in columns) Add(c); }
        public bool Contains(string name) => this.Any(c => c.Name == name);
        protected override void InsertItem(int index, ListViewDetailColumn item) { base.InsertItem(index, item); item.Owner = owner; owner.RebuildColumns(); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); owner.RebuildColumns(); }
        protected override void ClearItems() { base.ClearItems(); owner.RebuildColumns(); }
    }

    /// <summary>An entry of a RadListView (shown as a ListViewItem).</summary>
    public class ListViewDataItem : INotifyPropertyChanged
    {
        internal ListViewItem lvi;
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();
        private string text;
        private ToggleState checkState;
        public event PropertyChangedEventHandler PropertyChanged;
        public ListViewDataItem() { }
        public ListViewDataItem(string text) { Text = text; }
        public ListViewDataItem(object value) { Value = value; Text = Convert.ToString(value); }
        public ListViewDataItem(string text, string[] values) { Text = text; for (int i = 0; i < values.Length; i++) this[i] = values[i]; }
        public RadListView Owner { get; internal set; }
        public RadListView ListView => Owner;
        public string Text { get => text; set { text = value; if (lvi != null) lvi.Text = value ?? ""; OnPropertyChanged(nameof(Text)); } }
        public object Value { get; set; }
        public object Tag { get; set; }
        public object DataBoundItem { get; internal set; }
        /// <summary>
        /// Image, Font, ForeColor and BackColor are only stored in this stub and never reach the
        /// shown ListViewItem, whereas Telerik draws the item with them.
        /// </summary>
        public Image Image { get => image; set { image = value; } }
        private Image image;
        public Font Font { get; set; }
        public Color ForeColor { get; set; }
        public Color BackColor { get; set; }
        public bool Enabled { get; set; } = true;
        public bool Visible { get; set; } = true;
        public bool Selected { get => lvi?.Selected ?? false; set { if (lvi != null) lvi.Selected = value; } }
        public bool Current => Owner?.SelectedItem == this;
        public ToggleState CheckState
        {
            get => lvi != null && Owner != null && Owner.ShowCheckBoxes ? (lvi.Checked ? ToggleState.On : ToggleState.Off) : checkState;
            set { checkState = value; if (lvi != null && lvi.Checked != (value == ToggleState.On)) lvi.Checked = value == ToggleState.On; OnPropertyChanged(nameof(CheckState)); }
        }
        public bool Checked { get => CheckState == ToggleState.On; set => CheckState = value ? ToggleState.On : ToggleState.Off; }
        public object this[string column]
        {
            get
            {
                if (values.TryGetValue(column, out var v)) return v;
                return DataBoundItem != null ? ListBinding.GetMember(DataBoundItem, Owner?.Columns[column]?.FieldName ?? column) : null;
            }
            set { values[column] = value; Owner?.UpdateItem(this); }
        }
        public object this[int index]
        {
            get { var c = Owner != null && index < Owner.Columns.Count ? Owner.Columns[index].Name : index.ToString(); return this[c]; }
            set { var c = Owner != null && index < Owner.Columns.Count ? Owner.Columns[index].Name : index.ToString(); this[c] = value; }
        }
        internal object ValueAt(int index, ListViewDetailColumn col) => col != null ? this[col.Name] : (values.TryGetValue(index.ToString(), out var v) ? v : null);
        protected void OnPropertyChanged(string name) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        public override string ToString() => Text;
    }

    public class ListViewDataItemCollection : Collection<ListViewDataItem>
    {
        private readonly RadListView owner;
        internal ListViewDataItemCollection(RadListView owner) { this.owner = owner; }
        public ListViewDataItem Add(string text) { var i = new ListViewDataItem(text); Add(i); return i; }
        /// <summary>Adds an item (without this, Add(item) would bind to Add(params object[]) and call itself).</summary>
        public new void Add(ListViewDataItem item) => base.Add(item);
        public ListViewDataItem Add(params object[] values)
        {
            var i = new ListViewDataItem();
            Add(i);
            for (int k = 0; k < values.Length; k++) i[k] = values[k];
            i.Text = Convert.ToString(values.FirstOrDefault());
            return i;
        }
        public void AddRange(params ListViewDataItem[] items) { foreach (var i in items) Add(i); }
        protected override void InsertItem(int index, ListViewDataItem item) { base.InsertItem(index, item); item.Owner = owner; owner.InsertItemView(index, item); }
        protected override void RemoveItem(int index)
        {
            var it = this[index];
            var a = new ListViewItemCancelEventArgs(it);
            owner.OnItemRemoving(a);
            if (a.Cancel) return;
            base.RemoveItem(index); owner.RemoveItemView(it); it.Owner = null;
            owner.OnItemRemoved(new ListViewItemEventArgs(it));
        }
        protected override void ClearItems() { base.ClearItems(); owner.ClearItemViews(); }
    }

    public class ListViewItemEventArgs : EventArgs
    {
        public ListViewDataItem Item { get; }
        public ListViewItemEventArgs(ListViewDataItem item) { Item = item; }
    }
    public delegate void ListViewItemEventHandler(object sender, ListViewItemEventArgs e);
    public class ListViewItemCancelEventArgs : CancelEventArgs
    {
        public ListViewDataItem Item { get; }
        public ListViewItemCancelEventArgs(ListViewDataItem item) { Item = item; }
    }
    public delegate void ListViewItemCancelEventHandler(object sender, ListViewItemCancelEventArgs e);
    public class ListViewItemEditingEventArgs : CancelEventArgs
    {
        public ListViewDataItem Item { get; }
        public ListViewItemEditingEventArgs(ListViewDataItem item) { Item = item; }
    }
    public delegate void ListViewItemEditingEventHandler(object sender, ListViewItemEditingEventArgs e);
    public class ListViewItemEditedEventArgs : EventArgs
    {
        public ListViewDataItem Item { get; }
        /// <summary>
        /// The stub never sets Editor, so ItemEdited handlers always get null, unlike Telerik,
        /// which passes the editor that did the edit.
        /// </summary>
        public IInputEditor Editor { get; internal set; }
        public ListViewItemEditedEventArgs(ListViewDataItem item) { Item = item; }
    }
    public delegate void ListViewItemEditedEventHandler(object sender, ListViewItemEditedEventArgs e);
    public class ListViewColumnCreatingEventArgs : EventArgs
    {
        public ListViewDetailColumn Column { get; set; }
        public ListViewColumnCreatingEventArgs(ListViewDetailColumn column) { Column = column; }
    }
    public delegate void ListViewColumnCreatingEventHandler(object sender, ListViewColumnCreatingEventArgs e);
    public class ListViewCellElementCreatingEventArgs : EventArgs
    {
        public DetailListViewCellElement CellElement { get; set; }
        public ListViewCellElementCreatingEventArgs(DetailListViewCellElement cell) { CellElement = cell; }
    }
    public delegate void ListViewCellElementCreatingEventHandler(object sender, ListViewCellElementCreatingEventArgs e);
    public class ListViewItemValueChangedEventArgs : ListViewItemEventArgs { public ListViewItemValueChangedEventArgs(ListViewDataItem item) : base(item) { } }

    public class DetailListViewVisualItem : LightVisualElement
    {
        public ListViewDataItem Data { get; }
        public DetailListViewVisualItem(ListViewDataItem data) { Data = data; }
    }
    public class DetailListViewCellElement : LightVisualElement
    {
        public ListViewDetailColumn Data { get; protected set; }
        public DetailListViewVisualItem RowElement { get; protected set; }
        public virtual void Synchronize() { Text = Convert.ToString(RowElement?.Data?[Data.Name]); }
    }
    public class DetailListViewDataCellElement : DetailListViewCellElement
    {
        public DetailListViewDataCellElement(DetailListViewVisualItem owner, ListViewDetailColumn column) { RowElement = owner; Data = column; }
        public ListViewDataItem Row => RowElement?.Data;
    }

    /// <summary>A list view built on ListView; DetailsView shows columns, the other views the item texts.</summary>
    public partial class RadListView : ListView
    {
        private ListViewType viewType = ListViewType.ListView;
        private object dataSource;
        private readonly Dictionary<(ListViewDataItem, ListViewDetailColumn), DetailListViewCellElement> cells = new Dictionary<(ListViewDataItem, ListViewDetailColumn), DetailListViewCellElement>();
        public event ListViewItemEventHandler ItemMouseDoubleClick;
        public event ListViewItemEventHandler ItemMouseClick;
        public event ListViewItemCancelEventHandler ItemRemoving;
        public event ListViewItemEventHandler ItemRemoved;
        public event ListViewItemEditingEventHandler ItemEditing;
        public event ListViewItemEditedEventHandler ItemEdited;
        public event ListViewColumnCreatingEventHandler ColumnCreating;
        public event ListViewCellElementCreatingEventHandler CellCreating;
        public event EventHandler SelectedItemChanged;
        public event ListViewItemEventHandler ItemCheckedChanged;

        public RadListView()
        {
            Columns = new ListViewColumnCollection(this);
            Items = new ListViewDataItemCollection(this);
            View = View.List;
            FullRowSelect = true;
            HideSelection = false;
            base.MultiSelect = false;
        }
        protected virtual void CreateChildItems(RadElement parent) { }
        public new ListViewColumnCollection Columns { get; }
        public new ListViewDataItemCollection Items { get; }
        public ListViewType ViewType { get => viewType; set { viewType = value; View = value == ListViewType.DetailsView ? View.Details : value == ListViewType.IconsView ? View.LargeIcon : View.List; RebuildColumns(); } }
        public bool AllowEdit { get => LabelEdit; set => LabelEdit = value; }
        public bool AllowRemove { get; set; } = true;
        public new bool AllowColumnReorder { get => base.AllowColumnReorder; set => base.AllowColumnReorder = value; }
        public bool ShowCheckBoxes { get => CheckBoxes; set => CheckBoxes = value; }
        public new bool MultiSelect { get => base.MultiSelect; set => base.MultiSelect = value; }
        public bool ShowGridLines { get => GridLines; set => GridLines = value; }
        /// <summary>
        /// HotTracking is only stored here; it hides the base ListView property and never forwards
        /// to it, so no hot tracking appears.
        /// </summary>
        public new bool HotTracking { get; set; }
        /// <summary>
        /// ItemSize and ItemSpacing are only stored; the stub's layout never uses them, unlike
        /// Telerik, which sizes and spaces items by them.
        /// </summary>
        public Size ItemSize { get; set; }
        public int ItemSpacing { get; set; }
        /// <summary>
        /// Only stored: Fill never stretches the columns to the control's width here, as it does in
        /// Telerik.
        /// </summary>
        public ListViewAutoSizeColumnsMode AutoSizeColumnsMode { get; set; }
        public bool ShowColumnHeaders { get => HeaderStyle != ColumnHeaderStyle.None; set => HeaderStyle = value ? ColumnHeaderStyle.Clickable : ColumnHeaderStyle.None; }
        /// <summary>
        /// EnableSorting, EnableFiltering and EnableGrouping are only stored; this stub never
        /// sorts, filters or groups items, unlike Telerik, which turns those features on with them.
        /// </summary>
        public bool EnableSorting { get; set; }
        public bool EnableFiltering { get; set; }
        public bool EnableGrouping { get; set; }
        public string DisplayMember { get; set; }
        public string ValueMember { get; set; }
        public string CheckedMember { get; set; }
        public ListViewDataItem SelectedItem
        {
            get => base.SelectedItems.Count > 0 ? base.SelectedItems[0].Tag as ListViewDataItem : null;
            set { foreach (ListViewItem i in base.Items) i.Selected = value != null && i.Tag == value; }
        }
        public new IEnumerable<ListViewDataItem> SelectedItems => base.SelectedItems.Cast<ListViewItem>().Select(i => (ListViewDataItem)i.Tag);
        public new IList<ListViewDataItem> CheckedItems => Items.Where(i => i.CheckState == ToggleState.On).ToList();
        public ListViewDataItem CurrentItem { get => SelectedItem; set => SelectedItem = value; }
        public bool AutoScroll { get => Scrollable; set => Scrollable = value; }
        public ListViewScroll HorizontalScroll { get; } = new ListViewScroll();

        /// <summary>
        /// The source is copied into Items once, when this property is set; later changes to a
        /// bound list are not shown until DataSource is set again. Telerik follows change
        /// notifications from bound lists.
        /// </summary>
        public object DataSource
        {
            get => dataSource;
            set
            {
                dataSource = value;
                Items.Clear();
                if (value == null) return;
                var first = ListBinding.Enumerate(value).Cast<object>().FirstOrDefault();
                if (Columns.Count == 0 && first != null && !(first is System.Data.DataRowView))
                    foreach (PropertyDescriptor pd in TypeDescriptor.GetProperties(first))
                    {
                        var c = new ListViewDetailColumn(pd.Name, pd.DisplayName);
                        var a = new ListViewColumnCreatingEventArgs(c);
                        ColumnCreating?.Invoke(this, a);
                        if (a.Column != null) Columns.Add(a.Column);
                    }
                if (Columns.Count == 0 && first is System.Data.DataRowView row)
                    foreach (System.Data.DataColumn dc in row.Row.Table.Columns)
                    {
                        var c = new ListViewDetailColumn(dc.ColumnName, dc.Caption);
                        var a = new ListViewColumnCreatingEventArgs(c);
                        ColumnCreating?.Invoke(this, a);
                        if (a.Column != null) Columns.Add(a.Column);
                    }
                foreach (var o in ListBinding.Enumerate(value))
                {
                    var item = new ListViewDataItem { DataBoundItem = o, Value = string.IsNullOrEmpty(ValueMember) ? o : ListBinding.GetMember(o, ValueMember) };
                    item.Text = Convert.ToString(string.IsNullOrEmpty(DisplayMember) ? o : ListBinding.GetMember(o, DisplayMember));
                    if (!string.IsNullOrEmpty(CheckedMember) && ListBinding.GetMember(o, CheckedMember) is bool b) item.Checked = b;
                    Items.Add(item);
                }
            }
        }

        internal void RebuildColumns()
        {
            base.Columns.Clear();
            if (viewType != ListViewType.DetailsView) return;
            foreach (var c in Columns)
            {
                c.header = new ColumnHeader { Text = c.HeaderText, Width = (int)c.Width, Tag = c };
                base.Columns.Add(c.header);
            }
            foreach (var it in Items) UpdateItem(it);
        }
        internal void InsertItemView(int index, ListViewDataItem item)
        {
            var lvi = new ListViewItem(item.Text ?? "") { Tag = item, Checked = item.CheckState == ToggleState.On };
            item.lvi = lvi;
            base.Items.Insert(Math.Min(index, base.Items.Count), lvi);
            UpdateItem(item);
        }
        internal void RemoveItemView(ListViewDataItem item) { if (item.lvi != null) base.Items.Remove(item.lvi); item.lvi = null; }
        internal void ClearItemViews() { base.Items.Clear(); cells.Clear(); }
        internal void UpdateItem(ListViewDataItem item)
        {
            var lvi = item.lvi;
            if (lvi == null) return;
            if (viewType != ListViewType.DetailsView || Columns.Count == 0) { lvi.Text = item.Text ?? ""; return; }
            while (lvi.SubItems.Count < Columns.Count) lvi.SubItems.Add("");
            var row = new DetailListViewVisualItem(item);
            for (int i = 0; i < Columns.Count; i++)
            {
                var col = Columns[i];
                if (!cells.TryGetValue((item, col), out var cell))
                {
                    // CellCreating fires once per item and column pair, and the cell is then
                    // cached in the cells dictionary. Telerik raises it whenever a visual cell
                    // element is created, and those elements are reused while scrolling.
                    var a = new ListViewCellElementCreatingEventArgs(new DetailListViewDataCellElement(row, col));
                    CellCreating?.Invoke(this, a);
                    cell = a.CellElement;
                    cells[(item, col)] = cell;
                }
                var button = cell.FindDescendant<RadButtonElement>();
                // A cell that holds a RadButtonElement shows as its text in brackets, not as a
                // drawn button; OnMouseClick calls PerformClick when that subitem is clicked.
                var text = button != null ? "[" + button.Text + "]" : Convert.ToString(item.ValueAt(i, col));
                if (i == 0) lvi.Text = text; else lvi.SubItems[i].Text = text;
            }
        }

        internal void OnItemRemoving(ListViewItemCancelEventArgs e) => ItemRemoving?.Invoke(this, e);
        internal void OnItemRemoved(ListViewItemEventArgs e) => ItemRemoved?.Invoke(this, e);

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            var hit = HitTest(e.Location);
            if (hit.Item?.Tag is ListViewDataItem d) ItemMouseDoubleClick?.Invoke(this, new ListViewItemEventArgs(d));
        }
        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            var hit = HitTest(e.Location);
            if (!(hit.Item?.Tag is ListViewDataItem d)) return;
            ItemMouseClick?.Invoke(this, new ListViewItemEventArgs(d));
            if (hit.SubItem != null && viewType == ListViewType.DetailsView)
            {
                int ci = hit.Item.SubItems.IndexOf(hit.SubItem);
                if (ci >= 0 && ci < Columns.Count && cells.TryGetValue((d, Columns[ci]), out var cell)) cell.FindDescendant<RadButtonElement>()?.PerformClick();
            }
        }
        protected override void OnSelectedIndexChanged(EventArgs e) { base.OnSelectedIndexChanged(e); SelectedItemChanged?.Invoke(this, e); }
        protected override void OnItemChecked(ItemCheckedEventArgs e) { base.OnItemChecked(e); if (e.Item.Tag is ListViewDataItem d) ItemCheckedChanged?.Invoke(this, new ListViewItemEventArgs(d)); }
        protected override void OnBeforeLabelEdit(LabelEditEventArgs e)
        {
            base.OnBeforeLabelEdit(e);
            var a = new ListViewItemEditingEventArgs((ListViewDataItem)base.Items[e.Item].Tag);
            ItemEditing?.Invoke(this, a);
            e.CancelEdit = a.Cancel;
        }
        protected override void OnAfterLabelEdit(LabelEditEventArgs e)
        {
            base.OnAfterLabelEdit(e);
            var d = (ListViewDataItem)base.Items[e.Item].Tag;
            if (e.Label != null) d.Text = e.Label;
            ItemEdited?.Invoke(this, new ListViewItemEditedEventArgs(d));
        }
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode == Keys.Delete && AllowRemove && SelectedItem != null) Items.Remove(SelectedItem);
        }
        public void BestFitColumns() => AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
        /// <summary>
        /// Every mode except HeaderCells maps to ColumnContent, so None, DataCells, AllCells and
        /// AllCellsExceptHeader all size to the content here, unlike Telerik, which treats each
        /// mode separately.
        /// </summary>
        public void BestFitColumns(ListViewBestFitColumnMode mode) => AutoResizeColumns(mode == ListViewBestFitColumnMode.HeaderCells ? ColumnHeaderAutoResizeStyle.HeaderSize : ColumnHeaderAutoResizeStyle.ColumnContent);
        public new void BeginUpdate() => base.BeginUpdate();
        public new void EndUpdate() => base.EndUpdate();
    }
    #endregion

    #region tree view
    public class RadTreeNodeCollection : IEnumerable<RadTreeNode>
    {
        private readonly TreeNodeCollection nodes;
        internal RadTreeNodeCollection(TreeNodeCollection nodes) { this.nodes = nodes; }
        public int Count => nodes.Count;
        public RadTreeNode this[int index] => (RadTreeNode)nodes[index];
        public RadTreeNode this[string name] => nodes.Cast<TreeNode>().FirstOrDefault(n => n.Name == name) as RadTreeNode;
        public RadTreeNode Add(string text) { var n = new RadTreeNode(text); nodes.Add(n); return n; }
        /// <summary>
        /// Only this overload raises NodeAdded, and only when the node already belongs to a
        /// RadTreeView. Add(string), AddRange and Insert raise nothing, unlike Telerik, which
        /// raises NodeAdded for every added node.
        /// </summary>
        public void Add(RadTreeNode node) { nodes.Add(node); (node.TreeView as RadTreeView)?.OnNodeAdded(node); }
        public void AddRange(params RadTreeNode[] ns) => nodes.AddRange(ns);
        public void AddRange(IEnumerable<RadTreeNode> ns) => nodes.AddRange(ns.Cast<TreeNode>().ToArray());
        public void Insert(int index, RadTreeNode node) => nodes.Insert(index, node);
        public void Remove(RadTreeNode node) => nodes.Remove(node);
        public void RemoveAt(int index) => nodes.RemoveAt(index);
        public void Clear() => nodes.Clear();
        public bool Contains(RadTreeNode node) => nodes.Contains(node);
        public int IndexOf(RadTreeNode node) => nodes.IndexOf(node);
        public IEnumerator<RadTreeNode> GetEnumerator() => nodes.Cast<TreeNode>().OfType<RadTreeNode>().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>A tree node with a three-state check.</summary>
    public class RadTreeNode : TreeNode
    {
        private ToggleState state;
        public RadTreeNode() { }
        public RadTreeNode(string text) : base(text) { }
        public RadTreeNode(string text, bool expanded) : base(text) { if (expanded) Expand(); }
        public RadTreeNode(string text, Image image) : base(text) { Image = image; }
        public new RadTreeNodeCollection Nodes => new RadTreeNodeCollection(base.Nodes);
        public new RadTreeNode Parent => base.Parent as RadTreeNode;
        public object Value { get; set; }
        public object DataBoundItem { get; internal set; }
        /// <summary>
        /// Image and Visible are only stored; the base TreeNode never draws Image and never hides
        /// the node. Telerik shows the image and hides invisible nodes.
        /// </summary>
        public Image Image { get; set; }
        public Font Font { get => NodeFont; set => NodeFont = value; }
        public bool Visible { get; set; } = true;
        public bool Selected { get => IsSelected; set { if (value && TreeView != null) TreeView.SelectedNode = this; } }
        public bool Expanded { get => IsExpanded; set { if (value) Expand(); else Collapse(); } }
        public ToggleState CheckState
        {
            get => state;
            set
            {
                if (state == value && Checked == (value == ToggleState.On)) return;
                state = value;
                if (Checked != (value == ToggleState.On)) Checked = value == ToggleState.On;
                (TreeView as RadTreeView)?.OnNodeCheckStateSet(this);
            }
        }
        public new bool Checked
        {
            get => base.Checked;
            set { base.Checked = value; if (value && state != ToggleState.On) state = ToggleState.On; else if (!value && state == ToggleState.On) state = ToggleState.Off; }
        }
        public RadTreeView TreeViewControl => TreeView as RadTreeView;
    }

    public class RadTreeViewEventArgs : EventArgs
    {
        public RadTreeNode Node { get; }
        public RadTreeViewEventArgs(RadTreeNode node) { Node = node; }
    }
    public class TreeNodeCheckedEventArgs : RadTreeViewEventArgs { public TreeNodeCheckedEventArgs(RadTreeNode node) : base(node) { } }
    public delegate void TreeNodeCheckedEventHandler(object sender, TreeNodeCheckedEventArgs e);
    public class TreeNodeFormattingEventArgs : EventArgs
    {
        public TreeNodeElement NodeElement { get; }
        public RadTreeNode Node => NodeElement.Data;
        public TreeNodeFormattingEventArgs(TreeNodeElement e) { NodeElement = e; }
    }
    public delegate void TreeNodeFormattingEventHandler(object sender, TreeNodeFormattingEventArgs e);
    public class TreeNodeElement : LightVisualElement { public RadTreeNode Data { get; internal set; } public LightVisualElement ContentElement { get; } = new LightVisualElement(); }
    public class ListViewScroll { public bool Visible { get; set; } public bool Enabled { get; set; } = true; }
    public class RadTreeViewElement : RadItem
    {
        private readonly RadTreeView owner;
        internal RadTreeViewElement(RadTreeView owner) { this.owner = owner; }
        public override void BeginUpdate() => owner.BeginUpdate();
        public override void EndUpdate() => owner.EndUpdate();
    }

    /// <summary>A tree built on TreeView; TriStateMode makes parents follow their children's checks.</summary>
    public partial class RadTreeView : TreeView
    {
        private bool cascading;
        public event TreeNodeCheckedEventHandler NodeCheckedChanged;
        public event TreeNodeFormattingEventHandler NodeFormatting;
        public event RadTreeViewEventHandler SelectedNodeChanged;
        public event RadTreeViewEventHandler NodeAdded;
        internal void OnNodeAdded(RadTreeNode n)
        {
            NodeAdded?.Invoke(this, new RadTreeViewEventArgs(n));
            // NodeFormatting fires just once, when a node is added through Add(RadTreeNode), and a
            // changed ContentElement text is written back into the node's Text. Telerik raises it
            // each time a node element is formatted for display and leaves the node's Text as it
            // is.
            if (NodeFormatting != null) { var el = new TreeNodeElement { Data = n }; el.ContentElement.Text = n.Text; NodeFormatting(this, new TreeNodeFormattingEventArgs(el)); if (el.ContentElement.Text != n.Text) n.Text = el.ContentElement.Text; }
        }
        public RadTreeView() { TreeViewElement = new RadTreeViewElement(this); }
        protected virtual void CreateChildItems(RadElement parent) { }
        public RadTreeViewElement TreeViewElement { get; }
        public new RadTreeNodeCollection Nodes => new RadTreeNodeCollection(base.Nodes);
        public bool TriStateMode { get; set; }
        public bool AutoCheckChildNodes { get; set; }
        /// <summary>
        /// Only stored; the base TreeView has no spacing between nodes.
        /// </summary>
        public int SpacingBetweenNodes { get; set; }
        /// <summary>
        /// DataSource and the member names are only stored; this stub never builds nodes from a
        /// data source, as Telerik's data binding does.
        /// </summary>
        public object DataSource { get; set; }
        public string DisplayMember { get; set; }
        public string ValueMember { get; set; }
        public string ParentMember { get; set; }
        public string ChildMember { get; set; }
        public bool AllowEdit { get => LabelEdit; set => LabelEdit = value; }
        public new RadTreeNode SelectedNode { get => base.SelectedNode as RadTreeNode; set => base.SelectedNode = value; }
        public IEnumerable<RadTreeNode> CheckedNodes => All(base.Nodes).Where(n => n.Checked);
        private static IEnumerable<RadTreeNode> All(TreeNodeCollection nodes) { foreach (TreeNode n in nodes) { if (n is RadTreeNode r) yield return r; foreach (var c in All(n.Nodes)) yield return c; } }

        protected override void OnAfterCheck(TreeViewEventArgs e)
        {
            base.OnAfterCheck(e);
            if (e.Node is RadTreeNode n) OnNodeCheckStateSet(n);
        }
        internal void OnNodeCheckStateSet(RadTreeNode n)
        {
            if (cascading) { NodeCheckedChanged?.Invoke(this, new TreeNodeCheckedEventArgs(n)); return; }
            cascading = true;
            try
            {
                if (TriStateMode || AutoCheckChildNodes)
                    foreach (var c in All(n.base_Nodes())) c.CheckState = n.CheckState == ToggleState.Indeterminate ? c.CheckState : n.CheckState;
                if (TriStateMode)
                    for (var p = n.Parent; p != null; p = p.Parent)
                    {
                        var kids = p.Nodes.ToList();
                        p.CheckState = kids.All(k => k.CheckState == ToggleState.On) ? ToggleState.On : kids.All(k => k.CheckState == ToggleState.Off) ? ToggleState.Off : ToggleState.Indeterminate;
                    }
            }
            finally { cascading = false; }
            NodeCheckedChanged?.Invoke(this, new TreeNodeCheckedEventArgs(n));
        }
        protected override void OnAfterSelect(TreeViewEventArgs e) { base.OnAfterSelect(e); SelectedNodeChanged?.Invoke(this, new RadTreeViewEventArgs(e.Node as RadTreeNode)); }
    }
    public delegate void RadTreeViewEventHandler(object sender, RadTreeViewEventArgs e);

    internal static class TreeNodeExt
    {
        public static TreeNodeCollection base_Nodes(this RadTreeNode n) => ((TreeNode)n).Nodes;
    }
    #endregion
}
