/*
 * Lets the user choose a company or all companies, an economic system, a period and a set of
 * billing services, then runs one stored procedure per matching job row to generate invoice data.
 * Load reads the operator's job rows into _economicsJobServiceItems, and those rows decide which
 * service checkboxes are enabled and which procedures run, ordered by Sort. Shown fills the batch
 * type list, translates the labels and loads the operator's invoice texts. Only after that does
 * _checkRow let date and batch type changes rewrite the title and text boxes. Prepaid and postpaid
 * master checkboxes cascade onto their groups, while developer checkboxes clear both masters and
 * are limited to one selected company.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using jalvoTra;
using elbeLix;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using jalvano.Classes;
using Translations;

namespace jalvano
{
    public partial class frmCreateInvoices : mdiChild
    {
        /// <summary>
        /// Job rows configured for the logged-in operator; a service checkbox is enabled only if at
        /// least one row carries its service id, and each matching row becomes one procedure call.
        /// </summary>
        private EconomicsJobServiceItem[] _economicsJobServiceItems;
        private DataSet ds = null;
        private DataSet dsCombos = null;
        private DataTable dt = null;

        /// <summary>
        /// Groupings used by the master-checkbox cascades and by IsAllowedDeveloperProcedure; they
        /// must be built in Load before Shown toggles any master checkbox.
        /// </summary>
        private List<RadCheckBox> prePaidCheckBoxes;
        private List<RadCheckBox> postPaidCheckBoxes;
        private List<RadCheckBox> developerCheckBoxes;
        /// <summary>
        /// Stays false until LoadInvoiceText has read the operator texts, so date and batch type
        /// events raised during Load and Shown do not call SetInvoiceText before _dtInvoicetExt
        /// exists.
        /// </summary>
        bool _checkRow;
        /// <summary>
        /// Holds the operator's invoice text row; it may be empty, which the Is* properties guard
        /// against.
        /// </summary>
        private DataTable _dtInvoicetExt;
        /// <summary>
        /// Period date last passed to SetInvoiceText; the text helpers substitute it into
        /// placeholders.
        /// </summary>
        private DateTime _dateSelected;

        public frmCreateInvoices()
        {
            InitializeComponent();
        }

        #region New record has been changed flag...
        /// <summary>
        /// The getter always reports false, so this form never shows as having unsaved edits; the
        /// setter still forwards to the base class.
        /// </summary>
        public override bool HasChanges
        {
            get
            {
                return false;
            }
            set
            {
                base.HasChanges = value;
            }
        }
        #endregion

        /// <summary>
        /// Load order matters: LoadData must fill _economicsJobServiceItems and dsCombos before
        /// anything reads them, and InitializeVariables must build the checkbox lists before
        /// DeveloperAccess iterates developerCheckBoxes.
        /// </summary>
        private void frmCreateInvoices_Load(object sender, EventArgs e)
        {
            this.LoadData();
            InitializeVariables();
            // Defaults the period to the first day of the current month; the ValueChanged handler
            // runs here but does nothing else while _checkRow is false.
            rDtpPeriodStart.Value = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            var dtEconomicsSystem = dsCombos.Tables["EconomicSystems"];
            rDdlEconomicSystem.DataSource = dtEconomicsSystem;
            rDdlEconomicSystem.ValueMember = "ID";
            rDdlEconomicSystem.DisplayMember = "Name";
            rChkAllCompanies.Checked = false;
            rCmbCompany.Enabled = true;
            Helper.LoadCompanyCombo(rCmbCompany);
            rCmbCompany.SetCompany(-1);
            // Developer checkboxes are shown only to employees with the developer programming
            // function and are hidden otherwise.
            DeveloperAccess(Helper.ValidateEmployeeFunction(jalvoTra.EmployeeFunctions.DeveloperProgramming));
        }

        void InitializeVariables()
        {
            prePaidCheckBoxes = new List<RadCheckBox>();
            prePaidCheckBoxes.Add(rChkSipExtensions);
            prePaidCheckBoxes.Add(rChkDDI);
            prePaidCheckBoxes.Add(rChkFax);
            prePaidCheckBoxes.Add(rChkFinancials);
            prePaidCheckBoxes.Add(rChkDravilor);
            prePaidCheckBoxes.Add(rChkTurboTracker);
            prePaidCheckBoxes.Add(rChkCommissionFixed);

            postPaidCheckBoxes = new List<RadCheckBox>();
            postPaidCheckBoxes.Add(rChkCommissionUsage);
            postPaidCheckBoxes.Add(rChkMobileCDR);
            postPaidCheckBoxes.Add(rChkFixnetCDR);
            postPaidCheckBoxes.Add(rChkSMSGateway);

            developerCheckBoxes = new List<RadCheckBox>();
            developerCheckBoxes.Add(rChkZenranixData);
            developerCheckBoxes.Add(rChkDeveloperMobileCDR);
        }

        /// <summary>
        /// In both branches the boxes end up unchecked; when hidden they are also disabled, so
        /// IsCheckedAndEnabled can never add their services.
        /// </summary>
        private void DeveloperAccess(bool enableDeveloperFeatures)
        {
            if (enableDeveloperFeatures)
            {
                foreach (var checkBox in developerCheckBoxes)
                {
                    checkBox.Visible = true;
                    checkBox.Enabled = true;
                    checkBox.Checked = false;
                }
            }
            else
            {
                foreach (var checkBox in developerCheckBoxes)
                {
                    checkBox.Checked = false;
                    checkBox.Enabled = false;
                    checkBox.Visible = false;
                }
            }
        }

        /// <summary>
        /// Fills the economic systems table for the drop-down and the job service rows, both
        /// restricted to the logged-in operator's id.
        /// </summary>
        private void LoadData()
        {
            this.ds = MDIMain.GetCompany(Program.ID, SelectedRowId, true);
            var loadTables = new[] {"EconomicSystems"};
            var loadSql = new[] {
                $"SELECT ID, WLOperatorID, Name FROM PBXCommon.dbo.EconomicSystems (nolock) WHERE WLOPeratorID = {Helper.loginResult.System.WLOperatorId} order by ID"
            };
            this.dsCombos = MDIMain.GetDataset(loadTables, loadSql);
            _economicsJobServiceItems = GetEconomicsJobServiceItems();
        }

        /// <summary>
        /// Joins the operator's sort rows to their job services, one item per sort row, so a single
        /// service id can yield several procedure calls.
        /// </summary>
        private EconomicsJobServiceItem[] GetEconomicsJobServiceItems()
        {
            const string query = @"
                SELECT s.Name, 
                       s.EconomicsJobServiceID, 
                       s.ID AS EconomicJobWLSortID, 
                       s.Sort, 
                       s.LineType, 
                       j.SPName
                FROM EconomicsJobWLSort s
                INNER JOIN EconomicsJobServices j on j.ID = s.EconomicsJobServiceID 
                WHERE WLOperatorID = {0}";
            var formattedStatement = string.Format(query, Helper.loginResult.System.WLOperatorId);
            var ejsDataTable = MDIMain.GetDataTable(formattedStatement);
            // A direct cast of a DBNull value to int or string throws, so any NULL in these mapped
            // columns stops the load.
            var result = ejsDataTable.AsEnumerable().Select(line => new EconomicsJobServiceItem()
            {
                EconomicsJobServiceID = (int)line["EconomicsJobServiceID"],
                EconomicJobWLSortID = (int)line["EconomicJobWLSortID"],
                Sort = (int)line["Sort"],
                SPName = (string)line["SPName"],
                LineType = (string)line["LineType"]
            }).ToArray();

            return result;
        }

        /// <summary>
        /// Setting SelectedValue to 1 runs the batch type handler, which enables both groups and
        /// checks both masters; DisableUnavailableCheckboxes then resets every non-developer box to
        /// whether its service is configured.
        /// </summary>
        private void frmCreateInvoices_Shown(object sender, EventArgs e)
        {
            RadListDataItem selected = new RadListDataItem(Translation.GetTranslation("Monthly"), 1);
            rDdlBatchType.Items.Add(selected);
            selected = new RadListDataItem(Translation.GetTranslation("Quarterly"), 2);
            rDdlBatchType.Items.Add(selected);
            rDdlBatchType.SelectedValue = 1;
            rChkAllCompanies.Text = Translation.GetTranslation("Include All Companies");
            rCmbCompany.Text = Translation.GetTranslation("Choose Company");
            rLblPeriod.Text = Translation.GetTranslation("Period");
            rLblNofMonths.Text = Translation.GetTranslation("Number of Months");
            rChkCommissionFixed.Text = Translation.GetTranslation("CommissionFixed");
            rChkCommissionUsage.Text = Translation.GetTranslation("CommissionUsage");
            rChkFixnetCDR.Text = Translation.GetTranslation("FixnetCDR");
            rChkMobileCDR.Text = Translation.GetTranslation("MobileCDR");
            rChkSipExtensions.Text = Translation.GetTranslation("SIPExtensions");
            rChkDDI.Text = Translation.GetTranslation("DDI");
            rChkFax.Text = Translation.GetTranslation("Faxes");
            rChkFinancials.Text = Translation.GetTranslation("Financials");
            rChkDravilor.Text = Translation.GetTranslation("Dravilor");
            rChkSMSGateway.Text = Translation.GetTranslation("SMSGateway");
            rChkTurboTracker.Text = Translation.GetTranslation("TurboTracker");
            rLblHeading.Text = Translation.GetTranslation("Invoice Header Text");
            rLblTextLine1.Text = Translation.GetTranslation("Invoice Text") + " 1";
            rLblTextLine2.Text = Translation.GetTranslation("Invoice Text") + " 2";
            rLblPeriodTitle.Text = Translation.GetTranslation("Period Text");
            rBtnExecute.Text = Translation.GetTranslation("Execute Batch");
            this.TranslateNow();
            DisableUnavailableCheckboxes();
            // Runs last because it reads the batch type and period set above and is what finally
            // sets _checkRow.
            LoadInvoiceText();
        }

        /// <summary>
        /// TextType "1" gives the monthly title with month and year; any other value gives a
        /// translated quarter label followed by the year.
        /// </summary>
        string GetInvoiceTitle(DateTime dtPeriod, string TextType)
        {
            string result = string.Empty;
            if (TextType == "1")
            {
                result = String.Format(
                    "{0} {1} {2}/{3}", Translation.GetTranslation("Calls2"), Translation.GetTranslation("Month"), dtPeriod.Month, dtPeriod.Year);
            }
            else
            {
                string temp = string.Empty;
                // Maps months 1 to 12 onto quarters 1 to 4; for month 8, (8 - 1) / 3 = 2 with
                // integer division, plus 1 gives quarter 3.
                int thisQuarter = ((dtPeriod.Month - 1) / 3) + 1;
                switch (thisQuarter)
                {
                    case 1: temp = "1. Quarter"; break;
                    case 2: temp = "2. Quarter"; break;
                    case 3: temp = "3. Quarter"; break;
                    case 4: temp = "4. Quarter"; break;
                }
                result = Translation.GetTranslation(temp) + " " + dtPeriod.Year;
            }
            return result;
        }

        private void rDtpPeriodStart_ValueChanged(object sender, EventArgs e)
        {
            // Snaps any picked date to day 1 of its month. Assigning Value raises ValueChanged
            // again, but that call finds the date already on day 1 and leaves it unchanged.
            rDtpPeriodStart.Value = new DateTime(rDtpPeriodStart.Value.Year, rDtpPeriodStart.Value.Month, 1);
            if (_checkRow)
                SetInvoiceText((int)rDdlBatchType.SelectedValue, rDtpPeriodStart.Value);
        }

        /// <summary>
        /// Turning the developer box on clears both master checkboxes. The postpaid cascade that
        /// follows runs SetCheckBoxPostPaid, which unchecks this very box, so the next line puts
        /// back the state the user chose.
        /// </summary>
        private void rChkDeveloperMobileCDR_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            DisableNonDeveloperCheckBoxes(args.ToggleState);
            rChkDeveloperMobileCDR.ToggleState = args.ToggleState;
        }

        /// <summary>
        /// Same pattern as the developer mobile handler: clearing the masters first, then
        /// reasserting this box's own state after the cascades have run.
        /// </summary>
        private void rChkZenranixData_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            DisableNonDeveloperCheckBoxes(args.ToggleState);
            rChkZenranixData.ToggleState = args.ToggleState;
        }

        /// <summary>
        /// Only the On state acts; turning a developer box off leaves the master checkboxes as they
        /// are.
        /// </summary>
        private void DisableNonDeveloperCheckBoxes(Telerik.WinControls.Enumerations.ToggleState toggleState)
        {
            if (toggleState == Telerik.WinControls.Enumerations.ToggleState.On)
            {
                rChbPostpaid.ToggleState = Telerik.WinControls.Enumerations.ToggleState.Off;
                rChbPrepaid.ToggleState = Telerik.WinControls.Enumerations.ToggleState.Off;
            }
        }

        /// <summary>
        /// With all companies included, the company combo is disabled and the execute step sends a
        /// Null company id.
        /// </summary>
        private void rChkAllCompanies_ToggleStateChanged(object sender, Telerik.WinControls.UI.StateChangedEventArgs args)
        {
            this.rCmbCompany.Enabled = !rChkAllCompanies.Checked;
        }

        /// <summary>
        /// Value 1 is Monthly and 2 is Quarterly, as added in Shown. When the batch type changes
        /// after start-up, the invoice texts are rebuilt for the new type before the checkbox
        /// layout is adjusted.
        /// </summary>
        private void rDdlBatchType_SelectedIndexChanged(object sender, Telerik.WinControls.UI.Data.PositionChangedEventArgs e)
        {
            if (_checkRow)
                SetInvoiceText((int)rDdlBatchType.SelectedValue, rDtpPeriodStart.Value);
            if (rDdlBatchType.SelectedValue.ToString() == "1")
            {
                // Monthly: Turbo Tracker is re-enabled and checked only if its service is
                // configured. The months spinner is set to 1, although Execute passes 0 months for
                // monthly batches.
                DisableCheckbox(rChkTurboTracker, (int)EconomicsJobServiceEnum.EconomicsJobTurboTracker);
                rGbxPrepaid.Enabled = true;
                rChbPrepaid.Checked = true;
                rGbxPostpaid.Enabled = true;
                rChbPostpaid.Checked = true;
                rSpeNumberOfMonths.Value = 1;
                return;
            }
            // Quarterly: prepaid stays available except Turbo Tracker, the whole postpaid group is
            // unchecked and disabled, and the developer mobile box is turned off and disabled.
            rGbxPrepaid.Enabled = true;
            rChbPrepaid.Checked = true;
            rChkTurboTracker.Checked = false;
            rChkTurboTracker.Enabled = false;
            rChbPostpaid.Checked = false;
            rGbxPostpaid.Enabled = false;
            rSpeNumberOfMonths.Value = 3;
            rChkDeveloperMobileCDR.Checked = false;
            rChkDeveloperMobileCDR.Enabled = false;
        }

        /// <summary>
        /// Validates developer runs, resolves the company and economic system, runs the selected
        /// procedures and then shows a completion message, even when no service was selected.
        /// </summary>
        private void rBtnExecute_Click(object sender, EventArgs e)
        {
            int companyID = 0;

            // Developer runs must pass IsAllowedDeveloperProcedure; any failed rule shows a
            // message and aborts the whole batch.
            if (developerCheckBoxes.Any(x => x.ToggleState == Telerik.WinControls.Enumerations.ToggleState.On))
            {
                if (!IsAllowedDeveloperProcedure()) return;
            }

            // companyID stays 0 for all companies, which BuildSql turns into Null. Otherwise it
            // uses the selected combo item, or the form's ActiveCompany when nothing is selected.
            if (!rChkAllCompanies.Checked)
            {
                if (rCmbCompany.SelectedItem != null)
                    companyID = (rCmbCompany.SelectedItem as Company).Id;
                else
                    companyID = this.ActiveCompany;
            }

            int economicSystemID = 0;
            // Falls back to economic system 1 when nothing is selected or the selected value is
            // not an integer.
            if (!int.TryParse(rDdlEconomicSystem.SelectedValue?.ToString(), out economicSystemID))
                economicSystemID = 1;

            // Monthly batches pass 0 months; quarterly batches pass the spinner value, which the
            // batch type handler sets to 3.
            if (rDdlBatchType.SelectedValue.ToString() == "1")
                CreateEconomicData(0, companyID, economicSystemID);
            else
                CreateEconomicData((int)rSpeNumberOfMonths.Value, companyID, economicSystemID);


            RadMessageBox.Show(this, Translation.GetTranslation("Completed"), this.Text);
        }

        /// <summary>
        /// Collects the service ids of every checked and enabled box, keeps the job rows with those
        /// ids in Sort order and executes each one. For example, with DDI rows at Sort 20 and Fax
        /// rows at Sort 10, Fax runs first.
        /// </summary>
        private void CreateEconomicData(int numberOfMonths, int companyId, int economicSystemId)
        {
            List<int> serviceIdsToRun = new List<int>();

            // Enabled reads false when the containing group box is disabled, so checked boxes in a
            // disabled group contribute nothing.
            if (IsCheckedAndEnabled(rChkCommissionFixed))
                serviceIdsToRun.Add((int)EconomicsJobServiceEnum.EconomicsJobCommissionFixed);

            if (IsCheckedAndEnabled(rChkCommissionUsage))
                serviceIdsToRun.Add((int)EconomicsJobServiceEnum.EconomicsJobCommissionUsage);

            if (IsCheckedAndEnabled(rChkMobileCDR))
                serviceIdsToRun.Add((int)EconomicsJobServiceEnum.EconomicsJobMobileCDR);

            if (IsCheckedAndEnabled(rChkFixnetCDR))
                serviceIdsToRun.Add((int)EconomicsJobServiceEnum.EconomicsJobFixnetCDR);

            if (IsCheckedAndEnabled(rChkSipExtensions))
                serviceIdsToRun.Add((int)EconomicsJobServiceEnum.EconomicsJobSIPExtensions);

            if (IsCheckedAndEnabled(rChkDDI))
                serviceIdsToRun.Add((int)EconomicsJobServiceEnum.EconomicsJobDDI);

            if (IsCheckedAndEnabled(rChkFax))
                serviceIdsToRun.Add((int)EconomicsJobServiceEnum.EconomicsJobFax);

            if (IsCheckedAndEnabled(rChkFinancials))
                serviceIdsToRun.Add((int)EconomicsJobServiceEnum.EconomicsJobFinancials);

            if (IsCheckedAndEnabled(rChkDravilor))
                serviceIdsToRun.Add((int)EconomicsJobServiceEnum.EconomicsJobDravilor);

            if (IsCheckedAndEnabled(rChkSMSGateway))
                serviceIdsToRun.Add((int)EconomicsJobServiceEnum.EconomicsJobSMSGateway);

            if (IsCheckedAndEnabled(rChkTurboTracker))
                serviceIdsToRun.Add((int)EconomicsJobServiceEnum.EconomicsJobTurboTracker);

            if (IsCheckedAndEnabled(rChkDeveloperMobileCDR))
                serviceIdsToRun.Add((int)EconomicsJobServiceEnum.EconomicsJobDeveloperMobileCDR);

            if (IsCheckedAndEnabled(rChkZenranixData))
                serviceIdsToRun.Add((int)EconomicsJobServiceEnum.EconomicsJobZenranixData);

            // No selected service means no procedure calls at all.
            if (!serviceIdsToRun.Any())
                return;

            var sqlSpNamesToRun = _economicsJobServiceItems
                .Where(p => serviceIdsToRun.Contains(p.EconomicsJobServiceID))
                .OrderBy(p => p.Sort)
                .ToArray();

            // Each call waits for its procedure to finish; every result replaces the previous one
            // in dt.
            foreach (var item in sqlSpNamesToRun)
            {
                var sql = BuildSql(item.SPName, numberOfMonths, companyId, economicSystemId, item.LineType, item.UsedEconomicJobWLSortID);
                dt = MDIMain.GetDataTable(sql, 900, 900);
            }
        }

        /// <summary>
        /// Checks the developer rules in order: one explicit company, no prepaid or postpaid
        /// service checked, and at least one developer box on. The first rule that fails shows its
        /// message and returns false.
        /// </summary>
        private bool IsAllowedDeveloperProcedure()
        {
            if (rChkAllCompanies.ToggleState == Telerik.WinControls.Enumerations.ToggleState.On)
            {
                RadMessageBox.Show("Hey developer! You are only allowed to run this procedure on one company at a time", this.Text);
                return false;
            }

            // Unlike the normal path, a developer run does not fall back to ActiveCompany when the
            // combo is empty.
            if (rCmbCompany.SelectedItem == null)
            {
                RadMessageBox.Show("Hey developer! You need to select a company", this.Text);
                return false;
            }

            foreach (var prePaidCheckBox in prePaidCheckBoxes)
            {
                if (prePaidCheckBox.ToggleState == Telerik.WinControls.Enumerations.ToggleState.On)
                {
                    RadMessageBox.Show("Hey developer! Only Developer Mobile Traffic and nothing else", this.Text);
                    return false;
                }
            }

            foreach (var postPaidCheckBox in postPaidCheckBoxes)
            {
                if (postPaidCheckBox.ToggleState == Telerik.WinControls.Enumerations.ToggleState.On)
                {
                    RadMessageBox.Show("Hey developer! Only Developer Mobile Traffic and nothing else", this.Text);
                    return false;
                }
            }

            // The caller only gets here with a developer box on, so in practice this returns true.
            if (developerCheckBoxes.Any(x => x.ToggleState == Telerik.WinControls.Enumerations.ToggleState.On)) return true;

            return false;
        }

        /// <summary>
        /// Both conditions are needed because DisableCheckbox can leave a box unchecked and
        /// disabled, and a disabled group can hold checked boxes.
        /// </summary>
        private bool IsCheckedAndEnabled(RadCheckBox r)
        {
            return r.Checked && r.Enabled;
        }

        /// <summary>
        /// Treats null as empty and doubles single quotes, so it''s inside a quoted literal reads
        /// back as it's.
        /// </summary>
        private static string EscapeSqlText(string value)
        {
            return (value ?? string.Empty).Replace("'", "''");
        }

        /// <summary>
        /// Builds a single EXEC statement from the form values. Text values are quote-escaped, the
        /// date is written as yyyy.MM.dd, and a company id of 0 becomes Null.
        /// </summary>
        private string BuildSql(string spName, int numberOfMonths, int companyId, int economicSystemId, string lineType, int? economicJobWLSortID)
        {
            var sql = $"EXEC [{spName}] @PeriodStart = '{rDtpPeriodStart.Value.ToString("yyyy.MM.dd")}', " +
                      $"@NumberOfMonths = {numberOfMonths.ToString()}, @LineType = '{EscapeSqlText(lineType)}', @Heading = '{EscapeSqlText(rTxtInvoiceTitle.Text)}', " +
                      $"@TextLine1 = '{EscapeSqlText(rTxtInvoiceText1.Text)}', @TextLine2 = '{EscapeSqlText(rTxtInvoiceText2.Text)}', @PeriodTitle = '{EscapeSqlText(rTxtPeriodTitle.Text)}', " +
                      $"@CompanyID = {(companyId == 0 ? "Null" : companyId.ToString())}, " +
                      $"@WLOperatorID = {Helper.loginResult.System.WLOperatorId}, " +
                      $"@EconomicSystemID = {economicSystemId.ToString()}";

            // Only job rows whose procedure name starts with EconomicsJob_Mobile get a sort id, so
            // the extra parameter is appended only for those calls.
            if (economicJobWLSortID.HasValue)
            {
                sql += $", @EconomicJobWLSortID={economicJobWLSortID.Value}";
            }

            return sql;
        }

        #region Prepaid and postpaid events
        /// <summary>
        /// Turning the master on resets each prepaid box to its configured state; turning it off
        /// unchecks the whole group.
        /// </summary>
        private void rChbPrepaid_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            if (args.ToggleState == Telerik.WinControls.Enumerations.ToggleState.On)
            {
                SetCheckBoxPrePaidBaseEconomics();
                return;
            }
            SetCheckBoxPrePaid();
        }

        /// <summary>
        /// Called only when the master is not On, so every prepaid box is unchecked. Turbo Tracker
        /// also follows the master in monthly batches and is always unchecked in quarterly ones.
        /// </summary>
        private void SetCheckBoxPrePaid()
        {
            foreach (RadCheckBox item in prePaidCheckBoxes)
                item.Checked = rChbPrepaid.Checked;
            if (rDdlBatchType.SelectedValue.ToString() == "1")
                rChkTurboTracker.Checked = rChbPrepaid.Checked;
            else
                rChkTurboTracker.Checked = false;
        }

        /// <summary>
        /// DisableCheckbox first sets each box to whether its service is configured. The master is
        /// On here, so the AND in the loop keeps that result.
        /// </summary>
        private void SetCheckBoxPrePaidBaseEconomics()
        {
            PrePaidUnavailableCheckBox();
            foreach (RadCheckBox item in prePaidCheckBoxes)
                item.Checked = item.Checked && rChbPrepaid.Checked;
            // In a quarterly batch a configured Turbo Tracker would just have been re-enabled and
            // checked, so it is switched off and disabled again.
            if (rChkTurboTracker.Checked)
            {
                if (rDdlBatchType.SelectedValue.ToString() == "1")
                    rChkTurboTracker.Checked = rChbPrepaid.Checked;
                else
                {
                    rChkTurboTracker.Checked = false;
                    rChkTurboTracker.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Only a monthly batch with the master turned on resets the postpaid boxes to their
        /// configured state. Every other case copies the master's state onto each postpaid box
        /// without that reset.
        /// </summary>
        private void rChbPostpaid_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            if (args.ToggleState == Telerik.WinControls.Enumerations.ToggleState.On && rDdlBatchType.SelectedValue.ToString() == "1")
            {
                PostPaidDisableCheckBoxes();
                foreach (RadCheckBox item in postPaidCheckBoxes)
                    item.Checked = item.Checked && rChbPostpaid.Checked;
                rChkDeveloperMobileCDR.Checked = false;
            }
            else
                SetCheckBoxPostPaid();
        }

        /// <summary>
        /// Also clears the developer mobile box, which is why the developer handlers reassert their
        /// own state after clearing the masters.
        /// </summary>
        private void SetCheckBoxPostPaid()
        {
            foreach (RadCheckBox item in postPaidCheckBoxes)
                item.Checked = rChbPostpaid.Checked;
            rChkDeveloperMobileCDR.Checked = false;
        }
        #endregion

        #region Disable checkboxes
        /// <summary>
        /// Covers every non-developer service box; developer boxes are handled only by
        /// DeveloperAccess.
        /// </summary>
        private void DisableUnavailableCheckboxes()
        {
            DisableCheckbox(rChkCommissionFixed, (int)EconomicsJobServiceEnum.EconomicsJobCommissionFixed);
            DisableCheckbox(rChkCommissionUsage, (int)EconomicsJobServiceEnum.EconomicsJobCommissionUsage);
            DisableCheckbox(rChkMobileCDR, (int)EconomicsJobServiceEnum.EconomicsJobMobileCDR);
            DisableCheckbox(rChkFixnetCDR, (int)EconomicsJobServiceEnum.EconomicsJobFixnetCDR);
            DisableCheckbox(rChkSipExtensions, (int)EconomicsJobServiceEnum.EconomicsJobSIPExtensions);
            DisableCheckbox(rChkDDI, (int)EconomicsJobServiceEnum.EconomicsJobDDI);
            DisableCheckbox(rChkFax, (int)EconomicsJobServiceEnum.EconomicsJobFax);
            DisableCheckbox(rChkFinancials, (int)EconomicsJobServiceEnum.EconomicsJobFinancials);
            DisableCheckbox(rChkDravilor, (int)EconomicsJobServiceEnum.EconomicsJobDravilor);
            DisableCheckbox(rChkSMSGateway, (int)EconomicsJobServiceEnum.EconomicsJobSMSGateway);
            DisableCheckbox(rChkTurboTracker, (int)EconomicsJobServiceEnum.EconomicsJobTurboTracker);
        }

        private void PrePaidUnavailableCheckBox()
        {
            DisableCheckbox(rChkSipExtensions, (int)EconomicsJobServiceEnum.EconomicsJobSIPExtensions);
            DisableCheckbox(rChkDDI, (int)EconomicsJobServiceEnum.EconomicsJobDDI);
            DisableCheckbox(rChkFax, (int)EconomicsJobServiceEnum.EconomicsJobFax);
            DisableCheckbox(rChkFinancials, (int)EconomicsJobServiceEnum.EconomicsJobFinancials);
            DisableCheckbox(rChkDravilor, (int)EconomicsJobServiceEnum.EconomicsJobDravilor);
            DisableCheckbox(rChkTurboTracker, (int)EconomicsJobServiceEnum.EconomicsJobTurboTracker);
            DisableCheckbox(rChkCommissionFixed, (int)EconomicsJobServiceEnum.EconomicsJobCommissionFixed);
        }

        private void PostPaidDisableCheckBoxes()
        {
            DisableCheckbox(rChkMobileCDR, (int)EconomicsJobServiceEnum.EconomicsJobMobileCDR);
            DisableCheckbox(rChkFixnetCDR, (int)EconomicsJobServiceEnum.EconomicsJobFixnetCDR);
            DisableCheckbox(rChkSMSGateway, (int)EconomicsJobServiceEnum.EconomicsJobSMSGateway);
            DisableCheckbox(rChkCommissionUsage, (int)EconomicsJobServiceEnum.EconomicsJobCommissionUsage);
        }

        /// <summary>
        /// Sets both Enabled and IsChecked to whether any loaded job row has this service id. A
        /// configured service therefore starts checked and usable, and an unconfigured one is
        /// unchecked and greyed out.
        /// </summary>
        private void DisableCheckbox(RadCheckBox chkBox, int economicsJobServiceId)
        {
            chkBox.Enabled = _economicsJobServiceItems.Any(p => p.EconomicsJobServiceID == economicsJobServiceId);
            chkBox.IsChecked = _economicsJobServiceItems.Any(p => p.EconomicsJobServiceID == economicsJobServiceId);
        }
        #endregion

        #region InvoiceText From WLOperators

        /// <summary>
        /// Reads the operator's monthly and quarterly subject and text columns. When no row comes
        /// back it warns the user but carries on, and the Is* properties then make every text fall
        /// back to its default.
        /// </summary>
        private void LoadInvoiceText()
        {
            string sql = string.Format(
                "SELECT A.MonthlyInvoiceSubject,A.MonthlyInvoiceText1,A.InvoiceText2  , A.QuarterInvoiceSubject , A.QuarterInvoiceText1  FROM [PBXCommon].[dbo].[WLOperators] AS A WHERE A.ID='{0}'",
                Helper.loginResult.System.WLOperatorId);
            _dtInvoicetExt = MDIMain.GetDataTable(sql);
            if (_dtInvoicetExt.Rows.Count == 0)
            {
                RadMessageBox.Show(
                    Translation.GetTranslation("This Operator is not set. You should talk to an administrator to get it fixed."),
                    this.Text);
            }
            // Fills the text boxes for the current batch type and period before _checkRow lets
            // later changes refresh them.
            SetInvoiceText((int)rDdlBatchType.SelectedValue, rDtpPeriodStart.Value);
            _checkRow = true;
        }

        /// <summary>
        /// Status 1 selects the monthly texts; any other value selects the quarterly ones. Both
        /// share the same second text line.
        /// </summary>
        private void SetInvoiceText(int status, DateTime dateTime)
        {
            _dateSelected = dateTime;
            if (status == 1)
                MonthlyInvoice();
            else
                QuaterInvoice();
        }

        private void MonthlyInvoice()
        {
            MonthlyInvoiceSubject();
            MonthlyInvoiceText1();
            InvoiceText2();
        }

        private void QuaterInvoice()
        {
            QuarterInvoiceSubject();
            QuarterInvoiceText1();
            InvoiceText2();
        }

        /// <summary>
        /// The operator's text, with its placeholders filled, is used when present; otherwise the
        /// translated default text is used.
        /// </summary>
        private void MonthlyInvoiceText1()
        {
            if (IsMonthlyInvoiceText1)
                rTxtInvoiceText1.Text = SetHeaderText(Helper.GetText(_dtInvoicetExt.Rows[0], "MonthlyInvoiceText1"), _dateSelected);
            else
            {
                rTxtInvoiceText1.Text = Translation.GetTranslation("_Invoicetext");
            }
        }
        /// <summary>
        /// The fallback title is built from the picker date and the current batch type rather than
        /// from _dateSelected.
        /// </summary>
        private void MonthlyInvoiceSubject()
        {
            if (IsMonthlyInvoiceSubject)
            {
                rTxtInvoiceTitle.Text = SetHeaderText(Helper.GetText(_dtInvoicetExt.Rows[0], "MonthlyInvoiceSubject"), _dateSelected);
            }
            else
                rTxtInvoiceTitle.Text = GetInvoiceTitle(rDtpPeriodStart.Value, rDdlBatchType.SelectedValue.ToString());

        }
        private void QuarterInvoiceText1()
        {
            if (IsQuarterInvoiceText1)
                rTxtInvoiceText1.Text = SetHeaderText(Helper.GetText(_dtInvoicetExt.Rows[0], "QuarterInvoiceText1"), _dateSelected);
            else
            {
                rTxtInvoiceText1.Text = Translation.GetTranslation("_Invoicetext");
            }
        }
        private void QuarterInvoiceSubject()
        {
            if (IsQuarterInvoiceSubject)
            {
                rTxtInvoiceTitle.Text = SetHeaderText(Helper.GetText(_dtInvoicetExt.Rows[0], "QuarterInvoiceSubject"), _dateSelected);
            }
            else
                rTxtInvoiceTitle.Text = GetInvoiceTitle(rDtpPeriodStart.Value, rDdlBatchType.SelectedValue.ToString());
        }

        /// <summary>
        /// Without an operator value the box keeps whatever text it already had, including user
        /// edits or text set for the other batch type.
        /// </summary>
        private void InvoiceText2()
        {
            if (IsInvoiceText2)
                rTxtInvoiceText2.Text = SetHeaderText(Helper.GetText(_dtInvoicetExt.Rows[0], "InvoiceText2"), _dateSelected);
        }

        /// <summary>
        /// Each Is* property checks the row count before reading Rows[0], so an empty table gives
        /// false instead of throwing. A value that is whitespace only also counts as missing.
        /// </summary>
        private bool IsMonthlyInvoiceSubject
        {
            get
            {
                return _dtInvoicetExt.Rows.Count > 0 && !string.IsNullOrWhiteSpace(Helper.GetText(_dtInvoicetExt.Rows[0], "MonthlyInvoiceSubject"));
            }
        }

        private bool IsMonthlyInvoiceText1
        {
            get
            {
                return _dtInvoicetExt.Rows.Count > 0 && !string.IsNullOrWhiteSpace(Helper.GetText(_dtInvoicetExt.Rows[0], "MonthlyInvoiceText1"));
            }
        }

        private bool IsInvoiceText2
        {
            get
            {
                return _dtInvoicetExt.Rows.Count > 0 && !string.IsNullOrWhiteSpace(Helper.GetText(_dtInvoicetExt.Rows[0], "InvoiceText2"));
            }
        }

        private bool IsQuarterInvoiceText1
        {
            get
            {
                return _dtInvoicetExt.Rows.Count > 0 && !string.IsNullOrWhiteSpace(Helper.GetText(_dtInvoicetExt.Rows[0], "QuarterInvoiceText1"));
            }
        }

        private bool IsQuarterInvoiceSubject
        {
            get
            {
                return _dtInvoicetExt.Rows.Count > 0 && !string.IsNullOrWhiteSpace(Helper.GetText(_dtInvoicetExt.Rows[0], "QuarterInvoiceSubject"));
            }
        }

        /// <summary>
        /// Replaces upper- and lower-case tokens with the same value: %mmm% and %MMM% give the
        /// lowercased full month name in the da-dk culture, %mm% gives the month number without
        /// zero padding, for example 3, and %dd% gives the day, which is usually 1 here.
        /// </summary>
        private string SetHeaderText(string header, DateTime time)
        {

            header = header.Replace("%mmm%", string.Format("{0}", time.ToString("MMMM",
                System.Globalization.CultureInfo.CreateSpecificCulture("da-dk")).ToLower()));
            header = header.Replace("%MMM%", string.Format("{0}", time.ToString("MMMM",
                System.Globalization.CultureInfo.CreateSpecificCulture("da-dk")).ToLower()));
            header = header.Replace("%mm%", string.Format("{0}", time.Month).ToLower());
            header = header.Replace("%MM%", string.Format("{0}", time.Month).ToLower());
            header = header.Replace("%yyyy%", string.Format("{0}", time.Year).ToLower());
            header = header.Replace("%YYYY%", string.Format("{0}", time.Year));
            header = header.Replace("%dd%", string.Format("{0}", time.Day).ToLower());
            header = header.Replace("%DD%", string.Format("{0}", time.Day));

            return header;
        }

        #endregion

        /// <summary>
        /// One joined job row: the service it belongs to, its own sort row id, its run order, the
        /// procedure name and the line type passed to that procedure.
        /// </summary>
        private class EconomicsJobServiceItem
        {
            public int EconomicsJobServiceID { get; set; }
            public int EconomicJobWLSortID { get; set; }
            public int Sort { get; set; }
            public string SPName { get; set; }
            public string LineType { get; set; }

            /// <summary>
            /// True only for procedure names starting with EconomicsJob_Mobile; the comparison is
            /// case-sensitive.
            /// </summary>
            public bool SupplyEconomicJobWLSortIDParam
            {
                get
                {
                    return SPName.StartsWith("EconomicsJob_Mobile");
                }
            }

            public int? UsedEconomicJobWLSortID
            {
                get
                {
                    if (!SupplyEconomicJobWLSortIDParam)
                        return null;
                    return EconomicJobWLSortID;
                }
            }
        }
    }
}
