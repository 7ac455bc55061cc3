using System;
using System.Windows.Forms;

namespace VirtualPBXNew
{
    partial class frmPhoneNumber
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblPhoneNumber = new Telerik.WinControls.UI.RadLabel();
            this.txtPhoneNumber = new Telerik.WinControls.UI.RadTextBox();
            this.lblExtension = new Telerik.WinControls.UI.RadLabel();
            this.cmbPhones = new Telerik.WinControls.UI.RadDropDownList();
            this.pnlPriority = new System.Windows.Forms.Panel();
            this.lblPriority = new Telerik.WinControls.UI.RadLabel();
            this.numPriority = new Telerik.WinControls.UI.RadSpinEditor();
            this.pnlPosition = new System.Windows.Forms.Panel();
            this.chkPosition = new Telerik.WinControls.UI.RadCheckBox();
            this.numPosition = new Telerik.WinControls.UI.RadSpinEditor();
            this.chkSchedule = new Telerik.WinControls.UI.RadCheckBox();
            this.timePickerCFWD = new System.Windows.Forms.DateTimePicker();
            this.btnOK = new Telerik.WinControls.UI.RadButton();
            this.btnCancel = new Telerik.WinControls.UI.RadButton();
            this.pnlPriority.SuspendLayout();
            this.pnlPosition.SuspendLayout();
            this.SuspendLayout();
            //
            // lblPhoneNumber
            //
            this.lblPhoneNumber.Location = new System.Drawing.Point(12, 12);
            this.lblPhoneNumber.Name = "lblPhoneNumber";
            this.lblPhoneNumber.Size = new System.Drawing.Size(90, 18);
            this.lblPhoneNumber.Text = "Phone Number";
            //
            // txtPhoneNumber
            //
            this.txtPhoneNumber.Location = new System.Drawing.Point(110, 10);
            this.txtPhoneNumber.Name = "txtPhoneNumber";
            this.txtPhoneNumber.Size = new System.Drawing.Size(170, 20);
            this.txtPhoneNumber.TabIndex = 0;
            //
            // lblExtension
            //
            this.lblExtension.Location = new System.Drawing.Point(12, 12);
            this.lblExtension.Name = "lblExtension";
            this.lblExtension.Size = new System.Drawing.Size(90, 18);
            this.lblExtension.Text = "Extensions";
            this.lblExtension.Visible = false;
            //
            // cmbPhones
            //
            this.cmbPhones.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
            this.cmbPhones.Location = new System.Drawing.Point(110, 10);
            this.cmbPhones.Name = "cmbPhones";
            this.cmbPhones.Size = new System.Drawing.Size(170, 20);
            this.cmbPhones.TabIndex = 1;
            this.cmbPhones.Visible = false;
            //
            // pnlPriority
            //
            this.pnlPriority.Controls.Add(this.lblPriority);
            this.pnlPriority.Controls.Add(this.numPriority);
            this.pnlPriority.Location = new System.Drawing.Point(0, 36);
            this.pnlPriority.Name = "pnlPriority";
            this.pnlPriority.Size = new System.Drawing.Size(292, 28);
            this.pnlPriority.Visible = false;
            //
            // lblPriority
            //
            this.lblPriority.Location = new System.Drawing.Point(12, 5);
            this.lblPriority.Name = "lblPriority";
            this.lblPriority.Size = new System.Drawing.Size(90, 18);
            this.lblPriority.Text = "Priority";
            //
            // numPriority
            //
            this.numPriority.Location = new System.Drawing.Point(110, 3);
            this.numPriority.Maximum = new decimal(new int[] { 100, 0, 0, 0 });
            this.numPriority.Name = "numPriority";
            this.numPriority.Size = new System.Drawing.Size(60, 20);
            this.numPriority.TabIndex = 2;
            //
            // pnlPosition
            //
            this.pnlPosition.Controls.Add(this.chkPosition);
            this.pnlPosition.Controls.Add(this.numPosition);
            this.pnlPosition.Location = new System.Drawing.Point(0, 64);
            this.pnlPosition.Name = "pnlPosition";
            this.pnlPosition.Size = new System.Drawing.Size(292, 28);
            this.pnlPosition.Visible = false;
            //
            // chkPosition
            //
            this.chkPosition.Location = new System.Drawing.Point(12, 5);
            this.chkPosition.Name = "chkPosition";
            this.chkPosition.Size = new System.Drawing.Size(90, 18);
            this.chkPosition.Text = "Position";
            this.chkPosition.CheckStateChanged += new System.EventHandler(this.chkPosition_CheckStateChanged);
            //
            // numPosition
            //
            this.numPosition.Enabled = false;
            this.numPosition.Location = new System.Drawing.Point(110, 3);
            this.numPosition.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numPosition.Name = "numPosition";
            this.numPosition.Size = new System.Drawing.Size(60, 20);
            this.numPosition.TabIndex = 3;
            this.numPosition.Value = new decimal(new int[] { 1, 0, 0, 0 });
            //
            // chkSchedule
            //
            this.chkSchedule.Location = new System.Drawing.Point(12, 40);
            this.chkSchedule.Name = "chkSchedule";
            this.chkSchedule.Size = new System.Drawing.Size(90, 18);
            this.chkSchedule.Text = "Schedule";
            this.chkSchedule.Visible = false;
            this.chkSchedule.CheckStateChanged += new System.EventHandler(this.chkSchedule_CheckStateChanged);
            this.chkSchedule.VisibleChanged += new System.EventHandler(this.chkSchedule_VisibleChanged);
            //
            // timePickerCFWD
            //
            this.timePickerCFWD.Location = new System.Drawing.Point(110, 38);
            this.timePickerCFWD.Name = "timePickerCFWD";
            this.timePickerCFWD.Size = new System.Drawing.Size(170, 20);
            this.timePickerCFWD.TabIndex = 4;
            this.timePickerCFWD.Visible = false;
            //
            // btnOK
            //
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(110, 98);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(80, 24);
            this.btnOK.TabIndex = 5;
            this.btnOK.Text = "OK";
            //
            // btnCancel
            //
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(200, 98);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 24);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "Cancel";
            //
            // frmPhoneNumber
            //
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 132);
            this.Controls.Add(this.lblPhoneNumber);
            this.Controls.Add(this.txtPhoneNumber);
            this.Controls.Add(this.lblExtension);
            this.Controls.Add(this.cmbPhones);
            this.Controls.Add(this.pnlPriority);
            this.Controls.Add(this.pnlPosition);
            this.Controls.Add(this.chkSchedule);
            this.Controls.Add(this.timePickerCFWD);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmPhoneNumber";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Phone Number";
            this.Shown += new System.EventHandler(this.frmPhoneNumber_Shown);
            this.pnlPriority.ResumeLayout(false);
            this.pnlPosition.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        internal Telerik.WinControls.UI.RadLabel lblPhoneNumber;
        internal Telerik.WinControls.UI.RadTextBox txtPhoneNumber;
        internal Telerik.WinControls.UI.RadLabel lblExtension;
        internal Telerik.WinControls.UI.RadDropDownList cmbPhones;
        internal System.Windows.Forms.Panel pnlPriority;
        internal Telerik.WinControls.UI.RadLabel lblPriority;
        internal Telerik.WinControls.UI.RadSpinEditor numPriority;
        internal System.Windows.Forms.Panel pnlPosition;
        internal Telerik.WinControls.UI.RadCheckBox chkPosition;
        internal Telerik.WinControls.UI.RadSpinEditor numPosition;
        internal Telerik.WinControls.UI.RadCheckBox chkSchedule;
        internal System.Windows.Forms.DateTimePicker timePickerCFWD;
        internal Telerik.WinControls.UI.RadButton btnOK;
        internal Telerik.WinControls.UI.RadButton btnCancel;
    }
}
