/*
 * Modal dialog that collects a name and a default flag for a new profile; the caller reads the
 * public rtbName and rcbDefault after ShowDialog returns OK.
 */
using System;
using System.ComponentModel;
using IContainer = System.ComponentModel.IContainer;
using System.Windows.Forms;
using Telerik.WinControls.UI;

namespace jalvano
{
    public class frmProfilesAddNew : RadForm
    {
        private RadLabel rlName;
        private RadButton radButtonCancel;
        private RadButton radButtonOK;
        /// <summary>
        /// Public so that frmProfiles_Load can read the entered values.
        /// </summary>
        public RadTextBox rtbName;
        public RadCheckBox rcbDefault;
        private IContainer components = null;

        //*************************** Window Methods **********************

        #region Window Methods

        public frmProfilesAddNew()
        {
            InitializeComponent();
        }
        #endregion

        //*************************** Events **********************

        #region Events

        private void radButtonCancel_Click(object sender, EventArgs e)
        {
            // Setting DialogResult on a modal form closes it.
            DialogResult = DialogResult.Cancel;
        }

        private void radButtonOK_Click(object sender, EventArgs e)
        {
            // An empty name leaves the dialog open with no message; a name made only of spaces is
            // accepted.
            if (rtbName.Text != "") DialogResult = DialogResult.OK;
        }
        #endregion

        #region Windows Form Designer generated code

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
            this.rlName = new Telerik.WinControls.UI.RadLabel();
            this.rtbName = new Telerik.WinControls.UI.RadTextBox();
            this.rcbDefault = new Telerik.WinControls.UI.RadCheckBox();
            this.radButtonCancel = new Telerik.WinControls.UI.RadButton();
            this.radButtonOK = new Telerik.WinControls.UI.RadButton();
            ((System.ComponentModel.ISupportInitialize)(this.rlName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtbName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rcbDefault)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radButtonCancel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radButtonOK)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // rlName
            // 
            this.rlName.Location = new System.Drawing.Point(12, 10);
            this.rlName.Name = "rlName";
            this.rlName.Size = new System.Drawing.Size(36, 18);
            this.rlName.TabIndex = 0;
            this.rlName.Text = "Name";
            // 
            // rtbName
            // 
            this.rtbName.Location = new System.Drawing.Point(12, 28);
            this.rtbName.Name = "rtbName";
            this.rtbName.Size = new System.Drawing.Size(291, 20);
            this.rtbName.TabIndex = 0;
            // 
            // rcbDefault
            // 
            this.rcbDefault.Location = new System.Drawing.Point(12, 54);
            this.rcbDefault.Name = "rcbDefault";
            this.rcbDefault.Size = new System.Drawing.Size(56, 18);
            this.rcbDefault.TabIndex = 1;
            this.rcbDefault.Text = "Default";
            // 
            // radButtonCancel
            // 
            this.radButtonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.radButtonCancel.Location = new System.Drawing.Point(241, 54);
            this.radButtonCancel.Name = "radButtonCancel";
            this.radButtonCancel.Size = new System.Drawing.Size(62, 24);
            this.radButtonCancel.TabIndex = 7;
            this.radButtonCancel.Text = "Cancel";
            this.radButtonCancel.Click += new System.EventHandler(this.radButtonCancel_Click);
            // 
            // radButtonOK
            // 
            this.radButtonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.radButtonOK.Location = new System.Drawing.Point(173, 54);
            this.radButtonOK.Name = "radButtonOK";
            this.radButtonOK.Size = new System.Drawing.Size(62, 24);
            this.radButtonOK.TabIndex = 6;
            this.radButtonOK.Text = "OK";
            this.radButtonOK.Click += new System.EventHandler(this.radButtonOK_Click);
            // 
            // frmProfilesAddNew
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(315, 90);
            this.Controls.Add(this.radButtonCancel);
            this.Controls.Add(this.radButtonOK);
            this.Controls.Add(this.rcbDefault);
            this.Controls.Add(this.rtbName);
            this.Controls.Add(this.rlName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "frmProfilesAddNew";
            this.RootElement.ApplyShapeToControl = true;
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Add new profile";
            this.ThemeName = "ControlDefault";
            ((System.ComponentModel.ISupportInitialize)(this.rlName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtbName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rcbDefault)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radButtonCancel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radButtonOK)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
