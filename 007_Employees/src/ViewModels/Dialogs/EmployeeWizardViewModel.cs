/*
 * Drives a multi-page dialog that creates a batch of employees for one company. Show records the
 * company id and opens the window. EmployeeSettings_Loaded then fetches free SIP extensions,
 * mobiles, other numbers, locations, functions, access levels and roles, all keyed by that id. The
 * user sets a count, UpdateNumberOfEmployees builds that many blank Employee rows, and
 * SetImportType or Browser fills them from the fetched sources or from a spreadsheet. Roles are
 * attached through Assign/Remove or through the role assignment child view model, whose events
 * keep each employee's function list in step. SaveData and SendEmail push the rows through the
 * services, and CanClose guards rows that are not yet saved.
 */
using ApiClients.IdentityAPI;
using ApiClients.RoleNodeAPI;
using Authentication;
using Caliburn.Micro;
using CommonDTO;
using CommonDTO.Extensions;
using CompanyService.Contracts.DTOs;
using ContactService.Contracts.DTOs;
using DocumentHelper;
using DocumentHelper.DevEx;
using Employees.Dialogs.DialogResults;
using Employees.Presentations;
using Employees.Services.Interfaces;
using EmployeeService.Contracts.DTOs;
using ErpService.Contracts.DTO;
using Events;
using IdentityService.DTO;
using MobileDTO = Mobiles.Contracts.DTOs.MobileDTO;
using Microsoft.Extensions.Configuration;
using Microsoft.Win32;
using Newtonsoft.Json;
using RoleSystem;
using RoleSystem.Models;
using RoleSystem.ViewModels;
using SIPExtensionSystem.Contracts.DTOs;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Dynamic;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls.Primitives;
using WPFDialogs.DialogResults;
using WPFDialogs.Interfaces;
using WPFDialogs.Presentation;
using WpfControls;
using WpfControls.Layout;
using ErrorViewModel = Employees.Presentations.ErrorViewModel;
using CompanyDTO = CompanyService.Contracts.DTOs.CompanyDTO;
using ResponseDTO = CommonDTO.ResponseDTO;


namespace Employees.ViewModels.Dialogs
{
    /// <summary>
    /// Validation errors exposed through INotifyDataErrorInfo come only from the private
    /// errorViewModel, which this class writes only for NumberOfEmployees. Per-employee errors live
    /// on the Employee rows and surface through IsEmployeeListReady.
    /// </summary>
    public class EmployeeWizardViewModel : CommonListViewModel, IHandle<ThemeChangedEvent>, INotifyDataErrorInfo
    {
        /// <summary>
        /// Backing field for ActiveViewModel. Setting it raises no change notification, so a caller
        /// that needs the view to update must notify by hand, as RoleAssignment does.
        /// </summary>
        private IBaseViewModel activeView;
        private ErrorViewModel errorViewModel;
        private readonly IConfiguration configuration;
        private readonly ITokenManager tokenManager;
        private readonly IEventAggregator eventHandler;
        private readonly IWindowManager _windowManager;
        private readonly IDialogHandler dialogHandler;
        private readonly IRoleApiClient roleApiClient;

        private readonly IEmployeeLocationsService _employeeLocationsService;
        private readonly IEmployeeService _employeeService;
        private readonly ICompanyService _companyService;
        private readonly ISipExtensionServices _sipExtensionServices;
        private readonly IMobileService _mobileService;
        private readonly IContactService _contactService;
        private readonly IErpService _erpService;
        private readonly IRoleNodeApiClient _roleNodeApiClient;
        private readonly IIdentityApiClient _identityApiClient;

        /// <summary>
        /// Result payload created once in the constructor and handed back by Show together with
        /// _result.
        /// </summary>
        private EmployeeWizardResults _data;
        /// <summary>
        /// Holds DialogResult.None, the enum's default, until Close sets OK. A window dismissed any
        /// other way therefore reports None from Show.
        /// </summary>
        private System.Windows.Forms.DialogResult _result;
        /// <summary>
        /// Child view model shown in the window. The constructor hooks its RoleAssigned and
        /// RoleRemoved events, and CanClose unhooks them on the paths that let the window close.
        /// </summary>
        private RoleAssigmentWizardViewModel roleAssignmentViewModel;
        private bool noLoginAll;
        private string emailForAll;
        private bool emailOverride;
        private Employee selectedEmployee;
        private Employee selectedSummaryEmployee;
        /// <summary>
        /// Set only by Show before the window opens. Every fetch in EmployeeSettings_Loaded, the
        /// export and each saved employee use it, so those paths read 0 if Show has not run.
        /// </summary>
        private int companyId;

        #region Events

        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;
        public event Action<DataTable> OnImportEmployeeData = null;

        #endregion

        #region Members

        /// <summary>
        /// Raw text of the count box, starting at "1". The Employees list itself stays empty until
        /// UpdateNumberOfEmployees reads this text.
        /// </summary>
        private string numbersOfEmployees = "1";
        private RoleListViewModel roleListViewModelEdit = new RoleListViewModel();
        private bool showFinishButton = true;
        /// <summary>
        /// Cache for roles and functions. It is filled on the first successful
        /// InitializeRoleListViewModel call and reused afterwards, so later loads of the settings
        /// page make no second request.
        /// </summary>
        private Tuple<List<RoleModel>, FunctionsCollection> rolesandfunctions = null;
        /// <summary>
        /// Untranslated access levels as received. The AccessLevels getter never returns these
        /// instances, only translated copies of them.
        /// </summary>
        private ObservableCollection<AccessLevelDTO> accessLevels = new ObservableCollection<AccessLevelDTO>();
        private int tabControlIndex = 0;
        private bool sipChecked = false;
        public bool emailAsLoginSip = false;
        private bool mobilCheked = false;
        private bool mobileASloginMobile = false;
        private bool emaileASloginMobile = false;
        private bool mobilesOthersCheck = false;
        private bool customizedCheck = true;
        private ObservableCollection<Employee> employees = new ObservableCollection<Employee>();
        private List<Employee> selectedEmployees = new List<Employee>();
        private List<SIPExtensionDTO> sIPExtensions = new List<SIPExtensionDTO>();
        private List<MobileDTO> mobiles = new List<MobileDTO>();
        private List<MobileNumberOtherDTO> mobilesOthers = new List<MobileNumberOtherDTO>();
        private ObservableCollection<EmployeeFunction> employeeFunctions = new ObservableCollection<EmployeeFunction>();
        private List<CompanyLocation> employeeCompanyLocations = new List<CompanyLocation>();
        private ObservableCollection<CompanyLocation> companyLocationsFromSelectedEmployee = new ObservableCollection<CompanyLocation>();
        private ObservableCollection<RoleModel> roleModelFromSelectedEmployee = new ObservableCollection<RoleModel>();
        /// <summary>
        /// Defaults to the UTC time at which the view model was built. SendEmail converts it to UTC
        /// again and moves past values forward.
        /// </summary>
        private DateTime scheduleMail = DateTime.UtcNow;

        #endregion

        #region Constructor

        public EmployeeWizardViewModel(
            IConfiguration configuration,
            ITokenManager tokenManager,
            IEventAggregator eventAggregator,
            IWindowManager windowManager,
            IDialogHandler dialogHandler,
            ICompanyService companyService,
            IEmployeeService employeeService,
            ISipExtensionServices sipExtensionServices,
            IMobileService mobileService,
            IContactService contactService,
            IErpService erpService,
            IEmployeeLocationsService employeeLocationsService,
            IRoleNodeApiClient roleNodeApiClient,
            IIdentityApiClient identityApiClient,
            RoleAssigmentWizardViewModel roleAssignmentViewModel,
            IRoleApiClient roleApiClient)
            : base(configuration, eventAggregator)
        {
            this.configuration = configuration;
            this.tokenManager = tokenManager;
            this.eventHandler = eventAggregator;
            _windowManager = windowManager;
            this.dialogHandler = dialogHandler;
            _companyService = companyService;
            _employeeService = employeeService;
            _sipExtensionServices = sipExtensionServices;
            _mobileService = mobileService;
            _contactService = contactService;
            _erpService = erpService;
            _employeeLocationsService = employeeLocationsService;
            _roleNodeApiClient = roleNodeApiClient;
            _identityApiClient = identityApiClient;
            this.roleAssignmentViewModel = roleAssignmentViewModel;
            // These two handlers mirror role changes from the child view model into the employees'
            // function lists; CanClose removes them again.
            this.roleAssignmentViewModel.RoleAssigned += RoleAssignmentViewModel_RoleAssigned;
            this.roleAssignmentViewModel.RoleRemoved += RoleAssignmentViewModel_RoleRemoved;
            // The role assignment view is the first active child, and RoleAssignment can select it
            // again later.
            ActiveViewModel = this.roleAssignmentViewModel;

            _data = new EmployeeWizardResults();
            // Registers with the event aggregator so that published messages of the handled type,
            // such as ThemeChangedEvent, reach this instance.
            eventHandler.Subscribe(this);
            errorViewModel = new ErrorViewModel();
            // Lets validation changes in errorViewModel reach bindings through
            // ErrorViewModel_ErrorsChanged.
            errorViewModel.ErrorsChanged += ErrorViewModel_ErrorsChanged;
            this.roleApiClient = roleApiClient;
        }

        #endregion

        #region RoleAssignment

        public string NumberOfEmployees
        {
            get { return numbersOfEmployees; }
            set
            {
                // A null from the binding is ignored and the previous text is kept, so neither
                // validation nor notifications run for it.
                if (value is null)
                    return;

                numbersOfEmployees = value;

                // Validation runs before the notifications so that IsEmployeeCountOk is read after
                // errorViewModel holds the new state. Changing the text alone does not resize
                // Employees; that happens in UpdateNumberOfEmployees.
                ValidateNumberOfEmployees();

                NotifyOfPropertyChange(() => NumberOfEmployees);
                NotifyOfPropertyChange(() => IsEmployeeCountOk);
                NotifyOfPropertyChange(() => IsEmployeeListReady);
                NotifyOfPropertyChange(() => UserRolesEnabled);
            }
        }

        public RoleListViewModel RoleListViewModelEdit
        {
            get => roleListViewModelEdit;
            set
            {
                if (roleListViewModelEdit == value)
                    return;
                roleListViewModelEdit = value;

                NotifyOfPropertyChange(nameof(RoleListViewModelEdit));
            }
        }

        public bool ShowFinishButton
        {
            get => showFinishButton;
            set
            {
                if (showFinishButton == value)
                    return;
                showFinishButton = value;

                NotifyOfPropertyChange(nameof(ShowFinishButton));
            }
        }

        /// <summary>
        /// Prepares the available-roles list as a picker with a search box and no drag and drop,
        /// then fills it from the cached or freshly loaded roles.
        /// </summary>
        protected async Task InitializeRoleListViewModel()
        {
            RoleListViewModelEdit.SetTitle("Available roles");
            RoleListViewModelEdit.ShowSearchFilter = true;
            RoleListViewModelEdit.CanDragDrop = false;
            RoleListViewModelEdit.HideItemsWithoutOwnership = true;

            try
            {
                if (rolesandfunctions == null)
                {
                    rolesandfunctions = await roleApiClient.LoadAvailableRolesAndFunctions();
                }
                // Item1 holds the role models; Item2, the FunctionsCollection, is not used here. A
                // new BindableCollection is built on each call.
                RoleListViewModelEdit.SetRoles(new BindableCollection<RoleModel>(rolesandfunctions.Item1));
            }
            catch (TokenRefreshFailedException)
            {
                // Token refresh failures propagate to the awaiting caller instead of being turned
                // into a message box.
                throw;
            }
            catch (Exception)
            {
                // Any other failure shows a message and leaves the role list as it was. If the
                // load itself failed, rolesandfunctions stays null, so the next call tries again.
                MessageBox.Show("An error occoured, when trying to load data!", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Repaints the available-roles list for SelectedEmployee. Every role becomes editable and
        /// owned, roles whose id is in that employee's AssignedRoles get a green background, and
        /// all role states return to Unchanged.
        /// </summary>
        public void UpdateRoles()
        {
            foreach (var role in RoleListViewModelEdit.Roles)
            {
                role.ReadOnly = false;
                role.Ownership = true;
                // A role without an id, or no SelectedEmployee at all, takes the plain background.
                // Example: AssignedRoles = {4, 9} turns roles 4 and 9 green and clears the flag on
                // every other role.
                if (role.ID.HasValue
                    && SelectedEmployee != null
                    && SelectedEmployee.RoleAssignment.AssignedRoles.Contains((int)role.ID))
                {
                    role.HasCustomBackground = true;
                    role.CustomBackground = new System.Windows.Media.SolidColorBrush() { Color = System.Windows.Media.Colors.Green };
                }
                else
                {
                    role.HasCustomBackground = false;
                }

                // Resetting to Unchanged also clears the Deleted state that Assign puts on the
                // role object it marks.
                role.State = ModifyState.Unchanged;
            }

            // Refresh runs once, after every role has been updated, rather than once per role.
            RoleListViewModelEdit.Refresh();
        }

        /// <summary>
        /// Adds the selected role to SelectedSummaryEmployee along with any functions it lacks. With
        /// no summary employee or no role selected it does nothing. Assigning the same role twice
        /// does nothing.
        /// </summary>
        public void Assign()
        {
            if (SelectedSummaryEmployee != null && RoleListViewModelEdit.SelectedRole != null)
            {
                RoleModel role = RoleListViewModelEdit.SelectedRole;
                if (SelectedSummaryEmployee.RoleAssignment.AssignedRoles.Contains((int)role.ID))
                {
                    return;
                }

                // Moves the id from the unassigned list to the assigned list, so a role that is
                // removed and then re-added in one session does not stay in both lists.
                SelectedSummaryEmployee.RoleAssignment.AssignedRoles.Add((int)role.ID);
                SelectedSummaryEmployee.RoleAssignment.UnassignedRoles.Remove((int)role.ID);

                foreach (var item in role.Functions)
                {
                    // Functions are matched by ID. A function already present from another role is
                    // not added twice and is not taken out of AvailableFunctions again.
                    if (!SelectedSummaryEmployee.RoleAssignment.AssignedFunctions.Any(f => f.ID == item.ID))
                    {
                        SelectedSummaryEmployee.RoleAssignment.AssignedFunctions.Add(item);
                        SelectedSummaryEmployee.RoleAssignment.AvailableFunctions.Remove(item);
                    }

                    // EmployeeFunctions is the catalogue loaded in EmployeeSettings_Loaded. A role
                    // function with no catalogue entry adds nothing here.
                    if (!SelectedSummaryEmployee.EmployeeFunctions.Any(f => f.Id == item.ID))
                    {
                        var employeeFunction = EmployeeFunctions.FirstOrDefault(f => f.Id == item.ID);
                        if (employeeFunction != null)
                            SelectedSummaryEmployee.EmployeeFunctions.Add(employeeFunction);
                    }
                }

                // The role is marked selected and Deleted in the employee's AvailableRoles view,
                // then stored in AssignedRolesStore and in RoleModelFromSelectedEmployee for
                // display.
                SelectedSummaryEmployee.RoleAssignment.AvailableRoles.SelectedRole = role;
                SelectedSummaryEmployee.RoleAssignment.AvailableRoles.SelectedRole.State = ModifyState.Deleted;
                SelectedSummaryEmployee.RoleAssignment.AssignedRolesStore.Add(role);
                RoleModelFromSelectedEmployee.Add(role);
                // UpdateRoles colours the list by SelectedEmployee, not SelectedSummaryEmployee,
                // so the highlight follows whichever employee is selected in the main list.
                UpdateRoles();
            }
        }

        /// <summary>
        /// Undoes an assignment of the selected role for SelectedEmployee. Each of the role's
        /// functions that no other still-assigned role grants goes back to AvailableFunctions.
        /// </summary>
        public void Remove()
        {
            if (SelectedEmployee != null && RoleListViewModelEdit.SelectedRole != null)
            {
                RoleModel Role = RoleListViewModelEdit.SelectedRole;
                // A role without an id, or one not assigned to this employee, leaves everything
                // unchanged.
                if (!Role.ID.HasValue || !SelectedEmployee.RoleAssignment.AssignedRoles.Contains((int)Role.ID))
                {
                    return;
                }
                SelectedEmployee.RoleAssignment.UnassignedRoles.Add((int)Role.ID);
                // The id leaves AssignedRoles before the function loop runs, so the coverage check
                // below counts only the roles that remain.
                SelectedEmployee.RoleAssignment.AssignedRoles.Remove((int)Role.ID);

                // Role functions whose name already appears in AvailableFunctions are skipped.
                foreach (var item in Role.Functions.Where(x => !SelectedEmployee.RoleAssignment.AvailableFunctions.Select(f => f.Name).Contains(x.Name)))
                {
                    List<int> roleIds = SelectedEmployee.RoleAssignment.AssignedRoles;

                    // A function stays when any remaining role in RoleListViewModelEdit.Roles also
                    // carries its ID. Example: roles 2 and 5 both grant function 11, so removing
                    // role 2 keeps 11 because role 5 is still assigned. A function that only role
                    // 2 had moves back to AvailableFunctions and leaves EmployeeFunctions.
                    if (!RoleListViewModelEdit.Roles.Where(r => roleIds.Contains((int)r.ID))
                        .Any(r => r.Functions.Where(f => f.ID == item.ID).Any()))
                    {
                        SelectedEmployee.RoleAssignment.AssignedFunctions.Remove(item);
                        SelectedEmployee.RoleAssignment.AvailableFunctions.Add(item);

                        var employeeFunction = SelectedEmployee.EmployeeFunctions.FirstOrDefault(f => f.Id == item.ID);
                        if (employeeFunction != null)
                            SelectedEmployee.EmployeeFunctions.Remove(employeeFunction);
                    }
                }

                // The removed role is reset to Unchanged in the assigned-roles view and dropped
                // from AssignedRolesStore by id, which removes every entry with that id.
                SelectedEmployee.RoleAssignment.AssignedRolesVm.SelectedRole = Role;
                SelectedEmployee.RoleAssignment.AssignedRolesVm.SelectedRole.State = ModifyState.Unchanged;
                SelectedEmployee.RoleAssignment.AssignedRolesStore.RemoveAll(r => r.ID == Role.ID);

                // The display list is matched by id, because it may hold a different instance than
                // the selected role.
                RoleModel exist = RoleModelFromSelectedEmployee.FirstOrDefault(r => r.ID == Role.ID);
                if (exist != null)
                {
                    RoleModelFromSelectedEmployee.Remove(exist);
                }

                // Repaints the list so the removed role loses its green highlight.
                UpdateRoles();
            }
        }

        /// <summary>
        /// Clears only the AvailableRoles selection of SelectedEmployee. The shared list in
        /// RoleListViewModelEdit keeps its own selection.
        /// </summary>
        public void ClearSelectedAvailableRole()
        {
            if (SelectedEmployee != null)
            {
                SelectedEmployee.RoleAssignment.AvailableRoles.SelectedRole = null;
            }
        }

        private void ValidateNumberOfEmployees()
        {
            // Text that is not a whole number counts as 0. Examples: "abc", "0" and "-3" each
            // store one error, while "12" stores none.
            int value = 0;
            if (!int.TryParse(numbersOfEmployees, out value))
                value = 0;
            // Old errors are cleared first so the property never carries more than this one
            // message.
            errorViewModel.ClearErrors(nameof(NumberOfEmployees));
            if (value <= 0)
            {
                errorViewModel.AddError(nameof(NumberOfEmployees), Translations.Translation.GetTranslation("The number of employees must be greater than 0."));
            }
        }

        /// <summary>
        /// Each read builds fresh AccessLevelDTO copies with translated names, ordered by Level.
        /// Two reads never return the same instances, so each new Employee in
        /// UpdateNumberOfEmployees gets its own collection.
        /// </summary>
        public ObservableCollection<AccessLevelDTO> AccessLevels
        {
            get
            {
                List<AccessLevelDTO> accessLevelList = new List<AccessLevelDTO>();

                foreach (AccessLevelDTO accessLevel in accessLevels)
                {
                    AccessLevelDTO accessLevelDTO = new AccessLevelDTO()
                    {
                        AllCompanies = accessLevel.AllCompanies,
                        Created = accessLevel.Created,
                        CreatedUser = accessLevel.CreatedUser,
                        GlobalSearch = accessLevel.GlobalSearch,
                        Id = accessLevel.Id,
                        LastEdit = accessLevel.LastEdit,
                        LastEditUser = accessLevel.LastEditUser,
                        Level = accessLevel.Level,
                        Name = Translations.Translation.GetTranslation(accessLevel.Name)
                    };
                    accessLevelList.Add(accessLevelDTO);
                }

                ObservableCollection<AccessLevelDTO> oAccessLevels = new ObservableCollection<AccessLevelDTO>(accessLevelList.OrderBy(x => x.Level));
                return oAccessLevels;
            }

            set
            {
                // The setter compares with the stored untranslated collection, so assigning a
                // value read earlier from the getter always counts as a change.
                if (accessLevels == value)
                    return;
                accessLevels = value;

                NotifyOfPropertyChange(() => AccessLevels);
            }
        }

        public bool UserRolesEnabled
        {
            // True only when at least one employee in the whole list and at least one selected
            // employee may log in. Example: three rows that are all NoLogin give false whatever
            // the selection; with one login row selected it is true.
            get => Employees.Any(e => e.NoLogin == false)
                && SelectedEmployees.Any(e => e.NoLogin == false);
        }

        #endregion

        #region EmployeeSettings

        public int TabControlIndex
        {
            get => tabControlIndex;
            set
            {
                if (tabControlIndex == value)
                    return;
                tabControlIndex = value;

                // The button properties below are computed from this index, so each change raises
                // them again.
                NotifyOfPropertyChange(() => TabControlIndex);
                NotifyOfPropertyChange(() => SaveButtonVisible);
                NotifyOfPropertyChange(() => NextButtonVisible);
                NotifyOfPropertyChange(() => BackButtonEnabled);
                NotifyOfPropertyChange(() => IsEmployeeListReady);
            }
        }

        /// <summary>
        /// Index 4 is the page where Save replaces Next; every other index shows Next.
        /// </summary>
        public Visibility SaveButtonVisible => TabControlIndex == 4 ? Visibility.Visible : Visibility.Hidden;

        public Visibility NextButtonVisible => TabControlIndex != 4 ? Visibility.Visible : Visibility.Hidden;

        /// <summary>
        /// Back is disabled only on the first page, index 0.
        /// </summary>
        public bool BackButtonEnabled => TabControlIndex > 0;

        public bool NoLoginAll
        {
            get => noLoginAll;
            set
            {
                // There is no equality check, so setting the same value again still rewrites
                // NoLogin on every row. SetImportType uses this to put every row back to
                // login-enabled.
                noLoginAll = value;

                if (noLoginAll)
                {
                    // When a row reports its NoLogin change, Employee_PropertyChanged also clears
                    // that row's assigned roles.
                    foreach (var employee in Employees)
                    {
                        employee.NoLogin = true;
                    }
                }
                else
                {
                    foreach (var employee in Employees)
                    {
                        employee.NoLogin = false;
                    }
                }

                NotifyOfPropertyChange(() => NoLoginAll);
                NotifyOfPropertyChange(() => UserRolesEnabled);
            }
        }

        public string EmailForAll
        {
            get => emailForAll;
            set
            {
                if (emailForAll == value)
                    return;
                emailForAll = value;
                NotifyOfPropertyChange(() => EmailForAll);
            }
        }

        public bool EmailOverride
        {
            get => emailOverride;
            set
            {
                if (emailOverride == value)
                    return;
                emailOverride = value;
                NotifyOfPropertyChange(() => EmailOverride);
            }
        }

        public bool SipChecked
        {
            get => sipChecked;
            set
            {
                if (sipChecked == value)
                {
                    return;
                }

                sipChecked = value;

                NotifyOfPropertyChange(() => SipChecked);
            }
        }

        public bool EmailAsLoginSip
        {
            get => emailAsLoginSip;
            set
            {
                if (emailAsLoginSip == value)
                    return;

                emailAsLoginSip = value;
                NotifyOfPropertyChange(() => EmailAsLoginSip);
            }
        }

        public bool MobilCheked
        {
            get => mobilCheked;
            set
            {
                if (mobilCheked == value)
                {
                    return;
                }

                mobilCheked = value;

                NotifyOfPropertyChange(() => MobilCheked);
            }
        }

        public bool MobileASloginMobile
        {
            get => mobileASloginMobile;
            set
            {
                if (mobileASloginMobile == value)
                    return;

                mobileASloginMobile = value;

                NotifyOfPropertyChange(() => MobileASloginMobile);
            }
        }

        public bool EmaileASloginMobile
        {
            get => emaileASloginMobile;
            set
            {
                if (emaileASloginMobile == value)
                    return;

                emaileASloginMobile = value;
                NotifyOfPropertyChange(() => EmaileASloginMobile);
            }
        }


        public bool MobilesOthersCheck
        {
            get => mobilesOthersCheck;
            set
            {
                if (mobilesOthersCheck == value)
                {
                    return;
                }

                mobilesOthersCheck = value;

                NotifyOfPropertyChange(() => MobilesOthersCheck);
            }
        }

        public bool CustomizedCheck
        {
            get => customizedCheck;
            set
            {
                if (customizedCheck == value)
                {
                    return;
                }

                customizedCheck = value;

                NotifyOfPropertyChange(() => CustomizedCheck);
            }
        }

        public ObservableCollection<Employee> Employees
        {
            get => employees;
            set
            {
                if (employees == value)
                {
                    return;
                }

                employees = value;

                NotifyOfPropertyChange(() => employees);
            }
        }

        public Employee SelectedEmployee
        {
            get => selectedEmployee;
            set
            {
                if (selectedEmployee == value)
                {
                    return;
                }

                selectedEmployee = value;

                NotifyOfPropertyChange(() => SelectedEmployee);
            }
        }

        public Employee SelectedSummaryEmployee
        {
            get => selectedSummaryEmployee;
            set
            {
                if (selectedSummaryEmployee == value)
                {
                    return;
                }

                selectedSummaryEmployee = value;

                NotifyOfPropertyChange(() => SelectedSummaryEmployee);
                // Each change of the summary selection calls UpdateRoles, which repaints using
                // SelectedEmployee's roles.
                UpdateRoles();
            }
        }

        public List<Employee> SelectedEmployees
        {
            get => selectedEmployees;
            set
            {
                if (selectedEmployees == value)
                {
                    return;
                }

                selectedEmployees = value;

                // Replacing the selection list also raises EmployeeCompanyLocations and
                // UserRolesEnabled, since UserRolesEnabled reads SelectedEmployees.
                NotifyOfPropertyChange(() => SelectedEmployees);
                NotifyOfPropertyChange(() => EmployeeCompanyLocations);
                NotifyOfPropertyChange(() => UserRolesEnabled);
            }
        }

        public List<SIPExtensionDTO> SIPExtensions
        {
            get => sIPExtensions;
            set
            {
                if (sIPExtensions == value)
                {
                    return;
                }

                sIPExtensions = value;

                NotifyOfPropertyChange(() => SIPExtensions);
            }
        }
        public List<MobileDTO> Mobiles
        {
            get => mobiles;
            set
            {
                if (mobiles == value)
                {
                    return;
                }

                mobiles = value;

                NotifyOfPropertyChange(() => Mobiles);
            }
        }
        public List<MobileNumberOtherDTO> MobilesOthers
        {
            get => mobilesOthers;
            set
            {
                if (mobilesOthers == value)
                {
                    return;
                }

                mobilesOthers = value;

                NotifyOfPropertyChange(() => MobilesOthers);
            }
        }
        public ObservableCollection<EmployeeFunction> EmployeeFunctions
        {
            get => employeeFunctions;
            set
            {
                if (employeeFunctions == value)
                    return;

                employeeFunctions = value;
                NotifyOfPropertyChange(nameof(EmployeeFunctions));
            }
        }

        public List<CompanyLocation> EmployeeCompanyLocations
        {
            get => employeeCompanyLocations;
            set
            {
                if (employeeCompanyLocations == value)
                    return;

                employeeCompanyLocations = value;
                NotifyOfPropertyChange(nameof(EmployeeCompanyLocations));
            }
        }

        public ObservableCollection<CompanyLocation> CompanyLocationsFromSelectedEmployee
        {
            get => companyLocationsFromSelectedEmployee;
            set
            {
                if (companyLocationsFromSelectedEmployee == value)
                    return;

                companyLocationsFromSelectedEmployee = value;
                NotifyOfPropertyChange(nameof(CompanyLocationsFromSelectedEmployee));
            }
        }

        public ObservableCollection<RoleModel> RoleModelFromSelectedEmployee
        {
            get => roleModelFromSelectedEmployee;
            set
            {
                if (roleModelFromSelectedEmployee == value)
                    return;

                roleModelFromSelectedEmployee = value;
                NotifyOfPropertyChange(nameof(RoleModelFromSelectedEmployee));
            }
        }

        public DateTime ScheduleMail
        {
            get => scheduleMail;
            set
            {
                if (scheduleMail == value)
                    return;

                scheduleMail = value;
                NotifyOfPropertyChange(nameof(ScheduleMail));
            }
        }

        /// <summary>
        /// Makes the role assignment child active again and raises the notification that the
        /// ActiveViewModel setter does not raise itself.
        /// </summary>
        public void RoleAssignment()
        {
            ActiveViewModel = roleAssignmentViewModel;
            NotifyOfPropertyChange(() => ActiveViewModel);
        }

        #endregion

        #region Methods
        public IBaseViewModel ActiveViewModel
        {
            get => activeView;
            set => activeView = value;
        }

        public bool IsEmployeeCountOk
        {
            get
            {
                // True only when errorViewModel returns null for NumberOfEmployees. This relies on
                // GetErrors giving null, not an empty sequence, when no error is stored.
                IEnumerable errors = GetErrors(nameof(NumberOfEmployees));

                return (errors == null);
            }
        }

        public bool IsEmployeeListReady
        {
            // An empty list has no rows with errors, so this reads true before any rows exist.
            get => !Employees.Any(e => e.HasErrors);
        }

        /// <summary>
        /// Grows or shrinks the list to match the number typed. New rows start as Added with
        /// access level 3 and the current NoLoginAll value. Shrinking drops rows from the end, so
        /// entered data in those rows is lost. Text that does not parse leaves the list unchanged.
        /// </summary>
        public void UpdateNumberOfEmployees()
        {
            int size = 0;
            if (int.TryParse(NumberOfEmployees, out size))
            {
                // Nothing changes when the count already matches, for example typing "3" while
                // there are three rows.
                if (size != employees.Count)
                {
                    if (size > Employees.Count)
                    {
                        // Only the missing rows are created, and existing rows keep their data.
                        // Example: 2 rows and size 5 append rows at indexes 2, 3 and 4.
                        for (int i = Employees.Count; i < size; i++)
                        {
                            // AccessLevelId 3 and the Added state are the starting values.
                            // SendEmail later picks up rows that are still Added or Modified.
                            var employeeInit = new Employee()
                            {
                                AccessLevelId = 3,
                                ObjectState = ObjectState.Added,
                                AccessLevels = AccessLevels,
                                NoLogin = NoLoginAll,
                            };
                            // Both handlers are attached per row so that NoLogin changes and row
                            // validation reach this view model.
                            employeeInit.PropertyChanged += Employee_PropertyChanged;
                            employeeInit.ErrorsChanged += Employee_ErrorsChanged;
                            employees.Add(employeeInit);
                        }
                    }
                    else
                    {
                        // Removes rows from the end. Example: 5 rows and size 2 remove indexes 4,
                        // 3 and 2, in that order.
                        for (int i = Employees.Count; i > size; i--)
                        {
                            employees.RemoveAt(i - 1);
                        }
                    }
                }
            }
            // Raised even when the text did not parse, so the ready state is read again after
            // every call.
            NotifyOfPropertyChange(() => IsEmployeeListReady);
        }

        private void Employee_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only NoLogin changes matter here; other employee property changes are ignored.
            if (e.PropertyName == "NoLogin")
            {
                if (sender is Employee employee
                    && employee.NoLogin)
                {
                    // A row switched to no-login loses its assigned role ids and stored role
                    // models. Switching it back does not restore them.
                    employee.RoleAssignment.AssignedRoles.Clear();
                    employee.RoleAssignment.AssignedRolesStore.Clear();
                }
                NotifyOfPropertyChange(() => UserRolesEnabled);
            }
        }

        /// <summary>
        /// Any change to a row's validation errors refreshes both readiness flags.
        /// </summary>
        private void Employee_ErrorsChanged(object sender, DataErrorsChangedEventArgs e)
        {
            NotifyOfPropertyChange(() => IsEmployeeListReady);
            NotifyOfPropertyChange(() => IsEmployeeCountOk);
        }

        /// <summary>
        /// Loads every lookup list for the settings page in sequence, each one awaited before the
        /// next. A failed response leaves that property as it was, while functions and access
        /// levels are taken as returned. The role list is loaded last, after AccessLevels has been
        /// set.
        /// </summary>
        public async void EmployeeSettings_Loaded(object sender, RoutedEventArgs e)
        {
            // Uses the companyId stored by Show; with the default 0, these requests ask for
            // company 0.
            CommonDTO.ResponseDTO<List<SIPExtensionDTO>> sipResponse = await _sipExtensionServices.GetSipExtensionsWithOutEmployees(companyId);
            if (sipResponse.Success)
            {
                SIPExtensions = sipResponse.Data;
            }

            CommonDTO.ResponseDTO<List<MobileDTO>> mobileResponse = await _mobileService.GetMobilesWithOutEmployees(companyId);
            if (mobileResponse.Success)
            {
                // A mobile is kept only when it is not closed and is linked to an invoice. The
                // list is ordered by Extension from highest to lowest, so SetImportType fills rows
                // starting from the highest extension.
                this.Mobiles = mobileResponse.Data.Where(m => m.Closed is null && m.Invoice is not null).OrderByDescending(m => m.Extension).ToList();
            }

            CommonDTO.ResponseDTO<List<MobileNumberOtherDTO>> mobilsOthersResponse = await _contactService.GetMobilesOthersWithoutEmployee(companyId);
            if (mobilsOthersResponse.Success)
            {
                this.MobilesOthers = mobilsOthersResponse.Data;
            }

            CommonDTO.ResponseDTO<List<CompanyLocation>> locationsResponse = await _companyService.GetCompanyLocations(companyId);
            if (locationsResponse.Success)
            {
                EmployeeCompanyLocations = locationsResponse.Data;
                foreach (var location in EmployeeCompanyLocations)
                {
                    // Each location and function gets a back-reference to this view model before
                    // the collection is published to bindings.
                    location.ViewModel = this;
                }
            }

            List<EmployeeFunction> functions = await _employeeService.GetEmployeeFunctions();
            foreach (var function in functions)
                function.ViewModel = this;
            EmployeeFunctions = new ObservableCollection<EmployeeFunction>(functions);

            List<AccessLevelDTO> levels = await _employeeService.GetAccessLevels();
            // Sorted by Level here and again in the AccessLevels getter.
            AccessLevels = new ObservableCollection<AccessLevelDTO>(levels.OrderBy(l => l.Level));
            await InitializeRoleListViewModel();
        }

        public void RadButtonSetEmail(object sender, RoutedEventArgs e)
        {
            foreach (var employee in employees)
            {
                // With EmailOverride off, only rows whose address is null or empty take
                // EmailForAll, and a row that already has an address keeps it. With it on, every
                // row is overwritten.
                if (string.IsNullOrEmpty(employee.EmailAddress) || EmailOverride)
                {
                    employee.EmailAddress = EmailForAll;
                }
            }
        }

        /// <summary>
        /// Refills the rows from the chosen sources in a fixed order: SIP extensions, then mobiles,
        /// then other numbers. All three share one running row index i.
        /// </summary>
        public void SetImportType(object sender, RoutedEventArgs e)
        {
            // Every row starts login-enabled and blank before any source is applied.
            NoLoginAll = false;
            int i = 0;

            ResetEmployees();

            // if we are loading employees in from sip extensions
            if (SipChecked)
            {
                foreach (var sip in SIPExtensions)
                {
                    // When the rows run out, the whole method returns, so later sources and the
                    // field clearing for other numbers are skipped. Example: 3 rows, 2 SIP
                    // extensions and 5 mobiles fill rows 0 and 1 from SIP and row 2 from the first
                    // mobile, then return.
                    if (i >= Employees.Count)
                    {
                        return;
                    }

                    Employees[i].Name = sip.Name;
                    // The login is either the SIP e-mail or the extension and company joined by an
                    // underscore. For example, extension 201 in company 7 gives "201_7".
                    Employees[i].Login = EmailAsLoginSip ? sip.EmailAddress : sip.Extension.ToString() + "_" + sip.Company.ToString();
                    Employees[i].EmailAddress = sip.EmailAddress;
                    Employees[i].Extension = sip.Extension.ToString();
                    i++;
                }
            }

            if (MobilCheked)
            {
                foreach (var mobile in Mobiles)
                {
                    if (i >= Employees.Count)
                    {
                        return;
                    }

                    // E-mail login takes precedence over mobile-number login. With neither flag
                    // set, the extension_company form is used, as for SIP.
                    if (EmaileASloginMobile)
                    {
                        Employees[i].Login = mobile.UserEmail;
                    }
                    else if (MobileASloginMobile)
                    {
                        Employees[i].Login = mobile.MobileNumber;
                    }
                    else
                    {
                        Employees[i].Login = mobile.Extension.ToString() + "_" + mobile.Company.ToString();
                    }
                    // The name comes from the invoice text. The null-conditional keeps a missing
                    // invoice from throwing and leaves Name null.
                    Employees[i].Name = mobile.Invoice?.InvoiceText;
                    employees[i].EmailAddress = mobile.UserEmail;
                    employees[i].Extension = mobile.Extension.ToString();
                    i++;
                }
            }

            if (MobilesOthersCheck)
            {
                // Other numbers are imported as no-login rows, so every row becomes NoLogin here,
                // including rows already filled from SIP or mobiles.
                NoLoginAll = true;
                foreach (var mobileOthers in MobilesOthers)
                {
                    if (i >= Employees.Count)
                    {
                        return;
                    }

                    Employees[i].Name = mobileOthers.Name;
                    Employees[i].EmailAddress = mobileOthers.EmailAddress;
                    i++;
                }
                // Every row then loses its extension, login, phone, private mobile and job title,
                // not only the rows filled from other numbers.
                foreach (var employee in Employees)
                {
                    employee.Extension = "";
                    employee.Login = "";
                    employee.Phone = "";
                    employee.PrivateMobile = "";
                    employee.JobTitle = "";
                }
            }
        }

        /// <summary>
        /// Reads a stored column formatting setting and returns its first value parsed as a bool. A
        /// null setting or a value that does not parse gives false.
        /// </summary>
        private bool GetAllowMinsideAccessDefaults()
        {
            var preDefualt = ColumnFormattings.ColumnFormatting.GetColumnFormatting(1387, "AllowMinsideAccess", 1);
            if (preDefualt == null)
                return false;

            if (bool.TryParse(preDefualt.First().FormattingValue, out bool val))
                return val;

            return false;
        }

        /// <summary>
        /// Blanks the text fields of every row while keeping NoLogin, roles, locations and state.
        /// PrivatePhone is not touched.
        /// </summary>
        private void ResetEmployees()
        {
            foreach (Employee employee in employees)
            {
                employee.Name = "";
                employee.EmailAddress = "";
                employee.Extension = "";
                employee.Login = "";
                employee.Phone = "";
                employee.PrivateMobile = "";
                employee.JobTitle = "";
            }
        }

        /// <summary>
        /// Imports rows from an .xls or .xlsx file the user picks. Column headers are normalised to
        /// canonical names and subscribers get the table. The rows are then copied into the
        /// existing Employees in order, and the role assignment child is reloaded.
        /// </summary>
        public async void Browser(object sender, RoutedEventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Title = "Import from excel file";
            dialog.Filter = "Excel 97-2003 Workbook (*.xls)|*.xls|Excel Workbook (*.xlsx)|*.xlsx";
            // FilterIndex is 1-based, so 2 preselects the .xlsx filter.
            dialog.FilterIndex = 2;
            bool? result = dialog.ShowDialog();
            // Cancelling the dialog yields false and ends the import.
            if ((bool)result)
            {
                Stream fileStream = dialog.OpenFile();

                DataTable employeeData = ExcelService.GetDataTableFromFile(dialog.FileName, null);
                List<DataColumn> columns = employeeData.Columns.Cast<DataColumn>().ToList();
                List<string[]> columnNames = new List<string[]>();

                // Each array lists the accepted header spellings with the canonical name first.
                // Matching in FindANDUpdateColumnName is exact and case-sensitive, so a header
                // spelled "email" matches none of these.
                columnNames.Add(new string[] { "Login", "Logins" });
                columnNames.Add(new string[] { "Name", "Names" });
                columnNames.Add(new string[] { "Extension", "Extensions" });
                columnNames.Add(new string[] { "Email", "Emails", "E-mail", "mail", "mails", "EmailAddress" });
                columnNames.Add(new string[] { "Title", "Titles" });
                columnNames.Add(new string[] { "Phone", "Phones" });
                columnNames.Add(new string[] { "PrivatePhone", "Private Phones" });
                columnNames.Add(new string[] { "PrivateMobile", "Private Mobiles" });
                columnNames.Add(new string[] { "Location", "Locations" });
                columnNames.Add(new string[] { "Access Rights", "AccessRights" });
                columnNames.Add(new string[] { "AccessLevel", "Access Levels" });

                foreach (string[] columnsName in columnNames)
                {
                    // A missing required column returns from the method before the data event
                    // fires or any row is touched.
                    var temp = FindANDUpdateColumnName(columns, columnsName);
                    if (!temp)
                        return;
                }
                int i = 0;

                // Subscribers receive the table after the headers are renamed, so they see the
                // canonical names.
                OnImportEmployeeData?.Invoke(employeeData);

                // Extra spreadsheet rows beyond the employee count are ignored. Only Login, Name,
                // Extension and Email are required; a missing optional column leaves its field
                // empty. An AccessLevel value that parses as an int is added as a role id.
                foreach (DataRow row in employeeData.Rows)
                {
                    if (i >= Employees.Count)
                    {
                        break;
                    }

                    Employees[i].Login = row["Login"].ToString();
                    Employees[i].Name = row["Name"].ToString();
                    Employees[i].Extension = row["Extension"].ToString();
                    Employees[i].EmailAddress = row["Email"].ToString();
                    Employees[i].JobTitle = employeeData.Columns.Contains("Title") ? row["Title"].ToString() : "";
                    Employees[i].Phone = employeeData.Columns.Contains("Phone") ? row["Phone"].ToString() : "";
                    Employees[i].PrivatePhone = employeeData.Columns.Contains("PrivatePhone") ? row["PrivatePhone"].ToString() : "";
                    Employees[i].PrivateMobile = employeeData.Columns.Contains("PrivateMobile") ? row["PrivateMobile"].ToString() : "";
                    if (employeeData.Columns.Contains("AccessLevel") && int.TryParse(row["AccessLevel"].ToString(), out int accessLevel))
                    {
                        Employees[i].RoleAssignment.AssignedRoles.Add(accessLevel);
                    }
                    i++;
                }
                // The child is pointed at the first row and loaded, and only after OnLoaded
                // completes is it given the whole list.
                roleAssignmentViewModel.Employee = Employees.First();
                await roleAssignmentViewModel.OnLoaded();
                roleAssignmentViewModel.SetRoles(Employees.ToList());
            }
        }

        /// <summary>
        /// Renames the first column whose header equals any spelling in columns to columns[0] and
        /// returns true. With no match it returns false only when the group names one of the four
        /// required fields, and true otherwise. Examples: a header "E-mail" becomes "Email"; a
        /// sheet with no title header still returns true.
        /// </summary>
        private bool FindANDUpdateColumnName(List<DataColumn> datacolumns, params string[] columns)
        {

            string[] autoCorrectError = { "Login", "Name", "Extension", "Email" };
            // Columns are scanned in table order, so when two headers match the same group, only
            // the first is renamed.
            DataColumn value = datacolumns.FirstOrDefault(c => columns.Any(x => x.Equals(c.ColumnName)));
            if (value != null)
            {
                value.ColumnName = columns[0];
                return true;
            }
            else if (autoCorrectError.Any(vc => columns.Any(x => x.Equals(vc))))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Points the child view model at the current employee and selection as an employee node,
        /// with LinkedID 0 and the token's function claims, then reloads it.
        /// </summary>
        public async void RoleAssignmentChange()
        {
            roleAssignmentViewModel.LinkedID = 0;
            roleAssignmentViewModel.LinkedNodeType = LinkedNodeType.Employee;
            roleAssignmentViewModel.FunctionClaims = tokenManager.AuthTokenFunctions;
            roleAssignmentViewModel.Employee = SelectedEmployee;
            roleAssignmentViewModel.EmployeeList = SelectedEmployees;
            await roleAssignmentViewModel.OnLoaded();
        }

        private void RoleAssignmentViewModel_RoleAssigned(object sender, RoleModel role)
        {
            // Adds the catalogue entries for the role's functions, matched by Id, to every
            // selected login-enabled employee that lacks them. The rows therefore share the same
            // EmployeeFunction instances.
            var validEmployees = SelectedEmployees.Where(e => e.NoLogin == false);
            // Nothing happens for a null role or when no selected employee may log in.
            if (!validEmployees.Any() || role == null)
                return;

            // Only functions present in the EmployeeFunctions catalogue are considered; role
            // functions absent from it are skipped.
            var roleFunctions = EmployeeFunctions.Where(f => role.Functions.Select(rf => rf.ID).Contains(f.Id));
            foreach (var function in roleFunctions)
            {
                foreach (var employee in validEmployees.Where(e => !e.EmployeeFunctions.Any(f => f.Id == function.Id)))
                {
                    employee.EmployeeFunctions.Add(function);
                }
            }
        }

        private void RoleAssignmentViewModel_RoleRemoved(object sender, RoleModel role)
        {
            // Removes the role's functions from selected login-enabled employees unless another
            // role they hold still grants them, using the same coverage test as Remove.
            var validEmployees = SelectedEmployees.Where(e => e.NoLogin == false);
            if (!validEmployees.Any() || role == null)
                return;

            var roleFunctions = EmployeeFunctions.Where(f => role.Functions.Select(rf => rf.ID).Contains(f.Id));
            foreach (var function in roleFunctions)
            {
                foreach (var employee in validEmployees.Where(e => e.EmployeeFunctions.Any(f => f.Id == function.Id)))
                {
                    var employeeFunction = employee.EmployeeFunctions.FirstOrDefault(f => f.Id == function.Id);
                    if (employeeFunction != null)
                    {
                        List<int> roleIds = employee.RoleAssignment.AssignedRoles;

                        // Coverage is checked against the employee's AssignedRoles and the roles
                        // in RoleListViewModelEdit.Roles. A role that is not in that list is not
                        // counted.
                        if (!RoleListViewModelEdit.Roles.Where(r => roleIds.Contains((int)r.ID))
                        .Any(r => r.Functions.Where(f => f.ID == function.Id).Any()))
                        {
                            employee.EmployeeFunctions.Remove(employeeFunction);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes one row per employee to CSV, an .xlsx workbook, or a PDF built from a document
        /// template, then opens the written file.
        /// </summary>
        public async void ExportEmployeesToFile(bool toPDF)
        {
            System.Windows.Forms.SaveFileDialog sfd = new System.Windows.Forms.SaveFileDialog();
            // The company is fetched before the save dialog is shown and is used only by the PDF
            // branch.
            CommonDTO.ResponseDTO<CompanyDTO> company = await _companyService.GetCompany(companyId);
            if (toPDF == false)
            {
                string csvFilter = "Csv File (*.csv)|*.csv";
                string excelFilter = "Excel Workbook (*.xlsx)|*.xlsx";
                sfd.Filter = csvFilter + "|" + excelFilter;
                sfd.DefaultExt = ".xlsx";
            }
            else
            {
                string files = Translations.Translation.GetTranslation("Files");
                sfd.Filter = "Pdf " + files + "| *.pdf";
                sfd.DefaultExt = ".pdf";
            }

            var result = sfd.ShowDialog();

            // Any result other than OK, such as Cancel, ends without writing a file.
            if (result != System.Windows.Forms.DialogResult.OK)
                return;

            DataTable dt = new DataTable();
            dt.Columns.Add("Name").ReadOnly = true;
            dt.Columns.Add("Login").ReadOnly = true;
            dt.Columns.Add("Password").ReadOnly = true;
            dt.Columns.Add("EmailAddress").ReadOnly = true;
            dt.Columns.Add("Extension").ReadOnly = true;
            dt.Columns.Add("AccessLevel").ReadOnly = true;
            dt.Columns.Add("Locations").ReadOnly = true;
            dt.Columns.Add("FunctionKey").ReadOnly = true;

            foreach (Employee employee in Employees)
            {
                DataRow row = dt.NewRow();
                // A blank or whitespace-only name falls back to the login.
                row["Name"] = !string.IsNullOrWhiteSpace(employee.Name) ? employee.Name : employee.Login;
                row["Login"] = employee.Login;
                row["EmailAddress"] = employee.EmailAddress;
                row["Extension"] = employee.Extension;
                row["AccessLevel"] = employee.AccessLevelName;

                string delimeter = "";
                string location = "";
                // Locations are joined with ", ", so A, B and C become "A, B, C".
                foreach (CompanyLocation companyLocation in employee.CompanyLocations)
                {
                    location = location + delimeter + companyLocation.Location;
                    delimeter = ", ";
                }
                row["Locations"] = location;
                delimeter = "";
                string functionKeys = "";

                // No-login rows export an empty FunctionKey. Other rows list the names of their
                // assigned roles from RoleListViewModelEdit.Roles, sorted by name; for example,
                // ids {9, 4} naming "Sales" and "Admin" give "Admin, Sales".
                if (!employee.NoLogin)
                {
                    var assignedRoles = RoleListViewModelEdit.Roles
                        .Where(l => l.ID != null
                        && employee.RoleAssignment.AssignedRoles.Contains((int)l.ID))
                        .OrderBy(m => m.Name);

                    foreach (RoleModel role in assignedRoles)
                    {
                        functionKeys += delimeter + role.Name;
                        delimeter = ", ";
                    }
                }
                row["FunctionKey"] = functionKeys;
                dt.Rows.Add(row);
            }
            if (toPDF == false)
            {
                // The format follows the chosen file's extension: CSV for .csv, else a workbook.
                if (Path.GetExtension(sfd.FileName).ToLower().Contains("csv"))
                    ExcelService.DataTableToCSV(dt, sfd.FileName, true, true);
                else
                    ExcelService.ConvertDataSetToExcel("Employee wizard", new DataSet { Tables = { dt } }, sfd.FileName, true, default(string));
                System.Diagnostics.Process.Start(sfd.FileName);
            }
            else
            {
                CreatePDF(sfd, dt, company.Data);
            }
        }

        /// <summary>
        /// Fills a document template with the company's contact details and one bookmark row per
        /// table row, renders it as PDF and writes it under the chosen name.
        /// </summary>
        private async void CreatePDF(System.Windows.Forms.SaveFileDialog sfd, DataTable dt, CompanyDTO company)
        {
            // The template file is fetched for the company's WLOperatorID, and its bytes become
            // the template data below.
            JalvoTraAttachedFilesDTO erpDoc = await _erpService.GetErpDocumentAttachedFiles(684, company.WLOperatorID, "da");
            Document d = new Document(684);
            d.FileName = sfd.FileName;
            // The extension is stripped because ".pdf" is appended after rendering. Examples:
            // "staff.PDF" loses 4 characters and becomes "staff", "staffpdf" loses 3 and becomes
            // "staff", and both end up as "staff.pdf".
            if (d.FileName.EndsWith("pdf", StringComparison.InvariantCultureIgnoreCase))
            {
                int removeLength = d.FileName.EndsWith(".pdf", StringComparison.InvariantCultureIgnoreCase) ? 4 : 3;
                d.FileName = d.FileName.Substring(0, d.FileName.Length - removeLength);
            }

            BookmarkTable bmt = new BookmarkTable();
            bmt.TableName = "Employees";
            List<Bookmark> bookmarks = new List<Bookmark>();
            d.Bookmarks = bookmarks;

            // Company-level bookmarks fill the header fields. Every value except the name comes
            // from company.Contact.
            d.Bookmarks.Add(new Bookmark { Name = "Name", Value = company.Name });
            d.Bookmarks.Add(new Bookmark { Name = "mystreet", Value = company.Contact.Street });
            d.Bookmarks.Add(new Bookmark { Name = "myhousenumber", Value = company.Contact.HouseNumber });
            d.Bookmarks.Add(new Bookmark { Name = "mypostalcode", Value = company.Contact.PostalCode });
            d.Bookmarks.Add(new Bookmark { Name = "mydistrictname", Value = company.Contact.DistrictName });
            d.Bookmarks.Add(new Bookmark { Name = "mycontactperson", Value = company.Contact.ContactPerson });
            d.Bookmarks.Add(new Bookmark { Name = "myphone", Value = company.Contact.Phone });
            d.Bookmarks.Add(new Bookmark { Name = "myemail", Value = company.Contact.Email });
            d.Bookmarks.Add(new Bookmark { Name = "mycvr", Value = company.Contact.CVR });

            foreach (DataRow row in dt.Rows)
            {
                // Rows in the Deleted state are skipped; the rows built in ExportEmployeesToFile
                // are all in the Added state.
                if (row.RowState == DataRowState.Deleted)
                {
                    continue;
                }

                BookmarkRow bmr = new BookmarkRow();
                // Each row bookmark uses its column's name. Email and Extension are not carried
                // into the PDF.
                bmr.Bookmarks.Add(new Bookmark() { Name = "Name", Value = row["Name"].ToString() });
                bmr.Bookmarks.Add(new Bookmark() { Name = "Login", Value = row["Login"].ToString() });
                bmr.Bookmarks.Add(new Bookmark() { Name = "Password", Value = row["Password"].ToString() });
                bmr.Bookmarks.Add(new Bookmark() { Name = "AccessLevel", Value = row["AccessLevel"].ToString() });
                bmr.Bookmarks.Add(new Bookmark() { Name = "FunctionKey", Value = row["FunctionKey"].ToString() });
                bmr.Bookmarks.Add(new Bookmark() { Name = "Locations", Value = row["Locations"].ToString() });
                bmt.BookmarkRows.Add(bmr);
            }
            d.BookmarkTables.Add(bmt);

            DocumentHelper.DocumentTemplate template = new DocumentHelper.DocumentTemplate();
            template.Filename = d.FileName;
            template.DocumentId = 684;
            template.Data = erpDoc.FileNameBytes;
            d.Files.Add(template);

            DocumentService ds = new DocumentService();
            // The rendered bytes are written to the stripped name plus ".pdf", replacing any file
            // already there.
            byte[] temp = ds.CreateDocument(d, DocumentFormatExt.PDF);
            d.FileName += ".pdf";
            File.WriteAllBytes(d.FileName, temp);
            System.Diagnostics.Process.Start(d.FileName);

        }

        #endregion

        #region Show

        /// <summary>
        /// Stores the company id for every later load and save, then opens the window modally. The
        /// call returns only after the window closes.
        /// </summary>
        public DialogResult<EmployeeWizardResults> Show(int companyId)
        {
            this.companyId = companyId;
            // An ExpandoObject carries the window settings to the window manager as named
            // properties.
            dynamic windowStyle = new ExpandoObject();
            windowStyle.WindowStyle = WindowStyle.ThreeDBorderWindow;
            windowStyle.ShowInTaskbar = true;
            windowStyle.Title = Translations.Translation.GetTranslation("Employee Wizard");
            windowStyle.WindowState = WindowState.Normal;
            windowStyle.ResizeMode = ResizeMode.NoResize;

            // The window manager's own result is not used; the outcome comes from _result, which
            // only Close sets.
            var result = _windowManager.ShowDialog(this, null, windowStyle);

            return new DialogResult<EmployeeWizardResults>(_result, _data);
        }

        #endregion

        #region Save

        /// <summary>
        /// Saves each employee in turn, then links a chosen SIP extension or mobile by matching its
        /// extension text to the saved employee's Extension. Errors are collected per employee name
        /// and shown together, and the dialog closes only when no employee failed. Employees that
        /// share a name have their errors listed together under that name.
        /// </summary>
        public async void SaveData()
        {
            Dictionary<string, List<Error>> errors = new Dictionary<string, List<Error>>();

            // With no rows, the method returns before the finish button is hidden.
            if (!Employees.Any())
                return;

            // The finish button is hidden while saving and restored in finally, even when a save
            // throws.
            ShowFinishButton = false;
            try
            {
                foreach (var employee in Employees)
                {
                    // No-login rows lose any roles. A login row with a blank name takes its login
                    // as its name, while a no-login row keeps a blank name.
                    if (employee.NoLogin)
                    {
                        employee.RoleAssignment.AssignedRoles.Clear();
                        employee.RoleAssignment.AssignedRolesStore.Clear();
                    }
                    else if (string.IsNullOrWhiteSpace(employee.Name))
                    {
                        employee.Name = employee.Login;
                    }

                    if (!employee.NoLogin)
                    {
                        // Login rows take the stored default for AllowMinsideAccess, which is read
                        // again for each row.
                        employee.AllowMinsideAccess = GetAllowMinsideAccessDefaults();
                    }

                    // Rows are saved one after another, and a failure does not stop the remaining
                    // rows.
                    CommonDTO.ResponseDTO<Employee> employeeResponse = await SaveEmployee(employee);

                    if (employeeResponse.Success)
                    {
                        // SIP takes precedence: when both SipChecked and MobilCheked are set, only
                        // SIP extensions are linked.
                        if (SipChecked)
                        {
                            // The link is found by comparing the extension's text with the saved
                            // employee's Extension. For example, extension 201 matches "201" but
                            // not " 201".
                            SIPExtensionDTO sip = SIPExtensions.FirstOrDefault(x => x.Extension.ToString() == employeeResponse.Data.Extension);
                            if (sip == null)
                            {
                                // When no extension matches, the loop moves straight to the next
                                // employee without recording an error.
                                continue;
                            }
                            sip.EmployeeId = employeeResponse.Data.Id;
                            var sipResponse = await _sipExtensionServices.UpdateSIPExtension(sip);
                            if (!sipResponse.Success)
                            {
                                AddErrors(errors, employee.Name is not null ? employee.Name : Translations.Translation.GetTranslation("No name"), sipResponse.Errors.Select(e => new Error(e.ErrorCode.ToString(), Translations.Translation.GetTranslation(e.Message))).ToList());
                            }
                        }
                        else if (MobilCheked)
                        {
                            MobileDTO m = Mobiles.FirstOrDefault(x => x.Extension.ToString() == employeeResponse.Data.Extension);
                            if (m == null)
                            {
                                continue;
                            }
                            m.EmployeeId = employeeResponse.Data.Id;
                            var mResponse = await _mobileService.UpdateMobile(m);

                            if (!mResponse.Success)
                            {
                                // Mobile errors all get the code "-1", while SIP errors keep their
                                // own codes.
                                AddErrors(errors, employee.Name is not null ? employee.Name : Translations.Translation.GetTranslation("No name"), mResponse.Errors.Select(e => new Error("-1", Translations.Translation.GetTranslation(e.Message))).ToList());
                            }
                        }
                    }
                    else
                    {
                        AddErrors(errors, employee.Name is not null ? employee.Name : Translations.Translation.GetTranslation("No name"), employeeResponse.Errors.Select(e => new Error(e.Code.ToString(), Translations.Translation.GetTranslation(e.Message))).ToList());
                    }
                }
            }
            finally
            {
                ShowFinishButton = true;
            }

            // Any collected error keeps the window open for corrections. Rows that saved are now
            // Unchanged, which CanClose checks.
            if (errors.Any())
            {
                dialogHandler.ShowErrors(errors, Translations.Translation.GetTranslation("Error saving employee"));
            }
            else
            {
                // The save event is published with CloseOnSucces false and this view model's type,
                // and then the window closes itself through Close.
                await eventHandler.PublishOnUIThreadAsync(new SaveDoneEvent(new SaveEvent() { CloseOnSucces = false, ViewModelType = GetType() }));
                Close();
            }
        }

        private static void AddErrors(Dictionary<string, List<Error>> errors, string key, List<Error> employeeErrors)
        {
            errors.AddErrors(key, employeeErrors);
        }

        /// <summary>
        /// Creates the employee and, only if that succeeds, its locations, role node, identity
        /// roles and functions. Failures from locations and functions are appended to the create
        /// response's Errors.
        /// </summary>
        private async Task<CommonDTO.ResponseDTO<Employee>> SaveEmployee(Employee employee)
        {
            CommonDTO.ResponseDTO<Employee> employeeResponse = await _employeeService.CreateEmployee(companyId, employee);
            if (employeeResponse.Success)
            {
                // Both the returned DTO and the local row take the new state, and the row takes
                // the server id, so the later steps use that id.
                employeeResponse.Data.ObjectState = ObjectState.Unchanged;
                employee.Id = employeeResponse.Data.Id;
                foreach (CompanyLocation companyLocation in employee.CompanyLocations)
                {
                    CommonDTO.ResponseDTO<EmployeeCompanyLocation> locationRespone = await _employeeLocationsService.CreateEmployeeLocation(new EmployeeCompanyLocation
                    {
                        EmployeeId = employee.Id,
                        CompanyLocationId = companyLocation.ID,
                        Company = employee.CompanyId
                    }, WloperatorId);
                    if (!locationRespone.Success)
                    {
                        employeeResponse.Errors.AddRange(locationRespone.Errors);
                    }
                }


                // The role node is refreshed before the identity roles are saved.
                var roleNodeResponse = await _roleNodeApiClient.UpdateEmployeeRoleNode(employee.Id);

                await roleAssignmentViewModel.SaveIdentityRoles(employee);

                List<int> functionIds = employee.EmployeeFunctions.Select(f => f.Id).ToList();
                // The functions call is skipped when the list is empty.
                if (functionIds.Any())
                {
                    ResponseDTO result = await _employeeService.AddFunctionsToEmployee(employee.Id, functionIds);

                    if (!result.Success)
                    {
                        employeeResponse.Errors.AddRange(result.Errors);
                    }
                }

                // Marking the employee Unchanged lets SendEmail skip it on a later pass and lets
                // CanClose close without asking.
                employee.ObjectState = ObjectState.Unchanged;
            }
            return employeeResponse;
        }

        /// <summary>
        /// Saves any employee still Added or Modified and then schedules login mails for those that
        /// have a login and an e-mail. If any employee fails or lacks those fields, no mail is sent
        /// at all.
        /// </summary>
        public async void SendEmail()
        {
            Dictionary<string, List<Error>> errors = new Dictionary<string, List<Error>>();
            // A time in the past is moved forward by 7 hours. Example: ScheduleMail 09:00 UTC with
            // now at 10:00 UTC gives 16:00 UTC, while a time already in the future is sent as is.
            DateTime scheduledDate = ScheduleMail.ToUniversalTime();

            if (scheduledDate < DateTime.UtcNow)
            {
                scheduledDate = scheduledDate.AddHours(7);
            }

            List<UserResetDetails> userResetDetails = new List<UserResetDetails>();

            foreach (var employee in Employees)
            {
                // Employees already saved by SaveData are Unchanged, so they are neither re-saved
                // nor given a mail here.
                if (employee.ObjectState.Equals(ObjectState.Added) || employee.ObjectState.Equals(ObjectState.Modified))
                {
                    var response = await SaveEmployee(employee);

                    // A mail request needs a successful save, a login-enabled row, a login and an
                    // e-mail address. The request asks for an e-mail using the new-user token
                    // template and no SMS.
                    if (response.Success && !employee.NoLogin && !string.IsNullOrWhiteSpace(employee.Login) && !string.IsNullOrWhiteSpace(employee.EmailAddress))
                    {
                        userResetDetails.Add(new UserResetDetails
                        {
                            EmployeeID = employee.Id,
                            ByEmail = true,
                            BySMS = false,
                            EmailDocumentTemplate = IdentityService.DTO.DocumentTemplate.NewUserTokenEmailTemplateID
                        });
                    }
                    else
                    {
                        AddErrors(errors, employee.Name is not null ? employee.Name : Translations.Translation.GetTranslation("No name"), response.Errors.Select(e => new Error(e.Code.ToString(), Translations.Translation.GetTranslation(e.Message))).ToList());
                    }
                }
            }

            if (errors.Any())
            {
                dialogHandler.ShowErrors(errors, Translations.Translation.GetTranslation("Error saving employee"));
            }
            else
            {
                // All collected requests go out in one call with the computed schedule time, and
                // only a 200 OK status counts as success.
                var responseResult = await _identityApiClient.SendResetTokenAsync(userResetDetails, scheduledDate);
                if (!responseResult.StatusCode.Equals(HttpStatusCode.OK))
                {
                    MessageBox.Show(Translations.Translation.GetTranslation("Error sending Email"), Translations.Translation.GetTranslation("Send Email"), MessageBoxButton.OK, MessageBoxImage.Error);
                }
                else
                {
                    MessageBox.Show(Translations.Translation.GetTranslation("Success sending Email"), Translations.Translation.GetTranslation("Send Email"), MessageBoxButton.OK, MessageBoxImage.Information);
                }
            }
        }

        /// <summary>
        /// Optional callback that CanClose asks when some rows are unsaved; returning false keeps
        /// the window open.
        /// </summary>
        public Func<bool> AllowClose
        {
            get;
            set;
        }
        /// <summary>
        /// Closes at once when every employee is Unchanged. Otherwise the AllowClose callback
        /// decides, and the role event handlers are detached only on the paths that actually close.
        /// </summary>
        public override void CanClose(Action<bool> callback)
        {
            if (Employees.All(e => e.ObjectState == ObjectState.Unchanged))
            {
                callback(true);
            }
            else if (AllowClose != null)
            {
                bool close = AllowClose();
                if (close)
                {
                    roleAssignmentViewModel.RoleAssigned -= RoleAssignmentViewModel_RoleAssigned;
                    roleAssignmentViewModel.RoleRemoved -= RoleAssignmentViewModel_RoleRemoved;
                }
                callback(close);
            }
            else
            {
                roleAssignmentViewModel.RoleAssigned -= RoleAssignmentViewModel_RoleAssigned;
                roleAssignmentViewModel.RoleRemoved -= RoleAssignmentViewModel_RoleRemoved;
                // With no callback set, the base class decides, after the role handlers are
                // removed.
                base.CanClose(callback);
            }
        }

        public void Close()
        {
            // Setting OK before TryClose is what makes Show report success.
            _result = System.Windows.Forms.DialogResult.OK;

            TryClose();
        }
        #endregion

        #region Translate
        /// <summary>
        /// Forwards to TranslateView when one is set and does nothing otherwise.
        /// </summary>
        public void TranslateNow()
        {
            if (TranslateView != null)
            {
                TranslateView.TranslateNow();
            }
        }
        #endregion

        #region ErrorHandling

        public bool HasErrors
        {
            // HasErrors, GetErrors and ErrorsChanged together implement INotifyDataErrorInfo by
            // delegating to errorViewModel.
            get => errorViewModel.HasErrors;
        }

        public IEnumerable GetErrors(string propertyName)
        {
            return errorViewModel.GetErrors(propertyName);
        }

        private void ErrorViewModel_ErrorsChanged(object sender, DataErrorsChangedEventArgs e)
        {
            ErrorsChanged?.Invoke(this, e);
            // Also raises PropertyChanged for the affected property, so bindings read again any
            // values that depend on its errors.
            NotifyOfPropertyChange(e.PropertyName);
        }

        #endregion
    }
}
