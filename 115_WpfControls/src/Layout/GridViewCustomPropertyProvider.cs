/*
 * Lets a persistence manager save and reload a RadGridView's layout by turning grid state into
 * plain proxy lists and back. GetCustomProperties names four properties and the list type each is
 * stored as. ProvideValue builds those lists from the live grid. On load, InitializeObject clears
 * sorting, grouping and filters, and RestoreValue then applies each stored list. The four name
 * constants link the property list to both switches, so saved data is read back only under the
 * name it was written with.
 */
using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;
using Telerik.Windows.Persistence;
using Telerik.Windows.Persistence.Services;

namespace WpfControls.Layout
{
    /// <summary>
    /// Tells the persistence manager what of a RadGridView's layout is saved: the columns (order,
    /// visibility, header, width), the sorting, the grouping and the column filters, each through
    /// the proxy classes beside it. Columns are matched by UniqueName when the layout is loaded;
    /// saved entries for columns the grid no longer has are skipped.
    /// </summary>
    public class GridViewCustomPropertyProvider : ICustomPropertyProvider
    {
        /// <summary>
        /// These names are written into saved layouts and matched in both switches. Renaming one
        /// leaves data saved under the old name unmatched and silently ignored.
        /// </summary>
        private const string ColumnsProperty = "Columns";
        private const string SortDescriptorsProperty = "SortDescriptors";
        private const string GroupDescriptorsProperty = "GroupDescriptors";
        private const string FilterDescriptorsProperty = "FilterDescriptors";

        /// <summary>
        /// Each type here must be exactly what ProvideValue returns. RestoreValue casts value
        /// straight to these list types, so a mismatch throws InvalidCastException.
        /// </summary>
        public CustomPropertyInfo[] GetCustomProperties()
        {
            return new CustomPropertyInfo[]
            {
                new CustomPropertyInfo(ColumnsProperty, typeof(List<ColumnProxy>)),
                new CustomPropertyInfo(SortDescriptorsProperty, typeof(List<SortDescriptorProxy>)),
                new CustomPropertyInfo(GroupDescriptorsProperty, typeof(List<GroupDescriptorProxy>)),
                new CustomPropertyInfo(FilterDescriptorsProperty, typeof(List<FilterSetting>)),
            };
        }

        /// <summary>
        /// Before a layout is applied the grid's sorting, grouping and filters are cleared, so the
        /// loaded layout replaces them instead of adding to them.
        /// </summary>
        public object InitializeObject(object context)
        {
            // A context that is not a RadGridView is returned untouched.
            RadGridView gridView = context as RadGridView;
            if (gridView != null)
            {
                gridView.SortDescriptors.Clear();
                gridView.GroupDescriptors.Clear();
                // Column filters live on each column, so every column is cleared one by one. The
                // columns themselves stay and are updated in place by RestoreValue.
                foreach (GridViewColumn column in gridView.Columns)
                {
                    column.ClearFilters();
                }
            }

            // The same grid instance is returned, so restoring works on the existing grid rather
            // than a new object.
            return context;
        }

        public object ProvideValue(CustomPropertyInfo customPropertyInfo, object context)
        {
            RadGridView gridView = context as RadGridView;
            if (gridView == null)
            {
                // A non-grid context yields null for every property.
                return null;
            }

            switch (customPropertyInfo.Name)
            {
                case ColumnsProperty:
                    // DisplayIndex is stored as DisplayOrder, and Header is stored as text. A
                    // header that was a control or other object therefore comes back as its
                    // ToString text, and a null header as null.
                    return gridView.Columns.Select(column => new ColumnProxy
                    {
                        UniqueName = column.UniqueName,
                        IsVisible = column.IsVisible,
                        DisplayOrder = column.DisplayIndex,
                        Header = column.Header?.ToString(),
                        Width = column.Width
                    }).ToList();

                case SortDescriptorsProperty:
                    // OfType keeps only plain SortDescriptor entries, so any other kind of sort
                    // descriptor on the grid is not saved.
                    return gridView.SortDescriptors.OfType<SortDescriptor>().Select(descriptor => new SortDescriptorProxy
                    {
                        ColumnUniqueName = descriptor.Member,
                        SortDirection = descriptor.SortDirection
                    }).ToList();

                case GroupDescriptorsProperty:
                    // The grid groups by column unique name (see WPFGridCommonControl.GroupColumn),
                    // so a GroupDescriptor's Member is the column's unique name; a column dragged
                    // to the group panel gives a ColumnGroupDescriptor.
                    List<GroupDescriptorProxy> groups = new List<GroupDescriptorProxy>();
                    // Each grouping becomes a proxy holding the column name, direction and a copy
                    // of its aggregate functions. Other descriptor types, and a
                    // ColumnGroupDescriptor without a column, are left out.
                    foreach (IGroupDescriptor item in gridView.GroupDescriptors)
                    {
                        if (item is GroupDescriptor descriptor)
                        {
                            groups.Add(new GroupDescriptorProxy
                            {
                                ColumnUniqueName = descriptor.Member,
                                SortDirection = descriptor.SortDirection,
                                AggregateFunctions = descriptor.AggregateFunctions.ToList()
                            });
                        }
                        else if (item is ColumnGroupDescriptor columnDescriptor && columnDescriptor.Column != null)
                        {
                            groups.Add(new GroupDescriptorProxy
                            {
                                ColumnUniqueName = columnDescriptor.Column.UniqueName,
                                SortDirection = columnDescriptor.SortDirection,
                                AggregateFunctions = columnDescriptor.Column.AggregateFunctions.ToList()
                            });
                        }
                    }

                    // The list keeps the grid's grouping order, which RestoreValue replays as the
                    // same nesting order.
                    return groups;

                case FilterDescriptorsProperty:
                    List<FilterSetting> settings = new List<FilterSetting>();
                    foreach (GridViewColumn column in gridView.Columns)
                    {
                        // Only active column filters are saved. Columns without a filter get no
                        // entry and stay as InitializeObject cleared them on load.
                        var columnFilter = column.ColumnFilterDescriptor;
                        if (!columnFilter.IsActive)
                        {
                            continue;
                        }

                        // Only the field filter is stored: its two conditions, each null when
                        // inactive, and the operator joining them.
                        settings.Add(new FilterSetting
                        {
                            ColumnUniqueName = column.UniqueName,
                            Filter1 = ToProxy(columnFilter.FieldFilter.Filter1),
                            Filter2 = ToProxy(columnFilter.FieldFilter.Filter2),
                            FieldFilterLogicalOperator = columnFilter.FieldFilter.LogicalOperator
                        });
                    }

                    return settings;
            }

            // An unrecognised property name yields null.
            return null;
        }

        public void RestoreValue(CustomPropertyInfo customPropertyInfo, object context, object value)
        {
            RadGridView gridView = context as RadGridView;
            // A null value leaves that part of the grid as InitializeObject left it.
            if (gridView == null || value == null)
            {
                return;
            }

            switch (customPropertyInfo.Name)
            {
                case ColumnsProperty:
                    // Display orders are applied in ascending order so that each column lands on
                    // its saved position.
                    foreach (ColumnProxy proxy in ((List<ColumnProxy>)value).OrderBy(p => p.DisplayOrder))
                    {
                        GridViewColumn column = gridView.Columns[proxy.UniqueName];
                        if (column == null)
                        {
                            continue;
                        }

                        column.IsVisible = proxy.IsVisible;
                        // An out-of-range order is ignored and the column keeps its current
                        // position: 7 on a grid that now has 5 columns, for example. Visibility,
                        // header and width are still applied.
                        if (proxy.DisplayOrder >= 0 && proxy.DisplayOrder < gridView.Columns.Count)
                        {
                            column.DisplayIndex = proxy.DisplayOrder;
                        }

                        // The saved string replaces whatever header object the column had, and a
                        // null saved header clears it.
                        column.Header = proxy.Header;
                        column.Width = proxy.Width;
                    }

                    break;

                case SortDescriptorsProperty:
                    foreach (SortDescriptorProxy proxy in (List<SortDescriptorProxy>)value)
                    {
                        // A sort is restored only when its member names an existing column's
                        // UniqueName. Sorts on other members, or on removed columns, are dropped.
                        if (gridView.Columns[proxy.ColumnUniqueName] == null)
                        {
                            continue;
                        }

                        // Sorts are added in saved order, so the first saved sort again becomes
                        // the primary one.
                        gridView.SortDescriptors.Add(new SortDescriptor
                        {
                            Member = proxy.ColumnUniqueName,
                            SortDirection = proxy.SortDirection
                        });
                    }

                    break;

                case GroupDescriptorsProperty:
                    foreach (GroupDescriptorProxy proxy in (List<GroupDescriptorProxy>)value)
                    {
                        if (gridView.Columns[proxy.ColumnUniqueName] == null)
                        {
                            continue;
                        }

                        // Every restored grouping is a plain GroupDescriptor on the unique name,
                        // even one saved from a ColumnGroupDescriptor.
                        GroupDescriptor descriptor = new GroupDescriptor
                        {
                            Member = proxy.ColumnUniqueName,
                            SortDirection = proxy.SortDirection
                        };
                        // A null aggregate list gives a grouping with no aggregates.
                        if (proxy.AggregateFunctions != null)
                        {
                            foreach (AggregateFunction function in proxy.AggregateFunctions)
                            {
                                descriptor.AggregateFunctions.Add(function);
                            }
                        }

                        gridView.GroupDescriptors.Add(descriptor);
                    }

                    break;

                case FilterDescriptorsProperty:
                    foreach (FilterSetting setting in (List<FilterSetting>)value)
                    {
                        GridViewColumn column = gridView.Columns[setting.ColumnUniqueName];
                        if (column == null)
                        {
                            continue;
                        }

                        // Both conditions are set before the grid refilters once.
                        var columnFilter = column.ColumnFilterDescriptor;
                        columnFilter.SuspendNotifications();
                        // A null side, saved for an inactive condition, leaves that condition as
                        // InitializeObject cleared it.
                        FromProxy(setting.Filter1, columnFilter.FieldFilter.Filter1);
                        FromProxy(setting.Filter2, columnFilter.FieldFilter.Filter2);
                        // The logical operator is restored even when both conditions are null.
                        columnFilter.FieldFilter.LogicalOperator = setting.FieldFilterLogicalOperator;
                        columnFilter.ResumeNotifications();
                    }

                    break;
            }
        }

        /// <summary>
        /// Returns null for a missing or inactive condition, so the saved setting holds only
        /// conditions that actually filter.
        /// </summary>
        private static FilterDescriptorProxy ToProxy(FilterDescriptor filter)
        {
            if (filter == null || !filter.IsActive)
            {
                return null;
            }

            // The operator, value and case-sensitivity flag are all that is kept of a condition;
            // any other member is not saved.
            return new FilterDescriptorProxy
            {
                Operator = filter.Operator,
                Value = filter.Value,
                IsCaseSensitive = filter.IsCaseSensitive
            };
        }

        private static void FromProxy(FilterDescriptorProxy proxy, FilterDescriptor filter)
        {
            // A null proxy leaves the target condition untouched.
            if (proxy == null)
            {
                return;
            }

            filter.Operator = proxy.Operator;
            filter.Value = proxy.Value;
            filter.IsCaseSensitive = proxy.IsCaseSensitive;
        }
    }
}
