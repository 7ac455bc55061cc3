/*
 * Copies the company setup form's controls into the company's data rows and handles the form's
 * events. UpdateData writes CompanyRow, the company's calendar row and the first pool row, and
 * returns false to stop a save when the user declines, no economic system is selected or an open
 * pool's data is invalid. Calendar handlers switch provider panels and test connections through
 * calendarClient. The pool tab creates a dtPools row when it is first opened, and removing a pool
 * stamps Closed so UpdateData stops editing it. erpClient and companyTenantClient calls read,
 * check, save or delete an additional customer number and remove a Graph tenant, with permission
 * checks from Helper.ValidateEmployeeFunction.
 */
using ApiClients;
using CloudFactorySystem.Contracts.Enums;
using CommonDTO;
using ErpService.Contracts.DTO;
using jalvoTra;
using Statistics.Contracts.Enums;
using System;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Windows.Forms;
using CalendarService.Contracts.Enums;
using Caliburn.Micro;
using Serilog;
using Telerik.Charting;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Data;

namespace jalvano
{
    public partial class frmCompanySetup : mdiChild
    {

        private bool UpdateData()
        {

            bool OldNoOutgoing = CompanyRow["NoOutgoing"] != null && CompanyRow["NoOutgoing"] != DBNull.Value && (bool)CompanyRow["NoOutgoing"];
            bool NewNoOutgoing = chkNoOutgoing.Checked; // Visible setting;
            // If user has changed outgoing from disabled to enabled then ask…
            if (!OldNoOutgoing && NewNoOutgoing)
            {
                string QuestionText = Translations.Translation.GetTranslation("Are you sure 'No Outgoing' should be enabled?");
                DialogResult Ask = RadMessageBox.Show(QuestionText, RadProgram.MdiChild.Text, MessageBoxButtons.YesNo, RadMessageIcon.Question);
                // Returning here leaves CompanyRow untouched, because none of the assignments
                // below have run yet.
                if (Ask != DialogResult.Yes)
                    return false;
            }

            // A parsed value is stored as its text, for example "120". Empty or non-numeric input
            // such as "abc" stores 300 instead.
            if (int.TryParse(txtCalllimit.Text, out int callLimit))
            {
                CompanyRow["CallLimit"] = callLimit.ToString();
            }
            else
            {
                CompanyRow["CallLimit"] = 300;
            }
            
            CompanyRow["TZ"] = txtTimeZone.Text;
            CompanyRow["WebInterfaceKey"] = txtWebInterfaceKey.Text;
            CompanyRow["AgentXMLLink"] = txtAgentXMLLink.Text;
            CompanyRow["DowngradeMobiles"] = chkDowngrademobiles.Checked;
            CompanyRow["FixnetMobileFree"] = chkFixnetMobilesFree.Checked;
            CompanyRow["NoPickupFkeys"] = chkNoPickupFkeys.Checked;
            CompanyRow["UseOverwriteExtension"] = chkUseroverwriteExtension.Checked;
            // The combo's position is stored, not an item value, so the item order defines the
            // saved number. Index 0 is the "none" case that OuterVisibleChange hides fields for.
            CompanyRow["OutSystemType"] = cmbOuterSystemType.SelectedIndex;
            CompanyRow["OutSystemPass"] = txtOuterPlandentPassword.Text;
            CompanyRow["OutSystemRemoteEnd"] = txtOuterPlandentRemoteEnd.Text;
            CompanyRow["OutSystemUser"] = txtOuterPlandentUser.Text;
            CompanyRow["ExternalCompanyId"] = txtExternalCompanyId.Text;

            // The cast expects the combo items to be elbeLix.Company objects. No selection stores
            // DBNull, which clears the parent link.
            elbeLix.Company co = (elbeLix.Company)radParentCompanyCombo.SelectedItem;
            if (co != null)
                CompanyRow["ParentCompany"] = co.Id;
            else
                CompanyRow["ParentCompany"] = DBNull.Value;

            // Input that does not parse stores 0 rather than keeping the previous line count.
            if (int.TryParse(txtnumberoflines.Text, out int numberoflines))
                CompanyRow["NumberOfLines"] = numberoflines;
            else
            {
                CompanyRow["NumberOfLines"] = 0;
            }

            CompanyRow["NoOutgoing"] = chkNoOutgoing.Checked;
            CompanyRow["HasChanges"] = chkChanges.Checked;
            CompanyRow["DisableDNDFromApps"] = chkDisableDNDFromApps.Checked;
            CompanyRow["ShowDNDandBusyonBLF"] = chkShowDNDandBusyonBLF.Checked;
            CompanyRow["IsMigrated"] = chkIsMigrated.Checked;
            CompanyRow["SendUsageWarningEmail"] = chkSendUsageWarningEmail.Checked;
            CompanyRow["NoSubscriptionUpdatesEmails"] = chkNoSubscriptionUpdatesEmails.Checked;
            CompanyRow["EnableCIDLocalToMobile"] = chkEnableCIDLocalToMobile.Checked;
            CompanyRow["EnableNameMobileToLocal"] = chkEnableNameMobileToLocal.Checked;
            CompanyRow["ShowMobileExtension"] = chkShowMobileExtension.Checked;
            CompanyRow["EnableChannelSpy"] = chkEnableChannelSpy.Checked;
            CompanyRow["LimitInboundLines"] = chkLimitInboundLines.Checked;
            CompanyRow["EnableMobileCIDEverywhere"] = chkEnableMobileCIDEverywhere.Checked;
            CompanyRow["ShowIncomingNumbersInStatistics"] = chkShowIncomingNumbersInStatistics.Checked;
            // The assignments above are already in CompanyRow when this check fails and returns
            // false. Only the foreign keys below, the calendar row and the pool row are left
            // unchanged.
            if (cmbEconomic.SelectedValue == null)
            {
                RadMessageBox.Show(Translations.Translation.GetTranslation("Economic System cannot be empty!"), cmbEconomic.SelectedText, MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                return false;
            }
            else
            {
                if (cmbEconomic.SelectedValue != null)
                {
                    CompanyRow["EconomicSystemID"] = cmbEconomic.SelectedValue;
                }

                // Each dropdown below follows the same rule: a null or non-positive value means
                // nothing is chosen and stores DBNull. A selected id of 5 is stored, while a
                // placeholder of 0 clears the column. The (int) casts require SelectedValue to be
                // a boxed int.
                if (radDropDownSubscriptionContract.SelectedValue != null && (int)radDropDownSubscriptionContract.SelectedValue > 0)
                {
                    CompanyRow["SubscriptionContractID"] = radDropDownSubscriptionContract.SelectedValue;
                }
                else
                {
                    CompanyRow["SubscriptionContractID"] = DBNull.Value;
                }

                if (radDropDownDiscount.SelectedValue != null && (int)radDropDownDiscount.SelectedValue > 0)
                {
                    CompanyRow["DiscountID"] = radDropDownDiscount.SelectedValue;
                }
                else
                {
                    CompanyRow["DiscountID"] = DBNull.Value;
                }

                if (radDropDownCallPrice.SelectedValue != null && (int)radDropDownCallPrice.SelectedValue > 0)
                {
                    CompanyRow["CallPricelistID"] = radDropDownCallPrice.SelectedValue;
                }
                else
                {
                    CompanyRow["CallPricelistID"] = DBNull.Value;
                }

                if (rddlDefaultDepartment.SelectedValue != null && (int)rddlDefaultDepartment.SelectedValue > 0)
                {
                    CompanyRow["DefaultDepartmentID"] = rddlDefaultDepartment.SelectedValue;
                }
                else
                {
                    CompanyRow["DefaultDepartmentID"] = DBNull.Value;
                }

                if (radDropDownCallRatesNationalPriceList.SelectedValue != null && (int)radDropDownCallRatesNationalPriceList.SelectedValue > 0)
                {
                    CompanyRow["CallRatesNational_PriceListID"] = radDropDownCallRatesNationalPriceList.SelectedValue;
                }
                else
                {
                    CompanyRow["CallRatesNational_PriceListID"] = DBNull.Value;
                }

                if (radDropDownCallRatesInternationalPriceList.SelectedValue != null && (int)radDropDownCallRatesInternationalPriceList.SelectedValue > 0)
                {
                    CompanyRow["CallSalesRatesInternational_PriceListID"] = radDropDownCallRatesInternationalPriceList.SelectedValue;
                }
                else
                {
                    CompanyRow["CallSalesRatesInternational_PriceListID"] = DBNull.Value;
                }

                // The SMS gateway price list only updates a row that already exists. No row is
                // created here, and a cleared selection leaves the old PriceListID in place.
                if (radDropDownSMSGatewayPriceLists.SelectedValue != null && (int)radDropDownSMSGatewayPriceLists.SelectedValue > 0 && SMSGatewayCompanyPriceListRow != null)
                {
                    SMSGatewayCompanyPriceListRow["PriceListID"] = (int)radDropDownSMSGatewayPriceLists.SelectedValue;
                }
            }

            // Calrow stays null for an inactive company, so no calendar data is written. An active
            // company with a non-"0" calendar tag reuses the first row or adds one with the
            // company and operator ids. With tag "0", an existing row is still updated so the
            // cleared type is saved, but no new row is created.
            DataRow Calrow = null;

            if (companyIsActive && cmbCalendar.SelectedItem.Tag.ToString() != "0")
            {
                if (dtCalendarCompany.Rows.Count > 0)
                {
                    Calrow = dtCalendarCompany.Rows[0];
                }
                else
                {
                    Calrow = dtCalendarCompany.Rows.Add();
                    Calrow["CompanyID"] = SelectedRowId;
                    Calrow["WLOperatorID"] = jalvoTra.Helper.loginResult.System.WLOperatorId;
                }
            }
            else if (companyIsActive && dtCalendarCompany.Rows.Count > 0)
            {
                Calrow = dtCalendarCompany.Rows[0];
            }

            if (Calrow != null)
            {
                Calrow["CalendarType"] = cmbCalendar.SelectedItem.Tag;
                Calrow["UserName"] = txtOutlookUser.Text;
                Calrow["ServerURL"] = txtOutlookServer.Text;
                Calrow["Password"] = txtOutlookPassword.Text;
                // Stamped on every save that touches the calendar row, even when no calendar field
                // changed.
                Calrow["LastUpdate"] = DateTime.Now;

                // Trimmed the same way BtnOfficeTestConnection_Click trims it, so the tested
                // tenant id and the saved one match.
                Calrow["TenantID"] = TextboxTenantID.Text.Trim();
            }


            // Only the first pool row is considered. Deleted rows are skipped, and rows whose
            // Closed is set (see rbRemovePool_Click) are neither validated nor written.
            if (dtPools.Rows.Count > 0)
            {
                if (dtPools.Rows[0].RowState != DataRowState.Deleted)
                {
                    string closed = dtPools.Rows[0].GetText("Closed");
                    if (string.IsNullOrWhiteSpace(closed))
                    {
                        // Compared against "" only, so a name made of spaces passes this check.
                        if (rtbPoolName.Text == "")
                        {
                            RadMessageBox.Show(Translations.Translation.GetTranslation("Name must be filled!"), Translations.Translation.GetTranslation("Invalid Pool Data"), MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                            return false;
                        }

                        // An admin email is required only when notifications are on. Any non-empty
                        // email is still checked for format below.
                        if (rcbSendNotifications.Checked && rtbAdminEmail.Text == "")
                        {
                            RadMessageBox.Show(Translations.Translation.GetTranslation("Administrator Email must be filled if Send Notifications is checked!"), Translations.Translation.GetTranslation("Invalid Pool Data"), MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                            return false;
                        }

                        if (rtbAdminEmail.Text != "")
                        {
                            if (!Helper.IsValidEmail(rtbAdminEmail.Text))
                            {
                                RadMessageBox.Show(Translations.Translation.GetTranslation("Invalid Email address!"), Translations.Translation.GetTranslation("Invalid Pool Data"), MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                                return false;
                            }
                        }

                        // Price and IncludeAllMobiles are set only when the pool is created in
                        // radPageView1_SelectedPageChanging and are not edited here.
                        dtPools.Rows[0]["Name"] = rtbPoolName.Text;
                        dtPools.Rows[0]["AdminEmail"] = rtbAdminEmail.Text;
                        dtPools.Rows[0]["SendNotifications"] = rcbSendNotifications.Checked;
                        dtPools.Rows[0]["StartDate"] = dtpStartDate.Value;
                    }
                }
            }


            // True tells the caller that every row assignment completed and the data can be saved.
            return true;
        }

        private void cmbCalendar_SelectedIndexChanged(object sender, PositionChangedEventArgs e)
        {
            // A tag that does not parse leaves the panels as they were. For a parsed type, at most
            // one of the three panels is visible, and any other calendar type hides all three.
            if (int.TryParse(cmbCalendar.SelectedItem.Tag.ToString(), out var calendarType))
            {
                var calType = (CalenderType)calendarType;

                var isGoogle = calType == CalenderType.GoogleAPI_V3;
                var isOutlook = calType == CalenderType.ExchangeAPI;
                var isOffice365 = calType == CalenderType.Office365;

                PanelGoogleTokens.Visible = isGoogle;
                PanelOutlook.Visible = isOutlook;
                PanelOffice365.Visible = isOffice365;
            }
        }

        private void BtnRequestTenantID_Click(object sender, EventArgs e)
        {
            // A null row means no template exists for this document type, so no mail can be built.
            DataRow row = Helper.GetErpDocument(EnumERPDocument.RequestOfficeSyncTenantEmail);
            if (row == null)
            {
                RadMessageBox.Show("No document template found, unable to generate email", "ERPDoc", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                return;
            }

            string emailFrom = row.GetText("EmailFrom").ToLower();
            string emailSubject = row.GetText("EmailSubject");
            string emailBody = row.GetText("EmailBody");

            // Only the <%CompanyName%> tag is replaced. The mail is addressed to the company's
            // Email column.
            emailBody = emailBody.ReplaceTagsToContent("<%CompanyName%>", CompanyRow.Field<string>("Name"));

            frmRadSendMail mail = new()
            {
                bodyHtml = emailBody,
                programname = "Office365 sync",
                Bcc = null,
                CC = null,
                From = emailFrom,
                Subject = emailSubject,
                To = CompanyRow.Field<string>("Email")
            };
            // Shown modally with RadMain.Instance as owner, so this handler waits until the mail
            // window closes.
            mail.ShowDialog(RadMain.Instance);
        }

        private void ClearBlacklistButton_Click(object sender, EventArgs e)
        {
            // The button is not re-enabled in this handler, so it stays disabled after one click.
            if (sender is RadButton button)
            {
                button.Enabled = false;
            }

            // Filters on Helper.company.Id, not SelectedRowId. Every matching row gets the same
            // LastUpdate timestamp. SaveDataTable is still called when no rows are found.
            DataTable dtBlacklist = MDIMain.GetDataTable($"SELECT * FROM CalendarEventChanges (NOLOCK) WHERE CompanyID = {Helper.company.Id}");

            if (dtBlacklist.Rows.Count > 0)
            {
                DateTime timestamp = DateTime.Now;

                foreach (DataRow row in dtBlacklist.Rows)
                {
                    row["LastUpdate"] = timestamp;
                }
            }

            MDIMain.SaveDataTable(dtBlacklist);
        }

        private async void btnTestConnection_Click(object sender, EventArgs e)
        {
            // Both test buttons are disabled so the Exchange and Office365 tests cannot overlap.
            // They are re-enabled only after a result has been shown.
            btnTestConnection.Enabled = false;
            this.BtnOfficeTestConnection.Enabled = false;

            // An unparseable tag falls back to default(CalendarType). This is a different enum
            // from the CalenderType used in cmbCalendar_SelectedIndexChanged, mapped by the same
            // integer.
            CalendarType calendarType = int.TryParse(cmbCalendar.SelectedItem.Tag.ToString(), out int parsedValue) ? (CalendarType)parsedValue : default(CalendarType);

            string userEmail = HttpUtility.UrlEncode(txtOutlookEventsLogin.Text);
            string username = HttpUtility.UrlEncode(txtOutlookUser.Text);
            string password = HttpUtility.UrlEncode(txtOutlookPassword.Text);

            // The tenant argument is null here, while BtnOfficeTestConnection_Click does the
            // reverse and passes only the login and tenant id.
            var result = await calendarClient.ValidateCalendar(
                calendarType,
                userEmail,
                txtOutlookServer.Text,
                username,
                password,
                null
            );

            // Only result.Success is used; the service's message is not shown.
            if (result.Success)
            {
                RadMessageBox.Show(Translations.Translation.GetTranslation("Managed to connect."), this.Text, MessageBoxButtons.OK, RadMessageIcon.Info);
            }
            else
            {
                RadMessageBox.Show(Translations.Translation.GetTranslation("Could not connect to exchange calendar."), this.Text, MessageBoxButtons.OK, RadMessageIcon.Info);
            }

            btnTestConnection.Enabled = true;
            this.BtnOfficeTestConnection.Enabled = true;
        }

        private async void BtnOfficeTestConnection_Click(object sender, EventArgs e)
        {
            btnTestConnection.Enabled = false;
            this.BtnOfficeTestConnection.Enabled = false;

            CalendarType calendarType = int.TryParse(cmbCalendar.SelectedItem.Tag.ToString(), out int parsedValue) ? (CalendarType)parsedValue : default(CalendarType);

            string userEmail = HttpUtility.UrlEncode(TextboxOfficeEventsLogin.Text);
            // Trimmed before encoding so leading or trailing spaces are not sent as encoded
            // characters.
            string tenantId = HttpUtility.UrlEncode(TextboxTenantID.Text.Trim());


            // Server, user and password are null for this check; only the events login and tenant
            // id are sent.
            var result = await calendarClient.ValidateCalendar(
                calendarType,
                userEmail,
                null,
                null,
                null,
                tenantId
            );

            if (result.Success)
            {
                RadMessageBox.Show(Translations.Translation.GetTranslation("Managed to connect."), this.Text, MessageBoxButtons.OK, RadMessageIcon.Info);
            }
            else
            {
                RadMessageBox.Show(Translations.Translation.GetTranslation("Could not connect to Office365 calendar."), this.Text, MessageBoxButtons.OK, RadMessageIcon.Info);
            }

            btnTestConnection.Enabled = true;
            this.BtnOfficeTestConnection.Enabled = true;
        }

        private void cmbOuterSystemType_SelectedIndexChanged(object sender, PositionChangedEventArgs e)
        {
            // Any index above 0 shows the credential fields.
            OuterVisibleChange(cmbOuterSystemType.SelectedIndex > 0, cmbOuterSystemType.SelectedIndex);
        }

        private void OuterVisibleChange(bool IsVisible, int index)
        {
            lblOuterPlandentPassword.Visible = IsVisible;
            // The remote-end fields appear only for index 1. For example, index 2 shows user and
            // password but hides remote end, and index 0 hides all six fields.
            lblOuterPlandentRemoteEnd.Visible = IsVisible && index == 1;
            lblOuterPlandentUser.Visible = IsVisible;
            txtOuterPlandentPassword.Visible = IsVisible;
            txtOuterPlandentRemoteEnd.Visible = IsVisible && index == 1;
            txtOuterPlandentUser.Visible = IsVisible;
        }

        private void radPageView1_SelectedPageChanging(object sender, RadPageViewCancelEventArgs e)
        {
            // The first time the pool tab is opened with no pool rows, a creation dialog is shown.
            // Cancelling it sets e.Cancel, so the user stays on the current page.
            if (e.Page == radPageViewPagePool)
            {
                if (dtPools.Rows.Count == 0)
                {
                    frmPoolsAddNew frmnew = new frmPoolsAddNew();
                    frmnew.toolTip1.SetToolTip(frmnew.rcbSendNotifications, Translations.Translation.GetTranslation("Send notifications when pool usage reaches 80%/100% of the total amount included."));
                    frmnew.toolTip1.SetToolTip(frmnew.rcbIncludeAllMobiles, Translations.Translation.GetTranslation("Include all company mobiles in the pool. No profile needed."));
                    if (frmnew.ShowDialog() == DialogResult.OK)
                    {
                        // Closed is left unset, so UpdateData treats this new pool as open and
                        // validates it on save. The fields are also copied into the tab's
                        // controls, which UpdateData reads back.
                        DataRow newRow = dtPools.NewRow();
                        newRow["CompanyID"] = Helper.company.Id;
                        newRow["Name"] = frmnew.rtbName.Text;
                        newRow["Price"] = frmnew.rsePrice.Text;
                        newRow["AdminEmail"] = frmnew.rtbAdminEmail.Text;
                        newRow["SendNotifications"] = frmnew.rcbSendNotifications.Checked;
                        newRow["IncludeAllMobiles"] = frmnew.rcbIncludeAllMobiles.Checked;
                        newRow["StartDate"] = frmnew.dtpStartDate.Value;
                        newRow["Created"] = DateTime.Now;
                        newRow["CreatedUser"] = Helper.loginResult.UserLogin;
                        dtPools.Rows.Add(newRow);
                        rtbPoolName.Text = frmnew.rtbName.Text;
                        rtbAdminEmail.Text = frmnew.rtbAdminEmail.Text;
                        rcbSendNotifications.Checked = frmnew.rcbSendNotifications.Checked;
                        dtpStartDate.Value = frmnew.dtpStartDate.Value;
                    }
                    else
                    {
                        e.Cancel = true;
                    }
                }
            }
        }

        private void rbRemovePool_Click(object sender, EventArgs e)
        {
            if (RadMessageBox.Show(Translations.Translation.GetTranslation("Are you sure you want to remove the pool?"), RadProgram.MdiChild.Text, MessageBoxButtons.YesNo, RadMessageIcon.Question) == DialogResult.Yes)
            {
                // Every dtPools row gets Closed set; none are deleted. Closed rows are skipped by
                // UpdateData, and the pool tab is disabled so it cannot be reopened during this
                // session.
                dtPools.AsEnumerable().ToList().ForEach(m => m["Closed"] = DateTime.Now);
                rtbPoolName.Text = "";
                rtbAdminEmail.Text = "";
                rcbSendNotifications.Checked = false;
                radPageView1.SelectedPage = radPageViewSetup;
                radPageViewPagePool.Enabled = false;
            }
        }

        private void radButton1_Click(object sender, EventArgs e)
        {
            this.radParentCompanyCombo.SetCompany(-1);
        }

        public override void OnFormClosed()
        {

            if (ViewModel != null)
            {
                ViewModel?.TryClose();
            }

            // Removes the form's handlers from the bootstrapper and the event sender. While
            // subscribed, those delegates keep a reference to the form after it closes.
            bootStrapper.ViewLoaded -= BootStrapperViewLoaded;

            if (EventSender != null)
            {
                this.EventSender.Unsubscribe(this);
            }
        }

        private async Task LoadAlmerenCerrillionAccessNumber()
        {
            // Runs only when Helper.WLOperatorID is 8. An empty AccessNumber leaves tbCerillion's
            // current text unchanged.
            if (Helper.WLOperatorID == 8)
            {

                var AccessNumberDTO = await erpClient.GetAdditionalCustomerNumber(Helper.CurrentCompany, ErpService.Contracts.Enums.AdditionalCustomerNumberType.CerillionAccessNumber);
                if (!string.IsNullOrEmpty(AccessNumberDTO.AccessNumber))
                {
                    tbCerillion.Text = AccessNumberDTO.AccessNumber;
                }
            }
        }
        private void cmbEconomic_SelectedValueChanged(object sender, EventArgs e)
        {
            // Skipped while IsLoading, so filling the combo during load does not change field
            // visibility. The cast requires SelectedValue to be an int.
            if (!IsLoading)
            {
                if (cmbEconomic.SelectedValue != null)
                {
                    int EconomicID = (int)cmbEconomic.SelectedValue;
                    SetCerillionFieldVisibility(EconomicID);
                }
            }
        }
        private void SetCerillionFieldVisibility(int economicID)
        {
            // The field is shown only when both conditions hold (operator 8 and economic id 74).
            // Any other combination hides it and clears its text, so a typed number is lost when
            // the economic system changes.
            if (Helper.WLOperatorID == 8
                && economicID == 74)
            {
                tbCerillion.Visible = true;
                lblCerillion.Visible = true;
                tbCerillion.ShowClearButton = true;
            }
            else
            {
                tbCerillion.Visible = false;
                lblCerillion.Visible = false;
                tbCerillion.Clear();
            }
        }

        /// <summary>
        /// The result is the service call's Success flag. A failed call is logged as a warning and
        /// returns false, without a message box.
        /// </summary>
        private async Task<bool> CheckCerillionAccessNumberExistInOtherCompany(int companyID, string accessNumber)
        {
            var dto = new CompanyAdditionalCustomerNumberDTO()
            {
                Company = companyID,
                AccessNumber = accessNumber,
                NumberType = ErpService.Contracts.Enums.AdditionalCustomerNumberType.CerillionAccessNumber
            };

            var result = await erpClient.CheckIfAdditionalCustomerNumberExistInOtherCompany(dto);
            if (!result.Success)
            {
                jalvoTra.Logger.Log.Warning(result.Message);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Uses Helper.CurrentCompany, not a parameter. A failure is logged as an error, its
        /// message is translated and shown, and false is returned.
        /// </summary>
        private async Task<bool> AddOrUpdateCerillionAccessNumber(string accessNumber)
        {
            var dto = new CompanyAdditionalCustomerNumberDTO()
            {
                Company = Helper.CurrentCompany,
                AccessNumber = accessNumber,
                NumberType = ErpService.Contracts.Enums.AdditionalCustomerNumberType.CerillionAccessNumber
            };

            var result = await erpClient.AddOrUpdateAdditionalCustomerNumber(dto);
            if (!result.Success)
            {
                jalvoTra.Logger.Log.Error(result.Message);
                RadMessageBox.Show(Translations.Translation.GetTranslation(result.Message), this.Text, MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Deletes the number for the given company id. A failure is reported the same way as in
        /// AddOrUpdateCerillionAccessNumber.
        /// </summary>
        private async Task<bool> ClearCerillionAccessNumber(int companyID)
        {
            var result = await erpClient.DeleteAdditionalCustomerNumber(companyID, ErpService.Contracts.Enums.AdditionalCustomerNumberType.CerillionAccessNumber);
            if (!result.Success)
            {
                jalvoTra.Logger.Log.Error(result.Message);
                RadMessageBox.Show(Translations.Translation.GetTranslation(result.Message), this.Text, MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                return false;
            }
            return true;
        }

        private void ValidateTenantFunctions()
        {
            // BrowseGraphAccess only controls whether the Graph tab is visible. EditGraphAccess
            // controls both Graph buttons and whether the tenant and invite fields can be edited.
            // The Teams sync dropdown depends on EditTeamAutomaticStartState.
            radPageViewGraph.Item.Visibility = Helper.ValidateEmployeeFunction(EmployeeFunctions.BrowseGraphAccess) ? ElementVisibility.Visible : ElementVisibility.Hidden;
            radBtnGraphInvite.Enabled = Helper.ValidateEmployeeFunction(EmployeeFunctions.EditGraphAccess);
            radBtnGraphRequest.Enabled = Helper.ValidateEmployeeFunction(EmployeeFunctions.EditGraphAccess);
            radTextGraphTenant.ReadOnly = !Helper.ValidateEmployeeFunction(EmployeeFunctions.EditGraphAccess);
            radTextTenantInviteEmail.ReadOnly = !Helper.ValidateEmployeeFunction(EmployeeFunctions.EditGraphAccess);
            
            radDropTeamsSyncType.ReadOnly = !Helper.ValidateEmployeeFunction(EmployeeFunctions.EditTeamAutomaticStartState);
        }

        private async Task RemoveTenant(int companyId)
        {
            // The permission is checked before the service call, so without it nothing is sent.
            if (!Helper.ValidateEmployeeFunction(EmployeeFunctions.DeleteGraphAccess))
            {
                RadMessageBox.Show(this, "You are not allowed to delete Tenants.", "Access denied", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                return;
            }

            var response = await companyTenantClient.RemoveTenant(companyId);
            if (response.Success)
            {
                // On success, the tenant text, the cached companyTenant and the request button
                // label are reset to the no-tenant state.
                radTextGraphTenant.Text = "";
                companyTenant = null;
                radBtnGraphRequest.Text = Translations.Translation.GetTranslation("Request Tenant Id");
            }
            else
            {
                // A failed response with no errors shows nothing to the user.
                if (response.Errors.Any())
                {
                    RadMessageBox.Show(this, string.Join(Environment.NewLine, response.Errors.Select(e => e.Message)), "Error", MessageBoxButtons.OK, RadMessageIcon.Error);
                }
            }
        }
    }
}
