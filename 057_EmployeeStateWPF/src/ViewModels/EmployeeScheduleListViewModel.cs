/*
 * Loads a company's employee schedules, optionally only one employee's, and fills in display
 * fields on each schedule from employee and state lists fetched through the employee and state
 * clients. A FilteringEvent only records the employee id, and the next LoadData call uses it, so
 * the filter takes effect on the following load. The view sets the multi-row selection. The single
 * selection notifies other listeners through the event aggregator. An ExpandToggleEvent applies
 * its expand flag to every schedule currently loaded.
 */
using ApiClients.EmployeeAPI;
using ApiClients.EmployeeStateAPI;
using CommonDTO;
using EmployeeService.Contracts.DTOs;
using EmployeeStateSystem.Contracts.DTOs;
using EmployeeStateWPF.Interfaces.Services;
using EmployeeStateWPF.Presentations;
using Caliburn.Micro;
using Events;
using Microsoft.Extensions.Configuration;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.ObjectModel;
using WpfControls;
using WPFDialogs.Interfaces;
using Translations;

namespace EmployeeStateWPF.ViewModels
{
    public class EmployeeScheduleListViewModel : CommonListViewModel
    {
        private readonly IEmployeeScheduleService service;
        private readonly IEmployeeClient employeeClient;
        private readonly IDialogHandler dialogHandler;
        private readonly IStateClient stateClient;
        /// <summary>
        /// Starts as an empty collection, so an ExpandToggleEvent that arrives before the first
        /// load loops over nothing.
        /// </summary>
        private ObservableCollection<EmployeeSchedule> employeeSchedules = new();
        private EmployeeSchedule selectedEmployeeSchedule;
        private List<EmployeeSchedule> selectedEmployeeSchedules = new();
        private List<EmployeeSimpleDTO> employees;
        private List<StateSimpleDTO> states;
        /// <summary>
        /// Null means all employees; any other value limits the next LoadData to that employee's
        /// schedules.
        /// </summary>
        private int? filteredEmployeeId = null;
        public EmployeeScheduleListViewModel(
            IConfiguration configuration,
            IEventAggregator eventAggregator,
            IEmployeeScheduleService service,
            IEmployeeClient employeeClient,
            IDialogHandler dialogHandler,
            IStateClient stateClient
            ) : base(configuration, eventAggregator)
        {
            this.service = service;
            this.employeeClient = employeeClient;
            this.dialogHandler = dialogHandler;
            this.stateClient = stateClient;
        }

        public ObservableCollection<EmployeeSchedule> EmployeeSchedules
        {
            get => employeeSchedules;
            set
            {
                // The check compares references, so only assigning a different collection instance
                // raises a change notification.
                if (employeeSchedules == value)
                {
                    return;
                }

                employeeSchedules = value;
                NotifyOfPropertyChange(() => EmployeeSchedules);
            }
        }

        public List<EmployeeSchedule> SelectedEmployeeSchedules
        {
            get => selectedEmployeeSchedules;
            set
            {
                if (value == selectedEmployeeSchedules)
                {
                    return;
                }
                selectedEmployeeSchedules = value;
                NotifyOfPropertyChange(() => SelectedEmployeeSchedules);
            }
        }

        public EmployeeSchedule SelectedEmployeeSchedule
        {
            get => selectedEmployeeSchedule;
            set
            {
                if (value == selectedEmployeeSchedule)
                {
                    return;
                }
                selectedEmployeeSchedule = value;
                // The event goes out before the property notification and carries this view
                // model's runtime type along with the new item, which may be null.
                EventAggregator.PublishOnCurrentThread(new SelectionChangedEvent(value, GetType()));
                NotifyOfPropertyChange(() => SelectedEmployeeSchedule);
            }
        }

        public List<EmployeeSimpleDTO> Employees
        {
            get => employees;
            set
            {
                if (value == employees)
                {
                    return;
                }

                employees = value;
                NotifyOfPropertyChange(() => Employees);
            }
        }

        public List<StateSimpleDTO> States
        {
            get => states;
            set
            {
                if (value == states)
                {
                    return;
                }

                states = value;
                NotifyOfPropertyChange(() => States);
            }
        }

        /// <summary>
        /// Employees, schedules and states are fetched one after another. The finally block clears
        /// the busy flag even if a call throws.
        /// </summary>
        public override async Task LoadData()
        {
            try
            {
                ShowBusyIndicator = true;

                // Employees must be loaded before the schedules are enriched, because the name and
                // closed-status lookups below read this list.
                Employees = await employeeClient.GetEmployeesSimple(CompanyId, true);

                ResponseDTO<List<EmployeeSchedule>> response;
                if (filteredEmployeeId.HasValue)
                {
                    response = await service.GetSchedules(CompanyId, filteredEmployeeId.Value);
                }
                else
                {
                    response = await service.GetSchedules(CompanyId);
                }

                var stateResponse = await stateClient.GetStatesSimple(true);
                // If fetching states fails, an empty list is used, so the load continues and the
                // state names come out null.
                States = stateResponse.Success ? stateResponse.Data : new List<StateSimpleDTO>();

                // Schedule failure is checked only after employees and states have been assigned.
                // On failure the previous EmployeeSchedules and selection stay in place.
                if (!response.Success)
                {
                    dialogHandler.ShowErrors(Translation.GetTranslation("Load Employee states"), response.Errors);
                    return;
                }

                response.Data.ForEach(state =>
                {
                    // The name is looked up by id. For example, a StartStateId of 5 with no state
                    // 5 in States leaves StartState null.
                    state.StartState = States.Where(x => x.Id == state.StartStateId)?.FirstOrDefault()?.Name;
                    state.EndState = States.Where(x => x.Id == state.EndStateId)?.FirstOrDefault()?.Name;
                    state.EmployeeName = Employees.Where(x => x.Id == state.EmployeeId)?.FirstOrDefault()?.Name;
                    // An employee missing from Employees counts as closed, because the null result
                    // falls back to true.
                    state.EmployeeClosed = Employees.Where(x => x.Id == state.EmployeeId)?.FirstOrDefault()?.IsClosed ?? true;
                });

                // Wrapping the data in a new collection gives a new reference, so the setter
                // always notifies after a successful load.
                EmployeeSchedules = new ObservableCollection<EmployeeSchedule>(response.Data);

                // The selection is cleared because the old items are not in the new collection.
                // Setting the single selection to null publishes a SelectionChangedEvent unless it
                // was already null.
                SelectedEmployeeSchedules = new List<EmployeeSchedule>();
                SelectedEmployeeSchedule = null;
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }

        /// <summary>
        /// Takes the first value of the "EmployeeId" filter through ToString and int.TryParse. For
        /// example, "42" gives 42, while "abc", a missing key or an empty value gives null. No
        /// reload happens here.
        /// </summary>
        public override void Handle(FilteringEvent message)
        {
            base.Handle(message);
            if (Filters.ContainsKey("EmployeeId") && Filters["EmployeeId"].Any() && int.TryParse(Filters["EmployeeId"].First().ToString(), out var maybeEmployeeId))
            {
                filteredEmployeeId = maybeEmployeeId;
            }
            else
            {
                filteredEmployeeId = null;
            }

        }

        public override void Handle(ExpandToggleEvent message)
        {
            // Sets the view-wide flag and each item's IsExpanded, so rows that are already loaded
            // follow the toggle.
            ExpandGroups = message.Expand;
            foreach (var item in EmployeeSchedules)
            {
                item.IsExpanded = message.Expand;
            }
        }
    }
}
