/*
 * Represents one function in an editable tree, with change notification from Caliburn.Micro's
 * Screen. Each item keeps an ID, a nullable ParentID, a reference to the FunctionsCollection that
 * owns it, and a Children collection that the hierarchy converter fills from that owner. State
 * drives a status icon name. Flags for search matches, filtering, expansion and editing drive the
 * bound display strings. Clone and ToDto copy the identifying fields out, for editing copies and
 * for the service DTO.
 */
using Caliburn.Micro;
using IdentityService.DTO;
using RoleSystem.ViewModels;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Telerik.Windows.Controls;


namespace RoleSystem.Models
{
    public class FunctionModel : Screen
    {
        string name;
        private ModifyState state;
        bool raiseChangeEvent;
        FunctionsCollection owner;
        ObservableCollection<FunctionModel> children;
        string imageSource;
        private bool foundElement;
        public bool IsRemovedByFilter;
        private bool toHideByFilter;
        private bool filterElementByRole;
        private bool isExpanded;
        private bool canEdit;

        /// <summary>
        /// Children starts as an empty collection, so the hierarchy converter can call Any on it
        /// straight away.
        /// </summary>
        public FunctionModel()
        {
            Children = new ObservableCollection<FunctionModel>();
        }

        public int? ID { get; set; }


        public int? ParentID { get; set; }

        public string Name
        {
            get { return name; }
            set
            {
                // Notifies only on a real change, so assigning the same name again raises no
                // PropertyChanged.
                if (name != value)
                {
                    name = value;
                    NotifyOfPropertyChange(() => Name);
                }
            }
        }

        public string Description { get; set; }

        public bool Ownership { get; set; }

        public ModifyState State
        {
            get { return state; }
            set
            {
                if (State != value)
                {
                    state = value;
                    // A State change raises notification for ImageSource, the icon name derived
                    // from it, and not for State itself.
                    NotifyOfPropertyChange(() => ImageSource);
                }
            }
        }

        public DelegateCommand AddCommand { get; set; }
        public DelegateCommand RemoveCommand { get; set; }

        public bool RaiseChangeEvent
        {
            get
            {
                return raiseChangeEvent;
            }
            set
            {
                raiseChangeEvent = value;
                NotifyOfPropertyChange(()=>RaiseChangeEvent);
            }
        }

        /// <summary>
        /// Copies only ID, Name, Description, ParentID, State, RaiseChangeEvent and Ownership;
        /// Children, Owner, commands and display flags start fresh. With resetModifiedState true,
        /// the copy is UnModified and RaiseChangeEvent is false. Otherwise State is kept and
        /// RaiseChangeEvent is copied.
        /// </summary>
        public FunctionModel Clone(bool resetModifiedState)
        {
            var clone = new FunctionModel
            {
                ID = ID,
                Name = Name,
                Description = Description,
                ParentID = ParentID,
                State = resetModifiedState ? ModifyState.UnModified : State,
                RaiseChangeEvent = !resetModifiedState && RaiseChangeEvent,
                Ownership = Ownership
            };
            return clone;
        }

        public FunctionsCollection Owner
        {
            get { return owner; }
            set
            {
                owner = value;
                NotifyOfPropertyChange(() => Owner);
            }
        }

        internal void SetOwner(FunctionsCollection collection)
        {
            Owner = collection;
        }
        
        /// <summary>
        /// Appends to the existing Children instead of replacing the collection, so bound views see
        /// Add events and keep their reference.
        /// </summary>
        internal void SetChildren(ObservableCollection<FunctionModel> collection)
        {
            
            foreach (var item in collection)
            {
                Children.Add(item);
            }
               
        }

        public ObservableCollection<FunctionModel> Children
        {
            get
            {
                return children;
            }
            set
            {
                if(children != value)
                {
                    children = value;
                    NotifyOfPropertyChange(()=>Children);
                }
                
            }
        }

        /// <summary>
        /// Computed from State on each read: Create, Changed and Delete each map to an icon file
        /// name, and any other state maps to null.
        /// </summary>
        public string ImageSource
        {
            get
            {
                switch (State)
                {
                    case ModifyState.Create: return "ChangeQueryInsertResults_16x.png";
                    case ModifyState.Changed: return "ChangeQueryUpdateQuery_16x.png";
                    case ModifyState.Delete: return "ChangeQueryDeleteQuery_16x.png";
                    default: return null;
                }
            }
            set
            {
                imageSource = value;
            }
        }

        /// <summary>
        /// Reads Bold while FoundElement is true; FoundElement's setter raises the notification for
        /// this property.
        /// </summary>
        public string FoundFontWeight
        {
            get
            {
                return FoundElement ? "Bold" : "Normal";
            }
        }

        public bool FoundElement
        {
            get { return foundElement; }
            set {
                if (FoundElement != value)
                {
                    foundElement = value;
                    NotifyOfPropertyChange(() => FoundFontWeight);
                }
            }
        }

        /// <summary>
        /// Read from the public IsRemovedByFilter field, which raises no change notification of its
        /// own.
        /// </summary>
        public string IsHidden
        {
            get
            {
                return IsRemovedByFilter ? "Collapsed" : "Visible";
            }
        }

        /// <summary>
        /// A change raises notification for HideByOwnership, the string the view reads, which
        /// becomes Collapsed while this is true.
        /// </summary>
        public bool ToHideByFilter
        {
            get { return toHideByFilter; }
            set
            {
                if(ToHideByFilter != value)
                {
                    toHideByFilter = value;
                    NotifyOfPropertyChange(()=>HideByOwnership);
                }
                
            }
        }

        public string HideByOwnership
        {
            get
            {
                return ToHideByFilter ? "Collapsed" : "Visible";
            }
        }

        public bool FilterElementByRole
        {
            get { return filterElementByRole; }
            set {
                if (FilterElementByRole != value)
                {
                    filterElementByRole = value;
                    NotifyOfPropertyChange(() => FilterElementByRole);
                }
            }
        }

        public bool IsExpanded
        {
            get { return isExpanded; }
            set
            {
                if(IsExpanded != value)
                {
                    isExpanded = value;
                    NotifyOfPropertyChange(() => IsExpanded);
                }
            }
        }

        public bool CanEdit
        {
            get { return canEdit; }
            set
            {

                if(CanEdit != value)
                {
                    canEdit = value;
                    NotifyOfPropertyChange(() => CanEdit);
                }
            }
        }

        /// <summary>
        /// Sends only ID, Name, Description and ParentID to the service DTO; children, state and
        /// ownership are left out.
        /// </summary>
        internal IdentityService.DTO.Function ToDto()
        {
            return new IdentityService.DTO.Function
            {
                ID = ID,
                Name = Name,
                Description = Description,
                ParentID = ParentID
            };
        }

        public bool CanDragDrop
        {
            get;set;
        }
    }
}
