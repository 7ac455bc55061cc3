namespace jalvano
{
    partial class frmSelectOrderLines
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSelectOrderLines));
            this.gwOrderLines = new Telerik.WinControls.UI.RadGridView();
            this.btnReverseOrderCancel = new Telerik.WinControls.UI.RadButton();
            this.btnReverseOrderOk = new Telerik.WinControls.UI.RadButton();
            this.chkReverseAll = new Telerik.WinControls.UI.RadCheckBox();
            this.lblReverseOrderLines = new Telerik.WinControls.UI.RadLabel();
            ((System.ComponentModel.ISupportInitialize)(this.gwOrderLines)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gwOrderLines.MasterTemplate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnReverseOrderCancel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnReverseOrderOk)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkReverseAll)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblReverseOrderLines)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // gwOrderLines
            // 
            this.gwOrderLines.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gwOrderLines.Location = new System.Drawing.Point(12, 57);
            this.gwOrderLines.MasterTemplate.AddNewRowPosition = Telerik.WinControls.UI.SystemRowPosition.Bottom;
            this.gwOrderLines.MasterTemplate.AllowAddNewRow = false;
            this.gwOrderLines.MasterTemplate.MultiSelect = true;
            this.gwOrderLines.Name = "gwOrderLines";
            this.gwOrderLines.ShowGroupPanel = false;
            this.gwOrderLines.Size = new System.Drawing.Size(1144, 352);
            this.gwOrderLines.TabIndex = 25;
            this.gwOrderLines.Text = "radGridView1";
            this.gwOrderLines.CellValidating += new Telerik.WinControls.UI.CellValidatingEventHandler(this.gwOrderLines_CellValidating);
            // 
            // btnReverseOrderCancel
            // 
            this.btnReverseOrderCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnReverseOrderCancel.Location = new System.Drawing.Point(1094, 415);
            this.btnReverseOrderCancel.Name = "btnReverseOrderCancel";
            this.btnReverseOrderCancel.Size = new System.Drawing.Size(62, 24);
            this.btnReverseOrderCancel.TabIndex = 27;
            this.btnReverseOrderCancel.Text = "&Cancel";
            this.btnReverseOrderCancel.Click += new System.EventHandler(this.btnReverseOrderCancel_Click);
            // 
            // btnReverseOrderOk
            // 
            this.btnReverseOrderOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnReverseOrderOk.Location = new System.Drawing.Point(1026, 415);
            this.btnReverseOrderOk.Name = "btnReverseOrderOk";
            this.btnReverseOrderOk.Size = new System.Drawing.Size(62, 24);
            this.btnReverseOrderOk.TabIndex = 26;
            this.btnReverseOrderOk.Text = "&OK";
            this.btnReverseOrderOk.Click += new System.EventHandler(this.btnReverseOrderOk_Click);
            // 
            // chkReverseAll
            // 
            this.chkReverseAll.AutoSize = false;
            this.chkReverseAll.Location = new System.Drawing.Point(61, 33);
            this.chkReverseAll.Name = "chkReverseAll";
            this.chkReverseAll.Size = new System.Drawing.Size(199, 18);
            this.chkReverseAll.TabIndex = 28;
            this.chkReverseAll.Text = "Reverse All";
            this.chkReverseAll.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.chkReverseAll_ToggleStateChanged);
            // 
            // lblReverseOrderLines
            // 
            this.lblReverseOrderLines.Location = new System.Drawing.Point(12, 9);
            this.lblReverseOrderLines.Name = "lblReverseOrderLines";
            this.lblReverseOrderLines.Size = new System.Drawing.Size(146, 18);
            this.lblReverseOrderLines.TabIndex = 29;
            this.lblReverseOrderLines.Text = "Select Order lines to reverse";
            // 
            // frmSelectOrderLines
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1168, 451);
            this.Controls.Add(this.lblReverseOrderLines);
            this.Controls.Add(this.chkReverseAll);
            this.Controls.Add(this.btnReverseOrderCancel);
            this.Controls.Add(this.btnReverseOrderOk);
            this.Controls.Add(this.gwOrderLines);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSelectOrderLines";
            this.RootElement.ApplyShapeToControl = true;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Reverse Order";
            this.Load += new System.EventHandler(this.frmSelectOrderLines_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gwOrderLines.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gwOrderLines)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnReverseOrderCancel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnReverseOrderOk)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkReverseAll)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblReverseOrderLines)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private Telerik.WinControls.UI.RadGridView gwOrderLines;
        private Telerik.WinControls.UI.RadButton btnReverseOrderCancel;
        private Telerik.WinControls.UI.RadButton btnReverseOrderOk;
        private Telerik.WinControls.UI.RadCheckBox chkReverseAll;
        internal Telerik.WinControls.UI.RadLabel lblReverseOrderLines;
    }
}
