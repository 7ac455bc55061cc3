namespace jalvoTra.EmployeeWizard
{
    partial class frmCheckItems
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel panelOkayCancel;
        private Telerik.WinControls.UI.RadButton btnOkay;
        private Telerik.WinControls.UI.RadButton btnCancel;
        private jalvoTra.EmployeeWizard.CheckItems checkItems;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCheckItems));
            this.panelOkayCancel = new System.Windows.Forms.Panel();
            this.btnOkay = new Telerik.WinControls.UI.RadButton();
            this.btnCancel = new Telerik.WinControls.UI.RadButton();
            this.checkItems = new jalvoTra.EmployeeWizard.CheckItems();
            this.panelOkayCancel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnOkay)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnCancel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // panelOkayCancel
            // 
            this.panelOkayCancel.Controls.Add(this.btnOkay);
            this.panelOkayCancel.Controls.Add(this.btnCancel);
            this.panelOkayCancel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelOkayCancel.Location = new System.Drawing.Point(0, 482);
            this.panelOkayCancel.Name = "panelOkayCancel";
            this.panelOkayCancel.Size = new System.Drawing.Size(436, 41);
            this.panelOkayCancel.TabIndex = 16;
            // 
            // btnOkay
            // 
            this.btnOkay.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOkay.Location = new System.Drawing.Point(269, 10);
            this.btnOkay.Name = "btnOkay";
            this.btnOkay.Size = new System.Drawing.Size(77, 24);
            this.btnOkay.TabIndex = 1;
            this.btnOkay.Text = "OK";
            this.btnOkay.Click += new System.EventHandler(this.btnOkay_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(352, 10);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(77, 24);
            this.btnCancel.TabIndex = 0;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // checkItems
            // 
            this.checkItems.Items = null;
            this.checkItems.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkItems.Location = new System.Drawing.Point(0, 0);
            this.checkItems.Name = "functionKeyValue1";
            this.checkItems.SelectedItems = ((System.Collections.Generic.List<int>)(resources.GetObject("functionKeyValue1.SelectedFunctionKeys")));
            this.checkItems.Size = new System.Drawing.Size(436, 482);
            this.checkItems.TabIndex = 17;
            // 
            // frmFunctionKeyValues
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(436, 523);
            this.Controls.Add(this.checkItems);
            this.Controls.Add(this.panelOkayCancel);
            this.Name = "frmFunctionKeyValues";
            this.RootElement.ApplyShapeToControl = true;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "";
            this.panelOkayCancel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.btnOkay)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnCancel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
