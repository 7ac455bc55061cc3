/*
 * Hooks Telerik drag and drop events on an items control and reports list drags and drops to
 * bindable commands. A drag start takes the data context of the element under the pointer, stores
 * it in the payload under "DragData", shows it with DragCueTemplate and hands it with the
 * control's ItemsSource to DragCommand. A drop reads that item back from the payload and passes
 * it, with the target's ItemsSource, to DropCommand. The preview-drop and completed handlers
 * expect the sender to be a RadListBox whose DataContext is a RoleListViewModel. The preview
 * handler marks the drop handled when that view model's CanDragDrop is false.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using Telerik.Windows.DragDrop;
using Telerik.Windows.DragDrop.Behaviors;
using Telerik.Windows.Controls;
using System.Windows.Interactivity;
using Telerik.Windows.Controls.DragDrop;
using DragEventArgs = Telerik.Windows.DragDrop.DragEventArgs;
using DragEventHandler = Telerik.Windows.DragDrop.DragEventHandler;

namespace RoleSystem.Models
{
    public class ListBoxDragDropBehavior : Behavior<ItemsControl>
    {

        protected override void OnAttached()
        {
            base.OnAttached();
            // The four handlers are registered on the associated control, so they see drags that
            // start in it and drops that land on it.
            DragDropManager.AddDragInitializeHandler(this.AssociatedObject, new DragInitializeEventHandler(this.OnDragInitializeHandler));
            DragDropManager.AddPreviewDropHandler(this.AssociatedObject, new DragEventHandler(this.OnPreviewDropHandler));
            DragDropManager.AddDropHandler(this.AssociatedObject, new DragEventHandler(this.OnDropHandler));
            DragDropManager.AddDragDropCompletedHandler(this.AssociatedObject, new DragDropCompletedEventHandler(this.OnDragDropCompletedHandler));
        }

        private void OnDragInitializeHandler(object sender, DragInitializeEventArgs e)
        {
            e.AllowedEffects = DragDropEffects.All;

            // The payload is created without a data converter, so only the keys set here travel
            // with the drag.
            IDragPayload payload = DragDropPayloadManager.GeneratePayload(null);
            // Inside an item template the element under the pointer has the list entry as its data
            // context, so that entry becomes the dragged item.
            var draggedItem = ((FrameworkElement)e.OriginalSource).DataContext;
            payload.SetData("DragData", draggedItem);
            e.Data = payload;

            // With no DragCueTemplate set, the ContentControl uses WPF's default presentation of
            // the item.
            e.DragVisual = new ContentControl()
            {
                Content = draggedItem,
                ContentTemplate = this.DragCueTemplate
            };

            e.Handled = true;

            // DraggedItemParent and DropIndex keep their defaults (null and 0) because a list has
            // no parent or position to report.
            var dragDropParameter = new DragDropParameter() { DraggedItem = draggedItem, ItemsSource = this.AssociatedObject.ItemsSource };

            // The command runs only when it is bound and its CanExecute accepts the parameter.
            if (this.DragCommand != null && this.DragCommand.CanExecute(dragDropParameter))
            {
                this.DragCommand.Execute(dragDropParameter);
            }
        }

        private void OnDragDropCompletedHandler(object sender, DragDropCompletedEventArgs e)
        {

            var data = DragDropPayloadManager.GetDataFromObject(e.Data, "DragData");
            // Both casts use as, so a sender that is not a RadListBox, or a data context of
            // another type, makes the next line throw.
            var viewModel = (sender as RadListBox).DataContext as ViewModels.RoleListViewModel;
            bool canDrag = viewModel.CanDragDrop;
            if (canDrag)
            {
            }
            e.Handled = true;
        }

        private void OnDropHandler(object sender, DragEventArgs e)
        {
            // The item comes from the payload key set at drag start, so a drag from another
            // control that uses this behavior also delivers its item here.
            var data = DragDropPayloadManager.GetDataFromObject(e.Data, "DragData");
            // ItemsSource is the drop target's list, not the list the item came from.
            var dragDropParameter = new DragDropParameter() { DraggedItem = data, ItemsSource = this.AssociatedObject.ItemsSource };

            if (this.DropCommand != null && this.DropCommand.CanExecute(dragDropParameter))
            {
                this.DropCommand.Execute(dragDropParameter);
            }
            e.Handled = true;
        }

        private void OnPreviewDropHandler(object sender, DragEventArgs e)
        {
            var data = DragDropPayloadManager.GetDataFromObject(e.Data, "DragData");
            var viewModel = (sender as RadListBox).DataContext as ViewModels.RoleListViewModel;
            // When CanDragDrop is false the preview drop is marked handled; otherwise it is left
            // for the normal drop handling.
            bool canDrag = viewModel.CanDragDrop;
            if (!canDrag)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Gets or sets the drag command.
        /// </summary>
        public ICommand DragCommand
        {
            // Stored as a dependency property so XAML can bind it to a view model command.
            get { return (ICommand)this.GetValue(ListBoxDragDropBehavior.DragCommandProperty); }
            set { this.SetValue(ListBoxDragDropBehavior.DragCommandProperty, value); }
        }

        /// <summary>
        /// The DependencyProperty for the drag command
        /// </summary>
        public static readonly DependencyProperty DragCommandProperty =
            DependencyProperty.Register("DragCommand", typeof(ICommand), typeof(ListBoxDragDropBehavior), new PropertyMetadata(null));

        /// <summary>
        /// Gets or sets the drop command.
        /// </summary>
        public ICommand DropCommand
        {
            get { return (ICommand)this.GetValue(ListBoxDragDropBehavior.DropCommandProperty); }
            set { this.SetValue(ListBoxDragDropBehavior.DropCommandProperty, value); }
        }

        /// <summary>
        /// The DependencyProperty for the drop command
        /// </summary>
        public static readonly DependencyProperty DropCommandProperty =
            DependencyProperty.Register("DropCommand", typeof(ICommand), typeof(ListBoxDragDropBehavior), new PropertyMetadata(null));

        /// <summary>
        /// Gets or sets the drag cue template.
        /// </summary>
        /// <value>The drag cue template.</value>
        public DataTemplate DragCueTemplate
        {
            get { return (DataTemplate)this.GetValue(ListBoxDragDropBehavior.DragCueTemplateProperty); }
            set { this.SetValue(ListBoxDragDropBehavior.DragCueTemplateProperty, value); }
        }

        /// <summary>
        /// Identifies the DragCueTemplate dependency property.
        /// </summary>
        public static readonly DependencyProperty DragCueTemplateProperty =
            DependencyProperty.Register("DragCueTemplate", typeof(DataTemplate), typeof(ListBoxDragDropBehavior), new PropertyMetadata(null));
    }
}
