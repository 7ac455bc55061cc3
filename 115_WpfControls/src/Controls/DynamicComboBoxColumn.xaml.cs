/*
 * Keeps a bound INotifyCollectionChanged list and the RadComboBox's SelectedItems in step in both
 * directions. Assigning SelectedItems copies the list into the combo and subscribes to both sides.
 * List changes are copied into the combo wholesale, while combo selection changes are applied to
 * the list as added and removed items. Each sync detaches both handlers first and reattaches them
 * after, so a change made by one side does not echo back. Combo changes are tracked only once
 * SelectedItems has been assigned.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;
using Telerik.Windows.Controls;

namespace WpfControls.Controls
{
    /// <summary>
    /// Behavior that synchronizes multi-selection state between RadComboBox and a bound collection.
    /// </summary>
    public class RadComboBoxSelectedItemsBehavior : Behavior<RadComboBox>
    {
        private RadComboBox ComboBox
        {
            get { return AssociatedObject; }
        }

        public static readonly DependencyProperty SelectedItemsProperty =
            DependencyProperty.Register("SelectedItems", typeof(System.Collections.Specialized.INotifyCollectionChanged), typeof(RadComboBoxSelectedItemsBehavior), new PropertyMetadata(OnSelectedItemsPropertyChanged));

        public System.Collections.Specialized.INotifyCollectionChanged SelectedItems
        {
            get { return (System.Collections.Specialized.INotifyCollectionChanged)GetValue(SelectedItemsProperty); }
            set { SetValue(SelectedItemsProperty, value); }
        }

        private static void OnSelectedItemsPropertyChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
            var collection = args.NewValue as System.Collections.Specialized.INotifyCollectionChanged;

            // Values that do not implement the interface, including null, leave the combo
            // untouched.
            if (collection != null)
            {
                ((RadComboBoxSelectedItemsBehavior)target).UpdateTransfer(args.NewValue);

                collection.CollectionChanged += ((RadComboBoxSelectedItemsBehavior)target).ContextSelectedItems_CollectionChanged;
            }
        }

        private void UpdateTransfer(object items)
        {
            // Detached during the copy so filling the combo does not write back into the same
            // list; the reattach is also the first subscription to combo changes.
            ComboBox.SelectionChanged -= ComboSelectionChanged;

            Transfer(items as System.Collections.IList, ComboBox.SelectedItems);

            ComboBox.SelectionChanged += ComboSelectionChanged;
        }

        protected override void OnAttached()
        {
            base.OnAttached();
        }

        private void ContextSelectedItems_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            UnsubscribeFromEvents();

            Transfer(SelectedItems as System.Collections.IList, ComboBox.SelectedItems);

            SubscribeToEvents();
        }

        private void ComboSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            UnsubscribeFromEvents();

            UpdateSeletedList(e.AddedItems, e.RemovedItems);

            SubscribeToEvents();
        }

        private void SubscribeToEvents()
        {
            ComboBox.SelectionChanged += ComboSelectionChanged;

            if (SelectedItems != null)
            {
                SelectedItems.CollectionChanged += ContextSelectedItems_CollectionChanged;
            }
        }

        private void UnsubscribeFromEvents()
        {
            ComboBox.SelectionChanged -= ComboSelectionChanged;

            if (SelectedItems != null)
            {
                SelectedItems.CollectionChanged -= ContextSelectedItems_CollectionChanged;
            }
        }

        private void UpdateSeletedList(System.Collections.IList addedItems, System.Collections.IList removedItems)
        {
            var contextItems = SelectedItems as System.Collections.IList;
            if (contextItems == null) return;

            // An emptied combo clears the whole list instead of removing items one by one.
            if (ComboBox.SelectedItems.Count == 0)
            {
                contextItems.Clear();
                return;
            }

            // Otherwise only the deltas are applied, so list items not named in this event are
            // kept.
            foreach (var item in addedItems)
                contextItems.Add(item);

            foreach (var item in removedItems)
                contextItems.Remove(item);
        }

        /// <summary>
        /// Synchronizes "target" to have the same elements as "source".
        /// </summary>
        public static void Transfer(System.Collections.IList source, System.Collections.IList target)
        {
            // A null on either side makes this a no-op; otherwise target is cleared first, so it
            // ends with exactly source's items in source's order.
            if (source == null || target == null) return;
            target.Clear();
            foreach (var item in source)
                target.Add(item);
        }
    }
}
