/*
 * Hosts the employee list view model in a form, subscribes to the event aggregator and runs a
 * second bootstrapper for a details panel that shows the currently selected employee. Layout text
 * that arrives before the bootstrapper view has loaded is held in a field and replayed once
 * loading finishes; it reaches the view model as a UTF-8 stream and is read back the same way.
 * OpenPageEvent opens at most one live page per employee, tracked in a dictionary that is pruned
 * as pages are disposed. Saves publish a SaveEvent tagged with this view model's type, and
 * SaveDoneEvent then either closes the form or resets the ribbon. A "Hide Closed Employees"
 * registry value sets the active-only filter at load and is written back when the form is
 * disposed.
 */
using Autofac;
using Caliburn.Micro;
using CustomerContracts.ViewModels;
using Employees.Presentations;
using Employees.Services;
using Employees.ViewModels;
using Employees.ViewModels.Dialogs;
using Employees.Views.Dialogs;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using WpfControls;
using Events;
using DependencyInjection;
using Telerik.WinControls.UI;
using System.Windows.Input;
using WpfWinforms;

namespace jalvoTra
{
    using Employee = Employees.Presentations.Employee;
  internal class EmployeesListView : WpfForm<EmployeeListViewModel>, ISupportLayoutSerialize, IHandle<SaveDoneEvent>, IHandle<OpenPageEvent>, IHandle<SelectionChangedEvent>
  {

    /// <summary>
    /// Hosts EmployeeDetailsPanelViewModel inside RadProgram.DetailsElementHost; created either in
    /// OnBootStrapperViewLoaded or in GetCustomToolWindowContent.
    /// </summary>
    protected WinformsCaliburnBootstrapper<EmployeeDetailsPanelViewModel> detailsBootStrapper;

    /// <summary>
    /// Lets a repeated OpenPageEvent for the same employee activate the existing page instead of
    /// opening another; PageDisposed removes entries.
    /// </summary>
    private Dictionary<Employee, mdiChild> employeePages = new Dictionary<Employee, mdiChild>();
    /// <summary>
    /// Stays false until OnBootStrapperViewLoaded runs; until then SetLayoutData only stores its
    /// text in layout.
    /// </summary>
    private bool bootStrapperIsReady = false;
    private string layout = null;
    /// <summary>
    /// Resolved on first use by the RegistryHandler property.
    /// </summary>
    IRegistryHandler registryHandler = null;



  public EmployeesListView(Autofac.IContainer container) : base(container)
    {
    }
    protected override void OnBootStrapperViewLoaded()
    {


      base.OnBootStrapperViewLoaded();

      // Registrera i händelsehanteraren
      EventSender.Subscribe(this);

      if (this.ViewModel != null)
      {
        Dictionary<string, List<string>> localFilters = Filter.ToDictionary(x => x.Identity, x => x.StringValues);
      }

      if (this.ViewModel != null)
      {
        ViewModel.CompanyId = Helper.CurrentCompany;

        // Turns each filter into an Identity to StringValues entry, the shape the view model
        // expects.
        Dictionary<string, List<string>> theFilters = Filter.ToDictionary(x => x.Identity, x => x.StringValues);
        this.ViewModel.Filters = theFilters;

        ViewModel.CloseProgramEvent += ViewModel_CloseProgramEvent;


      }



      OnThemeChanged(); // refresh the theme to get correct colors on tabcontrols after setting item data



      // The flag is set before the replay so SetLayoutData sends the stored text to the view model
      // instead of storing it again; clearing layout afterwards keeps it from being applied twice.
      this.bootStrapperIsReady = true;
      if (!string.IsNullOrWhiteSpace(this.layout))
      {
        SetLayoutData(this.layout);
        this.layout = null;
      }

      OnThemeChanged(); // refresh the theme to get correct colors on tabcontrols after setting item data



      // Re-applies whatever search text the program already holds so the list is filtered by it.
      string searchText = this.RadProgram.Search;

      if (!string.IsNullOrWhiteSpace(searchText))
      {
        this.RadProgram.Search = searchText;
        this.OnRefreshBySearchBox(searchText);
      }

      // Skipped when GetCustomToolWindowContent has already created the details bootstrapper.
      if (this.detailsBootStrapper == null)
      {
        this.detailsBootStrapper = new WinformsCaliburnBootstrapper<EmployeeDetailsPanelViewModel>(RadProgram.DetailsElementHost, IOC.diContainer);
        this.detailsBootStrapper.DisplayView();
        this.detailsBootStrapper.ViewLoaded += DetailsBootStrapperViewLoaded;
        this.detailsBootStrapper.KeyDownEvent += this.mdiChild_KeyDown_Input;
      }


      // View_Disposed saves the active-only setting back to the registry.
      this.Disposed += View_Disposed;

      registerBtnShowOnlyActiveEmployee();

    }
    private void ViewModel_CloseProgramEvent()
    {
      this.Close();
    }

    /// <summary>
    /// Hands the details panel the list's theme and the list view model, translates it, then awaits
    /// OnLoaded with the current operator id.
    /// </summary>
    private async void DetailsBootStrapperViewLoaded(object sender, EventArgs e)
    {
      if (this.detailsBootStrapper?.ViewModel != null)
      {
        detailsBootStrapper.ViewModel.TelerikTheme = ViewModel.TelerikTheme;
        detailsBootStrapper.ViewModel.ListViewModel = this.ViewModel;

        detailsBootStrapper.ViewModel.TranslateNow();
        await detailsBootStrapper.ViewModel.OnLoaded(Helper.WLOperatorID);
      }
    }
    public string GetLayoutData()
    {
      // Returns an empty string when there is no view model or it returns no layout stream.
      string result = "";
      if (this.ViewModel != null)
      {
        Stream layoutStream = ViewModel.GetLayout();
        if (layoutStream != null)
        {
          StreamReader sr = new StreamReader(layoutStream);
          result = sr.ReadToEnd();
        }
      }
      return result;
    }

    /// <summary>
    /// Once the view has loaded, empty or whitespace-only layout text is ignored.
    /// </summary>
    public void SetLayoutData(string layoutData)
    {
      if (!this.bootStrapperIsReady)
      {
        this.layout = layoutData;
      }
      else if (this.ViewModel != null && !string.IsNullOrWhiteSpace(layoutData))
      {
        byte[] byteArray = System.Text.Encoding.UTF8.GetBytes(layoutData);
        MemoryStream stream = new MemoryStream(byteArray);
        this.ViewModel.SetLayout(stream);
      }
    }


    /// <summary>
    /// Getter för valda Employees i Employee List Views grid
    /// </summary>
    public List<Employee> SelectedEmployees
    {
      get
      {
        return this.ViewModel != null ? this.ViewModel.SelectedEmployees : new List<Employee>();
      }
    }


    void IHandle<OpenPageEvent>.Handle(OpenPageEvent message)
    {
      // Only Employee selections are handled; other selection types are ignored.
      if (message.Selected is Employee employee)
      {
        mdiChild openPage = null;
        if (this.employeePages.TryGetValue(employee, out openPage))
        {
          // A page that is already disposed falls through, and a new one is opened in its place.
          if (!openPage.IsDisposed)
          {
            RadMain.Instance.SetActiveWindow(openPage);
            return;
          }
        }
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        parameters.Add(FormParameterNames.Data, employee);

        mdiChild child = this.OpenForm(message.ViewModelType, parameters);
        if (child != null)
        {
          child.Disposed += PageDisposed;
          // The indexer is used rather than Add, so a stale entry for the same employee is
          // overwritten.
          this.employeePages[employee] = child;
        }
      }
    }

    /// <summary>
    /// Each call where ToolWindowContent is non-null creates a new details bootstrapper, replacing
    /// any earlier one; the host is returned either way.
    /// </summary>
    public override Control GetCustomToolWindowContent()
    {

      RadProgram.DetailsElementHost.Visible = true;
      RadProgram.DetailsElementHost.AutoSize = false;

      if (RadProgram.ToolWindowContent != null)
      {
        detailsBootStrapper = new WinformsCaliburnBootstrapper<EmployeeDetailsPanelViewModel>(RadProgram.DetailsElementHost, IOC.diContainer);
        detailsBootStrapper.DisplayView();
        detailsBootStrapper.ViewLoaded += DetailsBootStrapperViewLoaded;
        detailsBootStrapper.KeyDownEvent += this.mdiChild_KeyDown_Input;
      }

      return RadProgram.DetailsElementHost;
    }

    public override void DetailsViewDisplayed()
    {
      ConfigValueChanged();
    }

    public void ConfigValueChanged()
    {
      // Does nothing while the details window is closed; DetailsViewDisplayed calls this again
      // when it opens.
      if (!RadMain.Instance.DetailsWindowOpen) { return; }
      if (this.detailsBootStrapper?.ViewModel != null)
      {
        detailsBootStrapper.ViewModel.Employee = this.ViewModel.SelectedEmployee;
      }
    }

    void IHandle<SelectionChangedEvent>.Handle(SelectionChangedEvent message)
    {
      // Ignores selection changes raised by other view model types.
      if (message.ViewModelType != this.ViewModel.GetType()) { return; }
      this.ConfigValueChanged();
      return;
    }

    /// <summary>
    /// Anropades via event handler
    /// </summary>
    /// <param name="message"></param>
    void IHandle<SaveDoneEvent>.Handle(SaveDoneEvent message)
    {
      // A save with no SaveEvent, or one from this view model's type asking to close on success,
      // closes the screen; otherwise the ribbon is reset and the list reloads only after the employee wizard saved.
      if (message.SaveEvent == null || (message.SaveEvent.CloseOnSucces && message.SaveEvent.ViewModelType == this.ViewModel.GetType()))
      {
        this.Close();
        return;
      }
      else
      {
        // Resets the ribbon on the other paths.
        if (RadProgram.ribclass != null) { RadProgram.ribclass.OnOpenForm(); }

        if (message.SaveEvent.ViewModelType == typeof(EmployeeWizardViewModel))
          this.OnRefresh(ipoRefreshReason.ByRefreshClick);
      }

    }

    public override bool OnSave()
    {
      // Returns false in every case; the view model type lets SaveDoneEvent match the reply to
      // this form.
      this.PublishEvent(new SaveEvent(false, this.ViewModel.GetType()));

      return false;
    }

    public override bool OnSave(bool AllowRefresh)
    {
      // For example, OnSave(true) publishes SaveEvent(false, type), and OnSave(false) publishes
      // SaveEvent(true, type).
      this.PublishEvent(new SaveEvent(!AllowRefresh, this.ViewModel.GetType()));

      return false;
    }

    private void PageDisposed(object sender, EventArgs e)
    {
      if (employeePages.Values.Contains(sender))
      {
        // Finds the entry whose page is the disposed sender and removes it by employee key.
        KeyValuePair<Employee, mdiChild> contact = employeePages.Where(p => p.Value == (mdiChild)sender).FirstOrDefault();
        this.employeePages.Remove(contact.Key);
      }
    }
    public List<Employee> EmployeeList
    {
      get
      {
        // ToList returns a new list, so callers cannot change the view model's collection through
        // it.
        return this.ViewModel != null ? this.ViewModel.Employees.ToList() : new List<Employee>();
      }
    }

    public override void Expand()
    {
      // Other listeners learn the new expand state before the base class expands.
      this.PublishEvent(new ExpandToggleEvent(true));
      base.Expand();
    }

    internal override void Collapse()
    {
      this.PublishEvent(new ExpandToggleEvent(false));
      base.Collapse();
    }

    public override bool HasChanges
    {
      get
      {
        // The getter asks the view model, so a value passed to the setter is not returned by this
        // getter.
        return this.ViewModel != null ? this.ViewModel.HasChanges() : false;
      }
      set
      {
        base.HasChanges = value;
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


    private void registerBtnShowOnlyActiveEmployee()
    {
      // Falls back to "false" when no handler resolves or the value is missing; TryParse also
      // leaves visible false for text that does not parse.
      string value = RegistryHandler?.GetValue("Hide Closed Employees", "false") ?? "false";
      bool.TryParse(value, out bool visible);

      // Stores the inverted value at once; View_Disposed later overwrites it with the view model's
      // current setting.
      RegistryHandler.SetValue("Hide Closed Employees", (!visible).ToString());

      ViewModel.ShowOnlyActiveEmployes = visible;

      // The ribbon radio button is looked up by the same name as the registry key.
      RadRadioButtonElement miToggle = (RadProgram.GetRadItem("Hide Closed Employees") as RadRadioButtonElement);
      miToggle.IsChecked = visible;
    }


    private void View_Disposed(object sender, EventArgs e)
    {
      RegistryHandler.SetValue("Hide Closed Employees", ViewModel.ShowOnlyActiveEmployes.ToString());
    }

  }
}
