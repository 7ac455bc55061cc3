/*
 * Supplies child collections for a hierarchical function tree binding. A FunctionTreeViewModel is
 * unwrapped to its NodeTree first. A single FunctionModel gets its Children, which are filled on
 * first request from its owning FunctionsCollection by matching ParentID to ID and sorting by
 * name. A whole FunctionsCollection yields its roots. Any other value gives null.
 */
using RoleSystem.Models;
using RoleSystem.ViewModels;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Data;


namespace RoleSystem.Converters
{
    public class FunctionsHierarchyConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var functionTreeVM = value as FunctionTreeViewModel;
            if(functionTreeVM != null)
            {
                value = functionTreeVM.NodeTree;
            }
               
            var item = value as FunctionModel;
            if (item != null)
            {
                // Children already present are returned as they are, so repeated binding passes
                // don't query the owner again or add duplicates.
                if (item.Children.Any())
                    return item.Children;

                if (item.Owner != null)
                    item.SetChildren(new ObservableCollection<FunctionModel>(item.Owner.Where(i => i.ParentID == item.ID).OrderBy(x => x.Name)));                    

                return item.Children;
            }

            var items = value as FunctionsCollection;
            if (items != null)
            {
                // A root is any item whose ParentID matches no ID in the set, so null and dangling
                // parents both count. For example, IDs {1, 2} with ParentIDs {null, 1} give only
                // item 1.
                var nodes = items.Where(i => !items.Select(x => x.ID).Contains(i.ParentID)).OrderBy(x => x.Name);
                var nodesCollection = new FunctionsCollection(nodes);               
                return nodesCollection;
            }
            else
                return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
