namespace jalvoTra
{
    partial class FrmUpdateMobileAdresses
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
            components = new System.ComponentModel.Container();
            Telerik.WinControls.UI.TableViewDefinition tableViewDefinition1 = new Telerik.WinControls.UI.TableViewDefinition();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmUpdateMobileAdresses));
            this.rgwEmployees = new Telerik.WinControls.UI.RadGridView();
            this.btnClose = new Telerik.WinControls.UI.RadButton();
            this.BtnSendPasswordResetlink = new Telerik.WinControls.UI.RadButton();
            this.radLabel1 = new Telerik.WinControls.UI.RadLabel();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.chkSendAll = new Telerik.WinControls.UI.RadCheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.rgwEmployees)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgwEmployees.MasterTemplate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnClose)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BtnSendPasswordResetlink)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSendAll)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // rgwEmployees
            // 
            this.rgwEmployees.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rgwEmployees.Location = new System.Drawing.Point(12, 61);
            // 
            // 
            // 
            this.rgwEmployees.MasterTemplate.AllowAddNewRow = false;
            this.rgwEmployees.MasterTemplate.AllowCellContextMenu = false;
            this.rgwEmployees.MasterTemplate.AllowColumnChooser = false;
            this.rgwEmployees.MasterTemplate.AllowColumnHeaderContextMenu = false;
            this.rgwEmployees.MasterTemplate.AllowColumnReorder = false;
            this.rgwEmployees.MasterTemplate.AllowColumnResize = false;
            this.rgwEmployees.MasterTemplate.AllowDeleteRow = false;
            this.rgwEmployees.MasterTemplate.AllowDragToGroup = false;
            this.rgwEmployees.MasterTemplate.AllowEditRow = false;
            this.rgwEmployees.MasterTemplate.AllowRowResize = false;
            this.rgwEmployees.MasterTemplate.AutoGenerateColumns = false;
            this.rgwEmployees.MasterTemplate.AutoSizeColumnsMode = Telerik.WinControls.UI.GridViewAutoSizeColumnsMode.Fill;
            this.rgwEmployees.MasterTemplate.EnableGrouping = false;
            this.rgwEmployees.MasterTemplate.EnableSorting = false;
            this.rgwEmployees.MasterTemplate.ShowFilteringRow = false;
            this.rgwEmployees.MasterTemplate.ViewDefinition = tableViewDefinition1;
            this.rgwEmployees.Name = "rgwEmployees";
            this.rgwEmployees.ShowCellErrors = false;
            this.rgwEmployees.ShowGroupPanel = false;
            this.rgwEmployees.ShowGroupPanelScrollbars = false;
            this.rgwEmployees.ShowNoDataText = false;
            this.rgwEmployees.Size = new System.Drawing.Size(472, 235);
            this.rgwEmployees.TabIndex = 3;
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.btnClose.Location = new System.Drawing.Point(417, 306);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(67, 24);
            this.btnClose.TabIndex = 1;
            this.btnClose.Text = "Cancel";
            this.btnClose.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnClose.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnClose.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // BtnSendPasswordResetlink
            // 
            this.BtnSendPasswordResetlink.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnSendPasswordResetlink.ImageAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.BtnSendPasswordResetlink.Location = new System.Drawing.Point(344, 306);
            this.BtnSendPasswordResetlink.Name = "BtnSendPasswordResetlink";
            this.BtnSendPasswordResetlink.Size = new System.Drawing.Size(67, 24);
            this.BtnSendPasswordResetlink.TabIndex = 0;
            this.BtnSendPasswordResetlink.Tag = "Update";
            this.BtnSendPasswordResetlink.Text = "Update";
            this.BtnSendPasswordResetlink.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.BtnSendPasswordResetlink.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.toolTip1.SetToolTip(this.BtnSendPasswordResetlink, "Updates Phones");
            this.BtnSendPasswordResetlink.Click += new System.EventHandler(this.BtnUpdatePhones_Click);
            // 
            // radLabel1
            // 
            this.radLabel1.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radLabel1.Location = new System.Drawing.Point(12, 13);
            this.radLabel1.Name = "radLabel1";
            this.radLabel1.Size = new System.Drawing.Size(314, 18);
            this.radLabel1.TabIndex = 26;
            this.radLabel1.Tag = "Update the following phone(s) Address(es):";
            this.radLabel1.Text = "Update the following phone(s) Address(es):";
            // 
            // chkSendAll
            // 
            this.chkSendAll.Location = new System.Drawing.Point(12, 37);
            this.chkSendAll.Name = "chkSendAll";
            this.chkSendAll.Size = new System.Drawing.Size(66, 18);
            this.chkSendAll.TabIndex = 30;
            this.chkSendAll.Text = "Select All";
            this.chkSendAll.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.chkSendAll_ToggleStateChanged);
            // 
            // FrmUpdateMobileAdresses
            // 
            this.AcceptButton = this.BtnSendPasswordResetlink;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(496, 342);
            this.Controls.Add(this.chkSendAll);
            this.Controls.Add(this.radLabel1);
            this.Controls.Add(this.BtnSendPasswordResetlink);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.rgwEmployees);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmUpdateMobileAdresses";
            this.RootElement.ApplyShapeToControl = true;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Update Phone(s) Address(es)";
            this.Load += new System.EventHandler(this.FrmResetEmployeePasswords_Load);
            ((System.ComponentModel.ISupportInitialize)(this.rgwEmployees.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgwEmployees)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnClose)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BtnSendPasswordResetlink)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSendAll)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private Telerik.WinControls.UI.RadGridView rgwEmployees;
        private Telerik.WinControls.UI.RadButton btnClose;
        internal Telerik.WinControls.UI.RadButton BtnSendPasswordResetlink;
        private Telerik.WinControls.UI.RadLabel radLabel1;
        private System.Windows.Forms.ToolTip toolTip1;
        private Telerik.WinControls.UI.RadCheckBox chkSendAll;
    }
}
