/*
 * Holds the live state of one drag-and-drop gesture for a drop indicator to bind to: the dragged
 * item, the item under the pointer, the drop position and an index. The three notifying setters
 * compare before calling OnPropertyChanged from ViewModelBase, so assigning the same value again
 * raises nothing.
 */
using Telerik.Windows.Controls;

namespace OfferSystem.Models
{
    public class DropIndicationDetails : ViewModelBase
    {
        private object currentDraggedItem;

        private DropPosition currentDropPosition;

        private object currentDraggedOverItem;

        /// <summary>
        /// The type is object, so != compares references here. An equal value in a different box or
        /// instance still counts as a change and notifies.
        /// </summary>
        public object CurrentDraggedOverItem
        {
            get
            {
                return this.currentDraggedOverItem;
            }
            set
            {
                if (this.currentDraggedOverItem != value)
                {
                    this.currentDraggedOverItem = value;
                    this.OnPropertyChanged("CurrentDraggedOverItem");
                }
            }
        }

        /// <summary>
        /// Unlike the other three properties, DropIndex raises no change notification, so bindings
        /// are not told when it changes.
        /// </summary>
        public int DropIndex { get; set; }

        public DropPosition CurrentDropPosition
        {
            get
            {
                return this.currentDropPosition;
            }
            set
            {
                if (this.currentDropPosition != value)
                {
                    this.currentDropPosition = value;
                    this.OnPropertyChanged("CurrentDropPosition");
                }
            }
        }

        public object CurrentDraggedItem
        {
            get
            {
                return this.currentDraggedItem;
            }
            set
            {
                if (this.currentDraggedItem != value)
                {
                    this.currentDraggedItem = value;
                    this.OnPropertyChanged("CurrentDraggedItem");
                }
            }
        }
    }
}
