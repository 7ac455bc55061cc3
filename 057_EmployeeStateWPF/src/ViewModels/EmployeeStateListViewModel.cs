/*
 * Backs the employee state list screen: it loads state records for the current company, optionally
 * narrowed to one employee, and fills in display names from separate employee and state lookups.
 * LoadData shows the busy indicator, fetches employees, records and states, then either reports
 * errors in a dialog or replaces the collection and clears the selection. Handle stores the
 * EmployeeId filter from filter events, and LoadData uses it to choose the service overload.
 * Changing the single selection publishes a SelectionChangedEvent through the event aggregator.
 */
#region

using ApiClients.EmployeeAPI;
using ApiClients.EmployeeStateAPI;
using CommonDTO;
using EmployeeService.Contracts.DTOs;
using EmployeeStateSystem.Contracts.DTOs;
using EmployeeStateWPF.Interfaces.Services;
using EmployeeStateWPF.Presentations;
using WPFDialogs.Interfaces;
using Events;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Translations;
using WpfControls;
using Caliburn.Micro;
using Microsoft.Extensions.Configuration;

#endregion

namespace EmployeeStateWPF.ViewModels
{
    public class EmployeeStateListViewModel : CommonListViewModel
    {
        private readonly IEmployeeStateService service;
        private readonly IEmployeeClient employeeClient;
        private readonly IDialogHandler dialogHandler;
        private readonly IStateClient stateClient;

        /// <summary>
        /// Starts as an empty collection so bindings have a source before the first load; LoadData
        /// replaces it with a new instance.
        /// </summary>
        private ObservableCollection<EmployeeState> employeeStates = new ObservableCollection<EmployeeState>();
        private List<EmployeeState> selectedEmployeeStates = new List<EmployeeState>();
        private EmployeeState selectedEmployeeState;

        private List<EmployeeSimpleDTO> employees;
        private List<StateSimpleDTO> states;

        /// <summary>
        /// Null means all employees; set only by Handle and read by LoadData.
        /// </summary>
        private int? filteredEmployeeId = null;

        public EmployeeStateListViewModel(IConfiguration configuration, IEventAggregator eventAggregator,
            IEmployeeStateService service, IEmployeeClient employeeClient, IDialogHandler dialogHandler,
            IStateClient stateClient) : base(configuration, eventAggregator)
        {
            this.service = service;
            this.employeeClient = employeeClient;
            this.dialogHandler = dialogHandler;
            this.stateClient = stateClient;
        }

        public ObservableCollection<EmployeeState> EmployeeStates
        {
            get => employeeStates;
            set
            {
                if (employeeStates == value)
                {
                    return;
                }

                employeeStates = value;
                NotifyOfPropertyChange(() => EmployeeStates);
            }
        }

        public List<EmployeeState> SelectedEmployeeStates
        {
            get => selectedEmployeeStates;
            set
            {
                if (value == selectedEmployeeStates)
                {
                    return;
                }

                selectedEmployeeStates = value;
                NotifyOfPropertyChange(() => SelectedEmployeeStates);
            }
        }

        public EmployeeState SelectedEmployeeState
        {
            get => selectedEmployeeState;
            set
            {
                if (value == selectedEmployeeState)
                {
                    return;
                }

                selectedEmployeeState = value;
                // Published before the property change is raised, carrying the new value and this
                // view model's type.
                EventAggregator.PublishOnCurrentThread(new SelectionChangedEvent(value, GetType()));
                NotifyOfPropertyChange(() => SelectedEmployeeState);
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

        public override async Task LoadData()
        {
            try
            {
                ShowBusyIndicator = true;

                // Employees is loaded first because the enrichment step below looks up names and
                // closed status in it.
                Employees = await employeeClient.GetEmployeesSimple(CompanyId, true);

                ResponseDTO<List<EmployeeState>> response;
                if (filteredEmployeeId.HasValue)
                {
                    response = await service.GetEmployeeStates(CompanyId, filteredEmployeeId.Value);
                }
                else
                {
                    response = await service.GetEmployeeStates(CompanyId);
                }
                
                var stateResponse = await stateClient.GetStatesSimple(true);
                // A failed state lookup yields an empty list, so the load goes on and every State
                // name becomes null instead of failing.
                States = stateResponse.Success ? stateResponse.Data : new List<StateSimpleDTO>();

                // On failure the previous records and selection stay as they were; only an error
                // dialog is shown.
                if (!response.Success)
                {
                    dialogHandler.ShowErrors(
                        Translation.GetTranslation("Load Employee states"),
                        response.Errors,
                        null);
                }
                else
                {
                    response.Data.ForEach(state =>
                    {
                        // Each lookup takes the first match by id or null; e.g. StateId 3 with no
                        // state of id 3 leaves State null.
                        state.State = States.Where(x => x.Id == state.StateId).FirstOrDefault()?.Name;
                        state.EmployeeName = Employees.Where(x => x.Id == state.EmployeeId).FirstOrDefault()?.Name;
                        // An employee missing from the list counts as closed: the null from ?.
                        // falls through ?? to true.
                        state.EmployeeClosed =
                            Employees.Where(x => x.Id == state.EmployeeId).FirstOrDefault()?.IsClosed ?? true;
                    });

                    EmployeeStates = new ObservableCollection<EmployeeState>(response.Data);
                    // Selection is cleared after each successful load; if a record was selected,
                    // setting null also publishes a selection event.
                    SelectedEmployeeStates = new List<EmployeeState>();
                    SelectedEmployeeState = null;
                }
            }
            finally
            {
                // The finally block turns the busy indicator off even when a call throws.
                ShowBusyIndicator = false;
            }
        }

        public override void Handle(FilteringEvent message)
        {
            base.Handle(message);
            // Only the first value of the EmployeeId filter is used, parsed from its string form;
            // e.g. "42" gives 42, while a missing, empty or non-numeric filter clears the employee
            // filter.
            if (Filters.ContainsKey("EmployeeId") && Filters["EmployeeId"].Any() &&
                int.TryParse(Filters["EmployeeId"].First().ToString(), out var employeeId))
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
