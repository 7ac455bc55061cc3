/*
 * Shows a dialog of six buttons, each of which picks a language and closes the form. A click
 * stores a short two-letter code in the public Language field and sets DialogResult to OK, which
 * ends a modal ShowDialog so the caller can read Language. Closing the form without clicking a
 * button leaves Language null. When the form is first shown, it is passed to
 * ReadOnlyAccessControl.FormControlsEnabledState.
 */
using System;
using System.Windows.Forms;

namespace VirtualPBXNew
{
    [Microsoft.VisualBasic.CompilerServices.DesignerGenerated]
    public class frmLanguage : Telerik.WinControls.UI.RadForm
    {
        private System.ComponentModel.IContainer components;
        internal Telerik.WinControls.UI.RadButton btnEN;
        internal Telerik.WinControls.UI.RadButton btnDa;
        internal Telerik.WinControls.UI.RadButton btnDe;
        internal Telerik.WinControls.UI.RadButton BtnSe;
        internal Telerik.WinControls.UI.RadButton btnFi;
        internal Telerik.WinControls.UI.RadButton btnNo;

        /// <summary>
        /// Null until a button is clicked, then one of en, da, de, se, fi or no; note that Swedish
        /// yields se and Norwegian yields no.
        /// </summary>
        public string Language;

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
            this.btnEN = new Telerik.WinControls.UI.RadButton();
            this.btnEN.Click += new EventHandler(this.btnEN_Click);
            this.btnDa = new Telerik.WinControls.UI.RadButton();
            this.btnDa.Click += new EventHandler(this.btnDa_Click);
            this.btnDe = new Telerik.WinControls.UI.RadButton();
            this.btnDe.Click += new EventHandler(this.btnDe_Click);
            this.BtnSe = new Telerik.WinControls.UI.RadButton();
            this.BtnSe.Click += new EventHandler(this.BtnSe_Click);
            this.btnFi = new Telerik.WinControls.UI.RadButton();
            this.btnFi.Click += new EventHandler(this.btnFi_Click);
            this.btnNo = new Telerik.WinControls.UI.RadButton();
            this.btnNo.Click += new EventHandler(this.btnNo_Click);
            ((System.ComponentModel.ISupportInitialize)this.btnEN).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.btnDa).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.btnDe).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.BtnSe).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.btnFi).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.btnNo).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this).BeginInit();
            this.SuspendLayout();
            //
            // btnEN
            //
            this.btnEN.Location = new System.Drawing.Point(14, 13);
            this.btnEN.Name = "btnEN";
            this.btnEN.Size = new System.Drawing.Size(75, 23);
            this.btnEN.TabIndex = 0;
            this.btnEN.Text = "English";
            //
            // btnDa
            //
            this.btnDa.Location = new System.Drawing.Point(14, 42);
            this.btnDa.Name = "btnDa";
            this.btnDa.Size = new System.Drawing.Size(75, 23);
            this.btnDa.TabIndex = 1;
            this.btnDa.Text = "Danish";
            //
            // btnDe
            //
            this.btnDe.Location = new System.Drawing.Point(14, 71);
            this.btnDe.Name = "btnDe";
            this.btnDe.Size = new System.Drawing.Size(75, 23);
            this.btnDe.TabIndex = 2;
            this.btnDe.Text = "German";
            //
            // BtnSe
            //
            this.BtnSe.Location = new System.Drawing.Point(95, 13);
            this.BtnSe.Name = "BtnSe";
            this.BtnSe.Size = new System.Drawing.Size(75, 23);
            this.BtnSe.TabIndex = 3;
            this.BtnSe.Text = "Swedish";
            //
            // btnFi
            //
            this.btnFi.Location = new System.Drawing.Point(95, 42);
            this.btnFi.Name = "btnFi";
            this.btnFi.Size = new System.Drawing.Size(75, 23);
            this.btnFi.TabIndex = 3;
            this.btnFi.Text = "Finnish";
            //
            // btnNo
            //
            this.btnNo.Location = new System.Drawing.Point(95, 71);
            this.btnNo.Name = "btnNo";
            this.btnNo.Size = new System.Drawing.Size(75, 23);
            this.btnNo.TabIndex = 3;
            this.btnNo.Text = "Norwegian";
            //
            // frmLanguage
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(181, 101);
            this.Controls.Add(this.btnNo);
            this.Controls.Add(this.btnFi);
            this.Controls.Add(this.BtnSe);
            this.Controls.Add(this.btnDe);
            this.Controls.Add(this.btnDa);
            this.Controls.Add(this.btnEN);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "frmLanguage";
            this.RootElement.ApplyShapeToControl = true;
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Language";
            ((System.ComponentModel.ISupportInitialize)this.btnEN).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.btnDa).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.btnDe).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.BtnSe).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.btnFi).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.btnNo).EndInit();
            ((System.ComponentModel.ISupportInitialize)this).EndInit();
            this.Shown += new EventHandler(this.frmLanguage_Shown);
            this.ResumeLayout(false);
        }

        public frmLanguage()
        {
            InitializeComponent();
        }

        private void frmLanguage_Shown(object sender, EventArgs e)
        {
            // Runs on Shown rather than Load, so it acts on the controls only after the form is
            // first displayed.
            ReadOnlyAccessControl.FormControlsEnabledState(this);
        }

        private void btnEN_Click(object sender, EventArgs e)
        {
            Language = "en";
            // Setting DialogResult is enough to close a modal form, so no explicit Close call is
            // needed here or in the other handlers.
            DialogResult = DialogResult.OK;
        }

        private void btnDa_Click(object sender, EventArgs e)
        {
            Language = "da";
            DialogResult = DialogResult.OK;
        }

        private void btnDe_Click(object sender, EventArgs e)
        {
            Language = "de";
            DialogResult = DialogResult.OK;
        }

        private void BtnSe_Click(object sender, EventArgs e)
        {
            Language = "se";
            DialogResult = DialogResult.OK;
        }

        private void btnFi_Click(object sender, EventArgs e)
        {
            Language = "fi";
            DialogResult = DialogResult.OK;
        }

        private void btnNo_Click(object sender, EventArgs e)
        {
            Language = "no";
            DialogResult = DialogResult.OK;
        }
    }
}
