/*
 * Loads the company's employees, phone automations and action logs, then fills each log with the
 * matching employee and automation names for display in a list. Handle(FilteringEvent) only
 * records an employee id from the current filters, and the next LoadData call reads it to choose
 * between the per-employee query and the all-logs query. Changing the single selection publishes a
 * SelectionChangedEvent through the shared event aggregator. The busy indicator stays on for the
 * whole load and is switched off in a finally block, even when a call throws.
 */
using ApiClients.EmployeeAPI;
using AutoMapper;
using Caliburn.Micro;
using CommonDTO;
using Events;
using Microsoft.Extensions.Configuration;
using PhoneActionAutomations.Interfaces.Services;
using PhoneActionAutomations.Presentations;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Telerik.Windows.Controls;
using Translations;
using WPFDialogs.Interfaces;
using WpfControls;

namespace PhoneActionAutomations.ViewModels
{
    public class ActionLogListViewModel : CommonListViewModel
    {
        private readonly IActionLogService service;
        private readonly IEmployeeClient employeeClient;
        private readonly IPhoneAutomationService automationService;
        private readonly IDialogHandler dialogHandler;

        private ObservableCollection<ActionLog> actionLogs = new ObservableCollection<ActionLog>();
        private List<ActionLog> selectedActionLogs = new List<ActionLog>();
        private ActionLog selectedActionLog;
        private List<EmployeeService.Contracts.DTOs.EmployeeSimpleDTO> employees;
        private List<PhoneAutomation> phoneAutomations;
        /// <summary>
        /// Holds the employee filter between Handle and LoadData; null or any value of zero or less
        /// means all logs are loaded.
        /// </summary>
        private int? filteredEmployeeId = null;

        public ActionLogListViewModel(
            IConfiguration configuration,
            IEventAggregator eventAggregator,
            IActionLogService service,
            IEmployeeClient employeeClient,
            IPhoneAutomationService automationService,
            IDialogHandler dialogHandler)
            : base(configuration, eventAggregator)
        {
            this.service = service;
            this.employeeClient = employeeClient;
            this.automationService = automationService;
            this.dialogHandler = dialogHandler;
        }

        public ObservableCollection<ActionLog> ActionLogs
        {
            get => actionLogs;
            set
            {
                if (actionLogs == value) return;

                actionLogs = value;
                NotifyOfPropertyChange(() => ActionLogs);
            }
        }

        public List<ActionLog> SelectedActionLogs
        {
            get => selectedActionLogs;
            set
            {
                if (value == selectedActionLogs) return;

                selectedActionLogs = value;
                NotifyOfPropertyChange(() => SelectedActionLogs);
            }
        }

        public ActionLog SelectedActionLog
        {
            get => selectedActionLog;
            set
            {
                if (value == selectedActionLog) return;

                selectedActionLog = value;
                // Publishes every change, including a change to null, and tags it with this
                // instance's runtime type so subscribers can tell which list raised it; this
                // happens before bindings are notified.
                EventAggregator.PublishOnCurrentThread(new SelectionChangedEvent(value, GetType()));
                NotifyOfPropertyChange(() => SelectedActionLog);
            }
        }

        public List<EmployeeService.Contracts.DTOs.EmployeeSimpleDTO> Employees
        {
            get => employees;
            set
            {
                if (value == employees) return;
                employees = value;
                NotifyOfPropertyChange(() => Employees);
            }
        }

        public List<PhoneAutomation> PhoneAutomations
        {
            get => phoneAutomations;
            set
            {
                if (value == phoneAutomations) return;
                phoneAutomations = value;
                NotifyOfPropertyChange(() => PhoneAutomations);
            }
        }

        public override async Task LoadData()
        {
            try
            {
                ShowBusyIndicator = true;
                // Employees are loaded first because the name lookup at the end of the method
                // depends on them.
                Employees = await this.employeeClient.GetEmployeesSimple(CompanyId, false);
                
                var automationResponse = await automationService.GetPhoneAutomations(CompanyId);
                // If this call fails, PhoneAutomations keeps its earlier value, which is null on
                // the first load, and the null-conditional lookup below then leaves the automation
                // names empty.
                if (automationResponse.Success)
                {
                    PhoneAutomations = automationResponse.Data;
                }

                ResponseDTO<List<ActionLog>> response;
                // For example, an id of 7 calls the per-employee overload, while null or 0 calls
                // the overload for the whole company.
                if (filteredEmployeeId.HasValue && filteredEmployeeId.Value > 0)
                {
                    response = await service.GetActionLogs(CompanyId, filteredEmployeeId.Value);
                }
                else
                {
                    response = await service.GetActionLogs(CompanyId);
                }

                // On failure the errors are shown and ActionLogs keeps its previous contents; the
                // finally block still clears the busy indicator.
                if (response.Success == false)
                {
                    this.dialogHandler.ShowErrors(Translation.GetTranslation("Load Action logs"), response.Errors);
                    return;
                }

                // Replacing the whole collection raises a single ActionLogs notification instead
                // of one change per item.
                ActionLogs = new ObservableCollection<ActionLog>(response.Data);
                foreach (var actionLog in ActionLogs)
                {
                    // Uses the first employee whose Id matches; with no match, EmployeeName
                    // becomes null.
                    actionLog.EmployeeName = Employees.Where(x => x.Id == actionLog.EmployeeId).FirstOrDefault()?.Name;
                    actionLog.PhoneAutomationName = PhoneAutomations?.Where(x => x.Id == actionLog.PhoneAutomationId).FirstOrDefault()?.Name;
                    // Set last, after both names have been assigned, so each loaded log starts in
                    // the Unchanged state.
                    actionLog.ObjectState = WpfControls.Layout.ObjectState.Unchanged;
                }
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }
        
        public override void Handle(FilteringEvent message)
        {
            // The base handler runs first so Filters reflects this message before it is inspected.
            base.Handle(message);

            // Check if we're filtering by employee
            if (Filters.ContainsKey("EmployeeId") && 
                Filters["EmployeeId"].Any() && 
                int.TryParse(Filters["EmployeeId"].First().ToString(), out int employeeId))
            {
                filteredEmployeeId = employeeId;
            }
            else
            {
                filteredEmployeeId = null;
            }
        }
    }
}
