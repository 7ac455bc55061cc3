// Stand-in for Telerik's WinForms controls: Telerik.WinControls.Data (sort, group and filter
// descriptors, collection-change notices) and Telerik.WinControls.UI.Data (position events).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

namespace Telerik.WinControls.Data
{
    public enum NotifyCollectionChangedAction { Add, Remove, Replace, Move, Reset, Batch, ItemChanging, ItemChanged }

    public class NotifyCollectionChangedEventArgs : EventArgs
    {
        public NotifyCollectionChangedAction Action { get; }
        public System.Collections.IList NewItems { get; }
        public System.Collections.IList OldItems { get; }
        public int NewStartingIndex { get; } = -1;
        public int OldStartingIndex { get; } = -1;
        public string PropertyName { get; set; }
        public NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction action) { Action = action; }
        public NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction action, object changedItem, int index)
        {
            Action = action;
            var l = new List<object> { changedItem };
            if (action == NotifyCollectionChangedAction.Remove) { OldItems = l; OldStartingIndex = index; } else { NewItems = l; NewStartingIndex = index; }
        }
        public NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction action, System.Collections.IList changedItems)
        {
            Action = action;
            if (action == NotifyCollectionChangedAction.Remove) OldItems = changedItems; else NewItems = changedItems;
        }
    }
    public delegate void NotifyCollectionChangedEventHandler(object sender, NotifyCollectionChangedEventArgs e);

    /// <summary>A collection that reports its changes (used by the descriptor collections).</summary>
    public class NotifyCollection<T> : Collection<T>
    {
        public event NotifyCollectionChangedEventHandler CollectionChanged;
        private int suspend;
        public void BeginUpdate() => suspend++;
        public void EndUpdate() { if (--suspend <= 0) { suspend = 0; OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset)); } }
        protected virtual void OnCollectionChanged(NotifyCollectionChangedEventArgs e) { if (suspend == 0) CollectionChanged?.Invoke(this, e); }
        protected override void InsertItem(int index, T item) { base.InsertItem(index, item); OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, item, index)); }
        protected override void RemoveItem(int index) { var it = this[index]; base.RemoveItem(index); OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, it, index)); }
        protected override void SetItem(int index, T item) { base.SetItem(index, item); OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace, item, index)); }
        protected override void ClearItems() { base.ClearItems(); OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset)); }
        public void AddRange(IEnumerable<T> items) { BeginUpdate(); try { foreach (var i in items.ToList()) Add(i); } finally { EndUpdate(); } }
        public void AddRange(params T[] items) => AddRange((IEnumerable<T>)items);
    }

    public class SortDescriptor : INotifyPropertyChanged
    {
        private string propertyName;
        private ListSortDirection direction;
        public event PropertyChangedEventHandler PropertyChanged;
        public SortDescriptor() { }
        public SortDescriptor(string propertyName, ListSortDirection direction) { this.propertyName = propertyName; this.direction = direction; }
        public string PropertyName { get => propertyName; set { propertyName = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(PropertyName))); } }
        public ListSortDirection Direction { get => direction; set { direction = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Direction))); } }
        public object Owner { get; internal set; }
        public override string ToString() => $"{PropertyName} {(Direction == ListSortDirection.Ascending ? "ASC" : "DESC")}";
    }

    public class SortDescriptorCollection : NotifyCollection<SortDescriptor>
    {
        public void Add(string propertyName, ListSortDirection direction) => Add(new SortDescriptor(propertyName, direction));
        public bool Contains(string propertyName) => this.Any(s => s.PropertyName == propertyName);
        public int IndexOf(string propertyName) { for (int i = 0; i < Count; i++) if (this[i].PropertyName == propertyName) return i; return -1; }
        public bool Remove(string propertyName) { int i = IndexOf(propertyName); if (i < 0) return false; RemoveAt(i); return true; }
        public string Expression => string.Join(",", this.Select(s => "[" + s.PropertyName + "] " + (s.Direction == ListSortDirection.Ascending ? "ASC" : "DESC")));
    }

    public class GroupDescriptor
    {
        public GroupDescriptor() { }
        public GroupDescriptor(string propertyName) { GroupNames.Add(new SortDescriptor(propertyName, ListSortDirection.Ascending)); }
        public GroupDescriptor(params SortDescriptor[] groupNames) { foreach (var s in groupNames) GroupNames.Add(s); }
        public GroupDescriptor(string expression, ListSortDirection direction) : this(new SortDescriptor(expression, direction)) { }
        public SortDescriptorCollection GroupNames { get; } = new SortDescriptorCollection();
        /// <summary>
        /// This stub only stores Format and Aggregates and never builds a group header from them,
        /// while Telerik's grid uses them to format its group headers.
        /// </summary>
        public AggregateExpressionCollection Aggregates { get; } = new AggregateExpressionCollection();
        public string Format { get; set; }
        public string Expression => string.Join(",", GroupNames.Select(g => g.PropertyName));
        public object Owner { get; internal set; }
    }
    public class AggregateExpressionCollection : Collection<string> { }

    public class GroupDescriptorCollection : NotifyCollection<GroupDescriptor>
    {
        public void Add(string propertyName, ListSortDirection direction) => Add(new GroupDescriptor(new SortDescriptor(propertyName, direction)));
        public bool Contains(string propertyName) => this.Any(g => g.GroupNames.Any(n => n.PropertyName == propertyName));
    }

    public enum FilterOperator
    {
        None, IsLike, IsNotLike, IsLessThan, IsLessThanOrEqualTo, IsEqualTo, IsNotEqualTo, IsGreaterThanOrEqualTo, IsGreaterThan,
        StartsWith, EndsWith, Contains, NotContains, IsNull, IsNotNull, IsContainedIn, IsNotContainedIn
    }
    public enum FilterLogicalOperator { And, Or }

    public class FilterDescriptor : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        public FilterDescriptor() { }
        public FilterDescriptor(string propertyName, FilterOperator filterOperator, object value) { PropertyName = propertyName; Operator = filterOperator; Value = value; }
        /// <summary>
        /// In this stub, setting PropertyName, Operator or Value raises no PropertyChanged, while
        /// Telerik's FilterDescriptor notifies listeners when these change.
        /// </summary>
        public string PropertyName { get; set; }
        public FilterOperator Operator { get; set; }
        public object Value { get; set; }
        public bool IsFilterEditor { get; set; }
        public virtual bool IsEmpty => string.IsNullOrEmpty(PropertyName);
        protected void OnPropertyChanged(string name) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));

        /// <summary>The filter as a DataView.RowFilter expression.</summary>
        public virtual string Expression
        {
            get
            {
                var col = "[" + (PropertyName ?? "").Replace("]", "\\]") + "]";
                string lit = Value == null ? "NULL" : Value is string s ? "'" + s.Replace("'", "''") + "'"
                    : Value is DateTime d ? "#" + d.ToString("MM/dd/yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture) + "#"
                    : Value is bool b ? (b ? "true" : "false")
                    : Convert.ToString(Value, System.Globalization.CultureInfo.InvariantCulture);
                string like = Convert.ToString(Value)?.Replace("'", "''").Replace("[", "[[]").Replace("*", "[*]").Replace("%", "[%]");
                switch (Operator)
                {
                    case FilterOperator.IsEqualTo: return Value == null ? col + " IS NULL" : col + " = " + lit;
                    case FilterOperator.IsNotEqualTo: return Value == null ? col + " IS NOT NULL" : col + " <> " + lit;
                    case FilterOperator.IsLessThan: return col + " < " + lit;
                    case FilterOperator.IsLessThanOrEqualTo: return col + " <= " + lit;
                    case FilterOperator.IsGreaterThan: return col + " > " + lit;
                    case FilterOperator.IsGreaterThanOrEqualTo: return col + " >= " + lit;
                    case FilterOperator.StartsWith: return "CONVERT(" + col + ", 'System.String') LIKE '" + like + "*'";
                    case FilterOperator.EndsWith: return "CONVERT(" + col + ", 'System.String') LIKE '*" + like + "'";
                    case FilterOperator.Contains: return "CONVERT(" + col + ", 'System.String') LIKE '*" + like + "*'";
                    case FilterOperator.NotContains: return "CONVERT(" + col + ", 'System.String') NOT LIKE '*" + like + "*'";
                    case FilterOperator.IsLike: return "CONVERT(" + col + ", 'System.String') LIKE '" + like + "'";
                    case FilterOperator.IsNotLike: return "CONVERT(" + col + ", 'System.String') NOT LIKE '" + like + "'";
                    case FilterOperator.IsNull: return col + " IS NULL";
                    case FilterOperator.IsNotNull: return col + " IS NOT NULL";
                    default: return "";
                }
            }
        }
        public override string ToString() => Expression;
    }

    public class CompositeFilterDescriptor : FilterDescriptor
    {
        public FilterDescriptorCollection FilterDescriptors { get; } = new FilterDescriptorCollection();
        public FilterLogicalOperator LogicalOperator { get; set; }
        public bool NotOperator { get; set; }
        public override bool IsEmpty => FilterDescriptors.Count == 0;
        public override string Expression
        {
            get
            {
                var parts = FilterDescriptors.Select(f => f.Expression).Where(e => !string.IsNullOrEmpty(e)).Select(e => "(" + e + ")").ToList();
                if (parts.Count == 0) return "";
                var s = string.Join(LogicalOperator == FilterLogicalOperator.And ? " AND " : " OR ", parts);
                return NotOperator ? "NOT (" + s + ")" : s;
            }
        }
    }

    public class FilterDescriptorCollection : NotifyCollection<FilterDescriptor>
    {
        public FilterLogicalOperator LogicalOperator { get; set; }
        public void Add(string propertyName, FilterOperator filterOperator, object value) => Add(new FilterDescriptor(propertyName, filterOperator, value));
        public bool Contains(string propertyName) => this.Any(f => f.PropertyName == propertyName);
        public void Remove(string propertyName) { foreach (var f in this.Where(x => x.PropertyName == propertyName).ToList()) Remove(f); }
        public string Expression
        {
            get
            {
                var parts = this.Select(f => f.Expression).Where(e => !string.IsNullOrEmpty(e)).Select(e => "(" + e + ")");
                return string.Join(LogicalOperator == FilterLogicalOperator.And ? " AND " : " OR ", parts);
            }
        }
    }


    public interface IDataItem
    {
        object DataBoundItem { get; }
        object this[int index] { get; set; }
        object this[string name] { get; set; }
        int FieldCount { get; }
    }

    public class DataItemCollection<T> : Collection<T> { }
}

namespace Telerik.WinControls.UI.Data
{
    public class PositionChangedEventArgs : EventArgs
    {
        public int Position { get; }
        public PositionChangedEventArgs(int position) { Position = position; }
    }
    public delegate void PositionChangedEventHandler(object sender, PositionChangedEventArgs e);

    public class PositionChangingCancelEventArgs : CancelEventArgs
    {
        public int Position { get; }
        public PositionChangingCancelEventArgs(int position) { Position = position; }
    }
    public delegate void PositionChangingEventHandler(object sender, PositionChangingCancelEventArgs e);

    public class ValueChangedEventArgs : EventArgs
    {
        public object OldValue { get; }
        public object NewValue { get; }
        public ValueChangedEventArgs(object oldValue, object newValue) { OldValue = oldValue; NewValue = newValue; }
    }
    public delegate void ValueChangedEventHandler(object sender, ValueChangedEventArgs e);
}

namespace Telerik.Data { internal static class NamespaceMarker { } }
namespace Telerik.Data.Expressions { internal static class NamespaceMarker { } }
namespace Telerik.Data.Core { internal static class NamespaceMarker { } }

namespace Telerik.WinControls.UI
{
    /// <summary>A row that has a parent (a data row inside a group or a child row, or a template).</summary>
    public interface IHierarchicalRow
    {
        IHierarchicalRow Parent { get; }
        bool HasChildRows();
        GridViewChildRowCollection ChildRows { get; }
    }
}
