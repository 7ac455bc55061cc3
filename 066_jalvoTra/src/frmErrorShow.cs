/*
 * Shows a modal error dialog with the short error text and a box for the user's own notes, and
 * logs a report only when the user confirms. ShowDialog creates a fresh form and waits for its
 * result. On OK it passes the detailed error and the trimmed feedback to CollectErrors, which also
 * takes and clears MDIMain.lastStackTrace. That text then goes, with the OS description from
 * GetActualOsVersion, to Helper.ZalmenixData.LogProgramErrors.
 */
using jalvoTra;
using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using TranslationsWinForm;

namespace jalvoTra
{
    public class frmErrorShow : RadForm
    {
        private RadTextBox txtShortError;
        private RadLabel lblFeedback;
        private RadButton btnOK;
        private RadTextBox txtFeedback;
        private RadLabel lblErrorOccur;
        private RadLabel lblErrorDetails;
        private System.ComponentModel.IContainer components = null;

        public frmErrorShow()
        {
            InitializeComponent();
            this.TranslateForm();
        }

        /// <summary>
        /// Trimmed, so feedback of only spaces reaches CollectErrors as an empty string and adds no
        /// feedback section.
        /// </summary>
        private string Feedback
        {
            get { return txtFeedback.Text.Trim(); }
        }

        public void ShowDialog(Form form, string shortError, string detailedError)
        {
            using (frmErrorShow f = new frmErrorShow())
            {
                f.txtShortError.Text = shortError;
                // Puts the caret at the end of the read-only text, then gives focus to the
                // feedback box so the user can type at once.
                f.txtShortError.SelectionStart = f.txtShortError.Text.Length;
                f.txtFeedback.Select();
                f.txtFeedback.Focus();

                DialogResult dialogRes;
                // A hidden owner is not used as parent, so in that case the dialog is shown
                // without one.
                if (form != null && !form.Visible)
                    dialogRes = f.ShowDialog();
                else
                    dialogRes = f.ShowDialog(form);

                // Only OK logs a report, from the Send button or from Return pressed outside the
                // feedback box; Escape logs nothing.
                if (dialogRes == DialogResult.OK)
                {
                    string errors = CollectErrors(detailedError, f.Feedback);
                    LogProgramErrors(shortError, errors);
                }
            }
        }

        private void LogProgramErrors(string shortError, string errorMessage)
        {
            if (Debugger.IsAttached)
                return;

            // Falls back to the literal text "null" when no program is current.
            string prog = RadMain.Instance.Currentprogram != null ? RadMain.Instance.Currentprogram.program.MenuName : "null";
            Helper.ZalmenixData.LogProgramErrors(prog, Helper.Username, Helper.company.Id, Helper.company.name,
                GetActualOsVersion(), errorMessage, shortError, Helper.SystemName);
        }

        private string GetActualOsVersion()
        {
            string versionString = Environment.OSVersion.VersionString;
            // Output of "cmd /c ver" replaces VersionString only when the major version is 6 or
            // more and the minor version is 2 or more: 6.2 passes, while 10.0 fails the minor
            // check. A failure starting or reading the process also keeps VersionString.
            if (Environment.OSVersion.Version.Major >= 6 && Environment.OSVersion.Version.Minor >= 2)
            {
                try
                {
                    Process process = new Process();
                    process.StartInfo.FileName = "cmd.exe";
                    process.StartInfo.Arguments = "/c ver";
                    process.StartInfo.UseShellExecute = false;
                    process.StartInfo.RedirectStandardOutput = true;
                    process.StartInfo.CreateNoWindow = true;
                    process.Start();
                    string s = process.StandardOutput.ReadToEnd();
                    versionString = s.ToString().Trim();
                }
                catch (Exception) { }
            }
            return versionString + " (" + (Environment.Is64BitOperatingSystem ? "64 bit" : "32 bit") + ")";
        }

        /// <summary>
        /// Feedback "x" and error "E" give "Program Version : &lt;name&gt; &lt;version&gt;", a
        /// blank line, "User Feedback : x", a blank line, then "E"; null feedback adds nothing.
        /// </summary>
        private static string CollectErrors(string error, string feedback = null)
        {
            if (!string.IsNullOrWhiteSpace(feedback))
                feedback = "User Feedback : " + feedback + AddNewLine(2);

            string programVersion = Helper.SystemName + " " + RadMain.GetRunningVersionStr();
            string errorMsg = "Program Version : " + programVersion + AddNewLine(2) + feedback + error;

            // The extra stack trace is appended once and then cleared, so it never reaches a
            // second report.
            if (MDIMain.lastStackTrace != null)
            {
                errorMsg += AddNewLine(2) + "Extra stack trace : " + AddNewLine() + MDIMain.lastStackTrace;
            }
            MDIMain.lastStackTrace = null;
            return errorMsg;
        }

        /// <summary>
        /// Zero or a negative count returns an empty string.
        /// </summary>
        private static string AddNewLine(int count = 1)
        {
            string text = string.Empty;
            for (int i = 0; i < count; i++)
            {
                text += Environment.NewLine;
            }
            return text;
        }

        /// <summary>
        /// KeyPreview lets the form see these keys first. Return is ignored while the feedback box
        /// has focus, so the user can type new lines there.
        /// </summary>
        private void FrmErrorShow_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                DialogResult = DialogResult.Cancel;
            }
            else if (e.KeyCode == Keys.Return && !txtFeedback.TextBoxElement.TextBoxItem.HostedControl.Focused)
            {
                DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// The designer gives this button Cancel as its DialogResult; this handler sets OK.
        /// </summary>
        private void BtnOK_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
        }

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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmErrorShow));
            this.txtShortError = new RadTextBox();
            this.lblFeedback = new RadLabel();
            this.btnOK = new RadButton();
            this.lblErrorDetails = new RadLabel();
            this.lblErrorOccur = new RadLabel();
            this.txtFeedback = new RadTextBox();
            ((ISupportInitialize)(this.txtShortError)).BeginInit();
            ((ISupportInitialize)(this.lblFeedback)).BeginInit();
            ((ISupportInitialize)(this.btnOK)).BeginInit();
            ((ISupportInitialize)(this.lblErrorDetails)).BeginInit();
            ((ISupportInitialize)(this.lblErrorOccur)).BeginInit();
            ((ISupportInitialize)(this.txtFeedback)).BeginInit();
            ((ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            //
            // txtShortError
            //
            this.txtShortError.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
            | AnchorStyles.Right)));
            this.txtShortError.AutoSize = false;
            this.txtShortError.Location = new System.Drawing.Point(12, 48);
            this.txtShortError.Multiline = true;
            this.txtShortError.Name = "txtShortError";
            this.txtShortError.ReadOnly = true;
            this.txtShortError.Size = new System.Drawing.Size(422, 90);
            this.txtShortError.TabIndex = 0;
            //
            // lblFeedback
            //
            this.lblFeedback.Location = new System.Drawing.Point(12, 146);
            this.lblFeedback.Name = "lblFeedback";
            this.lblFeedback.Size = new System.Drawing.Size(393, 18);
            this.lblFeedback.TabIndex = 2;
            this.lblFeedback.Text = "You can also write additional info here. (This might help us to solve the error.)";
            //
            // btnOK
            //
            this.btnOK.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Right)
            )));
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnOK.Location = new System.Drawing.Point(359, 265);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 24);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "&Send";
            this.btnOK.Click += new System.EventHandler(this.BtnOK_Click);
            //
            // lblErrorDetails
            //
            this.lblErrorDetails.Location = new System.Drawing.Point(12, 29);
            this.lblErrorDetails.Name = "lblErrorDetails";
            this.lblErrorDetails.Size = new System.Drawing.Size(72, 18);
            this.lblErrorDetails.TabIndex = 3;
            this.lblErrorDetails.Text = "Error details :";
            //
            // lblErrorOccur
            //
            this.lblErrorOccur.Font = new System.Drawing.Font("Segoe UI", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblErrorOccur.Location = new System.Drawing.Point(12, 7);
            this.lblErrorOccur.Name = "lblErrorOccur";
            this.lblErrorOccur.Size = new System.Drawing.Size(318, 19);
            this.lblErrorOccur.TabIndex = 3;
            this.lblErrorOccur.Text = "An error has occured. We are sorry for inconvenience.";
            //
            // txtFeedback
            //
            this.txtFeedback.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
            | AnchorStyles.Right)));
            this.txtFeedback.AutoSize = false;
            this.txtFeedback.Location = new System.Drawing.Point(13, 166);
            this.txtFeedback.Multiline = true;
            this.txtFeedback.Name = "txtFeedback";
            this.txtFeedback.NullText = "Additional info";
            this.txtFeedback.Size = new System.Drawing.Size(421, 81);
            this.txtFeedback.TabIndex = 4;
            //
            // frmErrorShow
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(446, 296);
            this.Controls.Add(this.txtFeedback);
            this.Controls.Add(this.txtShortError);
            this.Controls.Add(this.lblErrorDetails);
            this.Controls.Add(this.lblErrorOccur);
            this.Controls.Add(this.lblFeedback);
            this.Controls.Add(this.btnOK);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmErrorShow";
            this.RootElement.ApplyShapeToControl = true;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Error";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FrmErrorShow_KeyDown);
            ((ISupportInitialize)(this.txtShortError)).EndInit();
            ((ISupportInitialize)(this.lblFeedback)).EndInit();
            ((ISupportInitialize)(this.btnOK)).EndInit();
            ((ISupportInitialize)(this.lblErrorDetails)).EndInit();
            ((ISupportInitialize)(this.lblErrorOccur)).EndInit();
            ((ISupportInitialize)(this.txtFeedback)).EndInit();
            ((ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
