/*
 * Loads presence logs for the current company within a date window, keeps the unfiltered result in
 * allLogs, and exposes a newest-first PresenceLogs collection for the grid. FilterData rebuilds
 * PresenceLogs from allLogs using EmployeeId filters. Handle(RefreshEvent) adjusts the window
 * before passing the event to the base class. The window defaults to the last month in UTC and
 * persists across loads.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Caliburn.Micro;
using Events;
using Microsoft.Extensions.Configuration;
using TeamsPresence.Contracts.Enums;
using TeamsPresence.Interfaces.Services;
using TeamsPresence.Presentation;
using WpfControls;
using WPFDialogs.Interfaces;
using WPFDialogs.Presentation;

namespace TeamsPresence.ViewModels;

public class TeamsPresenceLogListViewModel : CommonListViewModel
{
    private readonly IPresenceLogService PresenceLogService;
    private readonly IDialogHandler dialogHandler;

    private PresenceLog selectedPresenceLog;
    /// <summary>
    /// Unfiltered copy of the last successful load; FilterData always works from this and never
    /// from PresenceLogs.
    /// </summary>
    private List<PresenceLog> allLogs = new();
    /// <summary>
    /// Evaluated once at construction, so without a RefreshEvent the window stays fixed at the
    /// month ending when the view model was created.
    /// </summary>
    private DateTime fromDate = DateTime.UtcNow.AddMonths(-1);
    private DateTime toDate = DateTime.UtcNow;

    private List<PresenceLog> selectedPresenceLogs = new();
    private ObservableCollection<PresenceLog> presenceLogs = new();

    public TeamsPresenceLogListViewModel(IConfiguration configuration, IEventAggregator eventAggregator,
        IPresenceLogService PresenceLogService, IDialogHandler dialogHandler) : base(configuration, eventAggregator)
    {
        this.PresenceLogService = PresenceLogService;
        this.dialogHandler = dialogHandler;
    }

    public List<PresenceLog> SelectedPresenceLogs
    {
        get => selectedPresenceLogs;
        set
        {
            if (selectedPresenceLogs == value)
            {
                return;
            }

            selectedPresenceLogs = value;
            NotifyOfPropertyChange(() => SelectedPresenceLogs);
        }
    }
    public PresenceLog SelectedPresenceLog
    {
        get => selectedPresenceLog;
        set
        {
            if (selectedPresenceLog == value)
            {
                return;
            }

            selectedPresenceLog = value;
            NotifyOfPropertyChange(() => SelectedPresenceLog);
        }
    }
    public ObservableCollection<PresenceLog> PresenceLogs
    {
        get => presenceLogs;
        set
        {
            if (presenceLogs == value)
            {
                return;
            }

            presenceLogs = value;
            NotifyOfPropertyChange(() => PresenceLogs);
        }
    }

    public override async Task LoadData()
    {
        try
        {
            ShowBusyIndicator = true;

            var response = await PresenceLogService.GetPresenceLogs(CompanyId, fromDate, toDate);

            if (!response.Success)
            {
                var errors = new Dictionary<string, List<Error>>();
                errors.Add("Loading", response.Errors.Select(x => new Error(((ErrorCode)x.ErrorCode).ToString(), x.Message)).ToList());

                dialogHandler.ShowErrors(errors, null);

                return;
            }

            allLogs = response.Data;
            PresenceLogs = new ObservableCollection<PresenceLog>(response.Data.OrderByDescending(x => x.Created).ToList());
        }
        finally
        {
            ShowBusyIndicator = false;
        }

        // Reached only on success: the early return inside try skips this call once the finally
        // block has run.
        await base.LoadData();
    }

    public async void InitializeView()
    {
        await LoadData();
    }

    /// <summary>
    /// For a filter "EmployeeId" with values "3" and "7", logs of employee 3 and then of employee 7
    /// are appended and the combined list is re-sorted newest first. Keys other than EmployeeId add
    /// nothing, so a filter set holding only such keys yields an empty grid.
    /// </summary>
    public override void FilterData()
    {
        var filteredLogs = new List<PresenceLog>();

        // With no filters the list is reset to allLogs, newest first.
        if (!Filters.Any())
        {
            PresenceLogs = new ObservableCollection<PresenceLog>(allLogs.OrderByDescending(x => x.Created).ToList());
            return;
        }

        foreach (var filter in Filters)
        {
            filter.Value.ForEach(value =>
            {
                if (filter.Key == "EmployeeId")
                {
                    // int.Parse throws FormatException for a non-numeric value; a log matching
                    // more than one listed value is appended once per match.
                    filteredLogs.AddRange(allLogs.Where(x => x.Employee.EmployeeId == int.Parse(value)).ToList());
                }
            });
        }

        PresenceLogs = new ObservableCollection<PresenceLog>(filteredLogs.OrderByDescending(x => x.Created).ToList());
    }

    /// <summary>
    /// Only dates present on the event change the window; a missing bound keeps its previous value.
    /// </summary>
    public override void Handle(RefreshEvent message)
    {
        if (message.FromDate.HasValue)
        {
            fromDate = message.FromDate.Value;
        }

        if (message.ToDate.HasValue)
        {
            toDate = message.ToDate.Value;
        }

        base.Handle(message);
    }
}
