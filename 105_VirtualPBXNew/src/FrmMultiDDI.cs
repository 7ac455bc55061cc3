/*
 * Shows a small modal picker that lets the user choose one entry from a drop-down and returns its
 * text to the caller. On load, Tr replaces the title, label, placeholder and button captions with
 * translated strings. OK stores the selected item's text behind Extension and closes with
 * DialogResult.OK only when something is selected; otherwise a message box appears and the dialog
 * stays open. Cancel or Escape leaves Extension null. The drop-down's items are not filled in this
 * form.
 */
using System;
using System.Windows.Forms;

namespace VirtualPBXNew
{
    [Microsoft.VisualBasic.CompilerServices.DesignerGenerated]
    public class FrmMultiDDI : Telerik.WinControls.UI.RadForm
    {
        private System.ComponentModel.IContainer components;
        internal elbeLix.iRadDropDownList cmbExtensions;
        internal Telerik.WinControls.UI.RadLabel RadLabel1;
        internal Telerik.WinControls.UI.RadButton btnOK;
        internal Telerik.WinControls.UI.RadButton btnCancel;

        /// <summary>
        /// Set only in btnOK_Click, so it stays null until the user confirms a selection.
        /// </summary>
        private string _extension;

        [System.Diagnostics.DebuggerNonUserCode]
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && components != null)
                    components.Dispose();
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        [System.Diagnostics.DebuggerStepThrough]
        private void InitializeComponent()
        {
            this.cmbExtensions = new elbeLix.iRadDropDownList();
            this.RadLabel1 = new Telerik.WinControls.UI.RadLabel();
            this.btnOK = new Telerik.WinControls.UI.RadButton();
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel = new Telerik.WinControls.UI.RadButton();
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            ((System.ComponentModel.ISupportInitialize)this.cmbExtensions).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.RadLabel1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.btnOK).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.btnCancel).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this).BeginInit();
            this.SuspendLayout();
            //
            // cmbExtensions
            //
            this.cmbExtensions.Location = new System.Drawing.Point(12, 36);
            this.cmbExtensions.Name = "cmbExtensions";
            this.cmbExtensions.NullText = "Select Phone Line";
            this.cmbExtensions.Size = new System.Drawing.Size(165, 20);
            this.cmbExtensions.TabIndex = 0;
            //
            // RadLabel1
            //
            this.RadLabel1.Location = new System.Drawing.Point(12, 12);
            this.RadLabel1.Name = "RadLabel1";
            this.RadLabel1.Size = new System.Drawing.Size(66, 18);
            this.RadLabel1.TabIndex = 1;
            this.RadLabel1.Text = "Phone Lines";
            //
            // btnOK
            //
            this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOK.Location = new System.Drawing.Point(140, 74);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(48, 24);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "&OK";
            //
            // btnCancel
            //
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(86, 74);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(48, 24);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "&Cancel";
            //
            // FrmMultiDDI
            //
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(190, 101);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.RadLabel1);
            this.Controls.Add(this.cmbExtensions);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.Name = "FrmMultiDDI";
            this.RootElement.ApplyShapeToControl = true;
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Select Phone Line";
            ((System.ComponentModel.ISupportInitialize)this.cmbExtensions).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.RadLabel1).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.btnOK).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.btnCancel).EndInit();
            ((System.ComponentModel.ISupportInitialize)this).EndInit();
            this.Load += new EventHandler(this.FrmMultiDDI_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public FrmMultiDDI()
        {
            InitializeComponent();
        }

        private void FrmMultiDDI_Load(object sender, EventArgs e)
        {
            Text = Tr("Select") + " " + Tr("DDI");
            RadLabel1.Text = Tr("DDI");
            // Reuses the title that was just translated as the empty-selection placeholder, so
            // this line must run after Text is assigned.
            cmbExtensions.NullText = Text;
            btnOK.Text = Tr("ok");
            btnCancel.Text = Tr("cancel");
        }

        private string Tr(string text)
        {
            return Translations.Translation.GetTranslation(text);
        }

        public string Extension
        {
            get { return _extension; }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // A SelectedIndex of -1 means nothing is chosen, which is the only case that keeps the
            // dialog open.
            if (cmbExtensions.SelectedIndex >= 0)
            {
                _extension = cmbExtensions.SelectedItem.Text;
                DialogResult = DialogResult.OK;
            }
            else
            {
                Telerik.WinControls.RadMessageBox.Show("Please select extension!", "Extension", MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Exclamation);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }
    }
}
