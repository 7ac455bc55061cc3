/*
 * An MDI child form that never stays open: its Load handler asks for an .xlsx file and starts an
 * upload, and its Shown handler closes and disposes it right away. UploadBilagFile sends the file
 * as a stream through WCFRestClient and gets back a DTO with a success flag and message keys. Each
 * key is translated and filled with its parameters, and the joined text is shown on the main
 * window through Invoke, because the reply arrives after the form is gone.
 */
using BackendService.WCF.Client.Impl;
using elbeLix;
using System;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.Data;
using Telerik.WinControls.UI;

namespace jalvoTra
{
    public class frmImportBilag : mdiChild
    {
        private WCFRestClient appendixService;
        public frmImportBilag()
        {
            InitializeComponent();
            this.Visible = false;
            // The client is created with the access token, the production API base and the
            // Postnord appendix import path.
            appendixService = new WCFRestClient(Helper.AccessToken, Helper.ApiProdURL, "/api/ImportAppendix/v1/Postnord/");
        }

        /// <summary>
        /// Shape of the service reply: a success flag plus a list of messages.
        /// </summary>
        private class FileTransferResponseDTO
        {

            #region Public Properties

            public List<Response> Messages { get; set; }

            public bool Success { get; set; }

            #endregion Public Properties

        }

        /// <summary>
        /// Message is a translation key that may contain format placeholders; Parameters fill them
        /// and may be null.
        /// </summary>
        private class Response
        {

            #region Public Properties

            public string Message { get; set; }

            public string[] Parameters { get; set; }

            #endregion Public Properties
        }

        private void frmImportBilag_Shown(object sender, EventArgs e)
        {
            // Load has already run the file dialog and started any upload by this point, so the
            // form is closed and disposed without being seen.
            this.Close();
            this.Dispose();
        }

        private void frmImportBilag_Load(object sender, EventArgs e)
        {
            OpenFileDialog fd = new OpenFileDialog();
            DialogResult dr;
            fd.Filter = "Excel File (*.xlsx)|*.xlsx";
            fd.Title = Translations.Translation.GetTranslation("Please select file to import");
            dr = fd.ShowDialog();
            if (dr == DialogResult.OK)
            {
                // The async method returns at its first await, so this notice appears while the
                // upload is still running.
                UploadBilagFile(fd.FileName);
                RadMessageBox.Show(RadMain.Instance,
                                Translations.Translation.GetTranslation("Upload started."),
                                Translations.Translation.GetTranslation("Upload"),
                                MessageBoxButtons.OK, RadMessageIcon.Info);
            }
        }

        /// <summary>
        /// Async void: errors cannot reach the caller, so every failure is caught and shown here.
        /// </summary>
        private async void UploadBilagFile(string fileName )
        {
                        
            try
            {
            // The stream stays open until the reply has been handled and the result dispatched.
            using (var file = File.OpenRead(fileName))
            {
                var parameter = new List<ServiceParameter>()
                {
                    new ServiceParameter("@filename", Path.GetFileName(fileName))
                };

                // The route placeholder @filename is given only the file name without its
                // directory.
                FileTransferResponseDTO serviceResult = await this.appendixService.CallServiceSingleResult<FileTransferResponseDTO>("/@filename", parameter, file);

                // For a message "Imported {0} rows" with Parameters ["12"], the translated format
                // gives "Imported 12 rows"; the messages are joined with newlines.
                var message = string.Join("\n", serviceResult.Messages.Select(x => x.Parameters == null ? Translations.Translation.GetTranslation(x.Message) : string.Format(Translations.Translation.GetTranslation(x.Message), x.Parameters)));

                // The result is marshalled to the main window's UI thread for display.
                RadMain.Instance.Invoke(new MethodInvoker(() =>
                {
                    // A message box still on screen, such as the upload-started notice, is closed
                    // before the result is shown.
                    if(RadMessageBox.Instance.Visible)
                    {
                        RadMessageBox.Instance.Visible = false;
                        RadMessageBox.Instance.Close();
                        RadMessageBox.Instance.Dispose();
                    }
                    if (serviceResult.Success)
                    {
                        var result = RadMessageBox.Show(RadMain.Instance,
                            Translations.Translation.GetTranslation("Successfully processed file.") + "\n\n" + message + "\n\n" + Translations.Translation.GetTranslation("Would you like to copy the result to your clipboard?"),
                            Translations.Translation.GetTranslation("Upload bilag file"),
                            MessageBoxButtons.YesNo, RadMessageIcon.Question);

                        // The user chooses whether the joined messages are copied to the
                        // clipboard.
                        if (result == DialogResult.Yes)
                        {
                            Clipboard.SetText(message);
                        }
                    }
                    else
                    {
                        // On failure the joined service messages are shown as an error.
                        RadMessageBox.Show(RadMain.Instance,
                            message,
                            Translations.Translation.GetTranslation("Error"),
                            MessageBoxButtons.OK, RadMessageIcon.Error);
                    }
                }));
            }
            }
            catch (Exception ex)
            {
                // Exceptions from opening the file, the call or building the message are reported
                // with their text.
                RadMain.Instance.Invoke(new MethodInvoker(() =>
                {
                    RadMessageBox.Show(RadMain.Instance,
                        ex.Message,
                        Translations.Translation.GetTranslation("Error"),
                        MessageBoxButtons.OK, RadMessageIcon.Error);
                }));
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
            ((System.ComponentModel.ISupportInitialize)(this.radStatusStrip1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // radStatusStrip1
            // 
            this.radStatusStrip1.Location = new System.Drawing.Point(0, 294);
            this.radStatusStrip1.Size = new System.Drawing.Size(477, 26);
            // 
            // frmImportBilag
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(477, 320);
            this.Name = "frmImportBilag";
            this.RootElement.ApplyShapeToControl = true;
            this.Text = "frmImportBilag";
            this.Load += new System.EventHandler(this.frmImportBilag_Load);
            this.Shown += new System.EventHandler(this.frmImportBilag_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.radStatusStrip1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
