/*
 * Backs a WPF list of sale prices: it loads prices from a sale price service and lookup data from
 * a support data client, and saves changed rows back one at a time. LoadData must succeed first,
 * because it sets SupportData and the company, company group and reference table lists that MapRow
 * reads to fill each row's display names. Searches asked for before loading ends are stored and
 * run once loading completes. HandleNewEvent adds rows marked Added, and SaveData sends only rows
 * whose ObjectState is not Unchanged, putting the server's copy in place of each saved row. Column
 * filters are parsed into four ids that GetFilter turns into an and-combined server filter, and
 * UpdateContent fills the reference filter column with the references of the chosen table.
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
using System.Threading.Tasks;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using static System.Windows.MessageBoxButton;
using static System.Windows.MessageBoxImage;
using WpfControls;
using WpfControls.Layout;
using CommonDTO.Extensions;
using FilterValue = FilterTool.Models.FilterValue;

namespace SalePricesWPF.ViewModels
{
    public class SalePriceListViewModel : CommonListViewModel
    {
        private readonly ISalePriceService service;
        private readonly WPFDialogs.Interfaces.IDialogHandler dialogHandler;
        private readonly ISalePriceDialog dialog;
        private readonly ISupportDataClient supportDataClient;
        /// <summary>
        /// True only after a LoadData run has filled SalePrices; if loading fails it stays false,
        /// so HandleSearch keeps deferring searches.
        /// </summary>
        private bool isLoaded;
        /// <summary>
        /// Set when HandleSearch is called before loading ends, so LoadData runs the stored
        /// SearchText once the rows are in place.
        /// </summary>
        private bool searchAfterLoad;
        private SalePrice selectedSalePrice;
        private SupportDataDTO supportData;
        private ObservableCollection<SalePrice> salePrices = new ObservableCollection<SalePrice>();
        private List<SalePrice> selectedSalePrices = new List<SalePrice>();
        private List<Item> companies = new List<Item>();
        private List<Item> companyGroups = new List<Item>();
        private List<Item> referenceTables = new List<Item>();

        public event Delegates.ChangeFilterContent ChangeFilterContent;
        public event Delegates.HideFilter HideFilter;

        public SalePriceListViewModel(IConfiguration configuration, IEventAggregator eventAggregator,
            ISalePriceService service, WPFDialogs.Interfaces.IDialogHandler dialogHandler, ISalePriceDialog dialog, ISupportDataClient supportDataClient)
                : base(configuration, eventAggregator)
        {
            this.service = service;
            this.dialogHandler = dialogHandler;
            this.dialog = dialog;
            this.supportDataClient = supportDataClient;
        }

        public ObservableCollection<SalePrice> SalePrices
        {
            get => salePrices;
            // Replacing the whole collection also refreshes the row count texts; adding to or
            // removing from the same collection does not pass through this setter.
            set
            {
                if (salePrices == value)
                {
                    return;
                }

                salePrices = value;
                SetRowCountText();
                NotifyOfPropertyChange(() => SalePrices);
            }
        }

        public List<SalePrice> SelectedSalePrices
        {
            get => selectedSalePrices;
            set
            {
                if (selectedSalePrices == value)
                {
                    return;
                }

                selectedSalePrices = value;
                SetRowCountText();
                NotifyOfPropertyChange(() => SelectedSalePrices);
            }
        }

        public SalePrice SelectedSalePrice
        {
            get => selectedSalePrice;
            // Publishes a SelectionChangedEvent carrying the new row, which may be null, and this
            // view model's type before raising the change notification; setting the same instance
            // again publishes nothing.
            set
            {
                if (selectedSalePrice == value)
                {
                    return;
                }

                selectedSalePrice = value;
                EventAggregator.PublishOnCurrentThread(new Events.SelectionChangedEvent(value, GetType()));
                NotifyOfPropertyChange(() => SelectedSalePrice);
            }
        }

        public SupportDataDTO SupportData
        {
            get => supportData;
            set
            {
                if (supportData == value)
                {
                    return;
                }

                supportData = value;
                NotifyOfPropertyChange(() => SupportData);
            }
        }

        public List<Item> Companies
        {
            get => companies;
            set
            {
                if (companies == value)
                {
                    return;
                }

                companies = value;
                NotifyOfPropertyChange(() => Companies);
            }
        }

        public List<Item> CompanyGroups
        {
            get => companyGroups;
            set
            {
                if (companyGroups == value)
                {
                    return;
                }

                companyGroups = value;
                NotifyOfPropertyChange(() => CompanyGroups);
            }
        }

        public List<Item> ReferenceTables
        {
            get => referenceTables;
            set
            {
                if (referenceTables == value)
                {
                    return;
                }

                referenceTables = value;
                NotifyOfPropertyChange(() => ReferenceTables);
            }
        }

        private bool showActivePrice;
        /// <summary>
        /// Chooses which service call LoadData makes, active prices at the current UTC time or all
        /// prices; changing it does not reload by itself.
        /// </summary>
        public bool ShowActivePrice
        {
            get => showActivePrice;
            set
            {
                if (showActivePrice == value)
                {
                    return;
                }

                showActivePrice = value;
                NotifyOfPropertyChange(() => ShowActivePrice);
            }
        }

        public async override Task LoadData()
        {
            // The finally block clears the busy indicator on every path, including the early
            // returns after a failed service call.
            try
            {
                isLoaded = false;
                ShowBusyIndicator = true;
                // GetFilter returns null when no company, group, table or reference filter is set,
                // so the service is asked for prices without a filter.
                var filter = GetFilter();

                // Get price list.
                ResponseDTO<List<SalePrice>> response;
                if (ShowActivePrice)
                {
                    response = await this.service.GetActiveSalePrices(WloperatorId, DateTime.UtcNow, filter);
                }
                else
                {
                    response = await this.service.GetSalePrices(WloperatorId, filter);
                }
                if (!response.Success)
                {
                    this.dialogHandler.ShowErrors(Translations.Translation.GetTranslation("Load Sale Price"), response.Errors);
                    return;
                }

                // Get support data and pick the needed part.
                var supportResponse = await this.supportDataClient.GetSupportData(WloperatorId);
                if (!supportResponse.Success)
                {
                    this.dialogHandler.ShowErrors(Translations.Translation.GetTranslation("Load Support Data"), supportResponse.Errors);
                    return;
                }
                SupportData = supportResponse.Data;
                // Each lookup dictionary becomes a list of Item built from its key and value, and
                // these lists are what MapRow and the combo boxes search by id.
                Companies = SupportData.Companies.Select(x => new Item(x.Key, x.Value)).ToList();
                CompanyGroups = SupportData.CompanyGroups.Select(x => new Item(x.Key, x.Value)).ToList();
                ReferenceTables = SupportData.ReferenceTables.Select(x => new Item(x.Key, x.Value)).ToList();

                response.Data.ForEach(row =>
                {
                    MapRow(row);
                    // The state is reset after mapping, so SaveData, which sends every row that is
                    // not Unchanged, skips rows that were only loaded.
                    row.ObjectState = ObjectState.Unchanged;
                });

                foreach (var item in response.Data.Where(x => x.CompanyGroupId != null))
                {
                    // First throws if a row's CompanyGroupId is not among the loaded company
                    // groups, which ends LoadData before SalePrices is replaced.
                    item.CompanyGroupName = companyGroups.First(x => x.Id == item.CompanyGroupId).Name;
                    item.ObjectState = ObjectState.Unchanged;
                }

                // A new collection is assigned instead of changing the old one, so the setter
                // refreshes the row count text and raises the change notification.
                SalePrices = new ObservableCollection<SalePrice>(response.Data);
                isLoaded = true;
                if (searchAfterLoad)
                {
                    HandleSearch(SearchText);
                }
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }

        public async override Task<bool> SaveData()
        {
            try
            {
                // With no pending rows this returns true at once, without showing the busy
                // indicator or calling the service.
                var rows = SalePrices.Where(x => x.ObjectState != ObjectState.Unchanged).ToList();
                if (rows.Count == 0)
                {
                    return true;
                }

                ShowBusyIndicator = true;
                var errors = new Dictionary<string, List<ErrorDTO>>();
                // Rows are saved one at a time, and a failing row does not stop the rest; its
                // errors are collected under the row Id. New rows all have Id 0, so the errors
                // of failing new rows are combined under that key.
                foreach (var row in rows)
                {
                    ResponseDTO<SalePrice> response;
                    if (row.ObjectState == ObjectState.Added)
                    {
                        // Added rows go to CreateSalePrice, Deleted rows to DeleteSalePrice and
                        // any other non-Unchanged row to UpdateSalePrice.
                        response = await this.service.CreateSalePrice(WloperatorId, row);
                    }
                    else if (row.ObjectState == ObjectState.Deleted)
                    {
                        var deleteResponse = await this.service.DeleteSalePrice(WloperatorId, row.Id);
                        // The delete call's response is turned into a ResponseDTO of SalePrice
                        // with no Data, so the shared success and error handling below can treat
                        // it like the others.
                        response = deleteResponse.Success ? new ResponseDTO<SalePrice> { Success = true } : new ResponseDTO<SalePrice>(deleteResponse.Errors);
                    }
                    else
                    {
                        response = await this.service.UpdateSalePrice(WloperatorId, row);
                    }

                    if (!response.Success)
                    {
                        // A failed row stays in SalePrices with its state unchanged, so the next
                        // SaveData sends it again.
                        var errorKey = $"{row.Id}";
                        errors.AddErrors(errorKey, response.Errors);
                        continue;
                    }

                    // The saved row is removed and, when the service returns a row, the returned
                    // copy is mapped, marked Unchanged and added at the end; a deleted row returns
                    // no Data and so just leaves the list.
                    SalePrices.Remove(row);
                    if (response.Data != null)
                    {
                        MapRow(response.Data);
                        response.Data.ObjectState = ObjectState.Unchanged;
                        SalePrices.Add(response.Data);
                    }
                }

                if (errors.Count > 0)
                {
                    // Errors are shown once, after all rows have been tried, and false tells the
                    // caller that at least one row failed.
                    this.dialogHandler.ShowErrors(errors);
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
        /// Fills a row's display names from the ids it holds; it needs SupportData from a
        /// successful LoadData, since the reference lookup dereferences it.
        /// </summary>
        private void MapRow(SalePrice row)
        {
            // A company id with no match gives a null name through FirstOrDefault, while the
            // company group lookup on the next line uses First and throws when there is no match.
            row.CompanyName = row.CompanyId.HasValue ? Companies.Where(x => x.Id == row.CompanyId.Value).FirstOrDefault()?.Name : null;
            row.CompanyGroupName = row.CompanyGroupId.HasValue ? companyGroups.First(x => x.Id == row.Data.CompanyGroupId).Name : null;
            row.SalespriceReferenceTableName = ReferenceTables.Where(x => x.Id == row.SalespriceReferenceTableId).FirstOrDefault()?.Name;
            // The reference name is looked up in two steps, first the table by
            // SalespriceReferenceTableId and then the entry by
            // SalespriceReferenceTableReferenceId; a miss at either step clears the name to null.
            if (SupportData.References.ContainsKey(row.SalespriceReferenceTableId) &&
                SupportData.References[row.SalespriceReferenceTableId].TryGetValue(row.SalespriceReferenceTableReferenceId, out string reference))
            {
                row.SalespriceReferenceTableReferenceName = reference;
            }
            else
            {
                row.SalespriceReferenceTableReferenceName = null;
            }
        }

        public override void HandleNewEvent()
        {
            // New rows get Id 0, the current UTC time as ValidFrom and the Added state, so
            // SaveData sends them to CreateSalePrice.
            var row = new SalePrice
            {
                Id = 0,
                WLOperatorId = WloperatorId,
                ValidFrom = DateTime.UtcNow,
                ObjectState = ObjectState.Added
            };
            var response = dialog.ShowSalePriceDetail(row, SupportData, TelerikTheme, Translations.Translation.GetTranslation("New Sale Price"));
            // A closed dialog, or any result other than OK, drops the new row without adding it.
            if (response == null || response.Response != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }

            // An existing row is treated as a clash when it has the same reference table and
            // reference, is open-ended or runs to on or after the new ValidFrom, and has the same
            // company, or, when the new row has no company, the same company group; for example, a
            // row with ValidTo on the first of a month clashes with a new row starting that same
            // day.
            if (salePrices
                .Where(x => x.SalespriceReferenceTableReferenceId == response.Data.SalespriceReferenceTableReferenceId
                    && x.SalespriceReferenceTableId == response.Data.SalespriceReferenceTableId
                    && (!x.ValidTo.HasValue || x.ValidTo >= response.Data.ValidFrom) &&
                    (
                        (x.CompanyId == response.Data.CompanyId) || (response.Data.CompanyId == null && x.CompanyGroupId == response.Data.CompanyGroupId)
                    ))
                .ToList().Any())
            {
                // The warning only informs; the new row is still mapped and added below.
                System.Windows.MessageBox.Show("Der er en pris på valgt produkte", "Advarsel", OK, Warning);
            }

            MapRow(response.Data);
            SalePrices.Add(response.Data);
        }

        public void OpenSalePrice(SalePrice value)
        {
            // The dialog edits the row in place, so its data and ObjectState are saved here to be
            // put back if the edit is cancelled.
            var copy = new SalesPricesSystem.Contracts.DTOs.SalePriceDTO();
            var objectState = value.ObjectState;
            ObjectManipulator.CopyProperties(value.Data, copy);
            string title = $"{Translations.Translation.GetTranslation("Edit Sale Price")}: {value.Id}";
            var response = dialog.ShowSalePriceDetail(value, SupportData, TelerikTheme, title);
            if (response == null || response.Response != System.Windows.Forms.DialogResult.OK)
            {
                // On cancel the saved data is copied back into the same row instance, its names
                // are mapped again and the earlier state is restored, so a cancelled edit leaves
                // the row as it was before the dialog opened.
                ObjectManipulator.CopyProperties(new SalePrice(copy), value);
                MapRow(value);
                value.ObjectState = objectState;
                return;
            }

            // This excludes the edited row itself by Id. The date test here is ValidTo >=
            // ValidFrom, the same as the test in HandleNewEvent.
            if (salePrices
                .Where(x => x.Id != response.Data.Id && x.SalespriceReferenceTableReferenceId == response.Data.SalespriceReferenceTableReferenceId
                    && x.SalespriceReferenceTableId == response.Data.SalespriceReferenceTableId
                    && (!x.ValidTo.HasValue || x.ValidTo >= response.Data.ValidFrom) &&
                    (
                        (x.CompanyId == response.Data.CompanyId) || (response.Data.CompanyId == null && x.CompanyGroupId == response.Data.CompanyGroupId)
                    ))
                .ToList().Any())
            {
                System.Windows.MessageBox.Show("Der er en pris på valgt produkte", "Advarsel", OK, Warning);
            }

            // The returned row is only remapped here; unlike in HandleNewEvent, nothing is added
            // to SalePrices.
            MapRow(response.Data);
        }

        public override void HandleSearch(string text)
        {
            // Before loading ends, the text is only stored; LoadData applies it through this
            // method once isLoaded is true.
            if (!isLoaded)
            {
                searchAfterLoad = true;
                SearchText = text;
            }
            else
            {
                base.HandleSearch(text);
            }
        }

        /// <summary>
        /// Remaps the selected row after a dropdown change so its displayed names follow the newly
        /// chosen ids.
        /// </summary>
        internal void DropdownChangedChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (SelectedSalePrice == null)
            {
                return;
            }
            MapRow(SelectedSalePrice);
        }

        internal void ReferenceComboOpened(object sender, System.EventArgs e)
        {
            RadComboBox cb = sender as RadComboBox;
            if (cb == null)
            {
                return;
            }

            // The source is emptied first so that a table without references shows an empty list,
            // not the list left over from an earlier row; this reads SelectedSalePrice, so a row
            // must be selected when the combo opens.
            cb.ItemsSource = new List<Item>();
            if (!SupportData.References.TryGetValue(SelectedSalePrice.SalespriceReferenceTableId, out Dictionary<int, string> items))
            {
                return;
            }
            cb.ItemsSource = items.Select(x => new Item(x.Key, x.Value)).ToList();
        }

        internal void ReferenceComboClosed(object sender, System.EventArgs e)
        {
            RadComboBox cb = sender as RadComboBox;
            if (cb == null)
            {
                return;
            }

            // Emptying the source on close means each opening rebuilds the list for whatever row
            // is selected at that time.
            cb.ItemsSource = new List<Item>();
        }

        private int searchCompanyId;
        private int searchCompanyGroupId;
        private int searchTableReferenceId;
        private int searchReferenceId;
        /// <summary>
        /// Each of the four filter keys is read the same way: the key's first value is parsed as an
        /// int, and a missing key, an empty value list (read as "0") or a non-numeric value all
        /// give 0, which means no filter.
        /// </summary>
        private void SetFilter()
        {
            if (Filters.TryGetValue("CompanyId", out var values) && int.TryParse(values.FirstOrDefault() ?? "0", out var companyId))
            {
                searchCompanyId = companyId;
            }
            else
            {
                searchCompanyId = 0;
            }

            if (Filters.TryGetValue("CompanyGroup", out values) && int.TryParse(values.FirstOrDefault() ?? "0", out var companyGroupId))
            {
                searchCompanyGroupId = companyGroupId;
            }
            else
            {
                searchCompanyGroupId = 0;
            }

            if (Filters.TryGetValue("TableName", out values) && int.TryParse(values.FirstOrDefault() ?? "0", out var tableReferenceId))
            {
                searchTableReferenceId = tableReferenceId;
            }
            else
            {
                searchTableReferenceId = 0;
            }

            if (Filters.TryGetValue("Table Name References", out values) && int.TryParse(values.FirstOrDefault() ?? "0", out var referenceId))
            {
                searchReferenceId = referenceId;
            }
            else
            {
                searchReferenceId = 0;
            }
        }

        private Filter GetFilter()
        {
            SetFilter();
            // For example, CompanyId "12" and TableName "3" give two eq clauses joined by and,
            // while four zeros give null and no filter at all.
            if (searchCompanyId == 0 && searchCompanyGroupId == 0 && searchTableReferenceId == 0 && searchReferenceId == 0)
            {
                return null;
            }

            var filters = new List<FilterValue>();
            // Only positive ids become clauses, so a negative parsed value adds nothing to the
            // list.
            if (searchCompanyId > 0)
            {
                filters.Add(new FilterValue
                {
                    Field = nameof(SalePrice.CompanyId),
                    Value = searchCompanyId,
                    Operator = "eq"
                });
            }
            if (searchCompanyGroupId > 0)
            {
                filters.Add(new FilterValue
                {
                    Field = nameof(SalePrice.CompanyGroupId),
                    Value = searchCompanyGroupId,
                    Operator = "eq"
                });
            }
            if (searchTableReferenceId > 0)
            {
                filters.Add(new FilterValue
                {
                    Field = nameof(SalePrice.SalespriceReferenceTableId),
                    Value = searchTableReferenceId,
                    Operator = "eq"
                });
            }
            if (searchReferenceId > 0)
            {
                filters.Add(new FilterValue
                {
                    Field = nameof(SalePrice.SalespriceReferenceTableReferenceId),
                    Value = searchReferenceId,
                    Operator = "eq"
                });
            }

            return new Filter { Filters = filters, Logic = "and" };
        }

        public override void HandleFiltering(string columnName, List<string> values)
        {
            base.HandleFiltering(columnName, values);
            // SetFilter runs after the base call, so the search ids reflect the filters as they
            // stand once the base class has handled the change, and UpdateContent then works from
            // those ids.
            SetFilter();
            UpdateContent();
        }

        /// <summary>
        /// Remembers which table the reference filter column was last filled for, so repeated
        /// filtering on the same table does not rebuild the list.
        /// </summary>
        private int referenceContentId;
        public void UpdateContent()
        {
            // With no table filter the reference filter column is hidden and its contents are left
            // alone.
            if (searchTableReferenceId == 0)
            {
                HideFilter?.Invoke(920, true);
                return;
            }

            if (referenceContentId == searchTableReferenceId)
            {
                return;
            }

            var list = new List<Item>();
            // A table with no entry in SupportData.References shows the column with an empty list.
            if (SupportData.References.TryGetValue(searchTableReferenceId, out Dictionary<int, string> references))
            {
                list = references.Select(x => new Item(x.Key, x.Value)).ToList();
            }
            referenceContentId = searchTableReferenceId;
            HideFilter?.Invoke(920, false);
            ChangeFilterContent?.Invoke(920, list);
        }

        public override void SetRowCountText()
        {
            // ActiveCountText shows how many rows are selected and RowCountText how many rows the
            // list holds.
            ActiveCountText = SelectedSalePrices.Count.ToString();
            RowCountText = SalePrices.Count.ToString();
        }
    }
}
