/*
 * Turns an attached bool property into drag-and-drop row reordering for a RadGridView. Setting
 * IsEnabled to true hooks the drag and drop handlers once per grid. A drag packs the pressed row's
 * item under a private format key; the drop finds the row under the pointer and moves the item
 * within the items source list. After a move, the actions added by SubscribeDragEnded run.
 */
using System;
using System.Collections;
using System.Windows;
using System.Windows.Media;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.DragDrop;
using DragEventArgs = Telerik.Windows.DragDrop.DragEventArgs;

namespace OfferSystem.Behaviors
{
    /// <summary>
    /// Lets the user move rows of a grid by drag and drop; the dragged item is moved within the
    /// grid's items source list to the position of the row it is dropped on.
    /// </summary>
    public static class RowReorderBehavior
    {
        private const string DataFormat = "RowReorderItem";

        public static readonly DependencyProperty IsEnabledProperty =
            DependencyProperty.RegisterAttached("IsEnabled", typeof(bool), typeof(RowReorderBehavior), new PropertyMetadata(false, OnIsEnabledChanged));

        /// <summary>
        /// Marks the grids whose handlers are already added, so turning IsEnabled off and on again
        /// never adds them twice.
        /// </summary>
        private static readonly DependencyProperty HookedProperty =
            DependencyProperty.RegisterAttached("Hooked", typeof(bool), typeof(RowReorderBehavior), new PropertyMetadata(false));

        private static readonly DependencyProperty DragEndedProperty =
            DependencyProperty.RegisterAttached("DragEnded", typeof(Action), typeof(RowReorderBehavior), new PropertyMetadata(null));

        public static bool GetIsEnabled(DependencyObject grid)
        {
            return (bool)grid.GetValue(IsEnabledProperty);
        }

        public static void SetIsEnabled(DependencyObject grid, bool value)
        {
            grid.SetValue(IsEnabledProperty, value);
        }

        /// <summary>
        /// The action runs after each drop that moved a row.
        /// </summary>
        public static void SubscribeDragEnded(RadGridView grid, Action dragEnded)
        {
            // Combines the new action with any earlier ones, so all subscribers run in the order
            // they subscribed.
            grid.SetValue(DragEndedProperty, (Action)grid.GetValue(DragEndedProperty) + dragEnded);
        }

        private static void OnIsEnabledChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Handlers are added once; when disabled they leave the drag alone.
            if (!(d is RadGridView grid) || !(bool)e.NewValue || (bool)grid.GetValue(HookedProperty)) return;
            grid.SetValue(HookedProperty, true);
            DragDropManager.AddDragInitializeHandler(grid, OnDragInitialize);
            DragDropManager.AddDropHandler(grid, OnDrop);
        }

        private static void OnDragInitialize(object sender, DragInitializeEventArgs args)
        {
            var grid = (RadGridView)sender;
            GridViewRow row = FindRow(args.OriginalSource as DependencyObject);
            // Cancelling here stops drags that start outside a row, or on a grid whose items
            // source can't be reordered by index.
            if (!GetIsEnabled(grid) || row == null || !(grid.ItemsSource is IList))
            {
                args.Cancel = true;
                return;
            }

            IDragPayload payload = DragDropPayloadManager.GeneratePayload(null);
            payload.SetData(DataFormat, row.Item);
            args.Data = payload;
            args.AllowedEffects = DragDropEffects.Move;
        }

        private static void OnDrop(object sender, DragEventArgs args)
        {
            var grid = (RadGridView)sender;
            object item = DragDropPayloadManager.GetDataFromObject(args.Data, DataFormat);
            GridViewRow target = FindRow(args.OriginalSource as DependencyObject);
            // Data dragged in from elsewhere lacks this format key and comes back null, so the
            // drop is ignored and left unhandled.
            if (!GetIsEnabled(grid) || item == null || target == null || !(grid.ItemsSource is IList list)) return;

            // The target index is taken before the dragged item is removed. In [A,B,C,D], dropping
            // A on C gives index 2 and [B,C,A,D]; dropping D on B gives index 1 and [A,D,B,C].
            if (MoveItem(list, item, list.IndexOf(target.Item)))
            {
                args.Handled = true;
                ((Action)grid.GetValue(DragEndedProperty))?.Invoke();
            }
        }

        /// <summary>
        /// Moves item to newIndex in the list; false when either is not in it or nothing moves.
        /// </summary>
        internal static bool MoveItem(IList list, object item, int newIndex)
        {
            int oldIndex = list.IndexOf(item);
            // An item from another list, or a target that isn't in this list, gives -1, so the
            // method returns false and the list is left unchanged.
            if (oldIndex < 0 || newIndex < 0 || oldIndex == newIndex) return false;

            list.RemoveAt(oldIndex);
            list.Insert(newIndex, item);
            return true;
        }

        private static GridViewRow FindRow(DependencyObject element)
        {
            while (element != null && !(element is GridViewRow))
            {
                // Non-visual elements such as text runs have no visual parent, so the walk uses
                // the logical tree for them. Reaching the root without finding a row gives null.
                element = element is Visual ? VisualTreeHelper.GetParent(element) : LogicalTreeHelper.GetParent(element);
            }
            return element as GridViewRow;
        }
    }
}
