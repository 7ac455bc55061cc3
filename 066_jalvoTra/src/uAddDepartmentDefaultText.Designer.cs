namespace jalvoTra
{
    partial class uAddDepartmentDefaultText
    {
        /// <summary> 
        /// Nødvendig designervariabel.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Ryd alle anvendte ressourcer.
        /// </summary>
        /// <param name="disposing">sand, hvis administreret ressource skal bortskaffes; ellers falsk.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Komponent Designer-genereret kode

        /// <summary> 
        /// Påkrævet metode til Designer-understøttelse - ret ikke 
        /// indholdet af denne metode med kodeeditoren.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnInsertText1 = new Telerik.WinControls.UI.RadButton();
            this.cmbTaskMailDefaults = new Telerik.WinControls.UI.RadDropDownList();
            this.cmbDepartment = new Telerik.WinControls.UI.RadDropDownList();
            this.lblStandardText = new Telerik.WinControls.UI.RadLabel();
            this.lblDepartment = new Telerik.WinControls.UI.RadLabel();
            this.radGroupBox1 = new Telerik.WinControls.UI.RadGroupBox();
            ((System.ComponentModel.ISupportInitialize)(this.btnInsertText1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbTaskMailDefaults)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbDepartment)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblStandardText)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblDepartment)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGroupBox1)).BeginInit();
            this.radGroupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnInsertText1
            // 
            this.btnInsertText1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnInsertText1.Location = new System.Drawing.Point(342, 21);
            this.btnInsertText1.Name = "btnInsertText1";
            this.btnInsertText1.Size = new System.Drawing.Size(77, 24);
            this.btnInsertText1.TabIndex = 17;
            this.btnInsertText1.Text = "Insert Text";
            // 
            // cmbTaskMailDefaults
            // 
            this.cmbTaskMailDefaults.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbTaskMailDefaults.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cmbTaskMailDefaults.Location = new System.Drawing.Point(135, 24);
            this.cmbTaskMailDefaults.Name = "cmbTaskMailDefaults";
            this.cmbTaskMailDefaults.Size = new System.Drawing.Size(201, 20);
            this.cmbTaskMailDefaults.TabIndex = 14;
            this.cmbTaskMailDefaults.SelectedIndexChanged += new Telerik.WinControls.UI.Data.PositionChangedEventHandler(this.cmbTaskMailDefaults_SelectedIndexChanged);
            // 
            // cmbDepartment
            // 
            this.cmbDepartment.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cmbDepartment.Location = new System.Drawing.Point(8, 24);
            this.cmbDepartment.Name = "cmbDepartment";
            this.cmbDepartment.Size = new System.Drawing.Size(121, 20);
            this.cmbDepartment.TabIndex = 13;
            this.cmbDepartment.SelectedIndexChanged += new Telerik.WinControls.UI.Data.PositionChangedEventHandler(this.cmbDepartment_SelectedIndexChanged);
            // 
            // lblStandardText
            // 
            this.lblStandardText.Location = new System.Drawing.Point(135, 3);
            this.lblStandardText.Name = "lblStandardText";
            this.lblStandardText.Size = new System.Drawing.Size(75, 18);
            this.lblStandardText.TabIndex = 16;
            this.lblStandardText.Text = "Standard Text";
            // 
            // lblDepartment
            // 
            this.lblDepartment.Location = new System.Drawing.Point(5, 3);
            this.lblDepartment.Name = "lblDepartment";
            this.lblDepartment.Size = new System.Drawing.Size(66, 18);
            this.lblDepartment.TabIndex = 15;
            this.lblDepartment.Text = "Department";
            // 
            // radGroupBox1
            // 
            this.radGroupBox1.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.radGroupBox1.Controls.Add(this.btnInsertText1);
            this.radGroupBox1.Controls.Add(this.cmbTaskMailDefaults);
            this.radGroupBox1.Controls.Add(this.cmbDepartment);
            this.radGroupBox1.Controls.Add(this.lblDepartment);
            this.radGroupBox1.Controls.Add(this.lblStandardText);
            this.radGroupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.radGroupBox1.HeaderText = "";
            this.radGroupBox1.Location = new System.Drawing.Point(0, 0);
            this.radGroupBox1.Name = "radGroupBox1";
            this.radGroupBox1.Size = new System.Drawing.Size(424, 50);
            this.radGroupBox1.TabIndex = 18;
            // 
            // uAddDepartmentDefaultText
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.radGroupBox1);
            this.MinimumSize = new System.Drawing.Size(320, 50);
            this.Name = "uAddDepartmentDefaultText";
            this.Size = new System.Drawing.Size(424, 50);
            ((System.ComponentModel.ISupportInitialize)(this.btnInsertText1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbTaskMailDefaults)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbDepartment)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblStandardText)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblDepartment)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGroupBox1)).EndInit();
            this.radGroupBox1.ResumeLayout(false);
            this.radGroupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private Telerik.WinControls.UI.RadDropDownList cmbTaskMailDefaults;
        private Telerik.WinControls.UI.RadDropDownList cmbDepartment;
        private Telerik.WinControls.UI.RadLabel lblStandardText;
        private Telerik.WinControls.UI.RadLabel lblDepartment;
        private Telerik.WinControls.UI.RadGroupBox radGroupBox1;
        public Telerik.WinControls.UI.RadButton btnInsertText1;
    }
}
