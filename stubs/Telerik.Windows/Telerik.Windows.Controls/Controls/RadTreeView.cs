// Stand-in for Telerik's WPF controls: the tree view, built on WPF's TreeView and TreeViewItem.
using System.Windows;
using System.Windows.Controls;

namespace Telerik.Windows.Controls
{
    public class RadTreeView : System.Windows.Controls.TreeView
    {
        protected override DependencyObject GetContainerForItemOverride()
        {
            return new RadTreeViewItem();
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is RadTreeViewItem;
        }
    }

    public class RadTreeViewItem : System.Windows.Controls.TreeViewItem
    {
        /// <summary>
        /// The data item this container shows.
        /// </summary>
        public object Item
        {
            get { return ItemsControlFromItemContainer(this)?.ItemContainerGenerator.ItemFromContainer(this) ?? DataContext; }
        }

        /// <summary>
        /// The tree item containing this one, or null at the top level.
        /// </summary>
        public RadTreeViewItem ParentItem
        {
            get { return ItemsControlFromItemContainer(this) as RadTreeViewItem; }
        }

        /// <summary>
        /// The depth of this item: 0 at the top level.
        /// </summary>
        public int Level
        {
            get
            {
                int level = 0;
                for (var parent = ParentItem; parent != null; parent = parent.ParentItem)
                {
                    level++;
                }

                return level;
            }
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new RadTreeViewItem();
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is RadTreeViewItem;
        }
    }

    /// <summary>
    /// Items control base of Telerik's list controls.
    /// </summary>
    public class BaseItemsControl : ItemsControl
    {
    }
}

namespace Telerik.Windows.Controls.TreeView
{
    /// <summary>
    /// Options of a tree view drag, stored in the drag data under Key.
    /// </summary>
    public class TreeViewDragDropOptions
    {
        public const string Key = "TreeViewDragDropOptions";
    }
}
