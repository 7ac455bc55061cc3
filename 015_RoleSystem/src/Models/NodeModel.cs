/*
 * Describes a tree node with an ID, a nullable ParentID, a type ID, a linked ID and its attached
 * roles, with change notification from Screen, alongside a small ID and name pair type. The type
 * label, type icon, state icon, search bolding and filter visibility are computed from these
 * values on each read. The owning NodesCollection is set through SetOwnerCollection, and the node
 * hierarchy converter queries it for children. Clone makes an editing copy that includes cloned
 * roles, and ToDto reduces the node to a RoleNode that carries role IDs.
 */
using Caliburn.Micro;
using IdentityService.DTO;
using RoleSystem.ViewModels;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;


namespace RoleSystem.Models
{
    public class NodeType
    {
        public int ID { get; set; }
        public string Name { get; set; }
    }



    public class NodeModel : Screen
    {
        private ModifyState state;
        private bool foundElement;
        public bool IsRemovedByFilter;
        public bool IsRemovedByCompanyFilter;
        private bool isExpanded;

        public int ID { get; set; }

        public int? ParentID { get; set; }

        public string Name { get; set; }

        public int NodeTypeID { get; set; }

        /// <summary>
        /// Type IDs 2, 3 and 5 get their own labels; every other value, including 0, reads as Node.
        /// </summary>
        public string TypeName
        {
            get
            {
                switch (NodeTypeID)
                {
                    case 2: return "Whitelabel";
                    case 3: return "Company";
                    case 5: return "Employee";
                    default: return "Node";
                }
            }
        }

        /// <summary>
        /// Only the Changed state has an icon; all other states give an empty string, not null.
        /// </summary>
        public string NodeStateImage
        {
            get
            {
                switch (State)
                {
                    case ModifyState.Changed: return "pack://application:,,,/RoleSystem;component/Images/ChangeQueryUpdateQuery_16x.png";

                    default: return "";
                }
            }
        }

        public int LinkedID { get; set; }

        public List<RoleModel> Roles { get; set; } = new List<RoleModel>();

        public ModifyState State
        {
            get { return state; }
            set
            {
                if (State != value)
                {
                    state = value;
                    // A State change notifies NodeStateImage, the icon path derived from it, and
                    // not State itself.
                    NotifyOfPropertyChange(() => NodeStateImage);
                }
            }
        }

        
        /// <summary>
        /// Set only through SetOwnerCollection or by a subclass; the hierarchy converter reads it
        /// to find this node's children.
        /// </summary>
        public NodesCollection OwnerCollection { get; protected set; }

        internal void SetOwnerCollection(NodesCollection collection)
        {
            OwnerCollection = collection;
        }

        /// <summary>
        /// Uses the same type IDs as TypeName; any other type returns null.
        /// </summary>
        public string NodeTypeImage
        {
            get
            {
                switch (NodeTypeID)
                {
                    case 2: return "Whitelabel_16.png";
                    case 3: return "Company_16.png";
                    case 5: return "Logins_16.png";
                    default:
                        return null;
                }
            }
        }

        /// <summary>
        /// Roles are cloned one by one, so the copy's role list and role objects are separate from
        /// the original's. OwnerCollection and display flags are not copied.
        /// </summary>
        internal NodeModel Clone(bool resetModifiedState)
        {
            var clone = new NodeModel
            {
                ID = ID,
                Name = Name,
                NodeTypeID = NodeTypeID,
                ParentID = ParentID,
                LinkedID = LinkedID,
                Roles = Roles.Select(x=> x.Clone(resetModifiedState)).ToList(),
                State = resetModifiedState ? ModifyState.UnModified : State
            };
            return clone;
        }

        /// <summary>
        /// Each role's ID is unwrapped with Value, so a role whose ID is null throws
        /// InvalidOperationException here.
        /// </summary>
        internal RoleNode ToDto()
        {
            return new RoleNode
            {
                ID = ID,
                Name = Name,
                ParentID = ParentID,
                LinkedID = LinkedID,
                Roles = Roles.Select(x=>x.ID.Value).ToList()
            };
        }

        public string FoundFontWeight
        {
            get
            {
                return FoundElement ? "Bold" : "Normal";
            }
        }

        /// <summary>
        /// Raises FoundFontWeight on every assignment, even when the value is unchanged.
        /// </summary>
        public bool FoundElement {
            get { return foundElement; }
            set
            {
                foundElement = value;
                NotifyOfPropertyChange(() => FoundFontWeight);
            }
        }

        public string IsHidden
        {
            get
            {
                // Either filter flag hides the node; both are plain fields without notification.
                return IsRemovedByFilter || IsRemovedByCompanyFilter ? "Collapsed" : "Visible";
            }
        }

        public bool IsExpanded
        {
            get { return isExpanded; }
            set
            {
                if (IsExpanded != value)
                {
                    isExpanded = value;
                    NotifyOfPropertyChange(() => IsExpanded);
                }
            }
        }

        
    }
}
