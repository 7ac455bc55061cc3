/*
 * Asks the user for one line of text in a modal dialog and returns it trimmed, or null if the
 * dialog ends any way other than OK. ShowInputForm fills a new form with the translated caption
 * and message and a default value. OK and Return both go through ValidateField, which keeps the
 * dialog open while the text is blank.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls;
using Translations;
using TranslationsWinForm;

namespace jalvoTra
{
    public class frmInputBox : Telerik.WinControls.UI.RadForm
    {
        internal Telerik.WinControls.UI.RadButton Cancel;
        internal Telerik.WinControls.UI.RadButton OK;
        internal Telerik.WinControls.UI.RadTextBox txtBox;
        internal Telerik.WinControls.UI.RadLabel msgLabel;
        private ErrorProvider ErrProvider = null;

        private System.ComponentModel.IContainer components = null;

        public frmInputBox()
        {
            InitializeComponent();
            this.TranslateForm();
        }

        /// <summary>
        /// Owner defaults to RadMain.Instance; isPassword masks the input with '*'. The default
        /// value is shown as passed, without translation.
        /// </summary>
        public static string ShowInputForm(string caption, string msg, string defaultvalue, bool isPassword = false, Form owner = null)
        {
            frmInputBox f = new frmInputBox();
            f.Owner = owner ?? RadMain.Instance;
            f.Text = Translation.GetTranslation(caption);
            frmInputBox frm = f;
            frm.msgLabel.Text = Translation.GetTranslation(msg);
            frm.txtBox.Text = defaultvalue;
            if (isPassword) frm.txtBox.PasswordChar = '*';
            // Cancel, Escape or the close box give a result other than OK, so the caller gets
            // null.
            if (frm.ShowDialog() == DialogResult.OK)
            {
                return frm.txtBox.Text.Trim();
            }
            else
                return null;
        }

        private void Cancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private void OK_Click(object sender, EventArgs e)
        {
            if (!ValidateField())
            {
                // None keeps the modal dialog open so the user can correct the blank value.
                this.DialogResult = DialogResult.None;
            }
            else
            {
                this.DialogResult = DialogResult.OK;
            }
        }

        private void txtBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                OK_Click(sender, e);
            }
            // Escape sets None and then closes the form; a modal form closed this way reports
            // Cancel, so ShowInputForm returns null.
            if (e.KeyCode == Keys.Escape)
            {
                this.DialogResult = DialogResult.None;
                this.Close();
            }
        }

        /// <summary>
        /// The ErrorProvider is made on first use and cleared on each call, so an earlier mark
        /// disappears once the value passes. A blank value gets both a mark and a message box
        /// titled with the prompt text.
        /// </summary>
        private bool ValidateField()
        {
            if (ErrProvider == null)
            {
                ErrProvider = new ErrorProvider();
                ErrProvider.BlinkStyle = ErrorBlinkStyle.BlinkIfDifferentError;
            }
            ErrProvider.Clear();

            if (string.IsNullOrWhiteSpace(txtBox.Text.Trim()))
            {
                string msg = Translation.GetTranslation("Value cannot be empty!");
                ErrProvider.SetError(txtBox, msg);
                RadMessageBox.Show(this, msg, msgLabel.Text, MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                return false;
            }
            return true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmInputBox));
            this.Cancel = new Telerik.WinControls.UI.RadButton();
            this.OK = new Telerik.WinControls.UI.RadButton();
            this.txtBox = new Telerik.WinControls.UI.RadTextBox();
            this.msgLabel = new Telerik.WinControls.UI.RadLabel();
            ((System.ComponentModel.ISupportInitialize)(this.Cancel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.OK)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.msgLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // Cancel
            // 
            this.Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Cancel.Location = new System.Drawing.Point(242, 92);
            this.Cancel.Name = "Cancel";
            this.Cancel.Size = new System.Drawing.Size(62, 24);
            this.Cancel.TabIndex = 17;
            this.Cancel.Tag = "Cancel";
            this.Cancel.Text = "&Cancel";
            this.Cancel.Click += new System.EventHandler(this.Cancel_Click);
            // 
            // OK
            // 
            this.OK.Location = new System.Drawing.Point(174, 92);
            this.OK.Name = "OK";
            this.OK.Size = new System.Drawing.Size(62, 24);
            this.OK.TabIndex = 16;
            this.OK.Tag = "OK";
            this.OK.Text = "&OK";
            this.OK.Click += new System.EventHandler(this.OK_Click);
            // 
            // txtBox
            // 
            this.txtBox.Location = new System.Drawing.Point(29, 55);
            this.txtBox.Name = "txtBox";
            this.txtBox.Size = new System.Drawing.Size(260, 20);
            this.txtBox.TabIndex = 15;
            this.txtBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtBox_KeyDown);
            // 
            // msgLabel
            // 
            this.msgLabel.AutoSize = false;
            this.msgLabel.Location = new System.Drawing.Point(12, 12);
            this.msgLabel.Name = "msgLabel";
            this.msgLabel.Size = new System.Drawing.Size(301, 37);
            this.msgLabel.TabIndex = 14;
            this.msgLabel.Text = "Message";
            this.msgLabel.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // frmInputBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(319, 133);
            this.Controls.Add(this.Cancel);
            this.Controls.Add(this.OK);
            this.Controls.Add(this.txtBox);
            this.Controls.Add(this.msgLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmInputBox";
            this.RootElement.ApplyShapeToControl = true;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Inputbox";
            ((System.ComponentModel.ISupportInitialize)(this.Cancel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.OK)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.msgLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
