/*
 * Event handlers for a company form. They check a typed CVR number against other companies,
 * resolve addresses and country codes, switch fields to NNE data, open or close the company in the
 * database, and send the customer to e-conomic. CVR entry runs from TextChanged, which calls
 * validateCVR once eight new characters are typed, to Leave, which warns while the shared
 * cvrValidated flag is false. Address validation goes through UpdateAddressCodes, which uses
 * GetCountryCode and writes the street and municipality codes back into CompanyRow. The CVR and
 * NNE handlers check finishedLoading, so filling the form during load triggers no lookups.
 */
using System;
using System.Data;
using System.Windows.Forms;
using jalvoTra;
using System.Linq;
using System.Threading.Tasks;
using jalvano.Dialogs;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using ErpDTO = ErpService.Contracts.DTO;
using SalesPriceSystemContracts = SalesPricesSystem.Contracts;
using elbeLix;
using ApiClients.CountryAddressAPI;
using ApiClients.NumberCentralAPI;
using CommonDTO;
using ErpService.Contracts.DTO;

namespace jalvano
{
    /// <summary>
    /// Summary description for frmCompany.
    /// </summary>
    public partial class frmCompany : mdiChild
    {
        private async void txtCVR_TextChanged(object sender, EventArgs e)
        {
            // Does nothing until the form has finished loading, so setting the text while
            // populating the form starts no validation.
            if (sender is RadTextBox cvrTextBox && finishedLoading)
            {
                // The flag is reset on every edit and only becomes true when validateCVR runs and
                // returns true. It stays false for any length other than 8, and when the text
                // matches the stored CVR.
                cvrValidated = false;
                string cvr = cvrTextBox.Text;
                if (cvr.Length == 8)
                {
                    // No lookup runs when the eight characters equal the CVR already on the
                    // company row.
                    if (CompanyRow.Field<string>("CVR") != cvr)
                    {
                        // The flag is assigned only after the duplicate query and any NNE load
                        // finish, so a Leave that fires before then still sees false.
                        cvrValidated = await validateCVR();
                    }
                }
            }
        }

        private void txtCVR_Leave(object sender, EventArgs e)
        {
            // Warns whenever the latest edit did not end in a successful validateCVR call,
            // including when the box was cleared or left at another length.
            if (!cvrValidated)
            {
                RadMessageBox.Show(Translations.Translation.GetTranslation("Could not resolve company based on company name, cvr or phonenumber."),
                    Text, MessageBoxButtons.OK, RadMessageIcon.Exclamation);
            }
        }

        /// <summary>
        /// Skipped when the street is empty. A blank postal code or country is passed as null
        /// rather than an empty string. If the selection form returns null, nothing on the form or
        /// row changes.
        /// </summary>
        private async Task UpdateAddressCodes()
        {
            if (!String.IsNullOrEmpty(txtStreet.Text))
            {
                string postalcode = !string.IsNullOrWhiteSpace(txtPostalCode.Text) ? txtPostalCode.Text : null;
                string countrycode = !string.IsNullOrWhiteSpace(txtCountry.Text) ? GetCountryCode(txtCountry.Text) : null;

                var countryAddress = new CPRPostdistrikt.CountryAddress(countryAddressClient);
                AddressDTO foundaddress = await countryAddress.ShowAddressSelectionForm(txtStreet.Text, countrycode, postalcode);

                if (foundaddress != null)
                {
                    txtStreet.Text = foundaddress.VejAdrNavn;
                    txtPostalCode.Text = foundaddress.PostNr;
                    txtDistrict.Text = foundaddress.PostDistTxt;
                    // A missing code leaves its side empty, so VejKod 12 and KomKod 101 show "12 -
                    // 101", while a null VejKod shows " - 101".
                    txtStreetAndMunicipalityCode.Text = foundaddress.VejKod?.ToString() + " - " + foundaddress.KomKod?.ToString();

                    // The codes are written straight into the data row. They are not kept only in
                    // the display text box.
                    CompanyRow["StreetCode"] = foundaddress.VejKod?.ToString();
                    CompanyRow["MunicipalityCode"] = foundaddress.KomKod?.ToString();
                }
            }
        }

        /// <summary>
        /// Returns an empty string for blank input, and null when the query finds no row, because
        /// FirstOrDefault runs on an empty sequence. Input longer than two characters is treated as
        /// a country name and first translated to English. Two characters or fewer are treated as
        /// an ISO2 code, so "DK" is matched against the ISO2Code column directly.
        /// </summary>
        private string GetCountryCode(string countryname)
        {
            string id = "";
            if (!string.IsNullOrWhiteSpace(countryname))
            {
                countryname = countryname.Trim();
                string sql;
                if (countryname.Length > 2)
                {
                    countryname = Helper.GetCountryNameTranslation("en", countryname);
                    sql = "SELECT DISTINCT ISO2Code from CountryCodes with (nolock) where Name = @countryname";
                }
                else
                {
                    sql = "SELECT DISTINCT ISO2Code from CountryCodes with (nolock) where ISO2Code = @countryname";
                }

                // The country value is sent as a SQL parameter, not concatenated into the
                // statement.
                EnumerableRowCollection<DataRow> CountryCodes = MDIMain.GetDataTable(sql, "@countryname", countryname).AsEnumerable();
                // Only the first matching code is used when several rows come back.
                string result = CountryCodes.Select(i2c => Helper.GetText(i2c, "ISO2Code")).FirstOrDefault();
                id = result;
            }
            return id;
        }

        /// <summary>
        /// Enter moves focus to a label, which takes focus off the CVR box and so runs its Leave
        /// warning.
        /// </summary>
        private void TxtCVR_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                Label1.Focus();
            }
        }

        /// <summary>
        /// Returns false only when a duplicate is rejected, which also clears the box, or when
        /// LoadNNEData returns false. Blank text, or text of nine or more characters after
        /// trimming, skips every check and returns true. The query finds other companies with the
        /// same CVR. Operator 1 sees matches from every operator, and any other operator sees only
        /// its own companies.
        /// </summary>
        private async Task<bool> validateCVR()
        {
            if (!string.IsNullOrWhiteSpace(txtCVR.Text) && txtCVR.Text.Trim().Length < 9)
            {
                var sql = "SELECT c.Id, c.cvr, c.Name, c.Closed " +
                    "FROM companies c (NOLOCK) WHERE c.cvr = @cvr and c.Id <> @companyid " +
                    "AND (WLOperatorID = @wloperatorid or @wloperatorid = 1)";

                var dtCvr = MDIMain.GetDataTable(sql,
                    "@cvr", "@companyid", "@wloperatorid",
                    txtCVR.Text.Trim(), Helper.GetInt(CompanyRow, "ID"), Helper.loginResult.System.WLOperatorId);

                // Any row here means the CVR is already used by a different company.
                if (dtCvr.Rows.Count > 0)
                {
                    //This will preserve previous behaviour for sales employees.
                    if (Helper.loginResult.System.WLOperatorId == 1)
                    {
                        // Builds one line per duplicate, for example "company: X, closed: no", or
                        // the closing date in short date format when the company is closed.
                        string info = "";
                        foreach (DataRow row in dtCvr.Rows)
                        {
                            var infoName = row.Field<string>("Name");
                            var infoClosed = !row.Field<DateTime?>("Closed").HasValue
                                ? Translations.Translation.GetTranslation("no")
                                : row.Field<DateTime?>("Closed").Value.ToString("d");

                            info += Translations.Translation.GetTranslation("company") + ": " + infoName
                                + ", " + Translations.Translation.GetTranslation("closed")
                                + ": " + infoClosed + Environment.NewLine;
                        }

                        string sameCvr = Translations.Translation.GetTranslation("There is another company with the same CVR number!");
                        string sureToContinue = Translations.Translation.GetTranslation("Are you sure you want to continue?");
                        DialogResult dialogResult = RadMessageBox.Show(sameCvr + Environment.NewLine + info + sureToContinue,
                            Text, MessageBoxButtons.YesNo, RadMessageIcon.Exclamation);
                        // Answering Yes keeps the duplicate CVR and falls through to the optional
                        // NNE load.
                        if (dialogResult == DialogResult.No)
                        {
                            // Clearing the text raises TextChanged again, which resets
                            // cvrValidated to false and skips validation because the length is now
                            // 0.
                            txtCVR.Text = string.Empty;
                            return false;
                        }
                    }
                    else
                    {
                        // Non-1 operators get no option to keep a duplicate CVR.
                        RadMessageBox.Show(Translations.Translation.GetTranslation("There is another company with the same CVR number!"),
                            Text, MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                        txtCVR.Text = string.Empty;
                        return false;
                    }
                }
                // With NNE data enabled, the result of loading that data decides whether the CVR
                // counts as validated.
                if (chkNNEData.Checked)
                {
                    return await LoadNNEData(null);
                }
            }
            return true;
        }

        /// <summary>
        /// Postal code and district become read-only while NNE data is used and editable again when
        /// it is unchecked. Data is loaded only on checking, and only after the form has loaded.
        /// </summary>
        private async void chkNNEData_CheckStateChanged(object sender, EventArgs e)
        {
            var useNNE = (sender as RadCheckBox).Checked;
            txtPostalCode.ReadOnly = useNNE;
            txtDistrict.ReadOnly = useNNE;

            if (useNNE && finishedLoading)
            {
                await LoadNNEData(null);
            }
        }

        private void btnClearSalesman_Click(object sender, EventArgs e)
        {
            rCmbSalesMan.SelectedItem = null;
        }

        private async void btnOpenCompany_Click(object sender, EventArgs e)
        {
            if (RadMessageBox.Show(Translations.Translation.GetTranslation("Open company") + "?", Text, MessageBoxButtons.YesNo, RadMessageIcon.Question) == DialogResult.Yes)
            {
                // Reopening clears the closed date and marks the company active. The form is then
                // reloaded, so the buttons, the active checkbox and the title reflect the
                // database.
                MDIMain.ExecuteNonQuery("UPDATE companies SET closed = null, isActive = 1 WHERE Id = @companyid", "@companyid",
                    Helper.GetInt(CompanyRow, "Id"));

                RadMain.Instance.RefreshCompanyCombo();

                LoadData();
                // CompanyRow is pointed at the first row of the reloaded table, so the following
                // calls read the reopened values.
                CompanyRow = dtCompany.Rows[0];
                AdjustClosedOpenButton();
                Helper.SetCheckBox(chkActive, CompanyRow, "isActive");
                setTitle(txtName.Text);

                int companyID = Helper.GetInt(CompanyRow, "Id");
                await UpdateCompanyRoleNode(companyID);
            }
        }

        private async void btnClose_Click(object sender, EventArgs e)
        {
            if (RadMessageBox.Show(Translations.Translation.GetTranslation("Close company") + "?", Text, MessageBoxButtons.YesNo, RadMessageIcon.Question) == DialogResult.Yes)
            {
                // The dialog asks for the date services close and defaults to the current time.
                frmSelectDate frmSelDate = new frmSelectDate(
                        Translations.Translation.GetTranslation("Company"),
                        Translations.Translation.GetTranslation("Date to close company services"),
                        DateTime.Now
                    );

                if (frmSelDate.ShowDialog() == DialogResult.OK)
                {

                    int companyID = Helper.GetInt(CompanyRow, "Id");

                    // The date is sent as a year-month-day string, and the stored procedure
                    // receives the current user's login alongside the company id.
                    MDIMain.ExecuteNonQuery("EXEC [CloseCompanyAndServices] @companyid, @closedate, @login",
                        "@companyid", "@closedate", "@login",
                        companyID, frmSelDate.rdtpDate.Value.ToString("yyyy-MM-dd"), Helper.loginResult.UserLogin.Login);

                    // Both async steps finish before the form closes. A failed number release only
                    // shows a message and does not stop the close.
                    await UpdateCompanyRoleNode(companyID);
                    await UnreserveCompanyNumbers(companyID);

                    HasChanges = false;
                    Close();
                    Helper.RefreshAllWindows(this);
                    RadMain.Instance.RefreshCompanyCombo();
                }
            }
        }

        /// <summary>
        /// Success returns silently. Failure shows a plain message box and lets the caller
        /// continue.
        /// </summary>
        private async Task UnreserveCompanyNumbers(int CompanyID)
        {
            var res = await numberClient.ReleaseAllNumbersForCompany(CompanyID);
            if (res.Success)
            {
                return;
            }
            MessageBox.Show("Reserved numbers on company could not be released, please contact development");
        }

        private void btnSetSystemTimeZone_Click(object sender, EventArgs e)
        {
            cmbTimeZones.SelectedValue = GetCurrentTimeZoneId();
        }

        /// <summary>
        /// Matches the machine's time zone to a TimeZoneInfo by standard name, then finds its row
        /// in dtTimeZones by Identifier. Returns 0 when either lookup fails or the ID does not
        /// parse as an int.
        /// </summary>
        private int GetCurrentTimeZoneId()
        {
            int id = 0;

            TimeZoneInfo sysTimeZone = TimeZoneInfo.GetSystemTimeZones().FirstOrDefault(p => p.StandardName == TimeZone.CurrentTimeZone.StandardName);
            if (sysTimeZone == null)
            {
                return id;
            }

            // The zone id is placed inside single quotes in the DataTable filter expression.
            DataRow[] EmployeeRow = dtTimeZones.Select("Identifier = '" + sysTimeZone.Id + "'");
            if (EmployeeRow.Count() > 0)
            {
                int.TryParse(EmployeeRow[0]["ID"].ToString(), out id);
            }

            return id;
        }

        private async void BtnCreateCompanyInEconomic_Click(object sender, EventArgs e)
        {
            var companyId = Helper.GetInt(CompanyRow, "Id");
            // An id of -1 marks an unsaved company. Pending edits are rejected too, since only the
            // company id is passed to the integration after validation.
            if (companyId == -1 || HasChanges)
            {
                RadMessageBox.Show(Translations.Translation.GetTranslation("Customer must be saved first."),
                    Text, MessageBoxButtons.OK, RadMessageIcon.Info);
                return;
            }

            var economicIntegration = new EconomicIntegration();
            // Validation reads the in-memory row. Any errors are shown in a dialog and stop the
            // upload.
            var validationErrors = economicIntegration.ValidateCustomerDetails(CompanyRow);
            if (validationErrors.Any()) {

                jalvoTra.Logger.Log.Warning("E-conomic data validation error.");
                var errorDialog = new ErrorDialog(validationErrors, $"{Translations.Translation.GetTranslation("E-conomic data validation")} - {Text}");
                errorDialog.ShowDialog();
                return;
            }

            var response = await economicIntegration.SaveCustomerDetailsToEconomic(companyId);

            if (response.Success)
            {
                RadMessageBox.Show(Translations.Translation.GetTranslation("Customer has now been created/updated in e-conomic."),
                    Text, MessageBoxButtons.OK, RadMessageIcon.Info);
            }
            else
            {
                string errorMessage = Translations.Translation.GetTranslation("Could not save customer in e-conomic.");
                // The first error message the service returns replaces the generic text and is
                // passed through translation.
                if (response.Errors.Any())
                {
                    errorMessage = Translations.Translation.GetTranslation(response.Errors.First().Message);
                }
                RadMessageBox.Show(errorMessage, $"{Translations.Translation.GetTranslation("Error")} - {Text}",
                    MessageBoxButtons.OK, RadMessageIcon.Error);
            }
        }

        private void btnClearCompanyChain_Click(object sender, EventArgs e)
        {
            cmbCompanyChain.SelectedItem = null;
        }

        private void btnClearCompanyGroup_Click(object sender, EventArgs e)
        {
            cmbCompanyGroup.SelectedItem = null;
        }

        private void CmbInfosecAgreementType_SelectedIndexChanged(object sender, Telerik.WinControls.UI.Data.PositionChangedEventArgs e)
        {
            // Acts only when the selected value is null or an int; other value types leave the
            // controls unchanged.
            if (cmbInfosecAgreementType.SelectedValue == null || 
                cmbInfosecAgreementType.SelectedValue.GetType() == typeof(int))
            {
                var val = (int?)cmbInfosecAgreementType.SelectedValue;
                var agreementType = val.HasValue ? (ErpService.Contracts.Enums.InfosecAgreementTypes?)val.GetValueOrDefault() : null;
                // Only NotRelevant disables the five controls. A null selection gives a null type,
                // which is not equal to NotRelevant, so the controls stay enabled.
                dtpInfosecITRevisionResultSent.Enabled = dtpInfosecSupplierAudit.Enabled =
                    dtpInfosecDataProtectionDate.Enabled = chkInfosecDataProcessor.Enabled =
                    chkInfosecDataController.Enabled = agreementType != ErpService.Contracts.Enums.InfosecAgreementTypes.NotRelevant;
            }
        }

        /// <summary>
        /// e.Cancel is never set, so the address lookup never blocks focus from leaving the field.
        /// </summary>
        private async void Address_Validate(object sender, System.ComponentModel.CancelEventArgs e)
        {
            await UpdateAddressCodes();
        }

        private void btnClearCoSalesman_Click(object sender, EventArgs e)
        {
            rCmbCoSalesman.SelectedItem = null;
        }

        private void TransferCheckBox_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            // The transfer group box is shown exactly while the checkbox is checked.
            TransferGroupBox.Visible = TransferCheckBox.Checked;
        }

        protected override void Dispose(bool disposing)
        {
            // The designer components container is disposed only on explicit disposal, not from a
            // finalizer.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
