/*
 * Fills the company form from `CompanyRow`, or from `lead` when the form is showing a lead. It
 * then locks fields the user may not edit and loads infosec settings and the WPF contact-person
 * view. On save it writes the form back through the dataset, runs follow-up service updates and
 * pushes the customer to e-conomic. `BindData` stores shared state that `OnSave` reads later:
 * `companyAddress`, `TransferInfo` and `isInfosecSet`. `OnSave` blocks on each asynchronous
 * follow-up with `RunSync`, one after another, and closes the form only after every step has
 * succeeded.
 */
using ApiClients;
using Butterfly.Contracts.Enums;
using Caliburn.Micro;
using CloudFactorySystem.Contracts.Enums;
using CommonDTO;
using CustomerContracts;
using CustomerContracts.DTOs;
using CustomerContracts.Services;
using Economic.ThirdPartyModels.Models;
using Economics.Contracts;
using Economics.Contracts.Enums;
using ErpService.Contracts;
using ErpService.Contracts.DTO;
using ErpService.Contracts.Enums;
using FileGenerators;
using Microsoft.Extensions.Logging.Abstractions;
using Mobiles;
using Mobiles.Contracts;
using Mobiles.Contracts.DTOs;
using NumberCentral.Contracts;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Telerik.ReportViewer.WinForms;
using Telerik.WinControls;
using Telerik.WinControls.Data;
using Telerik.WinControls.Primitives;
using Telerik.WinControls.Styles;
using Telerik.WinControls.Themes;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Export;
using Telerik.WinControls.UI.Localization;
using Telerik.WinControls.UI.Presentation;
using Translations;
using Warehouse.Contracts;
using WpfWinforms;
using CompanyService.Contracts;
using jalvoTra;
using jalvoTra.WPF;
using elbeLix;
using jalvano.Leads.DTO;
using MarketingService.Contracts.DTOs;
using WebOrderModel;

namespace jalvano
{
    public partial class frmCompany : mdiChild
    {
        /// <summary>
        /// For a lead, only the comment, salesperson and NNE data come from `lead`, while every
        /// field after the `isNewCompany` block is still read from `CompanyRow` in both cases. For
        /// an existing company it also fetches marketing contact info, trade code, campaigns and
        /// transfer settings from services. `HasChanges` is cleared at the end so that loading does
        /// not count as an edit.
        /// </summary>
        private async Task BindData()
        {
            if (!IsLead)
            {
                txtName.Text = Helper.GetText(CompanyRow, @"Name");
                txtCVR.Text = Helper.GetText(CompanyRow, @"CVR");
                txtContact.Text = Helper.GetText(CompanyRow, @"ContactPerson");
                txtEmail.Text = Helper.GetText(CompanyRow, @"Email");

                if (!phoneNumberControl1.IsDisposed)
                {
                    // Only a new company resolves the stored country to its "en" translated name;
                    // otherwise the name is empty, and `SetNumber` gets whatever `FirstOrDefault`
                    // returns for an empty-name match, normally null.
                    var selectedcountry = isNewCompany ? Helper.GetCountryNameTranslation("en", Helper.GetText(CompanyRow, @"Country")) : "";
                    phoneNumberControl1.SetNumber(Helper.GetText(CompanyRow, @"Phone"), countries.Where(x => x.Name == selectedcountry).Select(x => x).FirstOrDefault());
                }
                // Comments are stored with '\n' separators; "a\nb" becomes two entries in `Lines`.
                var commentLines = Helper.GetText(CompanyRow, @"Comment").Split('\n');
                txtComment.Lines = commentLines;

                // A missing salesperson is passed as -1, which `SetSalesMan` handles like any id
                // absent from the combo's table by clearing both combos.
                if (!CompanyRow.IsNull(@"SalespersonID"))
                {
                    SetSalesMan((int)CompanyRow[@"SalespersonID"], rCmbSalesMan, rCmbSalesPersonCompany);
                }
                else
                {
                    SetSalesMan(-1, rCmbSalesMan, rCmbSalesPersonCompany);
                }

                if (!CompanyRow.IsNull(@"CoSalespersonID"))
                {
                    SetCoSalesMan((int)CompanyRow[@"CoSalespersonID"], rCmbCoSalesman);
                }
                else
                {
                    SetCoSalesMan(-1, rCmbCoSalesman);
                }
                txtPostalCode.Text = Helper.GetText(CompanyRow, @"PostalCode");
                txtStreet.Text = Helper.GetText(CompanyRow, @"Street");
                txtDistrict.Text = Helper.GetText(CompanyRow, @"DistrictName");
                txtHouseNumber.Text = Helper.GetText(CompanyRow, @"HouseNumber");
                txtCVRPNo.Text = Helper.GetText(CompanyRow, @"CVRPNo");
                txtCreditRating.Text = Helper.GetText(CompanyRow, @"CreditRating");
                txtBankAccount.Text = Helper.GetText(CompanyRow, @"BankAccount");
                txtAccount.Text = Helper.GetText(CompanyRow, @"AccountNumber");
                // Snapshot of the address as loaded, comma-joined (e.g. "Main St,4,1000,City");
                // after saving, `CheckMobileAdresses` compares the current fields against it to
                // decide whether mobile addresses need attention.
                companyAddress = txtStreet.Text + "," + txtHouseNumber.Text + "," + txtPostalCode.Text + "," + txtDistrict.Text;
            }
            else
            {
                // Lead path: comment and salesperson come from the lead object, and `LoadNNEData`
                // fills the remaining lead-specific data.
                txtComment.Lines = lead.Comment.Split('\n');
                SetSalesMan(lead.SalesPerson, rCmbSalesMan, rCmbSalesPersonCompany);
                await LoadNNEData(lead);
            }

            if (!isNewCompany)
            {
                int companyId = 0;

                // The ID is parsed from its string form; if parsing fails, all service lookups for
                // this company are skipped and those controls keep their defaults.
                if (int.TryParse(CompanyRow["ID"].ToString(), out companyId))
                {
                    var companyInfo = await leadsClient.GetCustomerInformation(companyId);

                    leadContactControl1.SetCurrentSelection(companyInfo.MarketingCompanyContactMethods, companyInfo.MarketingCompanySwitchProviderReasons, companyInfo.OriginalContactMethod, companyInfo.ReasonToSwitchProvider);

                    outBoundCheckBox.Checked = companyInfo.IsOutboundCustomer;

                    // `ValidCompany` is compared with `== true`, so both false and null show the
                    // "CVR not found" label and leave the trade dropdowns untouched.
                    if (companyInfo.ValidCompany == true)
                    {
                        tradeCodeDropDown.SelectedValue = await GetTrade(companyInfo.TradeCode);
                        tradeNameDropDown.Enabled = Helper.ValidateEmployeeFunction(EmployeeFunctions.StatisticsForSalesPerson);
                        tradeCodeDropDown.Enabled = Helper.ValidateEmployeeFunction(EmployeeFunctions.StatisticsForSalesPerson);
                    }
                    else
                    {
                        lblCVRnotFound.Visible = true;
                    }

                    dtpOpstart.NullableValue = Helper.GetNullableDate(CompanyRow, "OpstartEndDate");

                    // Campaigns are copied into the DTO type the campaign viewer consumes; the
                    // viewer is loaded only after the transfer info has been fetched.
                    List<Leads.DTO.ViewCampaignDTO> campaigns = new();

                    foreach (var campaign in companyInfo.Campaigns)
                    {
                        campaigns.Add(new Leads.DTO.ViewCampaignDTO
                        {
                            CampaignLetterFileLink = campaign.CampaignLetterFileLink,
                            CampaignLetterFileName = campaign.CampaignLetterFileName,
                            Name = campaign.Name,
                            SentDate = campaign.SentDate,
                        });
                    }

                    // The transfer date defaults to today and is overwritten only when a stored
                    // transfer with a date exists.
                    TransferDatePicker.Value = DateTime.Today;
                    TransferCheckBox.Enabled = Helper.ValidateEmployeeFunction(EmployeeFunctions.ViewCompanyTransferSettings);
                    TransferGroupBox.Enabled = TransferCheckBox.Enabled;
                    RadCompanyComboBoxSource(TransferToCompanyCombo, Helper.GetAllCompanies(), false);

                    // Kept in a field because `SaveCompanyTransferAsync` runs during `OnSave`; a
                    // null result or `Transfer` false leaves the checkbox unchecked.
                    TransferInfo = await companyTransferClient.GetCompanyTransferInfo(Helper.loginResult.System.WLOperatorId, companyId);

                    if (TransferInfo != null && TransferInfo.Transfer)
                    {
                        TransferCheckBox.Checked = true;

                        if (TransferInfo.TransferTo.HasValue)
                        {
                            TransferToCompanyCombo.SetCompany(TransferInfo.TransferTo.Value);
                        }

                        if (TransferInfo.TransferDate.HasValue)
                        {
                            TransferDatePicker.Value = TransferInfo.TransferDate.Value;
                        }
                    }

                    await campaignViewerControl.LoadData(campaigns);
                }
            }

            //Resets title name to whatever type the company have.
            setTitle(txtName.Text);

            txtCountry.Text = Helper.GetText(CompanyRow, @"Country");
            txtInvoiceEmail.Text = Helper.GetText(CompanyRow, @"InvoiceEmail");

            // The time zone is set only when stored; a NULL leaves the combo's current selection.
            if (!CompanyRow.IsNull(@"TimeZoneID")) cmbTimeZones.SelectedValue = Convert.ToInt32(CompanyRow[@"TimeZoneID"]);

            txtStreetAndMunicipalityCode.Text = Helper.GetText(CompanyRow, @"StreetCode") + @" - " + Helper.GetText(CompanyRow, @"MunicipalityCode");
            txtPopupComment.SetDefaultFont(Helper.GetDefaultFont(Helper.loginResult.System.WLOperatorId));
            var popupcomment = Helper.GetText(CompanyRow, @"PopupComment");
            // The popup comment may be stored as HTML or plain text; `IsHtml` chooses `SetValue`
            // for HTML and a plain `Text` assignment otherwise.
            if (Helper.IsHtml(popupcomment))
            {
                txtPopupComment.SetValue(popupcomment);
            }
            else
            {
                txtPopupComment.Text = popupcomment;
            }

            Helper.SetCheckBox(chkReview, CompanyRow, @"Review");

            // The review date is applied only when the picker's inner element exists.
            if (dtpReview.DateTimePickerElement != null)
            {
                dtpReview.Value = Helper.GetDate(CompanyRow, @"ReviewDate");
            }

            txtEAN.Text = Helper.GetText(CompanyRow, @"EAN");
            txtInvoice.Text = Helper.GetText(CompanyRow, @"InvoiceText");
            Helper.SetCombo(cmbServer, CompanyRow, @"Server");
            // The server can only be chosen while creating a company; both `ReadOnly` and
            // `Enabled` are set to lock it.
            cmbServer.ReadOnly = !isNewCompany;
            cmbServer.Enabled = isNewCompany;
            Helper.SetCombo(cmbCompanyGroup, CompanyRow, @"CompanyGroupID");
            Helper.SetCombo(cmbCompanyChain, CompanyRow, @"CompanyChainID");

            var deliveryaddressLines = Helper.GetText(CompanyRow, @"DeliveryAddress").Split('\n');
            txtDeliveryAddress.Lines = deliveryaddressLines;

            txtDeliveryPostalcode.Text = Helper.GetText(CompanyRow, @"DeliveryPostalCode");
            txtDeliveryDistrict.Text = Helper.GetText(CompanyRow, @"DeliveryCounty");
            txtDeliveryCountry.Text = Helper.GetText(CompanyRow, @"DeliveryCountry");
            txtDeliveryEmail.Text = Helper.GetText(CompanyRow, @"DeliveryEmail");
            txtDeliveryContact.Text = Helper.GetText(CompanyRow, @"DeliveryAtt");
            Helper.SetCheckBox(chkActive, CompanyRow, @"isActive");
            Helper.SetCheckBox(chkNoVAT, CompanyRow, @"NoVATEU");
            Helper.SetCheckBox(chkNoEmailInfo, CompanyRow, @"NoEmailInfo");
            Helper.SetCheckBox(chkNoServiceCalls, CompanyRow, @"NoServiceCalls");
            Helper.SetCheckBox(chkNNEData, CompanyRow, @"ValidateAddress");
            Helper.SetCheckBox(chkEnreachContact, CompanyRow, @"UsesEnreachContact");
            // The Enreach checkbox is locked only for existing companies whose employee lacks the
            // EnreachContact function.
            if (!isNewCompany && !tokenManager.ValidateEmployeeAccessToFunction((uint)EmployeeFunctions.EnreachContact)) chkEnreachContact.Enabled = false;

            if (!CompanyRow.IsNull(@"Language"))
            {
                cmbLanguage.SelectedValue = CompanyRow[@"Language"].ToString();
            }

            // `CanChangeCompanyInvoiceInfo` is true for every new company, so inside this branch
            // `isNewCompany` is false and the fields become read-only with an explanatory tooltip.
            if (!CanChangeCompanyInvoiceInfo)
            {
                SetEnabledState(isNewCompany, txtEAN, txtCVR, txtName, txtInvoiceEmail);
            }

            if (!CanChangeCompanyAccountNumber)
            {
                SetEnabledState(isNewCompany, txtAccount);
            }

            // This runs after the invoice-info lock, so the CVR and P-number fields can be locked
            // here even for a user allowed to change invoice info.
            var changeCvr = await CanChangeCvr();

            if (!changeCvr)
            {
                SetEnabledState(false, txtCVR);
                SetEnabledState(false, txtCVRPNo);
            }

            btnCreateCompanyInEconomic.Enabled = Helper.ValidateEmployeeFunction(EmployeeFunctions.UserAdministration);

            HasChanges = false;


            // The infosec page is added only when `LoadInfosecData` reported that the company uses
            // infosec.
            await LoadInfosecData();

            if (isInfosecSet)
            {
                radPageView1.Pages.Add(radPageViewInfosec);
            }

            // Cleared again because the infosec controls are filled after the first reset.
            HasChanges = false;
        }

        /// <summary>
        /// `isInfosecSet` ends false on every early exit: no ViewCompanyInformation access, a new
        /// company, an ID of 0 or less, no stored settings, or any exception. It is true only when
        /// settings exist and `UseInfosec` is set. The agreement combo is filled before the
        /// settings are fetched so the stored agreement type can be selected.
        /// </summary>
        private async Task LoadInfosecData()
        {
            
            if (!tokenManager.ValidateEmployeeAccessToFunction((uint)EmployeeFunctions.ViewCompanyInformation))
            {
                isInfosecSet = false;
                return;
            }

            if (isNewCompany)
            {
                isInfosecSet = false;
                return;
            }

            try
            {
                var companyId = Helper.GetInt(CompanyRow, "ID");

                if (companyId <= 0)
                {
                    isInfosecSet = false;
                    return;
                }

                List<ComboboxItem> cmbItems = new List<ComboboxItem>();

                // Each enum member becomes an item whose display name comes from
                // `GetAgreementDisplayName` of the member name and whose value is the member's
                // integer.
                foreach (InfosecAgreementTypes idx in Enum.GetValues(typeof(InfosecAgreementTypes)))
                {
                    string name = GetAgreementDisplayName(Enum.GetName(typeof(InfosecAgreementTypes), idx));

                    cmbItems.Add(new ComboboxItem { Name = name, Value = (int)idx });
                }

                cmbInfosecAgreementType.DataSource = cmbItems;
                cmbInfosecAgreementType.DisplayMember = "Name";
                cmbInfosecAgreementType.ValueMember = "Value";

                var infosecSettings = await customerService.GetInfosecSettings(companyId);

                if (infosecSettings == null)
                {
                    isInfosecSet = false;
                    return;
                }

                chkInfosecDataController.Checked = infosecSettings.IsDataController;
                chkInfosecDataProcessor.Checked = infosecSettings.IsDataProcessor;
                // Cast to `int?` to match the integer `ValueMember` of the items built above.
                cmbInfosecAgreementType.SelectedValue = (int?)infosecSettings.AgreementType;

                dtpInfosecDataProtectionDate.NullableValue = infosecSettings.DataProtectionDate;
                dtpInfosecITRevisionResultSent.NullableValue = infosecSettings.ITRevisionResultSentDate;
                dtpInfosecSupplierAudit.NullableValue = infosecSettings.SupplierAuditDate;

                isInfosecSet = infosecSettings.UseInfosec;
            }
            catch (Exception)
            {
                isInfosecSet = false;
            }
        }

        /// <summary>
        /// Hosts the WPF contact-person list in `elementHostContactPersons` through a Caliburn
        /// bootstrapper resolved from the shared container. It does nothing without the
        /// CompanyContacts function. The KeyDown hook forwards keys to the MDI child handler and is
        /// removed in `OnFormClosed`.
        /// </summary>
        private void LoadContactPersons()
        {
            if (!Helper.ValidateEmployeeFunction(EmployeeFunctions.CompanyContacts))
            {
                return;
            }

            elementHostContactPersons.KeyDown += base.mdiChild_KeyDown;
            this.bootStrapper = new WinformsCaliburnBootstrapper<CompanyWPF.ViewModels.CompanyContactPersonListViewModel>(
                this.elementHostContactPersons,
                IOC.diContainer);
            this.bootStrapper.ViewLoaded += BootStrapperViewLoaded;
        }

        protected virtual void OnBootStrapperViewLoaded() { }

        /// <summary>
        /// Once the WPF view has loaded, the view model receives the current company id and the
        /// current theme is published so the view matches the WinForms theme.
        /// </summary>
        private void BootStrapperViewLoaded(object sender, EventArgs e)
        {
            this.OnBootStrapperViewLoaded();
            if (this.ViewModel != null)
            {
                this.ViewModel.CompanyId = this.SelectedRowId;
            }
            this.OnThemeChanged();
        }

        /// <summary>
        /// Maps the active WinForms theme to its Telerik WPF theme name and publishes it as a
        /// `ThemeChangedEvent` to the hosted WPF views.
        /// </summary>
        protected override void OnThemeChanged()
        {
            base.OnThemeChanged();

            var themeName = jalvoTra.WPF.Themes.GetTelerikWpfThemeName(RadMain.Instance.Theme);

            PublishEvent(new Events.ThemeChangedEvent()
            {
                TelerikThemeName = themeName
            });
        }

        /// <summary>
        /// Publishing is skipped silently when no event sender is set.
        /// </summary>
        protected virtual void PublishEvent(object eventObject)
        {
            if (this.EventSender != null)
            {
                this.EventSender.PublishOnCurrentThread(eventObject);
            }
        }

        /// <summary>
        /// The KeyDown hook is removed first, unconditionally; the remaining cleanup runs only if a
        /// view model or bootstrapper was created.
        /// </summary>
        public override void OnFormClosed()
        {
            this.elementHostContactPersons.KeyDown -= base.mdiChild_KeyDown;

            if (this.ViewModel == null && this.bootStrapper == null)
            {
                return;
            }

            if (this.ViewModel != null)
            {
                this.ViewModel.Close();
            }

            if (this.bootStrapper != null)
            {
                this.bootStrapper.ViewLoaded -= BootStrapperViewLoaded;
            }


            if (this.EventSender != null)
            {
                this.EventSender.Unsubscribe(this);
            }
        }

        /// <summary>
        /// For each textbox, `enabled` false makes it read-only and adds a tooltip explaining why,
        /// and `enabled` true clears that tooltip. The tooltip is touched only when the first root
        /// child is a `RadTextBoxElement`.
        /// </summary>
        private void SetEnabledState(bool enabled, params RadTextBox[] controls)
        {
            foreach (var c in controls)
            {
                c.ReadOnly = !enabled;

                var elements = c.RootElement.Children;

                if (elements.Any() && elements.First() is RadTextBoxElement)
                {
                    var textBoxItem = ((RadTextBoxElement)c.RootElement.Children[0]).TextBoxItem;

                    if (enabled)
                    {
                        textBoxItem.AutoToolTip = false;
                        textBoxItem.ToolTipText = string.Empty;
                    }
                    else
                    {
                        textBoxItem.AutoToolTip = true;
                        textBoxItem.ToolTipText = Translation.GetTranslation("You are not allowed to edit this field. Create a task for the book keeping department to have them change it.");
                    }
                }
            }
        }

        private bool CanChangeCompanyInvoiceInfo => isNewCompany || Helper.ValidateEmployeeFunction(EmployeeFunctions.ChangeInvoiceInfo);
        /// <summary>
        /// The account number is editable for a new company, or with either the ChangeInvoiceInfo
        /// or the ChangeAccountNr function.
        /// </summary>
        private bool CanChangeCompanyAccountNumber => (isNewCompany || Helper.ValidateEmployeeFunction(EmployeeFunctions.ChangeInvoiceInfo)) || Helper.ValidateEmployeeFunction(EmployeeFunctions.ChangeAccountNr);

        /// <summary>
        /// The check applies only to an existing company with an account number when the user lacks
        /// the override function. Booked invoices in e-conomic for that account return false, and
        /// so does any exception, including `int.Parse` failing on a non-numeric account. An
        /// unsuccessful response or an empty invoice list returns true.
        /// </summary>
        private async Task<bool> CanChangeCvr()
        {
            if (!isNewCompany && !string.IsNullOrWhiteSpace(txtAccount.Text) && !Helper.ValidateEmployeeFunction(EmployeeFunctions.ChangeCvrWhenHavingInvoicesInEconomic))
            {
                try
                {
                    var response = await economicCustomerClient.GetCustomerInvoice(Helper.WLOperatorID, int.Parse(txtAccount.Text), InvoiceSearch.Booked);

                    if (response.Success)
                    {
                        if (response.Data.Any())
                        {
                            return false;
                        }
                    }
                }
                catch (Exception e)
                {
                    Logger.Log.Error(e, "Communication with Economic failed.");
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// `Rows.Find` searches the combo's DataTable by its primary key. A found row's Company
        /// column selects the company combo; otherwise, including for -1, both combos are cleared.
        /// </summary>
        private static void SetSalesMan(int salesmanid, iRadDropDownList salesmancombo, RadCompanyCombo companycombo)
        {
            DataTable dt = (DataTable)salesmancombo.DataSource;
            if (dt.Rows.Find(salesmanid) == null)
            {
                companycombo.SetCompany(-1);
                salesmancombo.SelectedValue = null;
            }
            else
            {
                companycombo.SetCompany(Convert.ToInt32(dt.Rows.Find(salesmanid)[@"Company"]));
                salesmancombo.SelectedValue = salesmanid;
            }
        }

        /// <summary>
        /// Unlike `SetSalesMan`, this tolerates a null data source or rows and then clears the
        /// selection.
        /// </summary>
        private static void SetCoSalesMan(int cosalesmanid, iRadDropDownList cosalesmancombo)
        {
            DataTable dt = (DataTable)cosalesmancombo.DataSource;
            if (dt?.Rows?.Find(cosalesmanid) == null)
            {
                cosalesmancombo.SelectedValue = null;
            }
            else
            {
                cosalesmancombo.SelectedValue = cosalesmanid;
            }
        }

        /// <summary>
        /// A non-null Closed date puts the form in the closed state: only the reopen button is
        /// shown, together with a label giving the closing date.
        /// </summary>
        private void AdjustClosedOpenButton()
        {
            if (!CompanyRow.IsNull("Closed"))
            {
                btnClose.Visible = false;
                btnOpenCompany.Visible = true;
                lblCompanyClosed.Visible = true;
                lblCompanyClosed.Text = Translation.GetTranslation("This customer is closed since") + " : " + ((DateTime)CompanyRow["Closed"]).ToShortDateString();
            }
            else
            {
                btnClose.Visible = true;
                btnOpenCompany.Visible = false;
                lblCompanyClosed.Visible = false;
            }
        }

        /// <summary>
        /// An empty or whitespace name gives a "(New*)" title, and " (CLOSED)" is appended when the
        /// Closed column is not NULL.
        /// </summary>
        private void setTitle(string companyName)
        {
            if (!string.IsNullOrWhiteSpace(companyName))
            {
                this.Text = Translation.GetTranslation("Company") + " : " + companyName;
            }
            else
            {
                this.Text = Translation.GetTranslation("Company") + " : (" + Translation.GetTranslation("New") + "*)";
            }
            if (!CompanyRow.IsNull("Closed"))
            {
                this.Text = this.Text + " (CLOSED)";
            }
        }

        /// <summary>
        /// Returns false until loading is finished, after the optional department confirmation,
        /// without the ShowEconomicCustomerWin function, or when `UpdateData` fails. It then saves
        /// the dataset, reloads the row, runs service follow-ups, validates and pushes the customer
        /// to e-conomic, and closes the form only on full success.
        /// </summary>
        public override bool OnSave()
        {
            if (!finishedLoading)
                return false;

            // For department 7, unfilled required data prompts for confirmation, and declining
            // aborts the save.
            if (departmentID == 7)
            {
                if (NotFilledInd())
                {
                    if (!ConfirmSave()) return false;
                }
            }

            if (!Helper.ValidateEmployeeFunction(EmployeeFunctions.ShowEconomicCustomerWin))
            {
                var msg = Translation.GetTranslation("You do not have permission to create/update customers in e-conomic.") + Environment.NewLine + Translation.GetTranslation("Contact accounting.");
                RadMessageBox.Show(msg, Translation.GetTranslation("Access Denied!") ?? "", MessageBoxButtons.OK, RadMessageIcon.Error);

                return false;
            }

            if (isNewCompany) HandleLeads();

            if (!UpdateData()) return false;
            // A new row stays detached until it is added here; without this step `SaveDataSet`
            // would not include it.
            if (CompanyRow.RowState == DataRowState.Detached) dtCompany.Rows.Add(CompanyRow);
            try
            {
                ds = MDIMain.SaveDataSet(Program.ID, ds);
                // A new company is re-read by its account number so that `CompanyRow` refers to
                // the saved row.
                if (isNewCompany) ds = MDIMain.GetDataset("Companies,AccountNumber=@AccountNumber", "@AccountNumber", txtAccount.Text);

                // Indexing [0] throws if no row matches the operator; the exception is caught
                // below and shown to the user.
                CompanyRow = ds.Tables["Companies"].Select("WLOperatorID=" + Helper.loginResult.System.WLOperatorId.ToString())[0];
                int companyid = Helper.GetInt(CompanyRow, "ID");

                if (isNewCompany)
                {
                    if (this.ViewModel != null)
                    {
                        this.ViewModel.CompanyId = companyid;
                    }
                    AddUsertoLoginCompanies();
                    RadMain.Instance.RefreshCompanyCombo(companyid);
                }

                // Each `RunSync` call blocks until its task completes, so these updates run
                // strictly in sequence on the calling thread.
                jalvoTra.AsyncHelper.RunSync(() => UpdateCustomerInformation(companyid));

                if (isInfosecSet)
                {
                    jalvoTra.AsyncHelper.RunSync(() => UpdateInfosecSettings(companyid));
                }

                if (Helper.ValidateEmployeeFunction(EmployeeFunctions.CompanyContacts))
                {
                    if (this.ViewModel != null)
                    {
                        PublishEvent(new Events.SaveEvent(true, typeof(CompanyWPF.ViewModels.CompanyContactPersonListViewModel)));
                    }
                }

                jalvoTra.AsyncHelper.RunSync(() => UpdateCompanyRoleNode(companyid));
                jalvoTra.AsyncHelper.RunSync(() => CheckMobileAdresses(companyid));
                jalvoTra.AsyncHelper.RunSync(() => SaveCompanyTransferAsync(companyid));

                // The local save has already happened at this point, so a later e-conomic failure
                // returns false with the company data already stored.
                HasChanges = false;

                var economicIntegration = new EconomicIntegration();

                var validationResult = economicIntegration.ValidateCustomerDetails(CompanyRow);

                // Any validation message aborts before contacting e-conomic and lists the messages
                // in an error dialog.
                if (validationResult.Any())
                {
                    Logger.Log.Warning("E-conomic data validation error.");

                    Dialogs.ErrorDialog dialog = new Dialogs.ErrorDialog(validationResult, Translation.GetTranslation("E-conomic data validation") + " - " + this.Text);
                    dialog.ShowDialog();
                    IsSaving = false;
                    return false;
                }

                var response = jalvoTra.AsyncHelper.RunSync(() => economicIntegration.SaveCustomerDetailsToEconomic(companyid));

                if (!response.Success)
                {
                    var message = Translation.GetTranslation("Could not save customer in e-conomic.");

                    // The first returned error, translated, replaces the generic message.
                    if (response.Errors.Any())
                    {
                        message = Translation.GetTranslation(response.Errors.First().Message);
                    }

                    RadMessageBox.Show(message, Translation.GetTranslation("Error") + " - " + this.Text, MessageBoxButtons.OK, RadMessageIcon.Error);
                    IsSaving = false;
                    return false;
                }

                IsSaving = false;
                Close();
                return true;
            }
            catch (Exception ex)
            {
                IsSaving = false;
                Helper.ShowException(ex);
                return false;
            }
        }

        /// <summary>
        /// Acts only when the address differs from the snapshot taken in `BindData`. It lists the
        /// company's mobiles whose street, house number, postal code or district differs from the
        /// form and opens a dialog to update them.
        /// </summary>
        private async Task CheckMobileAdresses(int companyid)
        {
            if (companyAddress != txtStreet.Text + "," + txtHouseNumber.Text + "," + txtPostalCode.Text + "," + txtDistrict.Text)
            {
                var mobiles = await mobileService.GetMobiles(companyid);
                var companyAdress = txtStreet.Text;
                var companyNumber = txtHouseNumber.Text;
                var companyPostalCode = txtPostalCode.Text;
                var companyDistrict = txtDistrict.Text;

                var diffMobiles = mobiles.Where(e => e.Address.StreetName != companyAdress || e.Address.HouseNumber != companyNumber || e.Address.PostalCode != companyPostalCode || e.Address.DistrictName != companyDistrict).ToList();

                if (diffMobiles.Any())
                {
                    FrmUpdateMobileAdresses UpdateMobiles = new FrmUpdateMobileAdresses(diffMobiles, companyAdress, companyNumber, companyPostalCode, companyDistrict);
                    UpdateMobiles.ShowDialog();
                }
            }
        }
    }
}
