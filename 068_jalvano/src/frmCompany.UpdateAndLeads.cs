/*
 * Copies the company form's fields into the shared CompanyRow and several services, and handles
 * merging the company with legacy leads. UpdateData runs ValidateFields first and writes into
 * CompanyRow only when every check passes. UpdateCustomerInformation, UpdateInfosecSettings and
 * UpdateCompanyRoleNode each send one part of the form to a service, keyed by the company id they
 * are given. HandleLeads searches for matching legacy leads and, when the company came from a
 * lead, first emails that lead through SendLeadsEmail and then clears the lead field. It lets the
 * user pick duplicates, appends their comments, shadow-deletes the collected ids and refreshes any
 * open Leads tabs. It blocks on async calls, so it runs synchronously on the calling thread.
 */
using ApiClients;
using ErpService.Contracts;
using ErpService.Contracts.DTO;
using ErpService.Contracts.Enums;
using jalvoTra;
using jalvoTra.Dialogs;
using jalvoTra.Emails;
using elbeLix;
using jalvano.Leads.DTO;
using MarketingService.Contracts.DTOs;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net.Mail;
using System.Net.NetworkInformation;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.Data;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Localization;
using Telerik.WinControls.UI.Docking;
using CompanyMarketingInfoDTO = MarketingService.Contracts.DTOs.CompanyMarketingInfoDTO;
using TradeDTO = MarketingService.Contracts.DTOs.TradeDTO;

namespace jalvano
{
    public partial class frmCompany : jalvoTra.mdiChild
    {
        /// <summary>
        /// The trade dropdown holds a TradeDTO. With no selection no trade code is sent.
        /// </summary>
        private async Task UpdateCustomerInformation(int companyid)
        {
            // The marketing answers come from the lead contact control, so any change to that
            // control's result shape affects what is sent here.
            var marketingResult = leadContactControl1.MarketingResult;
            var info = new CompanyMarketingInfoDTO
            {
                CompanyID = companyid,
                OriginalContactMethod = marketingResult.OriginalContactMethod,
                IsOutboundCustomer = outBoundCheckBox.Checked,
                ReasonToSwitchProvider = marketingResult.ReasonToSwitchProvider,
                TradeCode = (tradeCodeDropDown.SelectedValue as TradeDTO)?.TradeCode
            };
            // One timestamp is taken once so every contact-method and switch-reason row created in
            // this call carries the same Created value.
            var now = DateTime.UtcNow;
            foreach (var contactMethod in marketingResult.ContactMethod)
            {
                // Each selected contact method id becomes its own child record, stamped with the
                // current username.
                info.ContactMethods.Add(new MarketingCompanyContactMethodDTO
                {
                    Created = now,
                    CreatedUser = jalvoTra.Helper.Username,
                    ContactMethodID = contactMethod
                });
            }
            // Switch reasons are added the same way, reusing the shared timestamp and username.
            foreach(var switchReason in marketingResult.SwitchReason)
            {
                info.SwitchReasons.Add(new MarketingCompanySwitchProviderReasonDTO
                {
                    Created=now,
                    CreatedUser=jalvoTra.Helper.Username,
                    SwitchProviderReasonID=switchReason
                });
            }
            // The whole aggregate, including both child lists, goes to the leads client in a
            // single awaited call.
            await leadsClient.UpdateCustomerInformation(info);
        }

        private async Task UpdateInfosecSettings(int companyid)
        {
            // The agreement type is unboxed to int? before the cast to the enum, so an empty
            // selection sends null; a selected value that is not a boxed int would throw
            // InvalidCastException. The three dates go through GetUtcDate, one per date picker.
            await customerService.SetInfosecSettings(new InfosecSettingsDTO
            {
                CompanyId = companyid,
                IsDataController = chkInfosecDataController.Checked,
                IsDataProcessor = chkInfosecDataProcessor.Checked,
                AgreementType = (InfosecAgreementTypes?)(int?)cmbInfosecAgreementType.SelectedValue,
                DataProtectionDate = GetUtcDate(dtpInfosecDataProtectionDate),
                ITRevisionResultSentDate = GetUtcDate(dtpInfosecITRevisionResultSent),
                SupplierAuditDate = GetUtcDate(dtpInfosecSupplierAudit)
            });
        }

        private async Task UpdateCompanyRoleNode(int companyID)
        {
            // Without an identity token the role node update is skipped silently, and the method
            // completes without error.
            if (tokenManager.HasIdentityToken())
            {
                await roleNodeApiClient.UpdateCompanyRoleNode(companyID);
            };
        }

        /// <summary>
        /// Returns whether saving should go on. Yes ("Go to Marketing tab") switches to the
        /// Marketing page and returns false, so the save stops. No ("Save &amp; Close") returns
        /// true. Any other result, such as closing the box, clears the main window's search text
        /// and still returns true.
        /// </summary>
        public bool ConfirmSave()
        {
            DialogResult messageBoxResult = FrmMessageBox.ShowYesNoBox(this.Text, Translations.Translation.GetTranslation("You have not filled out the marketing questions for the company!" ),"",
            Translations.Translation.GetTranslation("Go to Marketing tab" ), Translations.Translation.GetTranslation("Save") + " && " + Translations.Translation.GetTranslation("Close"), System.Windows.Forms.MessageBoxIcon.Warning);
            switch (messageBoxResult)
            {
                case DialogResult.Yes:
                    radPageView1.SelectedPage = radPageMarketing;
                    return false;
                case DialogResult.No:
                    return true;
                default:
                    jalvoTra.RadMain.Instance.SearchText = string.Empty;
                    return true;
            }
        }

        /// <summary>
        /// Any edit inside the lead contact control marks the form as having unsaved changes.
        /// </summary>
        private void LeadContactControl1_OnContentChangedEvent(object sender, EventArgs e)
        {
            HasChanges = true;
        }
        /// <summary>
        /// Builds one or two search criteria: the first always comes from the current form fields,
        /// and the second from the lead data when a lead is given. Both go to the legacy
        /// "FindLeads" call in one list.
        /// </summary>
        private async Task<List<LegacyLeadDTO>> GetLeadsToClose(LeadData leadData)
        {
            List<LegacyLeadSearchDTO> search = new List<LegacyLeadSearchDTO>
            {
                new LegacyLeadSearchDTO
                {
                    CVR = txtCVR.Text,
                    Name = txtName.Text,
                    Phone = phoneNumberControl1.Number,
                    PostalCode = txtPostalCode.Text,
                    StreetName = txtStreet.Text
                }
            };
            if (leadData != null)
            {
                search.Add(new LegacyLeadSearchDTO
                {
                    CVR = leadData.CVRNumber,
                    Name = leadData.CompanyName,
                    Phone = leadData.PhoneNumber,
                    PostalCode = leadData.PostalCode,
                    StreetName = leadData.StreetName
                });
            }
            // ConfigureAwait(false) lets this continuation run without the UI context. HandleLeads
            // blocks the UI thread on .Result, and a continuation that needed that thread could
            // not run.
            return await leadsLegacyService.CallServiceListResult<LegacyLeadDTO>("FindLeads", search).ConfigureAwait(false);
        }
        /// <summary>
        /// Runs synchronously: it waits on GetLeadsToClose with .Result and on the shadow delete
        /// with .Wait(), so the form is blocked until both service calls finish.
        /// </summary>
        private void HandleLeads()
        {
            List<LegacyLeadDTO> result = GetLeadsToClose(lead).Result;
            List<int> idsToDelete = new List<int>();

            // When the company is being created from a lead, that lead is handled before the
            // duplicate dialog is shown.
            if (IsLead)
            {
                // The email must be sent before the lead field is cleared, because SendLeadsEmail
                // reads its date and location.
                SendLeadsEmail(lead);
                // The lead itself is taken out of the search results so it is not offered as its
                // own duplicate, but its id is still queued for deletion.
                result = result.Where(x => x.ID != lead.ID).ToList();
                idsToDelete.Add(lead.ID);
                lead = null;
            }

            // The dialog is built even when there are no results. The check below only shows it
            // when result has items, because && stops before ShowDialog.
            var selectionForm = new frmSelectionBoxTypeSafe<LegacyLeadDTO>(result, "Possible lead duplicates found", "Possible lead duplicates found, please select any you wish to shadow delete", true);

            if (result.Any() && selectionForm.ShowDialog() == DialogResult.OK)
            {
                // Selected items are matched back by CVR, not by ID. If two results share CVR
                // "123" and the user picks one, both are treated as selected.
                var selectedResults = result.Where(x => selectionForm.Selected.Any(c => c.CVR == x.CVR));

                // The comment lines of the chosen duplicates are appended below the existing
                // comment lines. Each comment is split on '\n', and leads with empty comments are
                // skipped.
                var gemComments = new List<string>(txtComment.Lines);
                gemComments.AddRange(selectedResults.Where(x => !string.IsNullOrEmpty(x.Comments)).SelectMany(x => x.Comments.Split('\n')).ToList());
                txtComment.Lines = gemComments.ToArray();

                idsToDelete.AddRange(selectedResults.Select(x => x.ID));
            }
            // Called even when idsToDelete is empty, for example when the company is not a lead
            // and the dialog was cancelled.
            leadsLegacyService.CallService("ShadowDeleteDuplicates", idsToDelete).Wait();
            // Every open program tab whose class name matches "Leads" is refreshed so it stops
            // listing the deleted leads.
            foreach (var tab in jalvoTra.RadMain.Instance.hOpenPrograms.Where(x => x.program.clsName.IsEquals("Leads")))
            {
                tab.MdiChild.OnRefresh();
            }
        }

        /// <summary>
        /// Fills a mail dialog for the lead from the ERP email template, the selected salesman, the
        /// logged-in user and the form fields. Nothing is sent here; the dialog is only shown.
        /// </summary>
        private void SendLeadsEmail(LeadData leadData)
        {
            LeadEmailParameter parameter = new LeadEmailParameter
            {
                CaptionProgram = RadProgram.MdiChild.Text,
                CompanyRow = CompanyRow,
                ContactCompanyName = txtName.Text.Trim(),
                ContactName = txtContact.Text.Trim(),
                Email = txtEmail.Text.ToLower(),
                Leads_comment = txtComment.Text,
                Leads_datetime = leadData.Datetime,
                Leads_location = leadData.Location,
                Name = txtName.Text,
                Selectedsalesman = rCmbSalesMan.SelectedValue?.ToString()
            };
            var emailtemplatebody = jalvoTra.Helper.GetErpDocument(EnumERPDocument.Email_Leads, null);
            // Without a template an error box is shown and no dialog opens.
            if (emailtemplatebody == null)
            {
                RadMessageBox.Show("No document-template found, unable to generate email!", parameter.CaptionProgram, System.Windows.Forms.MessageBoxButtons.OK, RadMessageIcon.Error);
                return;
            }
            var from = jalvoTra.Helper.GetText(emailtemplatebody, "EmailFrom").ToLower();
            var to = jalvoTra.Helper.GetText(emailtemplatebody, "EmailTo").ToLower();
            // The template's EmailTo must hold a ';'. The part before the first ';' becomes To and
            // the rest becomes CC, so "a@x;b@y;c@z" gives To "a@x" and CC "b@y;c@z". With no ';',
            // IndexOf returns -1 and Substring throws.
            var to1 = to.Substring(0, to.IndexOf(";"));
            var to2 = to.Substring(to.IndexOf(";") + 1);
            var bcc = jalvoTra.Helper.GetText(emailtemplatebody, "EmailBcc").ToLower();
            var subject = jalvoTra.Helper.GetText(emailtemplatebody, "EmailSubject");
            var body = jalvoTra.Helper.GetText(emailtemplatebody, "EmailBody");

            int salesmanID;
            // If no salesman is selected, or the value is not an integer, TryParse leaves
            // salesmanID at 0, and the query below runs with id 0.
            int.TryParse(parameter.Selectedsalesman, out salesmanID);

            DataTable em = jalvoTra.MDIMain.GetDataTable("SELECT Name, Login, Phone, EmailAddress, JobTitle, Company FROM Employees (NOLOCK) WHERE Id = @selectedsalesmanid", "@selectedsalesmanid", salesmanID);
            // Only the first returned employee row is read.
            DataRow dr = em.Rows[0];
            var salesmanCompany = jalvoTra.Helper.GetCompanyName(jalvoTra.Helper.GetInt(dr, "Company")); //salesmancompany
            var salesmanName = jalvoTra.Helper.GetText(dr, "Name");  //salesmanName
            var salesmanJobTitle = jalvoTra.Helper.GetText(dr, "JobTitle"); //salesmanJobTitle
            var salesmanPhone = jalvoTra.Helper.GetText(dr, "Phone"); //salesmanPhone
            // The salesman's email falls back to their Login when EmailAddress is blank.
            var salesmanEmail = !string.IsNullOrWhiteSpace(jalvoTra.Helper.GetText(dr, "EmailAddress")) ? jalvoTra.Helper.GetText(dr, "EmailAddress") : jalvoTra.Helper.GetText(dr, "Login"); //salesmanEmail

            // The logged-in user's row is read only for its Login, which fills the <%UserEmail%>
            // tag in the CC line.
            DataTable em1 = jalvoTra.MDIMain.GetDataTable("SELECT Name, Login, Phone, EmailAddress, JobTitle, Company FROM Employees (NOLOCK) WHERE Id = @userid", "@userid", jalvoTra.Helper.loginResult.UserLogin.ID);
            DataRow dr1 = em1.Rows[0];

            //contactName
            if (!string.IsNullOrWhiteSpace(parameter.ContactName))
            {
                // Only the first word of the contact name is kept, so "A B C" becomes "A" in the
                // greeting.
                parameter.ContactName = parameter.ContactName.Split(' ')[0].Trim();
            }

            // The company email fills the To part, and the salesman and user emails fill the CC
            // part.
            to1 = to1.ReplaceTagsToContent("<%CompanyEmail%>", parameter.Email);
            to2 = to2.ReplaceTagsToContent("<%SalesPersonEmail%>", salesmanEmail.ToLower());
            to2 = to2.ReplaceTagsToContent("<%UserEmail%>", jalvoTra.Helper.GetText(dr1, "Login").ToLower());

            subject = subject.ReplaceTagsToContent("<%CompanyName%>", parameter.ContactCompanyName);

            body = body.ReplaceTagsToContent("<%ContactPerson%>", parameter.ContactName);
            body = body.ReplaceTagsToContent("<%LeadsDate%>", parameter.Leads_datetime.ToShortDateString());
            // Only the first five characters of the short time are kept, so "14:30:00" in a
            // culture that shows seconds becomes "14:30".
            body = body.ReplaceTagsToContent("<%LeadsTime%>", parameter.Leads_datetime.ToShortTimeString().Substring(0, 5));
            body = body.ReplaceTagsToContent("<%LeadsAddress%>", parameter.Leads_location);
            body = body.ReplaceTagsToContent("<%SalesPersonName%>", salesmanName);
            body = body.ReplaceTagsToContent("<%SalesPersonPhone%>", salesmanPhone);
            body = body.ReplaceTagsToContent("<%SalesPersonEmail%>", salesmanEmail.ToLower());
            body = body.ReplaceTagsToContent("<%SalesPersonCompany%>", salesmanCompany);

            // The signature is built from the salesman's company, name, title, phone and email,
            // not the logged-in user's.
            body = jalvoTra.Helper.GetEmailWithSignature(SignatureType.Leads, 0, body, jalvoTra.Helper.GetInt(dr, "Company"), salesmanName, salesmanJobTitle, salesmanPhone, salesmanEmail.ToLower());
            // When the signed body contains "<body>", everything before the first one is dropped
            // and each "<body>" becomes "<html><body>".
            int beginBodyTag = body.IndexOf("<body>");
            if (beginBodyTag >= 0)
            {
                body = body.Substring(beginBodyTag).Replace("<body>", "<html><body>");
            }

            // The template supplies From and Bcc, and the dialog's company comes from the row's
            // Id. Sending is left to the modal dialog owned by the main window.
            frmRadSendMail f = new frmRadSendMail
            {
                Company = jalvoTra.Helper.GetInt(parameter.CompanyRow, "Id"),
                body = body,
                programname = "Leads",
                Bcc = bcc,
                CC = to2,
                From = from,
                Subject = subject,
                To = to1
            };
            f.ShowDialog(RadMain.Instance);

        }

        /// <summary>
        /// Adds one EmployeeCompanies row linking the logged-in employee, and their own company, to
        /// this company when no such row exists. Nothing happens for employees with the
        /// company-restriction-ignore function.
        /// </summary>
        private void AddUsertoLoginCompanies()
        {
            if (jalvoTra.Helper.ValidateEmployeeFunction(EmployeeFunctions.JavascriptIgnoreCompanyRestrictions)) return;

            DataSet dsECD = jalvoTra.MDIMain.GetDataset("EmployeeCompanies,Company=@company and EmployeeID=@login", "@company", "@login", CompanyRow["Id"], jalvoTra.Helper.loginResult.UserLogin.ID);
            DataTable tblEC = dsECD.Tables[0];
            // The insert happens only when the filtered table is empty, so repeated calls create
            // at most one row.
            if (tblEC.Rows.Count == 0)
            {
                DataRow newcomRow = tblEC.NewRow();
                newcomRow["Company"] = CompanyRow["Id"];
                newcomRow["EmployeeID"] = jalvoTra.Helper.loginResult.UserLogin.ID;
                newcomRow["EmployeeCompanyID"] = jalvoTra.Helper.loginResult.UserLogin.Company;
                tblEC.Rows.Add(newcomRow);
                jalvoTra.MDIMain.SaveDataSet(-1, dsECD);
            }
        }

        /// <summary>
        /// Runs every field check, marks each failing control on a lazily created ErrorProvider,
        /// and collects all messages into one box instead of stopping at the first error.
        /// </summary>
        private bool ValidateFields()
        {
            if (ErrProvider == null)
            {
                ErrProvider = new ErrorProvider
                {
                    BlinkStyle = ErrorBlinkStyle.BlinkIfDifferentError
                };
            }
            // Errors from an earlier run are cleared first, so only the current failures stay
            // marked.
            ErrProvider.Clear();
            string errorMessages = string.Empty;
            if (string.IsNullOrWhiteSpace(txtCVR.Text))
            {
                // An empty CVR is allowed when the user has either the ignore-restrictions
                // function or the empty-CVR function.
                if (!jalvoTra.Helper.ValidateEmployeeFunction(EmployeeFunctions.JavascriptIgnoreCompanyRestrictions) && !jalvoTra.Helper.ValidateEmployeeFunction(EmployeeFunctions._EmptyCvrNrOnCompany))
                {
                    string errornum = Translations.Translation.GetTranslation("CVR number cannot be empty!" );
                    ErrProvider.SetError(txtCVR, errornum);
                    errorMessages += errornum + Environment.NewLine;
                }
            }
            // Fewer than three characters after trimming fails, so "Al" is rejected even though
            // the message says empty.
            if (txtContact.Text.Trim().Length < 3)
            {
                string errornum = Translations.Translation.GetTranslation("Contact cannot be empty.");
                ErrProvider.SetError(txtContact, errornum);
                errorMessages += errornum + Environment.NewLine;
            }
            if (string.IsNullOrWhiteSpace(txtAccount.Text))
            {
                string errornum = Translations.Translation.GetTranslation("Account number cannot be empty!");
                ErrProvider.SetError(txtAccount, errornum);
                errorMessages += errornum + Environment.NewLine;
            }
            else if (txtAccount.Text.Length > 9 && jalvoTra.Helper.isWLSupportsEconomics)
            {
                string errornum = Translations.Translation.GetTranslation("Account number cannot be longer than 9 digits!");
                ErrProvider.SetError(txtAccount, errornum);
                errorMessages += errornum + Environment.NewLine;
            }
            else
            {
                int intAcc;
                // The account must fit an int, so "2147483648" (10 digits) fails here even when
                // the length check is off.
                if (!int.TryParse(txtAccount.Text, out intAcc))
                {
                    string errornum = Translations.Translation.GetTranslation("Account number is not a valid number, Only numbers without spaces, dashes or parenthesis allowed!" );
                    ErrProvider.SetError(txtAccount, errornum);
                    errorMessages += errornum + Environment.NewLine;

                }
            }
            // The main email is required. Commas are turned into ';', the text is split, blank
            // pieces are dropped, and the remaining addresses are passed to IsValidEmail together.
            if (string.IsNullOrWhiteSpace(txtEmail.Text.Trim()) || !jalvoTra.Helper.IsValidEmail(txtEmail.Text.Trim().Replace(",", ";").Split(';').Where(x => !string.IsNullOrWhiteSpace(x.Trim())).ToArray()))
            {
                string errornum = Translations.Translation.GetTranslation("Invalid email address!" );
                ErrProvider.SetError(txtEmail, errornum);
                // The error text is also set as NullText, so it shows in the box as placeholder
                // text whenever the field is empty.
                txtEmail.NullText = errornum;
                errorMessages += errornum + Environment.NewLine;
                //Scroll to tab
                radPageView1.SelectedPage = radPageViewCompanyInformation;
            }
            else
            {
                if (txtEmail.Text.EndsWith(",") || txtEmail.Text.EndsWith(";"))
                {
                    txtEmail.Text = txtEmail.Text.TrimEnd(',', ';');
                }
                if (txtEmail.Text.StartsWith(",") || txtEmail.Text.StartsWith(";"))
                {
                    txtEmail.Text = txtEmail.Text.TrimStart(',', ';');
                }
            }
            // The invoice email has no emptiness check of its own, and spaces count as separators
            // here as well as commas.
            if (!jalvoTra.Helper.IsValidEmail(txtInvoiceEmail.Text.Trim().Replace(",", ";").Replace(" ", ";").Split(';').Where(x => !string.IsNullOrWhiteSpace(x.Trim())).ToArray()))
            {
                string errornum = Translations.Translation.GetTranslation("Invalid invoice email address!" );
                ErrProvider.SetError(txtInvoiceEmail, errornum);
                txtInvoiceEmail.NullText = errornum;
                errorMessages += errornum + Environment.NewLine;
                //Scroll to tab
                radPageView1.SelectedPage = radPageViewCompanyInformation;
            }
            else
            {
                if (txtInvoiceEmail.Text.EndsWith(",") || txtInvoiceEmail.Text.EndsWith(";"))
                {
                    txtInvoiceEmail.Text = txtInvoiceEmail.Text.TrimEnd(',', ';');
                }
                if (txtInvoiceEmail.Text.StartsWith(",") || txtInvoiceEmail.Text.StartsWith(";"))
                {
                    txtInvoiceEmail.Text = txtInvoiceEmail.Text.TrimStart(',', ';');
                }
            }
            // The phone number is optional and is checked only when something is entered.
            if (!string.IsNullOrWhiteSpace(phoneNumberControl1.Number) && !jalvoTra.Helper.IsValidPhonenumber(phoneNumberControl1.Number, null))
            {
                string errornum = Translations.Translation.GetTranslation("Not a valid phonenumber, do NOT use spaces, dashes or parenthesis!" );
                ErrProvider.SetError(phoneNumberControl1, errornum);
                errorMessages += errornum + Environment.NewLine;
            }
            if (string.IsNullOrWhiteSpace(txtCountry.Text.Trim()))
            {
                string errornum = Translations.Translation.GetTranslation("Country cannot be empty!" );
                ErrProvider.SetError(txtCountry, errornum);
                errorMessages += errornum + Environment.NewLine;
            }
            // A street may start with a number but may contain no digits after that. "12 Main"
            // passes because the second search only looks at " Main". "Main 12" and "12B Road 3"
            // are both rejected.
            if (!string.IsNullOrWhiteSpace(txtStreet.Text))
            {
                Regex r1 = new Regex(@"\d+");
                Match match = r1.Match(txtStreet.Text);

                if (match.Success && match.Index == 0)
                {
                    match = r1.Match(txtStreet.Text.Substring(match.Length));
                }
                if (match.Success)
                {
                    string errornum = Translations.Translation.GetTranslation("Street name can not contain numbers!" );
                    ErrProvider.SetError(txtStreet, errornum);
                    errorMessages += errornum + Environment.NewLine;
                }
            }


            // All basic field errors are shown together and the method returns false. The two lead
            // contact text checks run only when the basic fields passed, and either of them can
            // still stop the save.
            if (!string.IsNullOrWhiteSpace(errorMessages))
            {
                RadMessageBox.Show(errorMessages, this.Text, MessageBoxButtons.OK, RadMessageIcon.Error);
                radPageViewCompanyInformation.Focus();
                return false;
            }
            else if (!leadContactControl1.ValidateUddybningTextField())
            {
                return false;
            }
            else if (!leadContactControl1.ValidateAndetTextField())
            {
                return false;
            }

            return true; //if there was no errormessages, then return true and allow saing

        }

        /// <summary>
        /// Writes the form into CompanyRow only after ValidateFields succeeds and returns false
        /// otherwise, leaving the row untouched. Saving the row to storage happens elsewhere.
        /// </summary>
        private bool UpdateData()
        {
            if (ValidateFields())
            {
                CompanyRow["BankAccount"] = txtBankAccount.Text.Trim();
                CompanyRow["Name"] = txtName.Text.Trim();
                CompanyRow["Street"] = txtStreet.Text.Trim();
                CompanyRow["HouseNumber"] = txtHouseNumber.Text.Trim();
                CompanyRow["PostalCode"] = txtPostalCode.Text.Trim();
                CompanyRow["DistrictName"] = txtDistrict.Text.Trim();
                CompanyRow["Country"] = txtCountry.Text.Trim();
                // The country id is looked up from the country text and is -1 when no match is
                // found.
                CompanyRow["CountryID"] = GetCountryCodeID(txtCountry.Text.Trim());
                CompanyRow["ContactPerson"] = txtContact.Text.Trim();
                CompanyRow["Email"] = txtEmail.Text.Trim();
                CompanyRow["InvoiceEmail"] = txtInvoiceEmail.Text.Trim();
                CompanyRow["Phone"] = phoneNumberControl1.Number.Trim();
                CompanyRow["Language"] = cmbLanguage.SelectedValue;
                CompanyRow["Comment"] = txtComment.Text;
                // The popup comment is kept as HTML only when it has visible text, so content that
                // is only formatting is stored as "".
                CompanyRow["PopupComment"] = string.IsNullOrWhiteSpace(txtPopupComment.GetPlainText()) ? "" : txtPopupComment.HtmlValue;
                CompanyRow["Review"] = chkReview.Checked;
                CompanyRow["ReviewDate"] = dtpReview.Value;
                CompanyRow["CVR"] = txtCVR.Text.Trim();
                CompanyRow["CVRPNo"] = txtCVRPNo.Text.Trim();
                CompanyRow["CreditRating"] = txtCreditRating.Text.Trim();
                // Only digit characters of the account number are stored, so " 123 " is stored as
                // "123".
                CompanyRow["AccountNumber"] = OnlyInt(txtAccount.Text.Trim());
                CompanyRow["EAN"] = txtEAN.Text.Trim();
                CompanyRow["InvoiceText"] = txtInvoice.Text.Trim();
                CompanyRow["isActive"] = chkActive.Checked;
                CompanyRow["NoVATEU"] = chkNoVAT.Checked;
                CompanyRow["NoEmailInfo"] = chkNoEmailInfo.Checked;
                CompanyRow["NoServiceCalls"] = chkNoServiceCalls.Checked;
                CompanyRow["ValidateAddress"] = chkNNEData.Checked;
                CompanyRow["UsesEnreachContact"] = chkEnreachContact.Checked;

                // An empty time zone or server selection keeps the row's previous value, while the
                // salesperson, co-salesperson, group and chain are cleared to DBNull.
                if (cmbTimeZones.SelectedValue != null)
                {
                    CompanyRow["TimeZoneID"] = cmbTimeZones.SelectedValue;
                }
                if (rCmbSalesMan.SelectedValue != null)
                {
                    CompanyRow["SalespersonID"] = rCmbSalesMan.SelectedValue;
                }
                else
                {
                    CompanyRow["SalespersonID"] = System.DBNull.Value;
                }
                if (rCmbCoSalesman.SelectedValue != null)
                {
                    CompanyRow["CoSalespersonID"] = rCmbCoSalesman.SelectedValue;
                }
                else
                {
                    CompanyRow["CoSalespersonID"] = System.DBNull.Value;
                }
                if (cmbServer.SelectedValue != null)
                {
                    CompanyRow["Server"] = cmbServer.SelectedValue;
                }
                if (cmbCompanyGroup.SelectedValue != null)
                {
                    CompanyRow["CompanyGroupID"] = cmbCompanyGroup.SelectedValue;
                }
                else
                {
                    CompanyRow["CompanyGroupID"] = System.DBNull.Value;
                }
                CompanyRow["CompanyChainID"] = cmbCompanyChain.SelectedValue ?? System.DBNull.Value;
                CompanyRow["DeliveryAddress"] = txtDeliveryAddress.Text.Trim();
                CompanyRow["DeliveryCountry"] = txtDeliveryCountry.Text.Trim();
                CompanyRow["DeliveryCounty"] = txtDeliveryDistrict.Text.Trim();
                CompanyRow["DeliveryPostalCode"] = txtDeliveryPostalcode.Text.Trim();
                CompanyRow["DeliveryEmail"] = txtDeliveryEmail.Text.Trim();
                CompanyRow["DeliveryAtt"] = txtDeliveryContact.Text.Trim();
                // A new company with no start date gets today plus 90 days, and any entered date
                // is stored as is. An existing company with the date cleared gets DBNull.
                if (isNewCompany || dtpOpstart.NullableValue.HasValue)
                {
                    CompanyRow["OpstartEndDate"] = isNewCompany && !dtpOpstart.NullableValue.HasValue ? DateTime.Now.AddDays(90) : dtpOpstart.Value;
                }
                else if (!dtpOpstart.NullableValue.HasValue)
                {
                    CompanyRow["OpstartEndDate"] = DBNull.Value;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Text longer than two characters is treated as a country name: it is translated to
        /// English and matched on Name. Shorter text is matched as an ISO2 code, so "DK" is an ISO2
        /// lookup. Blank input or no result gives -1.
        /// </summary>
        private int GetCountryCodeID(string countryname)
        {
            if (!string.IsNullOrWhiteSpace(countryname))
            {
                countryname = countryname.Trim();
                string sql;
                if (countryname.Length > 2)
                {
                    countryname = jalvoTra.Helper.GetCountryNameTranslation("en", countryname);
                    sql = "SELECT DISTINCT ID FROM CountryCodes (NOLOCK) WHERE Name = @countryname";
                }
                else
                {
                    sql = "SELECT DISTINCT ID FROM CountryCodes (NOLOCK) WHERE ISO2Code = @countryname";
                }
                // A null scalar becomes a null int?, which GetValueOrDefault maps to -1.
                var result = (int?)jalvoTra.MDIMain.ExecuteScalar(sql, "@countryname", countryname);
                return result.GetValueOrDefault(-1);
            }
            return -1;
        }

        /// <summary>
        /// Keeps only the characters Char.IsNumber accepts, in order, so "12-34 5" becomes "12345"
        /// and an empty string gives "".
        /// </summary>
        private string OnlyInt(string str)
        {
            string ret = "";
            foreach (char c in str)
            {
                if (Char.IsNumber(c))
                    ret += c;
            }
            return ret;
        }
    }
}
