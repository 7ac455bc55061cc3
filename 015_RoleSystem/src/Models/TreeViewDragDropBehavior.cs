/*
 * Drives drag and drop on a Telerik tree so that node moves reach a bindable DropCommand with a
 * target parent and position. A drag start puts the node and a DropIndicationDetails object into
 * the payload and records the source node in fields. Each drag-over judges from the pointer's
 * height whether the drop goes before, after or inside the hovered node, writes the index and
 * hovered item into that same details object and refuses the dragged node and everything below it.
 * The drop turns those details and the last destination list into a DragDropParameter, and
 * completion clears the source state.
 */
using Telerik.Windows.Controls.DragDrop;
using Telerik.Windows.Controls;
using Telerik.Windows.DragDrop;
using Telerik.Windows.DragDrop.Behaviors;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telerik.Windows.Controls.TreeView;
using System.Security.Policy;
using System.Collections;
using RoleSystem.ViewModels;
using System.Collections.Generic;
using System.Windows.Interactivity;
using DragEventArgs = Telerik.Windows.DragDrop.DragEventArgs;
using DragEventHandler = Telerik.Windows.DragDrop.DragEventHandler;
using GiveFeedbackEventArgs = Telerik.Windows.DragDrop.GiveFeedbackEventArgs;
using GiveFeedbackEventHandler = Telerik.Windows.DragDrop.GiveFeedbackEventHandler;
using DropPosition = Telerik.Windows.Controls.DropPosition;

namespace RoleSystem.Models
{
    /// <summary>
    /// Behavior for tree drag and drop. It remembers the source and destination lists between drag
    /// events and reports drops with the new parent (the function hovered over, or its parent for a
    /// drop before or after it) and the place among that parent's children.
    /// </summary>
    public class TreeViewDragDropBehavior : Behavior<ItemsControl>
    {
        /// <summary>
        /// True from a drag start in this tree until that drag completes; drag-over checks the
        /// source subtree only while it is set.
        /// </summary>
        private bool isTreeSource = false;
        /// <summary>
        /// The list that holds the dragged node: its parent's children, or the tree's root items.
        /// </summary>
        private IList sourceItems = null;
        /// <summary>
        /// Starts as the root items at drag start, is replaced on each drag-over by the list a drop
        /// would go into, and bounds the index at drop.
        /// </summary>
        private IList destinationItems = null;
        /// <summary>
        /// Data context of the dragged tree item, or null when the drag did not start on an item.
        /// </summary>
        private object sourceItem = null;

        protected override void OnAttached()
        {
            DragDropManager.AddDragInitializeHandler(this.AssociatedObject, new DragInitializeEventHandler(this.OnDragInitialize));
            DragDropManager.AddGiveFeedbackHandler(this.AssociatedObject, new GiveFeedbackEventHandler(this.OnGiveFeedback));
            DragDropManager.AddDragDropCompletedHandler(this.AssociatedObject, new DragDropCompletedEventHandler(this.OnDragDropCompleted));
            DragDropManager.AddDropHandler(this.AssociatedObject, new DragEventHandler(this.OnDrop));
            // Removing before adding leaves a single drag-over subscription if OnAttached runs
            // again on the same control.
            DragDropManager.RemoveDragOverHandler(this.AssociatedObject, new DragEventHandler(this.OnItemDragOver));
            DragDropManager.AddDragOverHandler(this.AssociatedObject, new DragEventHandler(this.OnItemDragOver));
        }

        private void OnDragInitialize(object sender, DragInitializeEventArgs e)
        {
            // Uses the tree item under the pointer or its nearest tree item ancestor; if there is
            // neither, the tree's selected item is dragged.
            RadTreeViewItem item1 = (e.OriginalSource as RadTreeViewItem ?? ((e.OriginalSource as FrameworkElement).ParentOfType<RadTreeViewItem>()));
            object draggedData = item1 != null ? item1.Item : (sender as RadTreeView).SelectedItem;
            IDragPayload payload = DragDropPayloadManager.GeneratePayload(null);
            // The details object travels by reference in the payload, so drag-over updates it, the
            // drag visual shows it and the drop reads it.
            DropIndicationDetails dropIndicationDetails = new DropIndicationDetails();
            dropIndicationDetails.CurrentDraggedItem = draggedData;
            // The template is looked up in the control's own resources; a missing key gives null
            // through the as cast.
            DragVisual visual = new DragVisual() { Content = dropIndicationDetails, ContentTemplate = this.AssociatedObject.Resources["FunctionDragTemplate"] as DataTemplate };
            payload.SetData("DraggedData", draggedData);
            payload.SetData("DropDetails", dropIndicationDetails);
            e.DragVisual = visual;
            // Using the start point as offset keeps the visual where the pointer grabbed it.
            e.DragVisualOffset = e.RelativeStartPoint;
            e.Data = payload;
            e.AllowedEffects = DragDropEffects.All;
            FrameworkElement item = e.OriginalSource as RadTreeViewItem ?? ((e.OriginalSource as FrameworkElement).ParentOfType<RadTreeViewItem>());
            if (item == null)
            {
                sourceItems = (IList)this.AssociatedObject.ItemsSource;
            }
            else
            {
                // A nested node's source list is its parent item's children; a top-level node's is
                // the tree's ItemsSource.
                sourceItems = (item as RadTreeViewItem).ParentItem != null ? (IList)(item as RadTreeViewItem).ParentItem.ItemsSource : (IList)this.AssociatedObject.ItemsSource;
            }
            sourceItem = item?.DataContext;
            destinationItems = this.AssociatedObject.ItemsSource as IList;
            // Set for each drag from the tree and cleared when that drag completes.
            isTreeSource = true;
        }

        private void OnGiveFeedback(object sender, GiveFeedbackEventArgs e)
        {
            e.SetCursor(Cursors.Arrow);
            e.Handled = true;
        }

        private void OnDragDropCompleted(object sender, DragDropCompletedEventArgs e)
        {
            bool wasTreeSource = isTreeSource;
            isTreeSource = false;
            sourceItem = null;
            // Nothing more happens when the drop was refused or the drag did not start in this
            // tree.
            if (e.Effects == DragDropEffects.None || !wasTreeSource)
                return;

            var draggedData = DragDropPayloadManager.GetDataFromObject(e.Data, "DraggedData");
        }

        private void OnDrop(object sender, DragEventArgs e)
        {
            if (isTreeSource)
            {
                var draggedData = DragDropPayloadManager.GetDataFromObject(e.Data, "DraggedData");
            }

            // Drag-over sets None for refused positions, so such drops end here.
            if (e.Effects == DragDropEffects.None)
                return;

            {
                // The nearest tree item above the drop's original source is the node under the
                // pointer.
                RadTreeViewItem parentItem = (e.OriginalSource as FrameworkElement).ParentOfType<RadTreeViewItem>();
                DropIndicationDetails dropIndicationDetails = DragDropPayloadManager.GetDataFromObject(e.Data, "DropDetails") as DropIndicationDetails;
                object draggedItem = DragDropPayloadManager.GetDataFromObject(e.Data, "DraggedData");

                // Drag-over sets this to null when hovering inside a node with no children list,
                // in which case no command runs.
                if (destinationItems != null)
                {
                    // Clamps the index to 0 through Count; with 3 items, 4 becomes 3 and -1
                    // becomes 0.
                    var dropIndex = dropIndicationDetails.DropIndex >= destinationItems.Count ? destinationItems.Count : dropIndicationDetails.DropIndex < 0 ? 0 : dropIndicationDetails.DropIndex;
                    // Inside makes the hovered item the new parent; Before and After make the
                    // hovered item's parent the new parent (none at the top level), with the node
                    // placed at dropIndex among its children. The parent is cast to FunctionModel,
                    // so an item of another type throws.
                    FunctionModel newParent = (FunctionModel)(dropIndicationDetails.CurrentDropPosition == DropPosition.Inside ? dropIndicationDetails.CurrentDraggedOverItem : parentItem?.ParentItem?.Item);
                    var dropParameter = new DragDropParameter() { DraggedItem = draggedItem, DraggedItemParent = newParent, DropIndex = dropIndex, ItemsSource = this.AssociatedObject.ItemsSource };
                    if (this.DropCommand != null && this.DropCommand.CanExecute(dropParameter))
                    {
                        this.DropCommand.Execute(dropParameter);
                    }
                }
            }
        }

        public ICommand DropCommand
        {
            get { return (ICommand)this.GetValue(DropCommandProperty); }
            set { this.SetValue(DropCommandProperty, value); }
        }

        public static readonly DependencyProperty DropCommandProperty =
                                  DependencyProperty.Register("DropCommand", typeof(ICommand), typeof(TreeViewDragDropBehavior), new PropertyMetadata(null));

        private void OnItemDragOver(object sender, DragEventArgs e)
        {
            // The Telerik tree options and the dragged data are read here but not used below.
            var options = DragDropPayloadManager.GetDataFromObject(e.Data, TreeViewDragDropOptions.Key) as TreeViewDragDropOptions;

            var draggedData = DragDropPayloadManager.GetDataFromObject(e.Data, "DraggedData");
            DropIndicationDetails dropIndicationDetails = DragDropPayloadManager.GetDataFromObject(e.Data, "DropDetails") as DropIndicationDetails;
            RadTreeViewItem item = (e.OriginalSource as FrameworkElement).ParentOfType<RadTreeViewItem>();
            FrameworkElement originalSource = e.OriginalSource as FrameworkElement;
            // Over an area with no tree item, the details and effects stay as they were.
            if (item != null)
            {
                // The point is taken relative to the tree item, while GetPosition measures against
                // the original source's height.
                DropPosition position = GetPosition(originalSource, e.GetPosition(item));
                if (position != DropPosition.Inside)
                {
                    e.Effects = DragDropEffects.All;
                    // Before and After insert into the hovered node's own list: its parent's
                    // children below the top level, the root items at it.
                    destinationItems = item.Level > 0 ? (IList)item.ParentItem.ItemsSource : (IList)this.AssociatedObject.ItemsSource;
                    // IndexOf returns -1 when the item is not in that list; the drop clamps that
                    // to 0.
                    int index = destinationItems.IndexOf(item.Item);
                    // Before keeps the hovered index and After adds one; hovering the item at
                    // index 2 gives 2 or 3.
                    dropIndicationDetails.DropIndex = (position == DropPosition.Before) ? index : index + 1;
                }
                else
                {
                    // Inside inserts into the hovered node's children; a node with no children
                    // list refuses the drop.
                    destinationItems = (IList)item.ItemsSource;

                    // A drop inside always goes first among the children.
                    const int dropIndex = 0;
                    if (destinationItems == null)
                    {
                        e.Effects = DragDropEffects.None;
                    }
                    else
                    {
                        e.Effects = DragDropEffects.All;
                        dropIndicationDetails.DropIndex = dropIndex;
                    }
                }
                // The drop reads these to pick the new parent.
                dropIndicationDetails.CurrentDraggedOverItem = item.Item;
                dropIndicationDetails.CurrentDropPosition = position;

                // Checked last so it overrides any effect set above: a node cannot be dropped onto
                // itself or its descendants.
                if (isTreeSource && IsChildOfSource(item))
                {
                    e.Effects = DragDropEffects.None;
                }
            }
            // Always handled, so the tree's own drag-over handling does not alter the effects set
            // here.
            e.Handled = true;
        }

        private bool IsChildOfSource(FrameworkElement item)
        {
            // Walks from the hovered item up through each ancestor tree item until there is none
            // left.
            for (FrameworkElement currentItem = item; currentItem != null; currentItem = currentItem.ParentOfType<RadTreeViewItem>())
            {
                // Item is typed as object, so this compares references; a null sourceItem matches
                // an item whose Item is null.
                if (((RadTreeViewItem)currentItem).Item == sourceItem)
                {
                    return true;
                }
            }

            return false;
        }

        private DropPosition GetPosition(FrameworkElement item, Point point)
        {
            // Splits the height into quarters; with 40 pixels, Y below 10 is Before, Y above 30 is
            // After and 10 to 30 is Inside.
            if (point.Y < item.ActualHeight / 4d)
            {
                return DropPosition.Before;
            }
            else if (point.Y > item.ActualHeight * 3d / 4d)
            {
                return DropPosition.After;
            }
            else
            {
                return DropPosition.Inside;
            }
        }
    }
}
