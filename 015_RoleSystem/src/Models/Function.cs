/*
 * A plain tree node with a name, a description and a sub-function list that is created once; only
 * the list's contents can change.
 */
using System.Collections.ObjectModel;

namespace RoleSystem.Models
{
    public class Function
    {
        private readonly ObservableCollection<Function> _subFunction = new ObservableCollection<Function>();

        public ObservableCollection<Function> SubFunction { get { return _subFunction; } }

        
        public string Name { get; set; }
        public string Description { get; set; }
        
    }
}
