namespace jalvano
{
    partial class frmOrderTaskGroupUpdate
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmOrderTaskGroupUpdate));
            this.btnCancel = new Telerik.WinControls.UI.RadButton();
            this.btnOkay = new Telerik.WinControls.UI.RadButton();
            this.rdoStart = new Telerik.WinControls.UI.RadRadioButton();
            this.rdoFinish = new Telerik.WinControls.UI.RadRadioButton();
            this.radDropUserLogin = new elbeLix.iRadDropDownList();
            this.panel1 = new System.Windows.Forms.Panel();
            this.rdoActionDate = new Telerik.WinControls.UI.RadRadioButton();
            this.panel2 = new System.Windows.Forms.Panel();
            this.gboxActionDate = new Telerik.WinControls.UI.RadGroupBox();
            this.radDateAction = new Telerik.WinControls.UI.RadDateTimePicker();
            this.gboxLogin = new Telerik.WinControls.UI.RadGroupBox();
            ((System.ComponentModel.ISupportInitialize)(this.btnCancel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnOkay)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rdoStart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rdoFinish)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radDropUserLogin)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rdoActionDate)).BeginInit();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gboxActionDate)).BeginInit();
            this.gboxActionDate.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radDateAction)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gboxLogin)).BeginInit();
            this.gboxLogin.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(315, 11);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(62, 24);
            this.btnCancel.TabIndex = 43;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOkay
            // 
            this.btnOkay.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOkay.Location = new System.Drawing.Point(247, 11);
            this.btnOkay.Name = "btnOkay";
            this.btnOkay.Size = new System.Drawing.Size(62, 24);
            this.btnOkay.TabIndex = 6;
            this.btnOkay.Text = "OK";
            this.btnOkay.Click += new System.EventHandler(this.btnOkay_Click);
            // 
            // rdoStart
            // 
            this.rdoStart.Location = new System.Drawing.Point(12, 30);
            this.rdoStart.Name = "rdoStart";
            this.rdoStart.Size = new System.Drawing.Size(74, 18);
            this.rdoStart.TabIndex = 43;
            this.rdoStart.TabStop = false;
            this.rdoStart.Text = "Start Tasks";
            this.rdoStart.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.rdoStart_ToggleStateChanged);
            // 
            // rdoFinish
            // 
            this.rdoFinish.Location = new System.Drawing.Point(12, 80);
            this.rdoFinish.Name = "rdoFinish";
            this.rdoFinish.Size = new System.Drawing.Size(79, 18);
            this.rdoFinish.TabIndex = 44;
            this.rdoFinish.TabStop = false;
            this.rdoFinish.Text = "Finish Tasks";
            this.rdoFinish.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.rdoFinish_ToggleStateChanged);
            // 
            // radDropUserLogin
            // 
            this.radDropUserLogin.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.radDropUserLogin.Dock = System.Windows.Forms.DockStyle.Fill;
            this.radDropUserLogin.DropDownAnimationEnabled = true;
            this.radDropUserLogin.EnableMouseWheel = false;
            this.radDropUserLogin.Location = new System.Drawing.Point(2, 18);
            this.radDropUserLogin.MinimumSize = new System.Drawing.Size(45, 20);
            this.radDropUserLogin.Name = "radDropUserLogin";
            this.radDropUserLogin.Size = new System.Drawing.Size(221, 20);
            this.radDropUserLogin.TabIndex = 0;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnOkay);
            this.panel1.Controls.Add(this.btnCancel);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 172);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(388, 47);
            this.panel1.TabIndex = 46;
            // 
            // rdoActionDate
            // 
            this.rdoActionDate.Location = new System.Drawing.Point(12, 130);
            this.rdoActionDate.Name = "rdoActionDate";
            this.rdoActionDate.Size = new System.Drawing.Size(79, 18);
            this.rdoActionDate.TabIndex = 81;
            this.rdoActionDate.TabStop = false;
            this.rdoActionDate.Text = "Action Date";
            this.rdoActionDate.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.rdoActionDate_ToggleStateChanged);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.gboxActionDate);
            this.panel2.Controls.Add(this.rdoStart);
            this.panel2.Controls.Add(this.gboxLogin);
            this.panel2.Controls.Add(this.rdoActionDate);
            this.panel2.Controls.Add(this.rdoFinish);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(388, 172);
            this.panel2.TabIndex = 82;
            // 
            // gboxActionDate
            // 
            this.gboxActionDate.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.gboxActionDate.Controls.Add(this.radDateAction);
            this.gboxActionDate.GroupBoxStyle = Telerik.WinControls.UI.RadGroupBoxStyle.Office;
            this.gboxActionDate.HeaderText = "Action date";
            this.gboxActionDate.Location = new System.Drawing.Point(151, 111);
            this.gboxActionDate.Name = "gboxActionDate";
            this.gboxActionDate.Size = new System.Drawing.Size(225, 41);
            this.gboxActionDate.TabIndex = 84;
            this.gboxActionDate.Text = "Action date";
            this.gboxActionDate.Visible = false;
            // 
            // radDateAction
            // 
            this.radDateAction.Culture = new System.Globalization.CultureInfo("da");
            this.radDateAction.Dock = System.Windows.Forms.DockStyle.Fill;
            this.radDateAction.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.radDateAction.Location = new System.Drawing.Point(2, 18);
            this.radDateAction.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.radDateAction.Name = "radDateAction";
            this.radDateAction.Size = new System.Drawing.Size(221, 20);
            this.radDateAction.TabIndex = 0;
            this.radDateAction.TabStop = false;
            this.radDateAction.Text = "03-02-2016 09:07";
            this.radDateAction.Value = new System.DateTime(2016, 2, 3, 9, 7, 17, 492);
            // 
            // gboxLogin
            // 
            this.gboxLogin.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.gboxLogin.Controls.Add(this.radDropUserLogin);
            this.gboxLogin.GroupBoxStyle = Telerik.WinControls.UI.RadGroupBoxStyle.Office;
            this.gboxLogin.HeaderText = "Login";
            this.gboxLogin.Location = new System.Drawing.Point(151, 12);
            this.gboxLogin.Name = "gboxLogin";
            this.gboxLogin.Size = new System.Drawing.Size(225, 41);
            this.gboxLogin.TabIndex = 83;
            this.gboxLogin.Text = "Login";
            this.gboxLogin.Visible = false;
            // 
            // frmOrderTaskGroupUpdate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(388, 219);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmOrderTaskGroupUpdate";
            // 
            // 
            // 
            this.RootElement.ApplyShapeToControl = true;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Order Tasks Group Update";
            this.Load += new System.EventHandler(this.frmOrderTaskGroupUpdate_Load);
            ((System.ComponentModel.ISupportInitialize)(this.btnCancel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnOkay)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rdoStart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rdoFinish)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radDropUserLogin)).EndInit();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.rdoActionDate)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gboxActionDate)).EndInit();
            this.gboxActionDate.ResumeLayout(false);
            this.gboxActionDate.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radDateAction)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gboxLogin)).EndInit();
            this.gboxLogin.ResumeLayout(false);
            this.gboxLogin.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }

        private Telerik.WinControls.UI.RadButton btnCancel;
        private Telerik.WinControls.UI.RadButton btnOkay;
        private Telerik.WinControls.UI.RadRadioButton rdoStart;
        private Telerik.WinControls.UI.RadRadioButton rdoFinish;
        private elbeLix.iRadDropDownList radDropUserLogin;
        private System.Windows.Forms.Panel panel1;
        private Telerik.WinControls.UI.RadRadioButton rdoActionDate;
        private System.Windows.Forms.Panel panel2;
        private Telerik.WinControls.UI.RadGroupBox gboxLogin;
        private Telerik.WinControls.UI.RadGroupBox gboxActionDate;
        private Telerik.WinControls.UI.RadDateTimePicker radDateAction;
    }
}
