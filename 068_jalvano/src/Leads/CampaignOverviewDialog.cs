/*
 * Dialog that wraps a ViewerCampaignOverview grid and an OK button that closes it; LoadData passes
 * a list, or null, straight to the grid, which then fetches the campaigns itself.
 */
using jalvano.Leads.DTO;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace jalvano.Leads
{
    public class CampaignOverviewDialog : Telerik.WinControls.UI.RadForm
    {
        private Telerik.WinControls.UI.RadButton btnOk;
        private ViewerCampaignOverview campaignOverview;
        private System.ComponentModel.IContainer components = null;

        public CampaignOverviewDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The constructor loads nothing, so the grid stays empty until this is awaited.
        /// </summary>
        public async Task LoadData(List<ViewCampaignDTO> campaigns = null)
        {
            await campaignOverview.LoadData(campaigns);
        }


        private void btnOk_Click(object sender, EventArgs e)
        {
            this.Close();
        }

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CampaignOverviewDialog));
            btnOk = new Telerik.WinControls.UI.RadButton();
            campaignOverview = new ViewerCampaignOverview();
            ((System.ComponentModel.ISupportInitialize)btnOk).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this).BeginInit();
            SuspendLayout();
            // 
            // btnOk
            // 
            btnOk.Location = new System.Drawing.Point(497, 226);
            btnOk.Name = "btnOk";
            btnOk.Size = new System.Drawing.Size(75, 23);
            btnOk.TabIndex = 0;
            btnOk.Text = "OK";
            btnOk.Click += btnOk_Click;
            // 
            // campaignOverview
            // 
            campaignOverview.Location = new System.Drawing.Point(13, 13);
            campaignOverview.Name = "campaignOverview";
            campaignOverview.Size = new System.Drawing.Size(559, 207);
            campaignOverview.TabIndex = 1;
            // 
            // CampaignOverviewDialog
            // 
            AcceptButton = btnOk;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(584, 261);
            Controls.Add(campaignOverview);
            Controls.Add(btnOk);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "CampaignOverviewDialog";
            RootElement.ApplyShapeToControl = true;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Campaigns";
            ((System.ComponentModel.ISupportInitialize)btnOk).EndInit();
            ((System.ComponentModel.ISupportInitialize)this).EndInit();
            ResumeLayout(false);
        }
    }
}
