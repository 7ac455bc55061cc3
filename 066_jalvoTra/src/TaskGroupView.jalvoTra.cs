/*
 * Hosts the task-list view model in a WinForms form, with a second bootstrapped details view model
 * in the program's details element host. When the view loads, it fills the list view model with
 * the login's employee and company data and subscribes to the event aggregator. It then applies
 * any layout queued before it was ready, reapplies a pending search, and creates the details
 * bootstrapper if none exists. WPF_LoadCompleted reads the ribbon filters and starts a five-minute
 * refresh timer, whose ticks refresh only when this program is current or floating. Task-detail
 * page requests go to a lazily resolved IOpenProgramHandler, and save completion either closes the
 * form or refreshes the ribbon.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Autofac;
using Caliburn.Micro;
using Events;
using jalvoTra.Interfaces;
using elbeLix;
using Telerik.WinControls;
using WpfWinforms;

namespace jalvoTra
{
    /// <summary>
    /// Receives SaveEvent, SaveDoneEvent and OpenPageEvent through its IHandle methods once
    /// OnBootStrapperViewLoaded has subscribed it to EventSender.
    /// </summary>
    public class TaskListView : WpfForm<TaskSystem.ViewModels.TaskListViewModel>, ISupportLayoutSerialize, IHandle<SaveEvent>, IHandle<SaveDoneEvent>, IHandle<OpenPageEvent>
    {
        /// <summary>
        /// Stays null until OnBootStrapperViewLoaded or GetCustomToolWindowContent creates it;
        /// BootStrapperViewLoaded then copies the list view model's lookup data into it.
        /// </summary>
        protected WinformsCaliburnBootstrapper<TaskSystem.ViewModels.TaskListDetailsViewModel> detailsBootStrapper;
        /// <summary>
        /// Resolved from IOC.diContainer on the first task-detail OpenPageEvent and reused for
        /// later ones.
        /// </summary>
        private IOpenProgramHandler programHandler = null;
        /// <summary>
        /// While false, SetLayoutData only stores its argument in layout instead of passing it to
        /// the view model.
        /// </summary>
        private bool bootStrapperIsReady = false;
        /// <summary>
        /// Holds the most recent layout given before the view was ready; OnBootStrapperViewLoaded
        /// applies it and sets it back to null.
        /// </summary>
        private string layout = null;
        /// <summary>
        /// Null until SetRefreshTimer runs from WPF_LoadCompleted; StopRefreshTimer returns early
        /// while it is null.
        /// </summary>
        private System.Windows.Forms.Timer timer = null;
        private System.ComponentModel.IContainer components = null;

        public TaskListView(IContainer container)
            : base(container)
        {
        }

        /// <summary>
        /// The order matters: bootStrapperIsReady is set before the queued layout is applied, so
        /// SetLayoutData hands it to the view model instead of storing it again.
        /// </summary>
        protected override void OnBootStrapperViewLoaded()
        {
            base.OnBootStrapperViewLoaded();

            // Without this subscription, none of the IHandle methods below would receive messages.
            EventSender.Subscribe(this);

            if (ViewModel != null)
            {
                // Ties the list to the logged-in user and the company currently selected in
                // Helper.
                ViewModel.EmployeeId = Helper.loginResult.UserLogin.ID;
                ViewModel.EmployeeCompany = Helper.loginResult.UserLogin.Company;
                ViewModel.CompanyId = Helper.CurrentCompany;


                ViewModel.Companies = ViewModel.GetCompanyIntoDto(Helper.companies);
                // Both handlers let the view model call back into the form when it finishes
                // loading or switches company.
                ViewModel.ShowLoadedEvent += ShowLoadTime;
                ViewModel.ChangeCompanyEvent += ChangeCompany;
            }


            OnThemeChanged();
            bootStrapperIsReady = true;
            // Only a non-blank queued layout is applied; clearing it afterwards stops a later view
            // load from applying the same layout again.
            if (!string.IsNullOrWhiteSpace(layout))
            {
                SetLayoutData(layout);
                layout = null;
            }

            OnThemeChanged();

            // If the program's search box already holds text, it is written back and run as a
            // search so the new list shows the filtered rows.
            var searchText = RadProgram.Search;
            if (!string.IsNullOrWhiteSpace(searchText))
            {
                RadProgram.Search = searchText;
                OnRefreshBySearchBox(searchText);
            }

            Disposed += TaskListView_Disposed;

            // Skipped when GetCustomToolWindowContent has already built a details bootstrapper, so
            // an existing details view is kept.
            if (detailsBootStrapper == null)
            {
                detailsBootStrapper = new WinformsCaliburnBootstrapper<TaskSystem.ViewModels.TaskListDetailsViewModel>(
                    RadProgram.DetailsElementHost, IOC.diContainer);
                detailsBootStrapper.DisplayView();
                detailsBootStrapper.ViewLoaded += BootStrapperViewLoaded;
                detailsBootStrapper.KeyDownEvent += mdiChild_KeyDown_Input;
            }

        }

        /// <summary>
        /// Returns an empty string when there is no view model or it gives no layout stream;
        /// otherwise the whole stream is read as text.
        /// </summary>
        public string GetLayoutData()
        {
            var layout = "";
            if (ViewModel != null)
            {
                var stream = ViewModel.GetLayout();
                if (stream != null)
                {
                    var reader = new StreamReader(stream);
                    layout = reader.ReadToEnd();
                }
            }
            return layout;
        }

        /// <summary>
        /// After the view is ready, blank input is ignored and non-blank text is encoded as UTF-8
        /// into a MemoryStream, which is the text form GetLayoutData reads back.
        /// </summary>
        public void SetLayoutData(string layoutData)
        {
            if (!bootStrapperIsReady)
            {
                layout = layoutData;
            }

            else if (ViewModel != null)
            {
                if (!string.IsNullOrWhiteSpace(layoutData))
                {
                    var bytes = System.Text.Encoding.UTF8.GetBytes(layoutData);
                    var stream = new MemoryStream(bytes);
                    ViewModel.SetLayout(stream);
                }
            }
        }

        #region override

        /// <summary>
        /// Reports false without a view model; the setter ignores any assigned value, so the view
        /// model's HasChanges() is the only source.
        /// </summary>
        public override bool HasChanges
        {
            get
            {
                if (ViewModel == null)
                {
                    return false;
                }

                return ViewModel.HasChanges();
            }
            set
            {

            }
        }

        public TaskSystem.Presentation.TaskLineSimple SelectedTask
        {
            get
            {
                return ViewModel?.SelectedTask;
            }
        }

        public List<TaskSystem.Presentation.TaskLineSimple> SelectedTasks
        {
            get
            {
                // Gives a new empty list instead of null when no view model exists yet.
                return ViewModel != null ? ViewModel.SelectedTasks : new List<TaskSystem.Presentation.TaskLineSimple>();
            }
        }

        public List<TaskService.Contracts.DTOs.TaskStatusSimpleDTO> TaskStatuses
        {
            get
            {
                // Same fallback as SelectedTasks: an empty list while the view model is missing.
                return ViewModel != null ? ViewModel.TaskStatuses : new List<TaskService.Contracts.DTOs.TaskStatusSimpleDTO>();
            }
        }


        #endregion override

        #region IHandle

        void IHandle<OpenPageEvent>.Handle(OpenPageEvent message)
        {
            // Only page requests for TaskDetailsViewModel that carry OpenTaskSupportData are
            // handled; every other request returns without effect.
            if (message.ViewModelType != typeof(TaskSystem.ViewModels.TaskDetailsViewModel))
            {
                return;
            }

            var data = message.Selected as TaskSystem.Models.OpenTaskSupportData;
            if (data == null)
            {
                return;
            }

            if (programHandler == null)
            {
                programHandler = IOC.diContainer.Resolve<IOpenProgramHandler>();
            }
            programHandler.OpenTaskDetail(data);
        }

        void IHandle<SaveEvent>.Handle(SaveEvent message)
        {
            if (SelectedRow == null)
            {
                return;
            }
        }

        void IHandle<SaveDoneEvent>.Handle(SaveDoneEvent message)
        {
            // A message without a SaveEvent is treated the same as one asking to close on success.
            if (message.SaveEvent == null || message.SaveEvent.CloseOnSucces)
            {
                Close();
            }
            else
            {
                // refresh ribbon
                RadProgram.ribclass?.OnOpenForm();
            }
        }

        #endregion IHandle

        #region private

        /// <summary>
        /// Hooked in OnBootStrapperViewLoaded; releases the view model's view and detaches the
        /// refresh timer's tick handler.
        /// </summary>
        private void TaskListView_Disposed(object sender, EventArgs e)
        {
            if (ViewModel != null)
            {
                ViewModel.DisposeView();
            }
            StopRefreshTimer();
        }

        #endregion private

        #region Telerik events

        /// <summary>
        /// Sets IsCompanyTask and ShowComments to false and fills the ribbon-derived values before
        /// calling the base, then starts the timer with 5 minutes.
        /// </summary>
        public override void WPF_LoadCompleted()
        {
            ViewModel.EmployeeId = Helper.loginResult.UserLogin.ID;
            ViewModel.EmployeeCompany = Helper.loginResult.UserLogin.Company;
            ViewModel.CompanyId = Helper.CurrentCompany;

            ViewModel.IsCompanyTask = false;
            ViewModel.ShowComments = false;

            UpdateViewModelFromCombos();


            base.WPF_LoadCompleted();

            SetRefreshTimer(5);
        }

        /// <summary>
        /// With unsaved changes, the list view model is asked first and the detail view model only
        /// if there is no list view model. Yes saves, No continues without saving, and Cancel
        /// returns before anything changes.
        /// </summary>
        public override async void OnCompanyChanged()
        {
            if (HasChanges && BaseListViewModel != null)
            {
                var choice = RadMessageBox.Show(this, Translations.Translation.GetTranslation("Save changes ?"),
                   this.Text, MessageBoxButtons.YesNoCancel, RadMessageIcon.Question);

                if (choice == DialogResult.Yes)
                {
                    await this.BaseListViewModel.SaveData();
                }
                else if (choice == DialogResult.Cancel)
                {
                    return;
                }
            }
            else if (HasChanges && BaseDetailViewModel != null)
            {
                var choice = RadMessageBox.Show(this, Translations.Translation.GetTranslation("Save changes ?"),
                       this.Text, MessageBoxButtons.YesNoCancel, RadMessageIcon.Question);

                if (choice == DialogResult.Yes)
                {
                    await this.BaseDetailViewModel.SaveData();
                }
                else if (choice == DialogResult.Cancel)
                {
                    return;
                }
            }

            // The search is cleared before switching; HandleSearch runs only if something has set
            // Search again during HandleChangeCompany.
            RadProgram.Search = string.Empty;
            companyId = Helper.CurrentCompany;
            if (BaseListViewModel != null)
            {
                await BaseListViewModel.HandleChangeCompany(companyId);
                if (!string.IsNullOrEmpty(RadProgram.Search))
                {
                    BaseListViewModel.HandleSearch(RadProgram.Search);
                }
            }
            else
            {
                // Without a list view model, the change is published as a CompanyChangedEvent
                // instead of being handled directly.
                PublishEvent(new CompanyChangedEvent(companyId));
            }

            base.OnCompanyChanged();
        }

        #endregion Telerik events

        #region private metode


        private void UpdateViewModelFromCombos()
        {
            // TaskToday is true when any ribbon filter has the identity "SORTING_taskToday".
            ViewModel.TaskToday = RadProgram.RibbonFilters.Where(x => x.Identity == "SORTING_taskToday").Any();
            ViewModel.Employees.AddRange(Helper.AllLogins);
            ViewModel.Companies.AddRange(ViewModel.GetCompanyIntoDto(Helper.companies));
        }


        /// <summary>
        /// Any earlier timer is stopped first so only one tick handler stays attached; for example,
        /// 5 minutes gives 5 * 60 * 1000 = 300000 ms.
        /// </summary>
        private void SetRefreshTimer(int minute)
        {
            StopRefreshTimer();
            timer = new System.Windows.Forms.Timer() { Interval = minute * 60 * 1000 };
            timer.Tick += timer_Tick;
            timer.Enabled = true;
        }

        /// <summary>
        /// Does nothing if no timer was started; otherwise it disables the timer and removes its
        /// tick handler.
        /// </summary>
        private void StopRefreshTimer()
        {
            if (timer == null)
            {
                return;
            }
            timer.Enabled = false;
            timer.Tick -= timer_Tick;
        }

        /// <summary>
        /// Refreshes immediately when this program is the current one or its host window is
        /// floating; otherwise it only sets NeedRefresh.
        /// </summary>
        private void timer_Tick(object sender, EventArgs e)
        {
            var defaultIsVisible = false;
            if (RadProgram != null && RadMain.Instance.GetHostWindow(RadProgram.MdiChild) != null)
            {
                defaultIsVisible = RadMain.Instance.GetHostWindow(RadProgram.MdiChild).DockState == Telerik.WinControls.UI.Docking.DockState.Floating;
            }

            if (RadMain.Instance.Currentprogram == RadProgram || defaultIsVisible)
            {
                OnRefresh(ipoRefreshReason.ByProgram);
            }
            else
            {
                NeedRefresh = true;
            }

        }

        #region details view -


        /// <summary>
        /// Always shows the details host and returns it; a new details bootstrapper is built only
        /// when RadProgram.ToolWindowContent is non-null.
        /// </summary>
        public override System.Windows.Forms.Control GetCustomToolWindowContent()
        {
            RadProgram.DetailsElementHost.Visible = true;
            RadProgram.DetailsElementHost.AutoSize = false;
            if (RadProgram.ToolWindowContent != null)
            {
                detailsBootStrapper = new WinformsCaliburnBootstrapper<TaskSystem.ViewModels.TaskListDetailsViewModel>(
                    RadProgram.DetailsElementHost, IOC.diContainer);
                detailsBootStrapper.DisplayView();
                detailsBootStrapper.ViewLoaded += BootStrapperViewLoaded;
                detailsBootStrapper.KeyDownEvent += mdiChild_KeyDown_Input;
            }
            return RadProgram.DetailsElementHost;
        }

        /// <summary>
        /// Copies the list view model's lookups into the details view model, keeping only employees
        /// of the login's company. It sets the ListViewModel back-reference, translates, and then
        /// loads the selected task.
        /// </summary>
        private async void BootStrapperViewLoaded(object sender, EventArgs e)
        {
            if (detailsBootStrapper?.ViewModel != null)
            {
                detailsBootStrapper.ViewModel.Companies = Helper.companies.ToList();
                detailsBootStrapper.ViewModel.Employees = ViewModel.Employees.Where(x => x.Company == Helper.loginResult.UserLogin.Company).ToList();
                detailsBootStrapper.ViewModel.TaskGroups = ViewModel.TaskGroups;
                detailsBootStrapper.ViewModel.TaskStatuses = ViewModel.TaskStatuses;
                detailsBootStrapper.ViewModel.TaskPriorities = ViewModel.TaskPriorities;

                detailsBootStrapper.ViewModel.TelerikTheme = ViewModel.TelerikTheme;
                detailsBootStrapper.ViewModel.ListViewModel = ViewModel;

                detailsBootStrapper.ViewModel.TranslateNow();
                await detailsBootStrapper.ViewModel.LoadSeletedTask();
            }
        }

        #endregion



        public override void DetailsViewDisplaying()
        {
            if (detailsBootStrapper?.ViewModel == null)
            {
                return;
            }

            // When no task is selected, the details view model gets id 0.
            detailsBootStrapper.ViewModel.SelectedTaskId = ViewModel.SelectedTask != null ? ViewModel.SelectedTask.Id : 0;
        }


        public override async void DetailsViewDisplayed()
        {
            await TaskChanged();
        }

        /// <summary>
        /// Does nothing while the details window is closed; otherwise it syncs the selected id (0
        /// when none) and reloads the details.
        /// </summary>
        public async Task TaskChanged()
        {
            if (!RadMain.Instance.DetailsWindowOpen)
            {
                return;
            }

            detailsBootStrapper.ViewModel.SelectedTaskId = ViewModel.SelectedTask != null ? ViewModel.SelectedTask.Id : 0;

            await this.detailsBootStrapper.ViewModel.LoadSeletedTask();
        }

        /// <summary>
        /// The base translation runs first; the details view model is translated only if it exists.
        /// </summary>
        public override void TranslateNow()
        {
            base.TranslateNow();

            if (detailsBootStrapper?.ViewModel == null)
            {
                return;
            }

            detailsBootStrapper.ViewModel.TranslateNow();
        }

        /// <summary>
        /// Returns silently if there is no view model or no task with that id.
        /// </summary>
        public void UpdateIsFollowing(int taskId, bool isFollowing)
        {
            if (ViewModel == null)
            {
                return;
            }

            var task = ViewModel.Tasks.Where(x => x.Id == taskId).FirstOrDefault();
            if (task == null)
            {
                return;
            }

            // The state is read before IsFollowing changes; an Unchanged task stays Unchanged, and
            // a Modified one takes ViewModel.TaskDetail's state.
            var updateState = task.ObjectState == WpfControls.Layout.ObjectState.Modified ? ViewModel.TaskDetail.ObjectState : WpfControls.Layout.ObjectState.Unchanged;
            task.IsFollowing = isFollowing;
            task.ObjectState = updateState;
            // Refreshes the ribbon after the state update so it reflects the changed row.
            RadProgram.ribclass.OnSelectedRowChanged();
        }

        #endregion Telerik events

        /// <summary>
        /// Disposes the components container only on explicit disposal (disposing true), then
        /// always calls the base.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets font auto-scaling, an 800×450 client area and the window title.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(800, 450);
            Text = "TaskListView";
        }
    }
}
