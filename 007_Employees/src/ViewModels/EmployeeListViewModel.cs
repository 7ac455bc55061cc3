/*
 * Backs the employee list screen: it loads departments, access levels and employees for the
 * current company, keeps an unfiltered copy for department filtering, and saves pending adds,
 * edits and deletes. Opening a row, or creating a new employee, loads the employee's events and
 * publishes an OpenPageEvent for the details page. Each list or selection change recomputes the
 * row-count and active-count texts. A SortingChangedEvent sets whether closed employees are left
 * out, and the next LoadData uses that setting.
 */
using ApiClients.IdentityEventClient;
using AutoMapper;
using CommonDTO;
using ResponseDTO = CommonDTO.ResponseDTO;
using ErrorDTO = CommonDTO.ErrorDTO;
using Employees.Services.Interfaces;
using Events;
using Caliburn.Micro;
using Microsoft.Extensions.Configuration;
using WPFDialogs.Interfaces;
using WPFDialogs.Presentation;
using WpfControls;
using WpfControls.Layout;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Data;
using IdentityService.DTO;
using Telerik.Windows.Controls;
using CommonDTO.Extensions;
using Employees.Presentations;
using EmployeeService.Contracts.DTOs;
using Task = System.Threading.Tasks.Task;
using System;
using WPFDialogs.Images;
using Translations;

namespace Employees.ViewModels
{
    public class EmployeeListViewModel : CommonListViewModel
    {
        private readonly IDialogHandler dialogHandler;
        private readonly IIdentityEventClient eventClient;
        private readonly IEmployeeService employeeServices;
        private readonly IErpService erpService;
        private readonly IMapper mapper;
        private string activeCountText;
        /// <summary>
        /// Handle ignores any SortingChangedEvent whose ProgramId is not in this list.
        /// </summary>
        private List<int> acceptedPrograms = new List<int> { 1387 };
        /// <summary>
        /// Unfiltered result of the last successful load. FilterData rebuilds Employees from it,
        /// and SaveData keeps it in step with saved rows.
        /// </summary>
        private List<Employee> allEmployees = new List<Employee>();
        private ObservableCollection<Employee> employees = new ObservableCollection<Employee>();
        private Employee selectedEmployee;
        private List<Employee> selectedEmployees = new List<Employee>();
        private ObservableCollection<Department> departments = new ObservableCollection<Department>();
        private ObservableCollection<AccessLevelNameDTO> accessLevelNames = new ObservableCollection<AccessLevelNameDTO>();
        private ObservableCollection<AccessLevelDTO> accessLevels = new ObservableCollection<AccessLevelDTO>();
        /// <summary>
        /// LoadData passes the negation of this flag to GetEmployees.
        /// </summary>
        private bool showOnlyActiveEmployes;

        public ObservableCollection<Employee> Employees
        {
            get { return employees; }
            // Both count texts are recomputed before the change notice, so bound labels match the
            // new list.
            set
            {
                if (value == employees)
                {
                    return;
                }

                employees = value;
                SetRowCountText();
                SetActiveCountText();
                NotifyOfPropertyChange(() => Employees);
            }
        }

        public virtual string ActiveCountText
        {
            get { return activeCountText; }

            set
            {
                if (activeCountText == value)
                {
                    return;
                }

                activeCountText = value;
                NotifyOfPropertyChange(() => ActiveCountText);
            }
        }

        public List<Employee> SelectedEmployees
        {
            get { return selectedEmployees; }
            // Only the row-count text depends on the selection size, so the active count is not
            // recomputed here.
            set
            {
                if (selectedEmployees == value)
                {
                    return;
                }

                selectedEmployees = value;
                SetRowCountText();
                NotifyOfPropertyChange(() => SelectedEmployees);
            }
        }

        public Employee SelectedEmployee
        {
            get { return selectedEmployee; }
            set
            {
                if (selectedEmployee == value)
                {
                    return;
                }

                selectedEmployee = value;
                SetActiveCountText();
                // The concrete type goes with the event so listeners can tell which list the
                // selection came from.
                EventAggregator.PublishOnCurrentThread(new SelectionChangedEvent(value, GetType()));
                NotifyOfPropertyChange(() => SelectedEmployee);
            }
        }

        public ObservableCollection<Department> Departments
        {
            get { return departments; }
            set
            {
                if (departments == value) { return; }
                departments = value;
                NotifyOfPropertyChange("Departments");
            }
        }

        public ObservableCollection<AccessLevelNameDTO> AccessLevelNames
        {
            get { return accessLevelNames; }
            set
            {
                if (accessLevelNames == value) { return; }
                accessLevelNames = value;
                NotifyOfPropertyChange("AccessLevelNames");
            }
        }

        public ObservableCollection<AccessLevelDTO> AccessLevels
        {
            // Each read builds a new collection: every level is copied with its Name run through
            // the translator, then sorted by Level. Changes made to the returned collection never
            // reach the stored list.
            get
            {
                var AccessLevelTranslated = new List<AccessLevelDTO>();
                foreach (var level in accessLevels)
                {
                    var newLevel = new AccessLevelDTO
                    {
                        AllCompanies = level.AllCompanies,
                        Created = level.Created,
                        CreatedUser = level.CreatedUser,
                        GlobalSearch = level.GlobalSearch,
                        Id = level.Id,
                        LastEdit = level.LastEdit,
                        LastEditUser = level.LastEditUser,
                        Level = level.Level,
                        Name = Translations.Translation.GetTranslation(level.Name)
                    };
                    AccessLevelTranslated.Add(newLevel);
                }

                var sortedObservableCollection = new ObservableCollection<AccessLevelDTO>(
                    AccessLevelTranslated.OrderBy(x => x.Level));

                return sortedObservableCollection;
            }
            set
            {
                if (accessLevels == value) { return; }
                accessLevels = value;
                NotifyOfPropertyChange("AccessLevels");
            }
        }

        public EmployeeListViewModel(
            IIdentityEventClient events,
            IEventAggregator eventAggregator,
            IConfiguration configuration,
            IDialogHandler dialogHandler,
            IEmployeeService employeeServices,
            IErpService erpService,
            IMapper mapper)
            : base(configuration, eventAggregator)
        {
            eventClient = events;
            this.employeeServices = employeeServices;
            this.dialogHandler = dialogHandler;
            this.erpService = erpService;
            this.mapper = mapper;
        }

        public override async Task LoadData()
        {
            // The finally block clears the busy indicator on every exit path, including the early
            // returns.
            try
            {
                ShowBusyIndicator = true;

                // Departments and access levels load before employees because each employee row
                // gets references to these lists below.
                var response = await erpService.GetDepartments(WloperatorId);
                Departments = new ObservableCollection<Department>(response);

                var levels = await employeeServices.GetAccessLevels();
                AccessLevels = new ObservableCollection<AccessLevelDTO>(levels.OrderBy(l => l.Level));

                AccessLevelNames = new ObservableCollection<AccessLevelNameDTO>(await employeeServices.GetAccessLevelNames());

                // With no company selected the list is emptied, and base.LoadData and the
                // allEmployees snapshot are skipped.
                if (CompanyId <= 0)
                {
                    Employees = new ObservableCollection<Employee>();
                    return;
                }

                var responseEmployee = await employeeServices.GetEmployees(CompanyId, !showOnlyActiveEmployes);

                if (!responseEmployee.Success)
                {
                    ShowBusyIndicator = false;
                    var errors = new Dictionary<string, List<Error>>();
                    // If the response carries no error list, the dialog is shown with an empty
                    // dictionary.
                    if (responseEmployee.Errors != null)
                    {
                        errors.Add("Employee List", responseEmployee.Errors
                            .Select(x => new Error(x.ErrorCode.ToString(), x.Message)).ToList());
                    }

                    dialogHandler.ShowErrors(errors, null);
                    return;
                }

                foreach (var employee in responseEmployee.Data)
                {
                    employee.Departments = Departments;
                    // This reads the AccessLevels getter, so each employee receives its own
                    // freshly translated and sorted copy.
                    employee.AccessLevels = AccessLevels;
                    employee.AccessLevelsNames = AccessLevelNames;
                }

                Employees = new ObservableCollection<Employee>(responseEmployee.Data);

                // Kept separately because FilterData replaces Employees with filtered subsets.
                allEmployees = Employees.ToList();

                await base.LoadData();
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }

        public override async Task<bool> SaveData()
        {
            try
            {
                ShowBusyIndicator = true;
                // ToList takes a snapshot, because the loop removes and adds items in the same
                // collection and would break a live enumeration.
                var modified = Employees.Where(x => x.ObjectState != ObjectState.Unchanged).ToList();

                var errors = new Dictionary<string, List<Error>>();
                foreach (var employee in modified)
                {
                    CommonDTO.ResponseDTO<Employee> response;
                    if (employee.ObjectState == ObjectState.Added)
                    {
                        response = await employeeServices.CreateEmployee(CompanyId, employee);
                    }
                    else if (employee.ObjectState == ObjectState.Deleted)
                    {
                        var deleted = await employeeServices.DeleteEmployee(CompanyId, employee.Id);
                        // A successful delete yields a response with null Data, so the row is
                        // removed below and nothing is added back.
                        response = deleted.Success
                            ? new CommonDTO.ResponseDTO<Employee>((Employee)null)
                            : new CommonDTO.ResponseDTO<Employee>(deleted.Errors);
                    }
                    else
                    {
                        response = await employeeServices.UpdateEmployee(CompanyId, employee);
                    }

                    if (response.Success)
                    {
                        // On success the local instance is replaced by the server copy. The copy
                        // is appended to the end of both lists, so a saved row can change
                        // position.
                        employee.ObjectState = ObjectState.Unchanged;
                        employees.Remove(employee);
                        allEmployees.Remove(employee);
                        if (response.Data != null)
                        {
                            response.Data.ObjectState = ObjectState.Unchanged;
                            Employees.Add(response.Data);
                            allEmployees.Add(response.Data);
                        }
                    }
                    else
                    {
                        // The error key is the name, or the id if the name is null. Two failures
                        // with the same key are listed together under that key.
                        string employeeId = employee == null ? Translation.GetTranslation("new Employee") : employee.Name != null ? employee.Name : employee.Id.ToString();
                        var rowErrors = response.Errors.Select(e => new Error(e.ErrorCode.ToString(), Translation.GetTranslation( e.Message))).ToList();
                        errors.AddErrors(employeeId, rowErrors);
                    }
                }

                // Rows that saved are already updated even when others failed; false only reports
                // that at least one failed.
                if (errors.Any())
                {
                    dialogHandler.ShowErrors(errors, Translation.GetTranslation("Error saving employee"));
                    return false;
                }

                return true;
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }

        public async Task CloseEmployee(Employee employee)
        {
            // The close is sent with the current UTC time, and the row is only changed locally
            // once the call succeeds.
            var closed = await employeeServices.CloseEmployee(employee.Id, CompanyId, DateTime.UtcNow);

            if (!closed.Success)
            {
                // A failure with error details opens the error dialog; one without details falls
                // back to a plain message box.
                if (closed.Errors.Any())
                {
                    var errors = closed.Errors.Select(e => new ErrorDTO(e.ErrorCode, Translation.GetTranslation(e.Message))).ToList();
                    dialogHandler.ShowErrors(Translation.GetTranslation("Error closing employee") + " " + employee.Name, errors, Translation.GetTranslation("Error"), null);
                }
                else
                {
                    MessageBox.Show(Translation.GetTranslation("Error closing employee") + " " + employee.Name, Translation.GetTranslation("Error"), MessageBoxButton.OK, MessageBoxImage.Hand);
                }
            }
            else
            {
                // Marking the row Unchanged keeps the server-confirmed close from counting as a
                // pending edit in HasChanges or SaveData.
                employee.Closed = DateTime.UtcNow.Date;
                employee.ObjectState = ObjectState.Unchanged;
            }
        }

        public async Task ReactivateEmployee(Employee employee)
        {
            // Mirrors CloseEmployee: on success Closed is cleared and the row is marked Unchanged,
            // otherwise the same two error paths apply.
            var reactivated = await employeeServices.ReactivateEmployee(employee.Id, CompanyId);

            if (!reactivated.Success)
            {
                if (reactivated.Errors.Any())
                {
                    var errors = reactivated.Errors.Select(e => new ErrorDTO(e.ErrorCode, Translation.GetTranslation(e.Message))).ToList();
                    dialogHandler.ShowErrors(Translation.GetTranslation("Error reactivate employee") + " " + employee.Name, errors, Translation.GetTranslation("Error"), null);
                }
                else
                {
                    MessageBox.Show(Translation.GetTranslation("Error reactivate employee") + " " + employee.Name, Translation.GetTranslation("Error"), MessageBoxButton.OK, MessageBoxImage.Hand);
                }
            }
            else
            {
                employee.Closed = null;
                employee.ObjectState = ObjectState.Unchanged;
            }
        }

        public override void CloseProgram()
        {
            base.CloseProgram();
        }

        public async void RowDoubleClick(Employee employee)
        {
            // The employee is fetched again by id, so the details page gets the server's copy
            // rather than the list row.
            var response = await employeeServices.GetEmployee(CompanyId, employee.Id);
            if (!response.Success)
            {
                dialogHandler.ShowErrors("Get Employee", response.Errors, null, null);
                return;
            }

            await OpenEmployeeDetails(response.Data);
        }

        private async Task OpenEmployeeDetails(Employee employee)
        {
            // Assigning Events can affect ObjectState, so the state read before the assignment is
            // put back. A new employee stays Added and a loaded one keeps its state.
            var events = await eventClient.GetEvents(employee.Id);
            var state = employee.ObjectState;
            employee.Events = mapper.Map<ObservableCollection<Event>>(events.Data);
            employee.ObjectState = state;

            // The details page is opened by event, carrying the prepared employee.
            await EventAggregator.PublishOnUIThreadAsync(new OpenPageEvent(typeof(EmployeeDetailsViewModel), employee));
        }

        public override async void HandleNewEvent()
        {
            // Id 0 and the Added state mark an unsaved employee. OpenEmployeeDetails still
            // requests events for id 0.
            var e = new Employee
            {
                Id = 0,
                AccessLevelId = 3,
                Departments = Departments,
                AccessLevels = AccessLevels,
                AccessLevelsNames = AccessLevelNames,
                Company = CompanyId
            };

            e.ObjectState = ObjectState.Added;

            await OpenEmployeeDetails(e);
        }

        public void ShowHistory(Employee employee)
        {
            var title = Translation.GetTranslation( "Data History");
            // The title is the translated "Data History" followed by the employee's name.
            dialogHandler.ShowHistoryDialog(employee.Id, "Employees", title + " - " + employee.Name, DialogImage.Employee);
        }

        public ITranslateView TranslateInfoPanel { get; set; }
        public override void Translate()
        {
            base.Translate();
            // The info panel is optional and is translated only when one has been assigned.
            if (TranslateInfoPanel != null)
            {
                TranslateInfoPanel.TranslateNow();
            }
        }

        public override bool HasChanges()
        {
            // Only the currently shown rows are checked, so a row hidden by the department filter
            // is not counted.
            var modified = Employees.Any(e => e.ObjectState != ObjectState.Unchanged);
            return modified;
        }

        public override void FilterData()
        {
            List<Employee> filtered = new List<Employee>();

            // With no filters the full list is restored from allEmployees.
            if (!Filters.Any())
            {
                Employees = new ObservableCollection<Employee>(allEmployees);
            }
            else
            {
                foreach (var filter in Filters)
                {
                    // Values are combined with OR, so an employee matching any listed department
                    // is included. A value listed twice adds its employees twice.
                    filter.Value.ForEach(value =>
                    {
                        // Filters with any other key add nothing, so a filter set without
                        // DepartmentID gives an empty list.
                        if (filter.Key == "DepartmentID")
                        {
                            // An empty or null value selects employees that have no department.
                            if (string.IsNullOrEmpty(value))
                            {
                                filtered.AddRange(allEmployees.Where(x => x.DepartmentId == null).ToList());
                            }
                            else
                            {
                                // int.Parse throws on a non-numeric value.
                                filtered.AddRange(allEmployees.Where(x => x.DepartmentId == int.Parse(value)).ToList());
                            }
                        }
                    });
                }

                Employees = new ObservableCollection<Employee>(filtered);
            }
        }

        public override void SetRowCountText()
        {
            // For example, 3 selected out of 20 shown gives "3/20"; with one or no selection it is
            // just "20".
            if (SelectedEmployees.Count > 1)
            {
                RowCountText = SelectedEmployees.Count.ToString() + "/" + Employees.Count.ToString();
            }
            else
            {
                RowCountText = Employees.Count.ToString();
            }
        }

        public void SetActiveCountText()
        {
            // An employee counts as active when Closed is null or not before the current local
            // time. A Closed value at midnight today therefore stops counting once the day has
            // begun.
            ActiveCountText = Employees.Count(x => x.Closed == null || x.Closed >= DateTime.Now).ToString();
        }

        public bool ShowOnlyActiveEmployes
        {
            get => showOnlyActiveEmployes;
            set => showOnlyActiveEmployes = value;
        }

        public override void Handle(SortingChangedEvent message)
        {
            if (!acceptedPrograms.Contains(message.ProgramId))
            {
                return;
            }

            // State 1 hides closed employees. Any other state, or a message with a different name,
            // turns the option off.
            if (message.Name == "Hide Closed Employees")
            {
                showOnlyActiveEmployes = message.State == 1;
            }
            else
            {
                showOnlyActiveEmployes = false;
            }
        }
    }
}
