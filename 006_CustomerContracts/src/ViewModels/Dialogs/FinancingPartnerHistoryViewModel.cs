/*
 * Shows a modal dialog with paged history rows for one financing partner record, identified by an
 * operator id and a record id. Show stores both ids, sets the page size to 100, starts LoadData
 * without awaiting it and then opens the window. LoadData fetches the column names once, requests
 * one page from the service (filtered by the selected column only when the toggle is on) and
 * copies the returned paging figures into bindable properties. Changing the filter toggle or the
 * selected column resets to page one and reloads, while the page buttons step
 * Pagination.PageNumber and reload.
 */
using Caliburn.Micro;
using CommonDTO;
using CommonDTO.Filters;
using CustomerContracts.Contracts.DTOs;
using CustomerContracts.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Dynamic;
using System.Linq;
using System.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Translations;
using WPFDialogs.Images;
using Action = System.Action;
using DialogResult = System.Windows.Forms.DialogResult;

namespace CustomerContracts.ViewModels.Dialogs;

public class FinancingPartnerHistoryViewModel : Screen
{
    private readonly IWindowManager windowManager;
    private readonly IFinancingPartnerService financingPartnerService;
    /// <summary>
    /// Show sets this to Cancel before the window opens and only Ok overwrites it with OK, so any
    /// other way of closing returns Cancel.
    /// </summary>
    private DialogResult _response;

    public FinancingPartnerHistoryViewModel(IWindowManager windowManager,
        IFinancingPartnerService financingPartnerService)
    {
        this.windowManager = windowManager;
        this.financingPartnerService = financingPartnerService;
    }

    public string Title { get; set; }
    public Theme TelerikTheme => StyleManager.ApplicationTheme;
    public WpfControls.Layout.ITranslateView TranslateView { get; set; }

    private ObservableCollection<FinancingPartnerHistoryDTO> histories = new();

    public ObservableCollection<FinancingPartnerHistoryDTO> Histories
    {
        get => histories;
        set
        {
            if (histories == value) return;
            histories = value;
            NotifyOfPropertyChange(() => Histories);
        }
    }

    private bool filterByColumnName;

    public bool FilterByColumnName
    {
        get => filterByColumnName;
        set
        {
            if (filterByColumnName == value) return;
            filterByColumnName = value;
            // The page resets to 1 before reloading so the new filter's results start from their
            // first page; LoadData is not awaited, so the change notification fires while the
            // request is still running.
            Pagination.PageNumber = 1;
            LoadData();
            NotifyOfPropertyChange(() => FilterByColumnName);
        }
    }

    private ObservableCollection<string> columnNames = new();

    public ObservableCollection<string> ColumnNames
    {
        get => columnNames;
        set
        {
            if (columnNames == value) return;
            columnNames = value;
            NotifyOfPropertyChange(() => ColumnNames);
        }
    }


    private string selectedColumn;

    public string SelectedColumn
    {
        get => selectedColumn;
        set
        {
            if (selectedColumn == value) return;
            selectedColumn = value;
            Pagination.PageNumber = 1;
            LoadData();
            NotifyOfPropertyChange(() => SelectedColumn);
        }
    }

    /// <summary>
    /// Backing field for WLOperatorId, which is passed to both service calls.
    /// </summary>
    private int companyId;

    public int WLOperatorId
    {
        get => companyId;
        set
        {
            if (companyId == value) return;
            companyId = value;
            NotifyOfPropertyChange(() => WLOperatorId);
        }
    }

    private int id;
    public int Id
    {
        get => id;
        set
        {
            if (id == value) return;
            id = value;
            NotifyOfPropertyChange(() => Id);
        }
    }
    private bool previousPageEnabled;

    public bool PreviousPageEnabled
    {
        get => previousPageEnabled;
        set
        {
            if (previousPageEnabled == value) return;
            previousPageEnabled = value;
            NotifyOfPropertyChange(() => PreviousPageEnabled);
        }
    }

    private bool nextPageEnabled;

    public bool NextPageEnabled
    {
        get => nextPageEnabled;
        set
        {
            if (nextPageEnabled == value) return;
            nextPageEnabled = value;
            NotifyOfPropertyChange(() => NextPageEnabled);
        }
    }

    private string pageAmountText;

    public string PageAmountText
    {
        get => pageAmountText;
        set
        {
            if (pageAmountText == value) return;
            pageAmountText = value;
            NotifyOfPropertyChange(() => PageAmountText);
        }
    }

    /// <summary>
    /// The request sent to the service. The filter setters and page buttons change its PageNumber,
    /// while the PageNumber and PageSize properties below mirror what the last response reported.
    /// </summary>
    private PaginationFilter pagination = new PaginationFilter(1,100);

    public PaginationFilter Pagination
    {
        get => pagination;
        set
        {
            if (pagination == value) return;
            pagination = value;
            NotifyOfPropertyChange(() => Pagination);
        }
    }
    private int pageNumber;

    public int PageNumber
    {
        get => pageNumber;
        set
        {
            if (pageNumber == value) return;
            pageNumber = value;
            NotifyOfPropertyChange(() => PageNumber);
        }
    }

    private int pageSize;

    public int PageSize
    {
        get => pageSize;
        set
        {
            if (pageSize == value) return;
            pageSize = value;
            NotifyOfPropertyChange(() => PageSize);
        }
    }

    private int totalPages;

    public int TotalPages
    {
        get => totalPages;
        set
        {
            if (totalPages == value) return;
            totalPages = value;
            NotifyOfPropertyChange(() => TotalPages);
        }
    }

    private int totalRecords;

    public int TotalRecords
    {
        get => totalRecords;
        set
        {
            if (totalRecords == value) return;
            totalRecords = value;
            NotifyOfPropertyChange(() => TotalRecords);
        }
    }

    private bool showBusyIndicator = false;

    public bool ShowBusyIndicator
    {
        get => showBusyIndicator;
        set
        {
            if (showBusyIndicator == value) return;
            showBusyIndicator = value;
            NotifyOfPropertyChange(() => ShowBusyIndicator);
        }
    }

    /// <summary>
    /// Page sizes offered to the view; the chosen PageSize is copied into Pagination at the start
    /// of each LoadData.
    /// </summary>
    private  ObservableCollection<int> recordsAvailable = new(){ 1,10,50,100,250,500,1000};

    public ObservableCollection<int> RecordsAvailable
    {
        get => recordsAvailable;
        set
        {
            if (recordsAvailable == value) return;
            recordsAvailable = value;
            NotifyOfPropertyChange(() => RecordsAvailable);
        }
    }
    
    /// <summary>
    /// async void, so callers cannot await it and several overlapping calls can finish in any
    /// order.
    /// </summary>
    public async void LoadData()
    {
        ShowBusyIndicator = true;
        // Copies the size picked in the view into the request before it is sent.
        Pagination.PageSize = PageSize;
        // Column names are fetched only while the list is empty; a failed fetch leaves it empty,
        // so the next load tries again.
        if (!ColumnNames.Any())
        {
            var responseColumnNames = await financingPartnerService.GetColumnNames(WLOperatorId,Id);
            if (responseColumnNames.Success)
            {
                ColumnNames = new ObservableCollection<string>(responseColumnNames.Data);
            }
        }

        PagedResponseDTO<List<FinancingPartnerHistoryDTO>> response;
        // With the toggle off, null is passed for the column instead of SelectedColumn.
        if (FilterByColumnName)
        {
            response       = await financingPartnerService.GetHistories(WLOperatorId, Id,SelectedColumn,Pagination);
        }
        else
        {
            response       = await financingPartnerService.GetHistories(WLOperatorId, Id,null,Pagination);
        }
        
        // On failure only the busy indicator is cleared: the rows and page figures keep the
        // previous values, but Pagination.PageNumber keeps any step made by NextPage or
        // PreviousPage.
        if (!response.Success)
        {
            ShowBusyIndicator = false;
            return;
        }
        Histories    = new ObservableCollection<FinancingPartnerHistoryDTO>(response.Data);
        // The response's figures replace the bindable ones. The PageSize written here is what the
        // next LoadData copies back into Pagination.
        PageNumber   = response.PageNumber;
        PageSize     = response.PageSize;
        TotalPages   = response.TotalPages;
        TotalRecords = response.TotalRecords;
        // TranslateView is dereferenced without a check, so it must be set before the first
        // successful load.
        TranslateView.TranslateNow();
        UpdatePageText();
        ShowBusyIndicator = false;
    }

    private void UpdatePageText()
    {
        // For example, page 3 of 3 disables Next and enables Previous; page 1 with 0 total pages
        // disables both.
        NextPageEnabled     = PageNumber < TotalPages;
        PreviousPageEnabled = PageNumber > 1;

        // Histories.Count is the number of rows on the current page, so 250 records at size 100 on
        // page 1 reads as 100 of 250 rows, page 1 of 3, in translated words.
        PageAmountText  = $"{Translation.GetTranslation("Showing")} {Histories.Count} {Translation.GetTranslation("of")} {TotalRecords} {Translation.GetTranslation("rows")}";
        PageAmountText += $" | {Translation.GetTranslation("Page")} {PageNumber} {Translation.GetTranslation("of")} {TotalPages}";
    }

    public void Ok()
    {
        _response = DialogResult.OK;
        // TryClose(true) closes the dialog after the result has been recorded.
        TryClose(true);
    }

    public void PreviousPage()
    {
        // Neither page method checks bounds; the only limit is the enabled state that
        // UpdatePageText sets on the buttons.
        Pagination.PageNumber--;
        LoadData();
    }

    public void NextPage()
    {
        Pagination.PageNumber++;
        LoadData();
    }

    public DialogResult Show(int wlOperatorId, int id, string title = null)
    {
        // The ids and page size must be set before LoadData, which reads them when it builds its
        // first request.
        Id = id;
        WLOperatorId = wlOperatorId;
        PageSize = 100;
        // Falls back to the translated word for History when no title is given.
        title    ??= Translation.GetTranslation("History");
        // Loading starts before the dialog opens and is not awaited, so results reach the bound
        // properties while the window is already showing.
        LoadData();
        _response                 = DialogResult.Cancel;
        dynamic settings          = new ExpandoObject();
        settings.WindowStyle      = WindowStyle.ThreeDBorderWindow;
        settings.ShowInTaskbar    = true;
        settings.Title            = title ?? Title;
        settings.WindowState      = WindowState.Normal;
        settings.ResizeMode       = ResizeMode.NoResize;
        settings.MinWidth         = 300;
        var icon = DialogIcons.GetIcon(DialogImage.Question);
        if (icon != null)
        {
            settings.Icon = icon;
        }
        // ShowDialog blocks until the window closes, after which the recorded result is returned.
        windowManager.ShowDialog(this, null, settings);
        return _response;
    }
}
