namespace jalvoTra
{
    partial class frmVoiceMailAdministration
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
            Telerik.WinControls.UI.TableViewDefinition tableViewDefinition1 = new Telerik.WinControls.UI.TableViewDefinition();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmVoiceMailAdministration));
            radgridviewVoicemails = new Telerik.WinControls.UI.RadGridView();
            loadingPicture = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)radStatusStrip1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)radgridviewVoicemails).BeginInit();
            ((System.ComponentModel.ISupportInitialize)radgridviewVoicemails.MasterTemplate).BeginInit();
            radgridviewVoicemails.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)loadingPicture).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this).BeginInit();
            SuspendLayout();
            // 
            // radStatusStrip1
            // 
            radStatusStrip1.Location = new System.Drawing.Point(0, 294);
            radStatusStrip1.Size = new System.Drawing.Size(477, 26);
            // 
            // radgridviewVoicemails
            // 
            radgridviewVoicemails.Controls.Add(loadingPicture);
            radgridviewVoicemails.Dock = System.Windows.Forms.DockStyle.Fill;
            radgridviewVoicemails.Location = new System.Drawing.Point(0, 0);
            // 
            // 
            // 
            radgridviewVoicemails.MasterTemplate.AllowAddNewRow = false;
            radgridviewVoicemails.MasterTemplate.AllowEditRow = true;
            radgridviewVoicemails.MasterTemplate.AutoSizeColumnsMode = Telerik.WinControls.UI.GridViewAutoSizeColumnsMode.Fill;
            radgridviewVoicemails.MasterTemplate.ViewDefinition = tableViewDefinition1;
            radgridviewVoicemails.Name = "radgridviewVoicemails";
            radgridviewVoicemails.ShowGroupPanel = false;
            radgridviewVoicemails.Size = new System.Drawing.Size(800, 450);
            radgridviewVoicemails.TabIndex = 14;
            radgridviewVoicemails.Text = "radHtmlGrid1";
            radgridviewVoicemails.RowFormatting += RadgridviewVoicemails_RowFormatting;
            radgridviewVoicemails.ContextMenuOpening += radgridviewVoicemails_ContextMenuOpening;
            // 
            // loadingPicture
            // 
            loadingPicture.BackColor = System.Drawing.Color.White;
            loadingPicture.Dock = System.Windows.Forms.DockStyle.Fill;
            loadingPicture.Image = Properties.Resources.ezgif_com_crop;
            loadingPicture.InitialImage = (System.Drawing.Image)resources.GetObject("loadingPicture.InitialImage");
            loadingPicture.Location = new System.Drawing.Point(0, 0);
            loadingPicture.Name = "loadingPicture";
            loadingPicture.Size = new System.Drawing.Size(800, 450);
            loadingPicture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            loadingPicture.TabIndex = 3;
            loadingPicture.TabStop = false;
            loadingPicture.Visible = false;
            // 
            // frmVoiceMailAdministration
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(800, 450);
            Controls.Add(radgridviewVoicemails);
            this.Name = "frmVoiceMailAdministration";
            RootElement.ApplyShapeToControl = true;
            Text = "frmVoiceMailAdministration";
            Load += frmVoiceMailAdministration_Load;
            Controls.SetChildIndex(radgridviewVoicemails, 0);
            Controls.SetChildIndex(radStatusStrip1, 0);
            ((System.ComponentModel.ISupportInitialize)radStatusStrip1).EndInit();
            ((System.ComponentModel.ISupportInitialize)radgridviewVoicemails.MasterTemplate).EndInit();
            ((System.ComponentModel.ISupportInitialize)radgridviewVoicemails).EndInit();
            radgridviewVoicemails.ResumeLayout(false);
            radgridviewVoicemails.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)loadingPicture).EndInit();
            ((System.ComponentModel.ISupportInitialize)this).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }


        #endregion
        private Telerik.WinControls.UI.RadGridView radgridviewVoicemails;
        private System.Windows.Forms.PictureBox loadingPicture;
    }
}
