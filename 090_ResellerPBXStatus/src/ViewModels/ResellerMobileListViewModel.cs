/*
 * Lists the reseller mobiles of the current operator and company and saves edits row by row,
 * tracking each row's pending change through its ObjectState. LoadData fetches the mobiles and the
 * employee list, fills each row's EmployeeName from that list and marks every row Unchanged. Rows
 * added through the new-item dialog are marked Added, and SaveData sends each row whose state is
 * not Unchanged to the matching create, delete or update call. A search requested before loading
 * finishes is stored and replayed when LoadData completes. The Employees list is shared by the
 * dialogs and the combo-box handlers that resolve employee names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.ObjectModel;
using Telerik.Windows.Controls.Navigation;

using Caliburn.Micro;
using WPFDialogs.Interfaces;
using AutoMapper;
using CommonDTO;
using WpfControls;
using WpfControls.Layout;

using ResellerPBXStatus.Presentations;
using ResellerSystem.Contracts.Enums;
using ApiClients.EmployeeAPI;

using Translations;
using CommonDTO.Extensions;

namespace ResellerPBXStatus.ViewModels
{
  public class ResellerMobileListViewModel: CommonListViewModel
  {
    private readonly Interfaces.Services.IResellerMobileService service;
    private readonly IDialogHandler dialogHandler;
    private readonly Interfaces.IResellerDialog resellerDialog;
    private readonly IEmployeeClient employeeClient;

    private ResellerMobile selectedResellerMobile;
    /// <summary>
    /// Stays false until LoadData has filled the list; while it is false, HandleSearch only stores
    /// the text instead of filtering.
    /// </summary>
    private bool isLoaded = false;
    private bool searchAfterLoad = false;

    private ObservableCollection<ResellerMobile> resellerMobiles = new ObservableCollection<ResellerMobile>();
    public ObservableCollection<ResellerMobile> ResellerMobiles
    {
      get => resellerMobiles;
      set
      {
        if(resellerMobiles == value)
          return;

        resellerMobiles = value;
        // The row count text is recomputed in this setter, which runs when the whole collection is
        // replaced.
        SetRowCountText();
        NotifyOfPropertyChange(() => ResellerMobiles);
      }
    }

    private List<ResellerMobile> selectedResellerMobiles = new List<ResellerMobile>();
    public List<ResellerMobile> SelectedResellerMobiles
    {
      get => selectedResellerMobiles;
      set
      {
        if(selectedResellerMobiles == value)
          return;

        selectedResellerMobiles = value;
        SetRowCountText();
        NotifyOfPropertyChange(() => SelectedResellerMobiles);
      }
    }

    public ResellerMobile SelectedResellerMobile
    {
      get => selectedResellerMobile;
      set
      {
        if(selectedResellerMobile == value)
          return;

        selectedResellerMobile = value;
        // The selected row and this view model's type are published before the property
        // notification, so listeners can tell which list the selection came from.
        EventAggregator.PublishOnCurrentThread(new Events.SelectionChangedEvent(value, GetType()));
        NotifyOfPropertyChange(() => SelectedResellerMobile);
      }
    }

    private List<EmployeeService.Contracts.DTOs.EmployeeSimpleDTO> employees = new List<EmployeeService.Contracts.DTOs.EmployeeSimpleDTO>();
    public List<EmployeeService.Contracts.DTOs.EmployeeSimpleDTO> Employees
    {
      get => employees;
      set
      {
        if(employees == value)
          return;

        employees = value;
        NotifyOfPropertyChange(() => Employees);
      }
    }

    /// <summary>
    /// Builds a new list of every ResellerType value on each read.
    /// </summary>
    public List<ResellerType> ResellerTypes => Enum.GetValues(typeof(ResellerType)).Cast<ResellerType>().ToList();

    public ResellerMobileListViewModel(Microsoft.Extensions.Configuration.IConfiguration configuration, IEventAggregator eventAggregator, Interfaces.Services.IResellerMobileService service, IDialogHandler dialogHandler, Interfaces.IResellerDialog ResellerDialog, IEmployeeClient employeeClient) : base(configuration, eventAggregator)
    {
      this.service = service;
      this.dialogHandler = dialogHandler;
      resellerDialog = ResellerDialog;
      this.employeeClient = employeeClient;
    }

    public override async Task LoadData()
    {
      try
      {
        // Cleared first so that searches arriving during a reload are deferred until the new data
        // is in place.
        isLoaded = false;
        ShowBusyIndicator = true;
        
        ResponseDTO<List<ResellerMobile>> response = await service.GetResellerMobiles(WloperatorId, CompanyId);
        // On failure the method returns after the error dialog, keeping the previous rows and
        // leaving isLoaded false; the finally block still hides the busy indicator.
        if(!response.Success)
        {
          dialogHandler.ShowErrors(Translation.GetTranslation("Load Reseller Mobiles"), response.Errors, null, null);
          return;
        }
        
        Employees = await employeeClient.GetEmployeesSimple(CompanyId, true);
        response.Data.ForEach(mobile => {
          if(mobile.EmployeeId.HasValue)
          {
            // An EmployeeId with no matching employee leaves EmployeeName null.
            mobile.EmployeeName = Employees.Where(x => x.Id == mobile.EmployeeId.Value)?.FirstOrDefault()?.Name;
          }
          // Loaded rows start as Unchanged, so SaveData later sends only rows changed after this
          // load.
          mobile.ObjectState = ObjectState.Unchanged;
        });
        ResellerMobiles = new ObservableCollection<ResellerMobile>(response.Data);

        isLoaded = true;
        // Replays the search deferred by HandleSearch, using the stored SearchText.
        if(searchAfterLoad)
          HandleSearch(SearchText);
      }
      finally
      {
        ShowBusyIndicator = false;
      }
    }

    public override async Task<bool> SaveData()
    {
      try
      {
        // With no changed rows the method returns true at once; the finally block still sets the
        // busy indicator to false.
        List<ResellerMobile> changedRows = ResellerMobiles.Where(x => x.ObjectState != ObjectState.Unchanged).ToList();
        if(changedRows.Count == 0)
          return true;

        ShowBusyIndicator = true;
        Dictionary<string, List<ErrorDTO>> errors = new Dictionary<string, List<ErrorDTO>>();

        foreach(ResellerMobile row in changedRows)
        {
          ResponseDTO<ResellerMobile> response;

          if(row.ObjectState == ObjectState.Added)
          {
            // Each call uses the row's own WLOperatorId and CompanyId, not the view model's
            // current ones.
            response = await service.CreateResellerMobile(row.WLOperatorId, row.CompanyId, row);
          }
          else if(row.ObjectState == ObjectState.Deleted)
          {
            ResponseDTO deleted = await service.DeleteResellerMobile(row.WLOperatorId, row.CompanyId, row.Id);
            // A delete returns no row, so success is wrapped as a generic response with null Data;
            // at the Data check below, the deleted row is then removed and not added back.
            response = deleted.Success ? new ResponseDTO<ResellerMobile>() { Success = true } : new ResponseDTO<ResellerMobile>(deleted.Errors);
          }
          else
          {
            response = await service.UpdateResellerMobile(row.WLOperatorId, row.CompanyId, row);
          }

          if(!response.Success)
          {
            // Error keys combine id and employee name so each failed row is reported separately;
            // new rows all have id 0, and those whose names also match share one entry.
            string errorKey = $"{row.Id}: {row.EmployeeName}";
            errors.AddErrors(errorKey, response.Errors);
          }
          else
          {
            // A saved row is replaced by the server's copy, appended at the end of the list;
            // EmployeeName is copied across from the old row and the state reset to Unchanged.
            ResellerMobiles.Remove(row);
            if(response.Data != null)
            {
              response.Data.EmployeeName = row.EmployeeName;
              response.Data.ObjectState = ObjectState.Unchanged;
              ResellerMobiles.Add(response.Data);
            }
          }
        }

        // Rows that saved successfully stay replaced even when others failed; every collected
        // error is shown together and the result is false.
        if(errors.Count > 0)
        {
          dialogHandler.ShowErrors(errors, null, null);
          return false;
        }

        return true;
      }
      finally
      {
        ShowBusyIndicator = false;
      }
    }

    public override void HandleNewEvent()
    {
      // New rows get Id 0, the current operator and company, LORVANO as the default type and the
      // Added state, so SaveData creates them.
      ResellerMobile m = new ResellerMobile() { Id = 0, WLOperatorId = WloperatorId, CompanyId = CompanyId, ResellerType = ResellerType.LORVANO, ObjectState = ObjectState.Added };

      WPFDialogs.DialogResults.DialogResult<ResellerMobile> response = resellerDialog.ShowResellerMobileDetail(m, Employees, TelerikTheme, Translation.GetTranslation("New Reseller Mobiles"));

      // A null result or anything other than OK discards the new row without touching the list.
      if(response == null || response.Response != System.Windows.Forms.DialogResult.OK)
        return;

      response.Data.EmployeeName = Employees.Where(x => x.Id == response.Data.EmployeeId)?.FirstOrDefault()?.Name;

      ResellerMobiles.Add(response.Data);
    }

    public void OpenResellerMobile(ResellerMobile value)
    {
      // The dialog edits the row in place, so a snapshot and the prior state are kept. For
      // example, if the employee is changed and the dialog is cancelled, the snapshot is copied
      // back and the state restored.
      ResellerMobile resellerMobileBefore = new ResellerMobile();
      ObjectState stateBefore = value.ObjectState;
      value.CopyProperties(resellerMobileBefore);

      string title = $"{Translation.GetTranslation("Edit Reseller Mobile")}: {value.Id}";
      WPFDialogs.DialogResults.DialogResult<ResellerMobile> response = resellerDialog.ShowResellerMobileDetail(value, Employees, TelerikTheme, title);

      if(response == null || response.Response != System.Windows.Forms.DialogResult.OK)
      {
        resellerMobileBefore.CopyProperties(value);
        value.ObjectState = stateBefore;
        return;
      }

      value.EmployeeName = Employees.Where(x => x.Id == value.EmployeeId)?.FirstOrDefault()?.Name;
    }

    /// <summary>
    /// Recomputes the selected row's EmployeeName from its EmployeeId after the employee selection
    /// changes.
    /// </summary>
    internal void EmployeeChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
    {
      if(SelectedResellerMobile == null)
        return;

      SelectedResellerMobile.EmployeeName = Employees.Where(x => x.Id == SelectedResellerMobile.EmployeeId)?.FirstOrDefault()?.Name;
    }
    internal void EmployeeComboOpened(object sender, EventArgs e)
    {
      if(!(sender is Telerik.Windows.Controls.RadComboBox rcb))
        return;

      // While the drop-down is open, only employees that are not closed are offered.
      rcb.ItemsSource = Employees.Where(x => !x.IsClosed).ToList();
    }
    internal void EmployeeCombClosed(object sender, EventArgs e)
    {
      if(!(sender is Telerik.Windows.Controls.RadComboBox rcb))
        return;

      // Closing the drop-down restores the full list, including closed employees.
      rcb.ItemsSource = Employees.ToList();
    }

    /// <summary>
    /// Before the first load completes, the text is stored and LoadData applies it later;
    /// afterwards filtering goes to the base class.
    /// </summary>
    public override void HandleSearch(string text)
    {
      if(!isLoaded)
      {
        searchAfterLoad = true;
        SearchText = text;
        return;
      }

      base.HandleSearch(text);
    }
  }
}
