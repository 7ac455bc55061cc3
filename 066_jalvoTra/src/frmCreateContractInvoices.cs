/*
 * A form for queueing contract-rating batches and watching their progress. The left panel gathers
 * a company list, the subscription types, the contract, usage and subscription month ranges, and
 * the period, and sends them as one StartRatingConfigDTO through the queue-event repository. The
 * right panel loads the batches of a chosen month and the company rows of one tracked batch, and
 * shows the progress of that batch and of all active batches. LoadData is the single refresh path,
 * used by the button, the month picker, a grid click, a successful start and the timer. The fields
 * runsInPeriod and selectedRunId carry state between those steps, so its order matters.
 */
using elbeLix;
using Serilog;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using Translations;
using static jalvoTra.Helper;
using System.Threading.Tasks;

namespace jalvoTra
{
    public partial class frmCreateContractInvoices : mdiChild
    {
        /// <summary>
        /// Used only to queue the start of a rating batch.
        /// </summary>
        private readonly CustomerContracts.Repositories.IQueueEventRepository eventRepository;
        /// <summary>
        /// Source of batch logs, per-company logs and both progress figures shown on the right.
        /// </summary>
        private readonly CustomerContracts.Repositories.IDrareBexLogRepository drareBexLogRepo;
        private readonly CustomerContracts.Interfaces.Repositories.ICompanyConfigurationRepository companyConfigurationRepository;
        /// <summary>
        /// Rebuilt by SetServicesToRate on each Execute; the config DTO gets this same list
        /// instance.
        /// </summary>
        private List<ContractRating.Contracts.Enums.SubscriptionType> allowedTypes;
        /// <summary>
        /// Batches of the month in historyLogDatePicker, converted to local time and sorted newest
        /// first by LoadAllRuns.
        /// </summary>
        private List<ContractRating.Contracts.DTOs.RatingLogDTO> runsInPeriod;
        private List<ContractRating.Contracts.DTOs.RatingLogCompanyDTO> companyLogs;
        /// <summary>
        /// Id of the batch whose progress and companies are shown; 0 means none is tracked yet.
        /// </summary>
        private int selectedRunId = 0;
        /// <summary>
        /// Prefix that ToDataTable gives the grid columns; the Id lookups read the column named
        /// frmName + ".Id".
        /// </summary>
        private const string frmName = "frmCreateContractInvoices";
        /// <summary>
        /// Windows time zone id used to turn the UTC Rated stamps of company logs into local time;
        /// the lookup throws if the machine lacks this zone.
        /// </summary>
        private static TimeZoneInfo tz = TimeZoneInfo.FindSystemTimeZoneById("Romance Standard Time");
        /// <summary>
        /// Seconds left until the next automatic reload, counted down by the timer and reset to 5.
        /// </summary>
        private int countdown = 5;
        public frmCreateContractInvoices(CustomerContracts.Repositories.IQueueEventRepository eventRepository, CustomerContracts.Repositories.IDrareBexLogRepository drareBexLogRepo, CustomerContracts.Interfaces.Repositories.ICompanyConfigurationRepository companyConfigurationRepository)
        {
            InitializeComponent();
            this.eventRepository = eventRepository;
            this.allowedTypes = new List<ContractRating.Contracts.Enums.SubscriptionType>();
            this.drareBexLogRepo = drareBexLogRepo;
            this.companyConfigurationRepository = companyConfigurationRepository;
            // Lets the user jump by month and year in the calendar, since only the month of these
            // pickers is used.
            this.historyLogDatePicker.DateTimePickerElement.Calendar.HeaderNavigationMode = HeaderNavigationMode.MonthsAndYears;
            this.rDtpPeriodStart.DateTimePickerElement.Calendar.HeaderNavigationMode = HeaderNavigationMode.MonthsAndYears;
            this.historyLogDatePicker.Value = DateTime.Now;
            this.rDtpPeriodStart.Value = DateTime.Now;
            // The countdown is shown only while automatic updating is on, matching
            // updateAutomaticallyCheckBox_CheckStateChanged.
            this.countdownLbl.Visible = this.updateAutomaticallyCheckBox.Checked;
            this.TranslateNow();
        }

        /// <summary>
        /// Reports no unsaved changes so the base form never prompts on close; the setter still
        /// reaches the base.
        /// </summary>
        public override bool HasChanges { get => false; set => base.HasChanges = value; }

        private void frmCreateInvoices_Load(object sender, EventArgs e)
        {
            // Defaults every range to the current month; the From pickers get day 1 and the To
            // pickers the last day, for example 2024-02-01 to 2024-02-29.
            this.rDtpPeriodStart.Value = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            this.radDtpContractsFrom.Value = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            this.radDtpUsageFrom.Value = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            this.radDtpContractsTo.Value = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.DaysInMonth(DateTime.Now.Year, DateTime.Now.Month));
            this.radDtpUsageTo.Value = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.DaysInMonth(DateTime.Now.Year, DateTime.Now.Month));
            this.rChkAllCompanies.Checked = false;
            this.rCmbCompany.Enabled = true;

            // Fills the company combo before frmCreateContractInvoices_Shown looks up the current
            // company in its Companies list.
            Helper.LoadCompanyCombo(this.rCmbCompany);
            this.SetInvoiceGroups();
        }

        /// <summary>
        /// Runs fire-and-forget from Load; the dropdown shows the group Name, and its
        /// SelectedValue, the Id, is used by Execute to fetch the group's companies.
        /// </summary>
        private async void SetInvoiceGroups()
        {
            var invoiceGroups = await this.companyConfigurationRepository.GetInvoiceGroups();
            this.radCmbInvoiceGroups.DataSource = invoiceGroups;
            this.radCmbInvoiceGroups.DisplayMember = "Name";
            this.radCmbInvoiceGroups.ValueMember = "Id";
        }

        /// <summary>
        /// Snaps the period to the first day of its month. Setting Value again is harmless because
        /// the second pass already holds day 1.
        /// </summary>
        private void rDtpPeriodStart_ValueChanged(object sender, EventArgs e)
        {
            this.rDtpPeriodStart.Value = new DateTime(this.rDtpPeriodStart.Value.Year, this.rDtpPeriodStart.Value.Month, 1);
        }

        private void rChkAllCompanies_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            // With all companies included the single-company combo has no role. The invoice group
            // list is locked whenever either company checkbox decides the companies instead.
            this.rCmbCompany.Enabled = !this.rChkAllCompanies.Checked;
            this.radCmbInvoiceGroups.ReadOnly = this.radChkSelectedCompany.Checked || this.rChkAllCompanies.Checked;
        }

        private void radChkSelectedCompany_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            this.radCmbInvoiceGroups.ReadOnly = this.radChkSelectedCompany.Checked || this.rChkAllCompanies.Checked;
        }

        /// <summary>
        /// Builds the company list, checks the ranges, queues the batch and then shows it in the
        /// log view. The button is disabled for the whole call and re-enabled in finally, also on
        /// the early return.
        /// </summary>
        private async void rBtnExecute_Click(object sender, EventArgs e)
        {
            try
            {
                this.rBtnExecute.Enabled = false;
                List<int> companies = new List<int>();
                // Company choice by priority: the selected company (or ActiveCompany if the combo
                // is empty), then every open company, then the members of the chosen invoice
                // group.
                if (this.radChkSelectedCompany.Checked)
                {
                    int companyId = 0;
                    if (this.rCmbCompany.SelectedItem != null)
                        companyId = (this.rCmbCompany.SelectedItem as Company).Id;
                    else
                        companyId = this.ActiveCompany;
                    companies.Add(companyId);
                }
                else if (this.rChkAllCompanies.Checked)
                    companies = this.rCmbCompany.Companies.Where(x => x.isClosed == false).Select(x => x.Id).ToList();
                else
                {
                    // If the group lookup fails the list stays empty and the batch is still sent
                    // with no companies.
                    var response = await companyConfigurationRepository.GetCompanyConfigurationsGroup(Helper.WLOperatorID, (int)this.radCmbInvoiceGroups.SelectedValue);
                    if (response.Success)
                        companies = response.Data.Select(x => x.CompanyId).ToList();
                }

                // Must run before the DTO is built, since RateSubscriptionTypes takes the list as
                // filled here.
                SetServicesToRate();

                // Both dates are cut to day 1, so usage must end in an earlier month than
                // contracts start. For example, usage to 2024-03-31 with contracts from 2024-04-01
                // passes, but contracts from 2024-03-01 gives 2024-03-01 >= 2024-03-01 and stops
                // with the message.
                if (new DateTime(this.radDtpUsageTo.Value.Year, this.radDtpUsageTo.Value.Month, 1) >= new DateTime(this.radDtpContractsFrom.Value.Year, this.radDtpContractsFrom.Value.Month, 1))
                {
                    RadMessageBox.Show("Forbrug period skal være før kontract");
                    return;
                }


                // DontIncludeNewCorrections is the negation of its checkbox, whose caption asks to
                // show new corrections.
                ContractRating.Contracts.DTOs.StartRatingConfigDTO ratingConfig = new ContractRating.Contracts.DTOs.StartRatingConfigDTO
                {
                    CompanyIds = companies,
                    EmailAddress = Helper.Username,
                    RateContract = this.rChbContract.Checked,
                    RateUsage = this.rChbUsage.Checked,
                    SplitUsage = this.rChbSplitUsage.Checked,
                    RateSubscriptionTypes = this.allowedTypes,
                    DontIncludeNewCorrections = !this.radCheckBoxDontIncludeNewCorrections.Checked,
                    NewContracts = this.radCheckBoxNewContracts.Checked,
                    ContractFrom = this.radDtpContractsFrom.Value,
                    ContractTo = this.radDtpContractsTo.Value,
                    UsageFrom = this.radDtpUsageFrom.Value,
                    UsageTo = this.radDtpUsageTo.Value,
                    SubscriptionFrom = this.radDateTimePickerSubscriptionFrom.Value,
                    SubscriptionTo = this.radDateTimePickerSubscriptionTo.Value,
                    AddSoftwareLicenses = this.rChkSoftwareLicenses.Checked
                };

                // The period start picker supplies the batch period; the result says only whether
                // the event was sent.
                bool result = await this.eventRepository.StartOverdraftRatingEvent(ratingConfig, this.rDtpPeriodStart.Value);
                if (result)
                {
                    // Points the log view at the batch's month so the reload that follows lists
                    // the new batch.
                    this.historyLogDatePicker.Text = this.rDtpPeriodStart.Text;
                    this.historyLogDatePicker.Value = this.rDtpPeriodStart.Value;
                    await this.LoadData();

                    RadMessageBox.Show(this, Translation.GetTranslation("Queued"), Text, MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                }
                else
                {
                    RadMessageBox.Show(this, Translation.GetTranslation("Couldn't send event"), Text, MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                }


            }
            finally
            {
                this.rBtnExecute.Enabled = true;
            }

        }

        /// <summary>
        /// Maps each of the eight service checkboxes to its SubscriptionType; clearing first keeps
        /// types from an earlier Execute from staying in the list.
        /// </summary>
        private void SetServicesToRate()
        {
            this.allowedTypes.Clear();
            if (this.rChkMobile.Checked) this.allowedTypes.Add(ContractRating.Contracts.Enums.SubscriptionType.MOBILE);
            if (this.rChkSipExtensions.Checked) this.allowedTypes.Add(ContractRating.Contracts.Enums.SubscriptionType.SIPEXTENSION);
            if (this.rChkDDI.Checked) this.allowedTypes.Add(ContractRating.Contracts.Enums.SubscriptionType.DDI);
            if (this.rChkFax.Checked) this.allowedTypes.Add(ContractRating.Contracts.Enums.SubscriptionType.FAX);
            if (this.rChkFinancials.Checked) this.allowedTypes.Add(ContractRating.Contracts.Enums.SubscriptionType.FIXCOST);
            if (this.rChkDravilor.Checked) this.allowedTypes.Add(ContractRating.Contracts.Enums.SubscriptionType.DRAVILOR);
            if (this.rChkTurboTracker.Checked) this.allowedTypes.Add(ContractRating.Contracts.Enums.SubscriptionType.TRACKER);
            if (this.rChkSMSGateway.Checked) this.allowedTypes.Add(ContractRating.Contracts.Enums.SubscriptionType.SMS_GATEWAY);
        }

        /// <summary>
        /// Master checkbox in the group header; toggling it sets all eight service checkboxes to
        /// its own state.
        /// </summary>
        private void rChbSubscriptions_CheckStateChanged(object sender, EventArgs e)
        {
            this.rChkMobile.Checked = this.rChbSubscriptions.Checked;
            this.rChkSipExtensions.Checked = this.rChbSubscriptions.Checked;
            this.rChkDDI.Checked = this.rChbSubscriptions.Checked;
            this.rChkFax.Checked = this.rChbSubscriptions.Checked;
            this.rChkFinancials.Checked = this.rChbSubscriptions.Checked;
            this.rChkDravilor.Checked = this.rChbSubscriptions.Checked;
            this.rChkTurboTracker.Checked = this.rChbSubscriptions.Checked;
            this.rChkSMSGateway.Checked = this.rChbSubscriptions.Checked;
        }

        /// <summary>
        /// The month is taken from historyLogDatePicker and cut to day 1. Started and the optional
        /// Ended are converted from UTC to local time before sorting newest first.
        /// </summary>
        private async Task LoadAllRuns()
        {
            var period = new DateTime(this.historyLogDatePicker.Value.Year, this.historyLogDatePicker.Value.Month, 1);
            this.runsInPeriod = await this.drareBexLogRepo.GetRatingLogs(period);
            var tz = TimeZoneInfo.FindSystemTimeZoneById("Romance Standard Time");

            runsInPeriod.ForEach(x =>
            {
                x.Started = TimeZoneInfo.ConvertTimeFromUtc(x.Started, tz);

                if (x.Ended != null)
                {
                    x.Ended = TimeZoneInfo.ConvertTimeFromUtc(x.Ended.Value, tz);
                }

            });
            this.runsInPeriod = this.runsInPeriod.OrderByDescending(x => x.Started).ToList();
            this.PopulateRatingLogsListView();
            TranslateNow();
        }

        /// <summary>
        /// Fetches the per-company rows of selectedRunId, filtered to failures when the checkbox is
        /// set. It still queries when the id is 0.
        /// </summary>
        private async Task LoadCompanyRuns()
        {
            var showOnlyFailed = this.showOnlyFailedChb.Checked;
            this.companyLogs = await this.drareBexLogRepo.GetCompanyLogs(this.selectedRunId, showOnlyFailed);
            companyLogs.ForEach(x =>
            {
                if (x.Rated != null)
                {
                    x.Rated = TimeZoneInfo.ConvertTimeFromUtc(x.Rated.Value, tz);
                }
            });
            this.PopulateCompanyRunsListview();
            TranslateNow();
        }

        /// <summary>
        /// Hides internal key columns. Server name and error message are shown only to users with
        /// the developer rating function.
        /// </summary>
        private void PopulateCompanyRunsListview()
        {
            var toBeRemovedColumns = new List<String>()
            {
                "wloperatorid", "id", "ratingid"
            };

            if (!ValidateEmployeeFunction(EmployeeFunctions.ipoffice_DeveloperRatingProcedure))
            {
                toBeRemovedColumns.Add("servername");
                toBeRemovedColumns.Add("errormessage");
            }
            var dg = detailedRatingLogList;
            this.SetDefaultPropertiesOnDataGrid(ref dg);
            dg.DataSource = this.companyLogs.ToDataTable(toBeRemovedColumns.ToArray(), frmName);
        }

        /// <summary>
        /// Only the operator column is dropped; the Id column must stay because
        /// UpdateCurrentTrackedRatingId and the cell click read it.
        /// </summary>
        private void PopulateRatingLogsListView()
        {
            var validateShowingAdminColumns = new List<String>();
            var toBeRemovedColumns = new List<String>()
            {
                "wloperatorid"
            };
            if (!ValidateEmployeeFunction(EmployeeFunctions.ipoffice_DeveloperRatingProcedure))
            {
                validateShowingAdminColumns.Add("isdebug");
                validateShowingAdminColumns.Add("id");
            }

            //set default properties

            var dg = this.ratingLogsList;
            this.SetDefaultPropertiesOnDataGrid(ref dg);
            var data = this.runsInPeriod.ToDataTable(toBeRemovedColumns.ToArray(), frmName);
            dg.DataSource = data;
        }

        /// <summary>
        /// Sets default properties of the datagrids 
        /// used throughout this form
        /// </summary>
        /// <param name="dg">The datagrid which will have its properties changed</param>
        private void SetDefaultPropertiesOnDataGrid(ref DataGridView dg)
        {
            dg.ReadOnly = true;
            dg.RowHeadersVisible = false;
            dg.AllowUserToAddRows = false;
            dg.AllowUserToDeleteRows = false;
            dg.AllowUserToResizeColumns = false;
            dg.AllowUserToResizeRows = false;
            // Full-row, single selection makes SelectedRows[0] the one row whose Id gets tracked.
            dg.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dg.ColumnHeadersHeight = 46;
            dg.MultiSelect = false;
        }

        /// <summary>
        /// Fires every 1000 ms. SetCountDownLabel stops the timer when the count reaches 0, and
        /// that stopped state is the signal to reload. The timer stays off during LoadData, so
        /// reloads never overlap, and finally restarts it. A reload happens about every fifth tick.
        /// </summary>
        private async void refreshLogTimer_Tick(object sender, EventArgs e)
        {
            this.SetCountDownLabel();

            if (this.refreshLogTimer.Enabled == false && this.updateAutomaticallyCheckBox.Checked)
            {
                try
                {
                    await this.LoadData();
                }
                finally
                {
                    this.refreshLogTimer.Start();
                }
            }
        }

        /// <summary>
        /// Updates the tracked rating id from the selected row of the rating log list, or selects the row of the tracked rating.
        /// </summary>
        private void UpdateCurrentTrackedRatingId()
        {
            // Adopts the grid's selected row when nothing is tracked or the tracked batch is not
            // in this month. This makes a rebind pick up whatever row the grid selected.
            if ((this.selectedRunId == 0 || !this.runsInPeriod.Any(x => x.Id == this.selectedRunId)) && this.ratingLogsList.SelectedRows.Count > 0)
            {
                if (this.ratingLogsList.SelectedRows[0].DataBoundItem is DataRowView dRowView)
                {
                    try
                    {
                        // A missing column or a non-int value ends up in the catch, which leaves
                        // selectedRunId unchanged and shows the error on the progress bar.
                        int ratingId = (Int32)dRowView[$"{frmName}.Id"];
                        this.selectedRunId = ratingId;

                    }
                    catch (Exception)
                    {
                        this.currentRunProgressBar.Text = "Error Setting Value";
                    }
                }
            }
            else if (this.ratingLogsList.SelectedRows.Count > 0 && this.runsInPeriod.Any(x => x.Id == this.selectedRunId))
            {
                foreach (DataGridViewRow row in this.ratingLogsList.Rows)
                {
                    int Id = (Int32)row.Cells[$"{frmName}.Id"].Value;
                    if (this.selectedRunId == Id)
                    {
                        row.Selected = true;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Progress is shown only for a tracked batch present in runsInPeriod. With no such batch
        /// the bar shows a prompt to pick a batch and drops to 0.
        /// </summary>
        private async Task CurrentRunProgressStatus()
        {
            if (this.runsInPeriod.Any(x => x.Id == this.selectedRunId))
            {
                var status = await this.drareBexLogRepo.GetProgress(this.selectedRunId);
                // Guards a zero total. For example, 3 of 8 finished gives 300 / 8, and the floor
                // sets the bar to 37.
                double percentage = status.Total != 0 ? status.Finished * 100 / status.Total : 0;

                this.currentRunProgressBar.Text = status.Finished.ToString() + "/" + status.Total.ToString();
                this.currentRunProgressBar.Value1 = Convert.ToInt32(Math.Floor(percentage));
            }
            else
            {
                this.currentRunProgressBar.Text = "Du har ikke valgt en kørsel i listen";
                this.currentRunProgressBar.Value1 = 0;
            }
        }

        /// <summary>
        /// Same calculation as the tracked batch, but over all active batches; a zero total shows
        /// 0%.
        /// </summary>
        private async Task OverAllProgressStatus()
        {
            var status = await this.drareBexLogRepo.GetOverallProgress();

            double percentage = status.Total != 0 ? status.Finished * 100 / status.Total : 0;

            this.allRunsProgressBar.Text = status.Finished.ToString() + "/" + status.Total.ToString();
            this.allRunsProgressBar.Value1 = Convert.ToInt32(Math.Floor(percentage));
        }

        private void SetCountDownLabel()
        {
            // The count moves only while auto update is on. At 0 it is reset to 5 and the timer is
            // stopped, which refreshLogTimer_Tick reads as the cue to reload.
            if (this.updateAutomaticallyCheckBox.Checked) countdown--;

            if (countdown <= 0)
            {
                countdown = 5;
                this.refreshLogTimer.Stop();
            }

            this.countdownLbl.Text = countdown.ToString();
        }

        private async void logUpdateNowBtn_Click(object sender, EventArgs e)
        {
            await this.LoadData();
        }

        private async void historyLogDatePicker_Closed(object sender, RadPopupClosedEventArgs args)
        {
            await this.LoadData();
        }

        /// <summary>
        /// Order matters. The runs must be loaded before the tracked id is checked against them,
        /// and the id must be settled before the tracked progress and company rows are fetched with
        /// it.
        /// </summary>
        private async Task LoadData()
        {
            await this.LoadAllRuns();
            this.UpdateCurrentTrackedRatingId();
            await this.OverAllProgressStatus();
            await this.CurrentRunProgressStatus();
            await this.LoadCompanyRuns();
        }

        /// <summary>
        /// Turning auto update on restarts the count at 5 and reloads at once through the picker
        /// handler, which ignores its arguments. Turning it off only disables the timer.
        /// </summary>
        private void updateAutomaticallyCheckBox_CheckStateChanged(object sender, EventArgs e)
        {
            this.countdownLbl.Visible = this.updateAutomaticallyCheckBox.Checked;
            if (this.updateAutomaticallyCheckBox.Checked)
            {
                this.countdown = 5;
                this.historyLogDatePicker_Closed(sender, null);
                this.refreshLogTimer.Start();
            }
            else
            {
                this.refreshLogTimer.Enabled = false;
            }
        }

        private void rChbUsage_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            this.rChbSplitUsage_IsEnabled();
        }

        /// <summary>
        /// A run that includes the contract sum cannot be limited to new contracts, so that option
        /// is cleared and locked.
        /// </summary>
        private void rChbContract_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            this.rChbSplitUsage_IsEnabled();

            if (this.rChbContract.Checked)
            {
                this.radCheckBoxNewContracts.Checked = false;
                this.radCheckBoxNewContracts.Enabled = false;
            }
            else
            {
                this.radCheckBoxNewContracts.Enabled = true;
            }
        }

        /// <summary>
        /// Split is only allowed when both contract and usage are rated. Otherwise it is also
        /// unchecked, so a disabled but checked box never reaches the config.
        /// </summary>
        private void rChbSplitUsage_IsEnabled()
        {
            if (this.rChbContract.Checked && this.rChbUsage.Checked)
            {
                this.rChbSplitUsage.Enabled = true;
            }
            else
            {
                this.rChbSplitUsage.Enabled = false;
                this.rChbSplitUsage.Checked = false;
            }
        }

        /// <summary>
        /// Tracks the clicked batch before reloading. Because that id is then in runsInPeriod, the
        /// reload keeps it and re-selects its row.
        /// </summary>
        private async void ratingLogsList_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView dg = sender as DataGridView;
            if (dg.CurrentRow != null)
            {
                DataRowView newSelectedRow = dg.CurrentRow.DataBoundItem as DataRowView;
                this.selectedRunId = (int)newSelectedRow[frmName + ".Id"];
            }
            await this.LoadData();
        }

        private void frmCreateContractInvoices_Shown(object sender, EventArgs e)
        {
            this.rChkAllCompanies.Text = Translation.GetTranslation("Include All Companies");
            // FindIndex returns -1 when the current company is not in the combo, so the
            // placeholder text is shown instead of selecting it.
            int companyId = rCmbCompany.Companies.FindIndex(X => X.Id == Helper.CurrentCompany);
            if (companyId == -1)
                this.rCmbCompany.Text = Translation.GetTranslation("Choose Company");
            else
                this.rCmbCompany.SetCompany(Helper.CurrentCompany);

            this.rLblPeriod.Text = Translation.GetTranslation("Period");
            this.rBtnExecute.Text = Translation.GetTranslation("Execute Batch");
            TranslateNow();
        }

        /// <summary>
        /// Shared ValueChanged handler for the From pickers; it snaps to day 1. The event fires
        /// again only while the value differs, so the re-entry stops after one pass.
        /// </summary>
        private void startDatePicked(object sender, EventArgs e)
        {
            RadDateTimePicker rChoosed = sender as RadDateTimePicker;
            rChoosed.Value = new DateTime(rChoosed.Value.Year, rChoosed.Value.Month, 1);
        }

        /// <summary>
        /// Shared ValueChanged handler for the To pickers; it snaps to the month's last day, for
        /// example February 2024 to 2024-02-29 and April to the 30th.
        /// </summary>
        private void endDatePicked(object sender, EventArgs e)
        {
            RadDateTimePicker rChoosed = sender as RadDateTimePicker;
            rChoosed.Value = new DateTime(rChoosed.Value.Year, rChoosed.Value.Month, DateTime.DaysInMonth(rChoosed.Value.Year, rChoosed.Value.Month));
        }
    }
}
