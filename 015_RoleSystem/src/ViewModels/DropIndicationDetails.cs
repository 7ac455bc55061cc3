using Telerik.Windows.Controls;
namespace RoleSystem.ViewModels
{
   /// <summary>
   /// Details when to show drop indicator (opacity..)
   /// </summary>
   public class DropIndicationDetails : ViewModelBase
   {
      private object currentDraggedItem;
      private DropPosition currentDropPosition;
      private object currentDraggedOverItem;
      /// <summary>
      /// The last dragged over item
      /// </summary>
      public object CurrentDraggedOverItem
      {
         get
         {
            return this.currentDraggedOverItem;
         }
         set
         {
            // Reference comparison, so assigning the same object again raises no PropertyChanged.
            if (this.currentDraggedOverItem != value)
            {
               this.currentDraggedOverItem = value;
               this.OnPropertyChanged("CurrentDraggedOverItem");
            }
         }
      }
      /// <summary>
      /// Drop position an phase, etc.
      /// </summary>
      public int DropIndex { get; set; }

      /// <summary>
      /// Above or below an item
      /// </summary>
      public DropPosition CurrentDropPosition
      {
         get
         {
            return this.currentDropPosition;
         }
         set
         {
            // Notifies only when the position actually changes between values.
            if (this.currentDropPosition != value)
            {
               this.currentDropPosition = value;
               this.OnPropertyChanged("CurrentDropPosition");
            }
         }
      }

      /// <summary>
      /// The item being dragged
      /// </summary>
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
