/*
 * Holds the employee list shown in a grid for the current company and tracks which rows the view
 * reports as selected. LoadData asks the employee service for the company's employees, shows
 * failures in an error dialog, and otherwise replaces Employees with a sorted copy. InitializeView
 * is the entry point that starts this load.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Caliburn.Micro;
using Microsoft.Extensions.Configuration;
using TeamsPresence.Contracts.Enums;
using TeamsPresence.Interfaces.Services;
using TeamsPresence.Presentation;
using WpfControls;
using WPFDialogs.Interfaces;
using WPFDialogs.Presentation;

namespace TeamsPresence.ViewModels;

public class TeamsEmployeeListViewModel : CommonListViewModel
{
    private readonly IEmployeeService employeeService;
    private readonly IDialogHandler dialogHandler;

    private Employee selectedEmployee;
    private List<Employee> selectedEmployees = new();
    private ObservableCollection<Employee> employees = new();

    public TeamsEmployeeListViewModel(IConfiguration configuration, IEventAggregator eventAggregator,
        IEmployeeService employeeService, IDialogHandler dialogHandler) : base(configuration, eventAggregator)
    {
        this.employeeService = employeeService;
        this.dialogHandler = dialogHandler;
    }

    /// <summary>
    /// The view replaces this list as a whole on every selection change; assigning the same list
    /// instance raises no notification.
    /// </summary>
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
            NotifyOfPropertyChange(() => SelectedEmployees);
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
            NotifyOfPropertyChange(() => Employees);
        }
    }

    /// <summary>
    /// ShowBusyIndicator is cleared in the finally block, so it is reset after an error dialog and
    /// also if the service call throws.
    /// </summary>
    public override async Task LoadData()
    {
        try
        {
            ShowBusyIndicator = true;

            var response = await employeeService.GetEmployees(CompanyId);

            if (!response.Success)
            {
                var errors = new Dictionary<string, List<Error>>();
                // Each error's integer code is cast to ErrorCode and its name is used as the error
                // title, with all errors grouped under one "Loading" key.
                errors.Add("Loading", response.Errors.Select(x => new Error(((ErrorCode)x.ErrorCode).ToString(), x.Message)).ToList());

                dialogHandler.ShowErrors(errors, null);

                return;
            }

            // Higher InTenant values come first and ties are broken by ascending EmployeeId; for a
            // boolean InTenant, (true,5),(false,1),(true,2) orders as (true,2),(true,5),(false,1).
            Employees = new ObservableCollection<Employee>(response.Data.OrderByDescending(x => x.InTenant).ThenBy(x => x.EmployeeId).ToList());
        }
        finally
        {
            ShowBusyIndicator = false;
        }
    }

    /// <summary>
    /// Because it is async void, it returns to its caller at the first await, and callers cannot
    /// await the load or catch its exceptions.
    /// </summary>
    public async void InitializeView()
    {
        await LoadData();
    }
}
