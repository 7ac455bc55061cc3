/*
 * Lists sale price data exchange history for a date window starting at a fixed point and ending at
 * the time of each load, plus optional company, company group, reference table and reference
 * filters. LoadData fetches the rows and then the support data, and resolves table and reference
 * names onto each row from the support data dictionaries. A search issued before loading finishes
 * is held and run once the rows arrive. Column filters are reduced to four numeric ids; these
 * shape the server filter and decide what the dependent reference filter (id 927) shows.
 */
using ApiClients.SalePricesAPI.Interfaces;
using Caliburn.Micro;
using CommonDTO;
using FilterTool.Models;
using Microsoft.Extensions.Configuration;
using SalePricesWPF.Interfaces;
using SalePricesWPF.Interfaces.Services;
using SalePricesWPF.Models;
using SalePricesWPF.Presentations;
using SalesPricesSystem.Contracts.DTOs;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Translations;
using WPFDialogs.Interfaces;
using WpfControls;
using WpfControls.Layout;
using Events;

namespace SalePricesWPF.ViewModels
{
    public class SalePriceDataExchangeHistoryListViewModel : CommonListViewModel
    {
        private readonly ISalePriceDataExchangeService service;
        private readonly IDialogHandler dialogHandler;
        private readonly ISalePriceDialog dialog;
        private readonly ISupportDataClient supportDataClient;
        /// <summary>
        /// Stays false while a load is running and after a failed load, so HandleSearch defers
        /// instead of searching stale or empty rows.
        /// </summary>
        private bool isLoaded;
        /// <summary>
        /// Records that a search arrived before loading finished; LoadData checks it to replay the
        /// stored SearchText.
        /// </summary>
        private bool searchAfterLoad;
        private SalePriceDataExchangeHistory selectedSalePriceDataExchangeHistory;
        private ObservableCollection<SalePriceDataExchangeHistory> salePriceDataExchangeHistories = new ObservableCollection<SalePriceDataExchangeHistory>();
        private List<SalePriceDataExchangeHistory> selectedSalePriceDataExchangeHistories = new List<SalePriceDataExchangeHistory>();
        private SupportDataDTO supportData;
        private List<Item> referenceTables = new List<Item>();
        /// <summary>
        /// Ids read from column filters by SetFilter; 0 means that filter is not applied.
        /// </summary>
        private int searchCompanyId;
        private int searchCompanyGroupId;
        private int searchTableReferenceId;
        private int searchReferenceId;
        /// <summary>
        /// The window starts 14 days before construction time; the end date is refreshed on each
        /// load.
        /// </summary>
        private DateTime fromDate = DateTime.Now.AddDays(-14);
        private DateTime toDate = DateTime.Now;
        /// <summary>
        /// Id of the reference table whose references currently fill filter 927; 0 when none is
        /// shown, so the next table selection always reloads the content.
        /// </summary>
        private int referenceContentId;

        #region Events
        public event Delegates.ChangeFilterContent ChangeFilterContent;
        public event Delegates.HideFilter HideFilter;
        #endregion

        #region Constructors
        public SalePriceDataExchangeHistoryListViewModel(
            IConfiguration configuration,
            IEventAggregator eventAggregator,
            ISalePriceDataExchangeService service,
            IDialogHandler dialogHandler,
            ISalePriceDialog dialog,
            ISupportDataClient supportDataClient)
            : base(configuration, eventAggregator)
        {
            this.service = service;
            this.dialogHandler = dialogHandler;
            this.dialog = dialog;
            this.supportDataClient = supportDataClient;
        }
        #endregion

        #region Bindables
        public ObservableCollection<SalePriceDataExchangeHistory> SalePriceDataExchangeHistories
        {
            get => salePriceDataExchangeHistories;
            set
            {
                if (salePriceDataExchangeHistories == value) return;

                salePriceDataExchangeHistories = value;
                // Both collection setters refresh the count texts, because SetRowCountText reads
                // both lists.
                SetRowCountText();
                NotifyOfPropertyChange(() => SalePriceDataExchangeHistories);
            }
        }
        public List<SalePriceDataExchangeHistory> SelectedSalePriceDataExchangeHistories
        {
            get => selectedSalePriceDataExchangeHistories;
            set
            {
                if (selectedSalePriceDataExchangeHistories == value) return;

                selectedSalePriceDataExchangeHistories = value;
                SetRowCountText();
                NotifyOfPropertyChange(() => SelectedSalePriceDataExchangeHistories);
            }
        }
        public SalePriceDataExchangeHistory SelectedSalePriceDataExchangeHistory
        {
            get => selectedSalePriceDataExchangeHistory;
            set
            {
                if (selectedSalePriceDataExchangeHistory == value) return;

                selectedSalePriceDataExchangeHistory = value;
                // The selection is published on the current thread before the property-change
                // notice, tagged with this view model's type.
                EventAggregator.PublishOnCurrentThread(new SelectionChangedEvent(value, GetType()));
                NotifyOfPropertyChange(() => SelectedSalePriceDataExchangeHistory);
            }
        }
        public SupportDataDTO SupportData
        {
            get => supportData;
            set
            {
                if (supportData == value) return;

                supportData = value;
                NotifyOfPropertyChange(() => SupportData);
            }
        }
        public List<Item> ReferenceTables
        {
            get => referenceTables;
            set
            {
                if (referenceTables == value) return;

                referenceTables = value;
                NotifyOfPropertyChange(() => ReferenceTables);
            }
        }
        #endregion

        #region Methods
        public override async Task LoadData()
        {
            try
            {
                // Cleared first so that searches arriving during the awaits below are deferred.
                isLoaded = false;
                ShowBusyIndicator = true;
                var filter = GetFilter();
                toDate = DateTime.Now;
                // If either request fails, its errors are shown and the method returns, leaving
                // the displayed rows unchanged; finally still hides the busy indicator.
                var response = await service.GetDataExchangeHistory(WloperatorId, fromDate, toDate, filter);
                if (!response.Success)
                {
                    dialogHandler.ShowErrors(Translation.GetTranslation("Load Sale Price Data Exchanges"), response.Errors);
                    return;
                }

                var supportResponse = await supportDataClient.GetSupportData(WloperatorId);
                if (!supportResponse.Success)
                {
                    dialogHandler.ShowErrors(Translation.GetTranslation("Load Support Data"), supportResponse.Errors);
                    return;
                }

                SupportData = supportResponse.Data;
                // ReferenceTables has to be filled before the rows are mapped, because MapRow
                // looks table names up in it.
                ReferenceTables = SupportData.ReferenceTables.Select(x => new Item(x.Key, x.Value)).ToList();

                response.Data.ForEach(row =>
                {
                    MapRow(row);

                    // Marking happens after MapRow, so loaded rows start Unchanged whatever the
                    // name assignments did.
                    row.ObjectState = ObjectState.Unchanged;
                });

                // A new collection instance gets past the setter's reference check, which
                // refreshes the row count and notifies the grid.
                SalePriceDataExchangeHistories = new ObservableCollection<SalePriceDataExchangeHistory>(response.Data);

                isLoaded = true;

                // Replays the search that HandleSearch stored while loading was still in progress.
                if (searchAfterLoad)
                    HandleSearch(SearchText);
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }

        /// <summary>
        /// Resolves display names from the loaded support data. A table id absent from
        /// ReferenceTables gives a null table name; a missing table id or reference id gives a null
        /// reference name. For example, table 3 with reference 7 takes its name from
        /// References[3][7] only if both keys exist.
        /// </summary>
        private void MapRow(SalePriceDataExchangeHistory row)
        {
            row.SalesPriceReferenceTableName = ReferenceTables.Where(x => x.Id == row.SalesPriceReferenceTableId).FirstOrDefault()?.Name;

            if (SupportData.References.ContainsKey(row.SalesPriceReferenceTableId) && SupportData.References[row.SalesPriceReferenceTableId].TryGetValue(row.SalesPriceReferenceTableReferenceId, out string name))
                row.SalesPriceReferenceTableReferenceName = name;
            else
                row.SalesPriceReferenceTableReferenceName = null;
        }

        public void OpenSalePriceDataExchangeHistory(SalePriceDataExchangeHistory value)
        {
            // The title is the translated label followed by the row id, such as "label: 42".
            var name = $"{Translation.GetTranslation("Show Sale Price Data Exchange")}: {value.Id}";

            dialog.ShowSalePriceDataExchangeHistoryDetail(value, TelerikTheme, name);
        }

        /// <summary>
        /// Before the first successful load, the text is only stored, and a later call overwrites
        /// it, so the last text wins; base.HandleSearch runs only once rows are loaded.
        /// </summary>
        public override void HandleSearch(string text)
        {
            if (!isLoaded)
            {
                searchAfterLoad = true;
                SearchText = text;
                return;
            }

            base.HandleSearch(text);
        }

        /// <summary>
        /// Each of the four filter keys is reduced to the integer value of its first entry. A
        /// missing key, an empty list or text that is not a number gives 0. For example, CompanyId
        /// values ["12", "15"] give 12.
        /// </summary>
        private void SetFilter()
        {
            if (this.Filters.TryGetValue("CompanyId", out List<string> values))
            {
                if (int.TryParse(values.FirstOrDefault() ?? "0", out int id))
                    searchCompanyId = id;
                else
                    searchCompanyId = 0;
            }
            else
                searchCompanyId = 0;

            if (this.Filters.TryGetValue("CompanyGroup", out List<string> groupValues))
            {
                if (int.TryParse(groupValues.FirstOrDefault() ?? "0", out int groupId))
                    searchCompanyGroupId = groupId;
                else
                    searchCompanyGroupId = 0;
            }
            else
                searchCompanyGroupId = 0;

            if (this.Filters.TryGetValue("TableName", out List<string> tableValues))
            {
                if (int.TryParse(tableValues.FirstOrDefault() ?? "0", out int tableId))
                    searchTableReferenceId = tableId;
                else
                    searchTableReferenceId = 0;
            }
            else
                searchTableReferenceId = 0;

            if (this.Filters.TryGetValue("Table Name References", out List<string> contentValues))
            {
                if (int.TryParse(contentValues.FirstOrDefault() ?? "0", out int contentId))
                    searchReferenceId = contentId;
                else
                    searchReferenceId = 0;
            }
            else
                searchReferenceId = 0;
        }

        private Filter GetFilter()
        {
            SetFilter();

            // With no id set, null is returned so the service gets no filter at all.
            if (searchCompanyId == 0 && searchCompanyGroupId == 0 && searchTableReferenceId == 0 && searchReferenceId == 0)
                return null;

            // The clauses are combined with "and", so every given id has to match.
            var result = new Filter() { Filters = new List<FilterValue>(), Logic = "and" };

            // Only positive ids add a clause; a negative id passes the null check above but adds
            // nothing, leaving an "and" filter with no clauses. For example, company 5 alone gives
            // one clause: SalePricesCompanyId eq 5.
            if (searchCompanyId > 0)
                result.Filters.Add(new FilterValue() { Field = "SalePricesCompanyId", Value = searchCompanyId, Operator = "eq" });

            if (searchCompanyGroupId > 0)
                result.Filters.Add(new FilterValue() { Field = "SalePricesCompanyGroupId", Value = searchCompanyGroupId, Operator = "eq" });

            if (searchTableReferenceId > 0)
                result.Filters.Add(new FilterValue() { Field = "SalespriceReferenceTableId", Value = searchTableReferenceId, Operator = "eq" });

            if (searchReferenceId > 0)
                result.Filters.Add(new FilterValue() { Field = "SalespriceReferenceTableReferenceId", Value = searchReferenceId, Operator = "eq" });
                
            return result;
        }

        public override void HandleFiltering(string columnName, List<string> values)
        {
            base.HandleFiltering(columnName, values);
            // The search ids are read again after the base call, so UpdateContent works from the
            // Filters state as it is at that point.
            SetFilter();
            UpdateContent();
        }

        /// <summary>
        /// Keeps filter 927 in step with the chosen reference table. With no table it is hidden;
        /// with the table already shown nothing happens; otherwise it is filled with that table's
        /// references from SupportData, or with an empty list if the table has none, and is shown
        /// before its content is replaced.
        /// </summary>
        public void UpdateContent()
        {
            if (searchTableReferenceId == 0)
            {
                HideFilter?.Invoke(927, true);
                referenceContentId = 0;
                return;
            }

            if (referenceContentId == searchTableReferenceId) return;

            var values = new List<Models.Item>();

            if (SupportData.References.TryGetValue(searchTableReferenceId, out Dictionary<int, string> references))
                values = references.Select(x => new Models.Item(x.Key, x.Value)).ToList();

            referenceContentId = searchTableReferenceId;

            HideFilter?.Invoke(927, false);
            ChangeFilterContent?.Invoke(927, values);
        }

        public override void SetRowCountText()
        {
            // Active count is the number of selected rows, row count the number of all loaded
            // rows.
            ActiveCountText = SelectedSalePriceDataExchangeHistories.Count.ToString();
            RowCountText = SalePriceDataExchangeHistories.Count.ToString();
        }
        #endregion
    }
}
