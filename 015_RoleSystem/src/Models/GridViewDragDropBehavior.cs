/*
 * Attaches Telerik drag-and-drop handling to an items control and turns drags and drops into
 * view-model commands. When a drag starts, the dragged row's item is packed into a payload
 * together with a DropIndicationDetails object, which also serves as the drag visual's content.
 * DragCommand then receives the pressed element's data context and the grid's item list. During
 * drag-over and drop, the dragged item's type is compared with the element type of the target's
 * ItemsSource. Only a matching drop with an effect other than None runs DropCommand. Both commands
 * are optional and checked with CanExecute first.
 */
using RoleSystem.ViewModels;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interactivity;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.DragDrop;
using DragEventArgs = Telerik.Windows.DragDrop.DragEventArgs;
using GiveFeedbackEventArgs = Telerik.Windows.DragDrop.GiveFeedbackEventArgs;


namespace RoleSystem.Models
{
    public class GridViewDragDropBehavior : Behavior<BaseItemsControl>
    {
        /// <summary>
        /// Holds the <code>DropCommand</code> property value (dependency property).
        /// </summary>
        public static readonly DependencyProperty DropCommandProperty =
            DependencyProperty.Register("DropCommand", typeof(ICommand), typeof(GridViewDragDropBehavior), new PropertyMetadata(null));
        /// <summary>
        /// Command run when a drag starts; it is null by default, like DropCommand.
        /// </summary>
        public static readonly DependencyProperty DragCommandProperty =
            DependencyProperty.Register("DragCommand", typeof(ICommand), typeof(GridViewDragDropBehavior), new PropertyMetadata(null));

        public ICommand DropCommand
        {
            get { return (ICommand)GetValue(DropCommandProperty); }
            set { SetValue(DropCommandProperty, value); }
        }

        public ICommand DragCommand
        {
            get { return (ICommand)GetValue(DragCommandProperty); }
            set { SetValue(DragCommandProperty, value); }
        }

        /// <summary>
        /// All five handlers are registered on the same associated control, so it both starts drags
        /// and accepts drops.
        /// </summary>
        protected override void OnAttached()
        {
            DragDropManager.AddDragInitializeHandler(AssociatedObject, OnDragInitialize);
            DragDropManager.AddGiveFeedbackHandler(AssociatedObject, OnGiveFeedback);
            DragDropManager.AddDropHandler(AssociatedObject, OnDrop);
            DragDropManager.AddDragDropCompletedHandler(AssociatedObject, OnDragDropCompleted);
            DragDropManager.AddDragOverHandler(AssociatedObject, OnDragOver);           
        }

        void OnDragInitialize(object sender, DragInitializeEventArgs e)
        {
            DropIndicationDetails dropHandlerSettings = new DropIndicationDetails();

            // Uses the row itself if the press landed on it, otherwise walks up from the element
            // to its GridViewRow. If no row is found, the grid's SelectedItem is dragged.
            GridViewRow draggedRow = e.OriginalSource as GridViewRow ?? (e.OriginalSource as FrameworkElement).ParentOfType<GridViewRow>();
            // The pressed element's data context is captured separately. DragCommand receives it,
            // while the payload carries the row item.
            var dataContext = ((FrameworkElement)e.OriginalSource).DataContext;
            var draggedItem = draggedRow != null ? draggedRow.Item : (sender as RadGridView).SelectedItem;
            dropHandlerSettings.CurrentDraggedItem = draggedItem;

            //Handles the payload.
            var payload = DragDropPayloadManager.GeneratePayload(null);
            // The keys DraggedData and DropDetails written here are the ones OnDragOver, OnDrop
            // and OnDragDropCompleted read back.
            payload.SetData("DraggedData", draggedItem);
            payload.SetData("DropDetails", dropHandlerSettings);
            e.Data = payload;

            // The visual shows the DropIndicationDetails through the control's DraggedItemTemplate
            // resource; if that resource is absent, the cast yields null.
            e.DragVisual = new DragVisual { Content = dropHandlerSettings, ContentTemplate = this.AssociatedObject.Resources["DraggedItemTemplate"] as DataTemplate };            
            // Offsetting by the start point keeps the visual at the same place under the cursor as
            // where the drag began.
            e.DragVisualOffset = e.RelativeStartPoint;
            e.AllowedEffects = DragDropEffects.All;            

            DragDropParameter dragDropParam = new DragDropParameter();
            dragDropParam.DraggedItem = dataContext;

            var grid = base.AssociatedObject;
            dragDropParam.ItemsSource = grid.ItemsSource as IList;
            if ((DragCommand != null) && DragCommand.CanExecute(dragDropParam))
            {
                DragCommand.Execute(dragDropParam);
            }            
        }

        void OnGiveFeedback(object sender, GiveFeedbackEventArgs e)
        {            
            // Always shows the arrow cursor and marks the feedback handled, so the default drag
            // cursors are not applied.
            e.SetCursor(System.Windows.Input.Cursors.Arrow);
            e.Handled = true;
        }

        void OnDragDropCompleted(object sender, DragDropCompletedEventArgs e)
        {
            object draggingData = DragDropPayloadManager.GetDataFromObject(e.Data, "DraggedData");
            if (draggingData == null)
            {
                return;
            }
        }

        private void OnDrop(object sender, DragEventArgs e)
        {
           
            object draggingData = DragDropPayloadManager.GetDataFromObject(e.Data, "DraggedData");

            // The element type comes from the generic list interface of the ItemsSource; for
            // example, a List<RoleModel> yields RoleModel.
            Type sourceType = (base.AssociatedObject.ItemsSource as IList).AsQueryable().ElementType;
            DropIndicationDetails dropHandlerSettings = DragDropPayloadManager.GetDataFromObject(e.Data, "DropDetails") as DropIndicationDetails;

            if (dropHandlerSettings == null || draggingData == null)
            {
                return;
            }

            // An exact type match is required, so an instance of a subclass of the element type is
            // rejected too.
            if (draggingData.GetType() != sourceType)
            {                
                return;
            }
                      
            DragDropParameter dragDropParam = new DragDropParameter();
            dragDropParam.DraggedItem = draggingData;
            var grid = base.AssociatedObject;
            dragDropParam.ItemsSource = grid.ItemsSource as IList;
            // A drop with effect None skips the command but is still marked handled below.
            if (e.Effects != DragDropEffects.None)
            {
                if ((DropCommand != null) && DropCommand.CanExecute(dragDropParam))
                {                    
                    DropCommand.Execute(dragDropParam);
                }                  
            }
            e.Handled = true;
            
        }

        /// <summary>
        /// A drag whose type doesn't match gets effect None. The target is still recorded in the
        /// shared DropIndicationDetails with position Inside, and the event is handled.
        /// </summary>
        void OnDragOver(object sender, DragEventArgs e)
        {
            object draggingData = DragDropPayloadManager.GetDataFromObject(e.Data, "DraggedData");
            Type sourceType = (base.AssociatedObject.ItemsSource as IList).AsQueryable().ElementType;
            if (draggingData == null)
            {
                return;
            }           
           
            if (draggingData.GetType() != sourceType)
            {
                e.Effects = DragDropEffects.None;
            }
           
            DropIndicationDetails dropHandlerSettings = DragDropPayloadManager.GetDataFromObject(e.Data, "DropDetails") as DropIndicationDetails;
            // The recorded target is the whole control, not the row under the cursor.
            dropHandlerSettings.CurrentDraggedOverItem = base.AssociatedObject;
            dropHandlerSettings.CurrentDropPosition = DropPosition.Inside;
            e.Handled = true;
        }
    }
}
