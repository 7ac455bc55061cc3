// Stand-in for Telerik's WPF controls: the event arguments of the grid's events.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls.GridView
{
    /// <summary>
    /// The property an automatically generated column is bound to.
    /// </summary>
    public class ItemPropertyInfo
    {
        public ItemPropertyInfo(string name, Type propertyType, object descriptor)
        {
            Name = name;
            PropertyType = propertyType;
            Descriptor = descriptor;
        }

        public string Name { get; }

        public Type PropertyType { get; }

        public object Descriptor { get; }
    }

    public class CancelRoutedEventArgs : RadRoutedEventArgs
    {
        public bool Cancel { get; set; }
    }

    public class GridViewSelectedCellsChangedEventArgs : EventArgs
    {
        public GridViewSelectedCellsChangedEventArgs(IList<GridViewCellInfo> addedCells, IList<GridViewCellInfo> removedCells)
        {
            AddedCells = addedCells;
            RemovedCells = removedCells;
        }

        public IList<GridViewCellInfo> AddedCells { get; }

        public IList<GridViewCellInfo> RemovedCells { get; }
    }

    public class GridViewAddingNewEventArgs : CancelRoutedEventArgs
    {
        public object NewObject { get; set; }

        public GridViewDataControl OwnerGridViewItemsControl { get; set; }
    }

    public class GridViewBeginningEditRoutedEventArgs : CancelRoutedEventArgs
    {
        public GridViewCell Cell { get; set; }

        public GridViewRow Row { get; set; }
    }

    public class GridViewCurrentCellInfoChangedEventArgs : EventArgs
    {
        public GridViewCurrentCellInfoChangedEventArgs(GridViewCellInfo oldCellInfo, GridViewCellInfo newCellInfo)
        {
            OldCellInfo = oldCellInfo;
            NewCellInfo = newCellInfo;
        }

        public GridViewCellInfo OldCellInfo { get; }

        public GridViewCellInfo NewCellInfo { get; }
    }

    public class GridViewPreparingCellForEditEventArgs : RadRoutedEventArgs
    {
        public GridViewColumn Column { get; set; }

        public GridViewRow Row { get; set; }

        public FrameworkElement EditingElement { get; set; }
    }

    public enum GridViewEditAction
    {
        Cancel,
        Commit
    }

    public class GridViewCellEditEndedEventArgs : RadRoutedEventArgs
    {
        public GridViewCell Cell { get; set; }

        public object NewData { get; set; }

        public object OldData { get; set; }

        public GridViewEditAction EditAction { get; set; }

        public FrameworkElement EditingElement { get; set; }
    }

    public class GridViewCellValidatedEventArgs : RadRoutedEventArgs
    {
        public GridViewCell Cell { get; set; }

        public FrameworkElement EditorElement { get; set; }
    }

    public class GridViewRowDetailsEventArgs : RadRoutedEventArgs
    {
        public GridViewRow Row { get; set; }

        public FrameworkElement DetailsElement { get; set; }
    }

    public class RowLoadedEventArgs : EventArgs
    {
        public RowLoadedEventArgs(GridViewRow row)
        {
            Row = row;
        }

        public GridViewRow Row { get; }

        public object DataElement
        {
            get { return Row?.Item; }
        }
    }

    public class GridViewFilteredEventArgs : EventArgs
    {
        public GridViewFilteredEventArgs(IEnumerable<IFilterDescriptor> added, IEnumerable<IFilterDescriptor> removed)
        {
            Added = added;
            Removed = removed;
        }

        public IEnumerable<IFilterDescriptor> Added { get; }

        public IEnumerable<IFilterDescriptor> Removed { get; }
    }

    public class FilterOperatorsLoadingEventArgs : EventArgs
    {
        public GridViewColumn Column { get; set; }

        public FilterOperator DefaultOperator1 { get; set; }

        public FilterOperator DefaultOperator2 { get; set; }
    }

    public enum SortingState
    {
        None,
        Ascending,
        Descending
    }

    public class GridViewSortingEventArgs : CancelRoutedEventArgs
    {
        public GridViewColumn Column { get; set; }

        public SortingState OldSortingState { get; set; }

        public SortingState NewSortingState { get; set; }
    }
}

namespace Telerik.Windows.Controls
{
    using Telerik.Windows.Controls.GridView;

    public class GridViewAutoGeneratingColumnEventArgs : CancelRoutedEventArgs
    {
        public GridViewColumn Column { get; set; }

        public ItemPropertyInfo ItemPropertyInfo { get; set; }
    }

    public class GridViewCellClipboardEventArgs : EventArgs
    {
        public GridViewCellClipboardEventArgs(GridViewCellInfo cell, object value)
        {
            Cell = cell;
            Value = value;
        }

        public GridViewCellInfo Cell { get; }

        public object Value { get; set; }

        public bool Cancel { get; set; }
    }

    public class GridViewDeletingEventArgs : CancelRoutedEventArgs
    {
        public GridViewDeletingEventArgs(IEnumerable<object> items)
        {
            Items = items;
        }

        public IEnumerable<object> Items { get; }
    }

    public class GridViewRowEditEndedEventArgs : RadRoutedEventArgs
    {
        public GridViewRow Row { get; set; }

        public GridViewEditAction EditAction { get; set; }

        /// <summary>
        /// The row item's property values when editing began, by property name.
        /// </summary>
        public IDictionary<string, object> OldValues { get; set; }

        public object NewData
        {
            get { return Row?.Item; }
        }
    }

    /// <summary>
    /// Added and removed items of a selection change.
    /// </summary>
    public class SelectionChangeEventArgs : RadRoutedEventArgs
    {
        public SelectionChangeEventArgs(IList<object> removedItems, IList<object> addedItems)
        {
            RemovedItems = removedItems;
            AddedItems = addedItems;
        }

        public IList<object> AddedItems { get; }

        public IList<object> RemovedItems { get; }
    }
}
