/*
 * Caliburn.Micro screen that shows and edits one NodeModel. SetNode binds the node and refreshes
 * the name bindings. Editing NodeName writes through to the node and raises the changed flag,
 * which marks an unmodified node as Changed.
 */
using System.Linq;
using Caliburn.Micro;
using RoleSystem.Models;

namespace RoleSystem.ViewModels
{
    public class NodeDetailViewModel : Screen
    {
        private NodeModel item;
        private bool allowEdit;
        private bool contentChanged = false;
        private string title = "Node configuration";

        public NodeDetailViewModel()
        {
        }

        public void SetNode(NodeModel node)
        {
            item = node;
            NotifyOfPropertyChange(() => NodeName);
            NotifyOfPropertyChange(() => NodeParentName);
        }

        public bool AllowEdit
        {
            // Reads false while no node is set, even after true was assigned.
            get => allowEdit && item != null;
            set
            {
                allowEdit = value;
                NotifyOfPropertyChange(() => AllowEdit);
            }
        }
        public string NodeName
        {
            get => item?.Name;
            set
            {
                // Dereferences item, so SetNode must have run with a node first.
                item.Name = value;
                PublishDetailContentChanged = true;
                NotifyOfPropertyChange(() => PublishDetailContentChanged);
            }

        }
        public string NodeParentName
        {
            // Finds the parent by ParentID in the node's owner collection; null when there is no
            // match.
            get => item?.OwnerCollection.Where(x => x.ID == item.ParentID).FirstOrDefault()?.Name;
        }


        public bool PublishDetailContentChanged
        {
            get => contentChanged;
            set
            {
                // Only UnModified becomes Changed; other states stay, and setting false never
                // resets the state.
                if (value && item.State == ModifyState.UnModified)
                {
                    item.State = ModifyState.Changed;
                }
                contentChanged = value;
            }
        }

        public string Title
        {
            get => title;
            set
            {
                title = value;
                NotifyOfPropertyChange(() => Title);
            }
        }
    }
}
