/*
 * Shows a company list view model in a form and sends the invitation emails that the view model
 * asks for. On load it sets the current company and subscribes to load-time, close and send-email
 * events. It awaits LoadData, and only then translates the view model and replays a pending layout
 * and search term. Layout strings passed in before the view is ready are stored in layout and
 * applied after loading. HasChanges defers to the view model's own flag. The email path reads an
 * ERP document template, fills in its body and hands the message to SendQMail.
 */
using Autofac;
using Events.Extensions;
using HubSpot.ViewModels;
using System;
using System.Data;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using Translations;
using WpfControls;
using WPFDialogs;

namespace jalvoTra {
    public partial class HubSpotCompanyView : WpfForm<HubSpotCompanyViewModel> {
        public HubSpotCompanyView(IContainer container)
            : base(container) { }

        private bool bootStrapperIsReady = false;
        private string layout = null;
        /// <summary>
        /// This is an async override of a void method, so the caller gets control back at the first
        /// await. Translation, layout replay and search refresh happen only after LoadData
        /// completes.
        /// </summary>
        protected override async void OnBootStrapperViewLoaded() {
            base.OnBootStrapperViewLoaded();
            EventSender.Subscribe(this);
            if (this.ViewModel != null) {
                this.ViewModel.CompanyId = Helper.CurrentCompany;
                this.ViewModel.ShowLoadedEvent += ShowLoadTime;
                this.ViewModel.CloseProgramEvent += ViewModel_CloseProgramEvent;
                this.ViewModel.ShowSendEmail += ViewModel_ShowSendEmail;
                await this.ViewModel.LoadData();
                this.ViewModel.Translate();
            }
            base.OnThemeChanged();
            // Set after LoadData so that layouts arriving while data loads are still stored and
            // replayed here.
            bootStrapperIsReady = true;
            if (!String.IsNullOrWhiteSpace(layout)) {
                SetLayoutData(layout);
                layout = null;
            }
            base.OnThemeChanged();
            var searchText = RadProgram.Search;
            if (!String.IsNullOrWhiteSpace(searchText)) {
                RadProgram.Search = searchText;
                OnRefreshBySearchBox(searchText);
            }
        }

        public string GetLayoutData() {
            string layout = "";
            if (this.ViewModel != null) {
                var Stream = this.ViewModel.GetLayout();
                if (Stream != null) {
                    var sr = new StreamReader(Stream);
                    layout = sr.ReadToEnd();
                }
            }
            return layout;
        }

        public void SetLayoutData(string layoutData) {
            if (this.bootStrapperIsReady == false) {
                layout = layoutData;
                return;
            }

            if (this.ViewModel != null && !String.IsNullOrWhiteSpace(layoutData)) {
                var layoutBytes = System.Text.Encoding.UTF8.GetBytes(layoutData);
                var layout = new MemoryStream(layoutBytes);
                this.ViewModel.SetLayout(layout);
            }
        }

        /// <summary>
        /// Reports false when there is no view model. The setter discards assigned values.
        /// </summary>
        public override bool HasChanges {
            get => this.ViewModel != null ? this.ViewModel.HasChanges : false;
            set {}
        }

        void ViewModel_CloseProgramEvent() {
            this.Close();
        }

        /// <summary>
        /// Called by the view model with the recipient address and invite link. When no template
        /// document exists, it shows a warning and sends nothing.
        /// </summary>
        void ViewModel_ShowSendEmail(string emailAddress, string inviteUrl) {
            DataRow erpDocument = Helper.GetErpDocument(EnumERPDocument.HubSpot_Invitation);
            if (erpDocument == null) {
                _ = RadMessageBox.Show("No document template found, unable to generate email", "ERPDoc", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                return;
            }
            // Only the sender address is lower-cased. Subject and body are used as the template
            // stores them.
            string EmailFrom = Helper.GetText(erpDocument, "EmailFrom").ToLower();
            string EmailSubject = Helper.GetText(erpDocument, "EmailSubject");
            string EmailBody = Helper.GetText(erpDocument, "EmailBody");

            // Each call gets a tag and the value meant for it: the current company's name and the
            // inviteUrl passed in by the view model.
            EmailBody = EmailBody.ReplaceTagsToContent("<%CompanyName%>", Helper.company.name);
            EmailBody = EmailBody.ReplaceTagsToContent("<%InviteURL%>", inviteUrl);
            // HTML format is decided by Helper.IsHtml on the body after both tags are filled. The
            // confirmation box appears only after SendQMail returns.
            Helper.ZalmenixData.SendQMail(Helper.CurrentCompany, "ipoffice.HubSpotInvitation", 353, EmailSubject, EmailBody, EmailFrom, emailAddress, "", "", Helper.IsHtml(EmailBody), null, null);
            _ = RadMessageBox.Show("Invite have been sent!".GetTranslation(), this.Text, MessageBoxButtons.OK, RadMessageIcon.Info);
        }
    }
}
