/*
 * Backs a task details view in Caliburn.Micro: it holds the selected task and lookup lists for
 * companies, employees, statuses, priorities and groups as bindable, change-notifying properties.
 * Task details come through a parent TaskListViewModel, so ListViewModel and SelectedTaskId must
 * be set before LoadSeletedTask runs. The instance subscribes to the event aggregator on
 * construction to follow theme changes, and DisposeView reverses that and closes the screen.
 */
using Caliburn.Micro;
using Events;
using elbeLix;
using System.Collections.Generic;
using System.Threading.Tasks;
using TaskSystem.Presentation;
using Telerik.Windows.Controls;
using WpfControls;
using WpfControls.Layout;

namespace TaskSystem.ViewModels
{
    public class TaskListDetailsViewModel : Screen, IHandle<ThemeChangedEvent>
    {
        /// <summary>
        /// Kept so DisposeView can unsubscribe; until then this instance receives every
        /// ThemeChangedEvent published on the aggregator.
        /// </summary>
        private readonly IEventAggregator eventAggregator;
        private bool showBusyIndicator;
        private string themeColor;
        private TaskLine selectedTask;
        /// <summary>
        /// Starts null, so the first theme event with a non-null application theme always assigns
        /// it.
        /// </summary>
        private Theme telerikTheme = null;
        /// <summary>
        /// Lookup lists start empty rather than null, so bindings see empty collections before any
        /// assignment.
        /// </summary>
        List<Company> companies = new List<Company>();        
        List<EmployeeService.Contracts.DTOs.EmployeeSimpleDTO> employees =
            new List<EmployeeService.Contracts.DTOs.EmployeeSimpleDTO>();
        List<TaskService.Contracts.DTOs.TaskStatusSimpleDTO> statuses =
            new List<TaskService.Contracts.DTOs.TaskStatusSimpleDTO>();
        List<TaskService.Contracts.DTOs.TaskPrioritySimpleDTO> priorities =
            new List<TaskService.Contracts.DTOs.TaskPrioritySimpleDTO>();
        List<TaskService.Contracts.DTOs.TaskGroupSimpleDTO> groups =
            new List<TaskService.Contracts.DTOs.TaskGroupSimpleDTO>();

        public TaskListDetailsViewModel(IEventAggregator eventAggregator)
        {
            this.eventAggregator = eventAggregator;
            this.eventAggregator.Subscribe(this);
        }

        public ITranslateView TranslateView { get; set; }



        public bool ShowBusyIndicator
        {
            get => showBusyIndicator;
            set
            {
                if (showBusyIndicator == value) return;
                showBusyIndicator = value;
                NotifyOfPropertyChange(() => ShowBusyIndicator);
            }
        }
        public virtual Theme TelerikTheme
        {
            get => telerikTheme;
            set
            {
                if (telerikTheme == value) return;
                telerikTheme = value;
                // ThemeColor is derived from the theme's string name, so setting TelerikTheme also
                // updates the label color; a non-null theme is expected because ToString is called
                // on it.
                ThemeColor = WpfHelperMethods.GetLabelColor(telerikTheme.ToString());
                NotifyOfPropertyChange(() => TelerikTheme);
            }
        }
        public string ThemeColor
        {
            get => themeColor;
            set
            {
                if (themeColor == value) return;
                themeColor = value;
                NotifyOfPropertyChange(() => ThemeColor);
            }
        }
        public List<Company> Companies
        {
            get => companies;
            set
            {
                // The comparison is by reference: assigning the same list instance after changing
                // its contents raises no notification.
                if (value == companies) return;
                companies = value;
                NotifyOfPropertyChange(() => Companies);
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
        public List<TaskService.Contracts.DTOs.TaskStatusSimpleDTO> TaskStatuses
        {
            get => statuses;
            set
            {
                if (value == statuses) return;
                statuses = value;
                NotifyOfPropertyChange(() => TaskStatuses);
            }
        }
        public List<TaskService.Contracts.DTOs.TaskPrioritySimpleDTO> TaskPriorities
        {
            get => priorities;
            set
            {
                if (value == priorities) return;
                priorities = value;
                NotifyOfPropertyChange(() => TaskPriorities);
            }
        }
        public List<TaskService.Contracts.DTOs.TaskGroupSimpleDTO> TaskGroups
        {
            get => groups;
            set
            {
                if (value == groups) return;
                groups = value;
                NotifyOfPropertyChange(() => TaskGroups);
            }
        }
        public TaskLine SelectedTask
        {
            get => selectedTask;
            set
            {
                if (selectedTask == value) return;
                selectedTask = value;
                NotifyOfPropertyChange(() => SelectedTask);
            }
        }

        public void Handle(ThemeChangedEvent message)
        {
            // The event's theme name only gates the update; the theme actually applied is read
            // from StyleManager.ApplicationTheme.
            if (!string.IsNullOrWhiteSpace(message.TelerikThemeName))
            {
                var theme = StyleManager.ApplicationTheme;
                // Assigning only when the theme differs skips the setter, so ThemeColor is not
                // recalculated for the same theme.
                if (theme != null && theme != TelerikTheme)
                {
                    TelerikTheme = theme;
                }
            }
        }

        public TaskListViewModel ListViewModel { get; set; } = null;
        int selectedTaskId = 0;
        /// <summary>
        /// Plain property with no change notification; the default 0 means LoadSeletedTask does
        /// nothing.
        /// </summary>
        public int SelectedTaskId
        {
            get => selectedTaskId;
            set => selectedTaskId = value;
        }
        public async Task LoadSeletedTask()
        {
            // A zero or negative id, or no parent, returns before the busy indicator is touched,
            // and the previously selected task stays in place.
            if (SelectedTaskId <= 0 || ListViewModel == null)
            {
                return;
            }
            ShowBusyIndicator = true;
            // The busy indicator is cleared whether or not GetTaskDetail completes normally.
            try
            {
                // The parent view model performs the lookup; its result, possibly null, replaces
                // the current selection.
                SelectedTask = await ListViewModel.GetTaskDetail(SelectedTaskId);
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }
        public void DisposeView()
        {
            // Clearing the selection, then unsubscribing, stops theme events from reaching this
            // screen before TryClose closes it.
            SelectedTask = null;
            eventAggregator.Unsubscribe(this);
            TryClose();
        }
        public void TranslateNow()
        {
            // TranslateView must be assigned before this call, or a NullReferenceException is
            // thrown.
            TranslateView.TranslateNow();
        }
    }
}
