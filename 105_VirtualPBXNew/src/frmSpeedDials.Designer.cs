namespace VirtualPBXNew
{
    partial class frmSpeedDials
    {
        /// <summary>
        /// Påkrævet designervariabel.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Ryd alle ressourcer, der er i brug.
        /// </summary>
        /// <param name="disposing">sand, hvis administrerede ressourcer skal bortskaffes; ellers falsk.</param>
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
        /// Designerstøttemetode – Ændr ikke indholdet af denne metode med kodeeditoren.
        /// </summary>
        private void InitializeComponent()
        {
            dgv1 = new Telerik.WinControls.UI.RadGridView();
            btnImportOutlook = new Telerik.WinControls.UI.RadButton();
            btnExport = new Telerik.WinControls.UI.RadButton();
            ((System.ComponentModel.ISupportInitialize)dgv1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)dgv1.MasterTemplate).BeginInit();
            ((System.ComponentModel.ISupportInitialize)btnImportOutlook).BeginInit();
            ((System.ComponentModel.ISupportInitialize)btnExport).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this).BeginInit();
            SuspendLayout();

            // dgv1
            dgv1.AllowDrop = true;
            dgv1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            dgv1.AutoSizeRows = true;
            dgv1.Location = new System.Drawing.Point(0, 33);
            dgv1.MasterTemplate.AutoSizeColumnsMode = Telerik.WinControls.UI.GridViewAutoSizeColumnsMode.Fill;
            dgv1.MasterTemplate.ClipboardPasteMode = Telerik.WinControls.UI.GridViewClipboardPasteMode.Disabled;
            dgv1.Name = "dgv1";
            dgv1.ShowGroupPanel = false;
            dgv1.Size = new System.Drawing.Size(787, 261);
            dgv1.TabIndex = 0;
            dgv1.DragEnter += new System.Windows.Forms.DragEventHandler(dgv1_DragEnter);
            dgv1.DragDrop += new System.Windows.Forms.DragEventHandler(dgv1_DragDrop);

            // btnImportOutlook
            btnImportOutlook.Location = new System.Drawing.Point(12, 4);
            btnImportOutlook.Name = "btnImportOutlook";
            btnImportOutlook.Size = new System.Drawing.Size(150, 23);
            btnImportOutlook.TabIndex = 1;
            btnImportOutlook.Text = "Import Outlook Contacts";
            btnImportOutlook.Click += new System.EventHandler(btnImportOutlook_Click);

            // btnExport
            btnExport.Location = new System.Drawing.Point(169, 4);
            btnExport.Name = "btnExport";
            btnExport.Size = new System.Drawing.Size(127, 23);
            btnExport.TabIndex = 2;
            btnExport.Text = "Export to GXV3140";
            btnExport.Click += new System.EventHandler(btnExport_Click);

            // frmSpeedDials
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(787, 294);
            Controls.Add(btnExport);
            Controls.Add(btnImportOutlook);
            Controls.Add(dgv1);
            Name = "frmSpeedDials";
            RootElement.ApplyShapeToControl = true;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "Speed Dials";
            ((System.ComponentModel.ISupportInitialize)dgv1.MasterTemplate).EndInit();
            ((System.ComponentModel.ISupportInitialize)dgv1).EndInit();
            ((System.ComponentModel.ISupportInitialize)btnImportOutlook).EndInit();
            ((System.ComponentModel.ISupportInitialize)btnExport).EndInit();
            ((System.ComponentModel.ISupportInitialize)this).EndInit();
            Shown += new System.EventHandler(frmSpeedDials_Shown);
            FormClosing += new System.Windows.Forms.FormClosingEventHandler(frmSpeedDials_FormClosing);
            Load += new System.EventHandler(frmSpeedDials_Load);
            ResumeLayout(false);
        }

        #endregion

        internal Telerik.WinControls.UI.RadGridView dgv1;
        internal Telerik.WinControls.UI.RadButton btnImportOutlook;
        internal Telerik.WinControls.UI.RadButton btnExport;
    }
}
