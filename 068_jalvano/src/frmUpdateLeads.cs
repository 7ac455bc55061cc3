/*
 * A dialog that applies one status, priority or restore choice to every lead selected in the
 * calling grid. Load fills both combos from the task lookup tables and leaves them unselected. OK
 * reloads the selected leads by Id, writes only the fields the user chose, saves the table through
 * MDIMain and closes with OK. Any exception is shown to the user and keeps the dialog open.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using jalvoTra;
using Telerik.WinControls.UI;

namespace jalvano
{
    /// <summary>
    /// Group update of the selected leads: status and priority are written only when chosen; when
    /// the grid shows deleted leads (Tombstone set) the rows can also be restored.
    /// </summary>
    public class frmUpdateLeads : mdiChild
    {
        private readonly bool tombstoned;
        private RadDropDownList cmbStatus;
        private RadDropDownList cmbPriority;
        private RadCheckBox chkRestore;
        private RadButton buttonOkay;
        private RadButton buttonCancel;

        public frmUpdateLeads(bool tombstoned)
        {
            this.tombstoned = tombstoned;
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            cmbStatus = new RadDropDownList { Location = new System.Drawing.Point(110, 12), Size = new System.Drawing.Size(200, 20) };
            cmbPriority = new RadDropDownList { Location = new System.Drawing.Point(110, 40), Size = new System.Drawing.Size(200, 20) };
            chkRestore = new RadCheckBox { Location = new System.Drawing.Point(110, 68), Text = "Restore deleted leads" };
            buttonOkay = new RadButton { Location = new System.Drawing.Point(160, 100), Size = new System.Drawing.Size(70, 24), Text = "OK" };
            buttonCancel = new RadButton { Location = new System.Drawing.Point(240, 100), Size = new System.Drawing.Size(70, 24), Text = "Cancel" };
            buttonOkay.Click += buttonOkay_Click;
            buttonCancel.Click += (s, e) => DialogResult = DialogResult.Cancel;
            Controls.Add(new Label { Location = new System.Drawing.Point(12, 14), AutoSize = true, Text = "Status" });
            Controls.Add(new Label { Location = new System.Drawing.Point(12, 42), AutoSize = true, Text = "Priority" });
            Controls.AddRange(new Control[] { cmbStatus, cmbPriority, chkRestore, buttonOkay, buttonCancel });
            ClientSize = new System.Drawing.Size(330, 136);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            Load += frmUpdateLeads_Load;
        }

        private void frmUpdateLeads_Load(object sender, EventArgs e)
        {
            Text = Translations.Translation.GetTranslation("Leads group update");
            var lookups = Helper.GetTaskLookupCombos();
            SetComboSource(cmbStatus, lookups.Tables["TaskStatus"], "Name", "Id");
            SetComboSource(cmbPriority, lookups.Tables["TaskPriorities"], "Name", "Id");
            // No selection means "leave as is".
            cmbStatus.SelectedIndex = -1;
            cmbPriority.SelectedIndex = -1;
            // The restore box is visible only for a grid of deleted rows. The OK handler also
            // checks tombstoned, so a hidden box never clears Tombstone.
            chkRestore.Visible = tombstoned;
            TranslationsWinForm.FormTranslations.TranslateForm(this);
        }

        private void buttonOkay_Click(object sender, EventArgs e)
        {
            try
            {
                // Each selected row's Id must be an int. Otherwise the cast throws, and the catch
                // below shows the error without saving.
                var leads = Helper.SelectTableByIds("Leads", SelectedRows.Select(s => (int)s["Id"]).ToList());
                foreach (DataRow row in leads.Rows)
                {
                    if (cmbStatus.SelectedIndex >= 0) row["TaskStatusID"] = cmbStatus.SelectedValue;
                    if (cmbPriority.SelectedIndex >= 0) row["TaskPrioritiesID"] = cmbPriority.SelectedValue;
                    // Writing DBNull.Value to Tombstone is what restores a row. A DataRow column
                    // needs DBNull rather than null to hold no value.
                    if (tombstoned && chkRestore.Checked) row["Tombstone"] = DBNull.Value;
                }
                MDIMain.SaveDataTable(leads);
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                Helper.ShowException(ex);
            }
        }
    }
}
