namespace jalvano
{
    partial class frmMultiSimCard
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Telerik.WinControls.UI.TableViewDefinition tableViewDefinition1 = new Telerik.WinControls.UI.TableViewDefinition();
            this.rgMobile = new Telerik.WinControls.UI.RadGridView();
            this.txtMobile = new Telerik.WinControls.UI.RadTextBox();
            this.txtICC = new Telerik.WinControls.UI.RadTextBox();
            this.dropDownSubscription = new global::elbeLix.iRadDropDownList();
            this.txtInvoice = new Telerik.WinControls.UI.RadTextBox();
            this.btnCancel = new Telerik.WinControls.UI.RadButton();
            this.btnSave = new Telerik.WinControls.UI.RadButton();
            this.radLabel1 = new Telerik.WinControls.UI.RadLabel();
            this.dTimeStartDate = new Telerik.WinControls.UI.RadDateTimePicker();
            this.btnSaveAndUpdate = new Telerik.WinControls.UI.RadButton();
            this.sysazaUpdateProgress = new System.Windows.Forms.ProgressBar();
            this.radMobileCountLabel = new Telerik.WinControls.UI.RadLabel();
            this.radMobileCount = new Telerik.WinControls.UI.RadSpinEditor();
            this.dropDownOrderID = new global::elbeLix.iRadDropDownList();
            this.label1 = new System.Windows.Forms.Label();
            this.rddlNetworkOperator = new elbeLix.iRadDropDownList();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.radCheckBox1 = new Telerik.WinControls.UI.RadCheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.radStatusStrip1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgMobile)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgMobile.MasterTemplate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMobile)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtICC)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dropDownSubscription)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtInvoice)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnCancel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnSave)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dTimeStartDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnSaveAndUpdate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radMobileCountLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radMobileCount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dropDownOrderID)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rddlNetworkOperator)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radCheckBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // radStatusStrip1
            // 
            this.radStatusStrip1.Location = new System.Drawing.Point(0, 294);
            this.radStatusStrip1.Size = new System.Drawing.Size(477, 26);
            // 
            // rgMobile
            // 
            this.rgMobile.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rgMobile.Location = new System.Drawing.Point(12, 65);
            // 
            // 
            // 
            this.rgMobile.MasterTemplate.AllowAddNewRow = false;
            this.rgMobile.MasterTemplate.AutoSizeColumnsMode = Telerik.WinControls.UI.GridViewAutoSizeColumnsMode.Fill;
            this.rgMobile.MasterTemplate.EnableGrouping = false;
            this.rgMobile.MasterTemplate.MultiSelect = true;
            this.rgMobile.MasterTemplate.ViewDefinition = tableViewDefinition1;
            this.rgMobile.Name = "rgMobile";
            this.rgMobile.Size = new System.Drawing.Size(1079, 465);
            this.rgMobile.TabIndex = 16;
            this.rgMobile.ThemeName = "ControlDefault";
            this.rgMobile.RowFormatting += new Telerik.WinControls.UI.RowFormattingEventHandler(this.rgMobile_RowFormatting);
            this.rgMobile.UserDeletedRow += new Telerik.WinControls.UI.GridViewRowEventHandler(this.rgMobile_UserDeletedRow);
            // 
            // txtMobile
            // 
            this.txtMobile.Location = new System.Drawing.Point(149, 12);
            this.txtMobile.Name = "txtMobile";
            this.txtMobile.NullText = "Mobile Number";
            this.txtMobile.Size = new System.Drawing.Size(114, 20);
            this.txtMobile.TabIndex = 28;
            this.txtMobile.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtAddMobile_KeyDown);
            this.txtMobile.Validating += new System.ComponentModel.CancelEventHandler(this.txtMobile_Validating);
            // 
            // txtICC
            // 
            this.txtICC.Location = new System.Drawing.Point(269, 12);
            this.txtICC.Name = "txtICC";
            this.txtICC.NullText = "ICC";
            this.txtICC.Size = new System.Drawing.Size(176, 20);
            this.txtICC.TabIndex = 29;
            this.txtICC.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtAddMobile_KeyDown);
            // 
            // dropDownSubscription
            // 
            this.dropDownSubscription.EnableMouseWheel = false;
            this.dropDownSubscription.Location = new System.Drawing.Point(149, 39);
            this.dropDownSubscription.MinimumSize = new System.Drawing.Size(45, 20);
            this.dropDownSubscription.Name = "dropDownSubscription";
            this.dropDownSubscription.NullText = "Subscription";
            this.dropDownSubscription.Size = new System.Drawing.Size(295, 20);
            this.dropDownSubscription.TabIndex = 30;
            this.dropDownSubscription.Text = "iRadDropDownList1";
            this.dropDownSubscription.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtAddMobile_KeyDown);
            // 
            // txtInvoice
            // 
            this.txtInvoice.Location = new System.Drawing.Point(12, 38);
            this.txtInvoice.Name = "txtInvoice";
            this.txtInvoice.NullText = "Invoice Text";
            this.txtInvoice.Size = new System.Drawing.Size(131, 20);
            this.txtInvoice.TabIndex = 30;
            this.txtInvoice.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtAddMobile_KeyDown);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(995, 38);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(96, 20);
            this.btnCancel.TabIndex = 52;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnSave
            // 
            this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSave.Location = new System.Drawing.Point(995, 13);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(96, 20);
            this.btnSave.TabIndex = 53;
            this.btnSave.Text = "Save";
            this.toolTip1.SetToolTip(this.btnSave, "Få du en \"Ordbogsfejl\" under oprettelse, prøv at opret numrene i mindre bidder af " +
        "10 eller 20 numre ad gangen.");
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // radLabel1
            // 
            this.radLabel1.Location = new System.Drawing.Point(451, 14);
            this.radLabel1.Name = "radLabel1";
            this.radLabel1.Size = new System.Drawing.Size(56, 18);
            this.radLabel1.TabIndex = 55;
            this.radLabel1.Text = "Start Date";
            this.radLabel1.TextAlignment = System.Drawing.ContentAlignment.TopLeft;
            // 
            // dTimeStartDate
            // 
            this.dTimeStartDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dTimeStartDate.Location = new System.Drawing.Point(536, 13);
            this.dTimeStartDate.MinDate = new System.DateTime(2017, 9, 8, 0, 0, 0, 0);
            this.dTimeStartDate.Name = "dTimeStartDate";
            this.dTimeStartDate.NullText = "Select a date!";
            this.dTimeStartDate.Size = new System.Drawing.Size(114, 20);
            this.dTimeStartDate.TabIndex = 56;
            this.dTimeStartDate.TabStop = false;
            this.dTimeStartDate.Text = "08-09-2017 00:00";
            this.dTimeStartDate.Value = new System.DateTime(2017, 9, 8, 0, 0, 0, 0);
            this.dTimeStartDate.ValueChanged += new System.EventHandler(this.dropDown_SelectedIndexChanged);
            this.dTimeStartDate.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtAddMobile_KeyDown);
            // 
            // btnSaveAndUpdate
            // 
            this.btnSaveAndUpdate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSaveAndUpdate.Location = new System.Drawing.Point(849, 13);
            this.btnSaveAndUpdate.Name = "btnSaveAndUpdate";
            this.btnSaveAndUpdate.Size = new System.Drawing.Size(140, 20);
            this.btnSaveAndUpdate.TabIndex = 54;
            this.btnSaveAndUpdate.Text = "Save and Update SYSAZA";
            this.btnSaveAndUpdate.Click += new System.EventHandler(this.btnSaveAndUpdate_Click);
            // 
            // sysazaUpdateProgress
            // 
            this.sysazaUpdateProgress.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.sysazaUpdateProgress.Location = new System.Drawing.Point(849, 39);
            this.sysazaUpdateProgress.Name = "sysazaUpdateProgress";
            this.sysazaUpdateProgress.Size = new System.Drawing.Size(140, 19);
            this.sysazaUpdateProgress.Step = 1;
            this.sysazaUpdateProgress.TabIndex = 57;
            // 
            // radMobileCountLabel
            // 
            this.radMobileCountLabel.Location = new System.Drawing.Point(656, 39);
            this.radMobileCountLabel.Name = "radMobileCountLabel";
            this.radMobileCountLabel.Size = new System.Drawing.Size(48, 18);
            this.radMobileCountLabel.TabIndex = 56;
            this.radMobileCountLabel.Text = "Mobiles:";
            this.radMobileCountLabel.TextAlignment = System.Drawing.ContentAlignment.TopLeft;
            // 
            // radMobileCount
            // 
            this.radMobileCount.Enabled = false;
            this.radMobileCount.Location = new System.Drawing.Point(751, 38);
            this.radMobileCount.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.radMobileCount.Name = "radMobileCount";
            this.radMobileCount.Size = new System.Drawing.Size(91, 20);
            this.radMobileCount.TabIndex = 58;
            this.radMobileCount.TabStop = false;
            // 
            // dropDownOrderID
            // 
            this.dropDownOrderID.EnableMouseWheel = false;
            this.dropDownOrderID.Location = new System.Drawing.Point(536, 38);
            this.dropDownOrderID.MinimumSize = new System.Drawing.Size(45, 20);
            this.dropDownOrderID.Name = "dropDownOrderID";
            this.dropDownOrderID.Size = new System.Drawing.Size(114, 20);
            this.dropDownOrderID.TabIndex = 59;
            this.dropDownOrderID.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtAddMobile_KeyDown);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(450, 40);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(51, 13);
            this.label1.TabIndex = 60;
            this.label1.Text = "Order ID";
            // 
            // rddlNetworkOperator
            // 
            this.rddlNetworkOperator.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.rddlNetworkOperator.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
            this.rddlNetworkOperator.EnableMouseWheel = false;
            this.rddlNetworkOperator.Location = new System.Drawing.Point(12, 12);
            this.rddlNetworkOperator.MinimumSize = new System.Drawing.Size(45, 20);
            this.rddlNetworkOperator.Name = "rddlNetworkOperator";
            this.rddlNetworkOperator.Size = new System.Drawing.Size(131, 20);
            this.rddlNetworkOperator.TabIndex = 155;
            this.rddlNetworkOperator.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtAddMobile_KeyDown);
            this.rddlNetworkOperator.SelectedValueChanged += new System.EventHandler(this.rddlNetworkOperator_SelectedValueChanged);
            // 
            // radCheckBox1
            // 
            this.radCheckBox1.Location = new System.Drawing.Point(751, 12);
            this.radCheckBox1.Name = "radCheckBox1";
            this.radCheckBox1.Size = new System.Drawing.Size(45, 18);
            this.radCheckBox1.TabIndex = 156;
            this.radCheckBox1.Text = "eSIM";
            this.radCheckBox1.CheckStateChanged += new System.EventHandler(this.radCheckBox1_CheckStateChanged);
            // 
            // frmMultiSimCard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1103, 542);
            this.Controls.Add(this.radCheckBox1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.rddlNetworkOperator);
            this.Controls.Add(this.dropDownOrderID);
            this.Controls.Add(this.radMobileCount);
            this.Controls.Add(this.radMobileCountLabel);
            this.Controls.Add(this.sysazaUpdateProgress);
            this.Controls.Add(this.btnSaveAndUpdate);
            this.Controls.Add(this.dTimeStartDate);
            this.Controls.Add(this.radLabel1);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.txtInvoice);
            this.Controls.Add(this.dropDownSubscription);
            this.Controls.Add(this.txtICC);
            this.Controls.Add(this.txtMobile);
            this.Controls.Add(this.rgMobile);
            this.Name = "frmMultiSimCard";
            this.Text = "Multi SIM Card";
            this.Load += new System.EventHandler(this.frmMultiSimCard_Load);
            this.Controls.SetChildIndex(this.rgMobile, 0);
            this.Controls.SetChildIndex(this.txtMobile, 0);
            this.Controls.SetChildIndex(this.txtICC, 0);
            this.Controls.SetChildIndex(this.dropDownSubscription, 0);
            this.Controls.SetChildIndex(this.txtInvoice, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.btnSave, 0);
            this.Controls.SetChildIndex(this.radLabel1, 0);
            this.Controls.SetChildIndex(this.dTimeStartDate, 0);
            this.Controls.SetChildIndex(this.btnSaveAndUpdate, 0);
            this.Controls.SetChildIndex(this.sysazaUpdateProgress, 0);
            this.Controls.SetChildIndex(this.radMobileCountLabel, 0);
            this.Controls.SetChildIndex(this.radMobileCount, 0);
            this.Controls.SetChildIndex(this.radStatusStrip1, 0);
            this.Controls.SetChildIndex(this.dropDownOrderID, 0);
            this.Controls.SetChildIndex(this.rddlNetworkOperator, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.radCheckBox1, 0);
            ((System.ComponentModel.ISupportInitialize)(this.radStatusStrip1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgMobile.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgMobile)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMobile)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtICC)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dropDownSubscription)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtInvoice)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnCancel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnSave)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dTimeStartDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnSaveAndUpdate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radMobileCountLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radMobileCount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dropDownOrderID)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rddlNetworkOperator)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radCheckBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private Telerik.WinControls.UI.RadGridView rgMobile;
        internal Telerik.WinControls.UI.RadTextBox txtMobile;
        internal Telerik.WinControls.UI.RadTextBox txtICC;
        private elbeLix.iRadDropDownList dropDownSubscription;
        internal Telerik.WinControls.UI.RadTextBox txtInvoice;
        private Telerik.WinControls.UI.RadButton btnCancel;
        private Telerik.WinControls.UI.RadButton btnSave;
        private Telerik.WinControls.UI.RadLabel radLabel1;
        private Telerik.WinControls.UI.RadDateTimePicker dTimeStartDate;
        private Telerik.WinControls.UI.RadButton btnSaveAndUpdate;
        private System.Windows.Forms.ProgressBar sysazaUpdateProgress;
        private Telerik.WinControls.UI.RadLabel radMobileCountLabel;
        public Telerik.WinControls.UI.RadSpinEditor radMobileCount;
        private elbeLix.iRadDropDownList dropDownOrderID;
        private System.Windows.Forms.Label label1;
        private elbeLix.iRadDropDownList rddlNetworkOperator;
        private System.Windows.Forms.ToolTip toolTip1;
        private Telerik.WinControls.UI.RadCheckBox radCheckBox1;
    }
}
