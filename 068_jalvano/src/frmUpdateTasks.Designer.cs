namespace jalvano
{
    partial class frmUpdateTasks
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmUpdateTasks));
            this.Label3 = new Telerik.WinControls.UI.RadLabel();
            this.cmbLogin = new elbeLix.iRadDropDownList();
            this.cmbTaskGroup = new elbeLix.iRadDropDownList();
            this.Label4 = new Telerik.WinControls.UI.RadLabel();
            this.Label7 = new Telerik.WinControls.UI.RadLabel();
            this.Label6 = new Telerik.WinControls.UI.RadLabel();
            this.cmbStatus = new elbeLix.iRadDropDownList();
            this.cmbPriority = new elbeLix.iRadDropDownList();
            this.btnCancel = new Telerik.WinControls.UI.RadButton();
            this.btnOK = new Telerik.WinControls.UI.RadButton();
            this.lblRowcount = new Telerik.WinControls.UI.RadLabel();
            this.label1 = new Telerik.WinControls.UI.RadLabel();
            this.radCompanyCombo1 = new elbeLix.RadCompanyCombo();
            this.label2 = new Telerik.WinControls.UI.RadLabel();
            this.label5 = new Telerik.WinControls.UI.RadLabel();
            this.txtComment = new Telerik.WinControls.UI.RadTextBox();
            this.dtpTime = new Telerik.WinControls.UI.RadDateTimePicker();
            this.dtpDate = new Telerik.WinControls.UI.RadDateTimePicker();
            this.chkRemainder = new Telerik.WinControls.UI.RadCheckBox();
            this.checkBoxFollowTask = new Telerik.WinControls.UI.RadCheckBox();
            this.txtTaskName = new Telerik.WinControls.UI.RadTextBox();
            this.optAddNameBegining = new Telerik.WinControls.UI.RadRadioButton();
            this.optAddNameEnd = new Telerik.WinControls.UI.RadRadioButton();
            this.optReplaceName = new Telerik.WinControls.UI.RadRadioButton();
            this.groupBox1 = new Telerik.WinControls.UI.RadGroupBox();
            this.radLabel3 = new Telerik.WinControls.UI.RadLabel();
            this.txtNote = new Telerik.WinControls.UI.RadTextBox();
            ((System.ComponentModel.ISupportInitialize)(this.radStatusStrip1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Label3)).BeginInit();
            this.Label3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbLogin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbTaskGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Label4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Label7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Label6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbStatus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbPriority)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnCancel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnOK)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblRowcount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radCompanyCombo1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtComment)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkRemainder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxFollowTask)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtNote)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // radStatusStrip1
            // 
            this.radStatusStrip1.Location = new System.Drawing.Point(0, 294);
            this.radStatusStrip1.Size = new System.Drawing.Size(477, 26);
            // 
            // Label3
            // 
            this.Label3.Controls.Add(this.label1);
            this.Label3.Location = new System.Drawing.Point(11, 12);
            this.Label3.Name = "Label3";
            this.Label3.Size = new System.Drawing.Size(34, 18);
            this.Label3.TabIndex = 30;
            this.Label3.Text = "Login";
            // 
            // cmbLogin
            // 
            this.cmbLogin.AutoCompleteDataSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cmbLogin.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cmbLogin.DropDownAnimationEnabled = true;
            this.cmbLogin.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
            this.cmbLogin.EnableMouseWheel = false;
            this.cmbLogin.Location = new System.Drawing.Point(12, 36);
            this.cmbLogin.MinimumSize = new System.Drawing.Size(45, 20);
            this.cmbLogin.Name = "cmbLogin";
            this.cmbLogin.Size = new System.Drawing.Size(141, 20);
            this.cmbLogin.TabIndex = 28;
            // 
            // cmbTaskGroup
            // 
            this.cmbTaskGroup.AutoCompleteDataSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cmbTaskGroup.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cmbTaskGroup.DropDownAnimationEnabled = true;
            this.cmbTaskGroup.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
            this.cmbTaskGroup.EnableMouseWheel = false;
            this.cmbTaskGroup.Location = new System.Drawing.Point(179, 36);
            this.cmbTaskGroup.MinimumSize = new System.Drawing.Size(45, 20);
            this.cmbTaskGroup.Name = "cmbTaskGroup";
            this.cmbTaskGroup.Size = new System.Drawing.Size(143, 20);
            this.cmbTaskGroup.TabIndex = 29;
            // 
            // Label4
            // 
            this.Label4.Location = new System.Drawing.Point(179, 12);
            this.Label4.Name = "Label4";
            this.Label4.Size = new System.Drawing.Size(63, 18);
            this.Label4.TabIndex = 31;
            this.Label4.Text = "Task Group";
            // 
            // Label7
            // 
            this.Label7.Location = new System.Drawing.Point(11, 63);
            this.Label7.Name = "Label7";
            this.Label7.Size = new System.Drawing.Size(37, 18);
            this.Label7.TabIndex = 40;
            this.Label7.Text = "Status";
            // 
            // Label6
            // 
            this.Label6.Location = new System.Drawing.Point(347, 12);
            this.Label6.Name = "Label6";
            this.Label6.Size = new System.Drawing.Size(42, 18);
            this.Label6.TabIndex = 39;
            this.Label6.Text = "Priority";
            // 
            // cmbStatus
            // 
            this.cmbStatus.AutoCompleteDataSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cmbStatus.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cmbStatus.DropDownAnimationEnabled = true;
            this.cmbStatus.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
            this.cmbStatus.EnableMouseWheel = false;
            this.cmbStatus.Location = new System.Drawing.Point(11, 87);
            this.cmbStatus.MinimumSize = new System.Drawing.Size(45, 20);
            this.cmbStatus.Name = "cmbStatus";
            this.cmbStatus.Size = new System.Drawing.Size(143, 20);
            this.cmbStatus.TabIndex = 38;
            // 
            // cmbPriority
            // 
            this.cmbPriority.AutoCompleteDataSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cmbPriority.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cmbPriority.DropDownAnimationEnabled = true;
            this.cmbPriority.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
            this.cmbPriority.EnableMouseWheel = false;
            this.cmbPriority.Location = new System.Drawing.Point(347, 36);
            this.cmbPriority.MinimumSize = new System.Drawing.Size(45, 20);
            this.cmbPriority.Name = "cmbPriority";
            this.cmbPriority.Size = new System.Drawing.Size(141, 20);
            this.cmbPriority.TabIndex = 37;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(424, 386);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(62, 24);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.button2_Click);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(356, 386);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(62, 24);
            this.btnOK.TabIndex = 5;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.button3_Click);
            // 
            // lblRowcount
            // 
            this.lblRowcount.Location = new System.Drawing.Point(11, 389);
            this.lblRowcount.Name = "lblRowcount";
            this.lblRowcount.Size = new System.Drawing.Size(68, 18);
            this.lblRowcount.TabIndex = 42;
            this.lblRowcount.Text = "lblRowcount";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(1, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(34, 18);
            this.label1.TabIndex = 30;
            this.label1.Text = "Login";
            // 
            // radCompanyCombo1
            // 
            this.radCompanyCombo1.AllowResizeDropDown = true;
            this.radCompanyCombo1.ControlSize = new System.Drawing.Size(1, 1);
            this.radCompanyCombo1.DropDownAnimationEnabled = true;
            this.radCompanyCombo1.DropDownControl = null;
            this.radCompanyCombo1.DropSize = new System.Drawing.Size(310, 350);
            this.radCompanyCombo1.EnableMouseWheel = false;
            this.radCompanyCombo1.Location = new System.Drawing.Point(179, 87);
            this.radCompanyCombo1.MinimumSize = new System.Drawing.Size(45, 20);
            this.radCompanyCombo1.Name = "radCompanyCombo1";
            this.radCompanyCombo1.SelectedItem = null;
            this.radCompanyCombo1.Size = new System.Drawing.Size(143, 20);
            this.radCompanyCombo1.TabIndex = 43;
            this.radCompanyCombo1.Text = "radCompanyCombo1";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(179, 63);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(54, 18);
            this.label2.TabIndex = 44;
            this.label2.Text = "Company";
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(11, 236);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(56, 18);
            this.label5.TabIndex = 45;
            this.label5.Text = "Comment";
            // 
            // txtComment
            // 
            this.txtComment.AutoSize = false;
            this.txtComment.Location = new System.Drawing.Point(11, 259);
            this.txtComment.Multiline = true;
            this.txtComment.Name = "txtComment";
            this.txtComment.Size = new System.Drawing.Size(474, 121);
            this.txtComment.TabIndex = 46;
            // 
            // dtpTime
            // 
            this.dtpTime.CustomFormat = "HH:mm";
            this.dtpTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpTime.Location = new System.Drawing.Point(433, 86);
            this.dtpTime.Name = "dtpTime";
            this.dtpTime.ShowUpDown = true;
            this.dtpTime.Size = new System.Drawing.Size(55, 20);
            this.dtpTime.TabIndex = 49;
            this.dtpTime.TabStop = false;
            this.dtpTime.Text = "13:04";
            this.dtpTime.Value = new System.DateTime(2014, 4, 10, 13, 4, 4, 469);
            // 
            // dtpDate
            // 
            this.dtpDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpDate.Location = new System.Drawing.Point(347, 86);
            this.dtpDate.Name = "dtpDate";
            this.dtpDate.Size = new System.Drawing.Size(85, 20);
            this.dtpDate.TabIndex = 48;
            this.dtpDate.TabStop = false;
            this.dtpDate.Text = "10-04-2014";
            this.dtpDate.Value = new System.DateTime(2014, 4, 10, 13, 4, 4, 478);
            // 
            // chkRemainder
            // 
            this.chkRemainder.CheckState = System.Windows.Forms.CheckState.Indeterminate;
            this.chkRemainder.IsThreeState = true;
            this.chkRemainder.Location = new System.Drawing.Point(347, 63);
            this.chkRemainder.Name = "chkRemainder";
            this.chkRemainder.Size = new System.Drawing.Size(94, 18);
            this.chkRemainder.TabIndex = 47;
            this.chkRemainder.Text = "Reminder date";
            this.chkRemainder.ToggleState = Telerik.WinControls.Enumerations.ToggleState.Indeterminate;
            this.chkRemainder.CheckStateChanged += new System.EventHandler(this.chkRemainder_CheckStateChanged);
            // 
            // checkBoxFollowTask
            // 
            this.checkBoxFollowTask.CheckState = System.Windows.Forms.CheckState.Indeterminate;
            this.checkBoxFollowTask.IsThreeState = true;
            this.checkBoxFollowTask.Location = new System.Drawing.Point(410, 189);
            this.checkBoxFollowTask.Name = "checkBoxFollowTask";
            this.checkBoxFollowTask.Size = new System.Drawing.Size(75, 18);
            this.checkBoxFollowTask.TabIndex = 50;
            this.checkBoxFollowTask.Text = "FollowTask";
            this.checkBoxFollowTask.ToggleState = Telerik.WinControls.Enumerations.ToggleState.Indeterminate;
            // 
            // txtTaskName
            // 
            this.txtTaskName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtTaskName.Location = new System.Drawing.Point(6, 21);
            this.txtTaskName.Name = "txtTaskName";
            this.txtTaskName.Size = new System.Drawing.Size(465, 20);
            this.txtTaskName.TabIndex = 51;
            // 
            // optAddNameBegining
            // 
            this.optAddNameBegining.AutoSize = true;
            this.optAddNameBegining.Location = new System.Drawing.Point(6, 47);
            this.optAddNameBegining.Name = "optAddNameBegining";
            this.optAddNameBegining.Size = new System.Drawing.Size(110, 17);
            this.optAddNameBegining.TabIndex = 52;
            this.optAddNameBegining.Text = "Add to begining";
            // 
            // optAddNameEnd
            // 
            this.optAddNameEnd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.optAddNameEnd.AutoSize = true;
            this.optAddNameEnd.CheckState = System.Windows.Forms.CheckState.Checked;
            this.optAddNameEnd.Location = new System.Drawing.Point(388, 47);
            this.optAddNameEnd.Name = "optAddNameEnd";
            this.optAddNameEnd.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.optAddNameEnd.Size = new System.Drawing.Size(83, 17);
            this.optAddNameEnd.TabIndex = 52;
            this.optAddNameEnd.TabStop = true;
            this.optAddNameEnd.Text = "Add to end";
            // 
            // optReplaceName
            // 
            this.optReplaceName.AutoSize = true;
            this.optReplaceName.Enabled = false;
            this.optReplaceName.ForeColor = System.Drawing.Color.Maroon;
            this.optReplaceName.Location = new System.Drawing.Point(229, 47);
            this.optReplaceName.Name = "optReplaceName";
            this.optReplaceName.Size = new System.Drawing.Size(65, 17);
            this.optReplaceName.TabIndex = 52;
            this.optReplaceName.Text = "Replace";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.txtTaskName);
            this.groupBox1.Controls.Add(this.optReplaceName);
            this.groupBox1.Controls.Add(this.optAddNameBegining);
            this.groupBox1.Controls.Add(this.optAddNameEnd);
            this.groupBox1.Location = new System.Drawing.Point(11, 114);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(477, 72);
            this.groupBox1.TabIndex = 53;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Task Name";
            // 
            // radLabel3
            // 
            this.radLabel3.Location = new System.Drawing.Point(11, 188);
            this.radLabel3.Name = "radLabel3";
            this.radLabel3.Size = new System.Drawing.Size(31, 18);
            this.radLabel3.TabIndex = 55;
            this.radLabel3.Text = "Note";
            // 
            // txtNote
            // 
            this.txtNote.Location = new System.Drawing.Point(11, 212);
            this.txtNote.Name = "txtNote";
            this.txtNote.Size = new System.Drawing.Size(474, 20);
            this.txtNote.TabIndex = 54;
            // 
            // frmUpdateTasks
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(498, 416);
            this.Controls.Add(this.radLabel3);
            this.Controls.Add(this.txtNote);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.radCompanyCombo1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.checkBoxFollowTask);
            this.Controls.Add(this.dtpTime);
            this.Controls.Add(this.dtpDate);
            this.Controls.Add(this.chkRemainder);
            this.Controls.Add(this.txtComment);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lblRowcount);
            this.Controls.Add(this.Label7);
            this.Controls.Add(this.Label6);
            this.Controls.Add(this.cmbStatus);
            this.Controls.Add(this.cmbPriority);
            this.Controls.Add(this.Label3);
            this.Controls.Add(this.cmbLogin);
            this.Controls.Add(this.cmbTaskGroup);
            this.Controls.Add(this.Label4);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmUpdateTasks";
            // 
            // 
            // 
            this.RootElement.ApplyShapeToControl = true;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Update tasks";
            this.Load += new System.EventHandler(this.frmUpdateTasks_Load);
            this.Controls.SetChildIndex(this.Label4, 0);
            this.Controls.SetChildIndex(this.cmbTaskGroup, 0);
            this.Controls.SetChildIndex(this.cmbLogin, 0);
            this.Controls.SetChildIndex(this.Label3, 0);
            this.Controls.SetChildIndex(this.cmbPriority, 0);
            this.Controls.SetChildIndex(this.cmbStatus, 0);
            this.Controls.SetChildIndex(this.Label6, 0);
            this.Controls.SetChildIndex(this.Label7, 0);
            this.Controls.SetChildIndex(this.lblRowcount, 0);
            this.Controls.SetChildIndex(this.label2, 0);
            this.Controls.SetChildIndex(this.label5, 0);
            this.Controls.SetChildIndex(this.txtComment, 0);
            this.Controls.SetChildIndex(this.chkRemainder, 0);
            this.Controls.SetChildIndex(this.dtpDate, 0);
            this.Controls.SetChildIndex(this.dtpTime, 0);
            this.Controls.SetChildIndex(this.checkBoxFollowTask, 0);
            this.Controls.SetChildIndex(this.btnOK, 0);
            this.Controls.SetChildIndex(this.radStatusStrip1, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.radCompanyCombo1, 0);
            this.Controls.SetChildIndex(this.groupBox1, 0);
            this.Controls.SetChildIndex(this.txtNote, 0);
            this.Controls.SetChildIndex(this.radLabel3, 0);
            ((System.ComponentModel.ISupportInitialize)(this.radStatusStrip1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Label3)).EndInit();
            this.Label3.ResumeLayout(false);
            this.Label3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbLogin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbTaskGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Label4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Label7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Label6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbStatus)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbPriority)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnCancel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnOK)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblRowcount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radCompanyCombo1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtComment)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkRemainder)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxFollowTask)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtNote)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        internal Telerik.WinControls.UI.RadLabel Label3;
        internal elbeLix.iRadDropDownList cmbLogin;
        internal elbeLix.iRadDropDownList cmbTaskGroup;
        internal Telerik.WinControls.UI.RadLabel Label4;
        internal Telerik.WinControls.UI.RadLabel Label7;
        internal Telerik.WinControls.UI.RadLabel Label6;
        internal elbeLix.iRadDropDownList cmbStatus;
        internal elbeLix.iRadDropDownList cmbPriority;
        private Telerik.WinControls.UI.RadButton btnCancel;
        private Telerik.WinControls.UI.RadButton btnOK;
        private Telerik.WinControls.UI.RadLabel lblRowcount;
        internal Telerik.WinControls.UI.RadLabel label1;
        private elbeLix.RadCompanyCombo radCompanyCombo1;
        internal Telerik.WinControls.UI.RadLabel label2;
        private Telerik.WinControls.UI.RadLabel label5;
        private Telerik.WinControls.UI.RadTextBox txtComment;
        private Telerik.WinControls.UI.RadDateTimePicker dtpTime;
        private Telerik.WinControls.UI.RadDateTimePicker dtpDate;
        private Telerik.WinControls.UI.RadCheckBox chkRemainder;
        private Telerik.WinControls.UI.RadCheckBox checkBoxFollowTask;
        private Telerik.WinControls.UI.RadTextBox txtTaskName;
        private Telerik.WinControls.UI.RadRadioButton optAddNameBegining;
        private Telerik.WinControls.UI.RadRadioButton optAddNameEnd;
        private Telerik.WinControls.UI.RadRadioButton optReplaceName;
        private Telerik.WinControls.UI.RadGroupBox groupBox1;
        internal Telerik.WinControls.UI.RadLabel radLabel3;
        internal Telerik.WinControls.UI.RadTextBox txtNote;
    }
}
