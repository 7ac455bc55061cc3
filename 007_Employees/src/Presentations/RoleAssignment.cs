/*
 * Gathers the role and function collections for one assignment editor. It holds RoleModel lists,
 * parallel lists of role ids, RoleListViewModel instances and ObservableCollections of
 * FunctionModel. Every setter compares by reference, so replacing a collection raises
 * PropertyChanged and moves ObjectState from Unchanged to Modified, while adding or removing items
 * in an existing collection does neither. Nothing here keeps the different representations in step
 * with each other; callers that fill them set each one. Unlike the other presentation classes, no
 * property carries Display attributes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.ComponentModel.DataAnnotations;
using WpfControls.Attributes;
using WpfControls.Layout;
using Autofac;
using ApiClients;
using System.Net.Http;
using WPFDialogs;
using RoleSystem.ViewModels;
using RoleSystem.Models;
using System.Collections.ObjectModel;
    
namespace Employees.Presentations
{
    public class RoleAssignment : INotifyPropertyChanged
    {
        /// <summary>
        /// List and collection fields start empty rather than null, so callers and bindings can
        /// enumerate them before any setter runs.
        /// </summary>
        private List<RoleModel> availableRolesStore = new List<RoleModel>();

        public List<RoleModel> AvailableRolesStore
        {
            get
            {
                return availableRolesStore;
            }
            set
            {
                // The comparison is by reference: assigning a different list that holds the same
                // items still counts as a change and marks the object Modified.
                if (availableRolesStore == value) return;
                availableRolesStore = value;
                NotifyPropertyChanged();
            }
        }

        private List<RoleModel> assignedRolesStore = new List<RoleModel>();

        public List<RoleModel> AssignedRolesStore
        {
            get
            {
                return assignedRolesStore;
            }
            set
            {
                if (assignedRolesStore == value) return;
                assignedRolesStore = value;
                NotifyPropertyChanged();
            }
        }

        private List<RoleModel> assignedRolesOnParentsStore = new List<RoleModel>();

        public List<RoleModel> AssignedRolesOnParentsStore
        {
            get
            {
                return assignedRolesOnParentsStore;
            }
            set
            {
                if (assignedRolesOnParentsStore == value) return;
                assignedRolesOnParentsStore = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Assigned and unassigned functions are kept as separate lists; moving a FunctionModel
        /// from one to the other means updating both.
        /// </summary>
        private List<FunctionModel> assignedFunctions = new List<FunctionModel>();

        public List<FunctionModel> AssignedFunctions
        {
            get
            {
                return assignedFunctions;
            }
            set
            {
                if (assignedFunctions == value) return;
                assignedFunctions = value;
                NotifyPropertyChanged();
            }
        }

        private List<FunctionModel> unassignedFunctions = new List<FunctionModel>();

        public List<FunctionModel> UnassignedFunctions
        {
            get
            {
                return unassignedFunctions;
            }
            set
            {
                if (unassignedFunctions == value) return;
                unassignedFunctions = value;
                NotifyPropertyChanged();
            }
        }

        private ObjectState objectState = ObjectState.Unchanged;

        /// <summary>
        /// Role ids are held separately from the RoleModel lists and are not derived from
        /// AssignedRolesStore or AvailableRolesStore.
        /// </summary>
        private List<int> assignedRoles = new List<int>();

        public List<int> AssignedRoles
        {
            get
            {
                return assignedRoles;
            }
            set
            {
                if (assignedRoles == value) return;
                assignedRoles = value;
                NotifyPropertyChanged();
            }
        }

        private List<int> unassignedRoles = new List<int>();

        public List<int> UnassignedRoles
        {
            get
            {
                return unassignedRoles;
            }
            set
            {
                if (unassignedRoles == value) return;
                unassignedRoles = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Starts null, as does AvailableRoles, unlike the list and collection fields, so readers
        /// must allow for null until a caller assigns a view model.
        /// </summary>
        private RoleListViewModel assignedRolesVm;

        public RoleListViewModel AssignedRolesVm
        {
            get
            {
                return assignedRolesVm;
            }
            set
            {
                if (assignedRolesVm == value) return;
                assignedRolesVm = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// ObservableCollection raises its own CollectionChanged when items change, but this class
        /// does not subscribe to it, so such changes leave ObjectState untouched.
        /// </summary>
        private ObservableCollection<FunctionModel> assignedFunctionsVm = new ObservableCollection<FunctionModel>();

        public ObservableCollection<FunctionModel> AssignedFunctionsVm
        {
            get
            {
                return assignedFunctionsVm;
            }
            set
            {
                if (assignedFunctionsVm == value) return;
                assignedFunctionsVm = value;
                NotifyPropertyChanged();
            }
        }

        private ObservableCollection<FunctionModel> availableFunctions = new ObservableCollection<FunctionModel>();

        public ObservableCollection<FunctionModel> AvailableFunctions
        {
            get
            {
                return availableFunctions;
            }
            set
            {
                if (availableFunctions == value) return;
                availableFunctions = value;
                NotifyPropertyChanged();
            }
        }

        private RoleListViewModel availableRoles;

        public RoleListViewModel AvailableRoles
        {
            get
            {
                return availableRoles;
            }
            set
            {
                if (availableRoles == value) return;
                availableRoles = value;
                NotifyPropertyChanged();
            }
        }


        /// <summary>
        /// Declared without Display(AutoGenerateField = false), so in this class ObjectState is not
        /// marked hidden.
        /// </summary>
        public ObjectState ObjectState
        {
            get
            {
                return objectState;
            }
            set
            {
                if (objectState == value)
                    return;
                objectState = value;
                NotifyPropertyChanged();
            }
        }

            /// <summary>
            /// Example: on an Unchanged object, AssignedRoles = new List&lt;int&gt;{1, 2} raises
            /// PropertyChanged("AssignedRoles") and then PropertyChanged("ObjectState") as the
            /// state becomes Modified. A later AssignedRoles.Add(3) raises nothing.
            /// </summary>
            protected void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            if (!(new List<string>() { "ObjectState", "ObjectStateImage" }).Contains(propertyName) && this.ObjectState == ObjectState.Unchanged)
            {
                this.ObjectState = ObjectState.Modified;
            }
        }         
        
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
