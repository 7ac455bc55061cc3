/*
 * Shows a dialog with three checkboxes for choosing data cards. The constructor enables or
 * disables each box from its matching flag. The caller reads the public checkboxes once the dialog
 * returns OK. Cancel needs no handler, since its DialogResult and the form's CancelButton close
 * the dialog with Cancel.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace jalvano
{
    public class frmPickDataCard : jalvoTra.mdiChild
    {
        private Telerik.WinControls.UI.RadButton rbtnCancel;
        private Telerik.WinControls.UI.RadButton rbtnOK;
        public Telerik.WinControls.UI.RadCheckBox rchkDataCard1;
        public Telerik.WinControls.UI.RadCheckBox rchkDataCard2;
        public Telerik.WinControls.UI.RadCheckBox rchkDataCard3;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Each flag sets only Enabled, so a disabled box is shown greyed out and cannot be toggled
        /// by the user.
        /// </summary>
        public frmPickDataCard(bool card1, bool card2, bool card3)
        {
            InitializeComponent();
            rchkDataCard1.Enabled = card1;
            rchkDataCard2.Enabled = card2;
            rchkDataCard3.Enabled = card3;
        }

        private void rbtnOK_Click(object sender, EventArgs e)
        {
            // With no box checked, DialogResult stays unset and the form stays open, with no
            // message shown.
            if (rchkDataCard1.Checked ||
                rchkDataCard2.Checked ||
                rchkDataCard3.Checked)
            {
                this.DialogResult = DialogResult.OK;
            }//if
        }//rbtnOK_Click

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.rbtnCancel = new Telerik.WinControls.UI.RadButton();
            this.rbtnOK = new Telerik.WinControls.UI.RadButton();
            this.rchkDataCard1 = new Telerik.WinControls.UI.RadCheckBox();
            this.rchkDataCard2 = new Telerik.WinControls.UI.RadCheckBox();
            this.rchkDataCard3 = new Telerik.WinControls.UI.RadCheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.radStatusStrip1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbtnCancel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbtnOK)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rchkDataCard1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rchkDataCard2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rchkDataCard3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // rbtnCancel
            // 
            this.rbtnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.rbtnCancel.Location = new System.Drawing.Point(100, 157);
            this.rbtnCancel.Name = "rbtnCancel";
            this.rbtnCancel.Size = new System.Drawing.Size(62, 24);
            this.rbtnCancel.TabIndex = 15;
            this.rbtnCancel.Text = "&Cancel";
            // 
            // rbtnOK
            // 
            this.rbtnOK.Location = new System.Drawing.Point(32, 157);
            this.rbtnOK.Name = "rbtnOK";
            this.rbtnOK.Size = new System.Drawing.Size(62, 24);
            this.rbtnOK.TabIndex = 14;
            this.rbtnOK.Text = "&OK";
            this.rbtnOK.Click += new System.EventHandler(this.rbtnOK_Click);
            // 
            // rchkDataCard1
            // 
            this.rchkDataCard1.Location = new System.Drawing.Point(61, 40);
            this.rchkDataCard1.Name = "rchkDataCard1";
            this.rchkDataCard1.Size = new System.Drawing.Size(74, 18);
            this.rchkDataCard1.TabIndex = 16;
            this.rchkDataCard1.Text = "Datacard 1";
            // 
            // rchkDataCard2
            // 
            this.rchkDataCard2.Location = new System.Drawing.Point(61, 64);
            this.rchkDataCard2.Name = "rchkDataCard2";
            this.rchkDataCard2.Size = new System.Drawing.Size(74, 18);
            this.rchkDataCard2.TabIndex = 17;
            this.rchkDataCard2.Text = "Datacard 2";
            // 
            // rchkDataCard3
            // 
            this.rchkDataCard3.Location = new System.Drawing.Point(61, 88);
            this.rchkDataCard3.Name = "rchkDataCard3";
            this.rchkDataCard3.Size = new System.Drawing.Size(74, 18);
            this.rchkDataCard3.TabIndex = 18;
            this.rchkDataCard3.Text = "Datacard 3";
            // 
            // frmPickDataCard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.rbtnCancel;
            this.ClientSize = new System.Drawing.Size(200, 193);
            this.Controls.Add(this.rchkDataCard3);
            this.Controls.Add(this.rchkDataCard2);
            this.Controls.Add(this.rchkDataCard1);
            this.Controls.Add(this.rbtnCancel);
            this.Controls.Add(this.rbtnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "frmPickDataCard";
            this.RootElement.ApplyShapeToControl = true;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Pick DataCard";
            this.Controls.SetChildIndex(this.radStatusStrip1, 0);
            this.Controls.SetChildIndex(this.rbtnOK, 0);
            this.Controls.SetChildIndex(this.rbtnCancel, 0);
            this.Controls.SetChildIndex(this.rchkDataCard1, 0);
            this.Controls.SetChildIndex(this.rchkDataCard2, 0);
            this.Controls.SetChildIndex(this.rchkDataCard3, 0);
            ((System.ComponentModel.ISupportInitialize)(this.radStatusStrip1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbtnCancel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbtnOK)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rchkDataCard1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rchkDataCard2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rchkDataCard3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }//frmPickDataCard
}
