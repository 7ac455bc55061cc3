/*
 * A Caliburn.Micro screen that shows a modal dialog listing the change-history rows of one record,
 * picked by a company id and an id. Show stores those ids, starts an asynchronous load through the
 * service, opens the window through the window manager and returns the dialog result. LoadData
 * fills the full list, the filtered list and the distinct column names. FilterHistory rebuilds the
 * filtered list whenever the filter toggle or the selected column changes. Ok is the only code
 * here that records an OK result.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Forms;
using Caliburn.Micro;
using CommonDTO.Filters;
using SpeedDialsWPF.Interfaces.Services;
using SpeedDialsWPF.Presentations;
using Telerik.Windows.Controls;
using Translations;
using WpfControls.Layout;
using WPFDialogs.Images;

namespace SpeedDialsWPF.ViewModels.Dialogs;

public class SpeedDialPhoneBookExtensionHistoryViewModel : Caliburn.Micro.Screen
{
    private readonly IWindowManager windowManager;
    private readonly ISpeedDialPhoneBookExtensionService service;
    ObservableCollection<SpeedDialPhoneBookExtensionHistory> histories = new();
    ObservableCollection<SpeedDialPhoneBookExtensionHistory> filteredHistories = new();
    ObservableCollection<string> columnNames = new();
    /// <summary>
    /// Show resets this to Cancel before the window opens, and only Ok changes it, so Show returns
    /// OK only after Ok ran.
    /// </summary>
    private DialogResult _response;

    private bool filterByColumnName;
    private string selectedColumn;
    private int companyId;
    private int id;

    public SpeedDialPhoneBookExtensionHistoryViewModel(IWindowManager windowManager, ISpeedDialPhoneBookExtensionService service)
    {
        this.windowManager = windowManager;
        this.service = service;
    }

    public string Title { get; set; }
    public Theme TelerikTheme
    {
        get
        {
            return StyleManager.ApplicationTheme;
        }
    }
    public ITranslateView TranslateView { get; set; }

    public ObservableCollection<SpeedDialPhoneBookExtensionHistory> Histories
    {
        get { return histories; }
        set
        {
            if (histories == value) return;
            histories = value;
            NotifyOfPropertyChange(() => Histories);
        }
    }
    public ObservableCollection<SpeedDialPhoneBookExtensionHistory> FilteredHistories
    {
        get { return filteredHistories; }
        set
        {
            if (filteredHistories == value) return;
            filteredHistories = value;
            NotifyOfPropertyChange(() => FilteredHistories);
        }
    }
    public bool FilterByColumnName
    {
        get { return filterByColumnName; }
        set
        {
            if (filterByColumnName == value) return;
            filterByColumnName = value;
            // The filtered list is rebuilt before this property's notification fires, so views
            // bound to FilteredHistories already show the new rows.
            FilterHistory();
            NotifyOfPropertyChange(() => FilterByColumnName);
        }
    }
    public ObservableCollection<string> ColumnNames
    {
        get { return columnNames; }
        set
        {
            if (columnNames == value) return;
            columnNames = value;
            NotifyOfPropertyChange(() => ColumnNames);
        }
    }
    public string SelectedColumn
    {
        get { return selectedColumn; }
        set
        {
            if (selectedColumn == value) return;
            selectedColumn = value;
            FilterHistory();
            NotifyOfPropertyChange(() => SelectedColumn);
        }
    }
    public int CompanyId
    {
        get { return companyId; }
        set
        {
            if (companyId == value) return;
            companyId = value;
            NotifyOfPropertyChange(() => CompanyId);
        }
    }
    public int Id
    {
        get { return id; }
        set
        {
            if (id == value) return;
            id = value;
            NotifyOfPropertyChange(() => Id);
        }
    }

    public void FilterHistory()
    {
        if (!FilterByColumnName)
        {
            // Copies the full list into a new collection, so FilteredHistories is never the same
            // instance as Histories.
            FilteredHistories = new ObservableCollection<SpeedDialPhoneBookExtensionHistory>(histories);
        }
        else
        {
            // If SelectedColumn is null while filtering is on, only rows whose ColumnName is also
            // null match. If every row has a name, the filtered list ends up empty.
            var filteredResult = Histories.Where(x => x.ColumnName == SelectedColumn).ToList();
            FilteredHistories = new ObservableCollection<SpeedDialPhoneBookExtensionHistory>(filteredResult);
        }
    }


    /// <summary>
    /// Being async void, the caller cannot await it. Show opens the dialog while the request runs,
    /// and the rows appear later through property notifications.
    /// </summary>
    public async void LoadData()
    {
        // A single fixed pagination filter is used, and no other page is requested here.
        var filter = new PaginationFilter(1, 100);
        var response = await service.GetHistories(CompanyId, Id, filter);
        // On a failed response, the collections keep their earlier contents (empty on first show)
        // and the view is not translated.
        if (!response.Success) return;
        // Set straight from the response rather than through FilterHistory. Any filter already
        // switched on is therefore not applied to the new rows until the toggle or the selected
        // column changes.
        FilteredHistories = new ObservableCollection<SpeedDialPhoneBookExtensionHistory>(response.Data);
        Histories = new ObservableCollection<SpeedDialPhoneBookExtensionHistory>(response.Data);
        // Distinct keeps the first-seen order. For example, rows named Name, Phone, Name give the
        // column list [Name, Phone].
        var columns = response.Data.Select(x => x.ColumnName).Distinct().ToList();
        ColumnNames = new ObservableCollection<string>(columns);
        TranslateView.TranslateNow();
    }
    public void Ok()
    {
        _response = DialogResult.OK;
        // Closes the dialog with _response already set to OK, which is the value Show then
        // returns.
        TryClose(true);
    }

    /// <summary>
    /// Shows the history dialog
    /// </summary>
    /// <param name="companyId"></param>
    /// <param name="id"></param>
    /// <param name="title"></param>
    /// <returns></returns>
    public DialogResult Show(int companyId, int id, string? title = null)
    {
        Id = id;
        CompanyId = companyId;

        // With this default in place, the Title property is used for the window title only if the
        // translation returns null.
        title ??= Translation.GetTranslation("History");

        LoadData();

        // Set after LoadData has started but before ShowDialog, which blocks until the window
        // closes. Closing the window any way other than Ok leaves Cancel.
        _response = DialogResult.Cancel;


        dynamic settings = new System.Dynamic.ExpandoObject();
        settings.WindowStyle = System.Windows.WindowStyle.ThreeDBorderWindow;
        settings.ShowInTaskbar = true;
        settings.Title = title ?? Title;
        settings.WindowState = System.Windows.WindowState.Normal;
        settings.ResizeMode = System.Windows.ResizeMode.CanResize;
        settings.MinWidth = 300;
        // The icon is assigned only when one is found, so the window otherwise keeps its default
        // icon.
        var icon = DialogIcons.GetIcon(DialogImage.Grid);
        if (icon != null)
            settings.Icon = icon;

        windowManager.ShowDialog(this, null, settings);

        return _response;
    }

}
