/*
 * Backs a task grid. It turns the column filters gathered from FilteringEvent into id lists, loads
 * the matching task rows from the task line service, and fills or merges them into the bound Tasks
 * collection. Ribbon dropdown edits change the selected grid row and a full TaskLine kept in
 * allTasks. SaveData sends each Modified TaskLine, swaps in the server copy, rebuilds its grid row
 * and drops rows that no longer fit the filters. Most event handlers act only when the event's
 * program id is in acceptedPrograms, and several of them end by calling LoadData.
 */
using AutoMapper;
using CommonDTO;
using DependencyInjection;
using EmployeeService.Contracts.DTOs;
using Events;
using Events.Delegates;
using Events.Enums;
using elbeLix;
using Microsoft.Extensions.Configuration;
using Mobiles.Contracts.DTOs;
using CompanyDTO = Mobiles.Contracts.DTOs.CompanyDTO;
using Caliburn.Micro;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using TaskService.Contracts.DTOs;
using TaskService.Contracts.Enums;
using TaskSystem.Interfaces;
using TaskSystem.Interfaces.Services;
using TaskSystem.Models;
using TaskSystem.Presentation;
using Translations;
using WpfControls;
using WpfControls.Layout;
using WPFDialogs;
using WPFDialogs.DialogResults;
using WPFDialogs.Interfaces;
using WPFDialogs.Images;
using WPFDialogs.Presentation;

namespace TaskSystem.ViewModels
{
    /// <summary>
    /// Filters, CompanyId, EmployeeId, WloperatorId and the busy and timing state used here come
    /// from CommonListViewModel.
    /// </summary>
    public class TaskListViewModel : CommonListViewModel
    {
        /// <summary>
        /// Raised by ChangeCustomer with the selected row's company; with no subscriber, that
        /// action does nothing.
        /// </summary>
        public event ProgramDelegates.ChangeCompanyHandler ChangeCompanyEvent;

        private readonly IDialogHandler dialogHandler;
        private readonly IEventAggregator eventHandler;
        private readonly IConfiguration configuration;
        private readonly IMapper mapper;
        private readonly ITaskLineService taskLineService;
        private readonly ITaskDialog taskDialog;
        private readonly ITaskItemService taskItemService;
        private readonly ISettingsHelper settingsHelper;
        private readonly ITaskPriorityService taskPriorityService;
        private readonly ITaskStatusService taskStatusService;
        private readonly ITaskGroupService taskGroupService;

        /// <summary>
        /// Program ids whose load, search, sorting and ribbon events this view answers; 1399 also
        /// picks the row limit for company tasks.
        /// </summary>
        private List<int> acceptedPrograms = new List<int> { 1394, 1399 };

        /// <summary>
        /// These lists are rebuilt from Filters by UpdateFilters on each LoadData. An empty list
        /// sends no restriction for that column, except employees, which fall back to the current
        /// employee.
        /// </summary>
        private List<int> employeeIds = new List<int>();
        private List<int> statusIds = new List<int>();
        private List<int> priorityIds = new List<int>();
        private List<int> groupIds = new List<int>();
        private int? searchCompanyId = null;
        private string customSearch;

        private List<TaskStatusSimpleDTO> statuses = new List<TaskStatusSimpleDTO>();
        private List<TaskPrioritySimpleDTO> priorities = new List<TaskPrioritySimpleDTO>();
        private List<TaskGroupSimpleDTO> groups = new List<TaskGroupSimpleDTO>();
        private List<EmployeeSimpleDTO> employees = new List<EmployeeSimpleDTO>();
        /// <summary>
        /// Cache of full TaskLine objects, filled on demand by GetTaskDetail and UpdateTaskDetail.
        /// SaveData and HasChanges read only this list, and UpdateTaskList empties it on every
        /// merge.
        /// </summary>
        private List<TaskLine> allTasks = new List<TaskLine>();
        private TaskLineSimple selectedTask;
        private List<TaskLineSimple> selectedTasks = new List<TaskLineSimple>();
        /// <summary>
        /// Set by OnCustomSearchEvent; while true and the text is not blank, GetTasks ignores the
        /// id filters.
        /// </summary>
        private bool useCustomSearch = false;

        private ObservableCollection<TaskLineSimple> tasks = new ObservableCollection<TaskLineSimple>();

        private TaskLine taskDetail = null;
        private bool showDetails = false;
        private List<CompanyDTO> companies = new List<CompanyDTO>();

        /// <summary>
        /// In the shown code it only limits the employees offered in ShowGroupUpdate to one
        /// company.
        /// </summary>
        private int employeeCompany;
        private bool isCompanyTask;
        private bool showComments;

        /// <summary>
        /// Sent with each task request; SortingChangedEvent switches it, and it takes effect on the
        /// next LoadData, not at once.
        /// </summary>
        private bool taskToday;

        /// <summary>
        /// The event aggregator goes to the base and is also kept as eventHandler for publishing
        /// selection and open-page events.
        /// </summary>
        public TaskListViewModel(IEventAggregator eventAggregator, IConfiguration configuration, IDialogHandler dialogHandler
            , IMapper mapper, ITaskLineService taskLineService, ITaskDialog taskDialog, ITaskItemService taskItemService, ISettingsHelper settingsHelper
            , ITaskPriorityService taskPriorityService, ITaskStatusService taskStatusService, ITaskGroupService taskGroupService) :
            base(configuration, eventAggregator)
        {
            this.dialogHandler = dialogHandler;
            eventHandler = eventAggregator;
            this.configuration = configuration;
            this.mapper = mapper;
            this.taskLineService = taskLineService;
            this.taskDialog = taskDialog;
            this.taskItemService = taskItemService;
            this.settingsHelper = settingsHelper;
            this.taskPriorityService = taskPriorityService;
            this.taskStatusService = taskStatusService;
            this.taskGroupService = taskGroupService;
        }

        #region props

        /// <summary>
        /// The setters in this region compare by reference, so assigning the same list again after
        /// changing it in place raises no change notification.
        /// </summary>
        public List<CompanyDTO> Companies
        {
            get
            {
                return companies;
            }
            set
            {
                if (value == companies)
                {
                    return;
                }

                companies = value;
                NotifyOfPropertyChange(() => Companies);
            }
        }

        public List<EmployeeSimpleDTO> Employees
        {
            get
            {
                return employees;
            }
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

        public List<TaskStatusSimpleDTO> TaskStatuses
        {
            get
            {
                return statuses;
            }
            set
            {
                if (value == statuses)
                {
                    return;
                }

                statuses = value;
                NotifyOfPropertyChange(() => TaskStatuses);
            }
        }

        public List<TaskPrioritySimpleDTO> TaskPriorities
        {
            get
            {
                return priorities;
            }
            set
            {
                if (value == priorities)
                {
                    return;
                }

                priorities = value;
                NotifyOfPropertyChange(() => TaskPriorities);
            }
        }

        public List<TaskGroupSimpleDTO> TaskGroups
        {
            get
            {
                return groups;
            }
            set
            {
                if (value == groups)
                {
                    return;
                }

                groups = value;
                NotifyOfPropertyChange(() => TaskGroups);
            }
        }

        /// <summary>
        /// Besides notifying, it refreshes the row count text so the selected/total figure follows
        /// the grid selection.
        /// </summary>
        public List<TaskLineSimple> SelectedTasks
        {
            get
            {
                return selectedTasks;
            }
            set
            {
                if (selectedTasks == value)
                {
                    return;
                }

                selectedTasks = value;

                SetRowCountText();

                NotifyOfPropertyChange(() => SelectedTasks);
            }
        }

        /// <summary>
        /// Every real change publishes SelectionChangedEvent, including the null that DisposeView
        /// sets.
        /// </summary>
        public TaskLineSimple SelectedTask
        {
            get
            {
                return selectedTask;
            }
            set
            {
                if (selectedTask == value)
                {
                    return;
                }

                selectedTask = value;
                NotifyOfPropertyChange(() => SelectedTask);

                eventHandler.PublishOnUIThreadAsync(new SelectionChangedEvent(value, typeof(TaskListViewModel)));
            }
        }
        public ObservableCollection<TaskLineSimple> Tasks
        {
            get
            {
                return tasks;
            }
            set
            {
                if (tasks == value)
                {
                    return;
                }

                tasks = value;
                NotifyOfPropertyChange(() => Tasks);
            }
        }

        public TaskLine TaskDetail
        {
            get
            {
                return taskDetail;
            }
            set
            {
                if (taskDetail == value)
                {
                    return;
                }

                taskDetail = value;

                NotifyOfPropertyChange(() => TaskDetail);
            }
        }

        public bool ShowDetails
        {
            get
            {
                return showDetails;
            }
            set
            {
                if (showDetails == value)
                {
                    return;
                }

                showDetails = value;

                NotifyOfPropertyChange(() => ShowDetails);
            }
        }

        /// <summary>
        /// EmployeeCompany, ShowComments and TaskToday raise no property change, so a bound view
        /// does not see values set from code.
        /// </summary>
        public int EmployeeCompany
        {
            get
            {
                return employeeCompany;
            }
            set
            {
                employeeCompany = value;
            }
        }

        /// <summary>
        /// Set only by UpdateFilters in the shown code; null means no company restriction in
        /// GetTasks and CheckFilters.
        /// </summary>
        public int? SearchCompanyId
        {
            get
            {
                return searchCompanyId;
            }
            set
            {
                if (searchCompanyId == value)
                {
                    return;
                }

                searchCompanyId = value;
                NotifyOfPropertyChange(() => SearchCompanyId);
            }
        }

        /// <summary>
        /// Notifies even when the value is unchanged. It picks the company branch in GetTasks,
        /// UpdateFilters and LoadData.
        /// </summary>
        public bool IsCompanyTask
        {
            get
            {
                return isCompanyTask;
            }
            set
            {
                isCompanyTask = value;
                NotifyOfPropertyChange(() => IsCompanyTask);
            }
        }

        public bool ShowComments
        {
            get
            {
                return showComments;
            }
            set
            {
                showComments = value;
            }
        }

        public bool TaskToday
        {
            get
            {
                return taskToday;
            }
            set
            {
                taskToday = value;                
            }
        }

        #endregion

        #region actions

        /// <summary>
        /// Rebuilds the id filters, stops with an error dialog when none is set, fetches the rows,
        /// refreshes the dropdown lookups and then fills or merges Tasks. The finally block also
        /// runs on the early returns, so the timing is shown and IsFirstLoad is cleared even when
        /// nothing was loaded.
        /// </summary>
        public async override Task LoadData()
        {
            try
            {
                ShowBusyIndicator = true;
                StartTime = Environment.TickCount;

                UpdateFilters();

                // Outside company mode, UpdateFilters adds the current EmployeeId when no employee
                // filter exists. So this check mostly fires when that id is 0 and gets stripped,
                // which leaves every list empty.
                if (!employeeIds.Any() && !statusIds.Any() && !priorityIds.Any() && !groupIds.Any() && !SearchCompanyId.HasValue)
                {
                    dialogHandler.ShowErrors("Filter", new Error("NO_FILTER", "You need to have a filter before loading tasks"));
                    return;
                }


                ResponseDTO<List<TaskLineSimple>> response = await GetTasks();

                if (!response.Success)
                {
                    ShowErrors(response.Errors, "Loading");
                    return;
                }

                // The lookups are reloaded only after a successful fetch and before the rows are
                // shown.
                await LoadSupportData();

                // Company tasks always replace the whole collection and flag every row. Other
                // tasks replace it only when the grid is empty; otherwise they are merged, which
                // keeps the existing row objects.
                if (IsCompanyTask)
                {
                    Tasks = new ObservableCollection<TaskLineSimple>(response.Data);

                    foreach (TaskLineSimple task in Tasks)
                    {
                        task.IsCompanyTask = true;
                    }
                }
                else
                {
                    if (!Tasks.Any())
                    {
                        Tasks = new ObservableCollection<TaskLineSimple>(response.Data);
                    }
                    else
                    {
                        UpdateTaskList(response.Data);
                    }
                }
            }
            finally
            {
                ShowBusyIndicator = false;
                EndTime = Environment.TickCount;

                ShowLoadedTime();
                IsFirstLoad = false;
            }
        }

        /// <summary>
        /// Matches our current grid list with the one just received from the API.
        /// </summary>
        /// <param name="tasks"></param>
        private void UpdateTaskList(List<TaskLineSimple> tasks)
        {
            // The full TaskLine cache is dropped so details are fetched fresh later; any Modified
            // TaskLine still in it is discarded here.
            allTasks.Clear();

            // Example: grid ids 1,2,3 and response ids 2,3,4 add row 4 and remove row 1.
            List<int> updatedTaskIds = tasks.Select(x => x.Id).ToList();
            List<int> alreadyAdded = Tasks.Select(x => x.Id).ToList();

            List<TaskLineSimple> toBeRemoved = Tasks.Where(x => !updatedTaskIds.Contains(x.Id)).ToList();
            List<TaskLineSimple> toBeAdded = tasks.Where(x => !alreadyAdded.Contains(x.Id)).ToList();

            toBeAdded.ForEach(x => Tasks.Add(x));
            toBeRemoved.ForEach(x => Tasks.Remove(x));

            // Iterates a snapshot because each row is removed and appended inside the loop. Rows 2
            // and 3 keep their existing objects with fresh values copied in, and the final order
            // matches the snapshot, 2,3,4. Each move raises collection change events for the grid.
            foreach (TaskLineSimple task in Tasks.ToList())
            {
                TaskLineSimple newSlineTask = tasks.Where(x => x.Id == task.Id).FirstOrDefault();

                if (newSlineTask == null)
                {
                    continue;
                }

                // isMapping is turned off on the row before its properties are overwritten; ribbon
                // edits and comment loading do the same.
                task.isMapping = false;
                ObjectManipulator.CopyProperties(newSlineTask, task);
                task.ObjectState = ObjectState.Unchanged;

                Tasks.Remove(task);
                Tasks.Add(task);
            }
        }


        /// <summary>
        /// Custom search text wins over all filters. Company mode caps the row count with the
        /// SelectTop setting for 1399. Otherwise the id lists and SearchCompanyId are sent.
        /// </summary>
        private async Task<ResponseDTO<List<TaskLineSimple>>> GetTasks()
        {
            if(useCustomSearch && !string.IsNullOrWhiteSpace(customSearch))
            {
                return await taskLineService.GetTasks(WloperatorId, customSearch);
            }

            if(IsCompanyTask)
            {
                int take = settingsHelper.GetSelectTop(1399);
                return await taskLineService.GetCompanyTasks(WloperatorId, CompanyId, employeeIds, statusIds, priorityIds, groupIds, taskToday, take);
            }

            return await taskLineService.GetTasks(WloperatorId, employeeIds, statusIds, priorityIds, groupIds, SearchCompanyId, taskToday);
        }

        /// <summary>
        /// The three lookups are awaited one after another; a failed one keeps the previous list
        /// and shows no message.
        /// </summary>
        private async Task LoadSupportData()
        {
            // Load our needed support data to fill our dropdown lists
            ResponseDTO<List<TaskGroupSimpleDTO>> taskGroupResponse = await taskGroupService.GetTaskGroups(WloperatorId);
            ResponseDTO<List<TaskStatusSimpleDTO>> taskStatusResponse = await taskStatusService.GetStatuses();
            ResponseDTO<List<TaskPrioritySimpleDTO>> taskPrioritiesResponse = await taskPriorityService.GetPriorities();

            if(taskGroupResponse.Success)
            {
                TaskGroups = taskGroupResponse.Data;
            }

            if (taskStatusResponse.Success)
            {
                TaskStatuses = taskStatusResponse.Data;
            }

            if (taskPrioritiesResponse.Success)
            {
                TaskPriorities = taskPrioritiesResponse.Data;
            }
        }

        /// <summary>
        /// Returns false both when nothing is Modified and when any update failed; it returns true
        /// only when every Modified task was saved.
        /// </summary>
        public async override Task<bool> SaveData()
        {
            try
            {
                List<TaskLine> tasksToUpdate = allTasks.Where(x => x.ObjectState == ObjectState.Modified).ToList();

                if (!tasksToUpdate.Any())
                {
                    return false;
                }

                ShowBusyIndicator = true;
                // Rows are removed and re-added below, so the selected id is kept to reselect the
                // rebuilt row at the end.
                int selectedId = SelectedTask != null ? SelectedTask.Id : 0;
                Dictionary<string, List<Error>> errors = new Dictionary<string, List<Error>>();

                foreach (TaskLine task in tasksToUpdate)
                {
                    // Each task is sent alone with an empty item list. A failed task stays
                    // Modified in allTasks, so HasChanges still reports it.
                    ResponseDTO<TaskUpdateResponse> response = await taskLineService.UpdateTask(WloperatorId, task, new List<TaskItem>(), false);

                    if (!response.Success)
                    {
                        // Errors are grouped per task name, and numeric codes are shown by their
                        // ErrorCode names.
                        errors.Add(task.Name, response.Errors.Select(x => new Error(((ErrorCode)x.ErrorCode).ToString(), x.Message)).ToList());
                        continue;
                    }

                    //UpdateTask does not contain IsFollowing or HasAttachments due to these causing more queries which we want to avoid in this call
                    response.Data.Task.IsFollowing = task.IsFollowing;
                    response.Data.Task.HasAttachment = task.HasAttachment;

                    // The cached task is swapped for the server copy, and the copy is marked
                    // Unchanged so HasChanges no longer counts it.
                    allTasks.Remove(task);
                    allTasks.Add(response.Data.Task);
                    response.Data.Task.ObjectState = ObjectState.Unchanged;

                    TaskLineSimple simpleTask = Tasks.Where(x => x.Id == task.Id).FirstOrDefault();
                    if (simpleTask == null)
                    {
                        continue;
                    }

                    Tasks.Remove(simpleTask);

                    // The grid row is rebuilt from the server copy with AutoMapper, and its
                    // display names are then filled from the loaded lookup lists; an id missing
                    // from a list leaves that name null.
                    simpleTask = mapper.Map<TaskLineSimple>(response.Data.Task);
                    simpleTask.Status = TaskStatuses.Where(x => x.Id == simpleTask.StatusID).FirstOrDefault()?.Name;
                    simpleTask.Priority = TaskPriorities.Where(x => x.Id == simpleTask.PriorityID).FirstOrDefault()?.Name;
                    simpleTask.TaskGroup = TaskGroups.Where(x => x.Id == simpleTask.TaskGroupID).FirstOrDefault()?.Name;
                    simpleTask.EmployeeName = Employees.Where(x => x.Id == simpleTask.EmployeeID).FirstOrDefault()?.Name;

                    if (Companies.Any(x => x.Id == simpleTask.Company))
                    {
                        simpleTask.CompanyName = Companies.Where(x => x.Id == simpleTask.Company).FirstOrDefault().Name;
                    }

                    simpleTask.ObjectState = ObjectState.Unchanged;

                    Tasks.Add(simpleTask);
                }

                if (errors.Any())
                {
                    dialogHandler.ShowErrors(errors, "Update Tasks");
                }

                // Saved tasks that no longer fit the filters are dropped from both lists, for
                // example a task whose status was changed to one outside statusIds.
                CheckFilters(tasksToUpdate.Select(x => x.Id).ToList());

                if (selectedId > 0)
                {
                    // Null when CheckFilters dropped the selected task.
                    SelectedTask = Tasks.Where(x => x.Id == selectedId).FirstOrDefault();
                }

                return !errors.Any();
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }

        /// <summary>
        /// Removes the given tasks from both Tasks and allTasks when they no longer match the
        /// filters. An empty employee, status or priority list means no restriction.
        /// </summary>
        private void CheckFilters(List<int> updatedTaskIds)
        {
            foreach (int taskId in updatedTaskIds)
            {
                TaskLineSimple taskLineSimple = Tasks.Where(x => x.Id == taskId).FirstOrDefault();
                TaskLine taskLine = allTasks.Where(x => x.Id == taskId).FirstOrDefault();

                // A task with no grid row is skipped, even if it is still cached in allTasks.
                if (taskLineSimple == null)
                {
                    continue;
                }

                // Example: with employeeIds [5], a task reassigned to employee 7 fails the first
                // test and is removed.
                if ((employeeIds.Any() && !employeeIds.Contains(taskLineSimple.EmployeeID)) || 
                    (statusIds.Any() && !statusIds.Contains(taskLineSimple.StatusID)) ||
                    (priorityIds.Any() && !priorityIds.Contains(taskLineSimple.PriorityID)) ||
                    (searchCompanyId.HasValue && taskLineSimple.Company != searchCompanyId.Value))
                {
                    Tasks.Remove(taskLineSimple);

                    if(taskLine != null)
                    {
                        allTasks.Remove(taskLine);
                    }

                    continue;
                }
            }
        }


        public override bool HasChanges()
        {
            return allTasks.Any(x => x.ObjectState == ObjectState.Modified);
        }

        /// <summary>
        /// Only records the values; they take effect on the next LoadData through UpdateFilters. An
        /// empty value list removes a known column, but for a new column it is stored as an empty
        /// entry.
        /// </summary>
        public override void Handle(FilteringEvent message)
        {
            if (Filters.ContainsKey(message.ColumnName) && !message.Values.Any())
            {
                Filters.Remove(message.ColumnName);
                return;
            }

            Filters[message.ColumnName] = message.Values;
        }

        /// <summary>
        /// Called at the start of every LoadData, so the lists always reflect the current Filters.
        /// Values are read with int.Parse, which throws on non-numeric text.
        /// </summary>
        private void UpdateFilters()
        {
            employeeIds.Clear();
            statusIds.Clear();
            priorityIds.Clear();
            groupIds.Clear();

            // Company mode always searches the current CompanyId and ignores any Company column
            // filter below.
            if (IsCompanyTask)
            {
                SearchCompanyId = CompanyId;
            }
            else //"SearchCompanyId" is used in other parts of the application using the same fields
            {
                SearchCompanyId = null;
            }

            foreach (KeyValuePair<string, List<string>> filter in Filters)
            {
                if (filter.Key == nameof(TaskLineSimple.EmployeeID))
                {
                    filter.Value.ForEach(x => employeeIds.Add(int.Parse(x)));
                }

                if (filter.Key == nameof(TaskLineSimple.StatusID))
                {
                    filter.Value.ForEach(x => statusIds.Add(int.Parse(x)));
                }

                if (filter.Key == nameof(TaskLineSimple.TaskGroupID))
                {
                    filter.Value.ForEach(x => groupIds.Add(int.Parse(x)));
                }

                if (filter.Key == nameof(TaskLineSimple.PriorityID))
                {
                    filter.Value.ForEach(x => priorityIds.Add(int.Parse(x)));
                }

                // Only the first selected company counts; further values are ignored.
                if (filter.Key == nameof(TaskLine.Company) && !IsCompanyTask)
                {
                    if (!filter.Value.Any())
                    {
                        SearchCompanyId = null;
                    }
                    else
                    {
                        SearchCompanyId = int.Parse(filter.Value.FirstOrDefault());
                    }
                }
            }

            // Example: with no employee filter and EmployeeId 12, the list becomes [12]. With
            // EmployeeId 0 it becomes [0], which the next step turns into an empty list.
            if (!employeeIds.Any() && !IsCompanyTask)
            {
                employeeIds.Add(EmployeeId);
            }

            // List.Remove drops only the first 0 it finds.
            if(employeeIds.Any(x => x == 0))
            {
                employeeIds.Remove(0);
            }
        }

        /// <summary>
        /// Tasks is nulled first because the SelectedTasks setter calls SetRowCountText. That
        /// method returns when Tasks is null, so it never reads the null SelectedTasks.
        /// </summary>
        public override void DisposeView()
        {
            base.DisposeView();

            Tasks = null;
            SelectedTask = null;
            SelectedTasks = null;
            TaskStatuses = null;
            TaskGroups = null;
            Companies = null;
            Employees = null;
        }

        /// <summary>
        /// Opens the details page for the clicked row and passes the loaded statuses along with its
        /// id.
        /// </summary>
        public async void RowDoubleClick(TaskLineSimple task)
        {
            OpenTaskSupportData supportData = new OpenTaskSupportData
            {
                TaskId = task.Id,
                TaskStatuses = TaskStatuses
            };
            await eventHandler.PublishOnUIThreadAsync(new OpenPageEvent(typeof(TaskDetailsViewModel), supportData));
        }

        /// <summary>
        /// Example: with 3 of 10 rows selected the text is "Total: 3/10" with the translated label;
        /// with no selection it is "Total: 10".
        /// </summary>
        public override void SetRowCountText()
        {
            if(Tasks == null)
            {
                return;
            }

            if(SelectedTasks.Any())
            {
                RowCountText = string.Format("{0}: {1}/{2}", Translation.GetTranslation("Total"), SelectedTasks.Count, Tasks?.Count ?? 0);
            }
            else
            {
                RowCountText = string.Format("{0}: {1}", Translation.GetTranslation("Total"), Tasks?.Count ?? 0);
            }
        }

        /// <summary>
        /// Ribbon refreshes are ignored until the first LoadData has finished, because IsFirstLoad
        /// is cleared in LoadData's finally block.
        /// </summary>
        public override void Handle(RefreshEvent message)
        {
            if (IsFirstLoad && message.Reason == RefreshReason.Ribbon)
            {
                return;
            }

            base.Handle(message);
        }

        /// <summary>
        /// Loads only for accepted programs. The method is async void, so the caller does not wait
        /// for the load.
        /// </summary>
        public override async void Handle(LoadCompletedEvent message)
        {
            if (!acceptedPrograms.Contains(message.ProgramId))
            {
                return;
            }

            await LoadData();
        }

        /// <summary>
        /// Applies a ribbon dropdown value to the selected row by column name, updates its shown
        /// name for id columns, marks the row Modified and copies the change onto the full
        /// TaskLine. Returns early when the property could not be set.
        /// </summary>
        public override void Handle(OnRibbonComboValueChangedEvent message)
        {
            if (!acceptedPrograms.Contains(message.ProgramId) || SelectedTask == null)
            {
                return;
            }

            SelectedTask.isMapping = false;
            bool updated = ObjectManipulator.SetPropertyValue(SelectedTask, message.ColumnName, message.Value);

            if (!updated)
            {
                return;
            }

            if (message.ColumnName == nameof(TaskLineSimple.PriorityID))
            {
                // Looks up in the private lists behind TaskPriorities, TaskStatuses and
                // TaskGroups; int.Parse throws if the value is not numeric.
                SelectedTask.Priority = priorities.Where(x => x.Id == int.Parse(message.Value)).FirstOrDefault()?.Name;
            }
            else if (message.ColumnName == nameof(TaskLineSimple.StatusID))
            {
                SelectedTask.Status = statuses.Where(x => x.Id == int.Parse(message.Value)).FirstOrDefault()?.Name;
            }
            else if (message.ColumnName == nameof(TaskLineSimple.TaskGroupID))
            {
                SelectedTask.TaskGroup = groups.Where(x => x.Id == int.Parse(message.Value)).FirstOrDefault()?.Name;
            }

            SelectedTask.ObjectState = ObjectState.Modified;
            // The change is saved only if this step also marks the cached TaskLine, since SaveData
            // reads allTasks and not the grid rows.
            UpdateTaskDetail(message.ColumnName, message.Value);
        }

        /// <summary>
        /// Uses the cached TaskLine, or fetches and caches it first. A failed fetch returns
        /// silently and leaves only the grid row changed. Its caller does not await it.
        /// </summary>
        private async void UpdateTaskDetail(string column, string value)
        {
            TaskLine task = allTasks.Where(x => x.Id == SelectedTask.Id).FirstOrDefault();

            if(task == null)
            {
                ResponseDTO<TaskLine> response = await taskLineService.GetTask(WloperatorId, SelectedTask.Id, false);

                if(!response.Success)
                {
                    return;
                }

                task = response.Data;
                allTasks.Add(task);
            }

            bool updated = ObjectManipulator.SetPropertyValue(task, column, value);

            if (!updated)
            {
                return;
            }

            task.ObjectState = ObjectState.Modified;
        }

        /// <summary>
        /// Blank text switches custom search off, so the reload goes back to the id filters.
        /// </summary>
        public override async void Handle(OnCustomSearchEvent message)
        {
            if (!acceptedPrograms.Contains(message.ProgramId))
            {
                return;
            }

            useCustomSearch = !string.IsNullOrWhiteSpace(message.SearchText);
            customSearch = message.SearchText;

            await LoadData();
        }

        /// <summary>
        /// Not limited to accepted programs: every company change reloads with the new CompanyId.
        /// </summary>
        public override async void Handle(CompanyChangedEvent message)
        {
            CompanyId = message.CompanyId;
            await LoadData();
        }

        #endregion

        #region ribbon actions

        public void CopyTaskLink()
        {
            if (SelectedTask == null)
            {
                return;
            }

            // WloperatorId is padded to at least three digits: 7 becomes "ipo007", and 1234 stays
            // "ipo1234".
            string opCode = "ipo" + string.Format("{0:000}", WloperatorId);

            string link = string.Format("https://api.taskportal.example/api/urlservice/v1/redirect?url={0}:task={1}", opCode, SelectedTask.Id);

            // Uses the Windows Forms clipboard, which needs an STA thread such as the UI thread.
            System.Windows.Forms.Clipboard.SetText(link);
        }

        /// <summary>
        /// Offers only employees of EmployeeCompany and reloads the grid when the dialog returns
        /// OK.
        /// </summary>
        public async void ShowGroupUpdate()
        {
            List<int> taskIds = SelectedTasks.Select(x => x.Id).ToList();
            List<EmployeeSimpleDTO> companyEmployees = Employees.Where(x => x.Company == EmployeeCompany).ToList();

            DialogResult response = taskDialog.ShowGroupUpdate(WloperatorId, taskIds, TaskStatuses, TaskPriorities, TaskGroups, companyEmployees, Companies);

            if (response.Response == System.Windows.Forms.DialogResult.OK)
            {
                await LoadData();
            }
        }

        public void ChangeCustomer()
        {
            if(SelectedTask == null || ChangeCompanyEvent == null)
            {
                return;
            }

            ChangeCompanyEvent(SelectedTask.Company);
        }

        #endregion

        #region support methods

        /// <summary>
        /// Puts all API errors under one heading. A code with no ErrorCode member shows as its
        /// number, as enum ToString does.
        /// </summary>
        private void ShowErrors(List<ErrorDTO> apiErrors, string message)
        {
            Dictionary<string, List<Error>> errors = new Dictionary<string, List<Error>>
            {
                { message, apiErrors.Select(x => new Error(((ErrorCode)x.ErrorCode).ToString(), x.Message)).ToList() }
            };

            dialogHandler.ShowErrors(errors);
        }

        /// <summary>
        /// A taskToday state of 1 turns the today option on; any other sorting change turns it off.
        /// No reload happens here.
        /// </summary>
        public override void Handle(SortingChangedEvent message)
        {
            if (!acceptedPrograms.Contains(message.ProgramId))
            {
                return;
            }

            if (message.Name == nameof(taskToday))
            {
                TaskToday = message.State == 1;
                return;
            }

            TaskToday = false;
        }

        /// <summary>
        /// Opens the details page with task id -1 for a new task.
        /// </summary>
        public async override void HandleNewEvent()
        {
            OpenTaskSupportData supportData = new OpenTaskSupportData
            {
                TaskId = -1,
                TaskStatuses = TaskStatuses
            };

            await eventHandler.PublishOnUIThreadAsync(new OpenPageEvent(typeof(TaskDetailsViewModel), supportData));
        }

        /// <summary>
        /// Returns the cached full task, or fetches it, marks it Unchanged and caches it. On
        /// failure it shows the errors and returns null, so callers must handle null.
        /// </summary>
        public async Task<TaskLine> GetTaskDetail(int taskId)
        {
            TaskLine task = allTasks.Where(x => x.Id == taskId).FirstOrDefault();

            if (task == null)
            {
                ResponseDTO<TaskLine> response = await taskLineService.GetTask(WloperatorId, taskId, false);

                if (!response.Success)
                {
                    ShowErrors(response.Errors, $"{Translation.GetTranslation("Task")}: {taskId}");
                    return null;
                }

                task = response.Data;
                task.ObjectState = ObjectState.Unchanged;
                allTasks.Add(task);
            }

            return task;
        }

        /// <summary>
        /// Fetches comments only when the row has none, so a task without comments is fetched again
        /// on every call. The finally block clears the busy flag on every path.
        /// </summary>
        public async Task LoadComments(TaskLineSimple task)
        {
            if (task.Comments.Any())
            {
                return;
            }

            try
            {
                task.isMapping = false;
                ShowBusyIndicator = true;
                ResponseDTO<List<TaskItem>> response = await taskItemService.GetTaskItems(WloperatorId, task.Id, false);

                if (!response.Success)
                {
                    ShowBusyIndicator = false;
                    ShowErrors(response.Errors, "Load Comments");
                    return;
                }

                task.Comments = new ObservableCollection<TaskItem>(response.Data);
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }


        /// <summary>
        /// Copies only Id and name into new CompanyDTOs; an empty list gives an empty result.
        /// </summary>
        public List<CompanyDTO> GetCompanyIntoDto(List<Company> company)
        {
            List<CompanyDTO> response = new List<CompanyDTO>();

            foreach (Company item in company)
            {
                CompanyDTO companyItem = new CompanyDTO
                {
                    Id = item.Id,
                    Name = item.name
                };

                response.Add(companyItem);
            }

            return response;
        }

        /// <summary>
        /// Example subtitle for task 42: "Task : 42", with the word translated.
        /// </summary>
        public void ShowHistory()
        {
            if (SelectedTask == null)
            {
                return;
            }

            string subTitle = string.Format("{0} : {1}", Translation.GetTranslation("Task"), SelectedTask.Id);

            dialogHandler.ShowHistoryDialog(SelectedTask.Id, "Tasks", subTitle, DialogImage.Warning);
        }


        #endregion
    }
}
