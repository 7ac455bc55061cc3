/*
 * Loads the company form and fills it. frmCompany_Load first calls LoadData to fill ds, dtCompany
 * and dtServers. It then binds the trade, language, time zone, salesperson, server, group and
 * chain lists. Finally it takes the existing company row, or builds a new one with defaults,
 * before calling BindData. The trade list is fetched once into the trades field, with parent
 * trades removed, and both LoadTrades and GetTrade share it. finishedLoading is false for the
 * whole load and is reset in finally; if loading fails, HasChanges is cleared and the form closes.
 */
using ApiClients.MarketingServiceAPI;
using jalvoTra;
using elbeLix;
using jalvano.Leads;
using MarketingService.Contracts.DTOs;
using Microsoft.Win32;
using RoleSystem;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Timers;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using Timer = System.Timers.Timer;
using Translations;

namespace jalvano
{
    public partial class frmCompany : mdiChild
    {
        /// <summary>
        /// The order of steps matters here. LoadData must run before the salesperson branch reads
        /// ds and before dtCompany and dtServers are used. CompanyRow must be set before BindData
        /// runs.
        /// </summary>
        private async void frmCompany_Load(object sender, EventArgs e)
        {
            try
            {
                // This stays false until the finally block sets it back, whether the load succeeds
                // or throws.
                finishedLoading = false;
                // The Infosec page is removed for every user, with no permission check.
                radPageView1.Pages.Remove(this.radPageViewInfosec);
                // Only users with the CompanyContact function get their contact persons loaded;
                // for everyone else the tab is removed.
                if (Helper.ValidateEmployeeFunction(jalvoTra.EmployeeFunctions.CompanyContact))
                {
                    LoadContactPersons();
                }
                else
                {
                    radPageView1.Pages.Remove(this.radPageViewContactPersons);
                }
                // These handlers are subscribed only after the page removals above have been done.
                radPageView1.SelectedPageChanging += this.PageChanging;
                radPageView1.SelectedPageChanged += this.PageChanged;

                this.SupportFilesDrop = true;
                isNewCompany = false;
                // This fills ds, dtCompany and dtServers, which the later steps read.
                LoadData();
                // Awaited so that both trade dropdowns are bound before the rest of the form is
                // set up.
                await LoadTrades();

                cmbLanguage.ValueMember = "shortname";
                cmbLanguage.DisplayMember = "Name";
                cmbLanguage.DataSource = MDIMain.GetCachedDataTable("languages", "SELECT Name, shortname FROM LANGUAGES with (nolock) order by Name");

                dtTimeZones = MDIMain.GetDataTable("SELECT [ID],[Identifier],[DisplayName] FROM [PBXCommon].[dbo].[TimeZones]");
                SetComboSource(cmbTimeZones, dtTimeZones, "DisplayName", "ID");
                // Nothing is preselected here; a new company gets its TimeZoneID further down.
                this.cmbTimeZones.SelectedValue = null;

                // Users allowed to change the owner see every login and every company that has a
                // login. Other users get the restricted list built in the else branch.
                if (Helper.ValidateEmployeeFunction(jalvoTra.EmployeeFunctions.OwnerChange)) // Skift ejer
                {
                    rCmbSalesMan.DisplayMember = "Name";
                    rCmbSalesMan.ValueMember = "ID";
                    rCmbSalesMan.DataSource = Helper.GetAllLogins();

                    rCmbCoSalesman.DisplayMember = "Name";
                    rCmbCoSalesman.ValueMember = "ID";
                    // DISTINCT is needed because an employee can match the join more than once.
                    // The query keeps only employees that are not closed and belong to product
                    // commission group 2.
                    string coSalesmanQuery = @"SELECT DISTINCT Employees.* 
                                        FROM Employees (NOLOCK) 
                                        JOIN Employee_CommissionGroups (NOLOCK) 
                                                ON Employee_CommissionGroups.EmployeeID = Employees.ID 
                                                AND Employee_CommissionGroups.ProductCommisionGroupID = 2
                                                AND Employees.Closed IS NULL
                                    ORDER BY Employees.Name";
                    rCmbCoSalesman.DataSource = MDIMain.GetDataTable(coSalesmanQuery);

                    RadCompanyComboBoxSource(this.rCmbSalesPersonCompany, Helper.GetAllCompaniesWhichContainAnyLogin());
                }
                else
                {
                    // -1 means the company has no salesperson.
                    int SalesMan = -1;

                    if (ds.Tables["Companies"].Rows.Count > 0 && !ds.Tables["Companies"].Rows[0].IsNull("SalespersonID"))
                        SalesMan = (int)ds.Tables["Companies"].Rows[0]["SalespersonID"];

                    // This lists employees who are not closed, or whose closing date is still in
                    // the future, in the user's own company or in a company linked to the user
                    // through EmployeeCompanies.
                    DataTable dtSalesPersons = MDIMain.GetCachedDataTable("salesperson", @"select Id, Name, Login, Company from Employees with (nolock) where  (Closed is null or Closed > getdate()) and
                                                                ( company in  ( select l.Company from EmployeeCompanies l where l.EmployeeID = @loginid)
                                                                    or company = @logincompany) order by name", "@logincompany", "@loginid", Helper.loginResult.UserLogin.Company, Helper.loginResult.UserLogin.ID);

                    // The table is copied so that the merge below does not change the table held
                    // in the login result.
                    DataTable dtCompanies = Helper.loginResult.Companies.Copy();

                    // If the company's current salesperson is not among the visible employees,
                    // that salesperson's company and its open employees are added, so the current
                    // owner can still be shown.
                    if (SalesMan != -1 && dtSalesPersons.Rows.Find(SalesMan) == null)
                    {
                        DataTable dtSalesPersons2 = MDIMain.GetDataTable("select Id, Name, Login, Company from Employees with (nolock) where Closed is null and  Company = (select l.Company from Employees l with (nolock) where l.ID = @salesman) ", "@salesman", SalesMan);

                        // If that company has no open employees, nothing is merged and the
                        // salesperson stays missing from the list.
                        if (dtSalesPersons2.Rows.Count > 0)
                        {
                            dtSalesPersons.Merge(dtSalesPersons2);
                            dtCompanies.Merge(MDIMain.GetDataTable(@"select c.Id, c.Name, c.Server, c.isActive, s.Name ServerName, c.Closed from companies c with (nolock)
                                                                    inner join Servers s with (nolock) on  s.Id = c.Server
                                                                    where c.Id = @Id", "@Id", dtSalesPersons2.Rows[0]["Company"]));
                        }
                    }
                    rCmbSalesMan.DisplayMember = "Name";
                    rCmbSalesMan.ValueMember = "ID";
                    rCmbSalesMan.DataSource = dtSalesPersons;

                    // In this branch the co-salesman combo gets display and value members but no
                    // data source.
                    rCmbCoSalesman.DisplayMember = "Name";
                    rCmbCoSalesman.ValueMember = "ID";

                    RadCompanyComboBoxSource(this.rCmbSalesPersonCompany, dtCompanies);
                }

                // The startup date field and its label are shown only when WLOperatorId is 1.
                this.radLabel_Opstart.Visible = this.dtpOpstart.Visible = (Helper.loginResult.System.WLOperatorId == 1);
                // The handler is subscribed before SetCompany is called, so a selection change
                // made by SetCompany can filter the salesman list.
                this.rCmbSalesPersonCompany.SelectedValueChanged += rCmbSalesPersonCompany_SelectedIndexChanged;
                this.rCmbSalesPersonCompany.SetCompany(Helper.loginResult.UserLogin.Company);
                cmbServer.DisplayMember = "Name";
                cmbServer.ValueMember = "ID";
                cmbServer.DataSource = dtServers;
                // ShowServerField is read from the first row of the system data, and the server
                // label follows the visibility of the combo.
                this.cmbServer.Visible = (bool)Helper.loginResult.System.ipnordicSystemData.Rows[0]["ShowServerField"];
                this.lblServer.Visible = this.cmbServer.Visible;


                //New functionality for Company groups
                DataTable dtCompanyGroups = MDIMain.GetDataTable("SELECT ID, GroupName FROM PBXData.dbo.CompanyGroups WHERE WLOperatorID = @WLID", "@WLID", Helper.loginResult.System.WLOperatorId);
                // Groups and chains are limited to the current WLOperatorId and start with no
                // selection; the clear buttons set up at the end also empty them.
                SetComboSource(cmbCompanyGroup, dtCompanyGroups, "GroupName", "Id");
                cmbCompanyGroup.SelectedValue = null;

                DataTable dtCompanyChains = MDIMain.GetDataTable("SELECT ID, ChainName FROM PBXData.dbo.CompanyChains WHERE WLOperatorID = @WLID", "@WLID", Helper.loginResult.System.WLOperatorId);
                SetComboSource(cmbCompanyChain, dtCompanyChains, "ChainName", "Id");
                cmbCompanyChain.SelectedValue = null;


                // An existing company uses the first row; an empty table means a new company is
                // being created.
                if (dtCompany.Rows.Count > 0)
                {
                    CompanyRow = dtCompany.Rows[0];
                }
                else
                {
                    isNewCompany = true;

                    this.btnClose.Visible = false;
                    this.TransferCheckBox.Visible = false;

                    // NewRow only builds the row; this code does not add it to dtCompany.
                    CompanyRow = dtCompany.NewRow();
                    CompanyRow["UseOverwriteExtension"] = false;
                    CompanyRow["UserName"] = Helper.Username;
                    CompanyRow["NumberOfLines"] = 0;
                    CompanyRow["ValidateAddress"] = true;
                    CompanyRow["CompanyGuid"] = Guid.NewGuid();
                    CompanyRow["CompanyType"] = 0;
                    CompanyRow["TZ"] = "Europe/Copenhagen";
                    CompanyRow["NameLookup"] = false;

                    cmbLanguage.SelectedValue = "da";
                    CompanyRow["EconomicSystemID"] = 5;
                    CompanyRow["WebInterfaceKey"] = string.Empty;
                    CompanyRow["AgentXMLLink"] = string.Empty;
                    CompanyRow["DowngradeMobiles"] = false;
                    CompanyRow["FixnetMobileFree"] = false;
                    CompanyRow["NoPickupFkeys"] = false;
                    CompanyRow["UseOverwriteExtension"] = false;
                    CompanyRow["EnableCIDLocalToMobile"] = false;
                    CompanyRow["NumberOfLines"] = 0;
                    CompanyRow["CallLimit"] = 300;
                    CompanyRow["isActive"] = false;
                    CompanyRow["NoOutgoing"] = false;
                    CompanyRow["HasChanges"] = false;
                    CompanyRow["RecordIn"] = false;
                    CompanyRow["RecordOut"] = false;
                    CompanyRow["OpstartEndDate"] = DateTime.Now.AddDays(90);
                    CompanyRow["TimeZoneID"] = GetCurrentTimeZoneId();
                    CompanyRow["ShowIncomingNumbersInStatistics"] = true;
                    CompanyRow["UsesEnreachContact"] = false;
                    this.Text = "New Company";

                    // Check Company Defaults
                    CompanyRow = Helper.DefaultValues("Companies", CompanyRow);

                    // A null, blank or whitespace country is stored as an empty string.
                    if (string.IsNullOrWhiteSpace(Helper.GetText(CompanyRow, "Country")))
                    {
                        CompanyRow["Country"] = string.Empty;
                    }

                }

                // BindData runs only after CompanyRow is set, in both the existing-company and
                // new-company paths.
                await BindData();

                AdjustClosedOpenButton();
                TranslateNow();
                this.radPageViewCompanyInformation.Focus();
                // Cleared after binding, so the values set while loading do not count as user
                // edits.
                HasChanges = false;

                this.btnClearCompanyGroup.ShowItemToolTips = true;
                this.btnClearCompanyGroup.ButtonElement.ToolTipText = Translation.GetTranslation("Ryd valgte kundegruppe");
                this.btnClearCompanyChain.ShowItemToolTips = true;
                this.btnClearCompanyChain.ButtonElement.ToolTipText = Translation.GetTranslation("Ryd valgte virksomheds kæde");
            }

            catch (Exception exc)
            {
                Logger.Log.Error(exc, "Error in frmCompany_Load");
                // to prevent saving of faulty data if we cannot load
                this.HasChanges = false;

                RadMessageBox.Show(this, "Could not load data, closing to prevent corrupt data from saving in the company. Please try again, or contact development if it continues.");
                base.Close();
            }
            finally
            {
                this.finishedLoading = true;
            }
        }

        /// <summary>
        /// Returns true only when no marketing research has been entered: both lists are empty and
        /// both strings are exactly empty. A null string makes its comparison false, so the result
        /// is false as well.
        /// </summary>
        private bool NotFilledInd()
        {
            MarketingResearchResult marketingResult = leadContactControl1.MarketingResult;

            var result =  !marketingResult.ContactMethod.Any() && !marketingResult.SwitchReason.Any() && marketingResult.OriginalContactMethod == string.Empty && marketingResult.ReasonToSwitchProvider == string.Empty;

            return result;
        }

        /// <summary>
        /// Returns null when no CVR is given; otherwise the lookup uses the CVR number's decimal
        /// text.
        /// </summary>
        private async Task<MarketingService.Contracts.DTOs.LookupDTO> GetCompanyInformation(int? cvr, int? cvrp, string name, params string[] phoneNumbers)
        {
            if (cvr == null)
            {
                return null;
            }

            return await leadsClient.Lookup(cvr.Value.ToString());
        }

        /// <summary>
        /// An unknown trade code falls back to trade 999999. Single throws if that entry is missing
        /// or appears more than once, and SingleOrDefault throws if tradeCode matches more than one
        /// trade.
        /// </summary>
        private async Task<MarketingService.Contracts.DTOs.TradeDTO> GetTrade(string tradeCode)
        {
            List<MarketingService.Contracts.DTOs.TradeDTO> trades = await GetTrades();

            MarketingService.Contracts.DTOs.TradeDTO trade = trades.SingleOrDefault(x => x.TradeCode == tradeCode);
            if (trade == null)
            {
                trade = trades.Where(x => x.TradeCode == "999999").Single();
            }

            return trade;
        }

        /// <summary>
        /// The list is fetched only once and kept in trades. Any trade that is the parent of
        /// another trade is removed, leaving only the leaf trades. Example: if trade A has
        /// ParentTradeCode P, then P is dropped and A is kept.
        /// </summary>
        private async Task<List<MarketingService.Contracts.DTOs.TradeDTO>> GetTrades()
        {
            if (trades == null)
            {
                trades = await leadsClient.GetTradeList();
                List<string> parentIds = trades.Where(t => !string.IsNullOrWhiteSpace(t.ParentTradeCode)).Select(t => t.ParentTradeCode).Distinct().ToList();
                trades = trades.Where(t => !parentIds.Contains(t.TradeCode)).ToList();
            }
            return trades;
        }

        /// <summary>
        /// Each dropdown gets its own BindingSource, so each keeps its own current position. The
        /// ValueChanged handler below is what keeps the two in step.
        /// </summary>
        private async Task LoadTrades()
        {
            List<MarketingService.Contracts.DTOs.TradeDTO> trades = await GetTrades();

            BindingSource source = new BindingSource()
            {
                DataSource = trades
            };
            tradeCodeDropDown.DataSource = source;
            tradeCodeDropDown.DisplayMember = "TradeCode";

            BindingSource source2 = new BindingSource()
            {
                DataSource = trades
            };
            tradeNameDropDown.DataSource = source2;
            tradeNameDropDown.DisplayMember = "Name";
        }

        /// <summary>
        /// Sets both the code dropdown and the name dropdown to the new value, so both show the
        /// same trade whichever one the user changed.
        /// </summary>
        private void tradeDownDown_ValueChanged(object sender, EventArgs e)
        {
            Telerik.WinControls.UI.Data.ValueChangedEventArgs args = e as Telerik.WinControls.UI.Data.ValueChangedEventArgs;
            if (args != null)
            {
                if (args.NewValue != args.OldValue)
                {
                     tradeNameDropDown.SelectedValue = args.NewValue;
                     tradeCodeDropDown.SelectedValue = args.NewValue;
                }
            }
        }

        /// <summary>
        /// Filters the salesman table's default view by the selected company. When nothing is
        /// selected, the previous filter stays in place.
        /// </summary>
        private void rCmbSalesPersonCompany_SelectedIndexChanged(object sender, EventArgs e)
        {
            DataTable dtLogins = (DataTable)rCmbSalesMan.DataSource;
            if (this.rCmbSalesPersonCompany.SelectedItem != null)
            {
                // For example, a company with Id 12 gives the filter "Company = 12".
                dtLogins.DefaultView.RowFilter = "Company = " + ((Company)this.rCmbSalesPersonCompany.SelectedItem).Id;
            }
        }

        private void LoadData()
        {
            // Loads the company dataset for the current program and SelectedRowId; its Companies
            // and Servers tables are used below.
            ds = MDIMain.GetCompany(Program.ID, SelectedRowId, true);
            leadContactControl1.LoadData();

            dtCompany = ds.Tables["Companies"];
            dtServers = ds.Tables["Servers"];
            // The Servers table is taken out of ds; the dtServers reference is kept and bound to
            // cmbServer during load.
            ds.Tables.Remove(dtServers);

            // Only countries with an ISO2 code are loaded, together with their Danish translation,
            // through the cached table "countrieswithtranslation".
            DataTable ctry = MDIMain.GetCachedDataTable("countrieswithtranslation", @"SELECT cc.*, t.translation FROM countrycodes cc WITH (NOLOCK)
                                                     LEFT JOIN Translations t WITH (NOLOCK) on t.keyword = cc.Name and t.Language = @language
                                                     WHERE cc.ISO2Code IS NOT NULL ORDER BY Name",
                "@language", "da");

            AutoCompleteStringCollection autoCompleteString = new AutoCompleteStringCollection();

            foreach (DataRow row in ctry.Rows)
            {
                var translation = Helper.GetText(row, "Translation");
                // The translated name is used when there is one; otherwise the plain country name
                // is used.
                var name = string.IsNullOrWhiteSpace(translation) ? Helper.GetText(row, "Name") : translation;
                autoCompleteString.Add(name);
            }

            this.txtCountry.AutoCompleteCustomSource = autoCompleteString;
            this.txtDeliveryCountry.AutoCompleteCustomSource = autoCompleteString;

            // The same countries list is passed to the phone number control.
            this.countries = CountryHelper.GetCountries(ctry);
            this.phoneNumberControl1.Countries = countries;
        }

        /// <summary>
        /// Returns "Company" as this form's position key.
        /// </summary>
        public override string PositionKey => "Company";
    }
}
