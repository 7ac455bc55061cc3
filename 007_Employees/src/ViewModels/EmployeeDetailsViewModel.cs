/*
 * Backs an employee detail view: it holds the edited Employee with a snapshot of its last saved
 * state, loads side data (departments, access levels, task setup and followers, company locations,
 * white-label users, role assignments) as the matching view parts load, and saves it all when a
 * SaveEvent aimed at this view model arrives. Edits are tracked through ObjectState on the
 * employee and on each location row. HasChanges reads those states, TryClose copies the snapshot
 * back over unsaved edits, and a successful save refreshes the snapshot. The Employee property
 * must be set before the load and save handlers run, since most of them read it without a null
 * check. Rights are checked through the token manager each time an access property is read.
 */
using ApiClients.RoleNodeAPI;
using Authentication;
using RoleSystem.ViewModels;
using Caliburn.Micro;
using ColumnFormattings;
using CommonDTO;
using ResponseDTO = CommonDTO.ResponseDTO;
using ErrorDTO = CommonDTO.ErrorDTO;
using TaskSetupDTO = TaskService.Contracts.DTOs.TaskSetupDTO;
using Employees.Dialogs;
using Employees.Dialogs.DialogResults;
using Employees.Enums;
using Employees.Presentations;
using Employees.Presentations.Dialog;
using Employees.Services.Interfaces;
using AutoMapper;
using EmployeeService.Contracts.DTOs;
using ErpService.Contracts.DTO;
using Events;
using IdentityService.DTO;
using Microsoft.Extensions.Configuration;
using Telerik.Windows.Controls;
using TaskService.Contracts.DTOs;
using Translations;
using WPFDialogs.DialogResults;
using WPFDialogs.Interfaces;
using WPFDialogs.Presentation;
using WpfControls;
using WpfControls.Converters;
using WpfControls.Controls;
using WpfControls.Layout;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Media.Imaging;
using ApiClients.IdentityAPI;
using CommonDTO.Extensions;
using Point = System.Windows.Point;
using RadButton = Telerik.Windows.Controls.RadButton;
using MessageBox = System.Windows.MessageBox;

namespace Employees.ViewModels
{
    public class EmployeeDetailsViewModel : CommonListViewModel, IHandle<SaveEvent>, IHandle<ShowOnlyActiveCompaniesEvent>, IHandle<ThemeChangedEvent>
    {
        /// <summary>
        /// Raised after the task setup has been created or updated during a save, with the employee
        /// id and the stored setup mapped to a TaskSetupDTO.
        /// </summary>
        public event EmployeeDelegates.TaskSetupUpdated TaskSetupUpdated;
        /// <summary>
        /// Backing field for ActiveViewModel; the constructor points it at the role assignment view
        /// model.
        /// </summary>
        private IBaseViewModel activeView;
        /// <summary>
        /// Public flag with no reads or writes in this class; change tracking here goes through
        /// HasChanges and ObjectState instead.
        /// </summary>
        public bool HasUnSavedChanges = false;
        private Theme telerikTheme = null;


        /// <summary>
        /// Translates this view, then the role assignment child view model, so both show the
        /// current language together.
        /// </summary>
        public void TranslateNow()
        {
            TranslateView.TranslateNow();

            if(roleAssignmentViewModel != null) roleAssignmentViewModel.TranslateNow();
        }

        public Theme TelerikTheme
        {
            get => telerikTheme;
            set
            {
                telerikTheme = value;
                NotifyOfPropertyChange("TelerikTheme");
            }
        }



        /// <summary>
        /// The Access* properties ask the token manager on every read and never raise change
        /// notifications, so a binding keeps the value it got when it was first read.
        /// </summary>
        public bool AccessWLUsers 
        { 
            get => tokenManager.ValidateEmployeeAccessToFunction((int)EmployeeFunctions.Identity_Employees_Get); 
        }
        public bool AccessTaskSetup
        {
            get => tokenManager.ValidateEmployeeAccessToFunction((int)EmployeeFunctions.EmployeeService_Followers_Employee_Get);
        }
        public bool AccessTaskSetupSettings
        {
            get => tokenManager.ValidateEmployeeAccessToFunction((int)EmployeeFunctions.TaskService_TaskSetup_Other_Edit);
        }
        public bool AccessCompanyLocation
        {
            get => tokenManager.ValidateEmployeeAccessToFunction((int)EmployeeFunctions.CompanyService_CompanyLocation_Get);
        }

        public bool IsGroup
        {
            get => isGroup;
            set
            {
                isGroup = value;
                NotifyOfPropertyChange("IsGroup");
            }
        }

        /// <summary>
        /// Role editing is enabled only while the employee has a login. Employee_PropertyChanged
        /// raises the notification when NoLogin or Login changes.
        /// </summary>
        public bool UserRolesEnabled
        {
            get => !Employee.NoLogin;
        }

        /// <summary>
        /// Setting the employee copies its base properties into _unchangedEmployee, which then
        /// serves as the rollback and reference point. The ObjectState is read first and put back
        /// after the copy, so the snapshot keeps the state the employee had when it was assigned.
        /// </summary>
        public Employee Employee
        {
            get => _employee;
            set
            {
                _employee = value;
                if (_employee != null)
                {
                    ObjectState unchanged = _employee.ObjectState;
                    _unchangedEmployee.FillBaseProperties(_employee);
                    _unchangedEmployee.ObjectState = unchanged;
                    // Listens for NoLogin and Login changes so that the view model's NoLogin flag
                    // and UserRolesEnabled follow edits made through the employee object.
                    _employee.PropertyChanged += Employee_PropertyChanged;
                    // A new employee (Id 0 or below) with a blank login is treated as having no
                    // login. For example, Id 0 and Login "  " gives NoLogin true, while Id 12 with
                    // a blank login keeps whatever NoLogin value it had.
                    _employee.NoLogin = _employee.NoLogin || (string.IsNullOrWhiteSpace(_employee.Login) && _employee.Id <= 0);
                    NoLogin = _employee.NoLogin;

                }
                NotifyOfPropertyChange("Employee");
            }
        }

        /// <summary>
        /// Keeps view-model flags in step with the employee: NoLogin is mirrored, and when a login
        /// is turned back on, AllowMinsideAccess is reset from a column-formatting default.
        /// </summary>
        private void Employee_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "NoLogin")
            {
                NoLogin = Employee.NoLogin;
                if (!NoLogin)
                {
                    // The default comes from the column-formatting entry under this fixed id and
                    // key. Only the first entry's value is used.
                    var minsideAccessFormatting = ColumnFormatting.GetColumnFormatting(1387, "AllowMinsideAccess", 1);
                    // Without a formatting entry, or when the value does not parse as a bool,
                    // access is turned off. "True" turns it on and "False" turns it off.
                    if (minsideAccessFormatting == null)
                    {
                        Employee.AllowMinsideAccess = false;
                    }
                    else
                    {
                        if (bool.TryParse(minsideAccessFormatting.First().FormattingValue, out bool allow))
                        {
                            Employee.AllowMinsideAccess = allow;
                        }
                        else
                        {
                            Employee.AllowMinsideAccess = false;
                        }
                    }

                }
                NotifyOfPropertyChange(() => UserRolesEnabled);
            }
            else if (e.PropertyName == "Login")
            {
                NotifyOfPropertyChange(() => UserRolesEnabled);
            }
        }

        /// <summary>
        /// The setter returns early when the value is unchanged, so a repeated assignment neither
        /// clears Login nor raises the two notifications again.
        /// </summary>
        public bool NoLogin
        {
            get => noLogin;
            set
            {
                if (noLogin == value) return;

                noLogin = value;

                // Turning NoLogin on clears the employee's login, so the saved record holds no
                // login name.
                if (noLogin)
                {
                    Employee.Login = null;
                }
                NotifyOfPropertyChange("NoLogin");
                NotifyOfPropertyChange("EnableLoginData");
            }
        }

        /// <summary>
        /// Inverse view of NoLogin for bindings that enable the login fields; writes go through
        /// NoLogin, so its side effects still apply.
        /// </summary>
        public bool EnableLoginData
        {
            get => !NoLogin;
            set => NoLogin = !value;
        }

        public bool AllowCopyToWL
        {
            get => allowCopyToWL;
            set
            {
                allowCopyToWL = value;
                NotifyOfPropertyChange("AllowCopyToWL");
                NotifyOfPropertyChange("ShowCopyToWL");
            }
        }

        /// <summary>
        /// Visibility form of AllowCopyToWL: Visible only when it is true. Setting any value other
        /// than Visible turns AllowCopyToWL off.
        /// </summary>
        public Visibility ShowCopyToWL
        {
            get => AllowCopyToWL ? Visibility.Visible : Visibility.Collapsed;
            set => AllowCopyToWL = value == Visibility.Visible;
        }

        public List<Employee> EmployeeList
        {
            get => employeeList;
            set
            {
                employeeList = value;
                NotifyOfPropertyChange("EmployeeList");
            }
        }

        public TaskSetup TaskSetups
        {
            get => taskSetups;
            set
            {
                taskSetups = value;
                NotifyOfPropertyChange("TaskSetups");
            }
        }

        public TaskGroup SelectedTaskGroup
        {
            get => selectedTaskGroup;
            set
            {
                selectedTaskGroup = value;
                NotifyOfPropertyChange("SelectedTaskGroup");
            }
        }

        public ObservableCollection<TaskGroup> TaskGroups
        {
            get => taskGroups;
            set
            {
                taskGroups = value;
                NotifyOfPropertyChange("TaskGroups");
            }
        }

        public TaskGroup SelectedTaskGroupFollowers
        {
            get => selectedTaskGroupFollowers;
            set
            {
                selectedTaskGroupFollowers = value;
                NotifyOfPropertyChange("SelectedTaskGroupFollowers");
            }
        }

        public ObservableCollection<TaskGroupFollower> TaskGroupFollowers
        {
            get => taskGroupFollowers;
            set
            {
                taskGroupFollowers = value;
                NotifyOfPropertyChange("TaskGroupFollowers");
            }
        }

        public Employee SeletedEmployeeTaskFollower
        {
            get => seletedEmployeeTaskFollower;
            set
            {
                seletedEmployeeTaskFollower = value;
                NotifyOfPropertyChange("SeletedEmployeeTaskFollower");
            }
        }

        public ObservableCollection<EmployeeTaskFollowers> EmployeeTaskFollowers
        {
            get => employeeTaskFollowers;
            set
            {
                employeeTaskFollowers = value;
                NotifyOfPropertyChange("EmployeeTaskFollowers");
            }
        }

        public ObservableCollection<EmployeeTaskFollowers> EmployeeTaskFolloweredBy
        {
            get => employeeTaskFolloweredBy;
            set
            {
                employeeTaskFolloweredBy = value;
                NotifyOfPropertyChange("EmployeeTaskFolloweredBy");
            }
        }

        public Company SeletedCompanyFollowers
        {
            get => seletedCompanyFollowers;
            set
            {
                seletedCompanyFollowers = value;
                NotifyOfPropertyChange("SeletedCompanyFollowers");
            }
        }

        public ObservableCollection<CompanyFollowers> CompanyFollowers
        {
            get => companyFollowers;
            set
            {
                companyFollowers = value;
                NotifyOfPropertyChange("CompanyFollowers");
            }
        }

        public List<Company> Companies
        {
            get => companies;
            set
            {
                companies = value;
                NotifyOfPropertyChange("Companies");
            }
        }

        public ObservableCollection<CompanyLocation> CompanyLocations
        {
            get => companyLocations;
            set
            {
                companyLocations = value;
                NotifyOfPropertyChange("CompanyLocations");
            }
        }

        public ObservableCollection<EmployeeCompanyLocation> EmployeeLocations
        {
            get => employeeLocations;
            set
            {
                employeeLocations = value;
                NotifyOfPropertyChange("EmployeeLocations");
            }
        }

        public ObservableCollection<EmployeeInformation> EmployeeInformations
        {
            get => employeeInformations;
            set 
            { 
                employeeInformations = value;
                NotifyOfPropertyChange(nameof(EmployeeInformations));
            }
        }


        public BitmapImage BitmapImage
        {
            get => bitmapImage;
            set
            {
                bitmapImage = value;
                NotifyOfPropertyChange("BitmapImage");
            }
        }

        public int AccessUserCompanyID
        {
            get => accessUserCompanyID;
            set
            {
                accessUserCompanyID = value;
                NotifyOfPropertyChange("AccessUserCompanyID");
            }
        }

        /// <summary>
        /// Prepares the role assignment child with this employee's id, its closed flag, the node
        /// type and the caller's function claims, then lets it load. The child needs these values
        /// before OnLoaded runs.
        /// </summary>
        public async void OnViewLoaded(object sender, RoutedEventArgs e)
        {
            roleAssignmentViewModel.LinkedID = Employee.Id;
            roleAssignmentViewModel.LinkedNodeClosed = Employee.Closed.HasValue;
            roleAssignmentViewModel.LinkedNodeType = LinkedNodeType.Employee;
            roleAssignmentViewModel.FunctionClaims = tokenManager.AuthTokenFunctions;

            await roleAssignmentViewModel.OnLoaded();
            // Copying to another white label needs two rights at once: deleting identity employees
            // and the cross-white-label function.
            AllowCopyToWL = tokenManager.ValidateEmployeeAccessToFunction((int)EmployeeFunctions.Identity_Employees_Delete) && tokenManager.ValidateEmployeeAccessToFunction((int)EmployeeFunctions.ipoffice_CrossWhiteLabels);
            if (Employee.Picture != null) LoadImage(Employee.Picture);
            // The company name is looked up only for users who may read company locations. A
            // failed response leaves CompanyName as it was.
            if (AccessCompanyLocation)
            {
                CommonDTO.ResponseDTO<CompanyService.Contracts.DTOs.CompanyDTO> companyResponse = await companyService.GetCompany(Employee.Company);
                if (companyResponse.Success) Employee.CompanyName = companyResponse.Data.Name;

            }
            // An employee still in Added state when the view loads is marked FreshlyAdded, so
            // HasChanges does not count an untouched new record as a change.
            if (Employee.ObjectState == ObjectState.Added) Employee.FreshlyAdded = true;
        }

        /// <summary>
        /// Loads departments (sorted by name), access levels and access level names, then sets the
        /// employee's access level name and the close/reactivate button text. The name lookup must
        /// follow the AccessLevelNames assignment because it searches that collection.
        /// </summary>
        public async void OnEmployeeViewLoaded()
        {
            List<Department> response = await erpService.GetDepartments(WloperatorId);
            Departments = new ObservableCollection<Department>(response.OrderBy(d => d.Name));
            List<AccessLevelDTO> levels = await employeeServices.GetAccessLevels();
            AccessLevels = new ObservableCollection<AccessLevelDTO>(levels);
            List<AccessLevelNameDTO> accesslevelnames = await employeeServices.GetAccessLevelNames();
            AccessLevelNames = new ObservableCollection<AccessLevelNameDTO>(accesslevelnames);
            // AccessLevelNames returns translated names, so the employee receives the translated
            // name for its AccessLevelId, or null when no entry matches.
            Employee.AccessLevelName = AccessLevelNames.Where(x => x.Id == Employee.AccessLevelId).FirstOrDefault()?.Name;
            // Employee.AccessLevels receives the translated, Level-ordered copy built by the
            // AccessLevels getter, not the stored list.
            Employee.AccessLevels = AccessLevels;

            // An employee without a Closed date offers "Close"; one with a date offers
            // "Reactivate". CloseEmployee and ReactivateEmployee switch the text the same way.
            if (Employee.Closed == null)
            {
                CloseButtonText = Translation.GetTranslation("Close");
            }
            else
            {
                CloseButtonText = Translation.GetTranslation("Reactivate");
            }
        }

        public ObservableCollection<Department> Departments
        {
            get => departments;
            set
            {
                if (departments == value) return;
                departments = value;
                NotifyOfPropertyChange(nameof(Departments));
            }
        }

        /// <summary>
        /// The getter builds a new collection on every read: each stored level is copied with its
        /// name translated, and the copies are ordered by Level. The field keeps the untranslated
        /// originals, which ChangeAccessLevel passes to its dialog. The setter compares references
        /// only.
        /// </summary>
        public ObservableCollection<AccessLevelDTO> AccessLevels
        {
            get
            {
                List<AccessLevelDTO> enumsToReturn = new List<AccessLevelDTO>();
                foreach (var item in accessLevels)
                {
                    AccessLevelDTO dto = new AccessLevelDTO() { AllCompanies = item.AllCompanies, Created = item.Created, CreatedUser = item.CreatedUser, GlobalSearch = item.GlobalSearch, Id = item.Id, LastEdit = item.LastEdit, LastEditUser = item.LastEditUser, Level = item.Level, Name = Translation.GetTranslation(item.Name) };
                    enumsToReturn.Add(dto);
                }
                ObservableCollection<AccessLevelDTO> newCollection = new ObservableCollection<AccessLevelDTO>(enumsToReturn.OrderBy(x => x.Level));
                return newCollection;
            }
            set
            {
                if (accessLevels == value) return;
                accessLevels = value;
                NotifyOfPropertyChange(nameof(AccessLevels));
            }
        }

        /// <summary>
        /// Same pattern as AccessLevels: a fresh translated copy on each read, here ordered by the
        /// translated name, so the order can change with the language.
        /// </summary>
        public ObservableCollection<AccessLevelNameDTO> AccessLevelNames
        {
            get
            {
                List<AccessLevelNameDTO> enumsToReturn = new List<AccessLevelNameDTO>();
                foreach (var item in accessLevelNames)
                {
                    AccessLevelNameDTO dto = new AccessLevelNameDTO() { Id = item.Id, Name = Translation.GetTranslation(item.Name) };
                    enumsToReturn.Add(dto);
                }
                ObservableCollection<AccessLevelNameDTO> newCollection = new ObservableCollection<AccessLevelNameDTO>(enumsToReturn.OrderBy(x => x.Name));
                return newCollection;
            }
            set
            {
                if (accessLevelNames == value) return;
                accessLevelNames = value;
                NotifyOfPropertyChange(nameof(AccessLevelNames));
            }
        }

        /// <summary>
        /// Loads the task tab for users who may read followers. The task setup, task groups, the
        /// company's employees and the active companies are fetched first, because the follower
        /// lists fetched afterwards take their display names from them.
        /// </summary>
        public async void OnTaskSettings_Load(object sender, RoutedEventArgs e)
        {
            if (AccessTaskSetup)
            {
                // A new employee (Id 0) has no stored setup. A null result is also replaced with
                // an empty TaskSetup, so the save path always has an object to fill.
                if (Employee.Id > 0) TaskSetups = await taskService.GetTaskSetup(Employee.Id);
                if (TaskSetups == null) TaskSetups = new TaskSetup();
                List<TaskGroup> groups = await taskService.GetTaskGroup(WloperatorId);
                TaskGroups = new ObservableCollection<TaskGroup>(groups.OrderBy(g => g.Name));
                if (TaskSetups?.TaskGroupID != null)
                {
                    // Task group ids are strings while TaskGroupID is numeric, so the match
                    // compares text. For example, TaskGroupID 5 selects the group whose Id is "5".
                    SelectedTaskGroup = TaskGroups.Where(x => x.Id == TaskSetups.TaskGroupID.ToString()).FirstOrDefault();
                }
                CommonDTO.ResponseDTO<List<Employee>> employeeResponse = await employeeServices.GetEmployees(CompanyId, false);
                if (employeeResponse.Success)
                {
                    EmployeeList = employeeResponse.Data.OrderBy(e => e.Name).ToList();
                }
                List<Company> comp = await erpService.GetActiveCompanies(WloperatorId);
                // Companies is replaced only when at least one active company comes back;
                // otherwise it keeps its earlier value.
                if(comp.Count > 0)
                {
                    Companies = comp.OrderBy(c => c.Name).ToList();
                }
                // Follower data exists only for a saved employee, so a new one stops here after
                // the pick lists are filled.
                if (Employee.Id == 0) return;


                CommonDTO.ResponseDTO<List<EmployeeTaskFollowers>> etfResponse = await employeeTaskFollowersService.GetEmployeeTaskFollowers(Employee.Id);
                if (etfResponse.Success)
                {
                    // Each followed employee gets its name from EmployeeList. Entries with no
                    // match keep the name the service returned.
                    foreach (var etf in etfResponse.Data)
                    {
                        var emp = EmployeeList.Where(x => x.Id == etf.FollowedEmployeeId).FirstOrDefault();
                        if (emp != null)
                        {
                            etf.Name = emp.Name;
                        }
                    }
                    EmployeeTaskFollowers = new ObservableCollection<EmployeeTaskFollowers>(etfResponse.Data);
                }
                CommonDTO.ResponseDTO<List<TaskGroupFollower>> tgfReponse = await taskGroupFollowersServicescs.GetTaskGroupFollowers(Employee.Id);
                if (tgfReponse.Success)
                {
                    foreach (var tgf in tgfReponse.Data)
                    {
                        // A followed task group id of 0 is left unnamed. For other ids the name
                        // comes from the loaded TaskGroups, or becomes null when the group is not
                        // in that list.
                        if (tgf.FollowedTaskGroupId != 0)
                        {
                            tgf.Name = TaskGroups.Where(x=> x.Id == tgf.FollowedTaskGroupId.ToString()).FirstOrDefault()?.Name;
                        }
                    }
                    TaskGroupFollowers = new ObservableCollection<TaskGroupFollower>(tgfReponse.Data);
                }
                CommonDTO.ResponseDTO<List<CompanyFollowers>> cfResponse = await companyFollowersService.GetCompanyFollowers(Employee.Id);
                // Company followers are shown only when the response carries at least one entry;
                // the Success flag is not checked here.
                if (cfResponse.Data?.Count() > 0)
                {
                    foreach (var cf in cfResponse.Data) {
                        var comps = Companies.Where(x => x.ID == cf.FollowedCompanyId).FirstOrDefault();
                        if (comps != null)
                        {
                            cf.Name = comps.Name;
                        }
                    }
                    CompanyFollowers = new ObservableCollection<CompanyFollowers>(cfResponse.Data);
                }
                // The reverse list holds employees who follow this one, named from EmployeeList by
                // their EmployeeID and shown ordered by name.
                CommonDTO.ResponseDTO<List<EmployeeTaskFollowers>> etfrResponse = await employeeTaskFollowersService.GetEmployeeTaskFollowedBy(Employee.Id);
                if (etfrResponse.Success)
                {
                    foreach (var cf in etfrResponse.Data)
                    {
                        var emps = EmployeeList.Where(x => x.Id == cf.EmployeeID).FirstOrDefault();
                        if (emps != null)
                        {
                            cf.Name = emps.Name;
                        }
                    }
                   
                    EmployeeTaskFolloweredBy = new ObservableCollection<EmployeeTaskFollowers>(etfrResponse.Data.OrderBy(e => e.Name));
                }
            }
        }
         
        /// <summary>
        /// Builds display names for the company's locations by putting the parent's name in front,
        /// then loads this employee's assigned locations. The loop changes Location in place, so a
        /// parent already handled earlier in the list passes on its own prefix. For example, "Oslo"
        /// then child "Floor 2" gives "Oslo Floor 2", and a later grandchild "Room 5" gives "Oslo
        /// Floor 2 Room 5".
        /// </summary>
        public async void OnLocations_Load(object sender, RoutedEventArgs e)
        {
            CommonDTO.ResponseDTO<List<CompanyLocation>> locations = await companyService.GetCompanyLocations(CompanyId);
            if (!locations.Success) return;
            foreach (CompanyLocation location in locations.Data)
            {
                // Top-level locations, and locations whose parent is not in the returned list,
                // keep their own name unchanged.
                if (!location.ParentId.HasValue) continue;
                CompanyLocation parent = locations.Data.Where(x => x.ID == location.ParentId.Value).FirstOrDefault();
                if (parent == null) continue;
                location.Location = parent.Location + " " + location.Location;
            }
            CompanyLocations = new ObservableCollection<CompanyLocation>(locations.Data.OrderBy(x => x.Location).ToList());

            // A new employee has no stored locations. An empty or failed result leaves the
            // existing EmployeeLocations collection in place.
            if (Employee.Id == 0) return;
            CommonDTO.ResponseDTO<List<EmployeeCompanyLocation>> el = await employeeLocationsService.GetEmployeeLocations(_employee.Id, WloperatorId);
            if (el.Success)
            {
                if (el.Data.Count() > 0)
                {
                    EmployeeLocations = new ObservableCollection<EmployeeCompanyLocation>(el.Data);
                }
            }
        }

        /// <summary>
        /// Shows the white-label users linked to this employee. It uses the snapshot's login and
        /// id, so only an employee saved with a login is looked up; a login typed but not yet saved
        /// does not trigger the call.
        /// </summary>
        public async void OnWlUsers_Load(object sender, RoutedEventArgs e)
        {
            if (AccessWLUsers)
            {
                if (!string.IsNullOrEmpty(_unchangedEmployee.Login))
                {
                    EmployeeWithWLs res = await employeeIdentityClient.GetEmployeesWithWL(WloperatorId, _unchangedEmployee.Id);
                    if (res != null)
                        EmployeeInformations = mapper.Map<ObservableCollection<EmployeeInformation>>(res.WLUsers);
                }
            }
        }

        /// <summary>
        /// Creates a follow of the selected employee. The row is added to the bound list only when
        /// the service succeeds, taking the new id from the response and the name from the
        /// selection. Without a selection nothing happens.
        /// </summary>
        public async void FollowEmployeeTask(RadButton button)
        {
            if(SeletedEmployeeTaskFollower != null)
            {
                var etf = new EmployeeTaskFollowers() { EmployeeID = _employee.Id, FollowedEmployeeId = SeletedEmployeeTaskFollower.Id };
                CommonDTO.ResponseDTO<EmployeeTaskFollowers> res = await employeeTaskFollowersService.CreateEmployeeTaskFollowers(etf);
                if (res.Success)
                {
                    etf.Id = res.Data.Id;
                    etf.Name = SeletedEmployeeTaskFollower.Name;
                    EmployeeTaskFollowers.Add(etf);
                }
            }
        }
        public async void FollowTaskGroup(RadButton button)
        {
            if (SelectedTaskGroupFollowers != null)
            {
                // The selected group's string id is parsed to the numeric FollowedTaskGroupId the
                // service expects.
                var tg = new TaskGroupFollower() { EmployeeID = _employee.Id, FollowedTaskGroupId = int.Parse(SelectedTaskGroupFollowers.Id) };
                CommonDTO.ResponseDTO<TaskGroupFollower> res = await taskGroupFollowersServicescs.CreateTaskGroupFollowers(tg);
                if (res.Success)
                {
                    tg.Id = res.Data.Id;
                    tg.Name = SelectedTaskGroupFollowers.Name;
                    TaskGroupFollowers.Add(tg);
                }
            }
        }
        /// <summary>
        /// Same flow as FollowEmployeeTask, for following the selected company.
        /// </summary>
        public async void FollowCompany(RadButton button)
        {
            if (SeletedCompanyFollowers != null)
            {
                var cf = new CompanyFollowers() { EmployeeID = _employee.Id, FollowedCompanyId = SeletedCompanyFollowers.ID };
                CommonDTO.ResponseDTO<CompanyFollowers> res = await companyFollowersService.CreateCompanyTaskFollower(cf);
                if (res.Success)
                {
                    cf.Id = res.Data.Id;
                    cf.Name = SeletedCompanyFollowers.Name;
                    CompanyFollowers.Add(cf);
                }
            }
        }

        /// <summary>
        /// Sends one delete request per given pair (follower id, followed employee id), awaiting
        /// each before the next. The bound EmployeeTaskFollowers collection is not changed here.
        /// </summary>
        public async void DeletTaskFollowers(List<EmployeeTaskFollowers> employeeTaskFollowers)
        {
            foreach (EmployeeTaskFollowers etf in employeeTaskFollowers)
            {
                var res = await employeeTaskFollowersService.DeleteEmployeeTaskFollowers(etf.EmployeeID, etf.FollowedEmployeeId);

            }
        }

        /// <summary>
        /// Deletes each given task group follow for the current employee, one request at a time.
        /// The bound collection is not changed here.
        /// </summary>
        public async void DeleteTaskGroupFollowers(List<TaskGroupFollower> taskGroupFollowers)
        {
            foreach (TaskGroupFollower tgf in taskGroupFollowers)
            {
                var res = await taskGroupFollowersServicescs.DeleteTaskGroupFollowers(_employee.Id, tgf.FollowedTaskGroupId);
            }
        }

        /// <summary>
        /// Deletes each given company follow for the current employee, one request at a time. The
        /// bound collection is not changed here.
        /// </summary>
        public async void DeleteCompanyFollowers(List<CompanyFollowers> companyFollowers)
        {
            foreach (CompanyFollowers ctf in companyFollowers)
            {
                var res = await companyFollowersService.DeleteCompanyTaskFollower(_employee.Id, ctf.FollowedCompanyId);
            }
        }

        /// <summary>
        /// Stores the task setup for the current employee id, so it must run after the employee
        /// save has given a new employee its id. It creates the setup when ID is 0 and updates it
        /// otherwise, keeps what the service returns, and then raises TaskSetupUpdated.
        /// </summary>
        private async Task TaskSettingsSave()
        {
            if (!AccessTaskSetup)
            {
                return;
            }
            // Without a selected task group the setup keeps its previous TaskGroupID.
            if (SelectedTaskGroup != null) TaskSetups.TaskGroupID = int.Parse(SelectedTaskGroup.Id);
            TaskSetups.EmployeeID = Employee.Id;
            if (TaskSetups.ID == 0)
            {
                TaskSetups = await taskService.CreateTaskSetup(TaskSetups);
            }
            else
            {
                TaskSetups = await taskService.UpdateTaskSetup(TaskSetups);
            }
            TaskSetupUpdated?.Invoke(Employee.Id, mapper.Map<TaskSetupDTO>(TaskSetups));
        }

        /// <summary>
        /// On close, a changed employee gets its base properties copied back from the snapshot, so
        /// edits that were not saved do not stay on the shared object. The snapshot's ObjectState
        /// is put back afterwards for the same reason as in the Employee setter.
        /// </summary>
        public override void TryClose(bool? dialogResult = null)
        {
            if (Employee.ObjectState != ObjectState.Unchanged)
            {
                ObjectState unchanged = _unchangedEmployee.ObjectState;
                Employee.FillBaseProperties(_unchangedEmployee);
                Employee.ObjectState = unchanged;
            }

            base.TryClose(dialogResult);
        }

        /// <summary>
        /// Adds an empty location row at the top, marked Added. LocationSave drops it if no
        /// CompanyLocationId has been chosen by then.
        /// </summary>
        public void NewCompanyLocation()
        {
            var loc = new EmployeeCompanyLocation() { EmployeeId = _employee.Id, WlOperatorId = WloperatorId, ObjectState = ObjectState.Added };

            EmployeeLocations.Insert(0, loc);
        }

        /// <summary>
        /// Makes the role assignment view model the active child view.
        /// </summary>
        public void RoleAssignment()
        {
            ActiveViewModel = roleAssignmentViewModel;
            NotifyOfPropertyChange("RoleAssignment");
        }

        /// <summary>
        /// Case-insensitive substring search over the loaded company names. An empty search text
        /// matches every company.
        /// </summary>
        public List<Company> GetCampaniesByText(string searchText)
        {
            string lowerText = searchText.ToLowerInvariant();
            return Companies.Where(x => x.Name.ToLowerInvariant().Contains(lowerText)).ToList();
        }

        private bool isGroup = false;

        private Employee _employee;
        private List<Employee> employeeList;

        private TaskSetup taskSetups;
        private TaskGroup selectedTaskGroup;
        private ObservableCollection<TaskGroup> taskGroups;

        private TaskGroup selectedTaskGroupFollowers;
        private Employee seletedEmployeeTaskFollower;
        private Company seletedCompanyFollowers;
        private ObservableCollection<TaskGroupFollower> taskGroupFollowers = new();
        private ObservableCollection<EmployeeTaskFollowers> employeeTaskFollowers = new();
        private ObservableCollection<EmployeeTaskFollowers> employeeTaskFolloweredBy = new();
        private ObservableCollection<CompanyFollowers> companyFollowers = new();
        private List<Company> companies;

        private ObservableCollection<CompanyLocation> companyLocations;
        private ObservableCollection<EmployeeCompanyLocation> employeeLocations = new();
        private ObservableCollection<EmployeeInformation> employeeInformations = new();

        private BitmapImage bitmapImage;

        private int accessUserCompanyID;
        private bool noLogin = false;
        private bool allowCopyToWL = false;

        #region roleSectionRegion

        private string closeButtonText;

        /// <summary>
        /// Snapshot of the last loaded or saved employee data. TryClose restores from it and
        /// OnWlUsers_Load reads its login.
        /// </summary>
        private Employee _unchangedEmployee = new Employee();
        private readonly IIdentityService identityService;
        private readonly IEmployeeClient employeeIdentityClient;
        private readonly IEmployeeService employeeServices;
        private readonly IEmployeeTaskFollowersService employeeTaskFollowersService;
        private readonly ITaskGroupFollowersService taskGroupFollowersServicescs;
        private readonly ICompanyFollowersService companyFollowersService;
        private readonly IEmployeeLocationsService employeeLocationsService;
        private readonly IErpService erpService;
        private readonly ITaskService taskService;
        private readonly ICompanyService companyService;
        private readonly IRoleNodeApiClient roleNodeApiClient;
        private readonly IConfiguration configuration;
        private readonly IEventAggregator eventHandler;
        private readonly IDialogHandler dialogHandler;
        private readonly IEmployeeDialogs employeeDialogs;
        private readonly ITokenManager tokenManager;
        private readonly IMapper mapper;
        private readonly RoleAssignmentViewModel roleAssignmentViewModel;

        /// <summary>
        /// Stores the services, makes the role assignment view model the active child and
        /// subscribes this instance to the event aggregator, so the Handle methods start getting
        /// events from this point on.
        /// </summary>
        public EmployeeDetailsViewModel(IIdentityService identityService, IEmployeeClient employeeIdentityClient, IEmployeeService employeeServices, IEmployeeTaskFollowersService employeeTaskFollowersService, IErpService erpService, ITaskService taskService, ICompanyService companyService, ITaskGroupFollowersService taskGroupFollowersServicescs, ICompanyFollowersService companyFollowersService, IEmployeeLocationsService employeeLocationsService, IRoleNodeApiClient roleNodeApiClient, IEventAggregator eventAggregator, Serilog.ILogger logger, IDialogHandler dialogHandler, IEmployeeDialogs employeeDialogs, IConfiguration configuration, ITokenManager tokenManager, IMapper mapper,
            RoleAssignmentViewModel roleAssignmentViewModel) : base(configuration, eventAggregator)
        {
            this.identityService = identityService;
            this.employeeIdentityClient = employeeIdentityClient;
            this.employeeServices = employeeServices;
            this.erpService = erpService;
            this.taskService = taskService;
            this.companyService = companyService;
            this.employeeTaskFollowersService = employeeTaskFollowersService;
            this.taskGroupFollowersServicescs = taskGroupFollowersServicescs;
            this.companyFollowersService = companyFollowersService;
            this.employeeLocationsService = employeeLocationsService;
            this.roleNodeApiClient = roleNodeApiClient;
            this.configuration = configuration;
            eventHandler = eventAggregator;
            this.dialogHandler = dialogHandler;
            this.employeeDialogs = employeeDialogs;
            this.mapper = mapper;
            this.roleAssignmentViewModel = roleAssignmentViewModel;

            ActiveViewModel = this.roleAssignmentViewModel;
            eventHandler.Subscribe(this);
            this.tokenManager = tokenManager;
        }

        public IBaseViewModel ActiveViewModel
        {
            get => activeView;
            set => activeView = value;
        }

        #endregion roleSectionRegion

        /// <summary>
        /// An employee counts as changed when any location row is not Unchanged, when it is Added
        /// without being FreshlyAdded, or when it is Modified or Deleted. For example, a new
        /// employee opened fresh with no location edits gives false, while the same employee after
        /// adding a location row gives true.
        /// </summary>
        public override bool HasChanges()
        {
            bool hasChanges = EmployeeLocations.Any(l => l.ObjectState != ObjectState.Unchanged);
            if ((Employee.ObjectState == ObjectState.Added && !Employee.FreshlyAdded))
            {
                hasChanges = true;
            }
            if ((Employee.ObjectState != ObjectState.Added && Employee.ObjectState != ObjectState.Unchanged))
            {
                hasChanges = true;
            }
            return hasChanges;
        }

        public string CloseButtonText
        {
            get { return closeButtonText; }
            set
            {
                closeButtonText = value;
                NotifyOfPropertyChange("CloseButtonText");
            }
        }

        /// <summary>
        /// Removes scheduled events one by one through the identity service. Successes are dropped
        /// from a copy of the list, failures are collected with translated messages under the event
        /// id, and the copy is then assigned back as a new collection so bindings see the change
        /// even when some deletes failed.
        /// </summary>
        public async Task DeleteEvents(List<Event> list)
        {
            Dictionary<string, List<Error>> errors = new Dictionary<string, List<Error>>();

            ObservableCollection<Event> events = new ObservableCollection<Event>(Employee.Events);
            foreach (var item in list)
            {
                ResponseDTO response = await identityService.RemoveEvent(int.Parse(item.Id));

                if (response.Success)
                {
                    events.Remove(item);
                }
                else
                {
                    errors.Add(item.Id, response.Errors.Select(e => new Error(e.ErrorCode.ToString(), Translation.GetTranslation(e.Message))).ToList());
                }
            }
            Employee.Events = events;
            if (errors.Count > 0)
            {
                dialogHandler.ShowErrors(errors, Translation.GetTranslation("Error deleting scheduled events"));
            }
        }

        /// <summary>
        /// Saves only for save events aimed at this view model type, compared by full type name;
        /// all others are ignored. The busy indicator is cleared in finally, so it also goes away
        /// when a call throws.
        /// </summary>
        public override async void Handle(SaveEvent message)
        {
            if (message?.ViewModelType == null || message.ViewModelType.ToString() != "Employees.ViewModels.EmployeeDetailsViewModel") return;
            try
            {
                ShowBusyIndicator = true;

                Dictionary<string, List<Error>> errors = new Dictionary<string, List<Error>>();

                CommonDTO.ResponseDTO<Employee> response;
                // An Added employee is created. On success the new id is written back, the role
                // node is updated for it, and the role assignment child is pointed at the new id
                // in place of the one set at load.
                if (Employee.ObjectState == ObjectState.Added)
                {
                    response = await employeeServices.CreateEmployee(Employee.Company, Employee);
                    if (response.Success)
                    {
                        Employee.Id = response.Data.Id;
                        await roleNodeApiClient.UpdateEmployeeRoleNode(response.Data.Id);
                        roleAssignmentViewModel.LinkedID = Employee.Id;
                        roleAssignmentViewModel.LinkedNodeClosed = Employee.Closed.HasValue;
                        roleAssignmentViewModel.LinkedNodeType = LinkedNodeType.Employee;
                        roleAssignmentViewModel.FunctionClaims = tokenManager.AuthTokenFunctions;
                    }
                }
                else if (Employee.ObjectState == ObjectState.Deleted)
                {
                    ResponseDTO deleted = await employeeServices.DeleteEmployee(Employee.Company, Employee.Id);
                    // Delete and close return a plain response, which is wrapped into a
                    // ResponseDTO<Employee> holding an empty Employee. The shared success path
                    // below can then set ObjectState on response.Data.
                    response = deleted.Success ? new CommonDTO.ResponseDTO<Employee>() { Success = true, Data = new Employee() } : new CommonDTO.ResponseDTO<Employee>(deleted.Errors);
                }
                else
                {
                    // A Closed date on an existing employee means the save closes it with that
                    // date; otherwise the full record is updated.
                    if (Employee.Closed.HasValue)
                    {
                        ResponseDTO closed = await employeeServices.CloseEmployee(Employee.Id, Employee.Company, Employee.Closed.Value);
                        response = closed.Success ? new CommonDTO.ResponseDTO<Employee>() { Success = true, Data = new Employee() } : new CommonDTO.ResponseDTO<Employee>(closed.Errors);
                    }
                    else
                    {
                        response = await employeeServices.UpdateEmployee(Employee.Company, Employee);
                    }
                }


                // Errors are keyed by the employee's name, or by a translated "No name" when it
                // has none.
                if (!response.Success)
                {
                    errors.Add(Employee.Name ?? Translation.GetTranslation("No name"), response.Errors.Select(e => new Error(e.ErrorCode.ToString(), Translation.GetTranslation(e.Message))).ToList());
                    dialogHandler.ShowErrors(errors, Translation.GetTranslation("Error saving employee"));
                }
                else
                {
                    // Task settings and locations are saved only after the employee save succeeds,
                    // so a new employee already has its id. Each also needs its own access right,
                    // and locations are saved only when at least one row exists.
                    if (AccessTaskSetupSettings && TaskSetups != null) await TaskSettingsSave();
                    if (EmployeeLocations.Count > 0 && AccessCompanyLocation) await LocationSave();
                    // Only after everything else is saved are the states reset and the snapshot
                    // refreshed, so HasChanges then reports false and TryClose has nothing to roll
                    // back. SaveDoneEvent carries the original message back to listeners.
                    Employee.ObjectState = ObjectState.Unchanged;
                    response.Data.ObjectState = ObjectState.Unchanged;
                    _unchangedEmployee.FillBaseProperties(Employee);
                    _unchangedEmployee.ObjectState = ObjectState.Unchanged;
                    await eventHandler.PublishOnUIThreadAsync(new SaveDoneEvent(message));
                }
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }

        /// <summary>
        /// Refresh events are ignored by this view model.
        /// </summary>
        public override void Handle(RefreshEvent message)
        {
        }

        /// <summary>
        /// Sends each location row's pending change to the service and rebuilds EmployeeLocations
        /// from the results. Unchanged rows are kept as they are. Deleted rows are removed on
        /// success and kept on failure. Added rows with a chosen location are created, and the
        /// returned row replaces them. Other changed rows with a location are updated. Every row
        /// that remains is marked Unchanged at the end, and failures are shown together in one
        /// error dialog.
        /// </summary>
        public async Task LocationSave()
        {
            List<EmployeeCompanyLocation> afterUpdate = new();
            CommonDTO.ResponseDTO<EmployeeCompanyLocation> response = new CommonDTO.ResponseDTO<EmployeeCompanyLocation>();

            Dictionary<string, List<Error>> errors = new Dictionary<string, List<Error>>();

            List<EmployeeCompanyLocation> locations = EmployeeLocations.ToList();
            foreach (EmployeeCompanyLocation location in locations)
            {
                // A new row with no location chosen is skipped and never reaches afterUpdate, so
                // it disappears from the list after the save.
                if (location.CompanyLocationId == 0 && location.ObjectState == ObjectState.Added) continue;
                // Rows created before the employee had an id get the employee's id and company
                // here, so rows added to a new employee point at the saved record.
                if (!(location.EmployeeId > 0))
                {
                    location.EmployeeId = _employee.Id;
                    location.Company = _employee.Company;
                }
                // Reset for each row, so a row that makes no service call is not judged by the
                // previous row's response.
                response = null;
                if (location.ObjectState == ObjectState.Unchanged)
                {
                    afterUpdate.Add(location);
                }
                else
                {
                    if (location.ObjectState == ObjectState.Deleted)
                    {
                        ResponseDTO deleted = await employeeLocationsService.DeleteEmployeeLocation(location.ID, WloperatorId);
                        response = deleted.Success ? new CommonDTO.ResponseDTO<EmployeeCompanyLocation>() { Success = true } : new CommonDTO.ResponseDTO<EmployeeCompanyLocation>(deleted.Errors);
                    }
                    else if (location.CompanyLocationId != 0)
                    {
                        if (location.ObjectState == ObjectState.Added)
                        {
                            // The full CompanyLocation object is attached to a new row before it
                            // is created, looked up by its id in the loaded CompanyLocations.
                            location.CompanyLocation = CompanyLocations.Where(x => x.ID == location.CompanyLocationId).FirstOrDefault();
                            response = await employeeLocationsService.CreateEmployeeLocation(location, WloperatorId);
                        }
                        else
                        {
                            response = await employeeLocationsService.UpdateEmployeeLocation(location, WloperatorId);
                        }
                    }
                    else
                    {
                        afterUpdate.Add(location);
                    }
                    if (response != null)
                    {
                        if (response.Success)
                        {
                            if (location.ObjectState != ObjectState.Deleted)
                            {
                                // When the service returns no row data, the local row is kept in
                                // its place.
                                if (response.Data != null)
                                {
                                    afterUpdate.Add(response.Data);
                                }
                                else
                                {
                                    afterUpdate.Add(location);
                                }
                            }
                        }
                        else
                        {
                            afterUpdate.Add(location);
                            // Errors are keyed by the row id, or by a translated "new location"
                            // for rows without an id.
                            string locactionId = location.ID == 0 ? Translation.GetTranslation("new location") : location.ID.ToString();
                            List<Error> locationErrors = response.Errors.Select(e => new Error(e.ErrorCode.ToString(), e.Message)).ToList();
                            errors.AddErrors(locactionId, locationErrors);
                        }
                    }
                }
            }
            // The collection is replaced rather than edited in place, so bindings receive one
            // change notification for the rebuilt list.
            EmployeeLocations = new(afterUpdate);
            foreach (EmployeeCompanyLocation location in EmployeeLocations)
            {
                location.ObjectState = ObjectState.Unchanged;
            }
            if (errors.Any())
            {
                dialogHandler.ShowErrors(errors, null);
            }
        }

        /// <summary>
        /// Clears the employee's Closed date; the change is stored by the next save.
        /// </summary>
        public void ClearClosedDate(RadButton button)
        {
            Employee.Closed = null;
            NotifyOfPropertyChange("ClearClosedDate");
        }

        /// <summary>
        /// Adds the event returned by the plan-closing dialog to a copy of the employee's events
        /// and assigns the copy back, so bindings see a new collection. Any result other than OK
        /// leaves the events untouched.
        /// </summary>
        public void PlanClosing(RadButton button)
        {
            DialogResult<Event> res = employeeDialogs.ShowPlanClosing(_employee);
            if (res.Response == System.Windows.Forms.DialogResult.OK)
            {
                ObservableCollection<Event> events = new ObservableCollection<Event>(Employee.Events);
                events.Add(res.Data);
                Employee.Events = events;
            }
        }

        /// <summary>
        /// Asks for confirmation, then closes an open employee or reactivates a closed one,
        /// depending on whether Closed is set. Answering No does nothing.
        /// </summary>
        public async Task OpenOrCloseEmployee(RadButton button)
        {
            if (Employee.Closed == null)
            {
                //Close
                string message = Translation.GetTranslation("Are you sure you want to close ?");
                string caption = Translation.GetTranslation("Close");

                MessageBoxResult result = MessageBox.Show(message, caption, MessageBoxButton.YesNo, MessageBoxImage.Question);
                if (result == MessageBoxResult.Yes)
                {
                    await CloseEmployee();
                }
            }
            else
            {
                string message = Translation.GetTranslation("Are you sure you want to reactivate it ?");
                string caption = Translation.GetTranslation("Reactivate");

                MessageBoxResult result = MessageBox.Show(message, caption, MessageBoxButton.YesNo, MessageBoxImage.Question);
                if (result == MessageBoxResult.Yes)
                {
                    await ReactivateEmployee();
                }
            }
        }

        /// <summary>
        /// Closes the employee right away with the current UTC time, for CompanyId, not
        /// Employee.Company. On success the local Closed becomes today's UTC date, the employee is
        /// marked Unchanged and the button switches to "Reactivate". On failure, translated service
        /// errors are shown, or a plain message box when the service returned none.
        /// </summary>
        public async Task CloseEmployee()
        {
            ResponseDTO closed = await employeeServices.CloseEmployee(Employee.Id, CompanyId, DateTime.UtcNow);
            if (!closed.Success)
            {
                if (closed.Errors.Any())
                {
                    List<ErrorDTO> errors = closed.Errors.Select(e => new ErrorDTO(e.ErrorCode, Translation.GetTranslation(e.Message))).ToList();

                    dialogHandler.ShowErrors(Translation.GetTranslation("Error closing employee") + " " + Employee.Name, errors, Translation.GetTranslation("Error"));
                }
                else
                {
                    MessageBox.Show(Translation.GetTranslation("Error closing employee") + " " + Employee.Name, Translation.GetTranslation("Error"), MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            else
            {
                Employee.Closed = DateTime.UtcNow.Date;
                Employee.ObjectState = ObjectState.Unchanged;
                CloseButtonText = Translation.GetTranslation("Reactivate");
            }
        }
        /// <summary>
        /// Mirror of CloseEmployee: reactivates on the service, then clears Closed, marks the
        /// employee Unchanged and switches the button back to "Close".
        /// </summary>
        public async Task ReactivateEmployee()
        {
            ResponseDTO reactivated = await employeeServices.ReactivateEmployee(Employee.Id, CompanyId);
            if (!reactivated.Success)
            {
                if (reactivated.Errors.Any())
                {
                    List<ErrorDTO> errors = reactivated.Errors.Select(e => new ErrorDTO(e.ErrorCode, Translation.GetTranslation(e.Message))).ToList();

                    dialogHandler.ShowErrors(Translation.GetTranslation("Error reactivate employee") + " " + Employee.Name, errors, Translation.GetTranslation("Error"));
                }
                else
                {
                    MessageBox.Show(Translation.GetTranslation("Error reactivate employee") + " " + Employee.Name, Translation.GetTranslation("Error"), MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            else
            {
                Employee.Closed = null;
                Employee.ObjectState = ObjectState.Unchanged;
                CloseButtonText = Translation.GetTranslation("Close");
            }
        }
        /// <summary>
        /// Lets the user pick one existing PNG or JPEG file from the Pictures folder. Its bytes
        /// become Employee.Picture and are shown through LoadImage. A read error is shown as a
        /// message, and the previous picture bytes are then displayed again.
        /// </summary>
        public void OpenFile(RadButton button)
        {
            Microsoft.Win32.OpenFileDialog openFileDialog = new Microsoft.Win32.OpenFileDialog
            {
                Filter = "PNG files|*.png|Jpeg files|*.jpg",
                CheckFileExists = true,
                InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures),
                Multiselect = false,
                Title = Translation.GetTranslation("Select picture for user profile"),
            };

            bool? result = openFileDialog.ShowDialog();

            if (result == true)
            {
                
                Stream fileStream = openFileDialog.OpenFile();
                try
                {
                    using (MemoryStream stream = new MemoryStream())
                    {
                        fileStream.CopyTo(stream);
                        Employee.Picture = stream.ToArray();
                    }
                }
                catch (Exception e)
                {
                    MessageBox.Show(e.Message);
                }
                LoadImage(Employee.Picture);
            }
        }

        /// <summary>
        /// Decodes picture bytes into BitmapImage. Null or empty data leaves the current image in
        /// place. OnLoad caching makes the decoder read the whole stream inside EndInit, so the
        /// image stays usable after the memory stream is disposed, and Freeze makes it read-only so
        /// it can be used across threads.
        /// </summary>
        private void LoadImage(byte[] imageData)
        {
            if (imageData == null || imageData.Length == 0) return;
            BitmapImage image = new BitmapImage();
            using (var mem = new MemoryStream(imageData))
            {
                mem.Position = 0;
                image.BeginInit();
                image.CreateOptions = BitmapCreateOptions.PreservePixelFormat;
                image.CacheOption = BitmapCacheOption.OnLoad;
                image.UriSource = null;
                image.StreamSource = mem;
                image.EndInit();
            }
            image.Freeze();
            BitmapImage = image;
        }

        /// <summary>
        /// Opens the reset-password dialog only for callers with an identity token, and only when
        /// the employee has no unsaved changes. The dialog result is not used further here. Without
        /// a token, an untranslated error keyed by the employee id is shown.
        /// </summary>
        public async void ChangePassword(RadButton button)
        {
            if (tokenManager.HasIdentityToken())
            {
                if (Employee.ObjectState != ObjectState.Unchanged)
                {
                    dialogHandler.ShowErrors(Translation.GetTranslation("Employees"), new Error() { Message = Translation.GetTranslation("Save changes before changing password") });
                    return;
                }
                List<Employee> employees = new List<Employee>() { _employee };
                DialogResult<ResetPasswordResults> result = await employeeDialogs.ShowResetPassword(employees);
            }
            else
            {
                Dictionary<string, List<Error>> errors = new Dictionary<string, List<Error>>();
                Error error = new Error() { Message = "You don't have right to change passwords!" };
                List<Error> errorsList = new List<Error>();
                errorsList.Add(error);
                errors.Add(_employee.Id.ToString(), errorsList);
                dialogHandler.ShowErrors(new Dictionary<string, List<Error>>(errors));
            }
        }

        /// <summary>
        /// Fetches all white-label operators and hands them, with the current employee, to the copy
        /// dialog.
        /// </summary>
        public async void CopyToWL(RadButton button)
        {
            List<WLOperators> wls = await erpService.GetWLOperators();
            employeeDialogs.ShowCopyToWhiteLabel(_employee, wls);
        }

        /// <summary>
        /// Remembers the access level id and name, then opens the dialog with the stored
        /// untranslated levels. If the dialog returns nothing or is not confirmed with OK, the
        /// remembered values are written back, undoing any change the dialog made to the employee.
        /// Otherwise the chosen level's id and name are applied.
        /// </summary>
        public void ChangeAccessLevel(RadButton button)
        {
            int? accessLevelOld = Employee.AccessLevelId;
            string accessLevelNameOld = Employee.AccessLevelName;
            DialogResult<SetAccessLevelResults> res = employeeDialogs.ShowSetAccessLevel(Employee, accessLevels);
            if (res == null || res.Response != System.Windows.Forms.DialogResult.OK)
            {
                Employee.AccessLevelId = accessLevelOld;
                Employee.AccessLevelName = accessLevelNameOld;
            }
            else
            {
                Employee.AccessLevelId = res.Data.AccessLevel.Id;
                Employee.AccessLevelName = res.Data.AccessLevel.Name;
            }
        }

        /// <summary>
        /// Start as empty collections so the AccessLevels and AccessLevelNames getters can
        /// enumerate them before the service data arrives.
        /// </summary>
        private ObservableCollection<Department> departments = new ObservableCollection<Department>();
        private ObservableCollection<AccessLevelDTO> accessLevels = new ObservableCollection<AccessLevelDTO>();
        private ObservableCollection<AccessLevelNameDTO> accessLevelNames = new ObservableCollection<AccessLevelNameDTO>();
        public CultureInfo cultureInfo;
        #region Events

        /// <summary>
        /// This view model takes no action on this event.
        /// </summary>
        public void Handle(ShowOnlyActiveCompaniesEvent message)
        {
        }

        #endregion Events

        /// <summary>
        /// A theme change event that names a theme makes the view model read the application's
        /// current Telerik theme and publish it through TelerikTheme. The name in the event is only
        /// tested for being non-blank, and the property is set only when the theme differs from the
        /// one held.
        /// </summary>
        public void Handle(ThemeChangedEvent e)
        {
            if (!String.IsNullOrWhiteSpace(e.TelerikThemeName))
            {
                Theme theme = StyleManager.ApplicationTheme;
                if (theme != null && theme != TelerikTheme)
                {
                    TelerikTheme = theme;
                }
            }
        }
    }
}
