/*
 * Backs a WPF screen for assigning roles to one node, identified by LinkedID and LinkedNodeType,
 * by moving roles between an available list and an assigned list. LoadData fetches all roles and
 * the node chain, splits the chain into the current node and its parents, and pushes the combined
 * results into the two RoleListViewModel children. Assign and Remove change the in-memory stores
 * at once. They also record role IDs in two pending lists, which Save sends to the API when the
 * parent screen publishes a SaveEvent. Selection changes in either child list update the
 * CanAssign/CanRemove guards and the other list's drag-drop flag.
 */
using Authentication;
using Caliburn.Micro;
using Events;
using IdentityService.DTO;
using Newtonsoft.Json;
using RoleSystem.Models;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Telerik.Windows.Controls;
using WpfControls.Layout;

namespace RoleSystem.ViewModels
{
    public class RoleAssignmentViewModel : Screen, IBaseViewModel,
        IHandle<CompanyChangedEvent>,
        IHandle<SaveEvent>,
        IHandle<RefreshEvent>,
        IHandle<TableSearchEvent>,
        IHandle<ThemeChangedEvent>
    {
        private readonly IEventAggregator eventAggregator;
        private readonly IRoleApiClient roleApiClient;

        /// <summary>
        /// Every role returned by the API; AvailableRolesNotAssigned is this list minus the roles
        /// already assigned to the current node.
        /// </summary>
        private List<RoleModel> AvailableRolesStore;
        /// <summary>
        /// Roles owned by the current node itself; Assign and Remove change it directly.
        /// </summary>
        private List<RoleModel> AssignedRolesStore;
        /// <summary>
        /// Roles inherited from every other node in NodeStore; shown as read-only clones and never
        /// sent on save.
        /// </summary>
        private List<RoleModel> AssignedRolesOnParentsStore;
        /// <summary>
        /// The nodes returned for LinkedID and LinkedNodeType; Save looks up the current node's ID
        /// here.
        /// </summary>
        private List<NodeModel> NodeStore;

        public RoleListViewModel AvailableRoles { get; }

        public ObservableCollection<FunctionModel> AvailableFunctions { get; set; }

        public List<RoleModel> AvailableRolesNotAssigned
        {
            get
            {
                // Compares by ID, not by reference, so a role counts as assigned even when the
                // assigned entry is a different object.
                var roles = AvailableRolesStore.Where(x => !AssignedRolesStore.Select(r => r.ID).Contains(x.ID)).OrderBy(x => x.Name).ToList();
                return roles;
            }
        }

        public RoleListViewModel AssignedRoles { get; }

        public ObservableCollection<FunctionModel> AssignedFunctions { get; set; }

        #region fields

        private bool showBusyIndicator = false;
        private Theme telerikTheme = null;

        /// <summary>
        /// IDs sent to the API on save; Assign adds to one list and takes the ID out of the other,
        /// and Remove does the reverse, so each ID sits in at most one of them.
        /// </summary>
        private List<int> assignedRoles = new List<int>();
        private List<int> unassignedRoles = new List<int>();
        private List<FunctionModel> assignedFunctions = new List<FunctionModel>();
        private List<FunctionModel> unassignedFunctions = new List<FunctionModel>();
        /// <summary>
        /// Set by Assign and Remove; Save calls the API only when this is true.
        /// </summary>
        private bool HasUncommittedChanges = false;

        #endregion fields

        public RoleAssignmentViewModel(RoleListViewModel availableRolesViewModel, RoleListViewModel assignedRolesViewModel, IRoleApiClient roleApiClient, IEventAggregator eventAggregator)
        {
            this.roleApiClient = roleApiClient;
            this.eventAggregator = eventAggregator;
            this.eventAggregator.Subscribe(this);

            AssignedRoles = assignedRolesViewModel;
            AssignedRoles.SetTitle("Assigned roles");
            AssignedRoles.CanDragDrop = false;
            // Watches selection in the assigned list so the guard properties and the other list's
            // drag-drop flag stay current.
            AssignedRoles.PropertyChanged += AssignedRoles_PropertyChanged;

            AvailableRoles = availableRolesViewModel;
            AvailableRoles.SetTitle("Available roles");
            AvailableRoles.ShowSearchFilter = true;
            AvailableRoles.CanDragDrop = false;
            AvailableRoles.HideItemsWithoutOwnership = true;
            AvailableRoles.PropertyChanged += AvailableRoles_PropertyChanged;

            AvailableFunctions = new ObservableCollection<FunctionModel>();
            AssignedFunctions = new ObservableCollection<FunctionModel>();
        }

        public int LinkedID { get; set; }

        public LinkedNodeType LinkedNodeType { get; set; }

        public bool LinkedNodeClosed { get; set; }

        public List<int> FunctionClaims { get; set; }

        private void AssignedRoles_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(AssignedRoles.SelectedRole))
            {
                var senderRoleList = sender as RoleListViewModel;
                if (senderRoleList != null)
                {
                    NotifyOfPropertyChange(() => CanRemove);
                    // The available list's drag-drop setting follows CanRemove, not CanAssign.
                    AvailableRoles.CanDragDrop = CanRemove;
                }
                NotifyOfPropertyChange(() => AnyAssignedRoleSelected);
            }
        }

        private void AvailableRoles_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(AvailableRoles.SelectedRole))
            {
                var senderRoleList = sender as RoleListViewModel;
                if (senderRoleList != null)
                {
                    NotifyOfPropertyChange(() => CanAssign);
                    // The assigned list's drag-drop setting follows CanAssign, mirroring the
                    // handler above.
                    AssignedRoles.CanDragDrop = CanAssign;
                }
                NotifyOfPropertyChange(() => AnyAvailableRoleSelected);
            }
        }

        /// <summary>
        /// The view's load event and the public OnLoaded both run the same LoadData, so a host that
        /// calls both loads the data twice.
        /// </summary>
        protected override async void OnViewLoaded(object view)
        {
            await LoadData();
        }

        public async Task OnLoaded()
        {
            await LoadData();
        }

        private async Task LoadData()
        {
            try
            {
                ShowBusyIndicator = true;

                var rolesandfunctions = await roleApiClient.LoadAvailableRolesAndFunctions();
                AvailableRolesStore = rolesandfunctions.Item1;

                // The available roles are passed in with the request, so the nodes' role lists are
                // built against the same set of roles.
                NodeStore = await roleApiClient.LoadNodesWithRoles(LinkedID, LinkedNodeType, AvailableRolesStore);

                // The current node is the one whose NodeTypeID equals the enum value of
                // LinkedNodeType and whose LinkedID matches; every other node is treated as a
                // parent.
                var currentNode = NodeStore.Where(x => x.NodeTypeID == (int)LinkedNodeType && x.LinkedID == LinkedID).FirstOrDefault();

                if (currentNode != null)
                {
                    AssignedRolesStore = currentNode.Roles;
                    AssignedRolesOnParentsStore = NodeStore.Where(x => x != currentNode).SelectMany(x => x.Roles).ToList();
                }
                else
                {
                    // With no node yet, the current node owns no roles, and the parent store keeps
                    // its earlier value, which is null on the first load.
                    AssignedRolesStore = new List<RoleModel>();
                }

                UpdateViewData();


                // Builds the function lists from the roles now shown in each child list. The name
                // check keeps one entry per function name, even when several roles share a
                // function.
                foreach (var role in AvailableRoles.Roles)
                {
                    foreach (var function in role.Functions)
                    {
                        if (!AvailableFunctions.Select(x => x.Name).Where(x => x == function.Name).Any())
                        {
                            AvailableFunctions.Add(function);
                        }
                    }
                }

                foreach (var role in AssignedRoles.Roles)
                {
                    foreach (var function in role.Functions)
                    {
                        if (!AssignedFunctions.Select(x => x.Name).Where(x => x == function.Name).Any())
                        {
                            AssignedFunctions.Add(function);
                        }
                    }
                }

                // Clears the function filter, so the available list is no longer filtered by a
                // function from before.
                SelectedAvailableFunction = null;
            }
            catch (TokenRefreshFailedException)
            {
                // A failed token refresh is rethrown, so the caller handles it instead of this
                // message box.
                throw;
            }
            catch (Exception)
            {
                MessageBox.Show("An error occoured, when trying to load data!", "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            finally
            {
                // Runs after success and after both catches, so the busy indicator is always
                // turned off.
                ShowBusyIndicator = false;
            }
        }


        public List<RoleModel> CombinedAssignedRoles
        {
            get
            {
                // Parent roles that are not already in the current node's store are cloned
                // read-only, so CanRemove is false for them. A null parent store yields an empty
                // addition.
                var combined = AssignedRolesOnParentsStore?.Where(x => !AssignedRolesStore.Contains(x)).Select(r => r.CloneReadOnly()).ToList();
                // Example: own roles {B, A} and parent roles {C} give the list A, B, C in name
                // order, where C is a read-only clone.
                var combinedList = AssignedRolesStore?.Union(combined ?? new List<RoleModel>()).OrderBy(x => x.Name).ToList();
                return combinedList;
            }
        }

        private void UpdateViewData()
        {
            NotifyOfPropertyChange(() => CanAssign);
            NotifyOfPropertyChange(() => CanRemove);

            // Replaces both lists from the stores and clears both selections, so no stale
            // selection remains after a reload.
            AssignedRoles.SetRoles(CombinedAssignedRoles);
            AssignedRoles.SelectedRole = null;

            AvailableRoles.SetRoles(AvailableRolesNotAssigned);
            AvailableRoles.SelectedRole = null;
        }

        public bool CanAssign
        {
            get
            {
                // Checks the current node's store by reference and again by ID, so a role already
                // present under another object is still refused. Roles without Ownership and
                // closed nodes are refused as well.
                return AvailableRoles.SelectedRole != null
                    && !AssignedRolesStore.Contains(AvailableRoles.SelectedRole)
                    && !AssignedRolesStore.Where(r => r.ID == AvailableRoles.SelectedRole.ID).Any()
                    && AvailableRoles.SelectedRole.Ownership
                    && !LinkedNodeClosed;
            }
        }

        public void ClearSelectedAvailableRole()
        {
            AvailableRoles.SelectedRole = null;
        }

        public void ClearSelectedAssignedRole()
        {
            AssignedRoles.SelectedRole = null;
        }

        public void Assign(RadButton button)
        {
            // Assign must not run with nothing selected; this throws instead of going on with an
            // empty role.
            if (AvailableRoles.SelectedRole == null) throw new ArgumentNullException("MissingRole");

            HasUncommittedChanges = true;
            assignedRoles.Add(AvailableRoles.SelectedRole.ID.Value);
            unassignedRoles.Remove(AvailableRoles.SelectedRole.ID.Value);

            // Moves only the functions whose names are not yet in the assigned function list, so a
            // function shared with a role already assigned stays in one place.
            foreach (var function in AvailableRoles.SelectedRole.Functions.Where(x => !AssignedFunctions.Select(f => f.Name).Contains(x.Name)))
            {
                AssignedFunctions.Add(function);
                AvailableFunctions.Remove(function);
            }

            // Marks the role as newly created before it joins the current node's store.
            AvailableRoles.SelectedRole.State = ModifyState.Create;
            AssignedRolesStore.Add(AvailableRoles.SelectedRole);
            // Both lists are rebuilt from the stores, so the role leaves the available list, which
            // filters by ID, and appears in the assigned list.
            AssignedRoles.SetRoles(CombinedAssignedRoles);
            AvailableRoles.SetRoles(AvailableRolesNotAssigned);

            NotifyOfPropertyChange(() => AssignedRolesStore);
            NotifyOfPropertyChange(() => AvailableRolesNotAssigned);
            NotifyOfPropertyChange(() => CanAssign);
            NotifyOfPropertyChange(() => AssignedFunctions);
            NotifyOfPropertyChange(() => AvailableFunctions);
        }

        public bool CanRemove
        {
            get
            {
                // Read-only entries, which are the cloned parent roles, can never be removed here,
                // nor can roles without Ownership or roles on a closed node.
                return AssignedRoles.SelectedRole != null
                    && AssignedRoles.SelectedRole.Ownership
                    && !AssignedRoles.SelectedRole.ReadOnly
                    && !LinkedNodeClosed;
            }
        }

        public void Remove(RadButton button)
        {
            HasUncommittedChanges = true;
            unassignedRoles.Add(AssignedRoles.SelectedRole.ID.Value);
            assignedRoles.Remove(AssignedRoles.SelectedRole.ID.Value);

            // A function goes back to the available list only when it is not already there and no
            // other shown assigned role, parent roles included, still supplies it. ToList fixes
            // the set before the loop changes both collections.
            foreach (var function in AssignedRoles.SelectedRole.Functions.Where(x => !AvailableFunctions.Select(f => f.Name).Contains(x.Name)
                && !AssignedRoles.Roles.Where(r => r != AssignedRoles.SelectedRole).SelectMany(r => r.Functions).Any(f => f.Name == x.Name)).ToList())
            {
                AssignedFunctions.Remove(function);
                AvailableFunctions.Add(function);
            }
            // Resets the role's state and takes it out of the current node's store, so
            // AvailableRolesNotAssigned shows it again.
            AssignedRoles.SelectedRole.State = ModifyState.UnModified;
            AssignedRolesStore.Remove(AssignedRoles.SelectedRole);

            AssignedRoles.SetRoles(CombinedAssignedRoles);
            AvailableRoles.SetRoles(AvailableRolesNotAssigned);

            NotifyOfPropertyChange(() => AssignedRolesStore);
            NotifyOfPropertyChange(() => AvailableRolesNotAssigned);
            NotifyOfPropertyChange(() => CanRemove);
            NotifyOfPropertyChange(() => AssignedFunctions);
            NotifyOfPropertyChange(() => AvailableFunctions);
        }

        public async void Handle(SaveEvent message)
        {
            // Ignores save events tagged with that view model type; any other save event, or one
            // with no type, saves here.
            if (message?.ViewModelType != null && message.ViewModelType.ToString() == "Employees.ViewModels.EmployeeDetailsViewModel") return;

            // Role Assignment view does not have it's own save button but reacts to the save button of the parent.	
            await this.Save();
        }

        private async Task Save()
        {
            try
            {
                // Nothing is saved until the node has a positive ID and is open.
                if (LinkedID > 0 && !LinkedNodeClosed)
                {
                    if (HasUncommittedChanges)
                    {
                        // The store is read again when it holds no node of this one's own, as when the
                        // host's save has only just made that node.
                        if (!NodeStore.Any(x => x.NodeTypeID == (int)LinkedNodeType && x.LinkedID == LinkedID))
                        {
                            await LoadData();
                        }

                        var currentNode = NodeStore.Where(x => x.NodeTypeID == (int)LinkedNodeType && x.LinkedID == LinkedID).FirstOrDefault();

                        // Sends the node's ID together with the pending assigned and unassigned
                        // role ID lists.
                        await roleApiClient.UpdateAssignedRolesOnNode(currentNode.ID, assignedRoles, unassignedRoles);
                    }
                }
            }
            catch (ApiException ax)
            {
                // API errors show their user-facing message, while other errors get a generic
                // text. A failed token refresh is rethrown to the caller.
                MessageBox.Show("A error occoured. " + ax.UserFriendlyMessage, null, MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            catch (TokenRefreshFailedException)
            {
                throw;
            }
            catch (Exception)
            {
                MessageBox.Show("A error occoured communicating with the service", null, MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        public void Handle(CompanyChangedEvent message)
        {

        }

        public void Handle(RefreshEvent message)
        {

        }

        public void Handle(TableSearchEvent message)
        {

        }

        public void Handle(ThemeChangedEvent e)
        {
            // A blank theme name is ignored. A name that does not resolve, or that resolves to the
            // current theme, changes nothing.
            if (!string.IsNullOrWhiteSpace(e.TelerikThemeName))
            {
                var theme = ThemeManager.FromName(e.TelerikThemeName);

                if (theme != null && theme != TelerikTheme)
                {
                    TelerikTheme = theme;
                    // The theme is passed on to both child lists so the whole screen matches.
                    AssignedRoles.TelerikTheme = theme;
                    AvailableRoles.TelerikTheme = theme;
                }
            }
        }

        public bool AnyAssignedRoleSelected
        {
            get
            {
                return AssignedRoles.SelectedRole != null;
            }
        }

        public bool AnyAvailableRoleSelected
        {
            get
            {
                return AvailableRoles.SelectedRole != null;
            }
        }

        private FunctionModel selectedAvailableFunction;
        public FunctionModel SelectedAvailableFunction
        {
            get
            {
                return selectedAvailableFunction;
            }
            set
            {
                // Ignores same-value sets. A new value becomes the available list's function
                // filter, so that list shows roles by the chosen function.
                if (value != selectedAvailableFunction)
                {
                    selectedAvailableFunction = value;
                    AvailableRoles.RolesFilterFunction = selectedAvailableFunction;
                    NotifyOfPropertyChange(nameof(SelectedAvailableFunction));
                }
            }
        }

        #region INotify


        public bool ShowBusyIndicator
        {
            get => showBusyIndicator;
            set
            {
                if (showBusyIndicator == value) return;

                showBusyIndicator = value;
                NotifyOfPropertyChange(() => ShowBusyIndicator);

                // Besides notifying its own view, the screen publishes the busy state on the UI
                // thread for other subscribers to the event aggregator.
                eventAggregator.PublishOnUIThreadAsync(new BusyStateChangedEvent(showBusyIndicator));
            }
        }

        public Theme TelerikTheme
        {
            get => telerikTheme;
            set
            {
                // Skips reassignment and notification when the value is unchanged.
                if (telerikTheme == value) return;
                telerikTheme = value;
                NotifyOfPropertyChange(() => TelerikTheme);
            }
        }

        public ITranslateView TranslateView { get; set; }

        public void TranslateNow()
        {
            // The child lists are translated only when a translate view is set; without one, no
            // translation takes place.
            if (TranslateView != null)
            {
                TranslateView.TranslateNow();
                AssignedRoles.TranslateNow();
                AvailableRoles.TranslateNow();
            }
        }

        #endregion
    }
}
