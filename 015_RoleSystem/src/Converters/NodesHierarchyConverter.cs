/*
 * Supplies child collections for a hierarchical node tree binding. A NodeTreeViewModel is
 * unwrapped to its NodeTree first. A NodeModel gets a new NodesCollection of the entries in its
 * OwnerCollection whose ParentID equals its ID, sorted by name and tied back to that node. A
 * NodesCollection or ListCollectionView yields its items with ParentID 0 as roots. Anything else
 * gives null.
 */
using Caliburn.Micro;
using RoleSystem.Models;
using RoleSystem.ViewModels;
using System;
using System.Linq;
using System.Windows.Data;


namespace RoleSystem.Converters
{
    public class NodesHierarchyConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var nodeTreeVM = value as NodeTreeViewModel;
            if(nodeTreeVM != null)
            {
                value = nodeTreeVM.NodeTree;
            }

            var item = value as NodeModel;
            if (item != null)
            {
                // The child list is rebuilt on every call. OwnerCollection must already be set, or
                // this query throws.
                var newnodesCollection = item.OwnerCollection.Where(i => i.ParentID == item.ID);


                var nodes = new NodesCollection(newnodesCollection.OrderBy(x=> x.Name));
                // Tying the new collection back to its parent node lets that collection know which
                // node it lists children of.
                nodes.SetAssociatedItem(item);
                return nodes;
            }

            var items = value as NodesCollection;
            if (items != null)
            {
                // Only items with ParentID exactly 0 are roots; a null ParentID does not match.
                var nodesCollection = new NodesCollection(items.Where(i => i.ParentID == 0));

                return nodesCollection;
            }
            else
            {
                var items2 = value as ListCollectionView;
                if (items2 != null)
                {
                    // OfType drops any view item that isn't a NodeModel before the root filter
                    // runs.
                    var temp = items2.OfType<NodeModel>().ToList();
                    var nodesCollection = new NodesCollection(temp.Where(i => i.ParentID == 0));

                    return nodesCollection;
                }    
                else
                    return null;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
