namespace jalvoTra
{
    partial class frmRadTaskDetail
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Telerik.WinControls.UI.TableViewDefinition tableViewDefinition1 = new Telerik.WinControls.UI.TableViewDefinition();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmRadTaskDetail));
            this.panel2 = new Telerik.WinControls.UI.RadPanel();
            this.btnExpandComments = new Telerik.WinControls.UI.RadToggleButton();
            this.radGridView1 = new elbeLix.RadHtmlGrid();
            this.radButtonReplyTask = new Telerik.WinControls.UI.RadButton();
            this.btnAddNewMail = new Telerik.WinControls.UI.RadButton();
            this.txtFromEmail = new Telerik.WinControls.UI.RadTextBox();
            this.btnAddFromEmailToCompany = new Telerik.WinControls.UI.RadButton();
            this.panel1 = new Telerik.WinControls.UI.RadPanel();
            this.txtDescription = new elbeLix.DevHtmlEditor();
            this.panel3 = new System.Windows.Forms.Panel();
            this.btnReleaseNote = new Telerik.WinControls.UI.RadButton();
            this.uAddDepartmentDefaultText1 = new uAddDepartmentDefaultText();
            this.labelCompanyName = new Telerik.WinControls.UI.RadLabel();
            this.linkLabelChangeCompany = new System.Windows.Forms.LinkLabel();
            this.radLabel3 = new Telerik.WinControls.UI.RadLabel();
            this.linkLabelChangeToMyLogin = new System.Windows.Forms.LinkLabel();
            this.txtNote = new Telerik.WinControls.UI.RadTextBox();
            this.Label1 = new Telerik.WinControls.UI.RadLabel();
            this.btnTFS = new Telerik.WinControls.UI.RadButton();
            this.Label2 = new Telerik.WinControls.UI.RadLabel();
            this.txtName = new Telerik.WinControls.UI.RadTextBox();
            this.chkRemainder = new Telerik.WinControls.UI.RadCheckBox();
            this.dtpDate = new Telerik.WinControls.UI.RadDateTimePicker();
            this.radLabel1 = new Telerik.WinControls.UI.RadLabel();
            this.dtpTime = new Telerik.WinControls.UI.RadDateTimePicker();
            this.radTextCreatedTime = new Telerik.WinControls.UI.RadTextBox();
            this.radTextCreatedUser = new Telerik.WinControls.UI.RadTextBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.panelMain = new System.Windows.Forms.Panel();
            this.panelscroll = new System.Windows.Forms.Panel();
            this.splitter1 = new System.Windows.Forms.Splitter();
            ((System.ComponentModel.ISupportInitialize)(this.radStatusStrip1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panel2)).BeginInit();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnExpandComments)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGridView1.MasterTemplate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radButtonReplyTask)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnAddNewMail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFromEmail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnAddFromEmailToCompany)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtDescription)).BeginInit();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnReleaseNote)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelCompanyName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtNote)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Label1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnTFS)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Label2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkRemainder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radTextCreatedTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radTextCreatedUser)).BeginInit();
            this.panelMain.SuspendLayout();
            this.panelscroll.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // radStatusStrip1
            // 
            this.radStatusStrip1.Location = new System.Drawing.Point(0, 684);
            this.radStatusStrip1.Size = new System.Drawing.Size(1190, 26);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.btnExpandComments);
            this.panel2.Controls.Add(this.radGridView1);
            this.panel2.Controls.Add(this.radButtonReplyTask);
            this.panel2.Controls.Add(this.btnAddNewMail);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 295);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(1414, 413);
            this.panel2.TabIndex = 37;
            this.panel2.DoubleClick += new System.EventHandler(this.Panel2_DoubleClick);
            // 
            // btnExpandComments
            // 
            this.btnExpandComments.Image = global::jalvoTra.Properties.Resources.Expand16;
            this.btnExpandComments.Location = new System.Drawing.Point(174, 6);
            this.btnExpandComments.Name = "btnExpandComments";
            this.btnExpandComments.Size = new System.Drawing.Size(123, 26);
            this.btnExpandComments.TabIndex = 11;
            this.btnExpandComments.Text = "   Expand Comments";
            this.btnExpandComments.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.btnExpandComments_ToggleStateChanged);
            // 
            // radGridView1
            // 
            this.radGridView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.radGridView1.Location = new System.Drawing.Point(6, 38);
            // 
            // 
            // 
            this.radGridView1.MasterTemplate.AllowAddNewRow = false;
            this.radGridView1.MasterTemplate.AllowEditRow = false;
            this.radGridView1.MasterTemplate.ViewDefinition = tableViewDefinition1;
            this.radGridView1.Name = "radGridView1";
            this.radGridView1.ShowGroupPanel = false;
            this.radGridView1.Size = new System.Drawing.Size(1402, 372);
            this.radGridView1.TabIndex = 9;
            this.radGridView1.UserDeletedRow += new Telerik.WinControls.UI.GridViewRowEventHandler(this.radGridView1_UserDeletedRow);
            this.radGridView1.CommandCellClick += new Telerik.WinControls.UI.CommandCellClickEventHandler(this.radHtmlGrid1_CommandCellClick);
            this.radGridView1.ContextMenuOpening += new Telerik.WinControls.UI.ContextMenuOpeningEventHandler(this.radGridView1_ContextMenuOpening);
            // 
            // radButtonReplyTask
            // 
            this.radButtonReplyTask.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.radButtonReplyTask.Image = ((System.Drawing.Image)(resources.GetObject("radButtonReplyTask.Image")));
            this.radButtonReplyTask.Location = new System.Drawing.Point(46, 6);
            this.radButtonReplyTask.Name = "radButtonReplyTask";
            this.radButtonReplyTask.Size = new System.Drawing.Size(123, 26);
            this.radButtonReplyTask.TabIndex = 7;
            this.radButtonReplyTask.Text = "Reply Task";
            this.radButtonReplyTask.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.radButtonReplyTask.Click += new System.EventHandler(this.radButtonReplyTask_Click);
            // 
            // btnAddNewMail
            // 
            this.btnAddNewMail.Font = new System.Drawing.Font("Segoe UI", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnAddNewMail.Location = new System.Drawing.Point(6, 6);
            this.btnAddNewMail.Name = "btnAddNewMail";
            this.btnAddNewMail.Size = new System.Drawing.Size(34, 26);
            this.btnAddNewMail.TabIndex = 6;
            this.btnAddNewMail.Text = "+";
            this.btnAddNewMail.Click += new System.EventHandler(this.btnAddNewMail_Click);
            // 
            // txtFromEmail
            // 
            this.txtFromEmail.Location = new System.Drawing.Point(864, 33);
            this.txtFromEmail.Name = "txtFromEmail";
            this.txtFromEmail.ReadOnly = true;
            this.txtFromEmail.Size = new System.Drawing.Size(146, 20);
            this.txtFromEmail.TabIndex = 33;
            // 
            // btnAddFromEmailToCompany
            // 
            this.btnAddFromEmailToCompany.Location = new System.Drawing.Point(864, 6);
            this.btnAddFromEmailToCompany.Name = "btnAddFromEmailToCompany";
            this.btnAddFromEmailToCompany.Size = new System.Drawing.Size(146, 22);
            this.btnAddFromEmailToCompany.TabIndex = 31;
            this.btnAddFromEmailToCompany.Text = "Add Email to Company";
            this.btnAddFromEmailToCompany.Visible = false;
            this.btnAddFromEmailToCompany.Click += new System.EventHandler(this.btnAddFromEmailToCompany_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.txtDescription);
            this.panel1.Controls.Add(this.panel3);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1414, 290);
            this.panel1.TabIndex = 37;
            // 
            // txtDescription
            // 
            this.txtDescription.AllowHtml = true;
            this.txtDescription.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtDescription.Location = new System.Drawing.Point(0, 86);
            this.txtDescription.MaxLength = -1;
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.ReadOnly = false;
            this.txtDescription.RichControlDefaultFont = null;
            // 
            // 
            // 
            this.txtDescription.RootElement.ApplyShapeToControl = true;
            this.txtDescription.Size = new System.Drawing.Size(1414, 204);
            this.txtDescription.TabIndex = 48;
            this.txtDescription.ThemeName = "ControlDefault";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.btnReleaseNote);
            this.panel3.Controls.Add(this.uAddDepartmentDefaultText1);
            this.panel3.Controls.Add(this.txtFromEmail);
            this.panel3.Controls.Add(this.btnAddFromEmailToCompany);
            this.panel3.Controls.Add(this.labelCompanyName);
            this.panel3.Controls.Add(this.linkLabelChangeCompany);
            this.panel3.Controls.Add(this.radLabel3);
            this.panel3.Controls.Add(this.linkLabelChangeToMyLogin);
            this.panel3.Controls.Add(this.txtNote);
            this.panel3.Controls.Add(this.Label1);
            this.panel3.Controls.Add(this.btnTFS);
            this.panel3.Controls.Add(this.Label2);
            this.panel3.Controls.Add(this.txtName);
            this.panel3.Controls.Add(this.chkRemainder);
            this.panel3.Controls.Add(this.dtpDate);
            this.panel3.Controls.Add(this.radLabel1);
            this.panel3.Controls.Add(this.dtpTime);
            this.panel3.Controls.Add(this.radTextCreatedTime);
            this.panel3.Controls.Add(this.radTextCreatedUser);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(1414, 86);
            this.panel3.TabIndex = 47;
            this.panel3.DoubleClick += new System.EventHandler(this.Panel3_DoubleClick);
            // 
            // btnReleaseNote
            // 
            this.btnReleaseNote.Location = new System.Drawing.Point(1177, 58);
            this.btnReleaseNote.Name = "btnReleaseNote";
            this.btnReleaseNote.Size = new System.Drawing.Size(143, 22);
            this.btnReleaseNote.TabIndex = 33;
            this.btnReleaseNote.Text = "Add Release Note";
            this.btnReleaseNote.Visible = false;
            // 
            // uAddDepartmentDefaultText1
            // 
            this.uAddDepartmentDefaultText1.Location = new System.Drawing.Point(1028, 3);
            this.uAddDepartmentDefaultText1.MinimumSize = new System.Drawing.Size(320, 50);
            this.uAddDepartmentDefaultText1.Name = "uAddDepartmentDefaultText1";
            this.uAddDepartmentDefaultText1.Size = new System.Drawing.Size(349, 50);
            this.uAddDepartmentDefaultText1.TabIndex = 52;
            // 
            // labelCompanyName
            // 
            this.labelCompanyName.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelCompanyName.Location = new System.Drawing.Point(719, 8);
            this.labelCompanyName.Name = "labelCompanyName";
            this.labelCompanyName.Size = new System.Drawing.Size(87, 18);
            this.labelCompanyName.TabIndex = 46;
            this.labelCompanyName.Text = "Company Name";
            // 
            // linkLabelChangeCompany
            // 
            this.linkLabelChangeCompany.AutoSize = true;
            this.linkLabelChangeCompany.Location = new System.Drawing.Point(719, 35);
            this.linkLabelChangeCompany.Name = "linkLabelChangeCompany";
            this.linkLabelChangeCompany.Size = new System.Drawing.Size(98, 13);
            this.linkLabelChangeCompany.TabIndex = 48;
            this.linkLabelChangeCompany.TabStop = true;
            this.linkLabelChangeCompany.Text = "Change Company";
            this.linkLabelChangeCompany.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelChangeCompany_LinkClicked);
            // 
            // radLabel3
            // 
            this.radLabel3.Location = new System.Drawing.Point(503, 8);
            this.radLabel3.Name = "radLabel3";
            this.radLabel3.Size = new System.Drawing.Size(31, 18);
            this.radLabel3.TabIndex = 51;
            this.radLabel3.Text = "Note";
            // 
            // linkLabelChangeToMyLogin
            // 
            this.linkLabelChangeToMyLogin.AutoSize = true;
            this.linkLabelChangeToMyLogin.Location = new System.Drawing.Point(719, 60);
            this.linkLabelChangeToMyLogin.Name = "linkLabelChangeToMyLogin";
            this.linkLabelChangeToMyLogin.Size = new System.Drawing.Size(108, 13);
            this.linkLabelChangeToMyLogin.TabIndex = 49;
            this.linkLabelChangeToMyLogin.TabStop = true;
            this.linkLabelChangeToMyLogin.Text = "Change to my login";
            this.linkLabelChangeToMyLogin.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelChangeToMyLogin_LinkClicked);
            // 
            // txtNote
            // 
            this.txtNote.Location = new System.Drawing.Point(503, 33);
            this.txtNote.Name = "txtNote";
            this.txtNote.Size = new System.Drawing.Size(200, 20);
            this.txtNote.TabIndex = 50;
            // 
            // Label1
            // 
            this.Label1.Location = new System.Drawing.Point(7, 9);
            this.Label1.Name = "Label1";
            this.Label1.Size = new System.Drawing.Size(36, 18);
            this.Label1.TabIndex = 22;
            this.Label1.Text = "Name";
            // 
            // btnTFS
            // 
            this.btnTFS.Location = new System.Drawing.Point(1028, 58);
            this.btnTFS.Name = "btnTFS";
            this.btnTFS.Size = new System.Drawing.Size(143, 22);
            this.btnTFS.TabIndex = 32;
            this.btnTFS.Text = "Add task to TFS";
            this.btnTFS.Visible = false;
            // 
            // Label2
            // 
            this.Label2.Location = new System.Drawing.Point(7, 59);
            this.Label2.Name = "Label2";
            this.Label2.Size = new System.Drawing.Size(63, 18);
            this.Label2.TabIndex = 24;
            this.Label2.Text = "Description";
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(7, 33);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(199, 20);
            this.txtName.TabIndex = 0;
            // 
            // chkRemainder
            // 
            this.chkRemainder.Location = new System.Drawing.Point(212, 9);
            this.chkRemainder.Name = "chkRemainder";
            this.chkRemainder.Size = new System.Drawing.Size(94, 18);
            this.chkRemainder.TabIndex = 37;
            this.chkRemainder.Text = "Reminder date";
            this.chkRemainder.CheckStateChanged += new System.EventHandler(this.chkRemainder_CheckedChanged);
            // 
            // dtpDate
            // 
            this.dtpDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpDate.Location = new System.Drawing.Point(212, 33);
            this.dtpDate.Name = "dtpDate";
            this.dtpDate.Size = new System.Drawing.Size(85, 20);
            this.dtpDate.TabIndex = 38;
            this.dtpDate.TabStop = false;
            this.dtpDate.Text = "10-04-2014";
            this.dtpDate.Value = new System.DateTime(2014, 4, 10, 13, 4, 4, 478);
            // 
            // radLabel1
            // 
            this.radLabel1.Location = new System.Drawing.Point(364, 9);
            this.radLabel1.Name = "radLabel1";
            this.radLabel1.Size = new System.Drawing.Size(68, 18);
            this.radLabel1.TabIndex = 44;
            this.radLabel1.Text = "CreatedUser";
            // 
            // dtpTime
            // 
            this.dtpTime.CustomFormat = "HH:mm";
            this.dtpTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpTime.Location = new System.Drawing.Point(303, 33);
            this.dtpTime.Name = "dtpTime";
            this.dtpTime.ShowUpDown = true;
            this.dtpTime.Size = new System.Drawing.Size(55, 20);
            this.dtpTime.TabIndex = 39;
            this.dtpTime.TabStop = false;
            this.dtpTime.Text = "13:04";
            this.dtpTime.Value = new System.DateTime(2014, 4, 10, 13, 4, 4, 469);
            // 
            // radTextCreatedTime
            // 
            this.radTextCreatedTime.Enabled = false;
            this.radTextCreatedTime.Location = new System.Drawing.Point(364, 58);
            this.radTextCreatedTime.Name = "radTextCreatedTime";
            this.radTextCreatedTime.Size = new System.Drawing.Size(129, 20);
            this.radTextCreatedTime.TabIndex = 43;
            // 
            // radTextCreatedUser
            // 
            this.radTextCreatedUser.Enabled = false;
            this.radTextCreatedUser.Location = new System.Drawing.Point(364, 33);
            this.radTextCreatedUser.Name = "radTextCreatedUser";
            this.radTextCreatedUser.Size = new System.Drawing.Size(129, 20);
            this.radTextCreatedUser.TabIndex = 42;
            // 
            // toolTip1
            // 
            this.toolTip1.IsBalloon = true;
            // 
            // panelMain
            // 
            this.panelMain.AutoScroll = true;
            this.panelMain.AutoScrollMinSize = new System.Drawing.Size(0, 496);
            this.panelMain.Controls.Add(this.panelscroll);
            this.panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMain.Location = new System.Drawing.Point(0, 0);
            this.panelMain.Name = "panelMain";
            this.panelMain.Size = new System.Drawing.Size(1414, 708);
            this.panelMain.TabIndex = 38;
            // 
            // panelscroll
            // 
            this.panelscroll.Controls.Add(this.panel2);
            this.panelscroll.Controls.Add(this.splitter1);
            this.panelscroll.Controls.Add(this.panel1);
            this.panelscroll.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelscroll.Location = new System.Drawing.Point(0, 0);
            this.panelscroll.Name = "panelscroll";
            this.panelscroll.Size = new System.Drawing.Size(1414, 708);
            this.panelscroll.TabIndex = 39;
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter1.Location = new System.Drawing.Point(0, 290);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(1414, 5);
            this.splitter1.TabIndex = 38;
            this.splitter1.TabStop = false;
            // 
            // frmRadTaskDetail
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1414, 708);
            this.Controls.Add(this.panelMain);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmRadTaskDetail";
            // 
            // 
            // 
            this.RootElement.ApplyShapeToControl = true;
            this.Text = "Task Detail";
            this.Controls.SetChildIndex(this.panelMain, 0);
            this.Controls.SetChildIndex(this.radStatusStrip1, 0);
            ((System.ComponentModel.ISupportInitialize)(this.radStatusStrip1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panel2)).EndInit();
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.btnExpandComments)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGridView1.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radButtonReplyTask)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnAddNewMail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFromEmail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnAddFromEmailToCompany)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).EndInit();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtDescription)).EndInit();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnReleaseNote)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelCompanyName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtNote)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Label1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnTFS)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Label2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkRemainder)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radTextCreatedTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radTextCreatedUser)).EndInit();
            this.panelMain.ResumeLayout(false);
            this.panelscroll.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        internal Telerik.WinControls.UI.RadLabel Label2;
        internal Telerik.WinControls.UI.RadLabel Label1;
        internal Telerik.WinControls.UI.RadTextBox txtName;
        private Telerik.WinControls.UI.RadPanel panel1;
        private Telerik.WinControls.UI.RadPanel panel2;
        private Telerik.WinControls.UI.RadDateTimePicker dtpDate;
        private Telerik.WinControls.UI.RadCheckBox chkRemainder;
        private Telerik.WinControls.UI.RadDateTimePicker dtpTime;
        private System.Windows.Forms.ToolTip toolTip1;
        private Telerik.WinControls.UI.RadTextBox txtFromEmail;
        private Telerik.WinControls.UI.RadButton btnAddFromEmailToCompany;
        private Telerik.WinControls.UI.RadLabel radLabel1;
        private Telerik.WinControls.UI.RadTextBox radTextCreatedTime;
        private Telerik.WinControls.UI.RadTextBox radTextCreatedUser;
        private Telerik.WinControls.UI.RadButton btnAddNewMail;
        private Telerik.WinControls.UI.RadButton radButtonReplyTask;
        private elbeLix.RadHtmlGrid radGridView1;
        private Telerik.WinControls.UI.RadButton btnTFS;
        private System.Windows.Forms.Panel panel3;
        private elbeLix.DevHtmlEditor txtDescription;
        private System.Windows.Forms.LinkLabel linkLabelChangeCompany;
        private Telerik.WinControls.UI.RadLabel labelCompanyName;
        private System.Windows.Forms.Panel panelMain;
        private System.Windows.Forms.Panel panelscroll;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.LinkLabel linkLabelChangeToMyLogin;
        private Telerik.WinControls.UI.RadToggleButton btnExpandComments;
        internal Telerik.WinControls.UI.RadLabel radLabel3;
        internal Telerik.WinControls.UI.RadTextBox txtNote;
        private uAddDepartmentDefaultText uAddDepartmentDefaultText1;
        private Telerik.WinControls.UI.RadButton btnReleaseNote;
    }
}
