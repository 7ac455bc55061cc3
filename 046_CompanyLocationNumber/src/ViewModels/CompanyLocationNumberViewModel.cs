/*
 * Backs a screen that assigns phone numbers to company locations. LoadData fetches the locations,
 * the pool of assignable numbers and the current assignments in parallel, then resets the
 * selection. Add and Remove make no server calls; they record pending edits in Changes, cancelling
 * an opposite pending edit when one exists. UpdateLocationNumbers rebuilds the displayed list from
 * the loaded assignments plus those edits. SaveData sends the pending creates and then the
 * deletes, and reloads, which empties Changes.
 */
using Authentication;
using Caliburn.Micro;
using CompanyLocationNumber.Enums;
using CompanyLocationNumber.Interfaces.Services;
using CompanyService.Contracts.DTOs;
using Events.Enums;
using Microsoft.Extensions.Configuration;
using System.Windows.Forms;
using Telerik.Windows.Controls;
using Translations;
using WpfControls;

namespace CompanyLocationNumber.ViewModels;

public class CompanyLocationNumberViewModel : CommonListViewModel
{
    private readonly ITokenManager tokenManager;
    private readonly ICompanyLocationNumberService service;

    /// <summary>
    /// Server state of assignments as last loaded, sorted by location id and then phone. It is only
    /// assigned in LoadData, so it stays the baseline that Changes is compared against.
    /// </summary>
    private List<CompanyLocationNumberDTO> locationNumbers;

    /// <summary>
    /// Pending, unsaved edits, with Added for a number to assign and Removed for a saved assignment
    /// to drop. Add and Remove only append an entry when none exists yet for that location and
    /// phone. It is null before the first load.
    /// </summary>
    public List<KeyValuePair<State, CompanyLocationNumberDTO>> Changes;

    public CompanyLocationNumberViewModel(IConfiguration configuration, IEventAggregator eventAggregator, ITokenManager tokenManager, ICompanyLocationNumberService service) : base(configuration, eventAggregator)
    {
        this.tokenManager = tokenManager;
        this.service = service;
        ThemeColor = WpfHelperMethods.GetLabelColor("");
    }

    #region Properties

    private string? listBoxCompanyLocationNumberLabel;

    private List<CompanyLocationSimpleDTO>? locations;
    private List<string> allNumbers = [];
    private List<CompanyLocationNumberDTO>? displayLocationNumbers;
    private CompanyLocationSimpleDTO? selectedLocation;
    private List<string>? selectedNumbers = [];
    private List<CompanyLocationNumberDTO>? selectedLocationNumbers = [];
    private Theme telerikTheme = null;

    public override Theme TelerikTheme
    {
        get => telerikTheme;
        set
        {
            if (telerikTheme == value) return;
            telerikTheme = value;
            ThemeColor = WpfHelperMethods.GetLabelColor(telerikTheme.ToString());
            NotifyOfPropertyChange(() => TelerikTheme);
        }
    }

    public override bool HasChanges()
    {
        // Returns false before the first load, while Changes is still null.
        return Changes != null && Changes.Any();
    }

    public virtual string? ListBoxCompanyLocationNumberLabel
    {
        get => listBoxCompanyLocationNumberLabel;
        set
        {
            if (listBoxCompanyLocationNumberLabel == value) return;
            listBoxCompanyLocationNumberLabel = value;
            NotifyOfPropertyChange(() => ListBoxCompanyLocationNumberLabel);
        }
    }

    public void SetCompanyLocationNumberLabel()
    {
        // Reads SelectedLocation.Location, so a location must be selected before this is called.
        ListBoxCompanyLocationNumberLabel = Translation.GetTranslation("Numbers in:") + " " + SelectedLocation.Location;
    }

    public List<CompanyLocationSimpleDTO>? Locations
    {
        get => locations;
        set
        {
            if (locations == value) return;
            locations = value;
            NotifyOfPropertyChange(() => Locations);
        }
    }

    public List<string> AllNumbers
    {
        get => allNumbers;
        set
        {
            if (allNumbers == value) return;
            allNumbers = value;
            NotifyOfPropertyChange(() => AllNumbers);
        }
    }

    public List<CompanyLocationNumberDTO>? DisplayLocationNumbers
    {
        get => displayLocationNumbers;
        set
        {
            if (displayLocationNumbers == value) return;
            displayLocationNumbers = value;
            NotifyOfPropertyChange(() => DisplayLocationNumbers);
        }
    }

    public CompanyLocationSimpleDTO? SelectedLocation
    {
        get => selectedLocation;
        set
        {
            if (selectedLocation == value) return;
            selectedLocation = value;
            NotifyOfPropertyChange(() => SelectedLocation);
        }
    }

    public List<string>? SelectedNumbers
    {
        get => selectedNumbers;
        set
        {
            if (selectedNumbers == value) return;
            selectedNumbers = value;
            NotifyOfPropertyChange(() => SelectedNumbers);
        }
    }

    public List<CompanyLocationNumberDTO>? SelectedLocationNumbers
    {
        get => selectedLocationNumbers;
        set
        {
            if (selectedLocationNumbers == value) return;
            selectedLocationNumbers = value;
            NotifyOfPropertyChange(() => SelectedLocationNumbers);
        }
    }

    #endregion

    /// <summary>
    /// The refresh arguments are not used; the reload reads CompanyId from the base class.
    /// </summary>
    public override async Task HandleRefresh(RefreshReason refreshReason, int companyId, DateTime? fromDate = null, DateTime? toDate = null)
    {
        await LoadData();
    }

    public override async Task LoadData()
    {
        // Without this function right nothing is loaded, and an access-denied message box is shown
        // instead.
        if (DoesUserHaveEditLocationNumbersFunction())
        {
            try
            {
                StartTime = Environment.TickCount;
                ShowBusyIndicator = true;

                // Emptying Changes here discards any unsaved edits, and the lists are cleared so
                // nothing stale shows while loading.
                Changes = [];
                Locations = [];
                DisplayLocationNumbers = [];
                AllNumbers = [];
                // The three fetches run concurrently on pool threads, and each writes only its own
                // property or field.
                var taskLoc = Task.Run(async () => 
                { 
                    var x = await service.GetCompanyLocationsSimple(CompanyId); 
                    return Locations = x;
                });
                var taskNum = Task.Run(async () => 
                { 
                    var x = await service.GetNumbers(CompanyId); 
                    return AllNumbers = x;
                });
                var taskLocNum = Task.Run(async () =>
                {
                    var x = await service.GetCompanyLocationNumbers(CompanyId);
                    return locationNumbers = x;
                });

                // If any fetch throws, WhenAll rethrows here, so the selection reset below is
                // skipped while the finally block still runs.
                await Task.WhenAll(taskLoc, taskNum, taskLocNum);

                // After a reload no location is selected, so UpdateLocationNumbers shows nothing
                // until the user picks one.
                SelectedLocationNumbers.Clear();
                SelectedNumbers.Clear();
                SelectedLocation = null;

                ListBoxCompanyLocationNumberLabel = "";

                await base.LoadData();
            }
            finally
            {
                // Runs whether or not loading failed, so the busy indicator is always switched
                // off.
                ShowBusyIndicator = false;
                EndTime = Environment.TickCount;
                ShowLoadedTime();
                IsFirstLoad = false;
            }
        }
        else
        {
            Telerik.WinControls.RadMessageBox.Show(Translation.GetTranslation("Access denied"), Translation.GetTranslation(ProgramDefinition.ProgramName), MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Error);
        }
    }

    /// <summary>
    /// For each selected number: if it is neither saved nor pending for the location, an Added
    /// entry is queued. If it is saved and a Removed entry is pending, that entry is dropped, which
    /// undoes the removal. Any other case, such as a number already pending as Added, changes
    /// nothing.
    /// </summary>
    public void Add()
    {
        if (SelectedLocation == null) return;

        foreach (string item in SelectedNumbers)
        {
            if (string.IsNullOrEmpty(item)) continue;

            var existsInLocation = locationNumbers.Any(x => x.CompanyLocationId == SelectedLocation.Id && x.Phone == item);
            var change = Changes.FirstOrDefault(x => x.Value.CompanyLocationId == SelectedLocation.Id && x.Value.Phone == item);
            // FirstOrDefault on a list of structs returns a pair with a null Value when nothing
            // matches, so comparing with the default pair detects "no pending edit".
            if (!existsInLocation && change.Equals(default(KeyValuePair<State, CompanyLocationNumberDTO>)))
            {
                Changes.Add(new KeyValuePair<State, CompanyLocationNumberDTO>(State.Added, new CompanyLocationNumberDTO
                {
                    CompanyLocationId = SelectedLocation.Id,
                    Phone = item
                }));
            }
            else if (existsInLocation && 
                !change.Equals(default(KeyValuePair<State, CompanyLocationNumberDTO>)) && 
                change.Key == State.Removed)
            {
                Changes.Remove(change);
            }
        }

        UpdateLocationNumbers();
    }
    /// <summary>
    /// Mirrors Add. Only numbers already saved for the location get a Removed entry, and a number
    /// that is only pending as Added has that entry deleted instead, so it disappears without any
    /// server call.
    /// </summary>
    public void Remove()
    {
        if (SelectedLocation == null) return;

        foreach (CompanyLocationNumberDTO item in SelectedLocationNumbers)
        {
            if (item == null) continue;

            var existsInLocation = locationNumbers.Any(x => x.CompanyLocationId == SelectedLocation.Id && x.Phone == item.Phone);
            var change = Changes.FirstOrDefault(x => x.Value.CompanyLocationId == SelectedLocation.Id && x.Value.Phone == item.Phone);
            if (existsInLocation && change.Equals(default(KeyValuePair<State, CompanyLocationNumberDTO>)))
            {
                Changes.Add(new KeyValuePair<State, CompanyLocationNumberDTO>(State.Removed, new CompanyLocationNumberDTO
                {
                    CompanyLocationId = SelectedLocation.Id,
                    Phone = item.Phone
                }));
            }
            else if (!existsInLocation &&
                !change.Equals(default(KeyValuePair<State, CompanyLocationNumberDTO>)) &&
                change.Key == State.Added)
            {
                Changes.Remove(change);
            }
        }

        UpdateLocationNumbers();
    }

    public override async Task<bool> SaveData()
    {
        // Refuses to start while a load or save is running, returning false.
        if (ShowBusyIndicator) return false;

        // All creates are sent first and then all deletes, one awaited call per entry. If a call
        // throws, later entries are not sent, the exception propagates, and LoadData is not
        // reached, so Changes still holds every entry, including those already sent.
        var added = Changes.Where(x => x.Key == State.Added).Select(x => x.Value).ToList();
        var removed = Changes.Where(x => x.Key == State.Removed).Select(x => x.Value).ToList();
        try
        {
            ShowBusyIndicator = true;
            foreach (var item in added)
            {
                await service.CreateCompanyLocationNumber(item);
            }
            foreach (var item in removed)
            {
                await service.DeleteCompanyLocationNumber(item);
            }
        }
        finally
        {
            ShowBusyIndicator = false;
        }

        // Reloading replaces the baseline with server state and empties Changes.
        await LoadData();

        return true;
    }

    /// <summary>
    /// Builds the list shown for the selected location: its saved rows, plus its Added entries,
    /// minus its Removed ones, sorted by phone.
    /// </summary>
    public void UpdateLocationNumbers()
    {
        if (SelectedLocation == null) return;

        var tempList = new List<CompanyLocationNumberDTO>();
        var found = false;
        // Scanning stops at the first row after the location's block. This relies on
        // locationNumbers being grouped by location id, as the service's ordering provides.
        foreach (CompanyLocationNumberDTO item in locationNumbers)
        {
            if (item.CompanyLocationId == SelectedLocation.Id)
            {
                tempList.Add(item);
                found = true;
            }
            else if (found) break;
        }

        foreach (KeyValuePair<State, CompanyLocationNumberDTO> item in Changes)
        {
            if (item.Value.CompanyLocationId == SelectedLocation.Id)
            {
                if (item.Key == State.Added)
                {
                    tempList.Add(item.Value);
                }
                else if (item.Key == State.Removed)
                {
                    // When no row matches, FirstOrDefault yields null and List.Remove(null) just
                    // returns false, so the entry is ignored.
                    tempList.Remove(tempList.FirstOrDefault(x => x.CompanyLocationId == item.Value.CompanyLocationId && x.Phone == item.Value.Phone));
                }
            }
        }

        // Sorting places pending additions among the saved rows; for example, saved [100, 300]
        // plus an Added 200 shows [100, 200, 300].
        tempList = tempList.OrderBy(x => x.Phone).ToList();
        DisplayLocationNumbers = tempList;
    }

    public void TranslateNow()
    {
        if (TranslateView == null) return;
        TranslateView.TranslateNow();
    }

    public bool DoesUserHaveEditLocationNumbersFunction()
    {
        // Without a token manager, access is denied; otherwise the check is delegated to the token
        // manager with a fixed function id.
        if (tokenManager == null) return false;
        return tokenManager.ValidateEmployeeAccessToFunction(10032);
    }
}
