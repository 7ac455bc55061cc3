/*
 * Handles Google contact sync for an employee from the desktop UI. RequestToken fills an email
 * template with a permission link and the user's name, then opens the send-mail form.
 * ExportContacts asks the Google client for the contact book state and stops with a message if no
 * token is set. Otherwise it asks the user to confirm, starts the synchronization and reports the
 * result in message boxes. The Google client is supplied through the constructor.
 */
using AutoMapper;
using jalvoTra.Classes;
using System;
using System.Data;
using System.Windows.Forms;
using Telerik.WinControls;
using System.Linq;
using CommonDTO;
using System.Net.Http.Headers;
using BackendService.OCH.Contracts.DTO.OperatorInformation;
using System.Runtime.CompilerServices;
using System.Diagnostics.CodeAnalysis;
using GoogleIntegration.Contracts.DTOs;
using ApiClients.GoogleAPI;

namespace jalvoTra.PersonalManager
{
    public class PersonalManagerService
    {
        private readonly IGoogleClient googleClient;

        /// <summary>
        /// The employee ID is appended directly to this base address to form the permission link.
        /// </summary>
        private readonly string permissionPage = "https://api.erp-vendor.example/api/GoogleAuth/v2/requesttoken?employee=";

        public PersonalManagerService(IGoogleClient googleClient)
        {
            this.googleClient = googleClient;
        }

        public void RequestToken(int employeeID, string FriendlyName, string emailAddress)
        {
            if (string.IsNullOrEmpty(emailAddress))
            {
                RadMessageBox.Show(
                    Translations.Translation.GetTranslation("User does not have an email set."),
                    "Google Sync",
                    MessageBoxButtons.OK,
                    RadMessageIcon.Info
                );
            }
            // The template row supplies the body, sender and subject of the mail.
            DataRow EmailTemplateRow = Helper.GetErpDocument(EnumERPDocument.zalmenixGoogleSyncEmail);

            string body = EmailTemplateRow.Field<string>("EmailBody");

            // For employee 42, the link ends in "employee=42".
            body = body.ReplaceTagsToContent("<%link%>", $"{permissionPage}{employeeID}");
            body = body.ReplaceTagsToContent("<%username%>", FriendlyName);

            PrintJobParameters par = new PrintJobParameters
            {
                Body = body,
                From = EmailTemplateRow.Field<string>("EmailFrom"),
                Subject = EmailTemplateRow.Field<string>("EmailSubject"),
                To = emailAddress,
                ProgramName = "CommunicatorSync"
            };
            Helper.ShowSendMailForm(par);
            
        }

        /// <summary>
        /// Being async void, the method returns to its caller at the first await, and its
        /// completion cannot be awaited. An exception after that point is raised on the
        /// synchronization context.
        /// </summary>
        public async void ExportContacts(int emp, IWin32Window parent = null)
        {
            ContactBookStateDTO state = await googleClient.GetContactBookState(emp);

            string message = Translations.Translation.GetTranslation("This will export all employees from this company into the following email:");
            string caption = Translations.Translation.GetTranslation("Google Sync");

            // Without a token, only an information message is shown and no synchronization starts.
            if (!state.TokenSet)
            {
                RadMessageBox.Show(
                    parent,
                    Translations.Translation.GetTranslation("Have not yet received authroization to access this users resources."),
                    caption,
                    MessageBoxButtons.OK, 
                    RadMessageIcon.Info
                );
            }
            else
            {
                // The confirmation text ends with the email of the contact book that will receive
                // the export.
                if(RadMessageBox.Show(
                    parent,
                    $"{message} {state.Email}", 
                    caption,
                    MessageBoxButtons.OKCancel
                ) == DialogResult.OK)
                {
                    var result = await googleClient.SynchronizeContactBook(emp);

                    // On success, the user is told that the results will appear later as a task
                    // under the company.
                    if (result.Success)
                    {
                        RadMessageBox.Show(
                            parent,
                            Translations.Translation.GetTranslation("This will take a while! A task will be created under this company with the results once the synchronization is complete."),
                            caption,
                            MessageBoxButtons.OK,
                            RadMessageIcon.Info
                        );
                    }
                    else if (result.Errors != null && result.Errors.Any())
                    {
                        string eMsg = "Finished synchronization! There where the following errors:";

                        RadMessageBox.Show(
                            parent,
                            eMsg + Environment.NewLine + string.Join(Environment.NewLine, result.Errors.Select(e => e.Message)),
                            caption + " - " + Translations.Translation.GetTranslation("Error"),
                            MessageBoxButtons.OK,
                            RadMessageIcon.Error
                        );
                    }
                    else
                    {
                        // On failure with no error list, a generic message is shown.
                        RadMessageBox.Show(
                            parent,
                            "Unknown error.",
                            caption + " - " + Translations.Translation.GetTranslation("Error"),
                            MessageBoxButtons.OK,
                            RadMessageIcon.Error
                        );
                    }
                }
            }
        }
    }
}
