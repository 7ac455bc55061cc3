/*
 * Lets the user add or remove one role at a time for a whole list of employees. A shared role list
 * is loaded once from the role API and cached. Each entry is colored green when every employee
 * holds that role and yellow when only some do. On load, each employee's RoleAssignment is wired
 * to the two injected list view models, and node role data is fetched for it. Assign and Remove
 * act on the role selected in the shared list, update each eligible employee's ID lists, functions
 * and stores, then recolor and raise RoleAssigned or RoleRemoved. SaveIdentityRoles later sends
 * each employee's assigned and unassigned ID lists to the server.
 */
using Authentication;
using Caliburn.Micro;
using EmployeeService.Contracts;
using Employees.Presentations;
using Events;
using RoleSystem;
using RoleSystem.Models;
using RoleSystem.ViewModels;
using Serilog;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel.DataAnnotations;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Window = System.Windows.Window;
using CommonDTO;
using WpfControls.Charts.Models;
using EmployeeService.Contracts.Enums;
using ErpService.Contracts;
using IdentityService.DTO;
using Telerik.Windows.Controls.Charting;
using Telerik.Windows.Data;
using Telerik.Windows.Controls.GridView.Synchronization;
using Telerik.Windows.Data.Extensions;
using WPFDialogs;
namespace Employees.ViewModels.Dialogs
{
    /// <summary>
    /// Role assignment wizard view model responsible for letting the user assign roles to a list of employees
    /// </summary>
    public class RoleAssigmentWizardViewModel : Screen, IBaseViewModel, IHandle<CompanyChangedEvent>, IHandle<SaveEvent>, IHandle<RefreshEvent>, IHandle<TableSearchEvent>, IHandle<ThemeChangedEvent>
    {
        #region Private Fields
        /// <summary>
        /// Used both to subscribe this instance and to publish busy-state changes from
        /// ShowBusyIndicator.
        /// </summary>
        private readonly IEventAggregator eventAggregator;
        /// <summary>
        /// Source of roles, functions and node data, and the target of the role updates in
        /// SaveIdentityRoles.
        /// </summary>
        private readonly IRoleApiClient roleApiClient;
        /// <summary>
        /// Holds the nodes from the latest LoadNodesWithRoles call; LoadData and SaveIdentityRoles
        /// both overwrite it.
        /// </summary>
        private List<NodeModel> NodeStore;
        /// <summary>
        /// Backing field for Employee, which CanAssign, CanRemove and AvailableRolesNotAssigned all
        /// read, so it must be set before they are evaluated.
        /// </summary>
        private Employee employee;
        #endregion
        /// <summary>
        /// Create a new RoleAssignmentWizardViewModel
        /// </summary>
        /// <param name="availableRolesViewModel">Initial available roles view model</param>
        /// <param name="assignedRolesViewModel">Initial assigned roles view model</param>
        /// <param name="roleListViewModel">Initial role list view model</param>
        /// <param name="roleApiClient">Role API client</param>
        /// <param name="eventAggregator">The application main event aggregator</param>
        public RoleAssigmentWizardViewModel(RoleListViewModel availableRolesViewModel, RoleListViewModel assignedRolesViewModel, RoleListViewModel roleListViewModel, IRoleApiClient roleApiClient, IEventAggregator eventAggregator)
        {
            this.roleApiClient = roleApiClient;
            this.eventAggregator = eventAggregator;
            // Registering here lets the aggregator deliver the events listed in the IHandle
            // interfaces to the Handle methods below.
            this.eventAggregator.Subscribe(this);

            // These two instances are later handed to every employee by OnLoaded or SetViewModels,
            // so all employees share the same assigned and available list view models.
            AvailableRoles = availableRolesViewModel;

            AssignedRoles = assignedRolesViewModel;

            RoleListViewModel = roleListViewModel;
        }
        /// <summary>
        /// Must be greater than zero for CanAssign and CanRemove to be true; together with
        /// LinkedNodeType it picks the node whose roles LoadData treats as directly assigned.
        /// </summary>
        public int LinkedID { get; set; }
        public LinkedNodeType LinkedNodeType { get; set; }
        /// <summary>
        /// When true, both CanAssign and CanRemove are false whatever is selected.
        /// </summary>
        public bool LinkedNodeClosed { get; set; }
        /// <summary>
        /// Holds the available roles in the system
        /// </summary>
        public RoleListViewModel AvailableRoles { get; }
        /// <summary>
        /// Holds the available roles that are not assigned to the current employee
        /// </summary>
        public List<RoleModel> AvailableRolesNotAssigned => Employee.RoleAssignment.AvailableRolesStore.Where(x => !Employee.RoleAssignment.AssignedRolesStore.Select(r => r.ID).Contains(x.ID)).OrderBy(x => x.Name).ToList();
        /// <summary>
        /// Holds the roles assigned to the current person
        /// </summary>
        public RoleListViewModel AssignedRoles { get; }
        public List<int> FunctionClaims { get; set; }

        /// <summary>
        /// property that records whether current view shows a busy indicator on top of it
        /// </summary>
        private bool showBusyIndicator = false;
        /// <summary>
        /// Starts as an empty list, so UpdateRoles and the loops over employees simply do nothing
        /// before a list is supplied.
        /// </summary>
        private List<Employee> employeeList = new();
        public List<Employee> EmployeeList
        {
            get { return employeeList; }
            // The comparison is by reference, so reassigning the same list instance after changing
            // its contents neither recolors the roles nor raises a notification.
            set
            {
                if (employeeList == value)
                    return;
                employeeList = value;
                UpdateRoles();
                NotifyOfPropertyChange(() => EmployeeList);
            }
        }

        /// <summary>
        /// Recolors every role in the shared list from the employees' assigned ID lists. With three
        /// employees, role 7 held by all three turns green, held by one turns yellow, and held by
        /// none, or lacking an ID, gets no custom background. Every role is also reset to editable,
        /// owned and Unchanged.
        /// </summary>
        private void UpdateRoles()
        {
            foreach (var role in RoleListViewModel.Roles)
            {
                role.ReadOnly = false;
                role.Ownership = true;
                // The HasValue test comes first, so role.ID.Value is only read for roles that have
                // an ID.
                if (!role.ID.HasValue || !EmployeeList.Any(e => e.RoleAssignment.AssignedRoles.Contains(role.ID.Value)))
                {
                    role.HasCustomBackground = false;
                }
                else if (EmployeeList.All(e => e.RoleAssignment.AssignedRoles.Contains(role.ID.Value)))
                {
                    role.HasCustomBackground = true;
                    role.CustomBackground = new System.Windows.Media.SolidColorBrush() { Color = System.Windows.Media.Colors.Green };
                }
                else
                {
                    role.HasCustomBackground = true;
                    role.CustomBackground = new System.Windows.Media.SolidColorBrush() { Color = System.Windows.Media.Colors.Yellow };
                }
                role.State = ModifyState.Unchanged;
            }
            // Refreshes the list so the new backgrounds and flags are shown.
            RoleListViewModel.Refresh();
        }

        public Employee Employee
        {
            get { return employee; }
            set
            {
                employee = value;
                NotifyOfPropertyChange(() => Employee);
            }
        }
        /// <summary>
        /// Reacts only to selection changes. It re-evaluates CanRemove and Functions and copies
        /// CanRemove onto the available list's CanDragDrop.
        /// </summary>
        private void AssignedRoles_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(RoleListViewModel.SelectedRole))
            {
                if (sender is RoleListViewModel roleListViewModel)
                {
                    NotifyOfPropertyChange(() => CanRemove);
                    NotifyOfPropertyChange(() => Functions);
                    Employee.RoleAssignment.AvailableRoles.CanDragDrop = CanRemove;
                }
            }
        }
        /// <summary>
        /// Reacts only to selection changes. It re-evaluates CanAssign and Functions, and copies
        /// CanAssign onto the assigned list's drag-drop flag when the employee and its list exist.
        /// </summary>
        private void AvailableRoles_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(RoleListViewModel.SelectedRole))
            {
                if (sender is RoleListViewModel roleListViewModel)
                {
                    NotifyOfPropertyChange(() => CanAssign);
                    NotifyOfPropertyChange(() => Functions);
                    if(Employee?.RoleAssignment?.AssignedRolesVm != null)
                    {
                        Employee.RoleAssignment.AssignedRolesVm.CanDragDrop = CanAssign;
                    }
                }
                // Raised for any sender once the selection changed, even when the sender is not a
                // RoleListViewModel.
                NotifyOfPropertyChange(() => AnyAvailableRoleSelected);
            }
        }

        private RoleListViewModel roleListViewModel = new();
        /// <summary>
        /// Keeps this property out of automatically generated fields, such as those of a data form
        /// bound to this view model.
        /// </summary>
        [Display(AutoGenerateField = false)]
        public RoleListViewModel RoleListViewModel
        {
            get
            {
                return roleListViewModel;
            }
            set
            {
                if (roleListViewModel == value)
                    return;
                roleListViewModel = value;
                NotifyOfPropertyChange(nameof(RoleListViewModel));
            }
        }
        /// <summary>
        /// Caches the roles (Item1) and functions from one API call, shared by
        /// InitializeRoleListViewModel and LoadData. It stays null after a failed call, so the next
        /// call retries.
        /// </summary>
        private Tuple<List<RoleModel>, FunctionsCollection> rolesandfunctions = null;
        /// <summary>
        /// Sets up the shared list used to pick roles for all employees: drag-drop off, items
        /// without ownership still shown. The selection handler is attached so that picking a role
        /// updates CanAssign.
        /// </summary>
        protected async Task InitializeRoleListViewModel()
        {
            RoleListViewModel.SetTitle("Available roles");
            RoleListViewModel.ShowSearchFilter = true;
            RoleListViewModel.CanDragDrop = false;
            RoleListViewModel.HideItemsWithoutOwnership = false;
            RoleListViewModel.PropertyChanged += AvailableRoles_PropertyChanged;
            try
            {
                // The indicator stays on for the whole load; the finally block turns it off on
                // success or failure.
                ShowBusyIndicator = true;
                if (rolesandfunctions == null)
                {
                    rolesandfunctions = await roleApiClient.LoadAvailableRolesAndFunctions();
                }
                // The cached list is wrapped in a new BindableCollection each time, so the shared
                // list gets its own collection.
                RoleListViewModel.SetRoles(new BindableCollection<RoleModel>(rolesandfunctions.Item1));
                NotifyOfPropertyChange(() => CanAssign);
                NotifyOfPropertyChange(() => CanRemove);
            }
            catch (TokenRefreshFailedException)
            {
                // Authentication failures are passed to the caller. Any other exception is
                // reported in a message box and swallowed, leaving the list unchanged.
                throw;
            }
            catch (Exception)
            {
                MessageBox.Show("An error occoured, when trying to load data!", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }

        /// <summary>
        /// Loads the shared list only while it is empty, so a second call does not refetch it. Each
        /// employee is then handled in turn: unwired employees are wired and loaded, one awaited
        /// LoadData at a time, while already wired ones are only redrawn from their stores.
        /// </summary>
        public async Task OnLoaded()
        {
            if (!RoleListViewModel.Roles.Any())
                await InitializeRoleListViewModel();
            foreach (var emploee in EmployeeList)
            {
                // An employee counts as unwired only when both list view models are unset.
                if (emploee.RoleAssignment.AssignedRolesVm == null && emploee.RoleAssignment.AvailableRoles == null)
                {
                    emploee.RoleAssignment.AssignedRolesVm = AssignedRoles;
                    emploee.RoleAssignment.AssignedRolesVm.SetTitle("Assigned roles");
                    emploee.RoleAssignment.AssignedRolesVm.CanDragDrop = false;
                    emploee.RoleAssignment.AssignedRolesVm.PropertyChanged += AssignedRoles_PropertyChanged;


                    emploee.RoleAssignment.AvailableRoles = AvailableRoles;
                    emploee.RoleAssignment.AvailableRoles.SetTitle("Available roles");
                    emploee.RoleAssignment.AvailableRoles.ShowSearchFilter = true;
                    emploee.RoleAssignment.AvailableRoles.CanDragDrop = false;
                    // Unlike the shared list, the per-employee available list hides roles the user
                    // does not own.
                    emploee.RoleAssignment.AvailableRoles.HideItemsWithoutOwnership = true;
                    emploee.RoleAssignment.AvailableRoles.PropertyChanged += AvailableRoles_PropertyChanged;
                    await LoadData(emploee);
                }
                else
                {
                    UpdateViewData(emploee);
                }
            }
        }

        /// <summary>
        /// loads the data from the server and updates the view models
        /// </summary>
        private async Task LoadData(Employee employee)
        {
            try
            {
                // Roles come from the cache when present; node data is fetched again on every
                // call.
                ShowBusyIndicator = true;
                if (rolesandfunctions == null)
                {
                    rolesandfunctions = await roleApiClient.LoadAvailableRolesAndFunctions();
                }
                employee.RoleAssignment.AvailableRolesStore = rolesandfunctions.Item1;

                // Fetches the nodes relevant to LinkedID, passing the available roles, presumably
                // so node roles can be matched against them.
                NodeStore = await roleApiClient.LoadNodesWithRoles(LinkedID, LinkedNodeType, employee.RoleAssignment.AvailableRolesStore);
                // The node of the linked type and ID holds the directly assigned roles; every
                // other node contributes to the parents store. With current node A [r1] and node B
                // [r2, r3], Assigned becomes [r1] and OnParents becomes [r2, r3].
                NodeModel currentNode = NodeStore.Where(x => x.NodeTypeID == (int)LinkedNodeType && x.LinkedID == LinkedID).FirstOrDefault();
                if (currentNode != null)
                {
                    employee.RoleAssignment.AssignedRolesStore = currentNode.Roles;
                    employee.RoleAssignment.AssignedRolesOnParentsStore = NodeStore.Where(x => x != currentNode).SelectMany(x => x.Roles).ToList();
                }
                else
                {
                    // Without a matching node the employee starts with no direct roles; the
                    // parents store is left untouched.
                    employee.RoleAssignment.AssignedRolesStore = new List<RoleModel>();
                }
                UpdateViewData(employee);
                // Runs after UpdateViewData, so it reads the not-yet-assigned roles now in the
                // available list. Each role's functions are added to AvailableFunctions only when
                // no function with the same name is already there.
                foreach (var role in employee.RoleAssignment.AvailableRoles.Roles)
                {
                    foreach (var function in role.Functions)
                    {
                        if (!employee.RoleAssignment.AvailableFunctions.Select(x => x.Name).Where(x => x == function.Name).Any())
                        {
                            employee.RoleAssignment.AvailableFunctions.Add(function);
                        }
                    }
                }
            }
            catch (TokenRefreshFailedException)
            {
                throw;
            }
            catch (Exception)
            {
                MessageBox.Show("An error occoured, when trying to load data!", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }

        /// <summary>
        /// Builds the list shown as assigned: direct roles plus parent roles not already among
        /// them, the latter cloned read-only. Read-only roles sort first, then roles without
        /// ownership before owned ones, then by name. It returns null when AssignedRolesStore is
        /// null.
        /// </summary>
        public List<RoleModel> CombinedAssignedRoles(Employee employee)
        {
            return employee.RoleAssignment.AssignedRolesStore?
                .Union(employee.RoleAssignment.AssignedRolesOnParentsStore?.Where(x => !employee.RoleAssignment.AssignedRolesStore.Contains(x)).Select(r => r.CloneReadOnly()) ??
                       new List<RoleModel>())
                .OrderByDescending(x => x.ReadOnly)
                .ThenBy(x => x.Ownership)
                .ThenBy(x => x.Name)
                .ToList();
        }

        /// <summary>
        /// Pushes the employee's stores into both list view models and clears both selections. Both
        /// view models must already be set on the RoleAssignment.
        /// </summary>
        private void UpdateViewData(Employee employee)
        {
            NotifyOfPropertyChange(() => CanAssign);
            NotifyOfPropertyChange(() => CanRemove);

            employee.RoleAssignment.AssignedRolesVm.SetRoles(CombinedAssignedRoles(employee));
            employee.RoleAssignment.AssignedRolesVm.SelectedRole = null;

            // AvailableRolesNotAssigned is computed from Employee, not from the employee passed
            // in.
            employee.RoleAssignment.AvailableRoles.SetRoles(AvailableRolesNotAssigned);
            employee.RoleAssignment.AvailableRoles.SelectedRole = null;
        }
        /// <summary>
        /// True only when the role selected in the shared list is owned and not yet among the
        /// current Employee's direct roles, checked both as an object and by ID, and the linked
        /// node is open and valid.
        /// </summary>
        public bool CanAssign =>
            LinkedID > 0 &&
            RoleListViewModel.SelectedRole != null &&
            !Employee.RoleAssignment.AssignedRolesStore.Contains(RoleListViewModel.SelectedRole) &&
            !Employee.RoleAssignment.AssignedRolesStore.Where(r => r.ID == RoleListViewModel.SelectedRole.ID).Any() &&
            RoleListViewModel.SelectedRole.Ownership &&
            !LinkedNodeClosed;
        /// <summary>
        /// Returns the selected role's functions sorted by name, or a new empty list when nothing
        /// is selected.
        /// </summary>
        public List<FunctionModel> Functions
        {
            get
            {
                if (RoleListViewModel?.SelectedRole?.Functions != null)
                {
                    return RoleListViewModel.SelectedRole.Functions.OrderBy(f => f.Name).ToList();
                }
                else return new List<FunctionModel>();
            }
        }

        /// <summary>
        /// Because the available list is shared, every iteration clears the same selection.
        /// </summary>
        public void ClearSelectedAvailableRole()
        {
            foreach (var employee in EmployeeList)
            {
                employee.RoleAssignment.AvailableRoles.SelectedRole = null;
            }
        }

        /// <summary>
        /// Wires employees like OnLoaded does but loads no data; employees that already have list
        /// view models are left unchanged.
        /// </summary>
        public void SetViewModels(List<Employee> employees)
        {
            foreach (var emploee in employees)
            {
                if (emploee.RoleAssignment.AssignedRolesVm == null && emploee.RoleAssignment.AvailableRoles == null)
                {
                    emploee.RoleAssignment.AssignedRolesVm = AssignedRoles;
                    emploee.RoleAssignment.AssignedRolesVm.SetTitle("Assigned roles");
                    emploee.RoleAssignment.AssignedRolesVm.CanDragDrop = false;
                    emploee.RoleAssignment.AssignedRolesVm.PropertyChanged += AssignedRoles_PropertyChanged;


                    emploee.RoleAssignment.AvailableRoles = AvailableRoles;
                    emploee.RoleAssignment.AvailableRoles.SetTitle("Available roles");
                    emploee.RoleAssignment.AvailableRoles.ShowSearchFilter = true;
                    emploee.RoleAssignment.AvailableRoles.CanDragDrop = false;
                    emploee.RoleAssignment.AvailableRoles.HideItemsWithoutOwnership = true;
                    emploee.RoleAssignment.AvailableRoles.PropertyChanged += AvailableRoles_PropertyChanged;
                }
            }
        }

        /// <summary>
        /// For each employee, takes only the first assigned ID. For assigned IDs [5, 9] it looks up
        /// role 5, moves its functions to assigned, marks the role Added, stores it and redraws
        /// both lists.
        /// </summary>
        public void SetRoles(List<Employee> employees)
        {
            SetViewModels(employees);
            foreach (var e in employees)
            {
                // return, not continue: the first employee with no assigned IDs ends the whole
                // method, and later employees are not processed.
                if (!e.RoleAssignment.AssignedRoles.Any())
                    return;
                var role = e.RoleAssignment.AvailableRoles.Roles.Where(x => x.ID == e.RoleAssignment.AssignedRoles.FirstOrDefault());
                // Likewise, an employee whose first ID is missing from the available list stops
                // the loop for everyone after it.
                if (role == null || !role.Any())
                    return;
                foreach (var function in role.First().Functions.Where(x => !e.RoleAssignment.AssignedFunctions.Select(f => f.Name).Contains(x.Name)))
                {
                    e.RoleAssignment.AssignedFunctions.Add(function);
                    e.RoleAssignment.AvailableFunctions.Remove(function);
                }

                e.RoleAssignment.AvailableRoles.SelectedRole = role.First();
                e.RoleAssignment.AvailableRoles.SelectedRole.State = ModifyState.Added;

                e.RoleAssignment.AssignedRolesStore.Add(e.RoleAssignment.AvailableRoles.SelectedRole);

                e.RoleAssignment.AssignedRolesVm.SetRoles(CombinedAssignedRoles(e));
                e.RoleAssignment.AvailableRoles.SetRoles(AvailableRolesNotAssigned);
            }
        }

        /// <summary>
        /// Raised once per Assign or Remove call with the affected role, after all employees have
        /// been updated.
        /// </summary>
        public event EventHandler<RoleModel> RoleAssigned;
        public event EventHandler<RoleModel> RoleRemoved;
        protected virtual void OnRoleAssigned(RoleModel role)
        {
            RoleAssigned?.Invoke(this, role);
        }

        protected virtual void OnRoleRemoved(RoleModel role)
        {
            RoleRemoved?.Invoke(this, role);
        }

        /// <summary>
        /// Applies the role selected in the shared list to every employee whose NoLogin is false,
        /// wiring their list view models first.
        /// </summary>
        public void Assign()
        {
            var employees = EmployeeList.Where(e => e.NoLogin == false).ToList();
            if (employees.Any())
            {
                SetViewModels(employees);
                if (RoleListViewModel.SelectedRole == null)
                    return;
                RoleModel role = RoleListViewModel.SelectedRole;

                foreach (var employee in employees)
                {
                    // Employees already holding the role's ID are skipped. If X holds role 7 and Y
                    // does not, only Y changes, and the later UpdateRoles turns role 7 green. The
                    // role must have an ID, since .Value is read.
                    if (employee.RoleAssignment.AssignedRoles.Contains(role.ID.Value))
                        continue;
                    HasUncommittedChanges = true;
                    employee.RoleAssignment.AssignedRoles.Add(role.ID.Value);
                    // Removing the ID from UnassignedRoles keeps a role that was removed and then
                    // re-assigned from ending up in both lists sent by SaveIdentityRoles.
                    employee.RoleAssignment.UnassignedRoles.Remove(role.ID.Value);

                    // Functions are compared by name, so a function another role already supplied
                    // is not added twice.
                    foreach (var function in role.Functions.Where(x => !employee.RoleAssignment.AssignedFunctions.Select(f => f.Name).Contains(x.Name)))
                    {
                        employee.RoleAssignment.AssignedFunctions.Add(function);
                        employee.RoleAssignment.AvailableFunctions.Remove(function);
                    }

                    employee.RoleAssignment.AvailableRoles.SelectedRole = role;
                    employee.RoleAssignment.AvailableRoles.SelectedRole.State = ModifyState.Added;

                    employee.RoleAssignment.AssignedRolesStore.Add(role);

                    employee.RoleAssignment.AssignedRolesVm.SetRoles(CombinedAssignedRoles(employee));
                    employee.RoleAssignment.AvailableRoles.SetRoles(AvailableRolesNotAssigned);

                    NotifyOfPropertyChange(() => employee.RoleAssignment.AssignedRolesStore);
                    NotifyOfPropertyChange(() => employee.RoleAssignment.AssignedFunctions);
                    NotifyOfPropertyChange(() => employee.RoleAssignment.AvailableFunctions);
                }
                // Recoloring runs once after all employees are updated, not once per employee.
                UpdateRoles();
                OnRoleAssigned(role);
            }
            // These notifications are raised even when no employee was eligible.
            NotifyOfPropertyChange(() => AvailableRolesNotAssigned);
            NotifyOfPropertyChange(() => CanAssign);
        }

        /// <summary>
        /// Based on the selection in the current Employee's assigned list. Parent roles, which
        /// appear as read-only clones, and roles without ownership can never be removed.
        /// </summary>
        public bool CanRemove =>
            LinkedID > 0 &&
            Employee.RoleAssignment.AssignedRolesVm.SelectedRole != null &&
            Employee.RoleAssignment.AssignedRolesVm.SelectedRole.Ownership &&
            !Employee.RoleAssignment.AssignedRolesVm.SelectedRole.ReadOnly &&
            !LinkedNodeClosed;


        /// <summary>
        /// Removes the role selected in the shared list, not the one selected in the assigned list,
        /// from every employee whose NoLogin is false and who holds its ID.
        /// </summary>
        public void Remove(RadButton button)
        {
            var employees = EmployeeList.Where(e => e.NoLogin == false).ToList();
            if (employees.Any())
            {
                RoleModel role = RoleListViewModel.SelectedRole;
                if (role == null)
                    return;
                foreach (var employee in employees)
                {
                    if (!employee.RoleAssignment.AssignedRoles.Contains(role.ID.Value))
                        continue;
                    HasUncommittedChanges = true;
                    // Adding the ID to UnassignedRoles while dropping it from AssignedRoles sets
                    // up the pair of lists that SaveIdentityRoles sends.
                    employee.RoleAssignment.UnassignedRoles.Add(role.ID.Value);
                    employee.RoleAssignment.AssignedRoles.Remove(role.ID.Value);

                    // Only functions whose name is not already available are moved back, so names
                    // stay unique in AvailableFunctions.
                    foreach (var function in role.Functions.Where(x => !employee.RoleAssignment.AvailableFunctions.Select(f => f.Name).Contains(x.Name)))
                    {
                        employee.RoleAssignment.AssignedFunctions.Remove(function);
                        employee.RoleAssignment.AvailableFunctions.Add(function);
                    }

                    employee.RoleAssignment.AssignedRolesVm.SelectedRole = role;
                    employee.RoleAssignment.AssignedRolesVm.SelectedRole.State = ModifyState.Unchanged;

                    // The role leaves the store through the assigned list's selection, which was
                    // just set to that role.
                    employee.RoleAssignment.AssignedRolesStore.Remove(employee.RoleAssignment.AssignedRolesVm.SelectedRole);

                    employee.RoleAssignment.AssignedRolesVm.SetRoles(CombinedAssignedRoles(employee));
                    employee.RoleAssignment.AvailableRoles.SetRoles(AvailableRolesNotAssigned);

                    NotifyOfPropertyChange(() => employee.RoleAssignment.AssignedRolesStore);
                    NotifyOfPropertyChange(() => employee.RoleAssignment.AssignedFunctions);
                    NotifyOfPropertyChange(() => employee.RoleAssignment.AvailableFunctions);

                }
                UpdateRoles();
                OnRoleRemoved(role);
            }
            NotifyOfPropertyChange(() => AvailableRolesNotAssigned);
            NotifyOfPropertyChange(() => CanRemove);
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

        /// <summary>
        /// A blank theme name, or one ThemeManager.FromName cannot resolve, is ignored; otherwise
        /// the theme changes only if it differs from the current one.
        /// </summary>
        public void Handle(ThemeChangedEvent e)
        {
            if (!string.IsNullOrWhiteSpace(e.TelerikThemeName))
            {
                var newTheme = ThemeManager.FromName(e.TelerikThemeName);
                if (newTheme != null && newTheme != TelerikTheme)
                {
                    TelerikTheme = newTheme; // Update ViewModel's theme
                }
            }
        }

        public async Task SaveIdentityRoles(Employee e)
        {
            // The node is looked up by the employee's Id instead of LinkedID. The assigned and
            // unassigned ID lists are then sent for that node in a single update. An employee
            // without a node keeps no roles, as LoadData shows it, so nothing is sent.
            NodeStore = await roleApiClient.LoadNodesWithRoles(e.Id, LinkedNodeType, e.RoleAssignment.AvailableRolesStore);
            NodeModel currentNode = NodeStore.Where(x => x.NodeTypeID == (int)LinkedNodeType && x.LinkedID == e.Id).FirstOrDefault();
            if (currentNode != null)
                await roleApiClient.UpdateAssignedRolesOnNode(currentNode.ID, e.RoleAssignment.AssignedRoles, e.RoleAssignment.UnassignedRoles);
        }

        public async void Handle(SaveEvent message)
        {
        }

        public bool AnyAvailableRoleSelected
        {
            get{ return true; }
        }
        /// <summary>
        /// Changes only on a real change: it notifies bindings and publishes a
        /// BusyStateChangedEvent on the UI thread. The publish is not awaited.
        /// </summary>
        public bool ShowBusyIndicator
        {
            get
            {
                return showBusyIndicator;
            }
            set
            {
                if (showBusyIndicator == value) return;
                showBusyIndicator = value;
                NotifyOfPropertyChange(() => ShowBusyIndicator);
                eventAggregator.PublishOnUIThreadAsync(new BusyStateChangedEvent(showBusyIndicator));
            }
        }

        /// <summary>
        /// Stays null until the first ThemeChangedEvent with a resolvable name arrives.
        /// </summary>
        private Theme telerikTheme = null;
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

        /// <summary>
        /// Optional view hook; TranslateNow does nothing while it is null.
        /// </summary>
        public WpfControls.Layout.ITranslateView TranslateView { get; set; }

        public void TranslateNow()
        {
            if (TranslateView != null)
            {
                TranslateView.TranslateNow();
            }
        }
        /// <summary>
        /// Set to true by Assign and Remove whenever an employee's assigned or unassigned ID lists
        /// change.
        /// </summary>
        private bool HasUncommittedChanges = false;

    }
}
