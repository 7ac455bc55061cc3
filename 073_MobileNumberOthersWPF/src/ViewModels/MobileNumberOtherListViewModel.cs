/*
 * Shows and edits a company's list of other mobile numbers, each of which can be linked to an
 * employee. LoadData fetches the employees and the numbers, links each row to the shared employee
 * list and keeps a second list, allMobileNumbers, as the unfiltered source. Dialogs edit rows in
 * place, and new rows get the Added state. SaveData sends each changed row to the service
 * according to its ObjectState and swaps saved rows for the returned objects. FilterData rebuilds
 * the visible collection from allMobileNumbers, so every add or remove must update both lists.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Controls;
using Caliburn.Micro;
using CommonDTO;
using Employees.Repositories.Interfaces;
using EmployeeService.Contracts.DTOs;
using Events;
using Microsoft.Extensions.Configuration;
using MobileNumberOthersWPF.Interfaces;
using MobileNumberOthersWPF.Interfaces.Services;
using MobileNumberOthersWPF.Presentations;
using Translations;
using WPFDialogs;
using WPFDialogs.DialogResults;
using WPFDialogs.Images;
using WPFDialogs.Interfaces;
using WpfControls;
using WpfControls.Layout;
using CommonDTO.Extensions;

namespace MobileNumberOthersWPF.ViewModels;

public class MobileNumberOtherListViewModel : CommonListViewModel
{
    #region Constructors

    /// <summary>
    /// Keeps the injected services and hands configuration and the event aggregator to
    /// CommonListViewModel.
    /// </summary>
    public MobileNumberOtherListViewModel(IConfiguration configuration, IEventAggregator eventAggregator, 
        IMobileNumberOtherService mobileNumberOtherService, IDialogHandler dialogHandler, IEmployeeClient employeeClient, 
        IMobileNumberDialogHandler numberDialogHandler)
        : base(configuration, eventAggregator)
    {
        this.mobileNumberOtherService = mobileNumberOtherService;
        this.dialogHandler = dialogHandler;
        this.employeeClient = employeeClient;
        this.numberDialogHandler = numberDialogHandler;
    }

    #endregion

    #region Properties

    public ObservableCollection<MobileNumberOther> MobileNumberOthers
    {
        get => mobileNumberOthers;
        set
        {
            // This is a reference check, so assigning the same collection raises no notification,
            // while a new collection always does.
            if (mobileNumberOthers == value)
                return;
            mobileNumberOthers = value;
            NotifyOfPropertyChange(() => MobileNumberOthers);
        }
    }

    public List<MobileNumberOther> SelectedMobileNumberOthers
    {
        get => selectedMobileNumberOthers;
        set
        {
            if (value == selectedMobileNumberOthers)
                return;
            selectedMobileNumberOthers = value;
            NotifyOfPropertyChange(() => SelectedMobileNumberOthers);
        }
    }

    public MobileNumberOther SelectedMobileNumberOther
    {
        get => selectedMobileNumberOther;
        set
        {
            if (value == selectedMobileNumberOther)
                return;
            selectedMobileNumberOther = value;
            // The event is published before the property notification and carries the new value,
            // which may be null, and this view model's type so listeners can tell where the
            // selection came from.
            EventAggregator.PublishOnCurrentThread(new SelectionChangedEvent(value, GetType()));
            NotifyOfPropertyChange(() => SelectedMobileNumberOther);
        }
    }

    public List<EmployeeSimpleDTO> Employees
    {
        get => employees;
        set
        {
            if (value == employees)
                return;
            employees = value;
            NotifyOfPropertyChange(() => Employees);
        }
    }

    #endregion

    #region Public methods

    /// <summary>
    /// Employees are loaded before the numbers so MapMobileNumbers can resolve names. If the
    /// employee call fails, the previous Employees list stays in use.
    /// </summary>
    public override async Task LoadData()
    {
        try
        {
            ShowBusyIndicator = true;
            //IMPORTANT: We don't care if there is no employees
            var employeeResponse = await employeeClient.GetEmployeesSimple(CompanyId, false);
            if (employeeResponse.Success)
            {
                Employees = employeeResponse.Data;
                // The blank entry with Id 0 gives pickers an empty choice.
                // MobileNumberOtherChanged, RowDoubleClick and HandleNewEvent turn an EmployeeId
                // of 0 back into null.
                Employees.Insert(0, new EmployeeSimpleDTO { Id = 0, Name = "" });
            }

            //Important: `AllMobileNumbers` is only used as data source when filtering.
            var response = await mobileNumberOtherService.GetMobileNumbers(CompanyId);
            if (!response.Success)
            {
                // On this early return the finally block still runs base.LoadData and hides the
                // busy indicator. allMobileNumbers keeps its previous contents.
                dialogHandler.ShowErrors("Load Mobile Number others", response.Errors);
                return;
            }

            MobileNumberOthers = new ObservableCollection<MobileNumberOther>(response.Data);
            MapMobileNumbers();
            //IMPORTANT: `AllMobileNumbers` is only used as data source when filtering.
            allMobileNumbers = MobileNumberOthers.ToList();
        }
        finally
        {
            // This runs inside finally, so it happens after success, after an error return and
            // after an exception.
            await base.LoadData();
            ShowBusyIndicator = false;
        }
    }

    public override async Task<bool> SaveData()
    {
        try
        {
            ShowBusyIndicator = true;
            // Unchanged rows are skipped. With nothing modified the method returns false, and
            // finally still clears the busy indicator.
            var modified = MobileNumberOthers.Where(x => x.ObjectState != ObjectState.Unchanged).ToList();
            if (!modified.Any())
                return false;

            // Failures are grouped per row under the key "Name - Id" so one dialog can list them
            // all.
            var errors = new Dictionary<string, List<ErrorDTO>>();

            foreach (var mobileNumberOther in modified)
            {
                ResponseDTO<MobileNumberOther> response;
                if (mobileNumberOther.ObjectState == ObjectState.Added)
                {
                    response = await mobileNumberOtherService.CreateMobileNumber(mobileNumberOther);
                }
                else if (mobileNumberOther.ObjectState == ObjectState.Deleted)
                {
                    var deleted = await mobileNumberOtherService.DeleteMobileNumber(mobileNumberOther.Company, mobileNumberOther.Id);
                    // The delete call returns no row, so success wraps the local object and
                    // failure wraps the delete errors. The later code can then treat every branch
                    // the same way.
                    response = deleted.Success ? new ResponseDTO<MobileNumberOther>(mobileNumberOther) : new ResponseDTO<MobileNumberOther>(deleted.Errors);
                }
                else
                {
                    // Any state other than Added or Deleted, which here means any changed row, is
                    // sent as an update.
                    response = await mobileNumberOtherService.UpdateMobileNumber(mobileNumberOther);
                }

                if (!response.Success)
                {
                    var errorKey = $"{mobileNumberOther.Name} - {mobileNumberOther.Id}";
                    errors.AddErrors(errorKey, response.Errors);
                }
                else
                {
                    //Important: Remove the mobilenumber from collection.
                    MobileNumberOthers.Remove(mobileNumberOther);
                    allMobileNumbers.Remove(mobileNumberOther);
                    if (mobileNumberOther.ObjectState != ObjectState.Deleted) //if is deleted, no need to add it back
                    {
                        // The object returned by the service is linked to the shared employee list
                        // and takes the name from the local row. It is marked Unchanged so the
                        // next save skips it.
                        response.Data.Employees = Employees;
                        response.Data.EmployeeName = mobileNumberOther.EmployeeName;
                        response.Data.ObjectState = ObjectState.Unchanged;
                        MobileNumberOthers.Add(response.Data);
                        allMobileNumbers.Add(response.Data);
                    }
                }
            }

            // Failed rows keep their modified state, so a later save sends them again. The result
            // is false if any row failed, even when others were saved.
            if (errors.Any())
            {
                dialogHandler.ShowErrors(errors);
                return false;
            }

            return true;
        }
        finally
        {
            ShowBusyIndicator = false;
        }
    }

    /// <summary>
    /// Runs when the employee choice changes on the selected row. It maps the blank entry (0) to
    /// null and looks up the name, and an id missing from Employees also gives a null name.
    /// </summary>
    public void MobileNumberOtherChanged(object sender, SelectionChangedEventArgs e)
    {
        if (SelectedMobileNumberOther.EmployeeId == 0) //means empty
            SelectedMobileNumberOther.EmployeeId = null;

        if (SelectedMobileNumberOther.EmployeeId is not null)
            SelectedMobileNumberOther.EmployeeName = Employees.Where(x => x.Id == SelectedMobileNumberOther.EmployeeId)
                .FirstOrDefault()
                ?.Name;
        else
            SelectedMobileNumberOther.EmployeeName = null;
    }

    public void ShowHistory(bool showOld)
    {
        if (SelectedMobileNumberOther == null)
            return;

        var title = $"{Translation.GetTranslation("Data History")}: {SelectedMobileNumberOther.Id}";
        // showOld opens the generic history dialog for table "MobileNumbersOther". Otherwise it
        // opens the number-specific history for this company.
        if (showOld)
            dialogHandler.ShowHistoryDialog(SelectedMobileNumberOther.Id, "MobileNumbersOther", title, DialogImage.Info);
        else
            numberDialogHandler.ShowMobileNumberHistory(CompanyId, SelectedMobileNumberOther.Id, title);
    }

    public void RowDoubleClick(MobileNumberOther configValue)
    {
        // A snapshot of all properties and the ObjectState is taken because the dialog edits
        // configValue directly.
        var copy = new MobileNumberOther();
        var objectState = configValue.ObjectState;
        ObjectManipulator.CopyProperties(configValue, copy);
        
        var title = $"{Translation.GetTranslation("Edit")}: {configValue.Id}";
        var changeDialogResult = numberDialogHandler.ShowEditMobileNumber(configValue, Employees, title, TelerikTheme);

        // Only an OK result keeps the dialog's edits. A null result or any other response restores
        // the snapshot below. For example, if the user picks another employee and then cancels,
        // the old EmployeeId and EmployeeName come back.
        if (changeDialogResult is not null && changeDialogResult.Response == System.Windows.Forms.DialogResult.OK)
            return;

        ObjectManipulator.CopyProperties(copy, configValue);
        configValue.ObjectState = objectState;
        
        // On this restore path a 0 EmployeeId is turned into null and the name is looked up again,
        // as in MobileNumberOtherChanged.
        if (configValue.EmployeeId == 0) //means empty
            configValue.EmployeeId = null;
        
        if (configValue.EmployeeId is not null)
            configValue.EmployeeName = Employees.Where(x => x.Id == configValue.EmployeeId)
                .FirstOrDefault()
                ?.Name;
        else
            configValue.EmployeeName = null;
    }

    /// <summary>
    /// Builds an Added row for the current company, marked as mobile and linked to the shared
    /// employee list, and opens it in the edit dialog.
    /// </summary>
    public override void HandleNewEvent()
    {
        var newConfig = new MobileNumberOther();
        newConfig.ObjectState = ObjectState.Added;
        newConfig.IsMobile = true;
        newConfig.Company = CompanyId;
        newConfig.Employees = Employees;

        var title = Translation.GetTranslation("New external number");
        var dialogResult = numberDialogHandler.ShowEditMobileNumber(newConfig, Employees, title, TelerikTheme);

        // A null result or Cancel drops the new row. Any other response adds it.
        if (dialogResult is null || dialogResult.Response == System.Windows.Forms.DialogResult.Cancel)
            return;

        if (newConfig.EmployeeId == 0) //means empty
            newConfig.EmployeeId = null;
        
        if (newConfig.EmployeeId is not null)
            newConfig.EmployeeName = Employees.Where(x => x.Id == newConfig.EmployeeId)
                .FirstOrDefault()
                ?.Name;
        else
            newConfig.EmployeeName = null;
        
        // The row is added to the visible collection and to allMobileNumbers.
        MobileNumberOthers.Add(newConfig);
        // The row is also added to the unfiltered list, otherwise the next FilterData would drop
        // it.
        allMobileNumbers.Add(newConfig);
    }
    
    /// <summary>
    /// With no filters, every row is shown. Otherwise the result is the union of the rows matching
    /// each filter value. Only the "EmployeeId" key is handled, so other keys add nothing.
    /// </summary>
    public override void FilterData()
    {
        var filtered = new List<MobileNumberOther>();
        // New rows deleted before saving were removed from the visible list only.
        allMobileNumbers.RemoveAll(x => x.Id == 0 && x.ObjectState == ObjectState.Deleted);
        if (Filters.Any() == false)
        {
            MobileNumberOthers = new ObservableCollection<MobileNumberOther>(allMobileNumbers);
            return;
        }

        foreach (var filter in Filters)
        {
            filter.Value.ForEach(value =>
            {
                switch (filter.Key)
                {
                    case "EmployeeId":
                        // An empty value matches rows without an employee. For example, the values
                        // ["", "5"] show the unassigned rows plus the rows of employee 5.
                        if (string.IsNullOrEmpty(value) == true)
                        {
                            filtered.AddRange(allMobileNumbers.Where(x => x.EmployeeId == null).ToList());
                        }
                        else
                        {
                            // int.Parse throws on a non-numeric value. A value that appears twice
                            // adds its rows twice.
                            filtered.AddRange(allMobileNumbers.Where(x => x.EmployeeId == int.Parse(value)).ToList());
                        }
                        break;
                }
            });
        }

        MobileNumberOthers = new ObservableCollection<MobileNumberOther>(filtered);
    }

    #endregion

    #region Private methods
    /// <summary>
    /// Just to connect field references from models.
    /// </summary>
    private void MapMobileNumbers()
    {
        // Each freshly loaded row is linked to the shared employee list and gets its name
        // resolved. Rows without an EmployeeId keep the name the service sent. Every row is marked
        // Unchanged so SaveData ignores it until it is edited.
        foreach (var mobileNumber in MobileNumberOthers )
        {
            mobileNumber.Employees = Employees;
            if(mobileNumber.EmployeeId is not null)
                mobileNumber.EmployeeName = Employees.Where(x => x.Id == mobileNumber.EmployeeId).FirstOrDefault()?.Name;
            mobileNumber.ObjectState = ObjectState.Unchanged;
        }
    }

    #endregion

    #region Fields
    private readonly IMobileNumberOtherService mobileNumberOtherService;
    private readonly IDialogHandler dialogHandler;
    private readonly IEmployeeClient employeeClient;
    private readonly IMobileNumberDialogHandler numberDialogHandler;
    //Need to be initialized in order avoid errors when addning new tope.
    private List<MobileNumberOther> allMobileNumbers = new List<MobileNumberOther>();
    private MobileNumberOther selectedMobileNumberOther;

    #endregion

    #region Private fields
    /// <summary>
    /// These start non-null so bindings, SaveData and HandleNewEvent can use them before LoadData
    /// has run.
    /// </summary>
    private ObservableCollection<MobileNumberOther> mobileNumberOthers = new ObservableCollection<MobileNumberOther>();
    private List<MobileNumberOther> selectedMobileNumberOthers = new List<MobileNumberOther>();
    private List<EmployeeSimpleDTO> employees = new List<EmployeeSimpleDTO>();

    #endregion
}
