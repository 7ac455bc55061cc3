/*
 * A dialog that collects an IPv4 address range whose end shares the first three octets of its
 * start, together with a company and a comment. Callers set its properties before ShowDialog and
 * read them back afterwards; the OK and Cancel buttons only set DialogResult. The company list is
 * filled on the first Load, so CompanyId is buffered in initCompanyId until isControlsReady is
 * set. IpFieldsEnabled switches between entering a range and a mode where the address is locked
 * and a clear-comment checkbox appears instead.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using elbeLix;
using Telerik.WinControls.Primitives;
using Autofac;

namespace jalvoTra
{
    public class frmCreateIpAddressRange : RadForm
    {
        private RadSpinEditor txtIpPart1;
        private RadButton btnCancel;
        private RadButton btnOK;
        private RadLabel lblFrom;
        private RadSpinEditor txtIpPart3;
        private RadSpinEditor txtIpPart4;
        private RadSpinEditor txtIpPart2;
        private RadLabel lblTo;
        private RadSpinEditor txtIpTo;
        private RadCompanyCombo companyCombo;
        private RadTextBox txtComment;
        private CheckBox chkClearComment;

        /// <summary>
        /// Stays false until Load has filled the company combo; CompanyId reads from and writes to
        /// the combo only after that.
        /// </summary>
        private bool isControlsReady = false;
        /// <summary>
        /// Starts as the current company from Helper and holds any CompanyId assigned before the
        /// combo exists.
        /// </summary>
        private int initCompanyId = Helper.company.Id;

        public frmCreateIpAddressRange()
        {
            InitializeComponent();
            Translate();
        }

        public string CaptionText
        {
            set { this.Text = value; }
            get { return this.Text; }
        }
        public int IpPart1
        {
            set { this.txtIpPart1.Value = value; }
            // The spin editor value is a decimal and is cast to int; the designer caps each octet
            // at 255.
            get { return (int)this.txtIpPart1.Value; }
        }
        public int IpPart2
        {
            set { this.txtIpPart2.Value = value; }
            get { return (int)this.txtIpPart2.Value; }
        }
        public int IpPart3
        {
            set { this.txtIpPart3.Value = value; }
            get { return (int)this.txtIpPart3.Value; }
        }
        public int IpPart4From
        {
            set { this.txtIpPart4.Value = value; }
            get { return (int)this.txtIpPart4.Value; }
        }
        public int IpPart4To
        {
            set { this.txtIpTo.Value = value; }
            get { return (int)this.txtIpTo.Value; }
        }
        public bool IpFieldsEnabled
        {
            set 
            {
                this.lblFrom.Visible =
                this.lblTo.Visible =
                this.txtIpTo.Visible = value;
                this.txtIpPart1.AccessibilityObject.Value ="";
                this.txtIpPart2.ForeColor =txtIpPart1.ForeColor;
                this.txtIpPart3.IsAccessible=false;
                // All five spin editors are enabled or disabled together.
                txtIpTo.Enabled = txtIpPart1.Enabled = txtIpPart2.Enabled = txtIpPart3.Enabled = txtIpPart4.Enabled = value;                
                // The checkbox is shown only while the address fields are locked.
                chkClearComment.Visible = !value;
                if (value)
                {
                    // Unchecking on enable keeps ClearComment from returning a stale true for a
                    // range being entered.
                    chkClearComment.Checked = false;
                }
            }
            // txtIpTo stands in for all five editors, since the setter changes them together.
            get { return this.txtIpTo.Enabled; }
        }

        public int CompanyId
        {
            set 
            {
                initCompanyId = value;
                // Before Load the value is only stored, and Load applies it once the list exists.
                if (isControlsReady)
                {
                    companyCombo.SetCompany(value);
                }
            }
            get
            {
                if (isControlsReady)
                {
                    // Returns 0 when nothing is selected in the combo.
                    return companyCombo.SelectedItem != null ? ((Company)companyCombo.SelectedItem).Id : 0;
                }
                else
                {
                    return initCompanyId;
                }
            }
        }
        public string Comment
        {
            set { this.txtComment.Text = value; }
            get { return txtComment.Text; }
        }
        public bool ClearComment
        {
            set { this.chkClearComment.Checked = value; }
            get { return chkClearComment.Checked; }
        }

        /// <summary>
        /// Runs in the constructor after InitializeComponent and replaces the designer texts; the
        /// OK caption is not translated.
        /// </summary>
        private void Translate()
        {
            this.Text = Translations.Translation.GetTranslation("Create IP address range");
            this.btnOK.Text = "OK";
            this.btnCancel.Text = Translations.Translation.GetTranslation("Cancel");
            this.lblFrom.Text = Translations.Translation.GetTranslation("From") + ":";
            this.lblTo.Text = Translations.Translation.GetTranslation("To") + ":";
            this.txtComment.NullText = Translations.Translation.GetTranslation("Comment") + "...";
            this.chkClearComment.Text = Translations.Translation.GetTranslation("Clear comment");
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }
        private void btnOK_Click(object sender, EventArgs e)
        {
            // btnOK is also the AcceptButton, so Enter ends the modal dialog with OK.
            this.DialogResult = DialogResult.OK;
        }

        private void frmCreateIpAddressRange_Load(object sender, EventArgs e)
        {
            // The flag makes the combo load only once, even if Load is raised again.
            if (!isControlsReady)
            {
                Helper.LoadCompanyCombo(companyCombo);
                // Selects the company assigned through CompanyId before the form was shown, or the
                // default one.
                companyCombo.SetCompany(initCompanyId);
                isControlsReady = true;
            }
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;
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
            this.txtIpPart1 = new Telerik.WinControls.UI.RadSpinEditor();
            this.btnCancel = new Telerik.WinControls.UI.RadButton();
            this.btnOK = new Telerik.WinControls.UI.RadButton();
            this.lblFrom = new Telerik.WinControls.UI.RadLabel();
            this.txtIpPart3 = new Telerik.WinControls.UI.RadSpinEditor();
            this.txtIpPart4 = new Telerik.WinControls.UI.RadSpinEditor();
            this.txtIpPart2 = new Telerik.WinControls.UI.RadSpinEditor();
            this.lblTo = new Telerik.WinControls.UI.RadLabel();
            this.txtIpTo = new Telerik.WinControls.UI.RadSpinEditor();
            this.companyCombo = new elbeLix.RadCompanyCombo();
            this.txtComment = new Telerik.WinControls.UI.RadTextBox();
            this.chkClearComment = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.txtIpPart1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnCancel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnOK)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblFrom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtIpPart3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtIpPart4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtIpPart2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblTo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtIpTo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.companyCombo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtComment)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // txtIpPart1
            // 
            this.txtIpPart1.Location = new System.Drawing.Point(24, 41);
            this.txtIpPart1.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.txtIpPart1.Name = "txtIpPart1";
            this.txtIpPart1.Size = new System.Drawing.Size(50, 20);
            this.txtIpPart1.TabIndex = 1;
            this.txtIpPart1.TabStop = false;
            this.txtIpPart1.TextAlignment = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(313, 137);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(62, 24);
            this.btnCancel.TabIndex = 127;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(245, 137);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(62, 24);
            this.btnOK.TabIndex = 126;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // lblFrom
            // 
            this.lblFrom.Location = new System.Drawing.Point(24, 21);
            this.lblFrom.Name = "lblFrom";
            this.lblFrom.Size = new System.Drawing.Size(34, 18);
            this.lblFrom.TabIndex = 128;
            this.lblFrom.Text = "From:";
            // 
            // txtIpPart3
            // 
            this.txtIpPart3.Location = new System.Drawing.Point(136, 41);
            this.txtIpPart3.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.txtIpPart3.Name = "txtIpPart3";
            this.txtIpPart3.Size = new System.Drawing.Size(50, 20);
            this.txtIpPart3.TabIndex = 3;
            this.txtIpPart3.TabStop = false;
            this.txtIpPart3.TextAlignment = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // txtIpPart4
            // 
            this.txtIpPart4.Location = new System.Drawing.Point(192, 41);
            this.txtIpPart4.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.txtIpPart4.Name = "txtIpPart4";
            this.txtIpPart4.Size = new System.Drawing.Size(50, 20);
            this.txtIpPart4.TabIndex = 4;
            this.txtIpPart4.TabStop = false;
            this.txtIpPart4.TextAlignment = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // txtIpPart2
            // 
            this.txtIpPart2.Location = new System.Drawing.Point(80, 41);
            this.txtIpPart2.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.txtIpPart2.Name = "txtIpPart2";
            this.txtIpPart2.Size = new System.Drawing.Size(50, 20);
            this.txtIpPart2.TabIndex = 2;
            this.txtIpPart2.TabStop = false;
            this.txtIpPart2.TextAlignment = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lblTo
            // 
            this.lblTo.Location = new System.Drawing.Point(305, 21);
            this.lblTo.Name = "lblTo";
            this.lblTo.Size = new System.Drawing.Size(21, 18);
            this.lblTo.TabIndex = 130;
            this.lblTo.Text = "To:";
            // 
            // txtIpTo
            // 
            this.txtIpTo.Location = new System.Drawing.Point(305, 41);
            this.txtIpTo.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.txtIpTo.Name = "txtIpTo";
            this.txtIpTo.Size = new System.Drawing.Size(50, 20);
            this.txtIpTo.TabIndex = 5;
            this.txtIpTo.TabStop = false;
            this.txtIpTo.TextAlignment = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // companyCombo
            // 
            this.companyCombo.AllowResizeDropDown = true;
            this.companyCombo.ControlSize = new System.Drawing.Size(1, 1);
            this.companyCombo.DropDownControl = null;
            this.companyCombo.DropSize = new System.Drawing.Size(310, 350);
            this.companyCombo.Location = new System.Drawing.Point(24, 71);
            this.companyCombo.Name = "companyCombo";
            this.companyCombo.SelectedItem = null;
            this.companyCombo.SelectedValue = null;
            this.companyCombo.Size = new System.Drawing.Size(218, 29);
            this.companyCombo.TabIndex = 131;
            this.companyCombo.Text = null;
            // 
            // txtComment
            // 
            this.txtComment.Location = new System.Drawing.Point(24, 110);
            this.txtComment.Name = "txtComment";
            this.txtComment.NullText = "Comment...";
            this.txtComment.Size = new System.Drawing.Size(218, 20);
            this.txtComment.TabIndex = 6;
            // 
            // chkClearComment
            // 
            this.chkClearComment.AutoSize = true;
            this.chkClearComment.Location = new System.Drawing.Point(248, 110);
            this.chkClearComment.Name = "chkClearComment";
            this.chkClearComment.Size = new System.Drawing.Size(15, 14);
            this.chkClearComment.TabIndex = 7;
            this.chkClearComment.UseVisualStyleBackColor = true;
            this.chkClearComment.Visible = false;
            // 
            // frmCreateIpAddressRange
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(388, 170);
            this.Controls.Add(this.chkClearComment);
            this.Controls.Add(this.txtComment);
            this.Controls.Add(this.companyCombo);
            this.Controls.Add(this.lblTo);
            this.Controls.Add(this.txtIpTo);
            this.Controls.Add(this.txtIpPart2);
            this.Controls.Add(this.txtIpPart4);
            this.Controls.Add(this.txtIpPart3);
            this.Controls.Add(this.lblFrom);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.txtIpPart1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "frmCreateIpAddressRange";
            this.RootElement.ApplyShapeToControl = true;
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Create IP address range";
            this.Load += new System.EventHandler(this.frmCreateIpAddressRange_Load);
            ((System.ComponentModel.ISupportInitialize)(this.txtIpPart1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnCancel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnOK)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblFrom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtIpPart3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtIpPart4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtIpPart2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblTo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtIpTo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.companyCombo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtComment)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

    }
}
