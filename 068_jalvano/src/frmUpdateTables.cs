/*
 * A group-update dialog that loads the rows chosen in SelectedRows from the table named by
 * TableName and writes the same edits into every one of them. On load, two background tasks run
 * side by side: one fills the shared dataTable field, and the other fills the customer and
 * invoice-company combos. OK is enabled only after both tasks finish, because buttonOkay_Click
 * reads dataTable. Changing an editor ticks its paired checkbox, and OK writes only ticked editors
 * and the three-state boxes that are not indeterminate. TableName also decides which controls are
 * shown and which columns are written.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using jalvoTra;
using elbeLix;
using Telerik.WinControls.UI;

namespace jalvano
{
    public partial class frmUpdateTables : mdiChild
    {
        /// <summary>
        /// Falls back to Program.TableName in Load when it is empty or whitespace. Several branches
        /// compare it exactly, such as "SIPExtensions", "Faxes" and "MobileNumbers".
        /// </summary>
        public string TableName = string.Empty;
        /// <summary>
        /// Null until StartLoadTableTask assigns it on a worker thread; buttonOkay_Click
        /// dereferences it, so OK must stay disabled until then.
        /// </summary>
        System.Data.DataTable dataTable = null;

        public frmUpdateTables()
        {
            this.InitializeComponent();
        }

        private void frmUpdateTables_Load(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(TableName) && Program != null) TableName = Program.TableName;
            this.Text = Translations.Translation.GetTranslation(TableName) + " " + Translations.Translation.GetTranslation("group update");
            // The pickers end up empty; their ValueChanged handlers tick the matching set-box only
            // while a value is present.
            this.radStartDate.Value = DateTime.Now;
            this.dtpCloseDate.Value = DateTime.Now;
            this.radStartDate.SetToNullValue();
            this.dtpCloseDate.SetToNullValue();
            HandleInVisbileControls();
                        
            if (TableName == "SIPExtensions")
            {
                // This local shadows the dataTable field. The blank row added next gives an empty
                // choice, which saving turns into DBNull because its SelectedValue is not an int.
                var dataTable = MDIMain.GetDataTable("SELECT * FROM SIPExtensionStates WHERE WLOperatorID = @wloid", "@wloid", Helper.loginResult.System.WLOperatorId);
                dataTable.Rows.Add();
                dataTable.DefaultView.Sort = "ID asc";
                SetComboSource(stateComboBox, dataTable, "Description", "Id");
                // Reset after binding, since stateComboBox_SelectedValueChanged ticks this box on
                // any selection change.
                this.stateCheckBox.Checked = false;
            }

            // A first fill only; StartLoadCompaniesTask reloads this combo with the permitted
            // companies and selects the current company.
            Helper.LoadCompanyCombo(cbInvoiceCompany);
            this.cbInvoiceCompany.SetCompany(-1);

            TranslationsWinForm.FormTranslations.TranslateForm(this);
            lblRowcount.Text = Translations.Translation.GetTranslation("Rows") + " : " + SelectedRows.Count;

            // The loads run off the UI thread. If either task throws, WaitAll rethrows, OK stays
            // disabled and the error is shown through Invoke on the UI thread.
            Task.Run(() =>
            {
                try
                {
                var tasks = new Task[] { StartLoadTableTask(), StartLoadCompaniesTask() };
                Task.WaitAll(tasks);
                this.buttonOkay.Invoke(new Action(() =>
                {
                    this.buttonOkay.Enabled = true;
                }));
                }
                catch (Exception ex)
                {
                    this.Invoke(new Action(() => Helper.ShowException(ex)));
                }
                
            });
        }

        private Task StartLoadTableTask()
        {
            return Task.Run(() =>
            {
                // Each selected item must be a DataRow with an int "Id"; any other type throws,
                // and that error surfaces through WaitAll.
                var ids = SelectedRows.Cast<System.Data.DataRow>().Select(s => (int)s["Id"]).ToList();
                dataTable = Helper.SelectTableByIds(TableName, ids);


            });
        }

        private Task StartLoadCompaniesTask()
        {
            return Task.Run(() =>
            {
                // The permission checks run on the worker thread, while all control updates below
                // are marshalled through Invoke.
                var canEditWhitelabel = Helper.ValidateEmployeeFunction(EmployeeFunctions.EditWhiteLabelCompanies);
                var canMoveToOtherCustomer = Helper.ValidateEmployeeFunction(EmployeeFunctions.MoveToOtherCustomer);
                // With the whitelabel permission the cross-whitelabel company list is offered;
                // otherwise Helper.companies is.
                var visbileCompanies = canEditWhitelabel ? Helper.CrossWhitelabelCompanies : Helper.companies;
                cbCustomer.Invoke(new Action(() =>
                {
                    Helper.LoadCompanyCombo(this.cbCustomer, visbileCompanies);
                    this.cbCustomer.SetCompany(Helper.company.Id);
                    this.cbCustomer.Enabled = canMoveToOtherCustomer;
                    this.chkSetCustomer.Enabled = canMoveToOtherCustomer;

                    Helper.LoadCompanyCombo(cbInvoiceCompany, visbileCompanies);
                    this.cbInvoiceCompany.SetCompany(Helper.company.Id);
                    this.cbInvoiceCompany.Enabled = true;
                    // Reset after the programmatic selections so that they, even if they raise
                    // SelectedValueChanged, do not mark customer or invoice company for writing.
                    this.chkSetCustomer.ToggleState = Telerik.WinControls.Enumerations.ToggleState.Off;
                    this.chkSetInvoiceCompany.ToggleState = Telerik.WinControls.Enumerations.ToggleState.Off;
                }));

            });
        }

        private void buttonOkay_Click(object sender, EventArgs e)
        {
            try
            {
                string invoiceCompanyIDColumnName;
                bool hasValidFields;

                // The Dravilor customer change is written straight to the database here for every
                // loaded row with a numeric ID, before the row loop; with one row it is left to
                // the row loop and SaveDataTable alone. Example: IDs 7, 9 and 12 give "WHERE ID IN
                // (7,9,12)".
                if (dataTable.Rows.Count > 1 &&
                    TableName.IsEquals("Dravilor") &&
                    cbCustomer.SelectedItem != null &&
                    chkSetCustomer.Checked)
                {
                    var ids = "";
                    var customerId = ((Company)cbCustomer.SelectedItem).Id;
                    foreach (System.Data.DataRow dr in dataTable.Rows)
                    {
                        int i;
                        if (int.TryParse(dr["ID"].ToString(), out i))
                        {
                            ids += string.IsNullOrWhiteSpace(ids) ? i.ToString() : "," + i;
                        }
                    }

                    if (!string.IsNullOrWhiteSpace(ids))
                    {
                        string sql = string.Format("UPDATE pbxdata.dbo.Dravilor SET Company = {0} WHERE ID IN ({1})", customerId, ids);
                        MDIMain.ExecuteNonQuery(sql);
                    }
                    
                }

                // SIPExtensions stores the invoice company in AccountNumber; every other table
                // uses InvoiceCompanyID.
                invoiceCompanyIDColumnName = TableName == "SIPExtensions" ? "AccountNumber" : "InvoiceCompanyID";
                hasValidFields = (dataTable.Columns.Contains("InvoiceCompanyID") || dataTable.Columns.Contains("AccountNumber"));

                foreach (System.Data.DataRow dr in dataTable.Rows)
                {
                    if (cbInvoiceCompany.SelectedItem != null & hasValidFields && chkSetInvoiceCompany.Checked)
                    {
                        dr[invoiceCompanyIDColumnName] = (cbInvoiceCompany.SelectedItem as Company).Id;
                    }

                    // Written only while the picker is visible and ticked; an empty picker stores
                    // DBNull, which clears the closed date.
                    if (dr.Table.Columns.Contains("Closed") && this.dtpCloseDate.Visible && chkSetClosedDate.Checked)
                    {
                        if (dtpCloseDate.NullableValue != null)
                        {
                            dr["Closed"] = this.dtpCloseDate.Value;
                        }
                        else
                        {
                            dr["Closed"] = Convert.DBNull;
                        }
                    }

                    if (stateCheckBox.Checked)
                    {
                        // A selected value of -1 or the empty entry stores DBNull, clearing the state.
                        dr["StateID"] = !(stateComboBox.SelectedValue is int) || (int)stateComboBox.SelectedValue == -1 ? Convert.DBNull : stateComboBox.SelectedValue;
                    }

                    // StartDate takes precedence, and PortDate is the fallback, matching the
                    // MobileNumbers relabel. A table with neither column is left unchanged.
                    if (radStartDate.NullableValue != null && chkSetStartDate.Checked)
                    {
                        if (dr.Table.Columns.Contains("StartDate")) dr["StartDate"] = this.radStartDate.Value;
                        else if (dr.Table.Columns.Contains("PortDate")) dr["PortDate"] = this.radStartDate.Value;
                    }
                    
                    if (cbCustomer.SelectedItem != null && chkSetCustomer.Checked)
                    {
                        dr["Company"] = ((Company)cbCustomer.SelectedItem).Id;
                    }

                    // Indeterminate means leave unchanged, while checked or unchecked writes true
                    // or false. The visibility test keeps hidden boxes from writing, such as
                    // NoShow for Faxes, MobileNumbers and Dravilor.
                    if (chkNoShow.CheckState != CheckState.Indeterminate && this.chkNoShow.Visible)
                    {
                        if (dr.Table.Columns.Contains("NoShow"))
                            dr["NoShow"] = chkNoShow.Checked;
                    }
                    if (chkListedNumber.CheckState != CheckState.Indeterminate && this.chkListedNumber.Visible)
                    {
                        if (dr.Table.Columns.Contains("ListedNumber"))
                            dr["ListedNumber"] = chkListedNumber.Checked;
                    }
                }

                // All row edits are saved in one call. DialogResult is set only after a successful
                // save, so an exception leaves the dialog open with the error shown.
                MDIMain.SaveDataTable(dataTable);
                DialogResult = System.Windows.Forms.DialogResult.OK;
            }
            catch (Exception ex)
            {
                Helper.ShowException(ex);
            }

        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }
        /// <summary>
        /// Only one branch applies per table. The first three compare with ==, and DDI and Dravilor
        /// use IsEquals.
        /// </summary>
        private void HandleInVisbileControls()
        {
            if (TableName == "Faxes")
            {
                this.chkNoShow.Visible = false;
            }
            else if (TableName == "MobileNumbers")
            {
                this.labelStartDate.Text = "PortDate";
                this.chkNoShow.Visible = false;
            }
            else if (TableName == "SIPExtensions")
            {
                this.labelInvoiceCompany.Text = "Account Number";
                this.stateCheckBox.Visible = true;
                this.stateComboBox.Visible = true;
                this.stateLabel.Visible = true;
            }
            else if(TableName.IsEquals("DDI"))
            {
                this.chkListedNumber.Visible = true;
            }
            else if (TableName.IsEquals("Dravilor"))
            {
                this.chkNoShow.Visible = false;
            }
        }

        /// <summary>
        /// Any change of customer marks it for writing, including a later change back to the
        /// original company.
        /// </summary>
        private void cbCustomer_SelectedValueChanged(object sender, OldNewEventArgs<object> e)
        {
            this.chkSetCustomer.Checked = true;
        }

        private void cbInvoiceCompany_SelectedValueChanged(object sender, OldNewEventArgs<object> e)
        {
            this.chkSetInvoiceCompany.Checked = true;
        }

        /// <summary>
        /// Clearing the picker unticks the box, so an empty start date is never written.
        /// </summary>
        private void radStartDate_ValueChanged(object sender, EventArgs e)
        {
            this.chkSetStartDate.Checked = radStartDate.NullableValue != null;
        }

        /// <summary>
        /// Unlike the start date, unticking here also stops a clearing write; a ticked box with an
        /// empty picker writes DBNull.
        /// </summary>
        private void dtpCloseDate_ValueChanged(object sender, EventArgs e)
        {
            this.chkSetClosedDate.Checked = dtpCloseDate.NullableValue != null;
        }

        /// <summary>
        /// Any state change marks the state for writing, even when the empty entry is picked, which
        /// clears StateID on save.
        /// </summary>
        private void stateComboBox_SelectedValueChanged(object sender, EventArgs e)
        {
            this.stateCheckBox.Checked = true;
        }
    }
}
