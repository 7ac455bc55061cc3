/*
 * Hosts the WPF task details view model in a WinForms form and fills it with login, company,
 * employee and setup data held by Helper. OnBootStrapperViewLoaded and WPF_LoadCompleted both copy
 * this data and the optional OpenTaskSupportData parameter into the view model; WPF_LoadCompleted
 * also sets the department and the default font. Events raised by the view model close the form,
 * add attachments, retitle the form or change the company. Save results close the form or call the
 * ribbon, and open-page requests are passed to an IOpenProgramHandler. OnCompanyChanged asks
 * whether pending changes should be saved before switching company.
 */
using Autofac;
using Caliburn.Micro;
using Events;
using Events.Delegates;
using jalvoTra.Interfaces;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TaskService.Contracts.DTOs;
using TaskSystem.Models;
using WebOrderModel;
using WpfWinforms;

namespace jalvoTra
{
    public class TaskDetailsView : WpfForm<TaskSystem.ViewModels.TaskDetailsViewModel>, ISupportLayoutSerialize,
        IHandle<SaveEvent>, IHandle<SaveDoneEvent>, IHandle<OpenPageEvent>
    {
        #region Declarations
        /// <summary>
        /// Resolved from the container on the first matching OpenPageEvent and reused after that.
        /// </summary>
        private IOpenProgramHandler programHandler = null;
        private bool bootStrapperIsReady = false;
        private string layout = null;
        private System.ComponentModel.IContainer components = null;
        #endregion

        #region Constructor
        public TaskDetailsView(Autofac.IContainer container) : base(container)
        {
        }
        protected override void OnBootStrapperViewLoaded()
        {
            base.OnBootStrapperViewLoaded();
            EventSender.Subscribe(this);

            if (ViewModel != null)
            {
                ViewModel.EmployeeId = Helper.loginResult.UserLogin.ID;
                ViewModel.EmployeeCompany = Helper.loginResult.UserLogin.Company;
                ViewModel.CompanyId = Helper.CurrentCompany;

                ViewModel.Employees = Helper.AllLogins;
                // A null company list becomes an empty dictionary; duplicate company ids would
                // make ToDictionary throw.
                ViewModel.Companies = (Helper.companies ?? new List<elbeLix.Company>()).ToDictionary(x => x.Id, x => x.name);
                ViewModel.TaskSetup = Helper.EmployeeTaskSetup;
                // Reads TaskSenderEmail from the first row of the system data table, so the table
                // must have at least one row.
                ViewModel.DefaultSenderForTask = Helper.loginResult.System.ipnordicSystemData.Rows[0]["TaskSenderEmail"].ToString();


                // -1 means a new task; it stays -1 unless the Data parameter supplies a task id,
                // and the title below depends on it.
                ViewModel.SelectedTaskId = -1;
                ViewModel.CloseProgramEvent += ViewModel_CLoseProgramEvent;
                ViewModel.AddFileAttachmentEvent += ViewModel_AddFileAttachmentEvent;
                ViewModel.ChangeProgramTextEvent += ViewModel_ChangeProgramTextEvent;
                ViewModel.ShowLoadedEvent += ShowLoadTime;
                ViewModel.ChangeCompanyEvent += ChangeCompany;
            }

            if (ViewModel != null && Parameters != null)
            {
                if (Parameters.TryGetValue(FormParameterNames.Data, out object data))
                {
                    // model is used without a null check, so the Data parameter must hold an
                    // OpenTaskSupportData.
                    OpenTaskSupportData model = (data as OpenTaskSupportData);

                    ViewModel.SelectedTaskId = model.TaskId;
                    ViewModel.TaskStatuses = model.TaskStatuses;
                    ViewModel.TaskDetail = model.Task;
                    ViewModel.NewDescription = model.NewDescription;
                    ViewModel.OriginalTaskId = model.OriginalTaskId;
                }
            }

            if (ViewModel != null)
            {
                // Example: SelectedTaskId 42 gives the translated "Task" followed by " (WPF): 42";
                // -1 gives the translated "New Task" followed by " (WPF)".
                Text = ViewModel.SelectedTaskId == -1 ? $"{Translations.Translation.GetTranslation("New Task")} (WPF)" :
                    $"{Translations.Translation.GetTranslation("Task")}{ String.Format(" ({0}): {1}", "WPF", ViewModel.SelectedTaskId)}";
            }
            OnThemeChanged();

            bootStrapperIsReady = true;
            if (!String.IsNullOrWhiteSpace(layout))
            {
                SetLayoutData(layout);
                layout = null;
            }
            OnThemeChanged();

            string tempSearchString1 = RadProgram.Search;

            if (!String.IsNullOrWhiteSpace(tempSearchString1))
            {
                RadProgram.Search = tempSearchString1;
                OnRefreshBySearchBox(tempSearchString1);
            }
            // ViewModel is used here without the null checks used above.
            ViewModel.Translate();

            // Refresh
            OnRefresh();
        }

        /// <summary>
        /// Only one prompt is shown: the list view model is checked first, and the detail view
        /// model is checked only when there is no list view model.
        /// </summary>
        public async override void OnCompanyChanged()
        {
            // Changes are saved only on Yes; No goes on to switch company without saving, and
            // Cancel keeps the changes and stops the switch.
            if (HasChanges && BaseListViewModel != null)
            {
                DialogResult? choice = Telerik.WinControls.RadMessageBox.Show(this, Translations.Translation.GetTranslation("Save changes ?"), Text, MessageBoxButtons.YesNoCancel, Telerik.WinControls.RadMessageIcon.Question);

                if (choice == DialogResult.Yes)
                {
                    await BaseListViewModel.SaveData();
                }
                else if (choice == DialogResult.Cancel)
                {
                    return;
                }
            }
            else if (HasChanges && BaseDetailViewModel != null)
            {
                DialogResult? choice = Telerik.WinControls.RadMessageBox.Show(this, Translations.Translation.GetTranslation("Save changes ?"), Text, MessageBoxButtons.YesNoCancel, Telerik.WinControls.RadMessageIcon.Question);

                if (choice == DialogResult.Yes)
                {
                    await BaseDetailViewModel.SaveData();
                }
                else if (choice == DialogResult.Cancel)
                {
                    return;
                }
            }

            // Search is cleared first, so the search is replayed only if it becomes non-empty
            // again while HandleChangeCompany runs.
            RadProgram.Search = string.Empty;
            companyId = Helper.CurrentCompany;

            if (BaseListViewModel != null)
            {
                await BaseListViewModel.HandleChangeCompany(companyId);
                if (!String.IsNullOrEmpty(RadProgram.Search))
                {
                    BaseListViewModel.HandleSearch(RadProgram.Search);
                }
            }
            else
            {
                // With no list view model, the new company id is published as a
                // CompanyChangedEvent instead.
                PublishEvent(new CompanyChangedEvent(companyId));
            }
            base.OnCompanyChanged();
        }

        /// <summary>
        /// Returns the view model's layout as text, or an empty string when there is no view model
        /// or no stream.
        /// </summary>
        public string GetLayoutData()
        {
            var text = "";

            if (ViewModel != null)
            {
                var stream = ViewModel.GetLayout();
                if (stream != null)
                {
                    var sr = new StreamReader(stream);
                    text = sr.ReadToEnd();
                }
            }
            return text;
        }

        public void SetLayoutData(string layoutData)
        {
            // Until the bootstrapper is ready the text is only stored; OnBootStrapperViewLoaded
            // applies and clears it later.
            if (!this.bootStrapperIsReady)
            {
                this.layout = layoutData;
            }
            else if (ViewModel != null && !string.IsNullOrWhiteSpace(layoutData))
            {
                // The text becomes a UTF-8 memory stream, the form the view model's SetLayout
                // accepts.
                var layoutByteArray = System.Text.Encoding.UTF8.GetBytes(layoutData);
                var layoutStream = new MemoryStream(layoutByteArray);

                ViewModel.SetLayout(layoutStream);
            }
        }

        /// <summary>
        /// Null when there is no view model or no mapped task; TaskChanged relies on this to skip
        /// updating the selection.
        /// </summary>
        public TaskSystem.Presentation.TaskLineSimple SelectedTask
        {
            get
            {
                return ViewModel?.TaskDetailMapped;
            }
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        public override void WPF_LoadCompleted()
        {
            // Uses ViewModel before the null check below, so a view model must already exist when
            // this runs.
            ViewModel.EmployeeId = Helper.loginResult.UserLogin.ID;
            ViewModel.EmployeeCompany = Helper.loginResult.UserLogin.Company;
            ViewModel.CompanyId = Helper.CurrentCompany;

            ViewModel.Employees = Helper.AllLogins;
            // Unlike the bootstrapper path, Helper.companies is not replaced by an empty list
            // here, so it must not be null.
            ViewModel.Companies = Helper.companies.ToDictionary(x => x.Id, x => x.name);
            ViewModel.TaskSetup = Helper.EmployeeTaskSetup;
            ViewModel.DefaultSenderForTask = Helper.loginResult.System.ipnordicSystemData.Rows[0]["TaskSenderEmail"].ToString();
            // Department 0 is kept when there is no logged-in employee or the employee has no
            // DepartmentId.
            ViewModel.EmployeeDepartment = 0;

            if (ViewModel != null && Parameters != null)
            {
                if (Parameters.TryGetValue(FormParameterNames.Data, out object data))
                {
                    OpenTaskSupportData model = (data as OpenTaskSupportData);

                    ViewModel.SelectedTaskId = model.TaskId;
                    ViewModel.TaskStatuses = model.TaskStatuses;
                    ViewModel.TaskDetail = model.Task;
                    ViewModel.NewDescription = model.NewDescription;
                    ViewModel.OriginalTaskId = model.OriginalTaskId;
                }
            }

            if (Helper.LoggedinEmployee != null && Helper.LoggedinEmployee.DepartmentId.HasValue)
            {
                ViewModel.EmployeeDepartment = Helper.LoggedinEmployee.DepartmentId.Value;
            }

            Font tempFont = Helper.GetDefaultFont(Helper.WLOperatorID);
            if (tempFont != null)
            {
                // Multiplies by 1.333, the 96/72 ratio between points and WPF device-independent
                // units; a 9 pt font becomes 11.997.
                double fontSize = (tempFont.Size * 1.333);
                ViewModel.DefaultFontFamily = tempFont.FontFamily.Name;
                ViewModel.DefaultSize = Convert.ToSingle(fontSize);
            }

            // The base call comes last, so the view model already holds all values set above.
            base.WPF_LoadCompleted();
        }



        #region Handlers

        void IHandle<SaveEvent>.Handle(SaveEvent message)
        {
            if (SelectedRow == null)
                return;
        }

        void IHandle<SaveDoneEvent>.Handle(SaveDoneEvent message)
        {
            // Closes when there is no originating SaveEvent or that event asked to close on
            // success; otherwise calls the ribbon's OnOpenForm when a ribbon exists.
            if (message.SaveEvent == null || message.SaveEvent.CloseOnSucces)
            {
                Close();
            }
            else if (RadProgram.ribclass != null)
            {
                RadProgram.ribclass.OnOpenForm();
            }
        }

        void IHandle<OpenPageEvent>.Handle(OpenPageEvent message)
        {
            // Only requests for TaskDetailsViewModel are handled; payloads that are not
            // OpenTaskSupportData are ignored.
            if (message.ViewModelType != typeof(TaskSystem.ViewModels.TaskDetailsViewModel))
                return;

            if ((message.Selected as OpenTaskSupportData) != null)
            {
                if (programHandler == null)
                {
                    programHandler = IOC.diContainer.Resolve<IOpenProgramHandler>();
                }

                programHandler.OpenTaskDetail((message.Selected as OpenTaskSupportData));
            }
        }

        /// <summary>
        /// Copies the selected task's id and its DataRow form into the base selection; does nothing
        /// when no task is selected.
        /// </summary>
        public void TaskChanged()
        {
            if (SelectedTask == null)
                return;
            SelectedRowId = SelectedTask.Id;
            SelectedRow = SelectedTask.ConvertToDataRow();
        }

        public void SetTFSId(int tfsId)
        {
            if (ViewModel?.TaskDetail == null)
                return;

            ViewModel.TaskDetail.TFSTaskId = tfsId;
        }
        /// <summary>
        /// Reads the view model's change state, or false without a view model; the setter discards
        /// writes.
        /// </summary>
        public override bool HasChanges
        {
            get
            {
                if (ViewModel == null)
                    return false;

                return ViewModel.HasChanges;
            }
            set { }
        }

        public List<TaskStatusSimpleDTO> TaskStatuses
        {
            get
            {
                // Without a view model a new empty list is returned on each call, so additions to
                // it are not kept.
                return ViewModel != null ? ViewModel.TaskStatuses : new List<TaskStatusSimpleDTO>();
            }
        }
        #endregion

        #region Private methods
        private void ViewModel_CLoseProgramEvent()
        {
            Close();
        }

        private void ViewModel_AddFileAttachmentEvent(int fileId, string filePath)
        {
            RadMain.Instance.AddFileToAttachmentList(fileId, filePath);
        }

        private void ViewModel_ChangeProgramTextEvent(string text)
        {
            Text = text;
        }

        public void UpdateIsFollowing(bool isFollowing)
        {
            if (ViewModel == null || ViewModel.TaskDetail == null)
                return;

            // A task that has not been saved keeps Added; any other state becomes Modified.
            WpfControls.Layout.ObjectState temp = ViewModel.TaskDetail.ObjectState == WpfControls.Layout.ObjectState.Added ?
                ViewModel.TaskDetail.ObjectState : WpfControls.Layout.ObjectState.Modified;
            ViewModel.TaskDetail.IsFollowing = isFollowing;
            // The state is written after IsFollowing, so the final state is the one chosen above.
            ViewModel.TaskDetail.ObjectState = temp;
        }
        #endregion
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.Text = "TaskDetailsView";
        }
    }
}
