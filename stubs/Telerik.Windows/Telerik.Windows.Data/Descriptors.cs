// Stand-in for Telerik's WPF controls: filter, sort and group descriptors and aggregate functions,
// plain classes with no WPF dependency so that view models load where WPF is absent.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

namespace Telerik.Windows.Data
{
    public enum FilterOperator
    {
        IsLessThan,
        IsLessThanOrEqualTo,
        IsEqualTo,
        IsNotEqualTo,
        IsGreaterThanOrEqualTo,
        IsGreaterThan,
        StartsWith,
        EndsWith,
        Contains,
        DoesNotContain,
        IsContainedIn,
        IsNotContainedIn,
        IsNull,
        IsNotNull,
        IsEmpty,
        IsNotEmpty
    }

    public enum FilterCompositionLogicalOperator
    {
        And,
        Or
    }

    public interface IFilterDescriptor
    {
        bool IsActive { get; }
        bool Matches(object item);
    }

    public interface IGroupDescriptor
    {
        ListSortDirection? SortDirection { get; set; }
    }

    public interface ISortDescriptor
    {
        ListSortDirection SortDirection { get; set; }
    }

    /// <summary>
    /// One condition on one member of the items: Member, Operator, Value.
    /// </summary>
    public class FilterDescriptor : IFilterDescriptor, INotifyPropertyChanged
    {
        private string member;
        private FilterOperator filterOperator;
        private object value;
        private bool isCaseSensitive;
        private Type memberType;

        public FilterDescriptor()
        {
        }

        public FilterDescriptor(string member, FilterOperator filterOperator, object value)
        {
            this.member = member;
            this.filterOperator = filterOperator;
            this.value = value;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public string Member
        {
            get { return member; }
            set { member = value; OnPropertyChanged(nameof(Member)); }
        }

        /// <summary>
        /// The type of the member's values, given where the member alone does not tell it.
        /// </summary>
        public Type MemberType
        {
            get { return memberType; }
            set { memberType = value; OnPropertyChanged(nameof(MemberType)); }
        }

        public FilterOperator Operator
        {
            get { return filterOperator; }
            set { filterOperator = value; OnPropertyChanged(nameof(Operator)); }
        }

        public object Value
        {
            get { return this.value; }
            set { this.value = value; OnPropertyChanged(nameof(Value)); }
        }

        public bool IsCaseSensitive
        {
            get { return isCaseSensitive; }
            set { isCaseSensitive = value; OnPropertyChanged(nameof(IsCaseSensitive)); }
        }

        /// <summary>
        /// A descriptor whose value is still unset filters nothing, except the operators that
        /// need no value.
        /// </summary>
        public virtual bool IsActive
        {
            get
            {
                switch (Operator)
                {
                    case FilterOperator.IsNull:
                    case FilterOperator.IsNotNull:
                    case FilterOperator.IsEmpty:
                    case FilterOperator.IsNotEmpty:
                        return true;
                    default:
                        // Here a null Value counts as unset, so no descriptor can filter on a null
                        // value with IsEqualTo. Telerik marks an unset value with
                        // FilterDescriptor.UnsetValue and treats null as a real value.
                        return Value != null && !(Value is string s && s.Length == 0 && Operator != FilterOperator.IsEqualTo && Operator != FilterOperator.IsNotEqualTo);
                }
            }
        }

        public virtual bool Matches(object item)
        {
            object memberValue = MemberValue.Get(item, Member);
            return FilterEvaluator.Evaluate(memberValue, Operator, Value, IsCaseSensitive);
        }

        protected void OnPropertyChanged(string name)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }

    /// <summary>
    /// Several descriptors joined by And or Or.
    /// </summary>
    public class CompositeFilterDescriptor : IFilterDescriptor
    {
        public FilterCompositionLogicalOperator LogicalOperator { get; set; }

        public FilterDescriptorCollection FilterDescriptors { get; } = new FilterDescriptorCollection();

        public bool IsActive
        {
            get { return FilterDescriptors.Any(f => f.IsActive); }
        }

        public bool Matches(object item)
        {
            var active = FilterDescriptors.Where(f => f.IsActive).ToList();
            if (active.Count == 0)
            {
                return true;
            }

            return LogicalOperator == FilterCompositionLogicalOperator.And
                ? active.All(f => f.Matches(item))
                : active.Any(f => f.Matches(item));
        }
    }

    public class FilterDescriptorCollection : ObservableCollection<IFilterDescriptor>
    {
        public void AddRange(IEnumerable<IFilterDescriptor> items)
        {
            foreach (var item in items.ToList())
            {
                Add(item);
            }
        }
    }

    public class SortDescriptor : ISortDescriptor
    {
        public string Member { get; set; }

        public ListSortDirection SortDirection { get; set; }
    }

    public class SortDescriptorCollection : ObservableCollection<ISortDescriptor>
    {
    }

    /// <summary>
    /// Groups the items by a member; the aggregate functions are shown in each group's footer.
    /// </summary>
    public class GroupDescriptor : IGroupDescriptor
    {
        public string Member { get; set; }

        public ListSortDirection? SortDirection { get; set; }

        public object DisplayContent { get; set; }

        public AggregateFunctionCollection AggregateFunctions { get; } = new AggregateFunctionCollection();
    }

    public class GroupDescriptorCollection : ObservableCollection<IGroupDescriptor>
    {
        public void AddRange(IEnumerable<IGroupDescriptor> items)
        {
            foreach (var item in items.ToList())
            {
                Add(item);
            }
        }
    }

    /// <summary>
    /// Reads a (possibly dotted) property path of an item by reflection.
    /// </summary>
    internal static class MemberValue
    {
        public static object Get(object item, string member)
        {
            if (item == null || string.IsNullOrEmpty(member))
            {
                return item;
            }

            object current = item;
            foreach (string part in member.Split('.'))
            {
                if (current == null)
                {
                    return null;
                }

                PropertyDescriptor property = TypeDescriptor.GetProperties(current)[part];
                if (property == null)
                {
                    return null;
                }

                current = property.GetValue(current);
            }

            return current;
        }
    }

    internal static class FilterEvaluator
    {
        public static bool Evaluate(object left, FilterOperator op, object right, bool caseSensitive)
        {
            switch (op)
            {
                case FilterOperator.IsNull:
                    return left == null;
                case FilterOperator.IsNotNull:
                    return left != null;
                case FilterOperator.IsEmpty:
                    return left is string e && e.Length == 0;
                case FilterOperator.IsNotEmpty:
                    return !(left is string ne && ne.Length == 0);
            }

            if (left is string || right is string)
            {
                var comparison = caseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
                string l = Convert.ToString(left) ?? string.Empty;
                string r = Convert.ToString(right) ?? string.Empty;
                switch (op)
                {
                    case FilterOperator.StartsWith: return l.StartsWith(r, comparison);
                    case FilterOperator.EndsWith: return l.EndsWith(r, comparison);
                    case FilterOperator.Contains: return l.IndexOf(r, comparison) >= 0;
                    case FilterOperator.DoesNotContain: return l.IndexOf(r, comparison) < 0;
                    case FilterOperator.IsContainedIn: return r.IndexOf(l, comparison) >= 0;
                    case FilterOperator.IsNotContainedIn: return r.IndexOf(l, comparison) < 0;
                }
            }

            int? order = Compare(left, right, caseSensitive);
            switch (op)
            {
                case FilterOperator.IsEqualTo: return order == 0;
                case FilterOperator.IsNotEqualTo: return order != 0;
                case FilterOperator.IsLessThan: return order < 0;
                case FilterOperator.IsLessThanOrEqualTo: return order <= 0;
                case FilterOperator.IsGreaterThan: return order > 0;
                case FilterOperator.IsGreaterThanOrEqualTo: return order >= 0;
                default: return false;
            }
        }

        private static int? Compare(object left, object right, bool caseSensitive)
        {
            if (left == null || right == null)
            {
                return left == null && right == null ? 0 : (int?)null;
            }

            if (left is string || right is string)
            {
                return string.Compare(Convert.ToString(left), Convert.ToString(right),
                    caseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase);
            }

            if (left.GetType() != right.GetType())
            {
                try
                {
                    right = Convert.ChangeType(right, left.GetType());
                }
                catch (Exception)
                {
                    return null;
                }
            }

            if (left is IComparable comparable)
            {
                return comparable.CompareTo(right);
            }

            return Equals(left, right) ? 0 : (int?)null;
        }
    }
}

namespace Telerik.Windows.Data
{
    /// <summary>
    /// Two conditions on one member, joined by LogicalOperator. A condition whose value is unset
    /// is left out.
    /// </summary>
    public class FieldFilterDescriptor
    {
        public FieldFilterDescriptor(string member)
        {
            Filter1 = new FilterDescriptor { Member = member, Operator = FilterOperator.IsEqualTo };
            Filter2 = new FilterDescriptor { Member = member, Operator = FilterOperator.IsEqualTo };
        }

        public FilterDescriptor Filter1 { get; }

        public FilterDescriptor Filter2 { get; }

        public FilterCompositionLogicalOperator LogicalOperator { get; set; }

        public bool IsActive
        {
            get { return Filter1.IsActive || Filter2.IsActive; }
        }

        public bool Matches(object item)
        {
            bool active1 = Filter1.IsActive;
            bool active2 = Filter2.IsActive;
            if (active1 && active2)
            {
                return LogicalOperator == FilterCompositionLogicalOperator.And
                    ? Filter1.Matches(item) && Filter2.Matches(item)
                    : Filter1.Matches(item) || Filter2.Matches(item);
            }

            return active1 ? Filter1.Matches(item) : !active2 || Filter2.Matches(item);
        }
    }
}

namespace Telerik.Windows.Data
{
    /// <summary>
    /// One group of items: its Key and its items.
    /// </summary>
    public class QueryableCollectionViewGroup
    {
        public QueryableCollectionViewGroup(object key, System.Collections.IEnumerable items)
        {
            Key = key;
            Items = items;
        }

        public object Key { get; }

        public System.Collections.IEnumerable Items { get; }
    }
}
