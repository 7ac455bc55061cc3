using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Autofac;
using Caliburn.Micro;
using ReleaseNotesWPF.Presentations;
using ReleaseNotesWPF.ViewModels;
using ReleaseNotesWPF.ViewModels.Dialogs;

namespace jalvoTra
{
  public partial class ReleaseWebhookListView : 
    WpfForm<ReleaseWebhookListViewModel>, 
    ISupportLayoutSerialize, 
    IHandle<Events.SaveEvent>,
    IHandle<Events.SaveDoneEvent>
  {
    // Details window
    protected WpfWinforms.WinformsCaliburnBootstrapper<ReleaseWebhookListDetailViewModel> detailsBootStrapper;

    /// <summary>
    /// Stays false until OnBootStrapperViewLoaded runs, so SetLayoutData calls made before then are
    /// held back and replayed.
    /// </summary>
    private bool bootStrapperIsReady = false;
    /// <summary>
    /// Layout text held back until the view is ready; cleared once applied so it is never applied
    /// twice.
    /// </summary>
    private string layout = null;

    public ReleaseWebhookListView(Autofac.IContainer container) : base(container)
    {
    }

    /// <summary>
    /// Override RegisterView on WPF ViewModel with handling
    /// for things to do after the BootStrapper have loaded the WPF View
    /// Example calling EventReceiver, applying theme etc.
    /// </summary>
    protected override void OnBootStrapperViewLoaded()
    {
      base.OnBootStrapperViewLoaded();

      // Subscribe on event
      EventSender.Subscribe(this);

      if (ViewModel != null)
      {
        ViewModel.EmployeeId = Helper.loginResult.UserLogin.ID;
        ViewModel.CompanyId = Helper.CurrentCompany;
        ViewModel.ShowLoadedEvent += ShowLoadTime;
      }

      // Apply theme when load is done
      OnThemeChanged();

      // We are now ready to assign any layout if there is any
      bootStrapperIsReady = true;
      // Applies any layout that SetLayoutData stored before the view was ready.
      if (!string.IsNullOrWhiteSpace(layout))
      {
        // Set layoutdata
        SetLayoutData(layout);
        layout = null;
      }

      // Apply theme when load is done
      OnThemeChanged();

      // Search on if any search criteria exist on RadProgram
      var search = RadProgram.Search;
      if (!string.IsNullOrWhiteSpace(search))
      {
        RadProgram.Search = search;
        OnRefreshBySearchBox(search);
      }

      // Lets the view model release its view when the form is disposed.
      Disposed += TaskListView_Disposed;

      // Creates the side panel view only once, even if this load runs again.
      if (detailsBootStrapper == null)
      {
        detailsBootStrapper = new WpfWinforms.WinformsCaliburnBootstrapper<ReleaseWebhookListDetailViewModel>(RadProgram.DetailsElementHost, IOC.diContainer);
        detailsBootStrapper.DisplayView();
        // The detail view model is filled only after its view has loaded; see
        // BootStrapperViewLoaded.
        detailsBootStrapper.ViewLoaded += BootStrapperViewLoaded;
        detailsBootStrapper.KeyDownEvent += mdiChild_KeyDown_Input;
      }
    }

    /// <summary>
    /// Returns the view model layout as text, or an empty string when there is no view model or no
    /// layout stream.
    /// </summary>
    public string GetLayoutData()
    {
      string layout = "";
      if (ViewModel != null)
      {
        Stream LayoutSource = ViewModel.GetLayout();
        if (LayoutSource != null)
        {
          StreamReader reader = new StreamReader(LayoutSource);
          layout = reader.ReadToEnd();
        }
      }

      return layout;
    }

    public void SetLayoutData(string layoutData)
    {
      // Before the view is ready the layout is only stored, including empty or whitespace text.
      if (!bootStrapperIsReady)
        layout = layoutData;
      else if (ViewModel != null && !string.IsNullOrWhiteSpace(layoutData))
      {
        byte[] byteArray = System.Text.Encoding.UTF8.GetBytes(layoutData);
        var reader = new MemoryStream(byteArray);
        ViewModel.SetLayout(reader);
      }
    }

    void IHandle<Events.SaveEvent>.Handle(Events.SaveEvent message)
    {
      // Returns both when a row is selected and when none is, so this handler changes nothing.
      if (SelectedRow == null)
        return;
    }

    void IHandle<Events.SaveDoneEvent>.Handle(Events.SaveDoneEvent message)
    {
      // A missing SaveEvent is treated like close-on-success.
      if (message.SaveEvent == null || message.SaveEvent.CloseOnSucces)
        Close();
      else if (RadProgram.ribclass != null)
        RadProgram.ribclass.OnOpenForm();
    }

    void TaskListView_Disposed(object sender, EventArgs e)
    {
      ViewModel?.DisposeView();
    }

    public override void WPF_LoadCompleted()
    {
      // Sets the employee and company again once the WPF load completes, before the base handling
      // runs.
      ViewModel.EmployeeId = Helper.loginResult.UserLogin.ID;
      ViewModel.CompanyId = Helper.CurrentCompany;

      base.WPF_LoadCompleted();
    }

    /// <summary>
    /// Get a reference to the detail view that are in a tool window
    /// </summary>
    /// <returns></returns>
    public override Control GetCustomToolWindowContent()
    {
      RadProgram.DetailsElementHost.Visible = true;
      RadProgram.DetailsElementHost.AutoSize = false;

      // Builds a new detail bootstrapper, replacing the one from load, whenever tool window
      // content exists.
      if (RadProgram.ToolWindowContent != null)
      {
        detailsBootStrapper = new WpfWinforms.WinformsCaliburnBootstrapper<ReleaseWebhookListDetailViewModel>(RadProgram.DetailsElementHost, IOC.diContainer);
        detailsBootStrapper.DisplayView();
        detailsBootStrapper.ViewLoaded += BootStrapperViewLoaded;
        detailsBootStrapper.KeyDownEvent += mdiChild_KeyDown_Input;
      }
      // The same host control is always returned, whether or not a new view was bootstrapped.
      return RadProgram.DetailsElementHost;
    }

    /// <summary>
    /// Make sure you have needed variables set inside the viewmodel
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void BootStrapperViewLoaded(object sender, EventArgs e)
    {
      // Does nothing until the detail view model exists.
      if (detailsBootStrapper?.ViewModel == null)
        return;
      
      // With no selection the id becomes 0.
      detailsBootStrapper.ViewModel.SelectedReleaseWebhookId = ViewModel.SelectedReleaseWebhook?.Id ?? 0;
      detailsBootStrapper.ViewModel.SelectedReleaseWebhook = ViewModel.SelectedReleaseWebhook;
      detailsBootStrapper.ViewModel.Softwares = ViewModel.Softwares;
      detailsBootStrapper.ViewModel.TelerikTheme = ViewModel.TelerikTheme;
      // Gives the detail view model a link back to this list's view model.
      detailsBootStrapper.ViewModel.ListViewModel = ViewModel;
      detailsBootStrapper.ViewModel.TranslateNow();
    }

    /// <summary>
    /// Pushes the current selection into the detail view model each time the side panel is shown.
    /// </summary>
    public override void DetailsViewDisplaying()
    {
      if (detailsBootStrapper?.ViewModel == null)
        return;
      
      detailsBootStrapper.ViewModel.Softwares = ViewModel.Softwares;
      detailsBootStrapper.ViewModel.SelectedReleaseWebhook = ViewModel.SelectedReleaseWebhook;
      detailsBootStrapper.ViewModel.SelectedReleaseWebhookId = ViewModel.SelectedReleaseWebhook?.Id ?? 0;
      //Binding from viewmodel doesnt work because the instance of ReleaseWebhookListDetailViewModel is changed and rebind doesnt work.
      //Only via setters.
    }

    public override void TranslateNow()
    {
      base.TranslateNow();

      if (detailsBootStrapper?.ViewModel == null)
        return;

      // Passes translation on to the side panel so it matches the list.
      detailsBootStrapper.ViewModel.TranslateNow();
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }
  }
}
