/*
 * View model for a single task's detail page. It either loads an existing task with its comments
 * or builds a new, unsaved task, and then tracks edits through ObjectState flags until SaveTask
 * sends the task and every changed comment in one service call. LoadData decides which path to
 * take from SelectedTaskId, where -1 means a new task. After that, MapDefaults sets the company
 * name, read-only state, request comment and program caption. Comments created locally take
 * negative temporary ids from one counter that counts down, and are replaced by server copies
 * after a save. Description and comment editing both go through detailDialogHandler.EditText, and
 * choosing to send an email there saves at once. Attachments and mail-default templates work on
 * the same TaskDetail, and uploads save a new task before attaching.
 */
using AutoMapper;
using Caliburn.Micro;
using Microsoft.Extensions.Configuration;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using TaskService.Contracts.DTOs;
using CommonDTO;
using Events;
using WpfControls;
using WpfControls.Layout;
using TaskStatus = TaskService.Contracts.Enums.TaskStatus;
using EmployeeService.Contracts.DTOs;
using System.Windows.Forms;
using Telerik.WinControls;
using Authentication;
using WPFDialogs.Interfaces;
using TaskSystem.Interfaces.Services;
using WPFDialogs.Presentation;
using EmployeeService.Contracts.Enums;
using Translations;
using ErpService.Contracts.DTO;
using TaskSystem.Interfaces;
using ApiClients.WhitelabelAPI;
using DependencyInjection;
using TaskSystem.Models;
using TaskSystem.Presentation;
using TaskService.Contracts.Enums;
using TaskSetupDTO = TaskService.Contracts.DTOs.TaskSetupDTO;
using ErrorCode = TaskService.Contracts.Enums.ErrorCode;
using TaskPriority = TaskService.Contracts.Enums.TaskPriorities;

namespace TaskSystem.ViewModels
{
    /// <summary>
    /// Members that this class uses but does not declare, such as WloperatorId, EmployeeId,
    /// CompanyId, EventAggregator, StartTime and ShowBusyIndicator, come from
    /// CommonDetailsViewModel.
    /// </summary>
    public class TaskDetailsViewModel : CommonDetailsViewModel
    {
        private readonly ITokenManager tokenManager;
        private readonly ITaskLineService taskService;
        private readonly ITaskItemService taskCommentService;
        private readonly IDialogHandler dialogHandler;
        private readonly IMapper mapper;
        private readonly ITaskDetailDialogHandler detailDialogHandler;
        private readonly ITaskMailDefaultService mailDefaultService;
        private readonly IWLClient whitelabelClient;
        private readonly ISettingsHelper settingsHelper;
        private readonly IRegistryHandler registryHandler;
        private readonly ITaskAttachmentService attachmentService;
        private readonly ITaskFollowerService taskFollowerService;


        /// <summary>
        /// UploadFiles raises this once for each file that uploads successfully, passing the new
        /// attachment id and the file name.
        /// </summary>
        public event Events.Delegates.FileDelegates.AddFileAttachmentHandler AddFileAttachmentEvent;
        /// <summary>
        /// ChangeCustomer raises this with TaskDetail.Company. When nothing is subscribed, the call
        /// does nothing.
        /// </summary>
        public event Events.Delegates.ProgramDelegates.ChangeCompanyHandler ChangeCompanyEvent;


        /// <summary>
        /// Holds the assignee as loaded or last saved, and -1 before MapDefaults first runs.
        /// HandleTaskAssigned and SaveTask compare TaskDetail.EmployeeId against it to detect a
        /// reassignment.
        /// </summary>
        private int originalEmployeeId = -1;
        /// <summary>
        /// A value of -1 means a new task in LoadData and HandleProgramText. After a successful
        /// save it holds the server id of the task.
        /// </summary>
        private int selectedTaskId = 0;
        /// <summary>
        /// Temporary ids for comments built locally. The counter starts at -1 and drops by one
        /// after each use, so the first local comment gets -1, the next -2, and so on. This keeps
        /// unsaved comments apart from each other and from server ids, which are positive.
        /// </summary>
        private int newCommentIds = -1;
        /// <summary>
        /// This flag and the next make the request comments get added only once for each view
        /// model: one into this task and one into the original task.
        /// </summary>
        private bool ownRequestCommentAdded = false;
        private bool otherRequestCommentAdded = false;
        /// <summary>
        /// Holds every mail default for the operator. MailDefaults is only the subset for one
        /// department, sorted by subject.
        /// </summary>
        private List<TaskMailDefaultSimpleDTO> allMailDefaults = new List<TaskMailDefaultSimpleDTO>();
        /// <summary>
        /// When set, the property raises change notification only if the value actually differs.
        /// </summary>
        public int SelectedTaskId
        {
            get { return selectedTaskId; }
            set
            {
                if (selectedTaskId == value) return;
                selectedTaskId = value;
                NotifyOfPropertyChange(() => SelectedTaskId);
            }
        }

        /// <summary>
        /// Each read builds a new AutoMapper copy of TaskDetail. LoadData publishes this copy in
        /// its SelectionChangedEvent.
        /// </summary>
        public TaskLineSimple TaskDetailMapped
        {
            get
            {
                return mapper.Map<TaskLineSimple>(TaskDetail);
            }
        }

        private TaskLine taskDetail = null;
        /// <summary>
        /// The task currently shown. SaveTask replaces it with the server copy after each
        /// successful save.
        /// </summary>
        public TaskLine TaskDetail
        {
            get { return taskDetail; }
            set
            {
                if (taskDetail == value) return;
                taskDetail = value;
                NotifyOfPropertyChange(() => TaskDetail);
            }
        }

        private ObservableCollection<TaskItem> comments = new ObservableCollection<TaskItem>();
        /// <summary>
        /// Holds server comments and unsaved local ones together. Local comments are in state Added
        /// and have negative ids until a save.
        /// </summary>
        public ObservableCollection<TaskItem> Comments
        {
            get { return comments; }
            set
            {
                if (comments == value) return;
                comments = value;
                NotifyOfPropertyChange(() => Comments);
            }
        }

        private TaskItem selectedComment = null;
        public TaskItem SelectedComment
        {
            get { return selectedComment; }
            set
            {
                if (selectedComment == value) return;
                selectedComment = value;
                NotifyOfPropertyChange(() => SelectedComment);
            }
        }

        private Dictionary<int, string> companies = new Dictionary<int, string>();
        /// <summary>
        /// Maps a company id to its name. MapDefaults and Handle look up TaskDetail.Company here,
        /// and only when the key exists.
        /// </summary>
        public Dictionary<int, string> Companies
        {
            get { return companies; }
            set
            {
                if (value == companies) return;
                companies = value;
                NotifyOfPropertyChange(() => Companies);
            }
        }

        private string companyName;
        public string CompanyName
        {
            get { return companyName; }
            set
            {
                if (companyName == value) return;
                companyName = value;
                NotifyOfPropertyChange(() => CompanyName);
            }
        }

        private List<EmployeeSimpleDTO> employees = new List<EmployeeSimpleDTO>();
        public List<EmployeeSimpleDTO> Employees
        {
            get { return employees; }
            set
            {
                if (value == employees) return;
                employees = value;
                NotifyOfPropertyChange(() => Employees);
            }
        }

        private List<TaskStatusSimpleDTO> taskStatuses = new List<TaskStatusSimpleDTO>();
        public List<TaskStatusSimpleDTO> TaskStatuses
        {
            get { return taskStatuses; }
            set
            {
                if (value == taskStatuses) return;
                taskStatuses = value;
                NotifyOfPropertyChange(() => TaskStatuses);
            }
        }

        private bool showReqeustTaskStatus = true;
        /// <summary>
        /// MapComments sets this to true when at least one comment carries a RequestTaskStatusId.
        /// </summary>
        public bool ShowReqeustTaskStatus
        {
            get { return showReqeustTaskStatus; }
            set
            {
                if (showReqeustTaskStatus == value) return;
                showReqeustTaskStatus = value;
                NotifyOfPropertyChange(() => ShowReqeustTaskStatus);
            }
        }

        private TaskSetupDTO taskSetup = null;
        /// <summary>
        /// May be null. In that case new tasks default to task group 0, no configured sender is
        /// used, and there is no auto-close on save.
        /// </summary>
        public TaskSetupDTO TaskSetup
        {
            get { return taskSetup; }
            set
            {
                if (value == taskSetup) return;
                taskSetup = value;
                NotifyOfPropertyChange(() => TaskSetup);
            }
        }

        private List<TaskMailDefaultSimpleDTO> mailDefaults = new List<TaskMailDefaultSimpleDTO>();
        public List<TaskMailDefaultSimpleDTO> MailDefaults
        {
            get { return mailDefaults; }
            set
            {
                if (value == mailDefaults) return;
                mailDefaults = value;
                NotifyOfPropertyChange(() => MailDefaults);
            }
        }

        private TaskMailDefaultSimpleDTO selectedMailDefault;
        public TaskMailDefaultSimpleDTO SelectedMailDefault
        {
            get { return selectedMailDefault; }
            set
            {
                if (value == selectedMailDefault) return;
                selectedMailDefault = value;
                NotifyOfPropertyChange(() => SelectedMailDefault);
            }
        }

        private List<DepartmentDTO> departments = new List<DepartmentDTO>();
        public List<DepartmentDTO> Departments
        {
            get { return departments; }
            set
            {
                if (value == departments) return;
                departments = value;
                NotifyOfPropertyChange(() => Departments);
            }
        }

        private DepartmentDTO selectedDepartment;
        public DepartmentDTO SelectedDepartment
        {
            get { return selectedDepartment; }
            set
            {
                if (value == selectedDepartment) return;
                selectedDepartment = value;
                NotifyOfPropertyChange(() => SelectedDepartment);
            }
        }

        private bool taskReadOnly = false;
        /// <summary>
        /// Computed by GetTaskReadOnly inside MapDefaults. ShowTaskDetail discards edits while it
        /// is true.
        /// </summary>
        public bool TaskReadOnly
        {
            get { return taskReadOnly; }
            set
            {
                if (taskReadOnly == value) return;
                taskReadOnly = value;
                NotifyOfPropertyChange(() => TaskReadOnly);
            }
        }

        private bool showInsertText = false;
        public bool ShowInsertText
        {
            get { return showInsertText; }
            set
            {
                if (showInsertText == value) return;
                showInsertText = value;
                NotifyOfPropertyChange(() => ShowInsertText);
            }
        }

        private bool showInsertTextButton = false;
        /// <summary>
        /// The backing field is named showInsertTextButton, but the property controls whether the
        /// button is enabled. MailDefaultChanged turns it on only when both a department and a mail
        /// default are selected.
        /// </summary>
        public bool EnableInsertTextButton
        {
            get { return showInsertTextButton; }
            set
            {
                if (showInsertTextButton == value) return;
                showInsertTextButton = value;
                NotifyOfPropertyChange(() => EnableInsertTextButton);
            }
        }

        private string defaultFontFamily = "Calibri";
        public string DefaultFontFamily
        {
            get { return defaultFontFamily; }
            set
            {
                if (defaultFontFamily == value) return;
                defaultFontFamily = value;
                NotifyOfPropertyChange(() => DefaultFontFamily);
            }
        }

        private float defaultSize = 16;
        public float DefaultSize
        {
            get { return defaultSize; }
            set
            {
                if (defaultSize == value) return;
                defaultSize = value;
                NotifyOfPropertyChange(() => DefaultSize);
            }
        }

        private int employeeDepartment;
        /// <summary>
        /// LoadDepartments uses this to preselect the department and filter the mail defaults when
        /// a new task opens. It is not assigned anywhere in this class.
        /// </summary>
        public int EmployeeDepartment
        {
            get { return employeeDepartment; }
            set
            {
                if (employeeDepartment == value) return;
                employeeDepartment = value;
                NotifyOfPropertyChange(() => EmployeeDepartment);
            }
        }


        private bool showEmailFrom;
        /// <summary>
        /// MapDefaults sets this to true when the loaded task has a non-blank EmailFrom.
        /// </summary>
        public bool ShowEmailFrom
        {
            get { return showEmailFrom; }
            set
            {
                if (showEmailFrom == value) return;
                showEmailFrom = value;
                NotifyOfPropertyChange(() => ShowEmailFrom);
            }
        }

        private bool showCommentEmailFrom = true;
        /// <summary>
        /// MapComments sets this to true when any comment has a non-blank EmailFrom.
        /// </summary>
        public bool ShowCommentEmailFrom
        {
            get { return showCommentEmailFrom; }
            set
            {
                if (showCommentEmailFrom == value) return;
                showCommentEmailFrom = value;
                NotifyOfPropertyChange(() => ShowCommentEmailFrom);
            }
        }

        private string defaultSenderForTask;
        /// <summary>
        /// Sender address used last, after TaskSetup.SenderForTask and the task's own address have
        /// both been checked.
        /// </summary>
        public string DefaultSenderForTask
        {
            get { return defaultSenderForTask; }
            set
            {
                if (value == defaultSenderForTask) return;
                defaultSenderForTask = value;
                NotifyOfPropertyChange(() => DefaultSenderForTask);
            }
        }

        private string newDescription = string.Empty;
        /// <summary>
        /// LoadData copies this into the description of a new task. CreateNewTask fills it from the
        /// selected comment when it opens a new page.
        /// </summary>
        public string NewDescription
        {
            get { return newDescription; }
            set
            {
                if (value == newDescription) return;
                newDescription = value;
                NotifyOfPropertyChange(() => NewDescription);
            }
        }

        private int originalTaskId = -1;
        /// <summary>
        /// A value of -1 means this task is not a request. When it holds a task id,
        /// AddRequestTaskComment adds a reference comment to this task, and after the first save
        /// AddRequestCommentToOtherTask posts a matching comment to that task.
        /// </summary>
        public int OriginalTaskId
        {
            get { return originalTaskId; }
            set
            {
                if (value == originalTaskId) return;
                originalTaskId = value;
                NotifyOfPropertyChange(() => OriginalTaskId);
            }
        }

        /// <summary>
        /// Before a task is loaded, this falls back to the base class. Afterwards it is true when
        /// the task or any comment is not Unchanged. For example, a comment created with NewComment
        /// and confirmed in the editor stays Added, so the result is true.
        /// </summary>
        public override bool HasChanges
        {
            get
            {
                if (TaskDetail == null) return base.HasChanges;
                return TaskDetail.ObjectState != ObjectState.Unchanged || Comments.Any(x => x.ObjectState != ObjectState.Unchanged);
            }
        }


        /// <summary>
        /// Only stores the injected services. Nothing is loaded until LoadData runs.
        /// </summary>
        public TaskDetailsViewModel(IConfiguration configuration,
            IEventAggregator eventAggregator,
            ITokenManager tokenManager,
            ITaskLineService taskService,
            ITaskItemService taskCommentService,
            IDialogHandler dialogHandler,
            IMapper mapper,
            ITaskDetailDialogHandler detailDialogHandler,
            ITaskMailDefaultService mailDefaultService,
            IWLClient whitelabelClient,
            ISettingsHelper settingsHelper,
            IRegistryHandler registryHandler,
            ITaskAttachmentService attachmentService,
            ITaskFollowerService taskFollowerService
            ) : base(configuration, eventAggregator)
        {
            this.tokenManager = tokenManager;
            this.taskService = taskService;
            this.taskCommentService = taskCommentService;
            this.dialogHandler = dialogHandler;
            this.mapper = mapper;
            this.detailDialogHandler = detailDialogHandler;
            this.mailDefaultService = mailDefaultService;
            this.whitelabelClient = whitelabelClient;
            this.settingsHelper = settingsHelper;
            this.registryHandler = registryHandler;
            this.attachmentService = attachmentService;
            this.taskFollowerService = taskFollowerService;
        }


        public override async Task LoadData()
        {
            try
            {
                // The tick counts stored here and in finally feed ShowLoadedTime.
                StartTime = Environment.TickCount;
                ShowBusyIndicator = true;

                #region new 
                // The new-task branch. Id 0 together with state Added later makes SaveTask call
                // CreateTask, and makes AddCommentReply and UploadFiles save the task first.
                if (SelectedTaskId == -1)
                {
                    // Uses group 0 when there is no TaskSetup or it has no TaskGroupId.
                    int defaultTaskGroupId = TaskSetup?.TaskGroupId == null ? 0 : TaskSetup.TaskGroupId.Value;
                    TaskDetail = new TaskLine()
                    {
                        Id = 0,
                        ObjectState = ObjectState.Added,
                        WLOperatorId = WloperatorId,
                        PriorityId = (int)TaskPriority.Normal, //3
                        TaskGroupId = defaultTaskGroupId,
                        StatusId = (int)TaskStatus.New,
                        EmployeeId = EmployeeId,
                        Company = CompanyId,
                        IsNew = false,
                        Description = NewDescription,
                        DescriptionText = string.Empty,
                        Created = DateTime.UtcNow,
                        CreatedUser = tokenManager.GetUsername()
                    };

                    // Departments and mail defaults are loaded only for new tasks, because the
                    // insert-text panel is shown only for them.
                    await LoadDepartments();
                }
                #endregion
                else
                {
                    #region existing task
                    // The existing-task branch. If either fetch fails, errors are shown and the
                    // method returns early. MapDefaults is then skipped, but the finally block
                    // still runs.
                    var response = await taskService.GetTask(WloperatorId, SelectedTaskId, true);

                    if (!response.Success)
                    {
                        ShowErrors(response.Errors, "Get Task");
                        return;
                    }

                    TaskDetail = response.Data;

                    var commentsResponse = await taskCommentService.GetTaskItems(WloperatorId, SelectedTaskId, true);

                    if (!commentsResponse.Success)
                    {
                        ShowErrors(commentsResponse.Errors, "Get Comments");
                        return;
                    }

                    // Runs before the comments are mapped, so the description's list styling is
                    // cleaned up as soon as the task is loaded.
                    ConvertOldLists();

                    Comments = new ObservableCollection<TaskItem>(commentsResponse.Data);
                    MapComments();
                    // Marks the freshly loaded task Unchanged so that it does not count in
                    // HasChanges.
                    TaskDetail.ObjectState = ObjectState.Unchanged;
                    #endregion
                }

                // Runs for both branches once a TaskDetail exists.
                MapDefaults();

            }
            finally
            {
                ShowBusyIndicator = false;
                EndTime = Environment.TickCount;
                ShowLoadedTime();

                // Published on every call, including after a failed fetch, so listeners get the
                // TaskDetail this view model currently holds.
                await EventAggregator.PublishOnUIThreadAsync(new SelectionChangedEvent(TaskDetailMapped, this.GetType()));
                IsFirstLoad = false;
            }
        }

        /// <summary>
        /// Removes the inline list markers `list-style-type:disc;` and `list-style-type:decimal;`
        /// from the description HTML. Only these exact texts, with no spaces, are matched. For
        /// example, `&lt;ul style="list-style-type:disc;"&gt;` becomes `&lt;ul style=""&gt;`. A
        /// null or empty description is left alone.
        /// </summary>
        private void ConvertOldLists()
        {
            if (string.IsNullOrEmpty(TaskDetail?.Description))
            {
                return;
            }

            TaskDetail.Description = TaskDetail.Description.Replace("list-style-type:disc;", "");
            TaskDetail.Description = TaskDetail.Description.Replace("list-style-type:decimal;", "");
        }

        private void MapDefaults()
        {
            // Unknown company ids leave CompanyName as it was.
            if (Companies.ContainsKey(TaskDetail.Company))
            {
                CompanyName = Companies[TaskDetail.Company];
            }

            // If new, default show insert comment text.
            if (TaskDetail.ObjectState == ObjectState.Added)
            {
                ShowInsertText = true;
                EnableInsertTextButton = false;
            }

            // Captured here so that a later change of assignee can be detected at save time.
            originalEmployeeId = TaskDetail.EmployeeId;
            ShowEmailFrom = !string.IsNullOrWhiteSpace(TaskDetail.EmailFrom);

            // The order matters. Read-only state comes first, then the optional company switch,
            // then the request comment, which relies on OriginalTaskId, and last the caption,
            // which relies on SelectedTaskId.
            TaskReadOnly = GetTaskReadOnly();
            AutoChangeCompany();
            AddRequestTaskComment();
            HandleProgramText();

            // Marking the task viewed runs on a background thread so the page load does not wait
            // on that service call.
            var thread = new Thread(SetViewed) { IsBackground = true };
            thread.Start();

        }
        
        private void AutoChangeCompany()
        {
            // The registry value is stored per operator. For operator 7 the key is
            // "Auto_Change_Company_7", and a missing value reads as "0". Only the exact text
            // "True" turns switching on.
            string autoChangeSetting = registryHandler.GetValue(string.Format("Auto_Change_Company_{0}",WloperatorId),"0");

            if (autoChangeSetting != "True") return;
            // Switches only when the task belongs to a company other than the current one. The
            // switch goes through ChangeCompanyEvent.
            if (TaskDetail.Company == CompanyId) return;

            ChangeCustomer();
            
        }

        /// <summary>
        /// Clears the new flag only for a loaded, unchanged task that is assigned to the current
        /// employee and whose IsNew is true. A new task is Added, so it never qualifies. The local
        /// flag is cleared only after the service reports success.
        /// </summary>
        private async void SetViewed()
        {
            if (TaskDetail.ObjectState != ObjectState.Unchanged) return;
            
            if (!(TaskDetail.EmployeeId == EmployeeId))
            {
                return;
            }
            
            if (!TaskDetail.IsNew.HasValue)
            {
                return;
            }
            
            if (!TaskDetail.IsNew.Value)
            {
                return;
            }

            var response = await taskService.SetTaskViewed(WloperatorId, TaskDetail.Id);
            

            if (!response.Success)
            {
                return;
            }
            TaskDetail.IsNew = false;
        }

        // If employee has changed
        public void HandleTaskAssigned()
        {
            // Does nothing unless the assignee differs from originalEmployeeId. The newest unsaved
            // comment by Created receives the new assignee as SentTo. If there is no unsaved
            // comment, a fixed "The task is assigned" comment is added instead.
            if (TaskDetail.EmployeeId == originalEmployeeId) return;

            var newComment = Comments.Where(x => x.ObjectState == ObjectState.Added)
                    .OrderByDescending(x => x.Created)
                    .FirstOrDefault();

            // The new assignee has to be in Employees. If not, no comment is touched and no
            // follower is created.
            var taskEmployee = Employees
                   .Where(x => x.Id == TaskDetail.EmployeeId)
                   .FirstOrDefault();

            if(taskEmployee == null) // because not added yet
            {
                return;
            }

            // No unsaved comment exists, so one is created with the next temporary id. SentTo
            // prefers the employee's Login and falls back to Name when Login is blank.
            if (newComment == null)
            {
                Comments.Add(new TaskItem()
                {
                    Id = newCommentIds,
                    WLOperatorId = WloperatorId,
                    TaskId = TaskDetail.Id,
                    ObjectState = ObjectState.Added,
                    Comment = "The task is assigned",
                    CommentText = "The task is assigned",
                    SentTo = string.IsNullOrWhiteSpace(taskEmployee.Login) ? taskEmployee.Name : taskEmployee.Login,
                    CreatedUser = tokenManager.GetUsername(),
                    Created = DateTime.Now
                });

                newCommentIds--;
            }
            else
            {
                // An unsaved comment already exists, so it is reused as the assignment note
                // instead of adding a second one.
                newComment.SentTo = string.IsNullOrWhiteSpace(taskEmployee.Login) ? taskEmployee.Name : taskEmployee.Login;
            }

            // The new assignee is registered as a follower. This call is not awaited and its
            // result is not checked. For a task not yet saved, SaveTask registers it after the save.
            if (TaskDetail.Id > 0)
                taskFollowerService.CreateFollower(WloperatorId, TaskDetail.Id, TaskDetail.EmployeeId);
        }

        /// <summary>
        /// When the mail-default fetch fails, the method returns quietly. allMailDefaults,
        /// MailDefaults and SelectedDepartment then keep their earlier values, which are empty
        /// lists and null on first load.
        /// </summary>
        private async Task LoadDepartments()
        {
            Departments = await whitelabelClient.GetDepartments();

            var mailDefaultResponse = await mailDefaultService.GetMailDefaults(WloperatorId);
            if (!mailDefaultResponse.Success)
            {
                return;
            }
            allMailDefaults = mailDefaultResponse.Data;

            // Shows only the templates for the employee's department, sorted by MailSubject.
            MailDefaults = allMailDefaults
                .Where(x => x.DepartmentID == employeeDepartment)
                .OrderBy(x => x.MailSubject)
                .ToList();


            // Stays null when no department matches employeeDepartment.
            SelectedDepartment = Departments
                .Where(x => x.ID == employeeDepartment)
                .FirstOrDefault();
        }

        /// <summary>
        /// Returns false only when SaveTask fails. The finally block always refreshes the task
        /// list, even after a failed save.
        /// </summary>
        public override async Task<bool> SaveData()
        {
            try
            {
                StartTime = Environment.TickCount;
                ShowBusyIndicator = true;

                bool taskSaved = await SaveTask();
                
                if (!taskSaved)
                {
                    return false;
                }

                // The caption is refreshed because SaveTask may have turned SelectedTaskId from -1
                // into a real id.
                HandleProgramText();

                if (TaskSetup != null && TaskSetup.AutoCloseOnSave)
                {
                    CloseProgram();
                }

                return true;
            }
            finally
            {
                ShowBusyIndicator = false;

                EndTime = Environment.TickCount;
                ShowLoadedTime();

                RefreshByViewModel(nameof(TaskListViewModel));
            }
        }

        private async Task<bool> SaveTask()
        {

            // A task assigned to someone else is flagged as new, so that assignee sees it as
            // unread until SetViewed clears the flag.
            if (!(TaskDetail.EmployeeId == EmployeeId))
            {
                TaskDetail.IsNew = true;
            }

            // Must be computed before HandleTaskAssigned runs and before originalEmployeeId is
            // updated below. Without an id, HandleTaskAssigned cannot create the follower itself.
            // For example, a new task (Id 0) assigned to employee 12, who is listed in Employees,
            // gives true here, and the follower is created once the server returns the id.
            bool followerPending = TaskDetail.Id == 0 && TaskDetail.EmployeeId != originalEmployeeId
                && Employees.Any(x => x.Id == TaskDetail.EmployeeId);

            // Runs before the comment lists are built, so that the assignment comment it may add
            // or change is sent with this save.
            HandleTaskAssigned();
            // The plain-text copy is derived from the HTML description on every save.
            TaskDetail.DescriptionText = detailDialogHandler.NormalizeHtml(TaskDetail.Description);

            if (TaskDetail.Description == null)
            {
                TaskDetail.Description = string.Empty;
            }

            var newComments = Comments.Where(x => x.ObjectState == ObjectState.Added).ToList();

            // Resets the temporary negative ids to 0 on the comments themselves, so the server
            // assigns real ids. If the save fails, these comments stay in Comments with Id 0 and
            // their Added state.
            newComments.ForEach(comment => comment.Id = 0);

            // Includes both Added and Modified comments, because any state other than Unchanged is
            // sent.
            var commentsToUpdate = Comments.Where(x => x.ObjectState != ObjectState.Unchanged).ToList();
            ResponseDTO<TaskUpdateResponse> response;
            // A positive id means the task already exists on the server and is updated. Id 0 means
            // it is created.
            if (TaskDetail.Id > 0)
            {
                response = await taskService.UpdateTask(WloperatorId, TaskDetail, commentsToUpdate, true);   
            }
            else
            {
                response = await taskService.CreateTask(WloperatorId, TaskDetail, commentsToUpdate.ToList());
            }

            if (!response.Success)
            {
                ShowErrors(response.Errors, "Save Task");
                return false;
            }

            // The server copy replaces the local task. Its id becomes SelectedTaskId, so a new
            // task now counts as existing for later saves.
            TaskDetail = response.Data.Task;
            SelectedTaskId = response.Data.Task.Id;
            TaskDetail.ObjectState = ObjectState.Unchanged;
            if (followerPending)
                taskFollowerService.CreateFollower(WloperatorId, TaskDetail.Id, TaskDetail.EmployeeId);
            // The saved assignee becomes the baseline, so the next HandleTaskAssigned call sees no
            // change.
            originalEmployeeId = TaskDetail.EmployeeId;
            // The comments that were sent are removed and the server's returned comments are
            // appended in their place, which leaves no duplicate local copies.
            commentsToUpdate.ForEach(x => Comments.Remove(x));
            response.Data.Comments.ForEach(x => {
                x.ObjectState = ObjectState.Unchanged;
                Comments.Add(x);
            });

            // Fills in request-status names and the column flags for the refreshed list.
            MapComments();

            // Posts the reference comment back to the original task. Its own flag keeps this to
            // once.
            if (OriginalTaskId > 0)
            {
                await AddRequestCommentToOtherTask();
            }

            return true;
        }

        public void CommentClick(TaskItem comment)
        {
            // Opens the editor on an existing comment. Whether it can be edited is decided inside
            // AddCommentReply.
            AddCommentReply(comment);
        }

        public void NewComment()
        {
            // Built with the next temporary id. It only joins Comments if the editor returns
            // edited, inside AddCommentReply.
            var newComment = new TaskItem() 
            {
                Id = newCommentIds, WLOperatorId = WloperatorId,
                TaskId = SelectedTaskId,
                ObjectState = ObjectState.Added,
                Comment = string.Empty,
                CommentText = string.Empty,
                CreatedUser = tokenManager.GetUsername(),
                Created = DateTime.Now
            };
            newCommentIds -= 1;
            AddCommentReply(newComment);
        }

        public void NewCommentEmailFrom(TaskItem parentTaskItem)
        {
            // Starts a reply addressed to the sender of the parent comment. The parent's text is
            // passed on so the editor can show it.
            var newComment = new TaskItem()
            {
                Id = newCommentIds, WLOperatorId = WloperatorId,
                TaskId = SelectedTaskId,
                ObjectState = ObjectState.Added,
                Comment = string.Empty,
                CommentText = string.Empty,
                EmailTo = parentTaskItem.EmailFrom,
                CreatedUser = tokenManager.GetUsername(),
                Created = DateTime.Now
            };
            newCommentIds -= 1;
            AddCommentReply(newComment, parentTaskItem.Comment);
        }

        private async void AddCommentReply(TaskItem comment, string parentItemComment = null)
        {
            // A brand-new task is saved first, so the comment editor works with a task that has a
            // server id. The result of that save is not checked.
            if(TaskDetail.ObjectState == ObjectState.Added && TaskDetail.Id == 0)
            {
                await SaveData(); 
            }

            bool isReadyOnly = GetCommentReadOnly(comment);
            bool bEmailSend = false;
            string subject = null;
            string fromEmail = TaskDetail.EmailSentTo;
            string toEmail = comment.EmailTo;
            string editText = comment.Comment;
            string taskDescription = null;
            bool isEmailFromSet = !string.IsNullOrWhiteSpace(comment.EmailTo);

            // The subject is set only once the task has an id. For example, task 42 named
            // "Printer" gives "Opgave:42 Printer".
            if (SelectedTaskId > 0)
                subject = "Opgave:" + SelectedTaskId.ToString() + " " + TaskDetail.Name;

            // Sender precedence is TaskSetup.SenderForTask, then the task's EmailSentTo, then
            // DefaultSenderForTask.
            if (!string.IsNullOrWhiteSpace(TaskSetup?.SenderForTask))
            {
                fromEmail = TaskSetup.SenderForTask;
            }

            if (string.IsNullOrWhiteSpace(fromEmail))
            {
                fromEmail = DefaultSenderForTask;
            }

            // When the comment has no recipient, the last address used in the thread is taken.
            // Ordering by Id puts saved comments, which have positive ids, ahead of unsaved
            // negative ones.
            var lastEmailToComment = Comments
                .Where(x => !string.IsNullOrWhiteSpace(x.EmailTo))
                .OrderByDescending(x => x.Id)
                .FirstOrDefault();

            if (lastEmailToComment != null && string.IsNullOrEmpty(toEmail))
            {
                toEmail = lastEmailToComment.EmailTo;
            }

            // For a comment that is not a reply and a task that came in by email, the task's
            // sender becomes the recipient, replacing any earlier choice. The description is
            // attached only for users who lack the followups function.
            if (parentItemComment == null && !string.IsNullOrEmpty(TaskDetail.EmailFrom))
            {
                toEmail = TaskDetail.EmailFrom;

                if (!tokenManager.ValidateEmployeeAccessToFunction((int)SystemProgramFunctionEnum.TaskSystemShowFollowups))
                {
                    taskDescription = TaskDetail.Description;
                }
            }

            // The editor dialog may change toEmail, editText and bEmailSend through ref. Its
            // return value tells whether the text was confirmed.
            bool edited = detailDialogHandler.EditText(TaskDetail.Company, subject, ref toEmail, fromEmail,
                Translation.GetTranslation("Comment"), isReadyOnly, ref editText, false, taskDescription, null, parentItemComment, ref bEmailSend, SelectedTaskId, "Tasks", false);

            // In read-only mode the dialog is only for viewing, so nothing is copied back.
            if (isReadyOnly) return;

            if (!edited)
            {
                return;
            }

            comment.Comment = editText;
            comment.CommentText = detailDialogHandler.NormalizeHtml(editText);

            // A new comment is added only once, matched by its temporary id, so editing the same
            // unsaved comment again does not duplicate it.
            if (comment.ObjectState == ObjectState.Added && !Comments.Any(x => x.Id == comment.Id))
            {
                Comments.Add(comment);
            }


            // An inserted comment stays Added. Only a loaded comment moves to Modified.
            comment.ObjectState = comment.ObjectState == ObjectState.Unchanged ?
                ObjectState.Modified : comment.ObjectState;

            if (bEmailSend)
            {
                // The address that was actually used is recorded, and the task and comments are
                // saved at once.
                comment.EmailTo = toEmail;

                await SaveData();
            }
        }

        // New comment with selected task employee as "to" employee
        public void ReplyComment()
        {
            // Uses the newest comment by Created. With no comments, nothing happens.
            var lastestComment = Comments.OrderByDescending(x => x.Created).FirstOrDefault();
            if(lastestComment == null)
            {
                return;
            }
         

            // The author is looked up by matching Login to CreatedUser. A result of 0 is the int
            // default from FirstOrDefault and means no employee matched.
            var createdUserId = Employees.Where(x => x.Login == lastestComment.CreatedUser)
                .Select(x => x.Id).FirstOrDefault();
            if (createdUserId == 0)
            {
                return;
            }

            // Reassigning here makes the next save add the assignment note and the follower
            // through HandleTaskAssigned.
            TaskDetail.EmployeeId = createdUserId;

            NewComment();
        }

        /// <summary>
        /// A comment can be edited by its author, or by anyone with either the
        /// edit-others'-comments function or the update-task function. All other users only view
        /// it.
        /// </summary>
        private bool GetCommentReadOnly(TaskItem comment)
        {
            string username = tokenManager.GetUsername();

            // You can always edit your own comment 
            if (comment?.CreatedUser == username) return false;

            // You can comment on all tasks and edit comments made by others
            bool otherEmployeesComments = tokenManager.ValidateEmployeeAccessToFunction((int)SystemProgramFunctionEnum.TaskSystemEditOtherEmployeesComments);
            if (otherEmployeesComments) return false;

            // If you have access to edit all tasks, comments are editanle 
            bool editAllTasks = tokenManager.ValidateEmployeeAccessToFunction((int)SystemProgramFunctionEnum.TaskSystemUpdateTask);
            if (editAllTasks) return false;

            return true;
        }

        /// <summary>
        /// The same rule as for comments, applied to the task: the creator, or holders of the
        /// edit-others'-tasks or update-task function, may edit. It is evaluated only in
        /// MapDefaults.
        /// </summary>
        private bool GetTaskReadOnly()
        {
            string username = tokenManager.GetUsername();

            if (TaskDetail.CreatedUser == username) return false;

            // With this access you can edit tasks made by other employees
            bool otherEmployeesTasks = tokenManager.ValidateEmployeeAccessToFunction((int)SystemProgramFunctionEnum.TaskSystemEditOtherEmployeesTasks);
            if (otherEmployeesTasks) return false;

            // If you have access to edit all tasks, tasks are editanle 
            bool editAllTasks = tokenManager.ValidateEmployeeAccessToFunction((int)SystemProgramFunctionEnum.TaskSystemUpdateTask);
            if (editAllTasks) return false;

            return true;
        }

        public async Task OpenTask(int taskId)
        {
            // Passes TaskStatuses along so the page that opens can reuse them.
            var supportData = new OpenTaskSupportData() { TaskId = taskId, TaskStatuses = TaskStatuses };
            await EventAggregator.PublishOnUIThreadAsync(new OpenPageEvent(typeof(TaskDetailsViewModel), supportData));
        }

        private void ShowErrors(List<ErrorDTO> apiErrors, string message)
        {
            // Builds a dialog entry keyed by the message. Each API error code is shown by its
            // ErrorCode enum name, or as the plain number if the enum does not define that value.
            var errors = new Dictionary<string, List<Error>>()
            {
                {message,
                 apiErrors.Select(x => new Error(((ErrorCode)x.ErrorCode).ToString(), x.Message)).ToList()
                }
            };
            dialogHandler.ShowErrors(errors);
        }

        /// <summary>
        /// Marks every comment Unchanged, so it may only run right after a load or a save. Calling
        /// it at any other time would drop pending edits from HasChanges and from the next save.
        /// </summary>
        private void MapComments()
        {
            foreach (var comment in Comments)
            {
                // The request status name comes from TaskStatuses. It becomes null when no status
                // has that id.
                if (comment.RequestTaskStatusId.HasValue) 
                    comment.RequestTaskStatus = TaskStatuses.Where(x => x.Id == comment.RequestTaskStatusId.Value).FirstOrDefault()?.Name;

                // Load comment text if null
                if (!string.IsNullOrWhiteSpace(comment.Comment) && string.IsNullOrWhiteSpace(comment.CommentText))
                {
                    comment.CommentText = detailDialogHandler.NormalizeHtml(comment.Comment);
                }

                comment.ObjectState = ObjectState.Unchanged;
            }

            // These two flags control whether the request-status and email-from columns are shown.
            ShowReqeustTaskStatus = Comments.Any(x => x.RequestTaskStatusId.HasValue);
            ShowCommentEmailFrom = Comments.Any(x => !string.IsNullOrWhiteSpace(x.EmailFrom));  
        }

        public async void KeyCommand(ActionExecutionContext aec)
        {
            if (aec.EventArgs is System.Windows.Input.KeyEventArgs)
            {
                var key = aec.EventArgs as System.Windows.Input.KeyEventArgs;
                // The Control bit only has to be set, so Ctrl+Shift+S also saves. Every other key
                // is ignored.
                if (key.Key == System.Windows.Input.Key.S && (key.KeyboardDevice.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
                {
                    await SaveData();
                    return;
                }
                
            }
        }

        public override void Handle(OnRibbonComboValueChangedEvent message)
        {
            // Ribbon events from other programs are ignored. The column name and value are handed
            // to ObjectManipulator.SetPropertyValue together with TaskDetail.
            if (message.ProgramId != (int)SystemProgramEnum.TaskSystem) return;
            ObjectManipulator.SetPropertyValue(TaskDetail, message.ColumnName, message.Value);

            // When the company changes, its display name is refreshed, but only for known company
            // ids.
            if (message.ColumnName == "Company" && Companies.ContainsKey(TaskDetail.Company))
            {
                CompanyName = Companies[TaskDetail.Company];
            }
        }

        public void ChangeCustomer()
        {
            if (ChangeCompanyEvent is null)
            {
                return;
            }
            ChangeCompanyEvent(TaskDetail.Company);
        }

        public void AssignTaskCurrent()
        {
            // Only sets the assignee. The assignment note and the follower come at save time
            // through HandleTaskAssigned.
            TaskDetail.EmployeeId = EmployeeId;
        }

        private void HandleProgramText()
        {
            // The test marker is detected without regard to case. For example, "Tasks (test)"
            // counts as test.
            bool isTest = ProgramDefinition.ProgramName.ToUpper().Contains("(TEST)");

            // A new task shows the translated "New Task", plus " (TEST)" in a test program. An
            // existing task shows the translated program name and its id, for example "Tasks: 42".
            string programState = SelectedTaskId == -1 ? Translation.GetTranslation("New Task") + (isTest ? " (TEST)" : "") :
                Translation.GetTranslation(ProgramDefinition.ProgramName) + $": {SelectedTaskId}" ;
                
            ChangeProgramText(programState);
        }

        private void AddRequestTaskComment()
        {
            // Skipped when this task is not a request, and after the comment has already been
            // added once.
            if (OriginalTaskId == -1) return;
            if (ownRequestCommentAdded) return;

            // The comment points back through RequestTaskId. Its TaskId is 0 for a task that is
            // not saved yet.
            Comments.Add(new TaskItem()
            {
                Id = newCommentIds,
                WLOperatorId = WloperatorId,
                TaskId = TaskDetail.Id,
                ObjectState = ObjectState.Added,
                Comment = "Forespørgsel til task " + OriginalTaskId.ToString(),
                CommentText = "Forespørgsel til task " + OriginalTaskId.ToString(),
                RequestTaskId = OriginalTaskId,
                CreatedUser = tokenManager.GetUsername(),
                Created = DateTime.Now
            });

            ownRequestCommentAdded = true;
            newCommentIds -= 1;
        }
 
        /// <summary>
        /// Creates the comment in the original task directly through the service rather than
        /// through Comments. The flag is set whatever the service returns, so it is never retried.
        /// </summary>
        private async Task AddRequestCommentToOtherTask()
        {
            if(OriginalTaskId == -1)
            {
                return;
            }

            if (otherRequestCommentAdded)
            {
                return;
            }

            TaskItem comment = new TaskItem()
            {
                Id = newCommentIds,
                WLOperatorId = WloperatorId,
                TaskId = OriginalTaskId,
                ObjectState = ObjectState.Added,
                Comment = "Forespørgsel sendt. Task " + TaskDetail.Id.ToString(),
                CommentText = "Forespørgsel sendt. Task " + TaskDetail.Id.ToString(),
                RequestTaskId = TaskDetail.Id
            };

            newCommentIds -= 1;

            await taskCommentService.CreateTaskItem(WloperatorId, comment);
            otherRequestCommentAdded = true;
        }

        public void DepartmentChanged()
        {
            // With no department selected, the template list is emptied.
            if (SelectedDepartment == null)
            {
                MailDefaults = new List<TaskMailDefaultSimpleDTO>();
                return;
            }

            MailDefaults = allMailDefaults
                .Where(x => x.DepartmentID == SelectedDepartment.ID)
                .OrderBy(x => x.MailSubject)
                .ToList();

            // Preselects the first template, or null when the department has none.
            SelectedMailDefault = MailDefaults.FirstOrDefault();
        }

        /// <summary>
        /// Opens the description editor. The sender is the task's EmailFrom or
        /// DefaultSenderForTask, and the subject appears only once the task has an id.
        /// </summary>
        public async void ShowTaskDetail()
        {
            if (TaskDetail == null)
                return;

            string editText = TaskDetail?.Description;

            bool bEmailSend = false;
            string subject = null;
            string toEmail = string.Empty;

            string fromemail = TaskDetail.EmailFrom;

            if(string.IsNullOrEmpty(fromemail))
            {
                fromemail = DefaultSenderForTask;
            }

            if (TaskDetail.Id > 0)
                subject = Translation.GetTranslation("Task") + ": " + TaskDetail.Id.ToString();

            // Starts with the task's sender as recipient. Below, the address of the most recently
            // edited saved comment replaces it.
            if (!string.IsNullOrEmpty(TaskDetail.EmailFrom))
            {
                toEmail = TaskDetail.EmailFrom;
            }

            // Only saved comments (Id > 0) count here, ordered by LastEdit rather than by Id.
            var lastToEmail = Comments
                .Where(x => x.Id > 0 && !string.IsNullOrEmpty(x.EmailTo))
                .OrderByDescending(x => x.LastEdit)
                .FirstOrDefault()?.EmailTo;

            if (!string.IsNullOrEmpty(lastToEmail))
            {
                toEmail = lastToEmail;
            }

            


            bool edited = detailDialogHandler.EditText(TaskDetail.Company, subject, ref toEmail, fromemail, 
                Translation.GetTranslation("Comment"), TaskReadOnly, ref editText, false, TaskDetail.Description,
                null,null, ref bEmailSend, TaskDetail.Id, "Tasks", true);

            // Read-only users can view the description, but their changes are never applied.
            if (TaskReadOnly)
            {
                return;
            }

            if (!edited)
            {
                return;
            }

            TaskDetail.Description = editText;
            TaskDetail.DescriptionText = detailDialogHandler.NormalizeHtml(editText);

            if (bEmailSend)
            {
                // Records where the description was mailed and saves right away.
                TaskDetail.EmailSentTo = toEmail;
                await SaveData();
            }
        }

        public void MailDefaultChanged()
        {
            EnableInsertTextButton = SelectedDepartment != null && SelectedMailDefault != null;
        }

        /// <summary>
        /// Inserts the selected template into the description. Yes replaces the existing text, No
        /// appends, and Cancel aborts. For example, "&lt;p&gt;A&lt;/p&gt;" with No becomes
        /// "&lt;p&gt;A&lt;/p&gt;&lt;br/&gt;" followed by the template.
        /// </summary>
        public void InsertTextClicked()
        {
            if(SelectedMailDefault == null)
            {
                return;
            }

            bool hasDescData = !string.IsNullOrEmpty(TaskDetail.Description);
            string descData = TaskDetail.Description;
            if (hasDescData)
            {
                DialogResult messageBoxResult = RadMessageBox.Show(Translation.GetTranslation("Overide existing task description?"), Translation.GetTranslation("Tasks"),
                        MessageBoxButtons.YesNoCancel, RadMessageIcon.Question);

                if (messageBoxResult == DialogResult.Yes)
                {
                    hasDescData = false;
                    descData = string.Empty;
                }
                else if (messageBoxResult == DialogResult.Cancel)
                {
                    return;
                }
            }

            if (hasDescData)
            {
                descData += "<br/>";
            }

            descData += SelectedMailDefault.MailText;
            // Each placeholder token is replaced with a value from settingsHelper. Only the exact
            // token texts are matched, and tokens not listed here remain in the description.
            descData = descData.Replace("<%PROGRAM_VERSION%>", settingsHelper.GetRunningVersionStr());
            descData = descData.Replace("<%WINDOWS_VERSION%>", settingsHelper.GetBuildVersion());
            descData = descData.Replace("<%WHITELABEL_NAME%>", settingsHelper.GetWhitelabelName());
            descData = descData.Replace("<%WHITELABEL_ID%>", settingsHelper.GetWhitelabelId().ToString());
            descData = descData.Replace("<%EMPLOYEE_EMAIL%>", settingsHelper.GetLoggedInEmail());
            descData = descData.Replace("<%EMPLOYEE_ID%>", settingsHelper.GetLoggedInId().ToString());
            descData = descData.Replace("<%EMPLOYEE_NAME%>", settingsHelper.GetLoggedInName().ToString());
            descData = descData.Replace("<%COMPANY_NAME%>", settingsHelper.GetCurrentCompanyName());
            descData = descData.Replace("<%COMPANY_ID%>", settingsHelper.GetCurrentCompanyId().ToString());

            TaskDetail.Description = descData;
        }

        public async void OpenFiles()
        {
            // Multiple files can be selected. Cancelling or selecting nothing uploads nothing.
            using (OpenFileDialog openFileDialog = new OpenFileDialog())
            {
                openFileDialog.Filter = "All files (*.*)|*.*";
                openFileDialog.FilterIndex = 2;
                openFileDialog.RestoreDirectory = true;
                openFileDialog.Multiselect = true;
                if (!(openFileDialog.ShowDialog() == DialogResult.OK))
                {
                    return;
                }

                if (openFileDialog.FileNames.Length == 0)
                {
                    return;
                }

                await UploadFiles(openFileDialog.FileNames.ToList());
            }
        }

        public async Task UploadFiles(List<string> paths)
        {
            // A new task is saved first so the attachments have a task id. Nothing is uploaded if
            // that save fails.
            if (TaskDetail.ObjectState == ObjectState.Added)
            {
                bool saved = await SaveData();
                if (!saved)
                {
                    return;
                }
            }   

            Dictionary<string, List<Error>> errors = new Dictionary<string, List<Error>>();

            foreach (var path in paths)
            {
                // Files that another process holds open are skipped without any error message.
                bool locked = IsFileLocked(path);
                if (locked)
                {
                    continue;
                }

                string fileName = Path.GetFileName(path);
                ResponseDTO<int> response = await attachmentService.CreateAttachment(WloperatorId, TaskDetail.Id, path);
                if (!response.Success)
                {
                    // Upload failures are collected by file name and shown together in one dialog
                    // after the loop.
                    errors.Add(fileName, response.Errors.Select(x => new Error(((ErrorCode)x.ErrorCode).ToString(), x.Message)).ToList());
                    continue;
                }

                AddFileAttachmentEvent(response.Data, fileName);
            }

            if (errors.Any())
            {
                dialogHandler.ShowErrors(errors);
                return;
            }
        }

        /// <summary>
        /// Tests whether the file can be opened for reading with no sharing. An IOException counts
        /// as locked. A file that does not exist counts as not locked.
        /// </summary>
        private bool IsFileLocked(string path)
        {
            if (!File.Exists(path)) return false;
            FileInfo fileInfo = new FileInfo(path);
            { 
                FileStream stream = null;
                try
                {
                    stream = fileInfo.Open(FileMode.Open, FileAccess.Read, FileShare.None);
                }
                catch (IOException)
                {
                    return true;
                }
                finally
                {
                    if (stream != null)
                        stream.Close();
                }

                //file is not locked
                return false;
            }
        }

        public async void CreateNewTask()
        {
            // Opens a new task page whose description is the selected comment's text, so
            // SelectedComment has to be set first.
            var supportData = new OpenTaskSupportData()
            {
                TaskId = -1,
                TaskStatuses = TaskStatuses,
                NewDescription = SelectedComment.Comment
            };
            await EventAggregator.PublishOnUIThreadAsync(new OpenPageEvent(typeof(TaskDetailsViewModel), supportData));
        }

        public override Task HandleLoadCompleted(int programId, int companyId)
        {
            // Load notices for other programs are ignored. When ProgramDefinition is null, every
            // notice is accepted.
            if (ProgramDefinition != null && programId != ProgramDefinition.ProgramId)
            {
                return Task.CompletedTask;
            }

            CompanyId = companyId;

            return Task.CompletedTask;
        }



    }
}
