// Stand-in for Telerik's WinForms controls (Telerik.WinControls.UI): list items and drop-down lists,
// built on ComboBox. The element holds the items (filled by hand or from a data source) and drives
// the ComboBox that shows them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls.Data;
using Telerik.WinControls.Enumerations;
using Telerik.WinControls.UI.Data;

namespace Telerik.WinControls.UI
{
    /// <summary>One entry of a list; shown in the ComboBox through ToString().</summary>
    public class RadListDataItem : RadObject
    {
        public static readonly RadProperty TextProperty = RadProperty.Register("Text", typeof(string), typeof(RadListDataItem), new RadElementPropertyMetadata(""));
        public static readonly RadProperty ValueProperty = RadProperty.Register("Value", typeof(object), typeof(RadListDataItem), new RadElementPropertyMetadata(null));
        public static readonly RadProperty SelectedProperty = RadProperty.Register("Selected", typeof(bool), typeof(RadListDataItem), new RadElementPropertyMetadata(false));
        private object dataBoundItem;
        public RadListDataItem() { }
        public RadListDataItem(string text) { Text = text; }
        public RadListDataItem(string text, object value) { Text = text; Value = value; }

        public virtual string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value ?? "");
        }
        public virtual object Value
        {
            get => HasLocalValue(ValueProperty) || Owner == null || string.IsNullOrEmpty(Owner.ValueMember) ? (GetValue(ValueProperty) ?? (dataBoundItem == null && !HasLocalValue(ValueProperty) ? Text : null)) : GetValue(ValueProperty);
            set => SetValue(ValueProperty, value);
        }
        public bool Selected { get => (bool)GetValue(SelectedProperty); set => SetValue(SelectedProperty, value); }
        public object Tag { get; set; }
        public object DataBoundItem { get => dataBoundItem; set => SetDataBoundItem(false, value); }
        /// <summary>
        /// Image, Font, the colours, Height and the alignments are only stored, because the
        /// ComboBox draws just the ToString text, whereas Telerik's list draws these settings on
        /// each item.
        /// </summary>
        public Image Image { get; set; }
        public Font Font { get; set; }
        public Color ForeColor { get; set; }
        public Color BackColor { get; set; }
        public bool Enabled { get; set; } = true;
        public int Height { get; set; }
        public TextImageRelation TextImageRelation { get; set; }
        public ContentAlignment TextAlignment { get; set; }
        public ContentAlignment ImageAlignment { get; set; }
        public string DescriptionText { get; set; }
        public bool Active { get; set; }
        public int RowIndex => Owner?.Items.IndexOf(this) ?? -1;
        public int Index => RowIndex;
        public object DisplayValue => Text;
        public RadListElement Owner { get; internal set; }
        public RadListElement ListElement => Owner;
        public bool IsDataBound => dataBoundItem != null;
        public bool Visible { get; set; } = true;

        protected virtual void SetDataBoundItem(bool dataBinding, object value)
        {
            dataBoundItem = value;
        }
        internal void Bind(object item, string displayMember, string valueMember)
        {
            SetDataBoundItem(true, item);
            SetValue(TextProperty, Convert.ToString(ListBinding.GetMember(item, displayMember)) ?? "");
            SetValue(ValueProperty, string.IsNullOrEmpty(valueMember) ? item : ListBinding.GetMember(item, valueMember));
        }
        protected override void OnPropertyChanged(RadPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            if (e.Property == TextProperty) Owner?.OnItemTextChanged(this);
        }
        public override string ToString() => Text;
    }

    public class RadCheckedListDataItem : RadListDataItem
    {
        public static readonly RadProperty CheckedProperty = RadProperty.Register("Checked", typeof(bool), typeof(RadCheckedListDataItem), new RadElementPropertyMetadata(false));
        public RadCheckedListDataItem() { }
        public RadCheckedListDataItem(string text) : base(text) { }
        public RadCheckedListDataItem(string text, bool isChecked) : base(text) { Checked = isChecked; }
        public bool Checked
        {
            get => (bool)GetValue(CheckedProperty);
            set => SetValue(CheckedProperty, value);
        }
        protected override void OnPropertyChanged(RadPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            if (e.Property == CheckedProperty) Owner?.OnItemChecked(this);
        }
    }

    public class DescriptionTextListDataItem : RadListDataItem { }

    internal static class ListBinding
    {
        public static object GetMember(object item, string member)
        {
            if (item == null) return null;
            if (string.IsNullOrEmpty(member)) return item;
            if (item is DataRowView drv) return drv.Row.Table.Columns.Contains(member) ? drv[member] : null;
            if (item is DataRow dr) return dr.Table.Columns.Contains(member) ? dr[member] : null;
            object cur = item;
            foreach (var part in member.Split('.'))
            {
                if (cur == null) return null;
                var pd = TypeDescriptor.GetProperties(cur).Find(part, true);
                if (pd == null) return null;
                cur = pd.GetValue(cur);
            }
            return cur;
        }

        public static IEnumerable Enumerate(object dataSource, string dataMember = null)
        {
            if (dataSource == null) return Enumerable.Empty<object>();
            if (dataSource is DataTable dt) return dt.DefaultView;
            if (dataSource is DataSet ds) return ds.Tables.Count == 0 ? Enumerable.Empty<object>() : (IEnumerable)(string.IsNullOrEmpty(dataMember) ? ds.Tables[0] : ds.Tables[dataMember]).DefaultView;
            if (dataSource is IListSource ls) return ls.GetList();
            if (dataSource is IEnumerable e) return e;
            return new[] { dataSource };
        }
    }

    public class RadListDataItemCollection : Collection<RadListDataItem>
    {
        private readonly RadListElement owner;
        internal RadListDataItemCollection(RadListElement owner) { this.owner = owner; }
        public RadListDataItemCollection() { }
        public event NotifyCollectionChangedEventHandler CollectionChanged;
        internal bool Silent;
        public void Add(string text) => Add(new RadListDataItem(text));
        public void AddRange(IEnumerable<RadListDataItem> items) { Silent = true; try { foreach (var i in items.ToList()) Add(i); } finally { Silent = false; } Changed(); }
        public void AddRange(params string[] texts) => AddRange(texts.Select(t => new RadListDataItem(t)));
        public void AddRange(IEnumerable<string> texts) => AddRange(texts.Select(t => new RadListDataItem(t)));
        public void AddRange(params RadListDataItem[] items) => AddRange((IEnumerable<RadListDataItem>)items);
        public RadListDataItem this[string text] => this.FirstOrDefault(i => i.Text == text);
        public bool Contains(string text) => this.Any(i => i.Text == text);
        public int IndexOf(string text) { for (int i = 0; i < Count; i++) if (this[i].Text == text) return i; return -1; }
        public void BeginUpdate() => Silent = true;
        public void EndUpdate() { Silent = false; Changed(); }
        public void Sort() { var l = this.OrderBy(i => i.Text, StringComparer.CurrentCulture).ToList(); Silent = true; ClearItems(); foreach (var i in l) Add(i); Silent = false; Changed(); }
        protected override void InsertItem(int index, RadListDataItem item)
        {
            base.InsertItem(index, item);
            item.Owner = owner;
            Changed();
        }
        protected override void RemoveItem(int index)
        {
            this[index].Owner = null;
            base.RemoveItem(index);
            Changed();
        }
        protected override void SetItem(int index, RadListDataItem item)
        {
            base.SetItem(index, item);
            item.Owner = owner;
            Changed();
        }
        protected override void ClearItems()
        {
            foreach (var i in this) i.Owner = null;
            base.ClearItems();
            Changed();
        }
        private void Changed()
        {
            if (Silent) return;
            owner?.OnItemsChanged();
            CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }
    }

    /// <summary>The list of a drop-down: the items, the selection and the data binding.</summary>
    public class RadListElement : RadEditorElement
    {
        private object dataSource;
        private string displayMember = "", valueMember = "";
        private int selectedIndex = -1;
        internal bool updating;
        internal ComboBox combo;
        internal ListBox listBox;
        public event PositionChangedEventHandler SelectedIndexChanged;
        public event PositionChangingEventHandler SelectedIndexChanging;
        public event EventHandler SelectedValueChanged;
        public event ListItemDataBoundEventHandler ItemDataBound;
        public event ListItemDataBindingEventHandler ItemDataBinding;
        /// <summary>
        /// VisualItemFormatting and CreatingVisualItem are never raised, because this stub creates
        /// no visual items, whereas Telerik raises them for each visual item it shows.
        /// </summary>
        public event VisualListItemFormattingEventHandler VisualItemFormatting;
        public event CreatingVisualListItemEventHandler CreatingVisualItem;
        public event EventHandler DataBindingComplete;

        public RadListElement() { Items = new RadListDataItemCollection(this); }
        public RadListDataItemCollection Items { get; }
        /// <summary>
        /// SortStyle and CaseSensitiveSort are never read here, so items keep the order in which
        /// they were added, whereas Telerik sorts the list by them.
        /// </summary>
        public SortStyle SortStyle { get; set; }
        public bool CaseSensitiveSort { get; set; }
        /// <summary>
        /// SelectionMode is never read, and SetSelectedIndex keeps at most one item Selected, so
        /// SelectedItems holds zero or one item, unlike Telerik's multi-selection modes.
        /// </summary>
        public SelectionMode SelectionMode { get; set; } = SelectionMode.One;
        /// <summary>
        /// ItemHeight is never passed to the ComboBox, so it does not change the row height as
        /// Telerik's does.
        /// </summary>
        public int ItemHeight { get; set; } = 18;
        public bool IsPopupVisible => combo != null && combo.DroppedDown;
        public bool AutoSizeItems { get; set; }
        public string DataMember { get; set; }
        public object DataSource
        {
            get => dataSource;
            set
            {
                if (dataSource is IBindingList oldBl) oldBl.ListChanged -= OnSourceListChanged;
                dataSource = value;
                if (dataSource is DataTable dt) dt.DefaultView.ListChanged += OnSourceListChanged;
                else if (dataSource is IBindingList bl) bl.ListChanged += OnSourceListChanged;
                Rebind();
            }
        }
        public string DisplayMember { get => displayMember; set { displayMember = value ?? ""; if (dataSource != null) Rebind(); } }
        public string ValueMember { get => valueMember; set { valueMember = value ?? ""; if (dataSource != null) Rebind(); } }
        /// <summary>
        /// DescriptionTextMember is never read while binding, so DescriptionText stays unset,
        /// whereas Telerik fills it from that member.
        /// </summary>
        public string DescriptionTextMember { get; set; }
        public Predicate<RadListDataItem> Filter { get; set; }
        /// <summary>
        /// FilterExpression is only stored and never applied, whereas Telerik filters the items by
        /// it; only the Filter predicate takes effect here, in SyncCombo.
        /// </summary>
        public string FilterExpression { get; set; }

        private void OnSourceListChanged(object sender, ListChangedEventArgs e) { if (!updating) Rebind(); }

        internal void Rebind()
        {
            var keepValue = selectedIndex >= 0 ? SelectedValue : null;
            Items.Silent = true;
            try
            {
                Items.Clear();
                if (dataSource != null)
                    foreach (var o in ListBinding.Enumerate(dataSource, DataMember))
                    {
                        var item = CreateItem();
                        ItemDataBinding?.Invoke(this, new ListItemDataBindingEventArgs(item));
                        item.Bind(o, displayMember, valueMember);
                        Items.Add(item);
                        ItemDataBound?.Invoke(this, new ListItemDataBoundEventArgs(item));
                    }
            }
            finally { Items.Silent = false; }
            selectedIndex = -1;
            OnItemsChanged();
            // a bound list starts on its first item, as Telerik's does
            if (Items.Count > 0) SetSelectedIndex(keepValue != null ? Math.Max(0, IndexOfValue(keepValue)) : 0, true);
            DataBindingComplete?.Invoke(this, EventArgs.Empty);
        }
        protected virtual RadListDataItem CreateItem() => new RadListDataItem();
        public event RadCheckedListDataItemEventHandler ItemCheckedChanged;
        public IEnumerable<RadCheckedListDataItem> CheckedItems => Items.OfType<RadCheckedListDataItem>().Where(i => i.Checked);
        protected internal override bool ShowsTextInView => false;
        internal virtual void OnItemChecked(RadCheckedListDataItem item) { ItemCheckedChanged?.Invoke(this, new RadCheckedListDataItemEventArgs(item)); }
        /// <summary>The item holding the value itself, else the first whose value reads the same (an int given for a long, …).</summary>
        private int IndexOfValue(object v)
        {
            for (int i = 0; i < Items.Count; i++) if (Equals(Items[i].Value, v)) return i;
            for (int i = 0; i < Items.Count; i++) if (Equals(Convert.ToString(Items[i].Value), Convert.ToString(v))) return i;
            return -1;
        }

        internal virtual void OnItemsChanged()
        {
            if (selectedIndex >= Items.Count) selectedIndex = -1;
            SyncCombo();
        }
        internal void OnItemTextChanged(RadListDataItem item)
        {
            if (combo == null || updating) return;
            int i = Items.IndexOf(item);
            if (i >= 0 && i < combo.Items.Count) { updating = true; try { combo.Items[i] = item; } finally { updating = false; } }
        }

        internal virtual void SyncCombo()
        {
            if (combo == null || combo.IsDisposed) return;
            updating = true;
            try
            {
                combo.BeginUpdate();
                combo.Items.Clear();
                var visible = Filter == null ? Items.ToArray() : Items.Where(i => Filter(i)).ToArray();
                combo.Items.AddRange(visible);
                combo.EndUpdate();
                var sel = selectedIndex >= 0 && selectedIndex < Items.Count ? Items[selectedIndex] : null;
                combo.SelectedIndex = sel == null ? -1 : combo.Items.IndexOf(sel);
            }
            finally { updating = false; }
        }

        internal void AttachCombo(ComboBox c)
        {
            combo = c;
            c.SelectedIndexChanged += (s, e) =>
            {
                if (updating) return;
                var item = c.SelectedItem as RadListDataItem;
                int idx = item == null ? -1 : Items.IndexOf(item);
                if (!SetSelectedIndex(idx, true))
                {
                    updating = true;
                    try { c.SelectedIndex = selectedIndex >= 0 ? c.Items.IndexOf(Items[selectedIndex]) : -1; } finally { updating = false; }
                }
            };
            SyncCombo();
        }

        public int SelectedIndex { get => selectedIndex; set => SetSelectedIndex(value, true); }

        internal bool SetSelectedIndex(int value, bool raise)
        {
            if (value < -1 || value >= Items.Count) value = -1;
            if (value == selectedIndex) return true;
            var oldValue = SelectedValue;
            if (raise)
            {
                var args = new PositionChangingCancelEventArgs(value);
                SelectedIndexChanging?.Invoke(this, args);
                if (args.Cancel) return false;
            }
            if (selectedIndex >= 0 && selectedIndex < Items.Count) Items[selectedIndex].Selected = false;
            selectedIndex = value;
            if (value >= 0) Items[value].Selected = true;
            if (combo != null && !updating)
            {
                updating = true;
                try { combo.SelectedIndex = value >= 0 ? combo.Items.IndexOf(Items[value]) : -1; if (value < 0 && combo.DropDownStyle != ComboBoxStyle.DropDownList) combo.Text = ""; }
                finally { updating = false; }
            }
            if (raise)
            {
                OnSelectedIndexChanged(new PositionChangedEventArgs(value));
                if (!Equals(oldValue, SelectedValue)) SelectedValueChanged?.Invoke(this, new ValueChangedEventArgs(oldValue, SelectedValue)); // with the values, as the handlers read them
            }
            return true;
        }
        protected virtual void OnSelectedIndexChanged(PositionChangedEventArgs e) => SelectedIndexChanged?.Invoke(this, e);

        public RadListDataItem SelectedItem
        {
            get => selectedIndex >= 0 && selectedIndex < Items.Count ? Items[selectedIndex] : null;
            set => SelectedIndex = value == null ? -1 : Items.IndexOf(value);
        }
        public object SelectedValue
        {
            get => SelectedItem?.Value;
            set => SelectedIndex = value == null ? -1 : IndexOfValue(value);
        }
        public List<RadListDataItem> SelectedItems => Items.Where(i => i.Selected).ToList();

        public int FindString(string text) => FindString(text, 0);
        public int FindString(string text, int startIndex)
        {
            if (text == null) return -1;
            for (int i = Math.Max(0, startIndex); i < Items.Count; i++)
                if (Items[i].Text.StartsWith(text, StringComparison.CurrentCultureIgnoreCase)) return i;
            return -1;
        }
        public int FindStringExact(string text) => FindStringExact(text, 0);
        public int FindStringExact(string text, int startIndex)
        {
            for (int i = Math.Max(0, startIndex); i < Items.Count; i++)
                if (string.Equals(Items[i].Text, text, StringComparison.CurrentCultureIgnoreCase)) return i;
            return -1;
        }
        public RadListDataItem FindItemExact(string text, bool caseSensitive)
            => Items.FirstOrDefault(i => string.Equals(i.Text, text, caseSensitive ? StringComparison.CurrentCulture : StringComparison.CurrentCultureIgnoreCase));
        /// <summary>
        /// The body is empty, so nothing scrolls, whereas Telerik scrolls the list so that the item
        /// comes into view.
        /// </summary>
        public void ScrollToItem(RadListDataItem item) { }
        public override void BeginUpdate() => Items.BeginUpdate();
        public override void EndUpdate() => Items.EndUpdate();
    }

    public class RadCheckedListElement : RadListElement
    {
        /// <summary>
        /// ItemCheckedChanging is never raised and CheckedMember is never read, so Checked is not
        /// bound from the data source, whereas Telerik binds it and raises the event before each
        /// check change.
        /// </summary>
        public event RadCheckedListDataItemCancelEventHandler ItemCheckedChanging;
        public string CheckedMember { get; set; }
        protected override RadListDataItem CreateItem() => new RadCheckedListDataItem();
    }

    public class RadCheckedListDataItemEventArgs : EventArgs
    {
        public RadCheckedListDataItem Item { get; }
        public RadCheckedListDataItemEventArgs(RadCheckedListDataItem item) { Item = item; }
    }
    public delegate void RadCheckedListDataItemEventHandler(object sender, RadCheckedListDataItemEventArgs e);
    public class RadCheckedListDataItemCancelEventArgs : CancelEventArgs
    {
        public RadCheckedListDataItem Item { get; }
        public RadCheckedListDataItemCancelEventArgs(RadCheckedListDataItem item) { Item = item; }
    }
    public delegate void RadCheckedListDataItemCancelEventHandler(object sender, RadCheckedListDataItemCancelEventArgs e);

    public class ListItemDataBoundEventArgs : EventArgs
    {
        public RadListDataItem NewItem { get; }
        public ListItemDataBoundEventArgs(RadListDataItem item) { NewItem = item; }
    }
    public delegate void ListItemDataBoundEventHandler(object sender, ListItemDataBoundEventArgs args);
    public class ListItemDataBindingEventArgs : EventArgs
    {
        public RadListDataItem NewItem { get; set; }
        public ListItemDataBindingEventArgs(RadListDataItem item) { NewItem = item; }
    }
    public delegate void ListItemDataBindingEventHandler(object sender, ListItemDataBindingEventArgs args);
    public class VisualItemFormattingEventArgs : EventArgs
    {
        public RadListVisualItem VisualItem { get; }
        public VisualItemFormattingEventArgs(RadListVisualItem item) { VisualItem = item; }
    }
    public delegate void VisualListItemFormattingEventHandler(object sender, VisualItemFormattingEventArgs args);
    public class CreatingVisualListItemEventArgs : EventArgs { public RadListVisualItem VisualItem { get; set; } }
    public delegate void CreatingVisualListItemEventHandler(object sender, CreatingVisualListItemEventArgs args);
    public class RadListVisualItem : LightVisualElement { public RadListDataItem Data { get; internal set; } }

    public class ValueChangingEventArgs : CancelEventArgs
    {
        public object OldValue { get; set; }
        public object NewValue { get; set; }
        public ValueChangingEventArgs(object newValue) { NewValue = newValue; }
        public ValueChangingEventArgs(object newValue, object oldValue) { NewValue = newValue; OldValue = oldValue; }
    }
    public delegate void ValueChangingEventHandler(object sender, ValueChangingEventArgs e);

    public enum AutoCompleteSuggestMode { None, Suggest, SuggestAppend, Append }

    /// <summary>The editable part of a drop-down list.</summary>
    public class RadDropDownListEditableAreaElement : LightVisualElement
    {
        public RadDropDownTextBoxElement TextBox { get; } = new RadDropDownTextBoxElement();
        public RadDropDownListEditableAreaElement() { Children.Add(TextBox); }
    }
    public class RadDropDownTextBoxElement : RadTextBoxElement { }

    public class AutoCompleteSuggestHelper
    {
        public RadDropDownListElement Owner { get; }
        public AutoCompleteSuggestHelper(RadDropDownListElement owner) { Owner = owner; }
        public RadDropDownListElement DropDownList => Owner;
        public SuggestMode SuggestMode { get; set; }
    }
    public enum SuggestMode { Contains, StartsWith }

    /// <summary>A drop-down list element: its items and selection (shown as a ComboBox).</summary>
    /// <summary>A popup (the list of a drop-down).</summary>
    public interface RadPopupControlBase { event RadPopupClosedEventHandler PopupClosed; }

    public class RadDropDownListElement : RadListElement, RadPopupControlBase
    {
        private readonly RadListElement list;
        private readonly Telerik.WinControls.Layouts.StackLayoutPanel layout = new Telerik.WinControls.Layouts.StackLayoutPanel();
        private RadDropDownStyle dropDownStyle = RadDropDownStyle.DropDown;
        private System.Windows.Forms.AutoCompleteMode autoCompleteMode;
        public event EventHandler PopupOpened;
        public event RadPopupClosedEventHandler PopupClosed;
        public event RadPopupOpeningEventHandler PopupOpening;
        public event RadPopupClosingEventHandler PopupClosing;
        /// <summary>
        /// TextChanging is never raised in this stub, so a handler cannot cancel a text change as
        /// it can in Telerik.
        /// </summary>
        public event ValueChangingEventHandler TextChanging;
        public event EventHandler TextChanged;
        public event KeyEventHandler KeyDown;
        public event KeyPressEventHandler KeyPress;
        public event KeyEventHandler KeyUp;

        public RadDropDownListElement()
        {
            list = this;
            EditableElement = new RadDropDownListEditableAreaElement();
            layout.Children.Add(EditableElement);
            Children.Add(layout);
            AutoCompleteSuggest = new AutoCompleteSuggestHelper(this);
            ArrowButton = new RadArrowButtonElement();
        }
        public RadListElement ListElement => list;
        public RadDropDownListEditableAreaElement EditableElement { get; }
        public RadDropDownTextBoxElement TextBox => EditableElement.TextBox;
        public RadTextBoxItem TextBoxItem => TextBox.TextBoxItem;
        public RadArrowButtonElement ArrowButton { get; }
        public AutoCompleteSuggestHelper AutoCompleteSuggest { get; set; }
        public AutoCompleteAppendHelper AutoCompleteAppend { get; set; }
        public bool EnableMouseWheel { get; set; } = true;
        /// <summary>
        /// DropDownHeight, DropDownWidth, the min and max sizes, MaxDropDownItems and
        /// DefaultItemsCountInDropDown are never passed to the ComboBox, so the popup keeps the
        /// ComboBox's own size, whereas Telerik sizes its popup by them.
        /// </summary>
        public int DropDownHeight { get; set; } = 106;
        public int DropDownWidth { get; set; }
        public Size DropDownMinSize { get; set; }
        public Size DropDownMaxSize { get; set; }
        public int MaxDropDownItems { get; set; } = 8;
        public SizingMode DropDownSizingMode { get; set; }
        public bool DropDownAnimationEnabled { get; set; }
        public int DefaultItemsCountInDropDown { get; set; } = 6;
        /// <summary>
        /// NullText is never shown when the box is empty, whereas Telerik draws it as a hint.
        /// MaxLength is likewise not applied to the text.
        /// </summary>
        public string NullText { get; set; }
        public int MaxLength { get; set; }
        public bool IsPopupOpen => combo != null && combo.DroppedDown;
        public bool SelectNextOnDoubleClick { get; set; }
        public RadDropDownListElement Owner => this;

        public RadDropDownStyle DropDownStyle
        {
            get => dropDownStyle;
            set { dropDownStyle = value; if (combo != null) combo.DropDownStyle = value == RadDropDownStyle.DropDownList ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown; }
        }
        public System.Windows.Forms.AutoCompleteMode AutoCompleteMode
        {
            get => autoCompleteMode;
            set
            {
                autoCompleteMode = value;
                if (combo != null && combo.DropDownStyle != ComboBoxStyle.DropDownList)
                {
                    combo.AutoCompleteSource = AutoCompleteSource.ListItems;
                    combo.AutoCompleteMode = value;
                }
            }
        }

        public override string Text
        {
            get => combo != null ? combo.Text : base.Text;
            set { if (combo != null) combo.Text = value ?? ""; else base.Text = value; }
        }

        public virtual void ShowPopup() { if (combo != null && combo.IsHandleCreated) combo.DroppedDown = true; }
        public virtual void ClosePopup() { if (combo != null && combo.IsHandleCreated) combo.DroppedDown = false; }
        public virtual void ClosePopup(RadPopupCloseReason reason) => ClosePopup();
        public void SelectAll() => combo?.SelectAll();
        protected virtual void OnValidating(ValueChangingEventArgs e) { }
        protected internal virtual void OnPopupOpened(EventArgs e) => PopupOpened?.Invoke(this, e);
        protected internal virtual void OnPopupClosed(RadPopupClosedEventArgs e) => PopupClosed?.Invoke(this, e);

        /// <summary>Makes the ComboBox show and edit this element.</summary>
        internal void Attach(ComboBox c, bool owner)
        {
            if (owner) BindView(c);
            c.DropDownStyle = dropDownStyle == RadDropDownStyle.DropDownList ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown;
            AttachCombo(c);
            TextBox.AttachTo(c);
            // A Cancel set by a PopupOpening handler is ignored and the list opens anyway, whereas
            // Telerik keeps the popup closed. PopupClosing is never raised.
            c.DropDown += (s, e) => { var ce = new CancelEventArgs(); PopupOpening?.Invoke(this, ce); OnPopupOpened(EventArgs.Empty); };
            // The close reason is always Mouse here, whatever closed the list, whereas Telerik
            // reports the actual reason.
            c.DropDownClosed += (s, e) => OnPopupClosed(new RadPopupClosedEventArgs(RadPopupCloseReason.Mouse));
            c.TextChanged += (s, e) => TextChanged?.Invoke(this, e);
            c.KeyDown += (s, e) => KeyDown?.Invoke(this, e);
            c.KeyPress += (s, e) => KeyPress?.Invoke(this, e);
            c.KeyUp += (s, e) => KeyUp?.Invoke(this, e);
            c.Validating += (s, e) => { var a = new ValueChangingEventArgs(c.Text); OnValidating(a); e.Cancel = a.Cancel; };
            c.MouseWheel += (s, e) => { if (!EnableMouseWheel && !c.DroppedDown && e is HandledMouseEventArgs h) h.Handled = true; };
            if (autoCompleteMode != 0) AutoCompleteMode = autoCompleteMode;
        }

        protected internal override Control CreateView()
        {
            var c = new ComboBox { Width = Math.Max(MinSize.Width, Size.Width > 0 ? Size.Width : 140), Margin = new Padding(1, 2, 1, 1) };
            Attach(c, false);
            return c;
        }
        protected internal override ToolStripItem CreateToolStripItem() => new ToolStripControlHost(GetView());
    }
    public class AutoCompleteAppendHelper { }
    public enum SizingMode { None, RightBottom, UpDown, UpDownAndRightBottom }

    /// <summary>A drop-down list control built on ComboBox.</summary>
    public partial class RadDropDownList : ComboBox
    {
        private RadDropDownListElement element;
        public new event PositionChangedEventHandler SelectedIndexChanged;
        public event PositionChangingEventHandler SelectedIndexChanging;
        public new event EventHandler SelectedValueChanged;
        public event EventHandler PopupOpened;
        public event RadPopupClosedEventHandler PopupClosed;
        public event RadPopupOpeningEventHandler PopupOpening;
        public event RadPopupClosingEventHandler PopupClosing;
        public event ListItemDataBoundEventHandler ItemDataBound;
        public event ListItemDataBindingEventHandler ItemDataBinding;
        public event VisualListItemFormattingEventHandler VisualListItemFormatting;
        public event CreatingVisualListItemEventHandler CreatingVisualListItem;
        public new event ValueChangingEventHandler TextChanging;

        /// <summary>
        /// This control derives from ComboBox, whereas Telerik's RadDropDownList is not a ComboBox,
        /// so inherited ComboBox members that are not hidden below act on the native control.
        /// </summary>
        public RadDropDownList()
        {
            var r = RootElement;
        }

        protected virtual void CreateChildItems(RadElement parent)
        {
            element = CreateDropDownListElement();
            parent.Children.Add(element);
            element.Attach(this, true);
            element.SelectedIndexChanged += (s, e) => OnSelectedIndexChanged(e);
            element.SelectedIndexChanging += (s, e) => SelectedIndexChanging?.Invoke(this, e);
            element.SelectedValueChanged += (s, e) => OnSelectedValueChangedCore(e);
            element.PopupOpened += element_PopupOpened;
            element.PopupClosed += element_PopupClosed;
            element.PopupOpening += (s, e) => PopupOpening?.Invoke(this, e);
            element.ItemDataBound += (s, e) => ItemDataBound?.Invoke(this, e);
            element.ItemDataBinding += (s, e) => ItemDataBinding?.Invoke(this, e);
        }
        protected virtual RadDropDownListElement CreateDropDownListElement() => new RadDropDownListElement();
        protected virtual void element_PopupOpened(object sender, EventArgs e) => PopupOpened?.Invoke(this, e);
        protected virtual void element_PopupClosed(object sender, RadPopupClosedEventArgs args) => PopupClosed?.Invoke(this, args);
        protected virtual void OnSelectedIndexChanged(PositionChangedEventArgs e) => SelectedIndexChanged?.Invoke(this, e);
        private void OnSelectedValueChangedCore(EventArgs e) => SelectedValueChanged?.Invoke(this, e);

        [Browsable(false)] public RadDropDownListElement DropDownListElement { get { var r = RootElement; return element; } }
        public RadListElement ListElement => DropDownListElement.ListElement;
        /// <summary>Whether the list's popup is open.</summary>
        public bool IsPopupVisible => DroppedDown;
        public new RadListDataItemCollection Items => DropDownListElement.Items;
        public new object DataSource { get => DropDownListElement.DataSource; set => DropDownListElement.DataSource = value; }
        public new string DisplayMember { get => DropDownListElement.DisplayMember; set => DropDownListElement.DisplayMember = value; }
        public new string ValueMember { get => DropDownListElement.ValueMember; set => DropDownListElement.ValueMember = value; }
        public string DescriptionTextMember { get; set; }
        public new int SelectedIndex { get => DropDownListElement.SelectedIndex; set => DropDownListElement.SelectedIndex = value; }
        public new RadListDataItem SelectedItem { get => DropDownListElement.SelectedItem; set => DropDownListElement.SelectedItem = value; }
        public new object SelectedValue { get => DropDownListElement.SelectedValue; set => DropDownListElement.SelectedValue = value; }
        public List<RadListDataItem> SelectedItems => DropDownListElement.SelectedItems;
        public new RadDropDownStyle DropDownStyle { get => DropDownListElement.DropDownStyle; set => DropDownListElement.DropDownStyle = value; }
        public new System.Windows.Forms.AutoCompleteMode AutoCompleteMode { get => DropDownListElement.AutoCompleteMode; set => DropDownListElement.AutoCompleteMode = value; }
        public string NullText { get => DropDownListElement.NullText; set => DropDownListElement.NullText = value; }
        public bool EnableMouseWheel { get => DropDownListElement.EnableMouseWheel; set => DropDownListElement.EnableMouseWheel = value; }
        public SortStyle SortStyle { get => DropDownListElement.SortStyle; set => DropDownListElement.SortStyle = value; }
        /// <summary>
        /// DropDownAnimationEnabled, the drop-down sizes and sizing mode are kept on the control
        /// only and never reach the element or the ComboBox.
        /// </summary>
        public bool DropDownAnimationEnabled { get; set; }
        public new bool Sorted { get => SortStyle != SortStyle.None; set => SortStyle = value ? SortStyle.Ascending : SortStyle.None; }
        public Predicate<RadListDataItem> Filter { get => DropDownListElement.Filter; set { DropDownListElement.Filter = value; DropDownListElement.SyncCombo(); } }
        public string FilterExpression { get => DropDownListElement.FilterExpression; set => DropDownListElement.FilterExpression = value; }
        public bool IsPopupOpen => DroppedDown;
        public Size DropDownMinSize { get; set; }
        public Size DropDownMaxSize { get; set; }
        public SizingMode DropDownSizingMode { get; set; }
        public bool ReadOnly { get => !Enabled; set => Enabled = !value; }
        /// <summary>
        /// CaseSensitive, SelectNextOnDoubleClick, FitItemsToSize and ShowImageInEditorArea are
        /// only stored and change nothing here, whereas Telerik applies them.
        /// </summary>
        public bool CaseSensitive { get; set; }
        public bool SelectNextOnDoubleClick { get; set; }
        public bool FitItemsToSize { get; set; }
        public bool ShowImageInEditorArea { get; set; }
        public new int FindString(string s) => DropDownListElement.FindString(s);
        public new int FindString(string s, int startIndex) => DropDownListElement.FindString(s, startIndex);
        public new int FindStringExact(string s) => DropDownListElement.FindStringExact(s);
        public new int FindStringExact(string s, int startIndex) => DropDownListElement.FindStringExact(s, startIndex);
        public RadListDataItem FindItemExact(string text, bool caseSensitive) => DropDownListElement.FindItemExact(text, caseSensitive);
        public new void BeginUpdate() => DropDownListElement.BeginUpdate();
        public new void EndUpdate() => DropDownListElement.EndUpdate();
        public virtual void ShowDropDown() { if (IsHandleCreated) DroppedDown = true; }
        public void CloseDropDown() { if (IsHandleCreated) DroppedDown = false; }
        public new void SelectAll() => base.SelectAll();
        public override string Text { get => base.Text; set => base.Text = value; }
    }

    /// <summary>A drop-down whose items have check boxes (the list opens as a CheckedListBox).</summary>
    public class RadCheckedDropDownList : RadDropDownList
    {
        private ToolStripDropDown popup;
        public event RadCheckedListDataItemEventHandler ItemCheckedChanged;
        public event RadCheckedListDataItemCancelEventHandler ItemCheckedChanging;
        public RadCheckedDropDownList()
        {
            base.DropDownStyle = RadDropDownStyle.DropDownList;
            DropDownListElement.ItemCheckedChanged += (s, e) => { DropDownListElement.SyncCombo(); ItemCheckedChanged?.Invoke(this, e); };
        }
        protected override RadDropDownListElement CreateDropDownListElement() => new RadCheckedDropDownListElement();
        public IList<RadCheckedListDataItem> CheckedItems => new CheckedItemList(this);
        public string CheckedMember { get; set; }
        /// <summary>
        /// ShowCheckAllItems is never read, so no check-all entry appears, whereas Telerik adds one
        /// to the list when it is true.
        /// </summary>
        public bool ShowCheckAllItems { get; set; }
        public bool AutoSizeItems { get; set; }

        /// <summary>
        /// The native list is closed and a CheckedListBox is shown in a ToolStripDropDown instead,
        /// so PopupOpened and PopupClosed follow the native list, not the checked one.
        /// </summary>
        protected override void OnDropDown(EventArgs e)
        {
            base.OnDropDown(e);
            BeginInvoke(new Action(() =>
            {
                DroppedDown = false;
                var list = new CheckedListBox { CheckOnClick = true, Width = Math.Max(Width, 150), Height = Math.Min(300, 18 * Math.Max(1, Items.Count) + 6) };
                foreach (var it in Items) list.Items.Add(it, (it as RadCheckedListDataItem)?.Checked ?? false);
                list.ItemCheck += (s, a) => { if (list.Items[a.Index] is RadCheckedListDataItem ci) ci.Checked = a.NewValue == CheckState.Checked; };
                popup?.Dispose();
                popup = new ToolStripDropDown();
                popup.Items.Add(new ToolStripControlHost(list) { AutoSize = false, Size = list.Size });
                popup.Show(this, new Point(0, Height));
            }));
        }

        private sealed class CheckedItemList : Collection<RadCheckedListDataItem>
        {
            private readonly RadCheckedDropDownList owner;
            public CheckedItemList(RadCheckedDropDownList owner) : base(owner.Items.OfType<RadCheckedListDataItem>().Where(i => i.Checked).ToList()) { this.owner = owner; }
            protected override void ClearItems() { foreach (var i in this.ToList()) i.Checked = false; base.ClearItems(); }
            protected override void InsertItem(int index, RadCheckedListDataItem item) { item.Checked = true; base.InsertItem(index, item); }
            protected override void RemoveItem(int index) { this[index].Checked = false; base.RemoveItem(index); }
        }
    }
    public class RadCheckedDropDownListElement : RadDropDownListElement
    {
        protected override RadListDataItem CreateItem() => new RadCheckedListDataItem();
        /// <summary>The box shows the checked items' texts.</summary>
        internal override void SyncCombo()
        {
            if (combo == null || combo.IsDisposed) return;
            var t = string.Join("; ", CheckedItems.Select(i => i.Text));
            updating = true;
            try { combo.BeginUpdate(); combo.Items.Clear(); combo.Items.Add(t); combo.SelectedIndex = 0; combo.EndUpdate(); } finally { updating = false; }
        }
    }
}
