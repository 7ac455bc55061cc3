// Stand-in for Telerik's WPF controls: a column's filter and a column's grouping.
using System.ComponentModel;
using System.Windows.Data;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls.GridView
{
    public interface IColumnFilterDescriptor : IFilterDescriptor
    {
        GridViewColumn Column { get; }

        FieldFilterDescriptor FieldFilter { get; }

        void SuspendNotifications();

        void ResumeNotifications();
    }

    /// <summary>
    /// The filter of one column: two conditions on the column's member. It sits in the owner
    /// grid's FilterDescriptors while it is active; suspended, changes are applied on resume.
    /// </summary>
    public class ColumnFilterDescriptor : IColumnFilterDescriptor
    {
        private int suspendCount;

        public ColumnFilterDescriptor(GridViewColumn column)
        {
            Column = column;
            FieldFilter = new FieldFilterDescriptor(GetMember(column));
        }

        public GridViewColumn Column { get; }

        public FieldFilterDescriptor FieldFilter { get; }

        /// <summary>
        /// IsActive and Matches consult only FieldFilter; Telerik's column filter also has a
        /// distinct-values filter that counts toward both.
        /// </summary>
        public bool IsActive
        {
            get { return FieldFilter.IsActive; }
        }

        public bool Matches(object item)
        {
            return FieldFilter.Matches(item);
        }

        public void SuspendNotifications()
        {
            suspendCount++;
        }

        public void ResumeNotifications()
        {
            if (suspendCount > 0)
            {
                suspendCount--;
            }

            if (suspendCount == 0)
            {
                Refresh();
            }
        }

        internal void Clear()
        {
            FieldFilter.Filter1.Value = null;
            FieldFilter.Filter2.Value = null;
            Refresh();
        }

        private void Refresh()
        {
            var grid = Column.Owner as GridViewDataControl;
            if (grid == null)
            {
                return;
            }

            grid.FilterDescriptors.Remove(this);
            if (IsActive)
            {
                grid.FilterDescriptors.Add(this);
            }
        }

        private static string GetMember(GridViewColumn column)
        {
            var bound = column as GridViewBoundColumnBase;
            return bound?.FilterMemberPath ?? bound?.GetDataMemberName() ?? column.UniqueName;
        }
    }

    /// <summary>
    /// Groups by a column's member.
    /// </summary>
    public class ColumnGroupDescriptor : IGroupDescriptor
    {
        public GridViewColumn Column { get; set; }

        public ListSortDirection? SortDirection { get; set; }

        /// <summary>
        /// Taken only from the DataMemberBinding path or the unique name; a GroupMemberPath, which
        /// Telerik's grid groups by when it is set, plays no part.
        /// </summary>
        internal string Member
        {
            get { return ((Column as GridViewBoundColumnBase)?.DataMemberBinding as Binding)?.Path?.Path ?? Column?.UniqueName; }
        }
    }
}
