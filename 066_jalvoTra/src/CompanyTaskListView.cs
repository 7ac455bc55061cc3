/*
 * Shows the company task list together with a separate details view. On load, the list view model
 * receives the logged-in employee, the current company and the company list, and is marked as a
 * company task list with comments shown. Held layout and the search text are then replayed, and a
 * second bootstrapper is created to host the details view model. When the details view loads, it
 * gets the lookup lists and a reference back to the list view model, and selection changes push
 * the selected task id to it. Event-sender messages open task details or, after a save, close the
 * form or update the ribbon. A timer started when WPF loading completes refreshes the list every
 * five minutes.
 */
using Autofac;
using Caliburn.Micro;
using jalvoTra.Interfaces;
using Mobiles.Contracts.DTOs;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using elbeLix;
using TaskSystem.Presentation;
using TaskService.Contracts.DTOs;
using Timer = System.Windows.Forms.Timer;
using CommonDTO;
using TaskSystem.ViewModels;
using AutoMapper;
using Events;
using TaskSystem.Models;
using System.Windows.Forms;
using WpfControls.Layout;
using Events.Delegates;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Docking;
using WpfControls;

namespace jalvoTra
{
  public class CompanyTaskListView : WpfForm<TaskListViewModel>, ISupportLayoutSerialize, IHandle<SaveEvent>, IHandle<SaveDoneEvent>, IHandle<OpenPageEvent>
  {
    public CompanyTaskListView(Autofac.IContainer container)
            : base(container)
    { }

    /// <summary>
    /// Hosts the details view model in RadProgram.DetailsElementHost; it is null until created on
    /// load or by GetCustomToolWindowContent, and each details method checks it first.
    /// </summary>
    protected WpfWinforms.WinformsCaliburnBootstrapper<TaskListDetailsViewModel> detailsBootStrapper;
    /// <summary>
    /// Resolved from the container on the first task-detail request and reused after that.
    /// </summary>
    IOpenProgramHandler programHandler = null;

    private bool bootStrapperIsReady = false;
    private string layout = null;
    /// <summary>
    /// Windows Forms timer, so its Tick handler runs on the UI thread; it is replaced by
    /// SetRefreshTimer and stopped when the form is disposed.
    /// </summary>
    private Timer timer = null;
    private System.ComponentModel.IContainer components = null;


    protected override void OnBootStrapperViewLoaded()
    {
      base.OnBootStrapperViewLoaded();

      EventSender.Subscribe(this);

      if (ViewModel != null)
      {
        // The same employee, company and flag values are set again in WPF_LoadCompleted.
        ViewModel.EmployeeId = Helper.loginResult.UserLogin.ID;
        ViewModel.EmployeeCompany = Helper.loginResult.UserLogin.Company;
        ViewModel.CompanyId = Helper.CurrentCompany;
        ViewModel.Companies = ViewModel.GetCompanyIntoDto(Helper.companies);
        ViewModel.IsCompanyTask = true;
        ViewModel.ShowComments = true;
        ViewModel.ShowLoadedEvent += ShowLoadTime;
        ViewModel.ChangeCompanyEvent += ChangeCompany;
      }

      OnThemeChanged();
      bootStrapperIsReady = true;
      if (!string.IsNullOrWhiteSpace(layout))
      {
        SetLayoutData(layout);
        layout = null;
      }

      OnThemeChanged();

      var searchText = RadProgram.Search;
      if (!string.IsNullOrWhiteSpace(searchText))
      {
        RadProgram.Search = searchText;
        OnRefreshBySearchBox(searchText);
      }

      // On dispose, the view model's view is disposed and the refresh timer is stopped.
      Disposed += TaskListView_Disposed;

      // The null check stops a repeated load from creating a second details host here.
      if (detailsBootStrapper == null)
      {
        detailsBootStrapper = new WpfWinforms.WinformsCaliburnBootstrapper<TaskListDetailsViewModel>(RadProgram.DetailsElementHost, IOC.diContainer);

        detailsBootStrapper.DisplayView();
        detailsBootStrapper.ViewLoaded += BootStrapperViewLoaded;
        detailsBootStrapper.KeyDownEvent += mdiChild_KeyDown_Input;
      }
    }

    #region Serialize
    /// <summary>
    /// Reads the view model's layout stream to its end as text, giving an empty string when there
    /// is no view model or no layout stream.
    /// </summary>
    public string GetLayoutData()
    {
      var serializerData = "";
      if (ViewModel != null)
      {
        var layout = ViewModel.GetLayout();
        if (layout != null)
        {
          var sr = new StreamReader(layout);
          serializerData = sr.ReadToEnd();
        }
      }

      return serializerData;
    }

    /// <summary>
    /// Before loading completes, the text is only stored, and a later call replaces it; afterwards,
    /// null or whitespace text is ignored and any other text reaches the view model as a UTF-8
    /// memory stream.
    /// </summary>
    public void SetLayoutData(string layoutData)
    {
      if (!bootStrapperIsReady)
      {
        layout = layoutData;
        return;
      }

      if (ViewModel != null && !string.IsNullOrWhiteSpace(layoutData))
      {
        var byteArray = Encoding.UTF8.GetBytes(layoutData);
        var stream = new MemoryStream(byteArray);

        ViewModel.SetLayout(stream);
      }
    }
    #endregion Serialize

    public TaskLineSimple SelectedTask
    {
      get
      {
        return ViewModel?.SelectedTask;
      }
    }

    /// <summary>
    /// Returns a new empty list instead of null when there is no view model, so callers can iterate
    /// without checking.
    /// </summary>
    public List<TaskLineSimple> SelectedTasks
    {
      get
      {
        if (ViewModel == null)
          return new List<TaskLineSimple>();

        return ViewModel.SelectedTasks;
      }
    }

    public List<TaskStatusSimpleDTO> TaskStatuses
    {
      get
      {
        if (ViewModel == null)
          return new List<TaskStatusSimpleDTO>();

        return ViewModel.TaskStatuses;
      }
    }

    /// <summary>
    /// Reacts only to requests for TaskDetailsViewModel whose Selected payload is
    /// OpenTaskSupportData; any other message is ignored.
    /// </summary>
    void IHandle<OpenPageEvent>.Handle(OpenPageEvent message)
    {
      if (message.ViewModelType != typeof(TaskDetailsViewModel))
      {
        return;
      }

      var options = message.Selected as OpenTaskSupportData;
      if (options == null)
      {
        return;
      }

      if (programHandler == null)
      {
        programHandler = IOC.diContainer.Resolve<IOpenProgramHandler>();
      }
      programHandler.OpenTaskDetail(options);
    }

    void IHandle<SaveEvent>.Handle(SaveEvent message)
    {
      if (SelectedRow == null)
        return;

    }

    void IHandle<SaveDoneEvent>.Handle(SaveDoneEvent message)
    {
      // With no originating SaveEvent, or one that asks to close on success, the form closes;
      // otherwise the ribbon, when present, gets OnOpenForm.
      if (message.SaveEvent == null || message.SaveEvent.CloseOnSucces)
      {
        Close();
      }
      else if (RadProgram.ribclass != null)
      {
        RadProgram.ribclass.OnOpenForm();
      }
    }

    private void TaskListView_Disposed(object sender, EventArgs e)
    {
      if (ViewModel != null)
      {
        ViewModel.DisposeView();
      }

      StopRefreshTimer();
    }

    /// <summary>
    /// ViewModel is dereferenced without a null check here, so it must exist. Employees and
    /// companies are added first, the identity and flags are then reapplied, and the refresh timer
    /// starts at five minutes.
    /// </summary>
    public override void WPF_LoadCompleted()
    {
      UpdateViewModelFromCombos();
      ViewModel.EmployeeId = Helper.loginResult.UserLogin.ID;
      ViewModel.EmployeeCompany = Helper.loginResult.UserLogin.Company;
      ViewModel.CompanyId = Helper.CurrentCompany;
      ViewModel.Companies = ViewModel.GetCompanyIntoDto(Helper.companies);
      ViewModel.IsCompanyTask = true;
      ViewModel.ShowComments = true;
      base.WPF_LoadCompleted();
      SetRefreshTimer(5);
    }

    private void UpdateViewModelFromCombos()
    {
      // update employees list with ALL employees, from all companies
      ViewModel.Employees.AddRange(Helper.AllLogins);
      ViewModel.Companies.AddRange(ViewModel.GetCompanyIntoDto(Helper.companies));
    }

    /// <summary>
    /// Converts minutes to milliseconds, so 5 gives 5 * 1000 * 60 = 300000. The previous timer is
    /// stopped first so it stops ticking into timer_Tick.
    /// </summary>
    private void SetRefreshTimer(int minute)
    {
      StopRefreshTimer();
      timer = new Timer();
      timer.Interval = (minute * 1000) * 60;
      timer.Tick += timer_Tick;
      timer.Enabled = true;
    }

    /// <summary>
    /// Disables the timer and detaches the tick handler; does nothing when no timer has been
    /// created.
    /// </summary>
    private void StopRefreshTimer()
    {
      if (timer == null)
        return;

      timer.Enabled = false;
      timer.Tick -= timer_Tick;
    }

    private void timer_Tick(object sender, EventArgs e)
    {
      bool hostWinDockStateIsFloating = false;
      if (RadProgram != null)
      {
        var winHost = RadMain.Instance.GetHostWindow(RadProgram.MdiChild);

        if (winHost != null)
        {
          hostWinDockStateIsFloating = winHost.DockState == DockState.Floating;
        }
      }

      // Refreshes at once only when this program is the main window's current program or its host
      // window is floating; otherwise it only sets NeedRefresh.
      if (RadMain.Instance.Currentprogram == RadProgram || hostWinDockStateIsFloating)
      {
        OnRefresh(ipoRefreshReason.ByProgram);
      }
      else
      {
        NeedRefresh = true;
      }
    }

    /// <summary>
    /// Makes the details host visible at a fixed size. When the program has tool window content, it
    /// builds a new details bootstrapper in that host, replacing any earlier one, and returns the
    /// host as the content.
    /// </summary>
    public override Control GetCustomToolWindowContent()
    {
      RadProgram.DetailsElementHost.Visible = true;
      RadProgram.DetailsElementHost.AutoSize = false;

      if (RadProgram.ToolWindowContent != null)
      {
        detailsBootStrapper = new WpfWinforms.WinformsCaliburnBootstrapper<TaskListDetailsViewModel>(RadProgram.DetailsElementHost, IOC.diContainer);

        detailsBootStrapper.DisplayView();
        detailsBootStrapper.ViewLoaded += BootStrapperViewLoaded;
        detailsBootStrapper.KeyDownEvent += mdiChild_KeyDown_Input;
      }


      return RadProgram.DetailsElementHost;
    }

    /// <summary>
    /// Fires when the details view has loaded. It receives all companies, only the employees of the
    /// logged-in user's company, the list's groups, statuses, priorities and theme, and the list
    /// view model itself, then translates and loads the selected task.
    /// </summary>
    private async void BootStrapperViewLoaded(object sender, EventArgs e)
    {
      if (detailsBootStrapper?.ViewModel == null)
      {
        return;
      }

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

    public override void DetailsViewDisplaying()
    {
      if (detailsBootStrapper?.ViewModel == null)
      {
        return;
      }

      // Uses 0 as the task id when nothing is selected.
      detailsBootStrapper.ViewModel.SelectedTaskId = ViewModel.SelectedTask != null ? ViewModel.SelectedTask.Id : 0;
    }

    public async override void DetailsViewDisplayed()
    {
      await TaskChanged();
    }


    /// <summary>
    /// Does nothing unless the main window's details window is open and the details view model
    /// exists; otherwise it pushes the current selection's id (0 when none) and reloads that task.
    /// </summary>
    public async Task TaskChanged()
    {
      if (!RadMain.Instance.DetailsWindowOpen || detailsBootStrapper?.ViewModel == null)
      {
        return;
      }

      detailsBootStrapper.ViewModel.SelectedTaskId = ViewModel.SelectedTask != null ? ViewModel.SelectedTask.Id : 0;
      await detailsBootStrapper.ViewModel.LoadSeletedTask();
    }

    public override void TranslateNow()
    {
      base.TranslateNow();

      if (detailsBootStrapper?.ViewModel == null)
      {
        return;
      }

      // Translates the details view as well, once the details view model exists.
      detailsBootStrapper.ViewModel.TranslateNow();
    }

    /// <summary>
    /// Sets the following flag on the listed task with the given id, then asks the ribbon to react
    /// as if the selected row changed; it returns early without a view model or a matching task.
    /// </summary>
    public void UpdateIsFollowing(int taskId, bool isFollowing)
    {
      if (ViewModel == null)
      {
        return;
      }

      var selectedTask = ViewModel.Tasks.Where(x => x.Id == taskId).FirstOrDefault();
      if (selectedTask == null)
      {
        return;
      }

      // A row in NotLoaded state takes TaskDetail's object state; any other row becomes Unchanged,
      // so a Modified row, for example, ends up Unchanged.
      var newObjectState = selectedTask.ObjectState == WpfControls.Layout.ObjectState.NotLoaded ? ViewModel.TaskDetail.ObjectState : WpfControls.Layout.ObjectState.Unchanged;

      selectedTask.IsFollowing = isFollowing;
      selectedTask.ObjectState = newObjectState;

      RadProgram.ribclass.OnSelectedRowChanged();
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(800, 450);
      this.Text = "CompanyTaskListView";
    }
  }
}
