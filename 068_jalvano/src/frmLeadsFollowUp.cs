/*
 * Shows marketing leads from a REST endpoint, filtered by operator and a cutoff date, and lets the
 * user hide or reject the selected leads or turn them into follow-up tasks. Every server call goes
 * through UpdateUIAndFetchData, which locks the controls while the call runs and rebinds the grid
 * when asked to. Each action first removes the selected rows from the grid, then posts a
 * LeadsChangeDTO built from the task fields. The grid is reloaded from the server's reply only
 * when RefreshGrid holds.
 */
namespace jalvano
{
    using jalvoTra;
    using elbeLix;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows.Forms;
    using BackendService.WCF.Client.Impl;
    using Translations;
    using TranslationsWinForm;

    public partial class frmLeadsFollowUp : mdiChild
    {
        private readonly WCFRestClient service;

        public frmLeadsFollowUp()
        {
            InitializeComponent();
            service = new WCFRestClient(Helper.AccessToken, Helper.ApiProdURL, "/api/Marketing/Leads/v1/");
        }

        /// <summary>
        /// After an action the grid is reloaded only if the cutoff is today or later. With the
        /// default cutoff (1 January of the previous year) this is false, so the rows removed
        /// locally are the only visible change.
        /// </summary>
        private bool RefreshGrid => datepickerCutoff.Value >= DateTime.Today;

        private async void frmLeadsFollowUp_Load(object sender, EventArgs e)
        {
            // The reminder date starts one year ahead.
            datePickerReminderDate.Value = DateTime.Now.AddYears(1);
            // The cutoff starts at 1 January of the previous year; for example, a run in 2025
            // gives 2024-01-01.
            datepickerCutoff.Value = new DateTime(DateTime.Now.Year, 1, 1).AddYears(-1);

            // Normal is listed first and preselected. GetChanges casts SelectedItem to
            // PriorityComboItem and reads its Value, so a selection must exist.
            var selected = new PriorityComboItem(TaskPriorityState.Normal);
            var combos = new [] {
                selected,
                new PriorityComboItem(TaskPriorityState.Eventually),
                new PriorityComboItem(TaskPriorityState.High),
                new PriorityComboItem(TaskPriorityState.Soon),
                new PriorityComboItem(TaskPriorityState.Urgent)
            };

            comboPriority.Items.AddRange(combos);
            comboPriority.SelectedItem = selected;

            dataGridViewLeads.ContextMenuOpening += DataGridViewLeads_ContextMenuOpening;
            HasChanges = false;

            SetComboSource(cmbEmployees, Helper.GetCompanyLogins(), "Name", "Id");
            // The task goes to the signed-in user unless another employee is chosen.
            cmbEmployees.SelectedValue = Helper.loginResult.UserLogin.ID;
            FormTranslations.TranslateForm(this);
            // The initial load uses the default cutoff, and updateGrid defaults to true, so the
            // grid is bound.
            await UpdateUIAndFetchData("GetLeads/@wlo/@cutoffDate", GetParameters());
        }

        private void DataGridViewLeads_ContextMenuOpening(object sender, Telerik.WinControls.UI.ContextMenuOpeningEventArgs e)
        {
            // The menu item is offered only for a single selected row, because
            // ChangeToCustomer_Click acts on the first selected row alone.
            if (dataGridViewLeads.SelectedRows.Count == 1)
            {
                Telerik.WinControls.UI.RadMenuItem menuChangeCustomer = new Telerik.WinControls.UI.RadMenuItem();
                menuChangeCustomer.Text = "Change to customer";
                menuChangeCustomer.Click += ChangeToCustomer_Click;
                e.ContextMenu.Items.Add(menuChangeCustomer);
            }
        }

        private void ChangeToCustomer_Click(object sender, EventArgs e)
        {
            LeadDTO row = dataGridViewLeads.SelectedRows.Select(X => X.DataBoundItem as LeadDTO).First();
            Helper.ChangeCompany(row.ID);
        }

        /// <summary>
        /// Closing is always allowed, and HasChanges is cleared first.
        /// </summary>
        public override bool FormClosing()
        {
            HasChanges = false;
            return true;
        }

        private async void buttonFetchLeads_Click(object sender, EventArgs e)
        {
            await UpdateUIAndFetchData("GetLeads/@wlo/@cutoffDate", GetParameters());
        }

        private List<BackendService.WCF.Client.Impl.ServiceParameter> GetParameters()
        {
            // The cutoff is sent as yyyy-MM-dd, for example 2024-01-01.
            return new List<BackendService.WCF.Client.Impl.ServiceParameter>()
            {
                new BackendService.WCF.Client.Impl.ServiceParameter("@wlo", Helper.WLOperatorID.ToString()),
                new BackendService.WCF.Client.Impl.ServiceParameter("@cutoffDate", datepickerCutoff.Value.ToString("yyyy-MM-dd"))
            };
        }

        private async void buttonHideLeads_Click(object sender, EventArgs e)
        {
            // Hiding needs no task name, so there is no name check here, unlike reject and create.
            await UpdateAndRemoveRows("HideLeads/@wlo/@cutoffDate");
        }

        private async void buttonRejectLeads_Click(object sender, EventArgs e)
        {
            // A task name is required unless the template checkbox is ticked, since the template
            // replaces the manual task fields.
            if (!checkBoxUseTemplate.Checked && string.IsNullOrEmpty(txtBoxName.Text))
            {
                Telerik.WinControls.RadMessageBox.Show(Translation.GetTranslation("Task description cannot be empty!"), Text, MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Exclamation);
                return;
            }

            await UpdateAndRemoveRows("RejectLeads/@wlo/@cutoffDate");
        }

        private async void createReminderTask_Click(object sender, EventArgs e)
        {
            if (!checkBoxUseTemplate.Checked && string.IsNullOrEmpty(txtBoxName.Text))
            {
                Telerik.WinControls.RadMessageBox.Show(Translation.GetTranslation("Task description cannot be empty!"), Text, MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Exclamation);
                return;
            }
                
            await UpdateAndRemoveRows("CreateFollowUpTask/@wlo/@cutoffDate");
            // The fields are cleared only after the call completes. If it throws, these lines are
            // skipped and the typed text stays.
            txtBoxName.Text = string.Empty;
            txtDescription.Text = string.Empty;
        }

        private LeadsChangeDTO GetChanges(List<LeadDTO> leads)
        {
            DateTime dt1 = datePickerReminderDate.Value;
            DateTime dt2 = reminderTimePicker.Value;
            // The date comes from one picker and the time from another. A date of 2026-03-05 with
            // a time of 14:30:00 gives 2026-03-05 14:30:00.
            DateTime reminderWithTime = new DateTime(dt1.Year, dt1.Month, dt1.Day, dt2.Hour, dt2.Minute, dt2.Second);

            return new LeadsChangeDTO()
            {
                Leads = leads,
                ReminderDate = reminderWithTime,
                UseTemplate = checkBoxUseTemplate.Checked,
                Description = txtDescription.Text,
                Name = txtBoxName.Text,
                Priority = (comboPriority.SelectedItem as PriorityComboItem).Value,
                Note = txtBoxNote.Text,
                EmployeeID = SelectedOrDefault(cmbEmployees.SelectedValue, Helper.loginResult.UserLogin.ID),
            };
        }

        private static T SelectedOrDefault<T>(object selected, T fallback)
        {
            // A null or a value of another type fails the pattern match and returns the fallback.
            return selected is T value ? value : fallback;
        }

        private async Task UpdateAndRemoveRows(string method)
        {
            // The selected rows are copied to a list before removal, because removing rows changes
            // the live SelectedRows collection.
            var leadRows = dataGridViewLeads.SelectedRows.ToList();
            var leads = leadRows.Select(X => X.DataBoundItem as LeadDTO).ToList();

            foreach (var row in leadRows)
            {
                // Rows leave the grid before the server call, so they stay removed even if the
                // call fails.
                dataGridViewLeads.Rows.Remove(row);
            }

            await UpdateUIAndFetchData(method, GetParameters(), GetChanges(leads), RefreshGrid);
        }

        private async Task UpdateUIAndFetchData
        (
            string method, 
            IEnumerable<BackendService.WCF.Client.Impl.ServiceParameter> parameters, 
            LeadsChangeDTO body = null, 
            bool updateGrid = true
         )
        {
            try
            {
                // A grid load shows the spinner and disables the action buttons. An action without
                // refresh keeps them enabled. Fetch is disabled in both cases so that loads cannot
                // overlap.
                dataLoadingPicture.Visible = updateGrid;
                buttonHideLeads.Enabled = !updateGrid;
                buttonRejectLeads.Enabled = !updateGrid;
                createReminderTask.Enabled = !updateGrid;
                buttonFetchLeads.Enabled = false;

                checkBoxUseTemplate.Enabled = !updateGrid;
                EnableTemplate(!checkBoxUseTemplate.Checked);

                // The call always returns a list, but it is used only when updateGrid is true.
                var result = await service.CallServiceListResult<LeadDTO>(method, parameters, body);
                if (updateGrid)
                {
                    // The source is reset to null first so that the grid drops its old columns
                    // before it binds the new result.
                    dataGridViewLeads.DataSource = null;
                    dataGridViewLeads.DataSource = new BindingSource() { DataSource = result };

                    foreach (Telerik.WinControls.UI.GridViewDataColumn column in dataGridViewLeads.Columns)
                    {
                        if (column.DataType == typeof(DateTime) || column.DataType == typeof(DateTime?))
                        {
                            // Every DateTime column, nullable or not, is shown as day-month-year.
                            column.FormatString = "{0:dd-MM-yyyy}";
                        }
                    }

                    dataGridViewLeads.BestFitColumns();
                }

                // These controls are re-enabled only on success. The finally block restores just
                // the fetch button and the spinner.
                buttonHideLeads.Enabled = true;
                buttonRejectLeads.Enabled = true;
                createReminderTask.Enabled = true;
                checkBoxUseTemplate.Enabled = true;
                EnableTemplate(!checkBoxUseTemplate.Checked);
            }
            finally
            {
                buttonFetchLeads.Enabled = true;
                dataLoadingPicture.Visible = false;
            }
        }

        /// <summary>
        /// A ticked checkbox means the template is used, so the manual task fields are disabled.
        /// </summary>
        private void checkBoxUseTemplate_CheckedChanged(object sender, EventArgs e) => EnableTemplate(!((CheckBox)sender).Checked);

        private void EnableTemplate(bool enable)
        {
            comboPriority.Enabled = enable;
            txtBoxNote.Enabled = enable;
            txtDescription.Enabled = enable;
            txtBoxName.Enabled = enable;
            cmbEmployees.Enabled = enable;
        }

        /// <summary>
        /// Pairs a priority with its enum name. ToString returns that name, which the combo box
        /// shows as the item text.
        /// </summary>
        class PriorityComboItem
        {
            public PriorityComboItem(TaskPriorityState state)
            {
                Text = state.ToString();
                Value = state;
            }

            public override string ToString() { return Text; }

            public string Text { get; set; }
            public TaskPriorityState Value { get; set; }
        }
    }
}
