/*
 * Dialog view model that shows the paged change history of one record, identified by CompanyId and
 * Id. Show sets the ids and a page size of 100, starts LoadData without awaiting it, and then
 * opens a modal window. LoadData fetches the column names once, requests one page of history
 * (optionally limited to SelectedColumn), and copies the paging values from the response back into
 * the bound properties. Toggling FilterByColumnName, changing SelectedColumn, or paging through
 * PreviousPage and NextPage each start a reload through the shared Pagination object. The dialog
 * result is Cancel unless Ok is used.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Caliburn.Micro;
using CommonDTO.Filters;
using ContactService.Contracts.DTOs;
using MobileNumberOthersWPF.Interfaces.Services;
using Translations;
using WPFDialogs.Images;
using CommonDTO;
using System.Windows.Forms;
using WpfControls.Layout;
using Theme = Telerik.Windows.Controls.Theme;
using Telerik.Windows.Controls;

namespace MobileNumberOthersWPF.ViewModels.Dialogs
{
    public class MobileNumberOtherHistoryViewModel : Caliburn.Micro.Screen
    {
        private readonly IWindowManager windowManager;
        private readonly IMobileNumberOtherService mobileNumberOtherService;

        public MobileNumberOtherHistoryViewModel(IWindowManager windowManager, IMobileNumberOtherService mobileNumberOtherService)
        {
            this.windowManager = windowManager;
            this.mobileNumberOtherService = mobileNumberOtherService;
        }

        /// <summary>
        /// Set to Cancel by Show before the window opens and to OK by Ok, then returned by Show
        /// once the modal window closes.
        /// </summary>
        DialogResult _response;

        public string Title { get; set; }
        public Theme TelerikTheme => StyleManager.ApplicationTheme;
        public ITranslateView TranslateView { get; set; }

        private ObservableCollection<MobileNumberOtherHistoryDTO> histories = new();
        public ObservableCollection<MobileNumberOtherHistoryDTO> Histories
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

                // The field is assigned before the reload, so LoadData already sees the new value.
                // Turning the filter on while SelectedColumn is null sends a null column, which is
                // the same as the unfiltered query.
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

                // Picking a column reloads even when FilterByColumnName is false, but in that case
                // the choice is ignored until the filter is turned on.
                LoadData();
                NotifyOfPropertyChange(() => SelectedColumn);
            }
        }

        #region Id & CompanyId

        private int companyId;
        public int CompanyId
        {
            get => companyId;
            set
            {
                if (companyId == value) return;

                companyId = value;
                NotifyOfPropertyChange(() => CompanyId);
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

        #endregion

        #region Paging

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
        /// This is the request object sent to the service. PreviousPage and NextPage change its
        /// page number, and LoadData overwrites its page size from PageSize before every request.
        /// </summary>
        private PaginationFilter pagination = new(1, 100);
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

        /// <summary>
        /// Holds the page number reported by the last successful response and drives the paging
        /// buttons and text, while requests use Pagination.PageNumber.
        /// </summary>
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
        /// These are the page sizes offered to the user. Choosing, for example, 250 sets PageSize,
        /// which LoadData copies into Pagination at the next load.
        /// </summary>
        private ObservableCollection<int> recordsAvailable = new()
        {
            1,
            10,
            50,
            100,
            250,
            500,
            1000
        };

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

        #endregion

        /// <summary>
        /// This is async void, so callers cannot await it: Show opens the window while the load is
        /// still running, and overlapping reloads can finish in any order. ShowBusyIndicator marks
        /// the time until a load ends.
        /// </summary>
        public async void LoadData()
        {
            ShowBusyIndicator = true;
            Pagination.PageSize = PageSize;

            // Column names are fetched only while the list is empty, so a failed or empty result
            // is simply retried on the next load.
            if (!ColumnNames.Any())
            {
                var responseColumnNames = await mobileNumberOtherService.GetHistoryColumnNames(CompanyId, Id);
                if (responseColumnNames.Success)
                {
                    ColumnNames = new ObservableCollection<string>(responseColumnNames.Data);
                }
            }
            
            PagedResponseDTO<List<MobileNumberOtherHistoryDTO>> response;
            if (FilterByColumnName)
            {
                response = await mobileNumberOtherService.GetHistory(CompanyId, Id, SelectedColumn, Pagination);
            }
            else
            {
                response = await mobileNumberOtherService.GetHistory(CompanyId, Id, null, Pagination);
            }
            
            // On failure the previous rows, paging values and text stay as they were, and only the
            // busy indicator is cleared.
            if (!response.Success)
            {
                ShowBusyIndicator = false;
                return;
            }

            Histories = new ObservableCollection<MobileNumberOtherHistoryDTO>(response.Data);

            PageNumber = response.PageNumber;
            // The page size is taken from the server's answer, and it feeds back into Pagination
            // on the next load.
            PageSize = response.PageSize;
            TotalPages = response.TotalPages;
            TotalRecords = response.TotalRecords;

            // TranslateView must be assigned before a load succeeds, because it is used here
            // without a null check.
            TranslateView.TranslateNow();
            UpdatePageText();
            ShowBusyIndicator = false;
        }

        private void UpdatePageText()
        {
            // Example: page 2 of 3 enables both buttons, page 1 of 1 disables both, and with 0
            // total pages Next stays disabled.
            NextPageEnabled = PageNumber < TotalPages;
            PreviousPageEnabled = PageNumber > 1;

            // This produces text such as "Showing 100 of 250 rows | Page 1 of 3", with each word
            // run through the translation lookup.
            PageAmountText = $"{Translation.GetTranslation("Showing")} {Histories.Count} {Translation.GetTranslation("of")} {TotalRecords} {Translation.GetTranslation("rows")}";
            PageAmountText += $" | {Translation.GetTranslation("Page")} {PageNumber} {Translation.GetTranslation("of")} {TotalPages}";
        }

        public void Ok()
        {
            _response = DialogResult.OK;
            // Closing with true ends the modal ShowDialog call in Show, which then returns OK.
            TryClose(true);
        }

        public void PreviousPage()
        {
            // Only the request's page number changes here, and the bound PageNumber updates when
            // the response arrives. There is no bounds check in this method, so the valid range
            // depends on PreviousPageEnabled and NextPageEnabled.
            Pagination.PageNumber--;
            
            LoadData();
        }

        public void NextPage()
        {
            Pagination.PageNumber++;

            LoadData();
        }

        public DialogResult Show(int companyId, int id, string title = null)
        {
            Id = id;

            CompanyId = companyId;

            // Set before the first load so that LoadData copies 100 into Pagination, matching its
            // initial size.
            PageSize = 100;

            title ??= Translation.GetTranslation("History");

            // The load is only started here. The dialog opens next, and the rows appear once the
            // awaited service calls complete.
            LoadData();
            
            // Defaulting to Cancel means closing the window any way other than Ok returns Cancel.
            _response = DialogResult.Cancel;

            dynamic settings = new System.Dynamic.ExpandoObject();
            settings.WindowStyle = WindowStyle.ThreeDBorderWindow;
            settings.ShowInTaskbar = true;
            settings.Title = title ?? Title;
            settings.WindowState = WindowState.Normal;
            settings.ResizeMode = ResizeMode.NoResize;
            settings.MinWidth = 300;
            // An icon is added to the settings only if the lookup returns one.
            var icon = DialogIcons.GetIcon(DialogImage.Question);
            if (icon != null)
            {
                settings.Icon = icon;
            }

            // ShowDialog blocks until the window closes, so _response holds the final result when
            // it is returned.
            windowManager.ShowDialog(this, null, settings);
            
            return _response;
        }
    }
}
