/*
 * Loads one company's records and the lookup lists this setup form needs, binds them to the form's
 * controls, and writes edits back when the form is saved. LoadData fills the shared data set and
 * data table fields and then awaits the loaders for the other tabs. BindData copies the company
 * row, the first calendar row, the first open pool row and the SMS price list link into controls,
 * so it relies on LoadData having run first. OnSave validates, copies control values back through
 * UpdateData, and saves the company data set and then each side table in a fixed order. It closes
 * the form only when every step succeeds.
 */
using System;
using Events;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using jalvoTra;
using elbeLix;
using Telerik.WinControls.UI;
using Telerik.WinControls;
using Telerik.WinControls.Data;
using Telerik.WinControls.Themes;

namespace jalvano
{
    public partial class frmCompanySetup : mdiChild
    {
        #region Datahandling
        /// <summary>
        /// Reads everything the form shows for SelectedRowId: the company data set, side tables
        /// filtered by company ID, lookup tables for the drop-downs, and pool data. The fields set
        /// here are read later by BindData and saved by OnSave.
        /// </summary>
        private async Task LoadData()
        {
            // The returned data set must contain the Companies and EconomicSystems tables used
            // below. It is the data set later passed to SaveDataSet.
            ds = jalvoTra.MDIMain.GetCompany(this.Program.ID, this.SelectedRowId, true);
            dtCompany = ds.Tables["Companies"];
            // Both joins match on the same PriceListID, so only links whose price list exists in
            // PriceLists are returned. SMSGatewayUpdate adds rows to this table, deletes from it
            // and saves it.
            dtSMSGatewayCompanyPriceLists = MDIMain.GetDataTable("SELECT c.* FROM CompanyPriceLists c JOIN PriceLists s on c.PriceListID = s.ID Join PriceLists p on p.ID = c.PriceListID WHERE c.CompanyID = @CompanyID", "@CompanyID", SelectedRowId);
            dtSMSAllowURLs = MDIMain.GetDataTable("SELECT * FROM SMSLimits WHERE Company = @CompanyID", "@CompanyID", SelectedRowId);
            // Only the first row is ever used. BindData reads Rows[0], and OnSave saves this table
            // only for an active company that has at least one row.
            dtCalendarCompany = MDIMain.GetDataTable("SELECT * FROM CalendarCompanies WHERE CompanyId = @CompanyID", "@CompanyID", SelectedRowId);
            // The reference is kept in a field because the table is removed from ds further down.
            dtEconomicSystems = ds.Tables["EconomicSystems"];

            // The names and the queries are matched by position, so the N-th name labels the
            // result of the N-th query. A new lookup must be added to both arrays at the same
            // index.
            string[] tablenames = new string[]{
                "SubscriptionContracts",
                "CallPricelist",
                "Discounts",
                "CallRatesNational_PriceList",
                "CallSalesRatesInternational_PriceList",
                "SMSGatewayPriceLists"
            };

            // Every lookup returns ID and Name for the logged-in user's WLOperatorId, which is
            // written into the query text. The last query also limits PriceLists to Type = 1.
            string[] sqls = new string[]{
                "SELECT [ID], [Name] FROM PBXCommon.dbo.[SubscriptionContracts] with (nolock) Where WLOperatorID = " + jalvoTra.Helper.loginResult.System.WLOperatorId.ToString() + " order by Name",
                "SELECT [ID], [Name] FROM PBXCommon.dbo.[CallPricelist] with (nolock) Where WLOperatorID = " + jalvoTra.Helper.loginResult.System.WLOperatorId.ToString() + " order by Name",
                "SELECT [ID], [Name] FROM [Discounts] with (nolock) Where WLOperatorID = " + jalvoTra.Helper.loginResult.System.WLOperatorId.ToString() + " order by [DiscountPCT]",
                "SELECT [ID], [Name] FROM PBXCommon.dbo.[CallRatesNational_PriceList] with (nolock) Where WLOperatorID = " + jalvoTra.Helper.loginResult.System.WLOperatorId.ToString() + " order by Name",
                "SELECT [ID], [Name] FROM PBXCommon.dbo.[CallSalesRatesInternational_PriceList] with (nolock) Where WLOperatorID = " + jalvoTra.Helper.loginResult.System.WLOperatorId.ToString() + " order by Name",
                $"SELECT p.[ID], p.[Name] FROM [PriceLists] p with (nolock) Where p.WLOperatorID = {jalvoTra.Helper.loginResult.System.WLOperatorId} and Type = 1 order by Name",
            };

            // Each lookup table gets a row from Helper.AddEmptyRow. SMSGatewayUpdate treats a
            // selected value of 0 or less as that entry.
            dsCombos = MDIMain.GetDataset(tablenames, sqls);
            Helper.AddEmptyRow(dsCombos.Tables["Discounts"]);
            Helper.AddEmptyRow(dsCombos.Tables["CallPricelist"]);
            Helper.AddEmptyRow(dsCombos.Tables["SubscriptionContracts"]);
            Helper.AddEmptyRow(dsCombos.Tables["CallRatesNational_PriceList"]);
            Helper.AddEmptyRow(dsCombos.Tables["CallSalesRatesInternational_PriceList"]);
            Helper.AddEmptyRow(dsCombos.Tables["SMSGatewayPriceLists"]);
            // After this, SaveDataSet no longer sends EconomicSystems; dtEconomicSystems still
            // holds the table.
            ds.Tables.Remove(dtEconomicSystems);

            // Pools are filtered by Helper.company.Id rather than SelectedRowId, and only open
            // pools (Closed IS NULL) are read. Code in this class reads only the first row.
            dtPools = jalvoTra.MDIMain.GetDataTable("SELECT ID, CompanyID, Name, Price, AdminEmail, SendNotifications, StartDate, Closed, IncludeAllMobiles, Created, CreatedUser, LastEdit, LastEditUser FROM Pools (NOLOCK) WHERE CompanyID = @CompanyID AND Closed IS NULL", "@CompanyID", Helper.company.Id);
            dtServiceCodes = jalvoTra.MDIMain.GetDataTable("SELECT ID, ServiceCode from PBXCommon.dbo.ServiceCodes (NOLOCK)");
            // Includes belong to the first open pool the subquery returns. With no open pool the
            // subquery yields NULL, nothing matches, and the table is empty.
            dtPoolIncludes = jalvoTra.MDIMain.GetDataTable("SELECT ID, PoolID, GroupServiceCodeID, Include, OverflowPrice, Closed, Created, CreatedUser, LastEdit, LastEditUser FROM PoolIncludes (NOLOCK) WHERE PoolID = (SELECT TOP 1 ID FROM Pools (NOLOCK) WHERE CompanyID = @CompanyID AND Closed IS NULL)", "@CompanyID", Helper.company.Id);

            // This table is bound straight to the grid and is not kept in a field or saved here.
            gridViewGoogleTokens.DataSource = MDIMain.GetDataTable(@"SELECT e.Name, t.Email FROM EmployeeGoogleTokens as t JOIN Employees as e on t.EmployeeID = e.ID WHERE e.Company = @CompanyID", "@CompanyID", this.SelectedRowId);
            dtDepartments = MDIMain.GetDataTable("SELECT ID, Name FROM Departments (NOLOCK) WHERE WLOperatorID = @WLOperatorID ORDER BY Name", "@WLOperatorID", Helper.loginResult.System.WLOperatorId);
            Helper.AddEmptyRow(dtDepartments);

            // SetupPools depends on dtPools already being filled. The loaders that follow are
            // awaited one at a time, each finishing before the next starts.
            SetupPools();
            await LoadAlmerenCerrillionAccessNumber();
            await LoadGraphTenant(SelectedRowId);
            await LoadTeamsCompanyConfiguration(SelectedRowId);
            await LoadCloudFactoryMapping(SelectedRowId);
            await LoadSMSQuota();
            await LoadWhiteLabelSMSQuota();

            // Both Enabled and ReadOnly are set on each branch, so whatever state the check box
            // had before is overwritten.
            bool roleCheck = tokenManager.ValidateEmployeeAccessToFunction(10841);

            if (!roleCheck)
            {
                radCheckBoxAnonymous.Enabled = false;
                radCheckBoxAnonymous.ReadOnly = true;
            }
            else
            {
                radCheckBoxAnonymous.Enabled = true;
                radCheckBoxAnonymous.ReadOnly = false;
            }

            // Looked up by Helper.company.Id. When Data is null, the check box and both labels
            // keep their current values. The labels are appended to, so every call of LoadData
            // adds text to them.
            var anonymousInboudCalls = await companyAnonymousCallsClient.GetCompanyAnonymousCalls(Helper.company.Id);

            if (anonymousInboudCalls.Data is not null)
            {
                radCheckBoxAnonymous.Checked = anonymousInboudCalls.Data.AnonymousInboundCalls;
                radLabel8.Text += "\n" + anonymousInboudCalls.Data.LastEditUser;
                radLabel9.Text += anonymousInboudCalls.Data.LastEdit.Value.ToLocalTime().ToString();
            }
        }
        /// <summary>
        /// Sets the action log grid to read-only with no group panel. It loads the log only when an
        /// open pool exists; otherwise dtPoolActionsLog is not assigned here. OnSave touches that
        /// table only when dtPools has rows.
        /// </summary>
        private void SetupPools()
        {
            rgvPoolActionsLog.ShowGroupPanel = false;
            rgvPoolActionsLog.AutoSizeColumnsMode = GridViewAutoSizeColumnsMode.Fill;
            rgvPoolActionsLog.AllowEditRow = false;
            rgvPoolActionsLog.AllowDeleteRow = false;
            rgvPoolActionsLog.AllowAddNewRow = false;

            if (dtPools.Rows.Count > 0)
            {
                // Log rows for SelectedRowId, newest first.
                string sql = "SELECT * FROM PoolSubscriptionActions (NOLOCK) WHERE CompanyId = @cid ORDER BY Created DESC";
                dtPoolActionsLog = MDIMain.GetDataTable(sql, "@cid", SelectedRowId);
                rgvPoolActionsLog.DataSource = dtPoolActionsLog;

                // Hides the two key columns and gives the visible columns translated headers.
                // Columns are found by name, so these names must match the query's columns.
                rgvPoolActionsLog.Columns["ID"].IsVisible = false;
                rgvPoolActionsLog.Columns["CompanyId"].IsVisible = false;

                rgvPoolActionsLog.Columns["Period"].HeaderText = Translations.Translation.GetTranslation("Period");
                rgvPoolActionsLog.Columns["AbbType"].HeaderText = Translations.Translation.GetTranslation("AbbType");
                rgvPoolActionsLog.Columns["GroupServiceCodeId"].HeaderText = Translations.Translation.GetTranslation("GroupServiceCodeId");
                rgvPoolActionsLog.Columns["UsageAtTimeOfNotification"].HeaderText = Translations.Translation.GetTranslation("Usage");
                rgvPoolActionsLog.Columns["Created"].HeaderText = Translations.Translation.GetTranslation("Created");
            }
        }
        public override string PositionKey => "Company";

        /// <summary>
        /// Fill form with data
        /// </summary>
        private void BindData()
        {
            // Reads CompanyRow, SMSGatewayCompanyPriceListRow, SMSAllowUrlRow, dtCalendarCompany,
            // dtPools and dtServiceCodes, so LoadData has to fill them first.
            setTitle();

            // When isActive is null, companyIsActive keeps its earlier value. OnSave uses it to
            // decide whether the calendar table is saved.
            if (!CompanyRow.IsNull("isActive"))
            {
                this.companyIsActive = jalvoTra.Helper.GetBool(CompanyRow, "isActive");
            }

            // Each price list drop-down takes the stored ID; a null column sets SelectedIndex -1,
            // which selects nothing.
            if (!CompanyRow.IsNull("SubscriptionContractID"))
            {
                radDropDownSubscriptionContract.SelectedValue = CompanyRow["SubscriptionContractID"];
            }
            else
            {
                radDropDownSubscriptionContract.SelectedIndex = -1;
            }

            if (!CompanyRow.IsNull("DiscountID"))
            {
                radDropDownDiscount.SelectedValue = CompanyRow["DiscountID"];
            }
            else
            {
                radDropDownDiscount.SelectedIndex = -1;
            }

            if (!CompanyRow.IsNull("CallPricelistID"))
            {
                radDropDownCallPrice.SelectedValue = CompanyRow["CallPricelistID"];
            }
            else
            {
                radDropDownCallPrice.SelectedIndex = -1;
            }

            if (!CompanyRow.IsNull("CallRatesNational_PriceListID"))
            {
                radDropDownCallRatesNationalPriceList.SelectedValue = CompanyRow["CallRatesNational_PriceListID"];
            }
            else
            {
                radDropDownCallRatesNationalPriceList.SelectedIndex = -1;
            }

            if (!CompanyRow.IsNull("CallSalesRatesInternational_PriceListID"))
            {
                radDropDownCallRatesInternationalPriceList.SelectedValue = CompanyRow["CallSalesRatesInternational_PriceListID"];
            }
            else
            {
                radDropDownCallRatesInternationalPriceList.SelectedIndex = -1;
            }

            // The SMS link row itself may be null, so it is checked before its column is read.
            if (this.SMSGatewayCompanyPriceListRow != null && !SMSGatewayCompanyPriceListRow.IsNull("PriceListID"))
            {
                radDropDownSMSGatewayPriceLists.SelectedValue = SMSGatewayCompanyPriceListRow["PriceListID"];
            }
            else
            {
                radDropDownSMSGatewayPriceLists.SelectedIndex = -1;
            }

            // A null ParentCompany leaves the parent combo untouched; otherwise the value is cast
            // to int.
            if (!CompanyRow.IsNull("ParentCompany"))
            {
                radParentCompanyCombo.SetCompany(((int)CompanyRow["ParentCompany"]));
            }

            txtCalllimit.Text = jalvoTra.Helper.GetText(CompanyRow, "CallLimit");
            jalvoTra.Helper.SetCheckBox(chkNoOutgoing, CompanyRow, "NoOutgoing");
            jalvoTra.Helper.SetCheckBox(chkChanges, CompanyRow, "HasChanges");
            jalvoTra.Helper.SetCheckBox(chkDowngrademobiles, CompanyRow, "DowngradeMobiles");
            jalvoTra.Helper.SetCheckBox(chkFixnetMobilesFree, CompanyRow, "FixnetMobileFree");
            jalvoTra.Helper.SetCheckBox(chkNoPickupFkeys, CompanyRow, "NoPickupFkeys");
            jalvoTra.Helper.SetCheckBox(chkUseroverwriteExtension, CompanyRow, "UseOverwriteExtension");
            jalvoTra.Helper.SetCheckBox(chkDisableDNDFromApps, CompanyRow, "DisableDNDFromApps");
            jalvoTra.Helper.SetCheckBox(chkShowDNDandBusyonBLF, CompanyRow, "ShowDNDandBusyonBLF");
            jalvoTra.Helper.SetCheckBox(chkIsMigrated, CompanyRow, "IsMigrated");
            jalvoTra.Helper.SetCheckBox(chkSendUsageWarningEmail, CompanyRow, "SendUsageWarningEmail");
            jalvoTra.Helper.SetCheckBox(chkNoSubscriptionUpdatesEmails, CompanyRow, "NoSubscriptionUpdatesEmails");
            jalvoTra.Helper.SetCheckBox(chkEnableCIDLocalToMobile, CompanyRow, "EnableCIDLocalToMobile");
            jalvoTra.Helper.SetCheckBox(chkEnableNameMobileToLocal, CompanyRow, "EnableNameMobileToLocal");
            jalvoTra.Helper.SetCheckBox(chkShowMobileExtension, CompanyRow, "ShowMobileExtension");
            jalvoTra.Helper.SetCheckBox(chkEnableChannelSpy, CompanyRow, "EnableChannelSpy");
            jalvoTra.Helper.SetCheckBox(chkLimitInboundLines, CompanyRow, "LimitInboundLines");
            jalvoTra.Helper.SetCheckBox(chkEnableMobileCIDEverywhere, CompanyRow, "EnableMobileCIDEverywhere");
            // This flag comes from SMSAllowUrlRow, not CompanyRow.
            jalvoTra.Helper.SetCheckBox(chkSMSAllowUrl, SMSAllowUrlRow, "AllowUrl");
            radTextTenantInviteEmail.Text = CompanyRow.Field<string>("Email");
            // A null value counts as checked; only a stored false clears the box.
            chkShowIncomingNumbersInStatistics.Checked = (CompanyRow.IsNull("ShowIncomingNumbersInStatistics") || (bool)CompanyRow["ShowIncomingNumbersInStatistics"]);
            txtnumberoflines.Text = jalvoTra.Helper.GetText(CompanyRow, "NumberOfLines");
            txtWebInterfaceKey.Text = jalvoTra.Helper.GetText(CompanyRow, "WebInterfaceKey");
            txtAgentXMLLink.Text = jalvoTra.Helper.GetText(CompanyRow, "AgentXMLLink");
            txtTimeZone.Text = (string)CompanyRow["TZ"];
            // ToString turns a DBNull into an empty string, so a null column empties these boxes.
            txtOuterPlandentUser.Text = CompanyRow["OutSystemUser"].ToString();
            txtOuterPlandentPassword.Text = CompanyRow["OutSystemPass"].ToString();
            txtOuterPlandentRemoteEnd.Text = CompanyRow["OutSystemRemoteEnd"].ToString();
            // The stored number is used directly as the combo index, and null selects index 0. For
            // example, a stored 2 selects the third item.
            cmbOuterSystemType.SelectedIndex = CompanyRow.IsNull("OutSystemType") ? 0 : Convert.ToInt32(CompanyRow["OutSystemType"]);
            txtExternalCompanyId.Text = jalvoTra.Helper.GetText(CompanyRow, "ExternalCompanyId");
            jalvoTra.Helper.SetCombo(cmbEconomic, CompanyRow, "EconomicSystemID");
            var economicSystemID = jalvoTra.Helper.GetInt(CompanyRow, "EconomicSystemID");
            SetCerillionFieldVisibility(economicSystemID);
            jalvoTra.Helper.SetCombo(rddlDefaultDepartment, CompanyRow, "DefaultDepartmentID");

            if (dtCalendarCompany.Rows.Count > 0)
            {
                DataRow drCalendar = dtCalendarCompany.Rows[0];

                if (!drCalendar.IsNull("CalendarType"))
                {
                    // Looks for the item whose Tag text equals CalendarType. If none matches, i
                    // stays 0 and the first item is selected. For example, CalendarType 5 with an
                    // item tagged "5" at index 3 selects index 3.
                    int i = 0;
                    foreach (RadListDataItem rlDataItem in cmbCalendar.Items)
                    {
                        if (rlDataItem.Tag.ToString() == drCalendar["CalendarType"].ToString())
                        {
                            i = rlDataItem.Index;
                            break;
                        }
                    }
                    cmbCalendar.SelectedIndex = i;
                }
                else
                {
                    cmbCalendar.SelectedIndex = 0;
                }

                // Tag 2 fills the user, login, password and server boxes from the calendar row and
                // clears the office login. UserName and Password are cast directly to string.
                if (cmbCalendar.SelectedItem.Tag.ToString() == 2.ToString())
                {
                    txtOutlookEventsLogin.Text = (string)drCalendar["UserName"];
                    txtOutlookUser.Text = (string)drCalendar["UserName"];
                    txtOutlookPassword.Text = (string)drCalendar["Password"];
                    TextboxOfficeEventsLogin.Text = string.Empty;

                    if (!drCalendar.IsNull("ServerURL"))
                    {
                        txtOutlookServer.Text = (string)drCalendar["ServerURL"];
                    }
                }

                // Tag 5 clears those four boxes, shows the company's Email as the office login,
                // and fills the tenant ID when one is stored. Any other tag leaves every one of
                // these boxes as it was.
                if (cmbCalendar.SelectedItem.Tag.ToString() == 5.ToString())
                {
                    txtOutlookEventsLogin.Text = string.Empty;
                    txtOutlookUser.Text = string.Empty;
                    txtOutlookPassword.Text = string.Empty;
                    txtOutlookServer.Text = string.Empty;
                    TextboxOfficeEventsLogin.Text = CompanyRow.Field<string>("Email");

                    if (!drCalendar.IsNull("TenantID"))
                    {
                        TextboxTenantID.Text = (string)drCalendar["TenantID"];
                    }
                }
            }
            else
            {
                cmbCalendar.SelectedIndex = 0;
            }

            // Pool fields come from the first open pool. With none, the pool controls keep their
            // values.
            if (this.dtPools.Rows.Count > 0)
            {
                rtbPoolName.Text = jalvoTra.Helper.GetText(dtPools.Rows[0], "Name");
                rtbAdminEmail.Text = jalvoTra.Helper.GetText(dtPools.Rows[0], "AdminEmail");
                rcbSendNotifications.Checked = jalvoTra.Helper.GetBool(dtPools.Rows[0], "SendNotifications");
                dtpStartDate.Value = jalvoTra.Helper.GetDate(dtPools.Rows[0], "StartDate");
            }

            // SMS data is filled only for employees who have the ViewSMSStatistics function.
            if (jalvoTra.Helper.ValidateEmployeeFunction(EmployeeFunctions.ViewSMSStatistics))
            {
                FillSMSData();
            }

            // dtServiceCodes is passed with ID as the value column and ServiceCode as the display
            // column for the grid's GroupServiceCodeID column.
            jalvoTra.Helper.MakeCombo(this.rgvPoolActionsLog, dtServiceCodes, "GroupServiceCodeID", "ID", "ServiceCode");
            SetupTeamsCompanyConfiguration();
        }

        private void setTitle()
        {
            // The title uses Helper.company.name rather than CompanyRow. It appends (CLOSED) when
            // the Closed column holds any value.
            this.Text = "Company : " + jalvoTra.Helper.company.name;
            if (!CompanyRow.IsNull("Closed")) this.Text += " (CLOSED)";
        }
        #endregion
        #region Form update
        /// <summary>
        /// Save changes
        /// </summary>
        public override bool OnSave()
        {
            // The steps run in order: validate, copy control values into the rows through
            // UpdateData, attach a new company row, then save. Any false result or exception
            // returns false and leaves the form open.
            if (!ValidateFields())
            {
                return false;
            }

            if (!UpdateData())
            {
                return false;
            }

            // A newly created company row that is not yet in dtCompany is added here, so
            // SaveDataSet sees it as a new row.
            if (CompanyRow.RowState == DataRowState.Detached)
            {
                dtCompany.Rows.Add(CompanyRow);
            }

            try
            {
                // The returned data set replaces ds.
                ds = jalvoTra.MDIMain.SaveDataSet(this.Program.ID, ds);

                // Calendar settings are saved only for an active company that has a calendar row.
                if (this.companyIsActive && this.dtCalendarCompany.Rows.Count > 0)
                {
                    dtCalendarCompany = jalvoTra.MDIMain.SaveDataTable(dtCalendarCompany);
                }

                this.SMSGatewayUpdate();

                this.SMSAllowUrlUpdate();

                if (this.dtPools.Rows.Count > 0)
                {
                    // When the pool row is marked Deleted, its includes and action log are saved
                    // before dtPools itself.
                    if (this.dtPools.Rows[0].RowState == DataRowState.Deleted)
                    {
                        this.dtPoolIncludes = MDIMain.SaveDataTable(this.dtPoolIncludes);
                        this.dtPoolActionsLog = MDIMain.SaveDataTable(this.dtPoolActionsLog);
                    }
                }

                dtPools = MDIMain.SaveDataTable(dtPools);

                // After the pool is saved, new includes take the first pool's ID, and edited
                // includes are stamped with the current time and user. For example, a pool saved
                // with ID 12 sets each added include's PoolID to 12.
                if (this.dtPools.Rows.Count > 0)
                {
                    foreach (DataRow drRow in this.dtPoolIncludes.Rows)
                    {
                        if (drRow.RowState == DataRowState.Added)
                            drRow["PoolID"] = Helper.GetText(dtPools.Rows[0], "ID");

                        if (drRow.RowState == DataRowState.Modified)
                        {
                            drRow["LastEdit"] = DateTime.Now;
                            drRow["LastEditUser"] = jalvoTra.Helper.loginResult.UserLogin;
                        }
                    }
                }

                dtPoolIncludes = MDIMain.SaveDataTable(this.dtPoolIncludes);

                // Runs only for WLOperatorID 8. By this point the company and side tables are
                // already saved, so a false result skips only the event, the later saves and the
                // close.
                if (jalvoTra.Helper.WLOperatorID == 8)
                {
                    // Do not save form if atleast one Cerillion Access Number is not valid.
                    var isValid = HandleCerrilionAccessNumber();
                    if (!isValid) return false;
                }

                // The event is published before the Graph, Teams and CloudFactory saves run.
                PublishEvent(new SaveEvent());

                // RunSync blocks until each async save finishes, one after another in this order.
                AsyncHelper.RunSync(saveGraphTenant);
                AsyncHelper.RunSync(SaveTeamsConfiguration);
                AsyncHelper.RunSync(SaveCloudFactoryMapping);

                // HasChanges is cleared before Close.
                this.HasChanges = false;
                this.Close();

                return true;
            }
            catch (Exception ex)
            {
                // An exception from any save is shown and the method falls through to return
                // false. Steps that finished before the exception stay saved.
                jalvoTra.Helper.ShowException(ex);
            }

            return false;
        }

        private bool ValidateFields()
        {
            // Creates the ErrorProvider once and clears earlier errors. The access number is
            // checked only for WLOperatorID 8 with economic system 74. Every failing check adds a
            // line to one message, and any message makes the method return false.
            if (ErrProvider == null)
                ErrProvider = new ErrorProvider { BlinkStyle = ErrorBlinkStyle.BlinkIfDifferentError };

            ErrProvider.Clear();
            string message = string.Empty;

            if (jalvoTra.Helper.WLOperatorID == 8 && cmbEconomic.SelectedValue != null)
            {
                // SelectedValue is cast to int, so the combo's values must be ints.
                int selectedEconomicSystem = (int)cmbEconomic.SelectedValue;
                if (selectedEconomicSystem == 74)
                {
                    // The checks do not stop at the first failure, and each SetError on
                    // tbCerillion replaces the previous one, so the icon shows only the last
                    // error. For example, "ab 1" fails both the alphanumeric check (because of the
                    // space) and the length check (4 characters).
                    if (string.IsNullOrWhiteSpace(tbCerillion.Text.Trim()))
                    {
                        var validateMessage = Translations.Translation.GetTranslation("CerillionAccessNumber cannot be empty!");
                        ErrProvider.SetError(tbCerillion, validateMessage);
                        message += validateMessage + Environment.NewLine;
                    }

                    // This test uses the untrimmed text, so leading or trailing spaces fail it,
                    // while the length test trims first. An empty string passes this test, and
                    // char.IsLetterOrDigit also accepts non-ASCII letters and digits.
                    if (!tbCerillion.Text.All(x => char.IsLetterOrDigit(x)))
                    {
                        var validateMessage = Translations.Translation.GetTranslation("CerillionAccessNumber can only be alphanumeric!");
                        ErrProvider.SetError(tbCerillion, validateMessage);
                        message += validateMessage + Environment.NewLine;
                    }

                    if (!(tbCerillion.Text.Trim().Length == 12))
                    {
                        var validateMessage = Translations.Translation.GetTranslation("CerillionAccessNumber can only be 12 characters!");
                        ErrProvider.SetError(tbCerillion, validateMessage);
                        message += validateMessage + Environment.NewLine;
                    }

                    // Checks other companies for the same number, using this company's ID, and
                    // blocks until the async call completes.
                    var accessNumberExist = AsyncHelper.RunSync(() => CheckCerillionAccessNumberExistInOtherCompany(jalvoTra.Helper.GetInt(CompanyRow, "ID"), tbCerillion.Text));
                    if (accessNumberExist)
                    {
                        var validateMessage = Translations.Translation.GetTranslation("CerillionAccessNumber not unique!");
                        ErrProvider.SetError(tbCerillion, validateMessage);
                        message += validateMessage + Environment.NewLine;
                    }
                }
            }

            if (!string.IsNullOrWhiteSpace(message))
            {
                RadMessageBox.Show(message, this.Text, MessageBoxButtons.OK, RadMessageIcon.Error);
                return false;
            }

            return true;
        }

        private bool HandleCerrilionAccessNumber()
        {
            // Uses the EconomicSystemID now in CompanyRow, which is set after UpdateData. Value 74
            // adds or updates the number from tbCerillion, and any other value clears the
            // company's number. The bool from either call is returned as is.
            var dtEconomicID = jalvoTra.Helper.GetInt(CompanyRow, "EconomicSystemID");
            if (dtEconomicID == 74)
            {
                var result = AsyncHelper.RunSync(() => AddOrUpdateCerillionAccessNumber(tbCerillion.Text));

                return result;
            }
            else
            {
                var result = AsyncHelper.RunSync(() =>
                ClearCerillionAccessNumber(CompanyRow.Field<int>("ID")));

                return result;
            }

        }

        #endregion
        #region SMSQuota
        /// <summary>
        /// Creates a sms gateway company price list relation.
        /// </summary>
        /// <param name="dataTable">DataTable to insert the new row into.</param>
        /// <param name="dropDownList">DropDownList to get data from.</param>
        private void CreateCompanyPriceListRow(DataTable dataTable, iRadDropDownList dropDownList)
        {
            // Links the company's ID to the drop-down's selected value. SelectedItem must not be
            // null, and SMSGatewayUpdate checks this before calling.
            DataRow drCompanyPriceList = dataTable.NewRow();

            drCompanyPriceList["CompanyID"] = this.CompanyRow["ID"];
            drCompanyPriceList["PriceListID"] = dropDownList.SelectedItem.Value;

            dataTable.Rows.Add(drCompanyPriceList);
        }
        /// <summary>
        /// Handles the save of sms gateway pricelist
        /// </summary>
        private void SMSGatewayUpdate()
        {
            // Choosing the empty entry (value 0, the row Helper.AddEmptyRow adds) or nothing deletes
            // an existing link; with no existing link, a new row is added for a chosen price list.
            // An existing link whose selection changed is not touched here.
            if (SMSGatewayCompanyPriceListRow != null && (radDropDownSMSGatewayPriceLists.SelectedItem == null || (int)radDropDownSMSGatewayPriceLists.SelectedItem.Value <= 0))
            {
                SMSGatewayCompanyPriceListRow.Delete();
            }
            else if (this.SMSGatewayCompanyPriceListRow == null)
            {
                if (radDropDownSMSGatewayPriceLists.SelectedItem != null && (int)radDropDownSMSGatewayPriceLists.SelectedItem.Value > 0)
                {
                    this.CreateCompanyPriceListRow(dtSMSGatewayCompanyPriceLists, radDropDownSMSGatewayPriceLists);
                }
            }

            // The table is saved on every call, even when nothing changed, and the returned table
            // replaces the field.
            dtSMSGatewayCompanyPriceLists = jalvoTra.MDIMain.SaveDataTable(this.dtSMSGatewayCompanyPriceLists);
        }

        /// <summary>
        /// Handles the save of SMS allow url
        /// </summary>
        private void SMSAllowUrlUpdate()
        {
            // The check box value is written on every save, even when unchanged, so SMSAllowUrlRow
            // has to exist here.
            SMSAllowUrlRow["AllowUrl"] = chkSMSAllowUrl.Checked;
            dtSMSAllowURLs = jalvoTra.MDIMain.SaveDataTable(this.dtSMSAllowURLs);
        }
        #endregion
    }
}
