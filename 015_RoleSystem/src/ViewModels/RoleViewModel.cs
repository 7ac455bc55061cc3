/*
 * Coordinates four child view models: the role list, the detail form, the selected role's
 * functions and all available functions. The data lives in RoleStore and FunctionStore, which are
 * filled or replaced by the role API. The children only display these lists, and edits made
 * through them set a ModifyState on the role and raise HasUncommittedChanges. A selection in the
 * role list drives ShowSelectedRole, which rebinds the detail and function views and re-evaluates
 * the Can guards. Save, refresh, new, search and theme events arrive through the event aggregator.
 * Saving sends the whole store and then rebuilds every view from the reply.
 */
using Authentication;
using Caliburn.Micro;
using Events;
using RoleSystem.Models;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Telerik.Windows.Controls;

namespace RoleSystem.ViewModels
{
    /// <summary>
    /// Screen for the roles: loads roles and functions from the role API, lets users with the edit
    /// function add, edit and delete roles and grant or withdraw a role's functions, and saves the
    /// whole role store back in one call.
    /// </summary>
    public class RoleViewModel : Screen,
        IBaseViewModel,
        IHandle<CompanyChangedEvent>,
        IHandle<SaveEvent>,
        IHandle<RefreshEvent>,
        IHandle<TableSearchEvent>,
        IHandle<ThemeChangedEvent>,
        IHandle<NewEvent>
    {
        /// <summary>
        /// The aggregator also carries busy-state events out. The subscription made in the
        /// constructor is removed in TryClose.
        /// </summary>
        private readonly IEventAggregator eventHandler;
        private readonly IRoleApiClient identityRepository;
        // adding/editing/deleting of roles; the same number stands unused as Edit_Function in
        // UserViewModel.
        private const int Edit_Function = 249;
        private bool showBusyIndicator = false;
        private Theme telerikTheme = null;
        /// <summary>
        /// Recomputed on every load and save from whether the loaded functions contain
        /// Edit_Function. It gates adding, deleting, editing and the Save and New events.
        /// </summary>
        public bool roles_manage = false;

        public RoleViewModel(RoleListViewModel roles, RoleDetailViewModel roleDetail,
            FunctionListViewModel roleFunctions, FunctionListViewModel functionsAll,
            IRoleApiClient identityRepository, InfoControlViewModel infoControl,
            IEventAggregator eventAggregator)
        {
            eventHandler = eventAggregator;
            // Events can arrive before the first load. Until then roles_manage is false, so Save
            // and New events do nothing.
            eventHandler.Subscribe(this);
            this.identityRepository = identityRepository;

            Roles = roles;
            Roles.SetTitle("Available roles");
            Roles.ShowSearchFilter = true;
            Roles.CanDragDrop = false;
            // Through this handler, a selection becomes ShowSelectedRole and a delete request from
            // the list becomes Delete.
            Roles.PropertyChanged += Roles_PropertyChanged;

            RoleDetail = roleDetail;
            RoleDetail.PropertyChanged += RoleDetail_PropertyChanged;

            RoleFunctions = roleFunctions;
            RoleFunctions.Title = "Functions in role";
            RoleFunctions.IsOwnershipColumnVisible = true;
            // Drops and delete requests on this list are turned into removals from the selected
            // role.
            RoleFunctions.PropertyChanged += RoleFunctions_PropertyChanged;

            FunctionsAll = functionsAll;
            FunctionsAll.Title = "Available functions";
            FunctionsAll.ShowSearchFilter = true;
            FunctionsAll.IsOwnershipColumnVisible = true;
            // Drops on this list are turned into removals, and double-clicks into additions.
            FunctionsAll.PropertyChanged += FunctionsAll_PropertyChanged;

            InfoControl = infoControl;
            InfoControl.InfoText = "Add new roles and choose the functions they grant or deny.\n\n" +
                "A role requires a name, a description and a permission (permit or deny).\n\n" +
                " - Add role: Press Add and fill in the required data in the detail view.\n" +
                " - Edit role: Choose a role from the list and edit the details.\n" +
                " - Delete role: Choose a role from the list and press Delete.\n" +
                " - Add function to role: Choose a function in 'Available functions' and press Add, or drag it to the role's functions.\n" +
                " - Remove function from role: Choose a function of the role and press Remove, or drag it back.\n\n" +
                "To save changes use CTRL+S or the save button.\n" +
                "To undo changes press refresh or F5. Unsaved changes will be reverted.\n";
        }

        public RoleListViewModel Roles { get; }

        public RoleDetailViewModel RoleDetail { get; }

        public FunctionListViewModel RoleFunctions { get; }

        public FunctionListViewModel FunctionsAll { get; }

        public InfoControlViewModel InfoControl { get; }

        /// <summary>
        /// Every role, including new ones and ones marked for deletion until they are saved.
        /// </summary>
        public List<RoleModel> RoleStore { get; private set; }

        /// <summary>
        /// Holds all functions returned together with the roles. It is also the source of
        /// roles_manage.
        /// </summary>
        public FunctionsCollection FunctionStore { get; private set; }

        public RoleModel SelectedRole => Roles.SelectedRole;

        /// <summary>
        /// Set by any local edit. It is cleared only in UpdateViewData, that is, after a successful
        /// load or save. Refresh asks before discarding changes while it is set.
        /// </summary>
        public bool HasUncommittedChanges { get; private set; }

        protected override async void OnViewLoaded(object view)
        {
            // Both this and OnLoaded reload from the service, and each call replaces both stores.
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
                // If the call throws, the assignment never happens. The stores keep their previous
                // contents and the view is not rebuilt.
                ShowBusyIndicator = true;
                (RoleStore, FunctionStore) = await identityRepository.LoadAvailableRolesAndFunctions();
                UpdateViewData();
            }
            catch (ApiException ex)
            {
                MessageBox.Show(ex.Content, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            catch (TokenRefreshFailedException)
            {
                // A failed token refresh is not shown here. It is passed on to whoever awaits the
                // load.
                throw;
            }
            catch (Exception)
            {
                MessageBox.Show("An error occoured, when trying to load data!", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            finally
            {
                // Cleared in finally, so the busy indicator also goes away after an error.
                ShowBusyIndicator = false;
            }
        }

        private void UpdateViewData()
        {
            // Edit rights come from the loaded functions, as on the function and user screens.
            roles_manage = FunctionStore.Any(f => f.ID == Edit_Function);

            // The selection is looked up again by ID, because the reload brought new instances.
            int? selectedID = SelectedRole?.ID;
            // The list receives a copy ordered by name, while RoleStore keeps the service's order.
            Roles.SetRoles(RoleStore.OrderBy(r => r.Name));
            FunctionsAll.SetFunctions(FunctionStore);
            // If the selected role no longer exists after the reload, FirstOrDefault gives null
            // and nothing stays selected.
            Roles.SelectedRole = selectedID.HasValue ? RoleStore.FirstOrDefault(r => r.ID == selectedID) : null;
            ShowSelectedRole();

            // Both stores now match the service, so the dirty flag is cleared and the toolbar
            // guards are re-evaluated.
            HasUncommittedChanges = false;
            NotifyOfPropertyChange(() => CanAdd);
            NotifyOfPropertyChange(() => CanDelete);
        }

        private void ShowSelectedRole()
        {
            var role = SelectedRole;
            // The role may be null here. CanEditRole then returns false, so the detail stays
            // read-only.
            RoleDetail.SetRoleDetail(role);
            RoleDetail.AllowEdit = CanEditRole(role);
            RoleFunctions.SetFunctions(role?.Functions);
            NotifyOfPropertyChange(() => CanDelete);
            NotifyOfPropertyChange(() => CanAddFunction);
            NotifyOfPropertyChange(() => CanRemoveFunction);
        }

        /// <summary>
        /// A role can be edited by a user with the edit function who owns it, unless it is marked
        /// for deletion.
        /// </summary>
        private bool CanEditRole(RoleModel role)
        {
            // Ownership comes from the service for stored roles. Add sets it to true for new
            // roles, so their creator can edit them at once.
            return roles_manage && role != null && role.Ownership && role.State != ModifyState.Delete;
        }

        private void MarkChanged(RoleModel role)
        {
            // Only UnModified becomes Changed. A Create role must stay Create to be inserted, and
            // a Delete role keeps its mark.
            if (role.State == ModifyState.UnModified)
                role.State = ModifyState.Changed;
            HasUncommittedChanges = true;
            // Refreshing the list lets it show the role's new state.
            Roles.Refresh();
        }

        #region Child view models

        private void Roles_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(RoleListViewModel.SelectedRole):
                    ShowSelectedRole();
                    break;
                case nameof(RoleListViewModel.ActionDelete):
                    Delete();
                    break;
            }
        }

        private void RoleDetail_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The detail view has already set the role's State; the list only needs to show it.
            if (e.PropertyName == nameof(RoleDetailViewModel.PublishDetailContentChanged) && RoleDetail.PublishDetailContentChanged)
            {
                HasUncommittedChanges = true;
                Roles.Refresh();
            }
        }

        private void RoleFunctions_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(FunctionListViewModel.SelectedFunction):
                    NotifyOfPropertyChange(() => CanRemoveFunction);
                    break;
                case nameof(FunctionListViewModel.ActionDelete):
                    // The guard is checked again because the list raises ActionDelete regardless
                    // of the selection or the user's rights.
                    if (CanRemoveFunction) RemoveFunction();
                    break;
                // A drop on the role's functions is an addition of the function dragged from the
                // available list.
                case "FunctionDragDropEvent":
                    AddFunctionToRole(FunctionsAll.DraggedFunction);
                    // Clearing the dragged function keeps a later event from acting on the same
                    // function again.
                    FunctionsAll.DraggedFunction = null;
                    break;
            }
        }

        private void FunctionsAll_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(FunctionListViewModel.SelectedFunction):
                    NotifyOfPropertyChange(() => CanAddFunction);
                    break;
                case nameof(FunctionListViewModel.ActionDoubleClick):
                    if (CanAddFunction) AddFunction();
                    break;
                // A drop on the available list is a removal of the function dragged from the role.
                case "FunctionDragDropEvent":
                    RemoveFunctionFromRole(RoleFunctions.DraggedFunction);
                    RoleFunctions.DraggedFunction = null;
                    break;
            }
        }

        #endregion

        #region Toolbar

        /// <summary>
        /// Depends only on the edit right, not on the selection.
        /// </summary>
        public bool CanAdd => roles_manage;

        public void Add()
        {
            // Create state makes SaveData validate and send the role. Ownership true lets
            // CanEditRole accept it immediately.
            var role = new RoleModel { State = ModifyState.Create, Ownership = true };
            RoleStore.Add(role);
            Roles.Add(role);
            HasUncommittedChanges = true;
            Roles.SelectedRole = role;
            Roles.ScrollSelectedRoleIntoView();
            // Setting false and then true always produces a change, so the detail form takes focus
            // even if SetFocus was already true.
            RoleDetail.SetFocus = false;
            RoleDetail.SetFocus = true;
        }

        public bool CanDelete => CanEditRole(SelectedRole);

        public void Delete()
        {
            var role = SelectedRole;
            // Checked again because Delete is also reached from the list's ActionDelete, not only
            // from the guarded toolbar.
            if (!CanEditRole(role)) return;

            // A role not yet saved is dropped at once; a stored one is only marked and is deleted
            // on the service when the store is saved.
            if (role.State == ModifyState.Create)
            {
                RoleStore.Remove(role);
                Roles.Remove(role);
                Roles.SelectedRole = null;
                return;
            }

            MessageBoxResult result = MessageBox.Show("Do you want to delete this role? \n'" + role.Name + "'",
                "Delete Role", MessageBoxButton.YesNo, MessageBoxImage.Exclamation);
            if (result != MessageBoxResult.Yes) return;

            // The role stays in RoleStore marked Delete. CanEditRole now rejects it, so it becomes
            // read-only until the save sends the deletion.
            role.State = ModifyState.Delete;
            HasUncommittedChanges = true;
            Roles.Refresh();
            // ShowSelectedRole recomputes AllowEdit and the guards, which are now false for this
            // role.
            ShowSelectedRole();
        }

        public bool CanAddFunction
        {
            get
            {
                var function = FunctionsAll.SelectedFunction;
                // Example: the role grants functions 3 and 7. Selecting owned function 7 in the
                // available list gives false because it is already granted, while owned function 9
                // gives true.
                return CanEditRole(SelectedRole) && function != null && function.Ownership
                    && !SelectedRole.Functions.Any(f => f.ID == function.ID);
            }
        }

        public void AddFunction()
        {
            AddFunctionToRole(FunctionsAll.SelectedFunction);
        }

        public bool CanRemoveFunction
        {
            get
            {
                var function = RoleFunctions.SelectedFunction;
                // Unlike adding, membership needs no check, because the function is picked from
                // the role's own list.
                return CanEditRole(SelectedRole) && function != null && function.Ownership;
            }
        }

        public void RemoveFunction()
        {
            RemoveFunctionFromRole(RoleFunctions.SelectedFunction);
        }

        /// <summary>
        /// Only functions the user owns can be granted, and a function is listed once per role.
        /// </summary>
        private void AddFunctionToRole(FunctionModel function)
        {
            var role = SelectedRole;
            if (!CanEditRole(role) || function == null || !function.Ownership) return;
            // Matching by ID means a different object with the same ID also counts as already
            // granted.
            if (role.Functions.Any(f => f.ID == function.ID)) return;

            // The same FunctionModel instance selected or dragged from the available list is added
            // to the role.
            role.Functions.Add(function);
            MarkChanged(role);
            RoleFunctions.SetFunctions(role.Functions);
            NotifyOfPropertyChange(() => CanAddFunction);
        }

        private void RemoveFunctionFromRole(FunctionModel function)
        {
            var role = SelectedRole;
            if (!CanEditRole(role) || function == null || !function.Ownership) return;

            // The entry is looked up by ID and that instance is removed, so removal also works
            // when the passed object is a different instance with the same ID.
            var granted = role.Functions.FirstOrDefault(f => f.ID == function.ID);
            if (granted == null) return;

            role.Functions.Remove(granted);
            MarkChanged(role);
            RoleFunctions.SetFunctions(role.Functions);
            NotifyOfPropertyChange(() => CanAddFunction);
            NotifyOfPropertyChange(() => CanRemoveFunction);
        }

        #endregion

        #region Save / refresh

        public async Task SaveData()
        {
            // Only new and changed roles are validated; roles loaded from the service and roles
            // marked for deletion are not rechecked.
            bool isValid = RoleStore
                .Where(r => r.State == ModifyState.Create || r.State == ModifyState.Changed)
                .All(r => !string.IsNullOrEmpty(r.Name) && !string.IsNullOrEmpty(r.Description) && r.PermissionType.HasValue);

            // Example: a new role with a name and description but no permission makes isValid
            // false, and nothing is sent.
            if (!isValid)
            {
                MessageBox.Show("Invalid configuration, not saved! Name, description and permission are required.",
                    null, MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            try
            {
                ShowBusyIndicator = true;
                // The service returns the refreshed roles and functions, which replace the local
                // stores so new roles pick up the IDs the server assigned.
                (RoleStore, FunctionStore) = await identityRepository.SaveRoleData(RoleStore);
            }
            catch (ApiException ax)
            {
                // On failure the method returns before UpdateViewData. The stores and the dirty
                // flag stay as they were, so the user can correct the data and save again.
                MessageBox.Show("A error occoured. " + ax.UserFriendlyMessage, null, MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            catch (TokenRefreshFailedException)
            {
                throw;
            }
            catch (Exception)
            {
                MessageBox.Show("A error occoured communicating with the service", null, MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            finally
            {
                ShowBusyIndicator = false;
            }
            // Runs only after a successful save. It rebuilds all views from the returned stores
            // and clears the dirty flag.
            UpdateViewData();
        }

        public async void Refresh(bool force)
        {
            // Yes saves, and the save's UpdateViewData reloads the view. No discards the changes
            // by reloading. Cancel leaves everything as it is. If validation blocks the save, the
            // changes also stay.
            if (HasUncommittedChanges)
            {
                MessageBoxResult result = MessageBox.Show("There are uncommited changes - Do you want to save?",
                    "Save Changes", MessageBoxButton.YesNoCancel, MessageBoxImage.Warning);
                if (result == MessageBoxResult.Yes)
                {
                    await SaveData();
                }
                if (result == MessageBoxResult.No)
                {
                    await LoadData();
                }
            }
            else
            {
                await LoadData();
            }
        }

        #endregion

        public bool ShowBusyIndicator
        {
            get { return showBusyIndicator; }
            set
            {
                // Without this check, setting the same value would publish a BusyStateChangedEvent
                // anyway.
                if (showBusyIndicator == value) return;
                showBusyIndicator = value;
                NotifyOfPropertyChange(() => ShowBusyIndicator);
                // Each real change is also published on the UI thread to the aggregator's other
                // subscribers.
                eventHandler.PublishOnUIThreadAsync(new BusyStateChangedEvent(showBusyIndicator));
            }
        }

        public Theme TelerikTheme
        {
            get { return telerikTheme; }
            set
            {
                if (telerikTheme == value) return;
                telerikTheme = value;
                NotifyOfPropertyChange(() => TelerikTheme);
            }
        }

        public async void Handle(SaveEvent message)
        {
            // Without the edit right, the save event is ignored.
            if (roles_manage) await SaveData();
        }

        public void Handle(CompanyChangedEvent message)
        {
            // Roles do not depend on the selected company.
        }

        public void Handle(RefreshEvent message)
        {
            Refresh(message.Force);
        }

        public void Handle(TableSearchEvent message)
        {
            // The search text filters only the role list, not the function lists.
            Roles.RolesFilterText = message.SearchText;
        }

        public void Handle(NewEvent message)
        {
            if (roles_manage) Add();
        }

        public void Handle(ThemeChangedEvent e)
        {
            if (!string.IsNullOrWhiteSpace(e.TelerikThemeName))
            {
                Theme t = ThemeManager.FromName(e.TelerikThemeName);
                // Only a known theme that differs from the current one is applied. It is passed to
                // the list and detail views, and the function lists are not changed.
                if (t != null && t != TelerikTheme)
                {
                    TelerikTheme = t;
                    Roles.TelerikTheme = t;
                    RoleDetail.TelerikTheme = t;
                }
            }
        }

        public override void TryClose(bool? dialogResult = null)
        {
            // After unsubscribing, the closed screen no longer receives events.
            eventHandler.Unsubscribe(this);
            base.TryClose(dialogResult);
        }
    }
}
