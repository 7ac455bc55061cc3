using System.Collections;
using System.Collections.Generic;
using Telerik.Windows.Controls.DragDrop;

namespace RoleSystem.Models
{
    /// <summary>
    /// Parameter passed to the drag and drop commands; DraggedItemParent and DropIndex are set only
    /// by tree drops.
    /// </summary>
    public class DragDropParameter
    {
        public object DraggedItem { get; set; }
        public object DraggedItemParent { get; set; }
        public int DropIndex { get; set; }
        public IEnumerable ItemsSource { get; set; }
        public DragStatus DragStatus { get; set; }
    }
}
