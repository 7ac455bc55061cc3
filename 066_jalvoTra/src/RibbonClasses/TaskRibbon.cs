/*
 * Handles the ribbon commands for task list and task detail windows. Each command acts on the task
 * selected in the active MDI child (TaskListView or TaskDetailsView) and calls task, follower and
 * TFS services. These services are resolved lazily from IOC.diContainer or pre-filled through
 * DIContainer. Setting EventAggregator subscribes the ribbon to SelectionChangedEvent and
 * LoadCompletedEvent. A selection change copies the task into the view and the ribbon, and a load
 * completion refreshes the buttons. SetButtonStates decides which commands show, based on the
 * selection, a registry value and the employee's function rights.
 */
using Events;
using Autofac;
using ApiClients.TFSSyncAPI;
using AutoMapper;
using AutoMapper.Configuration;
using Caliburn.Micro;
using CommonDTO;
using DependencyInjection;
using jalvoTra.Interfaces;
using System.Windows.Forms;
using System.Collections.Generic;
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using System.Data;
using Telerik.WinControls;
using TaskService.Contracts;
using TaskService.Contracts.DTOs;
using TaskService.Contracts.Enums;
using TaskSystem;
using TaskSystem.Interfaces;
using TaskSystem.Interfaces.Services;
using TaskSystem.Models;
using TaskSystem.Presentation;
using TaskSystem.ViewModels;
using WebOrderModel;
using WPFDialogs.Interfaces;
using WPFDialogs.Presentation;

namespace jalvoTra.RibbonClasses
{
    public class TaskRibbon : RibbonClass, IEventAggregatorHandler, IAutofacRibbon, IHandle<SelectionChangedEvent>, IHandle<LoadCompletedEvent>
    {
        private IEventAggregator _eventAggregator = null;

        private ILifetimeScope _dIContainer = null;

        private ITaskFollowerService taskFollowerService = null;
        private ITaskLineService taskService = null;
        private IDialogHandler dialogHandler = null;
        private IOpenProgramHandler programHandler = null;
        private ITaskDetailDialogHandler taskDetailDialogHandler = null;
        private ITFSTaskService tfsSync = null;
        private IRegistryHandler registryHandler = null;

        /// <summary>
        /// Program IDs whose LoadCompletedEvent triggers a button refresh. The ID 1400 is also used
        /// in FollowTask to find open detail windows.
        /// </summary>
        private List<int> accpetedPrograms = new List<int> { 1394, 1399, 1400 };
        /// <summary>
        /// View model types whose SelectionChangedEvent this ribbon accepts; events from other
        /// types are ignored.
        /// </summary>
        private List<Type> accpetedTypes = new List<Type> { typeof(TaskDetailsViewModel), typeof(TaskListViewModel) };

        /// <summary>
        /// Nothing runs while DisableEvent is set. The command name is trimmed before matching, and
        /// names not listed here are ignored. Because this is async void, exceptions from the
        /// awaited commands are not returned to the caller.
        /// </summary>
        public override async void OnCommand(MyjalvoTraRibbon command)
        {
            if (DisableEvent)
                return;

            string sCommand = command.Command.Trim();
            switch (sCommand)
            {
                case "RequestAnswer":
                    RequestAnswer();
                    break;
                case "FindByTaskId":
                    FindTaskById();
                    break;
                case "FollowTask":
                    await FollowTask();
                    break;
                case "SendEmailLink":
                    SendEmailLink();
                    break;
                case "ClearReminder":
                    await ClearReminder();
                    break;
                case "MakeCall":
                    MakeCall();
                    break;
                case "ForceGetAll":
                    ForceGetAll();
                    break;
                case "SyncTFS":
                    await SyncTFS();
                    break;
                case "OpenTFS":
                    OpenTFS();
                    break;
                case "UseNewTask":
                    UseNewTask();
                    break;
                case "CheckTFSTask":
                    CheckTFSTask();
                    break;
            }
        }

        /// <summary>
        /// Each service property resolves from the global container on first use, unless the
        /// DIContainer setter already filled the field.
        /// </summary>
        public IOpenProgramHandler ProgramHandler
        {
            get
            {
                if (programHandler == null)
                {
                    programHandler = IOC.diContainer.Resolve<IOpenProgramHandler>();
                }
                return programHandler;
            }
        }

        public ITaskLineService TaskService
        {
            get
            {
                if (taskService == null)
                {
                    taskService = IOC.diContainer.Resolve<ITaskLineService>();
                }
                return taskService;
            }
        }

        public ITaskFollowerService TaskFollowerService
        {
            get
            {
                if (taskFollowerService == null)
                {
                    taskFollowerService = IOC.diContainer.Resolve<ITaskFollowerService>();
                }
                return taskFollowerService;
            }
        }

        public IDialogHandler DialogHandler
        {
            get
            {
                if (dialogHandler == null)
                {
                    dialogHandler = IOC.diContainer.Resolve<IDialogHandler>();
                }
                return dialogHandler;
            }
        }

        public ITaskDetailDialogHandler TaskDetailDialogHandler
        {
            get
            {
                if (taskDetailDialogHandler == null)
                {
                    taskDetailDialogHandler = IOC.diContainer.Resolve<ITaskDetailDialogHandler>();
                }
                return taskDetailDialogHandler;
            }
        }

        public ITFSTaskService TFSSyncService
        {
            get
            {
                if (tfsSync == null)
                {
                    tfsSync = IOC.diContainer.Resolve<ITFSTaskService>();
                }
                return tfsSync;
            }
        }

        public IRegistryHandler RegistryHandler
        {
            get
            {
                if (registryHandler == null)
                {
                    registryHandler = IOC.diContainer.Resolve<IRegistryHandler>();
                }
                return registryHandler;
            }
        }

        public override bool HasCustomSearch => true;

        /// <summary>
        /// Refreshes the current program's window with the force-all reason.
        /// </summary>
        private void ForceGetAll()
        {
            RadMain.Instance.Currentprogram.MdiChild.OnRefresh(ipoRefreshReason.IsForceAll);
        }

        /// <summary>
        /// Reads Company and Id from SelectedRow. The body is HTML: the subject, then an anchor to
        /// WlRemoteLink + ":task=" + id with the ID as its text, then the same link as plain text.
        /// For example, Id 42 gives a link ending in ":task=42".
        /// </summary>
        private void SendEmailLink()
        {
            var mailSender = new frmRadSendMail();
            mailSender.programname = "Tasks SendEmailLink";
            mailSender.Owner = RadProgram.MdiChild;
            string subject = "Please look at this task - " + Helper.GetCompanyName((int)SelectedRow["Company"]);
            string id = SelectedRow["Id"].ToString();
            string linkUrl = Helper.WlRemoteLink + ":task=" + id;
            mailSender.body = subject + "\r\n\r\n\r\n<div><a href='" + linkUrl + "'>" + id + "</a></div></br><div>" + linkUrl + "</div></br>";
            mailSender.From = Helper.loginResult.UserLogin.Login;
            mailSender.Subject = subject;
            mailSender.ShowDialog();
        }

        /// <summary>
        /// Asks for confirmation first. The local ReminderDate and its enabled flag are cleared
        /// only after the service reports success. Errors are shown grouped under "Clear Reminder".
        /// </summary>
        private async System.Threading.Tasks.Task ClearReminder()
        {
            if (SelectedTask == null)
                return;

            DialogResult choice = RadMessageBox.Show(Translations.Translation.GetTranslation("Are you sure you want to clear reminder date ?"), RadProgram.MdiChild.Text, MessageBoxButtons.YesNo, RadMessageIcon.Question);
            if (choice != DialogResult.Yes)
            {
                return;
            }

            CommonDTO.ResponseDTO response = await TaskService.DeleteReminder(Helper.WLOperatorID, SelectedTask.Id);
            if (!response.Success)
            {
                Dictionary<string, List<Error>> errors = new Dictionary<string, List<Error>>() { { "Clear Reminder", response.Errors.Select(x => new Error(x.ErrorCode.ToString(), x.Message)).ToList() } };
                DialogHandler.ShowErrors(errors, null);
                return;
            }

            SelectedTask.ReminderDate = null;
            SelectedTask.ReminderDateEnabled = false;
        }

        /// <summary>
        /// Opens a new task detail (TaskId -1) and links it to the selected task through
        /// OriginalTaskId.
        /// </summary>
        private void RequestAnswer()
        {
            if (SelectedTask == null)
                return;
            OpenTaskSupportData supportData = new OpenTaskSupportData()
            {
                TaskId = -1,
                OriginalTaskId = SelectedTask.Id,
                TaskStatuses = TaskStatuses
            };
            ProgramHandler.OpenTaskDetail(supportData);
        }

        private void MakeCall()
        {
        }

        /// <summary>
        /// Cancelling or entering a non-number does nothing. The task's existence is checked before
        /// the detail opens, and only the ID is passed, since Task is null.
        /// </summary>
        private async void FindTaskById()
        {
            string number = frmInputBox.ShowInputForm(Translations.Translation.GetTranslation("Find task by ID"), Translations.Translation.GetTranslation("Task ID"), "", false, null);
            int taskId;
            if (int.TryParse(number, out taskId))
            {
                CommonDTO.ResponseDTO taskExists = await taskService.CheckTaskExists(Helper.WLOperatorID, taskId);
                if (!taskExists.Success)
                {
                    RadMessageBox.Show(Translations.Translation.GetTranslation("Task not found"), Translations.Translation.GetTranslation("Task") + $": {taskId}", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                    return;
                }
               
                OpenTaskSupportData supportData = new OpenTaskSupportData()
                {
                    TaskId = taskId,
                    TaskStatuses = TaskStatuses,
                    Task = null
                };

                ProgramHandler.OpenTaskDetail(supportData);
            }
        }

        /// <summary>
        /// Toggles the current user's follower entry on the selected task. isFollowing ends up
        /// holding the new state, and that state is pushed to other open windows only when the
        /// service call succeeds.
        /// </summary>
        private async System.Threading.Tasks.Task FollowTask()
        {
            if (SelectedTask == null)
                return;

            bool isFollowing = SelectedTask.IsFollowing;

            CommonDTO.ResponseDTO response;
            if (isFollowing)
            {
                response = await TaskFollowerService.DeleteFollower(Helper.WLOperatorID, SelectedTask.Id, Helper.loginResult.UserLogin.ID);
                isFollowing = false;
            }
            else
            {
                response = await TaskFollowerService.CreateFollower(Helper.WLOperatorID, SelectedTask.Id, Helper.loginResult.UserLogin.ID);
                isFollowing = true;
            }

            if (!response.Success)
            {
                Dictionary<string, List<Error>> errors = new Dictionary<string, List<Error>>() { { "Follow Task", response.Errors.Select(x => new Error(x.ErrorCode.ToString(), x.Message)).ToList() } };
                DialogHandler.ShowErrors(errors, null);
                return;
            }

            if (isFollowing)
            {
                RadMessageBox.Show(Translations.Translation.GetTranslation("You are one of the followers of this task now"), RadMain.Instance.Currentprogram.MdiChild.Text, MessageBoxButtons.OK, RadMessageIcon.Info);
            }
            else
            {
                RadMessageBox.Show(Translations.Translation.GetTranslation("Task following is cancelled"), RadMain.Instance.Currentprogram.MdiChild.Text, MessageBoxButtons.OK, RadMessageIcon.Exclamation);
            }

            // From a detail view, every open program whose WpfViewModel is TaskListViewModel gets
            // the new state for this task ID. From a list view, detail windows with program ID
            // 1400 that show the same task are updated. Their own ribbon's OnSelectedRowChanged is
            // then run so their toggle matches.
            if (RadProgram.MdiChild is TaskDetailsView detailView)
            {
                detailView.UpdateIsFollowing(isFollowing);

                List<Rad3Program> listPrograms = RadMain.Instance.hOpenPrograms.Where(x => x.program.WpfViewModel == "TaskListViewModel").ToList();
                foreach (Rad3Program program in listPrograms)
                {
                    if (program.MdiChild is TaskListView listView)
                    {
                        listView.UpdateIsFollowing(SelectedTask.Id, isFollowing);
                    }
                    else if (program.MdiChild is CompanyTaskListView companyListView)
                    {
                        companyListView.UpdateIsFollowing(SelectedTask.Id, isFollowing);
                    }
                }
            }
            else if (RadProgram.MdiChild is TaskListView listView)
            {
                listView.SelectedTask.IsFollowing = isFollowing;

                List<Rad3Program> detailPrograms = RadMain.Instance.hOpenPrograms.Where(x => x.program.ID == 1400 && x.MdiChild.SelectedRowId == SelectedTask.Id).ToList();
                foreach (Rad3Program program in detailPrograms)
                {
                    if (!(program.MdiChild is TaskDetailsView detailProgram))
                    {
                        continue;
                    }
                    detailProgram.UpdateIsFollowing(isFollowing);
                    program.ribclass.OnSelectedRowChanged();
                }
            }

            // Refreshes the FollowTask toggle of this ribbon to the new state.
            SetButtonStates();
        }

        /// <summary>
        /// Publishes on the UI thread without awaiting; nothing is sent while no aggregator is set.
        /// </summary>
        protected virtual void PublishEvent(object eventObject)
        {
            if (EventAggregator != null)
            {
                EventAggregator.PublishOnUIThreadAsync(eventObject);
            }
        }

        public override void OnSelectedRowChanged()
        {
            SetButtonStates();
        }

        /// <summary>
        /// The setter's Subscribe call is what routes the two event types to the Handle methods
        /// below.
        /// </summary>
        public IEventAggregator EventAggregator
        {
            get { return _eventAggregator; }
            set
            {
                _eventAggregator = value;
                if (_eventAggregator != null)
                {
                    _eventAggregator.Subscribe(this);
                }
            }
        }
        /// <summary>
        /// The setter pre-fills only the follower, task, dialog and program services, and each only
        /// when registered. The TFS service, the detail dialog handler and the registry handler
        /// still come from IOC.diContainer.
        /// </summary>
        public ILifetimeScope DIContainer
        {
            get
            {
                return _dIContainer;
            }
            set
            {
                _dIContainer = value;
                if (_dIContainer != null)
                {
                    if (_dIContainer.IsRegistered<ITaskFollowerService>())
                    {
                        taskFollowerService = _dIContainer.Resolve(typeof(ITaskFollowerService)) as ITaskFollowerService;
                    }
                    
                    if (_dIContainer.IsRegistered<ITaskLineService>())
                    {
                        taskService = _dIContainer.Resolve(typeof(ITaskLineService)) as ITaskLineService;
                    }
                    
                    if (_dIContainer.IsRegistered<IDialogHandler>())
                    {
                        dialogHandler = _dIContainer.Resolve(typeof(IDialogHandler)) as IDialogHandler;
                    }
                    
                    if (_dIContainer.IsRegistered<IOpenProgramHandler>())
                    {
                        programHandler = _dIContainer.Resolve<IOpenProgramHandler>();
                    }
                }
            }
        }

        /// <summary>
        /// Null when there is no program, no window, or the window is of another type. Most
        /// commands return early in that case.
        /// </summary>
        protected virtual TaskLineSimple SelectedTask
        {
            get
            {
                if (RadProgram == null || RadProgram.MdiChild == null)
                    return null;

                if (RadProgram.MdiChild is TaskListView listView)
                {
                    return listView.SelectedTask;
                }
                else if (RadProgram.MdiChild is TaskDetailsView detailView)
                {
                    return detailView.SelectedTask;
                }
                return null;
            }
        }

        /// <summary>
        /// Only a list view supplies several selected tasks; any other window gives an empty list.
        /// </summary>
        protected virtual List<TaskLineSimple> SelectedTasks
        {
            get
            {
                if (RadProgram.MdiChild is TaskListView listView)
                {
                    return listView.SelectedTasks;
                }
                return new List<TaskLineSimple>();
            }
        }

        /// <summary>
        /// Returns an empty list rather than null, so callers can pass it straight into
        /// OpenTaskSupportData.
        /// </summary>
        public List<TaskStatusSimpleDTO> TaskStatuses
        {
            get
            {
                if (RadProgram == null || RadProgram.MdiChild == null)
                    return new List<TaskStatusSimpleDTO>();

                if (RadProgram.MdiChild is TaskListView listView)
                {
                    return listView.TaskStatuses;
                }
                else if (RadProgram.MdiChild is TaskDetailsView detailView)
                {
                    return detailView.TaskStatuses;
                }
                return new List<TaskStatusSimpleDTO>();
            }
        }

        /// <summary>
        /// The event is ignored unless a window is open, the data is a TaskLineSimple and the view
        /// model type is accepted. The task is turned into a DataRow and written into whichever
        /// view is active. The two list views' TaskChanged is awaited, while the detail view's is
        /// called without awaiting. After that, the ribbon's own SelectedRow, the attached-file
        /// record and the button states are updated.
        /// </summary>
        public async void Handle(SelectionChangedEvent message)
        {
            if (RadProgram == null || RadProgram.MdiChild == null)
                return;

            if (!(message.Data is TaskLineSimple selectedTask))
            {
                return;
            }

            if (!accpetedTypes.Contains(message.ViewModelType))
            {
                return;
            }

            DataRow selectedRow = selectedTask.ConvertToDataRow(true, null);
            if (RadProgram.MdiChild is TaskListView listView)
            {
                listView.SelectedRowId = selectedTask?.Id ?? 0;
                listView.SelectedRow = selectedRow;
                await listView.TaskChanged();
            }
            else if (RadProgram.MdiChild is CompanyTaskListView companyListView)
            {
                companyListView.SelectedRowId = selectedTask?.Id ?? 0;
                companyListView.SelectedRow = selectedRow;
                await companyListView.TaskChanged();
            }
            else if (RadProgram.MdiChild is TaskDetailsView detailView)
            {
                detailView.SelectedRowId = selectedTask?.Id ?? 0;
                detailView.SelectedRow = selectedRow;

                detailView.TaskChanged();
            }

            this.SelectedRow = selectedRow;
            if (RadProgram.AttachFileId != null && SelectedTask != null)
            {
                RadMain.Instance.attachedFileHost1.CurrentRecordId = new AttachedFileId(SelectedTask.Id, "jalvoTraAttachedFiles");
            }
            OnSelectedRowChanged();
        }

        /// <summary>
        /// Rebuilds the visibility and toggle state of every task command from the current
        /// selection. SetButtonStates is called after selection changes, load completion, following
        /// and TFS linking.
        /// </summary>
        private void SetButtonStates()
        {
            using (RegEdit regEdit = new RegEdit())
            {
                SetCommandVisibility("MakeCall", regEdit.ShowMakeCall && SelectedTask != null, true);
            }
            SetCommandVisibility("MakeCompanyCall", false, true);
            SetCommandVisibility("RequestAnswer", SelectedTask != null);
            SetCommandVisibility("FollowTask", SelectedTask != null);
            SetCommandVisibility("SendEmailLink", SelectedTask != null);
            SetCommandVisibility("taskToday", true);
            SetCommandVisibility("ForceGetAll", true);
            SetCommandVisibility("FindByTaskId", true);

            // Any value that bool.TryParse rejects, such as a missing or garbled entry, leaves the
            // toggle off.
            string useTaskDetailNew = RegistryHandler.GetValue("UseNewTasks", "false");
            bool.TryParse(useTaskDetailNew, out bool useTaskDetailNewParsed);
            SetToggleButtonState("UseNewTask", useTaskDetailNewParsed);

            // With the TFS check right, CheckTFSTask is hidden first and shown again only when the
            // selected task has a TFS ID above zero.
            if (Helper.ValidateEmployeeFunction(EmployeeFunctions.ipoffice_AllowTfsTaskCheck))
            {
                SetCommandVisibility("CheckTFSTask", false);
                if (SelectedTask != null)
                {
                    if (SelectedTask.TFSTaskId.HasValue && SelectedTask.TFSTaskId.Value > 0)
                    {
                        SetCommandVisibility("CheckTFSTask", true);
                    }
                }
            }
            else
            {
                SetCommandVisibility("CheckTFSTask", false, true);
            }

            // With the sync right, SyncTFS shows for any selected task, while OpenTFS also needs a
            // positive TFS ID.
            if (Helper.ValidateEmployeeFunction(EmployeeFunctions.ipoffice_TFSSync))
            {
                if (SelectedTask != null)
                {
                    SetCommandVisibility("SyncTFS", true);
                    if (SelectedTask.TFSTaskId.HasValue && SelectedTask.TFSTaskId.Value > 0)
                    {
                        SetCommandVisibility("OpenTFS", true);
                    }
                    else
                    {
                        SetCommandVisibility("OpenTFS", false);
                    }
                }
                else
                {
                    SetCommandVisibility("SyncTFS", false);
                    SetCommandVisibility("OpenTFS", false);
                }
            }
            else
            {
                SetCommandVisibility("SyncTFS", false, true);
                SetCommandVisibility("OpenTFS", false, true);
            }

            bool toggleFollowTask = SelectedTask != null && SelectedTask.IsFollowing;
            SetToggleButtonState("FollowTask", toggleFollowTask);
        }

        /// <summary>
        /// Events from programs not in the accepted list are ignored.
        /// </summary>
        public void Handle(LoadCompletedEvent message)
        {
            if (!accpetedPrograms.Contains(message.ProgramId))
            {
                return;
            }

            SetButtonStates();
        }

        /// <summary>
        /// Sends the search text, the wildcard flag and the current program ID to subscribers
        /// through the aggregator.
        /// </summary>
        internal override void OnCustomSearch()
        {
            PublishEvent(new OnCustomSearchEvent(RadMain.Instance.CustomSearchText, RadMain.Instance.IsWildcardSearch(), RadMain.Instance.Currentprogram.program.ID));
        }

        /// <summary>
        /// The task must have no unsaved changes. A task already linked is synced directly.
        /// Otherwise an existing TFS ID is looked up, and failing that the user picks one in a
        /// dialog, where a result of zero or less means cancel. The chosen ID is stored through
        /// AddTFSId, and only the first error is shown. On success the detail view and the task get
        /// the ID, and the buttons refresh so that OpenTFS appears.
        /// </summary>
        private async System.Threading.Tasks.Task SyncTFS()
        {
            if (SelectedTask == null)
            {
                return;
            }

            if (SelectedTask.ObjectState != WpfControls.Layout.ObjectState.Unchanged)
            {
                RadMessageBox.Show(Translations.Translation.GetTranslation("Save task before sync to TFS!"), RadProgram.MdiChild.Text, MessageBoxButtons.OK, RadMessageIcon.Info);
                return;
            }

            if (SelectedTask.TFSTaskId.HasValue && SelectedTask.TFSTaskId.Value > 0)
            {
                await TFSSyncService.SyncTFS(SelectedTask.Id, Helper.WLOperatorID);
                RadMessageBox.Show(Translations.Translation.GetTranslation("Synced task to TFS"), RadProgram.MdiChild.Text, MessageBoxButtons.OK, RadMessageIcon.Info);
                return;
            }

            int? checkTFSResponse = await TFSSyncService.GetTFSIdByTaskId(SelectedTask.Id, Helper.WLOperatorID);
            int tfsId = 0;
            if (checkTFSResponse != null && checkTFSResponse > 0)
            {
                tfsId = checkTFSResponse.Value;
            }
            else
            {
                int result = TaskDetailDialogHandler.ShowSyncTask(SelectedTask.Id);
                if (result <= 0)
                {
                    return;
                }
                tfsId = result;
            }

            CommonDTO.ResponseDTO response = await TaskService.AddTFSId(Helper.WLOperatorID, SelectedTask.Id, tfsId);
            if (!response.Success)
            {
                DialogHandler.ShowErrors("TFS Sync", new Error(((ErrorCode)response.Errors.First().ErrorCode).ToString(), response.Errors.First().Message), null);
                return;
            }

            if (RadProgram.MdiChild is TaskDetailsView detailViewWpf)
            {
                detailViewWpf.SetTFSId(tfsId);
            }
            SelectedTask.TFSTaskId = tfsId;
            SetButtonStates();
        }

        /// <summary>
        /// Starts the system's default handler for a work item address built from a fixed base plus
        /// the TFS ID.
        /// </summary>
        private void OpenTFS()
        {
            if (SelectedTask == null)
            {
                return;
            }

            if (!SelectedTask.TFSTaskId.HasValue)
            {
                return;
            }

            Process.Start("https://tfs.example/DefaultCollection/Projects/_workitems/edit/" + SelectedTask.TFSTaskId.Value.ToString());
        }

        /// <summary>
        /// Flips the stored "UseNewTasks" value. bool.ToString writes "True" or "False", which
        /// TryParse reads back regardless of case. An unparsable value counts as false, so the
        /// toggle writes "True".
        /// </summary>
        private void UseNewTask()
        {
            string useTaskDetailNew = RegistryHandler?.GetValue("UseNewTasks", "false") ?? "false";
            bool.TryParse(useTaskDetailNew, out bool useTaskDetailNewParse);
            RegistryHandler.SetValue("UseNewTasks", (!useTaskDetailNewParse).ToString());
        }

        /// <summary>
        /// Shows the TFS status dialog for the selected task's TFS ID; a task without one returns
        /// early.
        /// </summary>
        private void CheckTFSTask()
        {
            if (SelectedTask == null)
            {
                return;
            }

            if (!SelectedTask.TFSTaskId.HasValue)
            {
                return;
            }

            bool isMatchingStatus = TaskDetailDialogHandler.ShowTFSTaskStatus(SelectedTask.TFSTaskId.Value);
        }
    }
}
