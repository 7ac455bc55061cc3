/*
 * Applies one set of edits to many Financials records at once. The constructor takes the rows
 * chosen by the caller. The update click disables every control and reads the chosen values on the
 * UI thread. It then runs UpdateTable on a background task, which reloads the records by ID,
 * changes only the fields the user filled in, saves the table and sets DialogResult. A failed task
 * shows the error and turns the controls back on. The Reopen box and the end-date checkbox each
 * clear the other, so only one of the two is normally set.
 */
using jalvoTra;
using elbeLix;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using IContainer = System.ComponentModel.IContainer;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using TranslationsWinForm;

namespace jalvano.GroupUpdate
{
    public class frmFinancialsGroupUpdate : mdiChild
    {
        public frmFinancialsGroupUpdate(IEnumerable<DataRow> rows, System.Windows.Forms.Form owner)
        {
            this.InitializeComponent();
            this.Owner = owner;
            this.selectedRows = rows;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            Helper.LoadCompanyCombo(this.invoiceCompanyCombo);
            this.invoiceCompanyCombo.SetCompany(-1);
            FormTranslations.TranslateForm(this);
        }

        private void updateButton_Click(object sender, EventArgs e)
        {
            this.DisableControls(this);

            // Select is deferred, so the "ID" column is read only when UpdateTable calls ToList on
            // the worker thread.
            IEnumerable<int> ids = this.selectedRows.Select(x => x.Field<int>("ID"));

            // An unchecked picker yields null, which tells UpdateTable to leave that column as it
            // is.
            DateTime? start = this.startDatePicker.Checked ? (DateTime?)this.startDatePicker.Value : null;
            DateTime? end = this.closedDatePicker.Checked ? (DateTime?)this.closedDatePicker.Value : null;

            bool reopen = this.reopenCheckBox.Checked;

            // With no company chosen, invoiceComp is null and InvoiceCompanyID is left unchanged.
            int? invoiceComp = this.invoiceCompanyCombo.SelectedItem != null
                               ? (int?)((Company)this.invoiceCompanyCombo.SelectedItem).Id
                               : null;

            // The continuation runs on the UI synchronization context, so MessageBox and
            // EnableControls touch controls on the UI thread. Only a fault re-enables the form; on
            // success the controls stay disabled.
            Task.Factory.StartNew(() => this.UpdateTable(ids, start, end, reopen, invoiceComp))
                .ContinueWith(t =>
                {
                    if (t.IsFaulted)
                    {
                        MessageBox.Show(this, t.Exception.GetBaseException().Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        this.EnableControls(this);
                    }
                }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// Rows are reloaded from the Financials table by ID rather than edited in the caller's
        /// rows, and the whole table is saved in one call.
        /// </summary>
        private void UpdateTable(IEnumerable<int> affectedRows, DateTime? startTime, DateTime? endTime, bool reOpen, int? invoiceCOmpany)
        {
            DataTable financials = Helper.SelectTableByIds("Financials", affectedRows.ToList());
            foreach (DataRow row in financials.Rows)
            {
                if (startTime.HasValue)
                {
                    row.SetField<DateTime>("Startdate", startTime.Value);
                }
                // An end date takes priority over reopen. For example, with an end date set and
                // reopen ticked, Closed gets the date and is not cleared.
                if (endTime.HasValue)
                {
                    row.SetField<DateTime>("Closed", endTime.Value);
                }
                else if (reOpen)
                {
                    row.SetField<DateTime?>("Closed", null);
                }
                if (invoiceCOmpany.HasValue)
                {
                    row.SetField<int>("InvoiceCompanyID", ((Company)this.invoiceCompanyCombo.SelectedItem).Id);
                }
            }

            MDIMain.SaveDataTable(financials);
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Recurses depth-first, so nested containers and their children are disabled as well as
        /// top-level controls.
        /// </summary>
        private void DisableControls(Control con)
        {
            foreach (Control c in con.Controls)
            {
                this.DisableControls(c);
            }

            con.Enabled = false;
        }

        private void EnableControls(Control con)
        {
            foreach (Control c in con.Controls)
            {
                this.EnableControls(c);
            }

            con.Enabled = true;
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private void reopenCheckBox_CheckStateChanged(object sender, EventArgs e)
        {
            // Reopening means clearing Closed, so a date that would be written to Closed is
            // switched off.
            if (this.reopenCheckBox.Checked)
            {
                this.closedDatePicker.Checked = false;
            }
        }

        private void closedDatePicker_ValueChanged(object sender, EventArgs e)
        {
            // Ticking the end-date checkbox undoes reopen, keeping the two choices exclusive.
            if ((sender as DateTimePicker).Checked)
            {
                this.reopenCheckBox.Checked = false;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmFinancialsGroupUpdate));
            this.invoiceCompanyCombo = new RadCompanyCombo();
            this.startDatePicker = new DateTimePicker();
            this.startDateLabel = new Telerik.WinControls.UI.RadLabel();
            this.closedDateLabel = new Telerik.WinControls.UI.RadLabel();
            this.closedDatePicker = new DateTimePicker();
            this.label1 = new Telerik.WinControls.UI.RadLabel();
            this.updateButton = new Telerik.WinControls.UI.RadButton();
            this.cancelButton = new Telerik.WinControls.UI.RadButton();
            this.reopenCheckBox = new Telerik.WinControls.UI.RadCheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.radStatusStrip1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceCompanyCombo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.startDateLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.closedDateLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.updateButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cancelButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.reopenCheckBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // radStatusStrip1
            // 
            this.radStatusStrip1.Location = new System.Drawing.Point(0, 294);
            this.radStatusStrip1.Size = new System.Drawing.Size(477, 26);
            // 
            // invoiceCompanyCombo
            // 
            this.invoiceCompanyCombo.AllowResizeDropDown = true;
            this.invoiceCompanyCombo.ControlSize = new System.Drawing.Size(1, 1);
            this.invoiceCompanyCombo.DropDownAnimationEnabled = true;
            this.invoiceCompanyCombo.DropDownControl = null;
            this.invoiceCompanyCombo.DropSize = new System.Drawing.Size(310, 350);
            this.invoiceCompanyCombo.EnableMouseWheel = false;
            this.invoiceCompanyCombo.Location = new System.Drawing.Point(12, 36);
            this.invoiceCompanyCombo.MinimumSize = new System.Drawing.Size(45, 20);
            this.invoiceCompanyCombo.Name = "invoiceCompanyCombo";
            this.invoiceCompanyCombo.SelectedItem = null;
            this.invoiceCompanyCombo.Size = new System.Drawing.Size(204, 20);
            this.invoiceCompanyCombo.TabIndex = 14;
            this.invoiceCompanyCombo.Text = "invoiceCompanyCombo";

            // 
            // startDatePicker
            // 
            this.startDatePicker.Checked = false;
            this.startDatePicker.CustomFormat = "dd-MM-yyyy";
            this.startDatePicker.Format = DateTimePickerFormat.Custom;
            this.startDatePicker.Location = new System.Drawing.Point(12, 86);
            this.startDatePicker.Name = "startDatePicker";
            this.startDatePicker.RightToLeft = RightToLeft.No;
            this.startDatePicker.ShowCheckBox = true;
            this.startDatePicker.Size = new System.Drawing.Size(204, 20);
            this.startDatePicker.TabIndex = 15;
            // 
            // startDateLabel
            // 
            this.startDateLabel.Location = new System.Drawing.Point(12, 62);
            this.startDateLabel.Name = "startDateLabel";
            this.startDateLabel.Size = new System.Drawing.Size(56, 18);
            this.startDateLabel.TabIndex = 16;
            this.startDateLabel.Text = "Start Date";
            // 
            // closedDateLabel
            // 
            this.closedDateLabel.Location = new System.Drawing.Point(12, 112);
            this.closedDateLabel.Name = "closedDateLabel";
            this.closedDateLabel.Size = new System.Drawing.Size(52, 18);
            this.closedDateLabel.TabIndex = 17;
            this.closedDateLabel.Text = "End Date";
            // 
            // closedDatePicker
            // 
            this.closedDatePicker.Checked = false;
            this.closedDatePicker.CustomFormat = "dd-MM-yyyy";
            this.closedDatePicker.Format = DateTimePickerFormat.Custom;
            this.closedDatePicker.Location = new System.Drawing.Point(12, 136);
            this.closedDatePicker.Name = "closedDatePicker";
            this.closedDatePicker.ShowCheckBox = true;
            this.closedDatePicker.Size = new System.Drawing.Size(131, 20);
            this.closedDatePicker.TabIndex = 18;
            this.closedDatePicker.ValueChanged += new EventHandler(this.closedDatePicker_ValueChanged);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(12, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(92, 18);
            this.label1.TabIndex = 19;
            this.label1.Text = "Invoice Company";
            // 
            // updateButton
            // 
            this.updateButton.Location = new System.Drawing.Point(12, 175);
            this.updateButton.Name = "updateButton";
            this.updateButton.Size = new System.Drawing.Size(99, 23);
            this.updateButton.TabIndex = 20;
            this.updateButton.Text = "Update";
            this.updateButton.Click += new EventHandler(this.updateButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Location = new System.Drawing.Point(118, 175);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(98, 23);
            this.cancelButton.TabIndex = 21;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.Click += new EventHandler(this.cancelButton_Click);
            // 
            // reopenCheckBox
            // 
            this.reopenCheckBox.Location = new System.Drawing.Point(149, 138);
            this.reopenCheckBox.Name = "reopenCheckBox";
            this.reopenCheckBox.Size = new System.Drawing.Size(59, 18);
            this.reopenCheckBox.TabIndex = 22;
            this.reopenCheckBox.Text = "Reopen";
            this.reopenCheckBox.CheckStateChanged += new EventHandler(this.reopenCheckBox_CheckStateChanged);
            // 
            // frmFinancialsGroupUpdate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(228, 210);
            this.Controls.Add(this.reopenCheckBox);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.updateButton);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.closedDatePicker);
            this.Controls.Add(this.closedDateLabel);
            this.Controls.Add(this.startDateLabel);
            this.Controls.Add(this.startDatePicker);
            this.Controls.Add(this.invoiceCompanyCombo);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            this.Name = "frmFinancialsGroupUpdate";
            this.RootElement.ApplyShapeToControl = true;
            this.Text = "Group Update";

            this.Controls.SetChildIndex(this.invoiceCompanyCombo, 0);
            this.Controls.SetChildIndex(this.startDatePicker, 0);
            this.Controls.SetChildIndex(this.startDateLabel, 0);
            this.Controls.SetChildIndex(this.closedDateLabel, 0);
            this.Controls.SetChildIndex(this.closedDatePicker, 0);
            this.Controls.SetChildIndex(this.radStatusStrip1, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.updateButton, 0);
            this.Controls.SetChildIndex(this.cancelButton, 0);
            this.Controls.SetChildIndex(this.reopenCheckBox, 0);


            ((System.ComponentModel.ISupportInitialize)(this.radStatusStrip1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceCompanyCombo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.startDateLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.closedDateLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.updateButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cancelButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.reopenCheckBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Each row must have an int "ID" column, which updateButton_Click reads.
        /// </summary>
        private IEnumerable<DataRow> selectedRows;
        private RadCompanyCombo invoiceCompanyCombo;
        private DateTimePicker startDatePicker;
        private Telerik.WinControls.UI.RadLabel startDateLabel;
        private Telerik.WinControls.UI.RadLabel closedDateLabel;
        private DateTimePicker closedDatePicker;
        private Telerik.WinControls.UI.RadLabel label1;
        private Telerik.WinControls.UI.RadButton updateButton;
        private Telerik.WinControls.UI.RadButton cancelButton;
        private Telerik.WinControls.UI.RadCheckBox reopenCheckBox;
        private IContainer components = null;
    }
}
