/*
 * Holds the editable list of DDI rows for the current company and sends the pending changes to the
 * server. LoadDDIData fills DDIAllRows from the company, employee and DDI services. FilterData
 * copies the matching rows into DDIRows for the view. Edits, deletions and new rows only set each
 * row's ObjectState. SaveData sends the rows in three batches, by state, then reloads and puts
 * back the local copies of any batch that failed. DDIAllRows is also the load cache: while it
 * holds rows a load is skipped, so the login, forced-refresh and company-change handlers clear it
 * to force a fresh fetch.
 */
using ApiClients.CompanyAPI;
using Authentication;
using Caliburn.Micro;
using CommonDTO;
using Contracts = ErpService.Contracts;
using DDI.DialogResults;
using DDI.Interfaces;
using DDI.Presentation;
using DDI.Interfaces.Services;
using Employees.Repositories.Interfaces;
using Events;
using EmployeeService.Contracts.DTOs;
using Events.Enums;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.Caching;
using System.Threading.Tasks;
using System.Windows.Forms;
using DialogResult = System.Windows.Forms.DialogResult;
using Telerik.Windows.Controls;
using Translations;
using WPFDialogs.Interfaces;
using WPFDialogs.Presentation;
using WpfControls;
using WpfControls.Layout;
using ApiClients.CompanyServiceAPI;

namespace DDI.ViewModels
{
    /// <summary>
    /// Each row tracks its own pending change in ObjectState (Unchanged, Added, Modified or
    /// Deleted). Nothing reaches the server until SaveData runs.
    /// </summary>
    public class DDIListViewModel : CommonListViewModel
    {
        private readonly IDialogHandler dialogHandler;
        private readonly IDDIService DDIService;
        private readonly IPortingAPIService portingService;
        private readonly IOCHAPIService ochService;
        private readonly IEventAggregator eventAggregator;
        private readonly ITokenManager tokenManager;
        private readonly IDDIDialog ddiDialog;
        private readonly IERPCompanyClient companyClient;
        private readonly IEmployeeClient employeeClient;
        private readonly ICompanyAnonymousCallsClient companyAnonymousCallsClient;

        public List<ITranslateView> TranslateViews { get; set; } = new List<ITranslateView>();

        private List<Company> companies;
        private List<CompanyLocation> companyLocations;

        /// <summary>
        /// Master list of every loaded row, including rows marked Deleted that are not yet saved. A
        /// non-empty list makes LoadDDIData return at once, so it works as the load cache.
        /// </summary>
        private List<DisplayDDI> DDIAllRows = new List<DisplayDDI>();
        private List<Employee> employees = new List<Employee>();
        public List<Employee> Employees
        {
            get => employees;
            set
            {
                if (value == employees) return;

                employees = value;
                NotifyOfPropertyChange(() => Employees);
            }
        }

        private ObservableCollection<DisplayDDI> ddiRows = new ObservableCollection<DisplayDDI>();
        private DisplayDDI selectedDDI;
        private List<DisplayDDI> selectedDDIs = new List<DisplayDDI>();
        public List<Company> Companies
        {
            get => companies;
            set
            {
                if (value == companies) return;

                companies = value;
                NotifyOfPropertyChange(() => Companies);
            }
        }
        public List<CompanyLocation> CompanyLocations
        {
            get => companyLocations;
            set
            {
                // Unlike the other list setters, this one raises no change notification and does
                // not skip an unchanged value.
                companyLocations = value;
            }
        }
        public ObservableCollection<DisplayDDI> DDIRows
        {
            get => ddiRows;
            set
            {
                if (value == ddiRows) return;

                ddiRows = value;

                // Each new row set also resets LoadingText to the translated "Loading..." text.
                UpdateHeadings();
                NotifyOfPropertyChange(() => DDIRows);
            }
        }
        public DisplayDDI SelectedDDI
        {
            get => selectedDDI;
            set
            {
                if (selectedDDI == value) return;

                selectedDDI = value;
                // The event carries this view model's type so listeners can tell where the
                // selection came from.
                eventAggregator.PublishOnCurrentThread(new SelectionChangedEvent(value, GetType()));
                NotifyOfPropertyChange(() => SelectedDDI);
            }
        }
        public List<DisplayDDI> SelectedDDIs
        {
            get => selectedDDIs;
            set
            {
                if (selectedDDIs == value) return;

                selectedDDIs = value;

                NotifyOfPropertyChange(() => SelectedDDIs);
            }
        }
        private string loadingText;
        public string LoadingText
        {
            get => loadingText;
            set
            {
                if (loadingText == value)
                    return;

                loadingText = value;
                NotifyOfPropertyChange(() => LoadingText);
            }
        }

        /// <summary>
        /// Gives false when no token manager was injected.
        /// </summary>
        public bool CanUserChangeInvoiceDate => tokenManager?.ValidateEmployeeAccessToFunction(EmployeeFunctionality.UserCanChangeDDIInvoiceDate) ?? false;

        public DDIListViewModel(
            IEventAggregator eventAggregator,
            Microsoft.Extensions.Configuration.IConfiguration configuration,
            IDialogHandler dialogHandler,
            IDDIService importService,
            IPortingAPIService portingService,
            IOCHAPIService ochService,
            IDDIDialog ddiDialog,
            IERPCompanyClient companyClient,
            IEmployeeClient employeeClient,
            ITokenManager tokenManager,
            ICompanyAnonymousCallsClient companyAnonymousCallsClient
        ) : base(configuration, eventAggregator)
        {
            this.dialogHandler = dialogHandler;
            DDIService = importService;
            this.portingService = portingService;
            this.ochService = ochService;
            this.eventAggregator = eventAggregator;
            this.ddiDialog = ddiDialog;
            this.companyClient = companyClient;
            this.employeeClient = employeeClient;
            this.tokenManager = tokenManager;
            this.companyAnonymousCallsClient = companyAnonymousCallsClient;
        }

        public override async Task LoadData()
        {
            try
            {
                LoadingText = Translation.GetTranslation("Loading") + "...";
                ShowBusyIndicator = true;

                await LoadDDIData();

                // The finally block hides the busy indicator even when a load throws. The
                // exception still reaches the caller.
                await base.LoadData();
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
                LoadingText = Translation.GetTranslation("Saving") + "...";

                ShowBusyIndicator = true;

                // The three batches run in this order and each runs whatever the others returned.
                // Each gives true only when it had rows and its service call succeeded.
                var c = await CreateRows();
                var u = await UpdateRows();
                var d = await DeleteRows();

                // When no batch succeeded, there is no reload and the rows keep their pending
                // states in DDIAllRows.
                if (!c && !u && !d) return true;

                // Keeps the local rows of any batch that reported false. For example, if creates
                // succeed (c true) and updates fail (u false), the Modified rows are kept and
                // every Added row is left to the reload.
                var kept = DDIAllRows.Where(x => (!c && x.ObjectState == ObjectState.Added)
                    || (!u && x.ObjectState == ObjectState.Modified)
                    || (!d && x.ObjectState == ObjectState.Deleted)).ToList();

                // Clearing first stops LoadDDIData from returning early on its cache check, so the
                // reload really fetches from the server.
                DDIAllRows.Clear();
                await LoadData();

                if (kept.Any())
                {
                    // A kept Modified or Deleted row replaces the freshly loaded row with the same
                    // Id. Kept Added rows match nothing and are only appended. FilterData then
                    // shows the merged list, because LoadData ran before the merge.
                    DDIAllRows.RemoveAll(x => kept.Any(k => k.ObjectState != ObjectState.Added && k.Id == x.Id));
                    DDIAllRows.AddRange(kept);
                    FilterData();
                }
            }
            catch
            {
                // Any exception thrown while saving gives false; the finally block still hides the
                // busy indicator.
                return false;
            }
            finally
            {
                ShowBusyIndicator = false;
            }

            return true;
        }

        /// <summary>
        /// Gives false both when there is nothing to create and when the service fails. In the
        /// failing case the service errors are shown under the "Save DDI" heading. UpdateRows and
        /// DeleteRows follow the same pattern for their states.
        /// </summary>
        private async Task<bool> CreateRows()
        {
            var rows = DDIAllRows.Where(x => x.ObjectState == ObjectState.Added).ToList();
            if (!rows.Any()) return false;

            var response = await DDIService.CreateRows(rows);

            if (!response.Success)
            {
                var errors = new Dictionary<string, List<Error>>() {
                        { "Save DDI", response.Errors.Select( x => new Error(x.ErrorCode.ToString(), x.Message)).ToList() }
                    };
                dialogHandler.ShowErrors(errors);
                return false;
            }

            return true;
        }

        private async Task<bool> UpdateRows()
        {
            var rows = DDIAllRows.Where(x => x.ObjectState == ObjectState.Modified).ToList();
            if (!rows.Any()) return false;

            var response = await DDIService.UpdateRows(rows);

            if (!response.Success)
            {
                var errors = new Dictionary<string, List<Error>>() {
                        { "Save DDI", response.Errors.Select( x => new Error(x.ErrorCode.ToString(), x.Message)).ToList() }
                    };
                dialogHandler.ShowErrors(errors);
                return false;
            }

            return true;
        }

        private async Task<bool> DeleteRows()
        {

            var rows = DDIAllRows.Where(x => x.ObjectState == ObjectState.Deleted).ToList();
            if (!rows.Any()) return false;

            var response = await DDIService.DeleteRows(rows);

            if (!response.Success)
            {
                var errors = new Dictionary<string, List<Error>>() {
                        { "Save DDI", response.Errors.Select( x => new Error(x.ErrorCode.ToString(), x.Message)).ToList() }
                    };
                dialogHandler.ShowErrors(errors);
                return false;
            }

            return true;
        }

        public async Task LoadDDIData()
        {

            // Cached rows win; clear DDIAllRows to force this load to run again.
            if (DDIAllRows.Any()) return;

            // Companies are fetched per WloperatorId, while locations and employees are fetched
            // for the current CompanyId.
            var erpCompanies = await companyClient.GetActiveCompanies(WloperatorId);
            Companies = erpCompanies.Select(e => new Company() { ID = e.ID, Name = e.Name }).ToList();

            var CompLocations = await companyClient.GetCompanyLocations(CompanyId);
            CompanyLocations = CompLocations.Select(e => new CompanyLocation() { ID = e.ID, Name = e.Location }).ToList();

            var employeeResponse = await employeeClient.GetEmployeesSimple(CompanyId, false);
            // If the fetch fails, the current list is cleared in place, so no property change is
            // raised.
            if (employeeResponse.Success)
                this.Employees = employeeResponse.Data.Select(e => new Employee() { ID = e.Id, Name = e.Name, Company = CompanyId }).ToList();
            else
                this.Employees.Clear();

            // The lookup lists are passed along so the service can resolve each row's names
            // against them.
            var response = await DDIService.GetRows(CompanyId, Companies, Employees, CompanyLocations);

            if (!response.Success)
            {
                // After a failed fetch the list is empty, so the next LoadData tries the server
                // again.
                DDIAllRows = new List<DisplayDDI>();
                return;
            }

            // Fresh server rows are reset to Unchanged so none of them counts as a pending change.
            response.Data.ForEach(x => x.ObjectState = ObjectState.Unchanged);

            DDIAllRows = new List<DisplayDDI>(response.Data.OrderBy(e => e.Number));
        }

        private void UpdateHeadings()
        {
            LoadingText = Translation.GetTranslation("Loading") + "...";
        }

        public override void ViewLoaded()
        {
            base.ViewLoaded();

            // Each registered view is re-translated before the heading text is refreshed.
            TranslateViews.ForEach(view => view.TranslateNow());

            UpdateHeadings();
        }

        public void ShowHistory()
        {
            if (SelectedDDI == null) return;

            ddiDialog.ShowDDIHistory(SelectedDDI.company, SelectedDDI.Id, Translation.GetTranslation("DDI History"));
        }

        public void DeleteRow()
        {
            if (SelectedDDI == null) return;

            bool confirm = System.Windows.Forms.MessageBox.Show(Translation.GetTranslation("Are you sure, you want to delete this?"),
                Translation.GetTranslation("DDI"),
                MessageBoxButtons.OKCancel,
                MessageBoxIcon.Question) == DialogResult.OK;

            if (confirm)
            {
                // Only marks the row; it stays in both lists until SaveData sends it to
                // DeleteRows.
                selectedDDI.ObjectState = ObjectState.Deleted;
            }
        }

        internal void MoveDDI()
        {
            if (SelectedDDI == null) return;

            // The move dialog takes a list of ids; here it always holds just the single selected
            // row.
            var DDIIdList = new List<int> { selectedDDI.Id };
            ddiDialog.ShowMoveDDI(DDIIdList);
        }

        /// <summary>
        /// Switches the program to the company the selected number belongs to.
        /// </summary>
        public void ChangeToCompany()
        {
            if (SelectedDDI == null) return;

            eventAggregator.PublishOnUIThread(new CompanyChangedEvent(SelectedDDI.Company));
        }

        internal void GroupUpdate()
        {
            if (selectedDDIs.Count <= 0) return;

            // The service is handed to the dialog along with the selected rows and companies.
            ddiDialog.GroupUpdate(selectedDDIs, Companies, DDIService);
        }

        public void HandleDetailChanged(int selectedId, string column, string value)
        {
            // The lookup searches the filtered DDIRows, so a row hidden by the current filter is
            // ignored.
            var ddi = DDIRows.Where(x => x.Id == selectedId).FirstOrDefault();
            if (ddi == null) return;

            // The column name is used as the property name to set on the row.
            ObjectManipulator.SetPropertyValue(ddi, column, value);
            // A row that was Added stays Added, so it still goes through CreateRows.
            if (ddi.ObjectState != ObjectState.Added)
                ddi.ObjectState = ObjectState.Modified;
        }

        public async void RowDoubleClick(DisplayDDI configValue)
        {
            // The row is copied before editing, and both its values and its ObjectState are
            // restored unless the dialog returns OK. A null response also restores them.
            DisplayDDI oldValues = new DisplayDDI();
            ObjectState oldState = configValue.ObjectState;
            ObjectManipulator.CopyProperties(configValue, oldValues);

            DialogResult<DisplayDDI> response = await ddiDialog.ShowEditDDI(configValue, string.Format("Edit: {0}", configValue.Id), TelerikTheme);
            if (response?.Response == System.Windows.Forms.DialogResult.OK) return;

            ObjectManipulator.CopyProperties(oldValues, configValue);
            configValue.ObjectState = oldState;
        }

        public async Task<IEnumerable<string>> GetPortingStatusTooltip(string number)
        {
            // Results are cached per number in the process-wide MemoryCache with an absolute
            // expiry five minutes ahead.
            string cacheKey = "NPUCMO" + number;

            if (MemoryCache.Default.Contains(cacheKey)) return (IEnumerable<string>)MemoryCache.Default[cacheKey];

            var portingLine = await portingService.GetPortingLine(number);
            // Null results are never cached, so a number with no porting line, or no OCH porting
            // id, is looked up again on every call.
            if (portingLine == null || !portingLine.OCHPortingID.HasValue) return null;

            var operators = await ochService.GetMissingUpdateCompleteOperators(portingLine.OCHPortingID.Value);
            if (operators == null) return null;

            var result = operators.Select(x => x.Name);
            MemoryCache.Default.Add(cacheKey, result, DateTime.Now.AddMinutes(5));

            return result;
        }

        public override void FilterData()
        {
            List<DisplayDDI> filtered = new List<DisplayDDI>();

            // With no filters every row is shown. Rows with no Closed date count as
            // DateTime.MaxValue, so open rows come first, then closed rows newest first, with ties
            // ordered by Number.
            if (!Filters.Any())
            {
                DDIRows = new ObservableCollection<DisplayDDI>(DDIAllRows
                  .OrderByDescending(m => m.Closed ?? DateTime.MaxValue)
                  .ThenBy(m => m.Number));

                return;
            }

            // Only the "EmployeeId" key selects rows, so filters with only other keys give an
            // empty list. Each value adds its matches: values "" and "7" give the rows with no
            // employee plus those of employee 7. A non-numeric value makes int.Parse throw.
            foreach (var filter in Filters)
            {
                filter.Value.ForEach(value =>
                {
                    if (filter.Key == "EmployeeId")
                    {
                        if (string.IsNullOrEmpty(value))
                            filtered.AddRange(DDIAllRows.Where(x => !x.EmployeeId.HasValue).ToList());
                        else
                            filtered.AddRange(DDIAllRows.Where(x => x.EmployeeId == int.Parse(value)).ToList());
                    }
                });
            }

            DDIRows = new ObservableCollection<DisplayDDI>(filtered
                  .OrderByDescending(m => m.Closed ?? DateTime.MaxValue)
                  .ThenBy(m => m.Number));
        }

        public override void Handle(LanguageChanged message)
        {
            // A language change re-translates the views and the heading without reloading any
            // data.
            TranslateViews.ForEach(view => view.TranslateNow());
            UpdateHeadings();
        }

        public override void Handle(RefreshEvent message)
        {
            // Clearing only on login or a forced refresh makes the base reload refetch; other
            // refreshes reuse the cached rows.
            if (message.Reason == RefreshReason.Login || message.Force)
                DDIAllRows.Clear();

            base.Handle(message);
        }

        public override async void Handle(CompanyChangedEvent message)
        {
            // Any pending change triggers the prompt. Yes saves before switching, No
            // discards the changes, and Cancel keeps the current company's data and skips the base
            // handler.
            if (DDIAllRows.Where(e => e.ObjectState != ObjectState.Unchanged).Any())
            {
                var response = System.Windows.Forms.MessageBox.Show(Translation.GetTranslation("Save changes ?"),
                Translation.GetTranslation("DDI"),
                MessageBoxButtons.YesNoCancel,
                MessageBoxIcon.Question);

                if (response == DialogResult.Yes)
                {
                    await SaveData();
                    // When a batch failed, its rows are still pending, so the handler stays on the
                    // current company.
                    if (DDIAllRows.Any(e => e.ObjectState != ObjectState.Unchanged))
                        return;
                }
                else if (response == DialogResult.Cancel)
                    return;
            }

            // Clearing before the base handler makes the next load fetch the new company's rows.
            DDIAllRows.Clear();

            base.Handle(message);
        }

        public override async void HandleNewEvent()
        {
            // The new row carries the lookup lists the edit dialog uses to fill its choices. It is
            // added to DDIAllRows only when the dialog returns a non-null, non-Cancel result, and
            // it stays Added until the next save.
            var newConfig = new DisplayDDI {
                ObjectState = ObjectState.Added,
                Company = CompanyId,
                Employees = this.Employees,
                Companies = Companies,
                CompanyLocations = CompanyLocations 
            };

            string title = Translation.GetTranslation("New external number");

            DialogResult<DisplayDDI> response = await ddiDialog.ShowEditDDI(newConfig, title, TelerikTheme);
            if (response == null || response.Response == System.Windows.Forms.DialogResult.Cancel) return;

            // The row is only in DDIAllRows for now; it appears in DDIRows the next time
            // FilterData runs.
            DDIAllRows.Add(newConfig);
        }
        public async Task<bool> CheckCompanyAnonymousInboundCalls()
        {
            // A failed call is treated the same as anonymous inbound calls being off.
            var response = await companyAnonymousCallsClient.GetCompanyAnonymousCalls(CompanyId);

            if (response.Success)
            {
                return response.Data.AnonymousInboundCalls;
            }
            else
            {
                return false;
            }
        }
    }
}
