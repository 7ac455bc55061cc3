/*
 * Runs a four-tab marketing screen whose trade, service-operator and campaign views are filled
 * from two REST clients. Every query takes its filter values from the search panel through
 * GetParameters. On load, OnRefreshAsync fetches all three views at once; later refreshes reload
 * only the visible tab. Context-menu actions load rows into the subject explorer grid, where only
 * the NeverContact column can be edited, or download generated campaign lists. The loadingSubjects
 * and generatingCampaignList flags disable menu items while those calls run, and HasChanges
 * controls both the discard prompt on refresh and whether OnSaveAsync sends anything.
 */
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Windows.Threading;
using BackendService.WCF.Client.Impl;
using jalvoTra;
using elbeLix;
using jalvano.Leads;
using jalvano.Leads.DTO;
using Telerik.WinControls;
using Telerik.WinControls.UI;

namespace jalvano
{
    public partial class frmTradeOverview : mdiChild
    {
        /// <summary>
        /// Rebuilt from the current selection on every read. Because the menu lambdas read it only
        /// when invoked, actions use the rows selected at click time, not at menu-opening time.
        /// </summary>
        private List<string> SelectedTradeCodes { get => dataGridViewTrades.SelectedRows.Select(x=>x.DataBoundItem as TradeDTO).Select(x=>x.TradeCode).ToList(); }
        private List<string> SelectedServiceOperators { get => gridViewServiceOperators.SelectedRows.Select(x => x.DataBoundItem as SegmentDTO).Select(x => x.ServiceOperator).ToList(); }
        /// <summary>
        /// Used for every overview, campaign and subject call except the NeverContact save and the
        /// free-text search, which go through leadsService.
        /// </summary>
        private WCFRestClient campaignService { get; set; }
        private WCFRestClient leadsService { get; set; }
        /// <summary>
        /// Delays the free-text search; see searchTextbox_KeyUp for how it is armed and disarmed.
        /// </summary>
        private DispatcherTimer refreshSearch;

        /// <summary>
        /// Both clients share the same access token and base URL and differ only in their route
        /// prefix.
        /// </summary>
        public frmTradeOverview()
        {
            InitializeComponent();
            string User = Helper.Username;
            string Pass = Helper.Password;

            leadsService = new WCFRestClient(Helper.AccessToken, Helper.ApiProdURL, "/api/Marketing/Leads/v1/");
            campaignService = new WCFRestClient(Helper.AccessToken, Helper.ApiProdURL, "/api/Marketing/Campaigns/v1/");          
            // Nests rows whose ParentTradeCode equals another row's TradeCode under that row. This
            // is why FlattenTrades hands the grid every level in a single flat list.
            dataGridViewTrades.Relations.AddSelfReference(dataGridViewTrades.MasterTemplate, "TradeCode", "ParentTradeCode");

            refreshSearch = new System.Windows.Threading.DispatcherTimer();
            this.refreshSearch.Interval = TimeSpan.FromSeconds(1);
            // The timer stops before searching, so one pause in typing starts exactly one search
            // rather than one search per second.
            this.refreshSearch.Tick += async (s, e) =>
            {
                this.refreshSearch.Stop();
                await this.SearchForLeads(this.searchTextbox.Text);
            };

            // Index 0 is "Only new leads", which GetParameters sends as @tg = 1.
            this.comboTargetGroup.SelectedIndex = 0;

            this.gridSubjectExplorer.ContextMenuOpening += GridSubjectExplorer_ContextMenuOpening;
        }

        /// <summary>
        /// Adds the item only when the right-clicked element is a data cell, so header and filter
        /// cells get no extra entry.
        /// </summary>
        private void GridSubjectExplorer_ContextMenuOpening(object sender, ContextMenuOpeningEventArgs e)
        {
            var provider = e.ContextMenuProvider;
            var cell = provider as GridDataCellElement;

            if (cell != null)
            {           
                e.ContextMenu.Items.Add(new RadMenuSeparatorItem());
                e.ContextMenu.Items.Add(CreateNewContextItem("View Company Campaigns", () => ViewCompanyCampaigns(cell)));
            }
        }

        /// <summary>
        /// Gets a numeric CVR from either kind of row the subject explorer can hold. A
        /// CampaignLeadDTO stores it as text, so "12345678" becomes 12345678, while text that does
        /// not parse leaves cvr null and nothing is shown. The dialog always opens for a valid CVR;
        /// it is only filled when the service returns at least one campaign.
        /// </summary>
        private async Task ViewCompanyCampaigns(GridDataCellElement provider)
        {
            int? cvr = null; string companyName= "";
            if (provider.RowElement.Data.DataBoundItem is CampaignLeadDTO campaign)
            {
                if (int.TryParse(campaign.CVR, out int mCvr))
                {
                    cvr = mCvr;
                }
                companyName = campaign.Name;
            }
            else if (provider.RowElement.Data.DataBoundItem is CustomerInfoDTO customer)
            {
                cvr = customer.CVR;
                companyName = customer.Name;
            }

            if(cvr != null)
            {
                var parameters = new List<ServiceParameter>
                {
                    new ServiceParameter("@cvr", cvr.Value.ToString())
                };
                var results = await campaignService.CallServiceListResult<ViewCampaignDTO>("GetCampaignsToSubject?cvr=@cvr", parameters);
                CampaignOverviewDialog dialog = new CampaignOverviewDialog();
                if (!string.IsNullOrWhiteSpace(companyName))
                {
                    // For example, a company named "Acme" gives a dialog titled with ": Acme"
                    // appended to its default text.
                    dialog.Text += ": " + companyName;
                }
                if (results.Any())
                {
                    await dialog.LoadData(results);
                }
                dialog.ShowDialog(this);
            }
        }

        private async Task OnRefreshAsync(MarketingTab openTab)
        {
            // Protects the @tg parameter, which is computed as SelectedIndex + 1 and would be 0
            // with no selection.
            if(comboTargetGroup.SelectedIndex == -1) { this.comboTargetGroup.SelectedIndex = 0; }

            // Declining the prompt aborts the whole refresh, so no tab is reloaded.
            if (this.HasChanges)
            {
                if (RadMessageBox.Show("Data will be lost, are you sure you want to continue?", "Data loss", MessageBoxButtons.YesNo) == DialogResult.No)
                {
                    return;
                }
            }

            if (openTab == MarketingTab.ServiceOperator)
            {
                await this.UpdateUIAndFetchOperatorData();
            }
            else if (openTab == MarketingTab.TradeCode)
            {
                await this.UpdateUIAndFetchTradeData();
            }
            else if (openTab == MarketingTab.Campaigns)
            {
                await this.campaignOverview.LoadData(null);
            }
            else
            {
                // Any other value, including MarketingTab.All from the Load handler, reloads the
                // three views concurrently. The subject explorer grid is not reloaded on this
                // path.
                await Task.WhenAll(UpdateUIAndFetchOperatorData(), UpdateUIAndFetchTradeData(), campaignOverview.LoadData(null));
                return;
            }            
        }        

        private async void frmTradeOverview_Load(object sender, EventArgs e)
        {
            // Initial load of all views when the form opens.
            await this.OnRefreshAsync(MarketingTab.All);
        }      

        private List<ServiceParameter> GetParameters(TradeDTO trade = null)
        {
            var parameters = new List<ServiceParameter>
            {
                new ServiceParameter("@lastcontact", this.lastContactPicker.Value.ToString()),
                new ServiceParameter("@minEmployees", minEmployees.Value.ToString()),
                new ServiceParameter("@maxEmployees", maxEmployees.Value.ToString()),
                new ServiceParameter("@age", dataAgePicker.Value.ToString()),
                new ServiceParameter("@wlo", Helper.WLOperatorID.ToString()),
                new ServiceParameter("@tg", comboTargetGroup.SelectedIndex+1),
            };

            if (trade != null)
            {
                parameters.Add(new ServiceParameter("@tradecode", trade.TradeCode));
            }

            return parameters;
        }

        /// <summary>
        /// The first row is checked to be an EditableDTO before the rest are cast.
        /// Customer rows loaded by LoadCustomersForTrade therefore never count as unsaved changes.
        /// </summary>
        public override bool HasChanges => campaignOverview.Campaigns.Any(x => x.HasChanges == true) || (gridSubjectExplorer.Rows.Any() && gridSubjectExplorer.Rows[0].DataBoundItem is EditableDTO && gridSubjectExplorer.Rows.Select(x=>x.DataBoundItem as EditableDTO).Any(X=>X.HasChanges));

        public override async void OnRefresh(ipoRefreshReason reason)
        {
            // Converts the selected tab position straight to MarketingTab, which relies on the
            // enum's numeric values following the tab order: Trades, ServiceOperators, Campaigns,
            // Subject Explorer.
            await this.OnRefreshAsync((MarketingTab)tabMainTabControl.SelectedIndex);
        }
        public override bool OnSave()
        {
            // Moves focus off the grids before saving, so an open cell editor is left and its
            // value is committed before HasChanges is read.
            this.tabMainTabControl.Focus();
            // Blocks the caller until the asynchronous save finishes and returns its result.
            bool response = AsyncHelper.RunSync(() => this.OnSaveAsync());
            return response;     
        }

        /// <summary>
        /// Returns true in every path, including when there is nothing to save and when a service
        /// call throws.
        /// </summary>
        public async Task<bool> OnSaveAsync()
        {
            if (this.HasChanges)
            {
                try
                {
                    campaignOverview.ShowLoadingImage();
                    searchOptionPanel.Enabled = false;

                    // This query is lazy and is re-run each time it is enumerated. The flags must
                    // therefore be cleared only after both service calls, or the campaigns would
                    // drop out of the list before it is sent.
                    var modifiedCampaigns = campaignOverview.Campaigns.Where(x => x.HasChanges == true);
                    // CustomerInfoDTO rows become null through the cast and are filtered out, so
                    // only lead rows whose NeverContact was toggled are sent.
                    var modifiedSubjects = gridSubjectExplorer.Rows.Select(x => x.DataBoundItem as CampaignLeadDTO).Where(X => X != null && X.HasChanges == true).ToList();

                    //Change date to noon to avoid timezone issues
                    foreach (var campaign in modifiedCampaigns.Where(c => c.SentDate != null))
                    {
                        // For example, a sent date of 23:30 becomes 12:00 of the same day, keeping
                        // the calendar day intact if the date is later shifted by a few hours.
                        campaign.SentDate = new DateTime(campaign.SentDate.Value.Year, campaign.SentDate.Value.Month, campaign.SentDate.Value.Day, 12, 0, 0);
                    }

                    await campaignService.CallService("UpdateCampaigns", modifiedCampaigns);
                    await leadsService.CallService("NeverContact", modifiedSubjects.ToList());

                    foreach (var campaign in modifiedCampaigns)
                    {
                        campaign.HasChanges = false;
                    }

                    foreach (var subject in modifiedSubjects)
                    {
                        subject.HasChanges = false;
                    }

                    // By this point the flags are cleared and HasChanges is false, so this refresh
                    // does not show the data-loss prompt.
                    await this.OnRefreshAsync( MarketingTab.Campaigns);
                    return true;
                }
                catch (Exception ex)
                {
                    // If either call throws, the flags-clearing loops are skipped, so the edits
                    // stay marked as changed and are sent again on the next save.
                    jalvoTra.Logger.Log.Error(ex, "Calling BackendService.CompanyLookup.Services.CampaignService.UpdateCampaigns failed");
                    RadMessageBox.Show(RadMain.Instance, "An error occoured while updating Campaigns:\r\n" + ex.Message, "Update error", MessageBoxButtons.OK);

                    return true;
                }
                finally
                {
                    // Runs on success and on failure, so the search panel is re-enabled either
                    // way.
                    campaignOverview.HideLoadingImage();
                    searchOptionPanel.Enabled = true;
                }              
            }
            else
            {
                return true;
            }
        }    

        //Trades
        private async Task UpdateUIAndFetchTradeData()
        {
            // The search panel stays disabled while the request runs, so the filters cannot change
            // halfway through a load.
            try
            {
                string routeFragment = "GetTradeOverview?min=@minEmployees&max=@maxEmployees&age=@age&lastContact=@lastcontact&tg=@tg";
                IEnumerable<ServiceParameter> parameters = GetParameters(null);

                tradesLoadingPicture.Visible = true;
                searchOptionPanel.Enabled = false;

                var results = await campaignService.CallServiceListResult<TradeDTO>(routeFragment, parameters);

                // The awaited call can finish after the form has closed; binding to a disposed
                // grid is skipped.
                if (!dataGridViewTrades.IsDisposed && !dataGridViewTrades.Disposing)
                {
                    // Wrapping the flattened list in a new BindingSource regenerates the columns
                    // from TradeDTO each time the data is loaded.
                    dataGridViewTrades.DataSource = new BindingSource { DataSource = FlattenTrades(results) };

                    string[] decimalColumns = new[] {
                        "CompanyPercent",
                        "LeadPercent",
                        "EmployeeAverage"
                    };

                    foreach (var col in decimalColumns)
                    {
                        // Shows two decimals; for example, 12.3456 is displayed as 12.35 using the
                        // current culture's separator.
                        dataGridViewTrades.Columns[col].FormatString = "{0:N2}";
                    }

                    // Hides the fields used only to build the hierarchy; the nesting itself comes
                    // from the self-reference set up in the constructor.
                    HideColumns(dataGridViewTrades, "ChildTrades", "ParentTradeCode", "Level");
                    dataGridViewTrades.BestFitColumns();                 
                }            
            }
            finally
            {
                tradesLoadingPicture.Visible = false;
                searchOptionPanel.Enabled = true;
            }
        }     

        /// <summary>
        /// Recursively gathers every descendant into one sequence, with top-level trades first.
        /// Union drops items that are equal under TradeDTO's equality. For example, A with children
        /// B and C, where B has child D, yields A, B, C, D. Trades with null or empty ChildTrades
        /// add nothing.
        /// </summary>
        internal static IEnumerable<TradeDTO> FlattenTrades(IEnumerable<TradeDTO> trades)
        {
            return trades.Union(trades.Where(x => x.ChildTrades != null && x.ChildTrades.Any()).SelectMany(x => FlattenTrades(x.ChildTrades)));
        }

        /// <summary>
        /// Names absent from the grid are skipped. This matters for the subject explorer, whose
        /// columns depend on which DTO type was last bound.
        /// </summary>
        private void HideColumns(RadGridView grid, params string[] columns)
        {
            foreach (var c in columns)
            {
                if (grid.Columns.Contains(c))
                {
                    grid.Columns[c].IsVisible = false;
                }
            }
        }

        private void dataGridViewTrades_ContextMenuOpening(object sender, ContextMenuOpeningEventArgs e)
        {
            var provider = e.ContextMenuProvider;
            var cell = provider as GridDataCellElement;

            if (cell != null && cell.RowElement.Data.DataBoundItem is TradeDTO trade)
            {
                e.ContextMenu.Items.Add(new RadMenuSeparatorItem());
                // Both this item and the ones below are disabled while a matching operation is
                // still running, based on the two flags declared below.
                e.ContextMenu.Items.Add(CreateNewContextItem("Create campaign list", () => this.CreateCampaignList(MarketingTab.TradeCode, this.SelectedTradeCodes), !generatingCampaignList));
                // Although the clicked trade is passed in, LoadCustomersForTrade sends all
                // selected trade codes as the request body.
                e.ContextMenu.Items.Add(CreateNewContextItem("View customers", () => this.LoadCustomersForTrade(trade), !loadingSubjects));
                e.ContextMenu.Items.Add(CreateNewContextItem("View leads", () => this.LoadLeadsPreview(MarketingTab.TradeCode, SelectedTradeCodes), !loadingSubjects));
            }
        }       

        private void gridViewServiceOperators_ContextMenuOpening(object sender, ContextMenuOpeningEventArgs e)
        {
            var cell = e.ContextMenuProvider as GridDataCellElement;

            // Service-operator rows offer no "View customers" item; the only subject source here
            // is the leads preview.
            if (cell != null && cell.RowElement.Data.DataBoundItem is SegmentDTO trade)
            {
                e.ContextMenu.Items.Add(new RadMenuSeparatorItem());
                e.ContextMenu.Items.Add(CreateNewContextItem("Create campaign list", () => this.CreateCampaignList(MarketingTab.ServiceOperator, this.SelectedServiceOperators), !generatingCampaignList));
                e.ContextMenu.Items.Add(CreateNewContextItem("View leads", () => this.LoadLeadsPreview(MarketingTab.ServiceOperator, SelectedServiceOperators), !loadingSubjects));
            }
        }

        /// <summary>
        /// The encoded letter is stored only on the DTO. Setting HasChanges makes the next save
        /// send it with UpdateCampaigns. Cancelling the dialog changes nothing.
        /// </summary>
        private async Task UploadCampaignLetter(CampaignDTO campaign, GridRowElement row)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                using (var file = new System.IO.FileStream(dialog.FileName, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                {
                    string fileName = System.IO.Path.GetFileName(dialog.FileName);

                    campaign.CampaignLetterFileData = await campaignService.EncodeAndCompressStream(file);
                    campaign.CampaignLetterFileName = fileName;
                    campaign.HasChanges = true;
                }

                // Colours the row green as a visual cue that the campaign has an upload that has
                // not been saved yet.
                row.DrawFill = true;
                row.BackColor = System.Drawing.Color.LightGreen;
                row.NumberOfColors = 1;
                row.ForeColor = System.Drawing.Color.Black;
            }
        }

        /// <summary>
        /// Used when the action is synchronous; the click handler runs it directly.
        /// </summary>
        private RadMenuItem CreateNewContextItem(string name, Action action, bool enabled = true)
        {
            var menuItem = new RadMenuItem() { Text = name, Enabled = enabled };
            menuItem.Click += (s, coe) =>
            {
                action();
            };
            return menuItem;
        }

        /// <summary>
        /// Lambdas whose body returns a Task bind to this overload rather than the Action one. The
        /// task is then awaited inside the click handler instead of being discarded.
        /// </summary>
        private RadMenuItem CreateNewContextItem(string name, Func<Task> action, bool enabled = true)
        {
            var menuItem = new RadMenuItem { Text = name, Enabled = enabled };
            menuItem.Click += async (s, coe) =>
            {
                await action();
            };
            return menuItem;
        }

        private async Task LoadCampaignSubjects(CampaignDTO campaign)
        {
            var parameters = this.GetParameters();
            parameters.Add(new ServiceParameter("@campaignid", campaign.ID.ToString()));

            await this.LoadSubjects<CampaignLeadDTO>(this.campaignService, "GetCampaignSubjects?wid=@wlo&cid=@campaignid", parameters);
        }

        private async Task LoadLeadsPreview(MarketingTab segmentation, List<string> segments)
        {
            var parameters = GetParameters();
            parameters.Add(new ServiceParameter("@segmentation", segmentation));
            await this.LoadSubjects<CampaignLeadDTO>(this.campaignService, "GenerateCampaignPreview?Segmentation=@segmentation&min=@minEmployees&max=@maxEmployees&age=@age&lastcontact=@lastcontact&tg=@tg", parameters, segments);
        }

        /// <summary>
        /// Binds CustomerInfoDTO rows. Those rows are not counted by HasChanges and are left out
        /// when saving.
        /// </summary>
        private async Task LoadCustomersForTrade(TradeDTO trade)
        {
            var parameters = GetParameters(trade);

            await this.LoadSubjects<CustomerInfoDTO>(this.campaignService, "GetTradeCustomers?minE=@minEmployees&maxE=@maxEmployees&da=@age&wid=@wlo", parameters, this.SelectedTradeCodes);
        }

        //ServiceOperators
        private async Task UpdateUIAndFetchOperatorData()
        {
            try
            {
                pictureBoxServiceOperators.Visible = true;
                searchOptionPanel.Enabled = false;

                // Same flow as the trade overview, without flattening or hidden columns, because
                // service-operator data is not hierarchical.
                var results = await campaignService.CallServiceListResult<SegmentDTO>("GetServiceOperatorOverview?min=@minEmployees&max=@maxEmployees&age=@age&lastContact=@lastcontact&tg=@tg", GetParameters());

                if (!gridViewServiceOperators.IsDisposed && !gridViewServiceOperators.Disposing)
                {
                    gridViewServiceOperators.DataSource = new BindingSource { DataSource = results };
                    string[] decimalColumns = new[] {
                        "LeadPercent",
                        "EmployeeAverage"
                    };

                    foreach (var col in decimalColumns)
                    {
                        gridViewServiceOperators.Columns[col].FormatString = "{0:N2}";
                    }
                }
            }
            finally
            {
                pictureBoxServiceOperators.Visible = false;
                searchOptionPanel.Enabled = true;
            }          
        }
        //Trades and serviceoperators
        private async Task LoadSubjects<T>(WCFRestClient service, string call, List<ServiceParameter> parameters, object body = null)
        {
            try
            {
                tabMainTabControl.SelectedTab = tabSubjectExplorer;
                subjectLoadingPicture.Visible = true;
                loadingSubjects = true;                

                var data = await service.CallServiceListResult<T>(call, parameters, body);

                if (!gridSubjectExplorer.IsDisposed && !gridSubjectExplorer.Disposing)
                {
                    gridSubjectExplorer.DataSource = new BindingSource { DataSource = data };
                    // Only some DTO types have this column, so the lookup is checked for null
                    // first.
                    if (gridSubjectExplorer.Columns["BecameCustomer"] != null)
                        gridSubjectExplorer.Columns["BecameCustomer"].FormatString = "{0:dd-MM-yyyy}";
                    HideColumns(gridSubjectExplorer, "CVRP", "TradeCode2", "TradeCode3", "TradeCode4", "HasAdProtection", "FoundedYear", "Status", "HasChanges", "CorrectedAddress");
                    // Locks every column except NeverContact. That makes it the only value a user
                    // can edit, and so the only trigger for grid_CellValueChanged.
                    ChangeReadonlyStatus(gridSubjectExplorer, true, gridSubjectExplorer.Columns.Select(x => x.Name).Where(x => x != "NeverContact"));
                }
            }
            finally
            {
                subjectLoadingPicture.Visible = false;
                loadingSubjects = false;
            }
        }

        /// <summary>
        /// The names come from the grid's own columns, so each lookup finds an existing column.
        /// </summary>
        private void ChangeReadonlyStatus(RadGridView grid, bool readOnly, IEnumerable<string> columns)
        {
            foreach (var col in columns)
            {
                grid.Columns[col].ReadOnly = readOnly;
            }
        }

        

        /// <summary>
        /// Set and cleared in try/finally around the long calls. Only the context menus read the
        /// two flags, to disable their items.
        /// </summary>
        bool generatingCampaignList = false;
        bool loadingSubjects = false;
        private async Task CreateCampaignList(MarketingTab segmentation, List<string> segments)
        {
            try
            {
                var parameters = GetParameters();
                parameters.Add(new ServiceParameter("@segmentation", segmentation));

                labelGenerating.Visible = true;
                generatingCampaignList = true;

                // The server builds the Excel file; the form only offers to save the returned
                // bytes.
                var data = await campaignService.DownloadFile("GenerateCampaignList?Segmentation=@segmentation&min=@minEmployees&max=@maxEmployees&age=@age&lastcontact=@lastcontact&tg=@tg", parameters, segments);
                // The file name suggested by the server becomes the default in the save dialog.
                var dialog = new SaveFileDialog { FileName = data.FileName, Filter = "Excel|*.xlsx", DefaultExt = ".xlsx", AddExtension = true};
                // Cancelling discards the downloaded bytes without writing anything.
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    System.IO.File.WriteAllBytes(dialog.FileName, data.FileData);
                }
            }
            finally
            {
                labelGenerating.Visible = false;
                generatingCampaignList = false;
            }
        }

        /// <summary>
        /// Return searches immediately and cancels any pending timed search. Any other key re-arms
        /// the one-second timer, so the search waits for a pause in typing.
        /// </summary>
        private async void searchTextbox_KeyUp(object sender, KeyEventArgs e)
        {
            var searchBox = sender as TextBox;
            if (e.KeyCode == Keys.Return)
            {
                this.refreshSearch.Stop();
                await this.SearchForLeads(this.searchTextbox.Text);
            }
            else
            {
                this.refreshSearch.Interval = TimeSpan.FromSeconds(1);
                this.refreshSearch.Start();
            }                        
        }
        private async Task SearchForLeads(string query)
        {
            // Splits on single spaces, so "acme ltd" gives two terms, while consecutive spaces
            // produce empty entries.
            string[] searchQuery = query.Split(' ');

            // Sends no query parameters; the terms travel as the request body to the leads client.
            await this.LoadSubjects<CampaignLeadDTO>(this.leadsService, "SearchForLeads", new List<ServiceParameter>(), searchQuery);
        }
       

        /// <summary>
        /// Receives the campaign directly from the campaign overview control rather than reading it
        /// from the row.
        /// </summary>
        private void campaignOverview_ContextMenuOpening(ContextMenuOpeningEventArgs e, CampaignDTO campaign)
        {
            var provider = e.ContextMenuProvider;
            var cell = provider as GridDataCellElement;

            if (cell != null)
            {                
                e.ContextMenu.Items.Add(CreateNewContextItem("View campaign subjects", () => LoadCampaignSubjects(campaign), !loadingSubjects));
                e.ContextMenu.Items.Add(CreateNewContextItem("Upload Campaign Letter", () => UploadCampaignLetter(campaign, cell.RowElement), !loadingSubjects));                
            }
        }

        private void gridSubjectExplorer_RowFormatting(object sender, RowFormattingEventArgs e)
        {
            if (e.RowElement.RowInfo.DataBoundItem is CampaignLeadDTO dto) 
            {
                var row = e.RowElement;
                // Rows with NeverContact set are filled red, showing which leads will be excluded
                // once saved.
                if (dto.NeverContact)
                {
                    row.DrawFill = true;
                    row.BackColor = System.Drawing.Color.Red;
                    row.NumberOfColors = 1;
                }
                else
                {
                    // The explicit reset matters because the grid reuses row elements for
                    // different data; without it, red would stay on rows that are not excluded.
                    row.DrawFill = false;
                    row.BackColor = System.Drawing.Color.White;
                    row.NumberOfColors = 2;
                }
            }
        }

        /// <summary>
        /// Wired to the subject explorer grid. The flag it sets is what HasChanges and OnSaveAsync
        /// read.
        /// </summary>
        private void grid_CellValueChanged(object sender, GridViewCellEventArgs e)
        {
            if (e.Row.DataBoundItem is EditableDTO dto)
            {
                dto.HasChanges = true;
            }
        }

        private async void createCampaignButton_Click(object sender, EventArgs e)
        {
            var parameters = this.GetParameters();

            OpenFileDialog dialog = new OpenFileDialog { Filter = "Excel|*.xlsx", DefaultExt = ".xlsx", AddExtension = true };
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                // The file name without its extension is offered as the default campaign name, so
                // "Spring.xlsx" suggests "Spring".
                string fileName = System.IO.Path.GetFileNameWithoutExtension(dialog.FileName);
                string campaignName = frmInputBox.ShowInputForm("Campaign Name", "Please choose a name for this campaign.", fileName, false, null);

                // An empty or whitespace-only name, including one from a cancelled input box,
                // stops the upload.
                if (!string.IsNullOrWhiteSpace(campaignName))
                {
                    // FileShare.ReadWrite lets the workbook be read even while another program
                    // still has it open for writing.
                    using (var stream = new System.IO.FileStream(dialog.FileName, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite))
                    {
                        parameters.Add(new ServiceParameter("@campaignname", campaignName));
                        var finalFile = await this.campaignService.CallService("GenerateCampaign?CampaignName=@campaignname", parameters, stream);
                    }
                    // Reloads the campaign list so the new campaign appears.
                    await campaignOverview.LoadData(null);
                }
            }                    
        }
    }
}
