/*
 * Lets a user assign a CVR to legacy leads that have none. On load it sets up the search-result
 * grid, then fetches legacy leads into the left grid, using the Results count and the postal code
 * as the filter. Selecting a lead fills the question fields and runs a company lookup, and the
 * results are cached by lead ID. Clicking a result's CVR button writes that CVR onto the selected
 * lead and records the lead in updatedLegacyLeads, which drives HasChanges; Cancel undoes this.
 * Saving sends every recorded lead in one UpdateLeads call, while refreshing asks for confirmation
 * and then discards pending changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

using jalvoTra;

using BackendService.WCF.Client.Impl;

using jalvano.Leads.DTO;
using Telerik.WinControls;
using Telerik.WinControls.UI;


namespace jalvano
{
    public partial class frmLeadsError : mdiChild
    {
        /// <summary>
        /// Lookup results keyed by legacy lead ID, so reselecting a lead reuses its earlier search
        /// without a service call; UpdateFetchData does not clear it.
        /// </summary>
        private Dictionary<int, List<LookupDTO>> searcResults = new Dictionary<int, List<LookupDTO>>();
        /// <summary>
        /// Rooted at the Leads v1 route; used only for the Lookup call.
        /// </summary>
        private readonly WCFRestClient leadsService;
        /// <summary>
        /// Rooted at the Legacy route; used for GetLeadsWithNoCVR and UpdateLeads.
        /// </summary>
        private readonly WCFRestClient leadsLegacyService;

        /// <summary>
        /// Returns null when the leads grid has no current row or the row is not bound to a
        /// LegacyLeadDTO.
        /// </summary>
        private LegacyLeadDTO SelectedLegacyLead
        {
            get
            {
                if(dataGridViewLeads.CurrentRow != null)
                {
                    if (dataGridViewLeads.CurrentRow.DataBoundItem is LegacyLeadDTO legacyLeadDto)
                    {
                        return legacyLeadDto;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Pending CVR assignments keyed by lead ID; picking again for the same lead overwrites its
        /// entry instead of adding a second one.
        /// </summary>
        private Dictionary<int, LegacyLeadDTO> updatedLegacyLeads = new Dictionary<int, LegacyLeadDTO>();

        public frmLeadsError()
        {
            InitializeComponent();
            // Both clients share Helper's access token and base URL and differ only in route
            // prefix.
            this.leadsService = new WCFRestClient(Helper.AccessToken, Helper.ApiProdURL, "/api/Marketing/Leads/v1/");            
            this.leadsLegacyService = new WCFRestClient(Helper.AccessToken, Helper.ApiProdURL, "/api/Marketing/Leads/Legacy/v1/");
        }

        private async void frmLeadsError_Load(object sender, EventArgs e)
        {
            // The search grid's columns are built before the awaited fetch, so that grid is laid
            // out while leads are still loading.
            InitializeGridViewSearcResult();
            await UpdateFetchData();
        }

        private void InitializeGridViewSearcResult()
        {
            // Binding an empty LookupDTO list lets the grid generate columns from the type, so the
            // Remove and Move calls below can find them by name.
            this.dataGridViewSearcResult.DataSource = new BindingSource { DataSource = new List<LookupDTO>() };
            this.dataGridViewSearcResult.Columns.Remove("HasAdProtection");
            this.dataGridViewSearcResult.Columns.Remove("CreditRating");
            this.dataGridViewSearcResult.Columns.Remove("FoundedYear");
            this.dataGridViewSearcResult.Columns.Remove("TradeCode1");
            this.dataGridViewSearcResult.Columns.Remove("TradeCode2");
            this.dataGridViewSearcResult.Columns.Remove("TradeCode3");
            this.dataGridViewSearcResult.Columns.Remove("TradeCode4");
            this.dataGridViewSearcResult.Columns.Remove("TradeName1");
            this.dataGridViewSearcResult.Columns.Remove("ServiceOperatorName");

            // Each Move sets one index in turn, so the resulting order is CVR, Name, Address,
            // ZipCode, City, PhoneNumber, Email, DecisionMaker, CVRP, then any remaining columns.
            this.dataGridViewSearcResult.Columns.Move(this.dataGridViewSearcResult.Columns["CVR"].Index, 0);
            this.dataGridViewSearcResult.Columns.Move(this.dataGridViewSearcResult.Columns["Name"].Index, 1);
            this.dataGridViewSearcResult.Columns.Move(this.dataGridViewSearcResult.Columns["Address"].Index, 2);
            this.dataGridViewSearcResult.Columns.Move(this.dataGridViewSearcResult.Columns["ZipCode"].Index, 3);
            this.dataGridViewSearcResult.Columns.Move(this.dataGridViewSearcResult.Columns["City"].Index, 4);
            this.dataGridViewSearcResult.Columns.Move(this.dataGridViewSearcResult.Columns["PhoneNumber"].Index, 5);
            this.dataGridViewSearcResult.Columns.Move(this.dataGridViewSearcResult.Columns["Email"].Index, 6);
            this.dataGridViewSearcResult.Columns.Move(this.dataGridViewSearcResult.Columns["DecisionMaker"].Index, 7);
            this.dataGridViewSearcResult.Columns.Move(this.dataGridViewSearcResult.Columns["CVRP"].Index, 8);

            // The bound CVR column is hidden because the pinned command column below shows the
            // same field as a clickable button.
            this.dataGridViewSearcResult.Columns["CVR"].IsVisible = false;

            GridViewCommandColumn selectColumn = new GridViewCommandColumn();
            selectColumn.Name = "Select";
            selectColumn.UseDefaultText = false;            
            selectColumn.FieldName = "CVR";
            selectColumn.HeaderText = "CVR";
            selectColumn.IsPinned = true;
            selectColumn.PinPosition = PinnedColumnPosition.Left;
            this.dataGridViewSearcResult.MasterTemplate.Columns.Add(selectColumn);
            this.dataGridViewSearcResult.CommandCellClick += DataGridViewSearcResult_CommandCellClick;

            this.dataGridViewSearcResult.BestFitColumns();
        }        

        public override bool HasChanges
            => this.updatedLegacyLeads.Any();

        /// <summary>
        /// RunSync blocks until the async Save completes so the override can return a plain bool;
        /// an exception from UpdateLeads propagates to the caller.
        /// </summary>
        public override bool OnSave() 
            => AsyncHelper.RunSync(() => Save());

        /// <summary>
        /// The reason is ignored; every refresh goes through the same confirm-then-fetch path.
        /// </summary>
        public async override void OnRefresh(ipoRefreshReason reason)
        {
            await RefreshLeads();
        }

        private async void btnSearchLead_Click(object sender, EventArgs e)
        {
            await this.UpdateSearchData();
        }

        /// <summary>
        /// Sets the selected lead's CVR to null and drops its pending entry, so HasChanges can
        /// become false again.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            var leadRow = this.SelectedLegacyLead;
            if (leadRow != null)
            {
                btnCancel.Enabled = false;
                leadRow.CVR = null;
                // Repaints the row so the changed CVR shows without rebinding the grid.
                dataGridViewLeads.CurrentRow.InvalidateRow();
                txtChoosenCvr.Text = "";

                if (updatedLegacyLeads.ContainsKey(leadRow.ID))
                {
                    updatedLegacyLeads.Remove(leadRow.ID);
                }
            }
        }

        private async void dataGridViewLeads_SelectionChanged(object sender, EventArgs e)
        {
            var item = this.SelectedLegacyLead;

            if (item != null)
            {
                txtChoosenCvr.Text = item.CVR;
                btnCancel.Enabled = !string.IsNullOrWhiteSpace(item.CVR);

                // The CVR fields are cleared and name and phone prefilled from the lead, so an
                // uncached search runs on the lead's own data.
                txtCVR.Text = string.Empty;
                txtCVRP.Text = string.Empty;
                txtName.Text = item.Name;
                txtPhone.Text = item.Phone;

                // Passing the ID makes UpdateSearchData use this lead's cached results when
                // present.
                await this.UpdateSearchData(item.ID);
            }
        }

        private void DataGridViewSearcResult_CommandCellClick(object sender, GridViewCellEventArgs e)
        {
            // Only clicks on a command cell whose row is bound to a LookupDTO count; with no
            // selected lead nothing changes.
            if(sender is GridCommandCellElement && e.Row.DataBoundItem is LookupDTO lookup)
            {
                var selected = this.SelectedLegacyLead;                
                if (selected != null)
                {
                    selected.CVR = lookup.CVR;
                    this.dataGridViewLeads.CurrentRow.InvalidateRow();
                    this.updatedLegacyLeads[selected.ID] = selected;
                    txtChoosenCvr.Text = selected.CVR;
                    btnCancel.Enabled = true;
                }
            }
        }

        private async void txtPostalCode_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // Reloads the leads grid with the new postal code, after confirmation when changes
                // are pending.
                await this.RefreshLeads();
            }
        }

        private async void QuestionField_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // No ID is passed, so the cache is bypassed and a new search replaces the selected
                // lead's cache entry.
                await this.UpdateSearchData();
            }
        }

        private async Task RefreshLeads()
        {
            // Asks only when changes are pending; answering No leaves both the grid and the
            // pending changes untouched.
            if (this.HasChanges && RadMessageBox.Show("Changes will be lost, are you sure you want to continue?", "Changes loss", MessageBoxButtons.YesNo) == DialogResult.No) 
            {
                return;
            }

            await this.UpdateFetchData();
        }

        #region Legacy
        private async Task<bool> Save()
        {
            // With nothing pending there is no service call and the save counts as successful.
            if (!this.HasChanges) 
            {
                return true;
            }

            var updates = updatedLegacyLeads.Select(l => l.Value).ToList();
            await this.UpdateLeads(updates);

            foreach (var legacyLead in this.updatedLegacyLeads)
            {
                // Each saved lead's row is removed so it leaves the grid without a refetch; the
                // break ends enumeration of Rows right after RemoveAt changes it.
                foreach(var row in dataGridViewLeads.Rows)
                {
                    if(row.DataBoundItem is LegacyLeadDTO legacyLeadDTO)
                    {
                        if(legacyLeadDTO.ID == legacyLead.Value.ID)
                        {
                            dataGridViewLeads.Rows.RemoveAt(row.Index);
                            break;
                        }
                    }
                }
            }
            // Reset only after UpdateLeads returns, so if that call throws the pending changes are
            // kept.
            this.updatedLegacyLeads = new Dictionary<int, LegacyLeadDTO>();
            return true;
        }

        /// <summary>
        /// Discards all changes and <br/>
        /// updates data in grid-view with fetch
        /// </summary>
        private async Task UpdateFetchData()
        {
            try
            {
                // The loading image covers the grid and the search group is disabled during the
                // fetch; the finally block restores both whatever happens.
                this.dataLoadingPicture.Visible = true;
                this.gbSearch.Enabled = false;

                // Pending changes are dropped before fetching, so HasChanges is false afterwards
                // even if the fetch fails.
                updatedLegacyLeads = new Dictionary<int, LegacyLeadDTO>();
                // The count comes from numericUpDown1, which the designer limits to at most 1000.
                var result = await this.GetLeadsWithNoCVR((int)this.numericUpDown1.Value, this.txtPostalCode.Text);
                this.dataGridViewLeads.DataSource =
                    new BindingSource { DataSource = result };

                foreach (var column in dataGridViewLeads.Columns)
                {
                    if (column.DataType == typeof(DateTime) || column.DataType == typeof(DateTime?))
                    {
                        // Date columns, nullable or not, show as day, month and four-digit year
                        // separated by dashes.
                        column.FormatString = "{0:dd-MM-yyyy}";
                    }
                }

                this.dataGridViewLeads.BestFitColumns();
            }
            catch (ObjectDisposedException) {}
            finally
            {
                this.gbSearch.Enabled = true;
                this.dataLoadingPicture.Visible = false;
            }
        }

        private async Task UpdateSearchData(int? id = null)
        {
            try
            {
                this.dataSearchPicture.Visible = true;
                this.gbQuestions.Enabled = false;

                List<LookupDTO> results = new List<LookupDTO>();

                // A cached lead ID is served from searcResults with no lookup call; otherwise the
                // fields below are read.
                if (id != null && searcResults.ContainsKey(id.Value))
                {
                    results = searcResults[id.Value];
                }
                else
                {
                    int? cvr = null;
                    int? cvrP = null;

                    // Text that is not a whole number, such as "12a" or an empty box, leaves the
                    // value null so it is sent as null.
                    if (Int32.TryParse(txtCVR.Text, out int parsedCVR))
                    {
                        cvr = parsedCVR;
                    }

                    if (Int32.TryParse(txtCVRP.Text, out int parsedCVRP))
                    {
                        cvrP = parsedCVRP;
                    }

                    results = await this.SearchCompanyInformation(cvr, cvrP, txtName.Text, txtPhone.Text);

                    if (id != null)
                    {
                        searcResults[id.Value] = results;
                    }
                    else
                    {
                        // Without an ID the results are still cached under the selected lead, so
                        // reselecting it shows this newer search.
                        var item = this.SelectedLegacyLead;
                        if (item != null)
                        {
                            searcResults[item.ID] = results;
                        }
                    }
                }

                this.dataGridViewSearcResult.DataSource = new BindingSource { DataSource = results };

                this.dataGridViewSearcResult.BestFitColumns();
            }
            catch (ObjectDisposedException) {}
            finally
            {
                this.gbQuestions.Enabled = true;
                this.dataSearchPicture.Visible = false;
            }
        }        


        private async Task<List<LegacyLeadDTO>> GetLeadsWithNoCVR(int count, string postalCode)
        {
            // count becomes the filter's PageSize; an empty postal code box sends an empty string.
            var result = await leadsLegacyService.CallServiceListResult<LegacyLeadDTO>("GetLeadsWithNoCVR", new LegacyLeadFilterDTO()
            {
                PageSize = count,
                PostalCode = postalCode
            });
            return result;
        }

        private async Task UpdateLeads(List<LegacyLeadDTO> leads)
            => await this.leadsLegacyService.CallService("UpdateLeads", leads);

        private async Task<List<LookupDTO>> SearchCompanyInformation(int? cvr, int? cvrp, string name, string phoneNumber)
        {
            var lookupResults = await leadsService.CallServiceListResult<LookupDTO>("Lookup", new QuestionsDTO
            {
                CVR = cvr,
                CVRP = cvrp,
                Name = name,
                PhoneNumbers = new string[] { phoneNumber }
            });

            return lookupResults;
        }

        #endregion
    }
}
