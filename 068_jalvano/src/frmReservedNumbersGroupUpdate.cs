/*
 * Reserves every number in the rows it is given for one customer. Existing ReservedNumbers rows
 * are moved to that customer, and missing numbers get new rows with the network operator passed
 * in. The reservation end date is set only if its box is ticked. All changes are collected in one
 * table and saved with one SaveDataTable call, so either every change is sent or none is.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using jalvoTra;
using elbeLix;
using Telerik.WinControls.UI;

namespace jalvano
{
    /// <summary>
    /// "Customer group update" of reserved or available numbers: every selected number is reserved
    /// for the chosen customer (an existing ReservedNumbers row is moved, a missing one is added
    /// with the given network operator), with an optional reservation end.
    /// </summary>
    public class frmReservedNumbersGroupUpdate : RadForm
    {
        /// <summary>
        /// Rows from the caller's grid; only their Number column is read.
        /// </summary>
        private readonly List<DataRow> rows;
        private readonly RadTableEdit table;
        private readonly int networkOperator;
        private RadCompanyCombo cbCustomer;
        private RadDateTimePicker dtpReservationEnd;
        private RadCheckBox chkReservationEnd;
        private RadButton buttonOkay;
        private RadButton buttonCancel;

        public frmReservedNumbersGroupUpdate(List<DataRow> rows, RadTableEdit table, int networkOperator)
        {
            this.rows = rows;
            this.table = table;
            this.networkOperator = networkOperator;
            InitializeComponent();
            // Making the grid's form the Owner keeps the dialog above it and lets CenterParent
            // centre on it. A null table leaves no owner.
            Owner = table?.FindForm();
        }

        private void InitializeComponent()
        {
            cbCustomer = new RadCompanyCombo { Location = new System.Drawing.Point(120, 12), Size = new System.Drawing.Size(220, 20) };
            chkReservationEnd = new RadCheckBox { Location = new System.Drawing.Point(12, 42), Text = "Reservation end" };
            dtpReservationEnd = new RadDateTimePicker { Location = new System.Drawing.Point(120, 40), Size = new System.Drawing.Size(220, 20) };
            buttonOkay = new RadButton { Location = new System.Drawing.Point(190, 76), Size = new System.Drawing.Size(70, 24), Text = "OK" };
            buttonCancel = new RadButton { Location = new System.Drawing.Point(270, 76), Size = new System.Drawing.Size(70, 24), Text = "Cancel" };
            buttonOkay.Click += buttonOkay_Click;
            buttonCancel.Click += (s, e) => DialogResult = DialogResult.Cancel;
            Controls.Add(new Label { Location = new System.Drawing.Point(12, 14), AutoSize = true, Text = "Customer" });
            Controls.AddRange(new Control[] { cbCustomer, chkReservationEnd, dtpReservationEnd, buttonOkay, buttonCancel });
            ClientSize = new System.Drawing.Size(360, 112);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            Load += frmReservedNumbersGroupUpdate_Load;
        }

        private void frmReservedNumbersGroupUpdate_Load(object sender, EventArgs e)
        {
            // The title shows how many numbers will be updated, for example "Customer group update
            // (12)".
            Text = Translations.Translation.GetTranslation("Customer group update") + " (" + rows.Count + ")";
            Helper.LoadCompanyCombo(cbCustomer);
            // Starts on Helper.company, so the customer has to be changed on purpose.
            cbCustomer.SetCompany(Helper.company.Id);
            dtpReservationEnd.Value = DateTime.Today;
            TranslationsWinForm.FormTranslations.TranslateForm(this);
        }

        private void buttonOkay_Click(object sender, EventArgs e)
        {
            // Without a chosen customer the click does nothing and the dialog stays open.
            if (!(cbCustomer.SelectedItem is Company customer)) return;
            try
            {
                // An empty result with the table's columns collects both moved and new rows for
                // one save.
                var reserved = MDIMain.GetDataTable("SELECT * FROM ReservedNumbers WHERE 1 = 2");
                reserved.TableName = "ReservedNumbers";
                foreach (DataRow row in rows)
                {
                    var number = row["Number"].ToString().Trim();
                    // Each number needs its own query. Only the first matching row is taken, even
                    // if there are more.
                    var existing = MDIMain.GetDataTable("SELECT * FROM ReservedNumbers WHERE Number = @number", "@number", number);
                    DataRow target;
                    if (existing.Rows.Count > 0)
                    {
                        // ImportRow keeps the row's state as unchanged. The edits below therefore
                        // mark it modified, and it is saved as an update instead of an insert.
                        reserved.ImportRow(existing.Rows[0]);
                        target = reserved.Rows[reserved.Rows.Count - 1];
                    }
                    else
                    {
                        target = reserved.NewRow();
                        target["Number"] = number;
                        target["MobileNetworkOperatorId"] = networkOperator;
                        reserved.Rows.Add(target);
                    }
                    target["Company"] = customer.Id;
                    // When the box is unticked, an existing reservation end stays as it was, and
                    // new rows get none.
                    if (chkReservationEnd.Checked) target["ReservationEnd"] = dtpReservationEnd.Value.Date;
                }
                MDIMain.SaveDataTable(reserved);
                // Closing with OK only after the save succeeded tells the caller the data changed.
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                // On failure the error is shown and the dialog stays open, so the user can retry
                // or cancel.
                Helper.ShowException(ex);
            }
        }
    }
}
