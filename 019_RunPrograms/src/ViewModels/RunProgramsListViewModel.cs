using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using BackendService.Contracts.Enums.RunProgramSettings;
using BackendService.Contracts.Helpers;
using Caliburn.Micro;
using Communicator.Services.DTO;
using Communicator.Services.DTO.RunProgramDTOs;
using CommunicatorAPIService;
using Events;
using RunPrograms.Model;

namespace RunPrograms.ViewModels
{
    /// <summary>
    /// Lists the company's run-program rules that apply to the signed-in employee and opens them,
    /// or a new one, in the details screen. The form that shows it sets repository.
    /// </summary>
    public class RunProgramsListViewModel : Screen, IHandle<CompanyChangedEvent>, IHandle<RefreshEvent>, IHandle<NewEvent>
    {
        private readonly IEventAggregator eventHandler;

        public ICommunicatorRepository repository;

        private ObservableCollection<RunProgramModel> runPrograms = new ObservableCollection<RunProgramModel>();

        private int companyId;

        private Employee employee;

        private bool showBusyIndicator;

        public RunProgramsListViewModel(IEventAggregator eventAggregator)
        {
            eventHandler = eventAggregator;
            eventHandler.Subscribe(this);
        }

        public ObservableCollection<RunProgramModel> RunPrograms
        {
            get => runPrograms;
            set
            {
                runPrograms = value;
                NotifyOfPropertyChange(() => RunPrograms);
            }
        }

        public int CompanyId
        {
            get => companyId;
            set
            {
                if (companyId != value)
                {
                    companyId = value;
                    NotifyOfPropertyChange(() => CompanyId);
                }
            }
        }

        /// <summary>
        /// The hosting form shows its busy indicator through BusyStateChangedEvent.
        /// </summary>
        public bool ShowBusyIndicator
        {
            get => showBusyIndicator;
            set
            {
                if (showBusyIndicator != value)
                {
                    showBusyIndicator = value;
                    NotifyOfPropertyChange(() => ShowBusyIndicator);
                    eventHandler.PublishOnUIThreadAsync(new BusyStateChangedEvent(showBusyIndicator));
                }
            }
        }

        /// <summary>
        /// A company change loads the signed-in employee and that company's rules.
        /// </summary>
        public async void Handle(CompanyChangedEvent message)
        {
            CompanyId = message.CompanyId;
            employee = await repository.GetEmployee();
            await LoadRunPrograms();
        }

        public async void Handle(RefreshEvent message)
        {
            await LoadRunPrograms();
        }

        public async void Handle(NewEvent message)
        {
            await CreateNewRunProgram();
        }

        public async void RowDoubleClick(RunProgramModel runProgram)
        {
            if (runProgram != null)
            {
                await OpenRunProgramDetails(runProgram);
            }
        }

        private async Task LoadRunPrograms()
        {
            if (employee == null)
            {
                return;
            }

            ShowBusyIndicator = true;
            try
            {
                var dtos = await repository.GetRunPrograms(CompanyId, employee.ID);
                RunPrograms = new ObservableCollection<RunProgramModel>(dtos.Select(d => new RunProgramModel(d)));
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }

        /// <summary>
        /// A new rule starts private to the signed-in employee in the current company.
        /// </summary>
        private async Task CreateNewRunProgram()
        {
            var dto = new RunProgramDTO
            {
                CompanyID = CompanyId,
                EmployeeID = employee?.ID ?? 0,
                ScopeType = Enum<ScopeType>.ToInt(ScopeType.Private)
            };
            await OpenRunProgramDetails(new RunProgramModel(dto));
        }

        /// <summary>
        /// The repository travels with the rule; the hosting form gives the details screen a
        /// repository of its own.
        /// </summary>
        private Task OpenRunProgramDetails(RunProgramModel runProgram)
        {
            return eventHandler.PublishOnUIThreadAsync(
                new OpenPageEvent(typeof(RunProgramDetailsViewModel), Tuple.Create(runProgram, repository)));
        }
    }
}
