/*
 * Backs a modal dialog that changes several tasks in one request. Show stores the operator id, the
 * task ids and the lookup lists for the dropdowns, sets the window options and the default name
 * mode, and then blocks in the Caliburn.Micro window manager until the window closes. Bound
 * properties collect the new values, and each raises change notification only when its value
 * actually changes. Ok builds one group update request from all fields and sends it through the
 * task line service. On success it records OK and closes; otherwise the errors are shown and the
 * dialog stays open.
 */
using Caliburn.Micro;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Dynamic;
using WPFDialogs.DialogResults;
using WPFDialogs.Interfaces;
using TaskSystem.Interfaces.Services;
using WPFDialogs.Presentation;
using System.Linq;
using System;
using System.Windows;
using Autofac;
using WpfControls.Help;
using WpfControls.Layout;
using Telerik.Windows.Controls;
using TaskService.Contracts.DTOs;
using EmployeeService.Contracts.DTOs;
using TaskService.Contracts.Enums;
using Mobiles.Contracts.DTOs;
using CompanyDTO = Mobiles.Contracts.DTOs.CompanyDTO;
using CommonDTO;

namespace TaskSystem.ViewModels.Dialogs
{
    public class TaskGroupUpdateViewModel : Screen
    {
        private readonly IEventAggregator eventAggregator;
        private readonly IWindowManager windowManager;
        private readonly ITaskLineService taskService;
        private readonly IDialogHandler dialogHandler;
        /// <summary>
        /// Ok or Cancel stores a value here, and Show wraps it into the DialogResult it returns
        /// after the modal window closes. It keeps its default value if neither method ran.
        /// </summary>
        private System.Windows.Forms.DialogResult response;
        private int wlOperatorId;
        /// <summary>
        /// Holds the ids of the tasks to change and is set by Show. SaveChanges refuses to send a
        /// request when this list is empty.
        /// </summary>
        public List<int> TaskIds;
        private bool showBusyIndicator;
        /// <summary>
        /// These nullable settings are copied into the request as they stand, null included; what
        /// null means is decided by the service.
        /// </summary>
        private int? employeeId;
        private int? taskGroupId;
        private int? taskPriorityId;
        private int? taskStatusId;
        private int? companyId;
        private bool? reminderDateEnabled;
        private DateTime? reminderDate;
        private string taskName;
        private bool nameBegin;
        private bool nameReplace;
        private bool nameEnd;
        /// <summary>
        /// Sets how TaskName is applied. Only the NameBegin, NameReplace and NameEnd setters assign
        /// it, and SetDefaults starts it at END.
        /// </summary>
        private UpdateType nameUpdateType;
        private string note;
        private bool? followTask;
        private string comment;

        public TaskGroupUpdateViewModel(IEventAggregator eventAggregator,
            IWindowManager windowManager,
            ITaskLineService taskService,
            IDialogHandler dialogHandler)
        {
            this.eventAggregator = eventAggregator;
            this.windowManager = windowManager;
            this.taskService = taskService;
            this.dialogHandler = dialogHandler;
        }

        public Theme TelerikTheme => StyleManager.ApplicationTheme;
        public string Title { get; set; }
        public string RowCountText { get; set; }
        public List<TaskStatusSimpleDTO> TaskStatuses { get; set; }
        public List<TaskPrioritySimpleDTO> TaskPriorities { get; set; }
        public List<TaskGroupSimpleDTO> TaskGroups { get; set; }
        public List<EmployeeSimpleDTO> Employees { get; set; }
        public List<CompanyDTO> Companies { get; set; }
        /// <summary>
        /// SaveChanges switches this on around the service call. The equality check skips redundant
        /// change notifications.
        /// </summary>
        public bool ShowBusyIndicator
        {
            get
            {
                return showBusyIndicator;
            }
            set
            {
                if (showBusyIndicator == value)
                    return;
                showBusyIndicator = value;
                NotifyOfPropertyChange(() => ShowBusyIndicator);
            }
        }

        public int? EmployeeId
        {
            get
            {
                return employeeId;
            }
            set
            {
                if (employeeId == value) return;
                employeeId = value;
                NotifyOfPropertyChange(() => EmployeeId);
            }
        }
        public int? TaskGroupId
        {
            get
            {
                return taskGroupId;
            }
            set
            {
                if (taskGroupId == value) return;
                taskGroupId = value;
                NotifyOfPropertyChange(() => TaskGroupId);
            }
        }
        public int? TaskPriorityId
        {
            get
            {
                return taskPriorityId;
            }
            set
            {
                if (taskPriorityId == value) return;
                taskPriorityId = value;
                NotifyOfPropertyChange(() => TaskPriorityId);
            }
        }
        public int? TaskStatusId
        {
            get
            {
                return taskStatusId;
            }
            set
            {
                if (taskStatusId == value) return;
                taskStatusId = value;
                NotifyOfPropertyChange(() => TaskStatusId);
            }
        }
        public int? CompanyId
        {
            get
            {
                return companyId;
            }
            set
            {
                if (companyId == value) return;
                companyId = value;
                NotifyOfPropertyChange(() => CompanyId);
            }
        }
        public bool? ReminderDateEnabled
        {
            get => reminderDateEnabled;
            set
            {
                if (reminderDateEnabled == value) return;
                reminderDateEnabled = value;
                NotifyOfPropertyChange(() => ReminderDateEnabled);
            }
        }
        public DateTime? ReminderDate
        {
            get => reminderDate;
            set
            {
                if (reminderDate == value) return;
                reminderDate = value;
                NotifyOfPropertyChange(() => ReminderDate);
            }
        }
        public string TaskName
        {
            get { return taskName;  }
            set
            {
                if (taskName == value)
                    return;
                taskName = value;
                NotifyOfPropertyChange(() => TaskName);
            }
        }
        /// <summary>
        /// Part of a three-way exclusive choice: setting one flag true clears the other two through
        /// their setters. For example, if NameEnd is true and NameBegin is set true, nameUpdateType
        /// becomes BEGINNING, NameReplace is already false and returns early, and NameEnd turns
        /// false and notifies. Setting a flag false only clears it and leaves nameUpdateType at its
        /// last value.
        /// </summary>
        public bool NameBegin
        {
            get { return nameBegin; }
            set
            {
                if (nameBegin == value)
                    return;
                nameBegin = value;
                if (nameBegin)
                {
                    nameUpdateType = UpdateType.BEGINNING;
                    NameReplace = false;
                    NameEnd = false;
                }
                NotifyOfPropertyChange(() => NameBegin);
            }
        }
        /// <summary>
        /// Works the same way as NameBegin, selecting REPLACE and clearing the other two flags.
        /// </summary>
        public bool NameReplace
        {
            get { return nameReplace; }
            set
            {
                if (nameReplace == value)
                    return;
                nameReplace = value;
                if (nameReplace)
                {
                    nameUpdateType = UpdateType.REPLACE;
                    NameEnd = false;
                    NameBegin = false;
                }
                NotifyOfPropertyChange(() => NameReplace);
            }
        }
        /// <summary>
        /// Works the same way as NameBegin, selecting END. This is the default that SetDefaults
        /// sets.
        /// </summary>
        public bool NameEnd
        {
            get { return nameEnd; }
            set
            {
                if (nameEnd == value)
                    return;
                nameEnd = value;
                if (nameEnd)
                {
                    nameUpdateType = UpdateType.END;
                    NameReplace = false;
                    NameBegin = false;
                }
                NotifyOfPropertyChange(() => NameEnd);
            }
        }
        public string Note
        {
            get { return note;  }
            set
            {
                if (note == value)
                    return;
                note = value;
                NotifyOfPropertyChange(() => Note);
            }
        }
        public bool? FollowTask
        {
            get { return followTask;  }
            set
            {
                if (followTask == value)
                    return;
                followTask = value;
                NotifyOfPropertyChange(() => FollowTask);
            }
        }
        public string Comment
        {
            get { return comment;  }
            set
            {
                if (comment == value)
                    return;
                comment = value;
                NotifyOfPropertyChange(() => Comment);
            }
        }


        /// <summary>
        /// Because the method is async void, this catch is the only place where SaveChanges
        /// exceptions are handled. They are shown as a ProgramError carrying the exception message,
        /// and the dialog stays open.
        /// </summary>
        public async void Ok()
        {
            bool result;
            try
            {
                result = await SaveChanges();
            }
            catch (Exception ex)
            {
                dialogHandler.ShowErrors("", new Error("ProgramError", ex.Message));
                return;
            }
            if(result)
            {
                response = System.Windows.Forms.DialogResult.OK;
                // Ok and Cancel both pass false to TryClose, so callers tell the two outcomes
                // apart only through response.
                TryClose(false);
            }
        }
        /// <summary>
        /// Closes without saving; no request is sent.
        /// </summary>
        public void Cancel()
        {
            response = System.Windows.Forms.DialogResult.Cancel;
            TryClose(false);
        }
        /// <summary>
        /// Builds the request from the current property values and checks TaskIds. It returns true
        /// only when the service reports success.
        /// </summary>
        private async Task<bool> SaveChanges()
        {
            TaskGroupUpdateRequestDTO request = new TaskGroupUpdateRequestDTO
            {
                TaskIds = TaskIds,
                EmployeeId = EmployeeId,
                TaskGroupId = TaskGroupId,
                PriorityId = TaskPriorityId,
                StatusId = TaskStatusId,
                CompanyId = CompanyId,
                ReminderDateEnabled = ReminderDateEnabled,
                ReminderDate = ReminderDate,
                Name = TaskName,
                NameUpdateType = nameUpdateType,
                FollowTask = FollowTask,
                Note = Note,
                Comment = Comment
            };

            // An empty list stops here with a "No task set" error, before the busy indicator is
            // shown or the service is called.
            if (!TaskIds.Any())
            {
                dialogHandler.ShowErrors("", new Error("ProgramError", "No task set"));
                return false;
            }

            try
            {
                // The finally block resets the busy indicator even when the call throws, so the
                // exception reaches Ok with the indicator already off.
                ShowBusyIndicator = true;
                // This local response holds the service result and hides the response field, so
                // the dialog result is not touched here; Ok sets it after success.
                ResponseDTO response = await taskService.GroupUpdate(wlOperatorId, request);
                if (response.Success == false)
                {
                    // Each group of service errors becomes a list of dialog errors under the same
                    // key, and each error is named by its ErrorCode enum name. For example, a
                    // group "Name" holding one error with message "x" becomes key "Name" with one
                    // Error whose code text is that enum name and whose message is "x".
                    Dictionary<string, List<WPFDialogs.Presentation.Error>> errors = response.GroupedErrors.ToDictionary(x => x.Key, x => x.Value.Select(e => new WPFDialogs.Presentation.Error(((ErrorCode)e.ErrorCode).ToString(), e.Message)).ToList());
                    dialogHandler.ShowErrors(errors, null);
                }
                return response.Success;
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }
        /// <summary>
        /// Show calls this before the window opens, so NameEnd starts checked and END is the name
        /// update mode.
        /// </summary>
        private void SetDefaults()
        {
            NameEnd = true;
        }

        #region Translation
        public ITranslateView TranslateView { get; set; }
        #endregion

        #region Dialog
        /// <summary>
        /// Sets wlOperatorId, TaskIds and the lookup lists that SaveChanges and the view bindings
        /// rely on, then opens the window modally.
        /// </summary>
        public DialogResult Show(  int wlOperatorId, List<int> taskIds, 
                                        List<TaskStatusSimpleDTO> taskStatuses, List<TaskPrioritySimpleDTO> taskPriorities, 
                                        List<TaskGroupSimpleDTO> groups, List<EmployeeSimpleDTO> employees, List<CompanyDTO> companies)
        {
            this.wlOperatorId = wlOperatorId;

            this.TaskIds = taskIds;
            TaskStatuses = taskStatuses;
            TaskPriorities = taskPriorities;
            TaskGroups = groups;
            Employees = employees;
            Companies = companies;
            
            // For example, three task ids produce the translated word for "Rows" followed by ":
            // 3".
            RowCountText = Translations.Translation.GetTranslation("Rows") + ": " + taskIds.Count;

            //Start Caliburn.Micro init
            dynamic window = new ExpandoObject();
            // The dynamic ExpandoObject is passed to ShowDialog as settings, and Caliburn.Micro
            // copies each member onto the created window by name.
            window.WindowStyle = System.Windows.WindowStyle.ThreeDBorderWindow;
            window.ShowInTaskbar = true;
            Title = Translations.Translation.GetTranslation("Group Update");
            window.Title = Title;
            window.WindowState = WindowState.Normal;
            window.ResizeMode = ResizeMode.NoResize;
            window.Icon = new System.Windows.Media.Imaging.BitmapImage(new Uri("pack://application:,,,/TaskSystem;component/Images/Tasks_mini.png"));
            // Setting the minimum and maximum width to the same value fixes the window width at
            // 620.
            window.MinWidth = 620;
            window.MaxWidth = 620;
            this.SetDefaults();
            //End Caliburn.Micro init

            windowManager.ShowDialog(this, null, window);

            // ShowDialog has returned by now, so response holds whatever Ok or Cancel stored.
            return new DialogResult(response);
        }
        #endregion

        /// <summary>
        /// Does nothing until TranslateView has been assigned from outside; once it is set,
        /// translation is delegated to it.
        /// </summary>
        public void TranslateNow()
        {
            if (TranslateView == null)
                return;
            TranslateView.TranslateNow();
        }

        /// <summary>
        /// Picking a date switches the reminder on. Clearing the date to null returns early and
        /// leaves ReminderDateEnabled as it was.
        /// </summary>
        public void ReminderDateChanged()
        {
            if (ReminderDate == null)
                return;
            ReminderDateEnabled = true;
        }
    }
}
