/*
 * Edits one bulk mail campaign, either new or stored, through three child view models:
 * BulkMailContent holds the campaign text, Receivers the recipients, and Variables only receives
 * the theme. When the view loads, CampaignID chooses the path: a positive id loads the campaign
 * with its sent, unsent and company lists from ICampaignManager, and any other value fills the
 * content from a template document. PropertyChanged notices from the children roll up into
 * HasChanges and can start Save or a test send. Save stores the campaign first and then the
 * recipient additions and deletions under the returned id. Both send paths save first when changes
 * are pending.
 */
using ApiClients.ErpDocumentAPI;
using BulkMailing.Models;
using BulkMailing.Views;
using Caliburn.Micro;
using ErpService.Contracts;
using ErpService.Contracts.DTO;
using Events;
using Microsoft.Extensions.Configuration;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.Layout;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media.Effects;
using Architecture.Contracts;

namespace BulkMailing.ViewModels
{
    /// <summary>
    /// This class is used for Creating a new campaign or editing an existing bulkmailing campaign,
    /// as all the content for the views are almost the same, we know what to do by knowing the campaignID 
    /// </summary>
    public class BulkMailingViewModel : Screen, IBaseViewModel, IHandle<CompanyChangedEvent>, IHandle<SaveEvent>, IHandle<RefreshEvent>, IHandle<TableSearchEvent>, IHandle<ThemeChangedEvent>
    {
        private bool showBusyIndicator = false;
        private bool hasChanges = false;
        /// <summary>
        /// Mirrored into Receivers.CampaignID by the property setter, so it has to be changed
        /// through CampaignID and not through this field.
        /// </summary>
        private int campaignID;

        private bool sendMail;
        private readonly IEventAggregator eventHandler;
        private readonly ICampaignManager campaignManager;
        private readonly IUser user;

        /// <summary>
        /// Backs CanSendMail and starts true, so the send button is enabled at first.
        /// </summary>
        private bool canSendEmail=true;
        private Theme telerikTheme = null;

        public BulkMailingViewModel(IEventAggregator eventAggregator, ICampaignManager campaignManager, BulkMailContentViewModel bulkMailContentViewModel, ReceiversViewModel receiversViewModel, VariablesViewModel variablesViewModel, IConfiguration configuration, IUser user)
        {
            this.eventHandler = eventAggregator;
            // Subscribing here means published Save, Refresh, ThemeChanged, CompanyChanged and
            // TableSearch events reach this instance from construction on.
            eventHandler.Subscribe(this);

            this.campaignManager = campaignManager;
            BulkMailContent = bulkMailContentViewModel;
            Receivers = receiversViewModel;
            Receivers.PropertyChanged += Receivers_PropertyChanged;
            Variables = variablesViewModel;
            this.user = user;
            // CampaignID is still 0 at this point; the setter passes later values on.
            Receivers.CampaignID = CampaignID;
            // The wloperatorID configuration value must be an integer; int.Parse throws on a
            // missing or non-numeric value, and then construction fails.
            WLOperatorID = int.Parse(configuration["wloperatorID"]);
            bulkMailContentViewModel.PropertyChanged += BulkMailContentViewModel_PropertyChanged;
        }

        public BulkMailContentViewModel BulkMailContent { get; }
        public ReceiversViewModel Receivers { get; }
        public VariablesViewModel Variables { get; }






        public int CampaignID
        {
            get
            {
                return campaignID;
            }
            set
            {
                campaignID = value;
                Receivers.CampaignID = value;
            }

        }
        private int WLOperatorID { get; set; }



        public string UserFriendlyName { get; set; }
        public string UserPhoneNumber { get; set; } 
        public string UserEmailAddress { get; set; }

        public bool HasChanges
        {
            get
            {
                return hasChanges;
            }
            set
            {
                hasChanges = value;
                // Only false is pushed down, so a load or a save also resets the content child's
                // flag; setting true leaves the children alone, and this setter raises no change
                // notice.
                if(value==false)
                    BulkMailContent.HasChanges = value;
            }
        }

        /// <summary>
        /// The TriggerSendTestMail notice from Receivers runs SendTest; a HasChanges notice raises
        /// this view model's flag only when Receivers reports true.
        /// </summary>
        private async void Receivers_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "TriggerSendTestMail")
            {
                await SendTest();
            }
            if (e.PropertyName == "HasChanges" && Receivers.HasChanges)
            {
                HasChanges = true;
            }
        }

        /// <summary>
        /// A content HasChanges notice marks the campaign changed; an ActionSave notice saves only
        /// when the content reports changes, so it is ignored if only Receivers changed.
        /// </summary>
        private async void BulkMailContentViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "HasChanges" && BulkMailContent.HasChanges)
            {
                HasChanges = true;
            }
            if (e.PropertyName == "ActionSave" && BulkMailContent.HasChanges)
            {
                await Save();
            }
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
        }
        protected override async void OnViewLoaded(object view)
        {
            //The user have choosen to edit a campaign or have pressed the new campaign button
            if (CampaignID > 0)
                await LoadData();
            else await LoadDefaultTemplate();
        }
        /// <summary>
        /// Fetches the template document for this operator in the language "da" and fills the
        /// content from it without storing anything.
        /// </summary>
        private async Task LoadDefaultTemplate()
        {
            ShowBusyIndicator = true;
            // Example: a user phone of "12345678" becomes "Direkte: 12 34 56 78"; an empty or
            // whitespace phone replaces the placeholder with an empty string.
            string directnumber = !string.IsNullOrWhiteSpace(user.PhoneNumber)? "Direkte: " + FormatUserPhoneNumber(user.PhoneNumber) : "";


            ERPDocumentDTO template = await campaignManager.GetErpDocument(35, WLOperatorID, "da");
            // The template body is HTML-encoded, so the placeholders are matched in their encoded
            // form and replaced with the direct number, the user's display name, or nothing. A
            // blank sender in the template falls back to a fixed noreply address.
            BulkEmailCampaignDTO campaign = new BulkEmailCampaignDTO
            {
                WhiteLabelOperatorID = WLOperatorID,
                EmailBody = template.EmailBody.Replace(System.Net.WebUtility.HtmlEncode("<%directnumber%>"), directnumber).Replace(System.Net.WebUtility.HtmlEncode("<%UserName%>"), user.DisplayName).Replace(System.Net.WebUtility.HtmlEncode("<%Description%>"), string.Empty),
                EmailFrom = string.IsNullOrWhiteSpace(template.EmailFrom) ? "noreply@mailer.example" : template.EmailFrom,
                EmailSubject = template.EmailSubject
            };



            if (campaign != null)

                BulkMailContent.SetCampaign(campaign);

            // Cleared after the content is filled so that the fresh template does not count as an
            // unsaved edit.
            HasChanges = false;
            ShowBusyIndicator = false;
        }




        /// <summary>
        /// Splits an 8-character string that int.TryParse accepts into pairs, e.g. "12345678"
        /// becomes "12 34 56 78". Any other length, or text that does not parse, is returned
        /// unchanged. A leading sign also parses, so "-1234567" becomes "-1 23 45 67".
        /// </summary>
        private string FormatUserPhoneNumber(string phoneNumber)
        {
            if (phoneNumber.Length == 8 && int.TryParse(phoneNumber, out int n))
            {
                return phoneNumber.Substring(0, 2) + " " + phoneNumber.Substring(2, 2) + " " + phoneNumber.Substring(4, 2) + " " + phoneNumber.Substring(6, 2);
            }
            return phoneNumber;
        }

        /// <summary>
        /// Load the whitelabel specific data for the the campaign and the selected receviers
        /// </summary>
        private async Task LoadData()
        {
            ShowBusyIndicator = true;
            // The four reads run one after another, and no result is used until all of them have
            // returned.
            BulkEmailCampaignDTO campaign = await campaignManager.LoadCampaign(CampaignID);
            List<Recipient> recipientsAlreadySent = await campaignManager.GetAlreadySentRecipients(CampaignID);
            List<Recipient> recipientsNotSent = await campaignManager.GetNotSentRecipients(CampaignID);
            List<CompanyDTO> activeCompanies = await campaignManager.GetActiveCompanies(WLOperatorID);
            // If no campaign comes back, the fetched recipient and company lists are dropped and
            // the children keep their old contents, yet HasChanges is still cleared below.
            if (campaign != null)
            {
                BulkMailContent.SetCampaign(campaign);
                Receivers.SetReceiversAlreadySent(recipientsAlreadySent);
                Receivers.SetReceiversToSend(recipientsNotSent);
                Receivers.SetActiveCompanies(activeCompanies);
            }
            HasChanges = false;
            ShowBusyIndicator = false;
        }

        /// <summary>
        /// Convenient method for showing the busy indicator in the application
        /// </summary>
        public bool ShowBusyIndicator
        {
            get
            {
                return showBusyIndicator;
            }
            set
            {
                // The equality check means that only a real change notifies the view and publishes
                // BusyStateChangedEvent; the publish task is not awaited.
                if (showBusyIndicator == value) return;
                showBusyIndicator = value;
                NotifyOfPropertyChange(() => ShowBusyIndicator);
                eventHandler.PublishOnUIThreadAsync(new BusyStateChangedEvent(showBusyIndicator));
            }
        }



        /// <summary>
        /// Property which indicates the current theme which is used in the application
        /// </summary>
        public Theme TelerikTheme
        {
            get
            {
                return telerikTheme;
            }
            set
            {
                // Setting the same theme again returns early; otherwise the new theme is pushed to
                // all three children.
                if (telerikTheme == value) return;
                telerikTheme = value;
                NotifyOfPropertyChange(() => TelerikTheme);
                BulkMailContent.TelerikTheme = TelerikTheme;
                Receivers.TelerikTheme = TelerikTheme;
                Variables.TelerikTheme = TelerikTheme;
            }
        }

        /// <summary>
        /// This method will create a new campaign or update the existing one
        /// It will also save the changes in tbltaskgroup if the user has changed any reveivers
        /// </summary>
        /// <returns> Returns campaignID</returns>
        private async Task<int> Save()
        {
            // The busy indicator is switched off on both return paths below.
            ShowBusyIndicator = true;

            // CampaignID, which is -1 for a new campaign, goes in as ID; everything else comes
            // from the content child.
            BulkEmailCampaignDTO bulkEmailCampaign = new BulkEmailCampaignDTO
            {
                ID = CampaignID,
                WhiteLabelOperatorID = WLOperatorID,
                Name = BulkMailContent.CampaignName,
                EmailBody = BulkMailContent.CampaignMailContent,
                EmailFrom = BulkMailContent.EmailFrom,
                EmailSubject = BulkMailContent.EmailSubject,
                TaskGroupID = BulkMailContent.SelectedTaskGroupID,
                CreateTask = BulkMailContent.CreateTask
            };
            // Each recipient keeps its own BulkCampaignID here; the save calls below pass the
            // returned campaign id separately.
            List<BulkEmailRecipientDTO> listBulkEmailRecipients = Receivers.RecipientsToSend.Select(x => new BulkEmailRecipientDTO
            {
                ContactPersonEmailAddress = x.Email,
                CampaignID = x.BulkCampaignID,
                CompanyID = x.CompanyID,
                CompanyName = x.CompanyName,
                ContactPersonName = x.Name
            }).ToList();

            List<BulkEmailRecipientDTO> listBulkEmailRecipientsToDelete = Receivers.RecipientsToDelete.Select(x => new BulkEmailRecipientDTO
            {
                ContactPersonEmailAddress = x.Email,
                CampaignID = x.BulkCampaignID,
                CompanyID = x.CompanyID,
                CompanyName = x.CompanyName,
                ContactPersonName = x.Name
            }).ToList();
            // HasChanges is cleared only after the recipient calls succeed, so a save that fails
            // leaves the view marked as unsaved.
            int campaignid = await campaignManager.CreateOrUpdateCampaign(bulkEmailCampaign);
            // A failed campaign save returns 0; the campaign keeps its id and nothing else is sent.
            if (campaignid <= 0)
            {
                MessageBox.Show("The campaign could not be saved.", "Save", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                ShowBusyIndicator = false;
                // Returning the old CampaignID means that callers which write the result back
                // leave the id unchanged.
                return CampaignID;
            }
            // Recipients are saved with the id just returned, so a new campaign uses its stored id.
            ResponseResultDTO<bool> resultFromRecipientsSave = await campaignManager.SaveRecipientsToSend(campaignid, listBulkEmailRecipients);
            ResponseResultDTO<bool> resultFromRecipientsDeletion = await campaignManager.DeleteSavedUnsentRecipients(campaignid, listBulkEmailRecipientsToDelete);
            // Both recipient calls must report true to clear HasChanges; if either fails, the flag
            // stays set and a message is shown, but the stored campaign id is still returned.
            if (resultFromRecipientsSave.Result && resultFromRecipientsDeletion.Result)
                HasChanges = false;
            else
                MessageBox.Show("Recipients could not be saved.", "Save", MessageBoxButton.OK, MessageBoxImage.Exclamation);

            ShowBusyIndicator = false;
            return campaignid;
        }

        /// <summary>
        /// This method will send the test email to the userdefined email address
        /// </summary>
        private async Task SendTest()
        {
            // The test message goes to the address typed into Receivers.TextEmailInput, with a
            // fixed name and company, and carries the CampaignID as it is before any save below.
            List<BulkEmailRecipientDTO> receipientList = new List<BulkEmailRecipientDTO>() { new BulkEmailRecipientDTO() {
                    CampaignID = this.CampaignID,
                    ContactPersonName = "Test reciever name" ,
                    ContactPersonEmailAddress = Receivers.TextEmailInput,
                    CompanyName = "Test Company"
                }
            };


            if (HasChanges || HasChanges)
            {
                // No abandons the test send entirely; Yes saves first and adopts the returned id,
                // so the send below uses the stored campaign.
                MessageBoxResult saveChangesForSend = MessageBox.Show("Save changes before sending emails", "Send Bulk emails", MessageBoxButton.YesNo);
                if (saveChangesForSend == MessageBoxResult.No)
                {
                    return;
                }
                int campaignID = await Save();
                CampaignID = campaignID;
            }

            // The send result is not shown to the user on this path.
            await campaignManager.SendBulkMail(CampaignID, receipientList);
        }

        /// <summary>
        /// This method will send the mail to the recipients 
        /// </summary>
        private async Task SendMail()
        {
            // With an empty list it shows a message and re-enables the send button, which
            // SendMailButton disabled before calling this.
            if (Receivers.RecipientsToSend.Count < 1)
            {
                MessageBox.Show("No recipients are selected. You have to select at least one recipient", "Send email", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                CanSendMail = true;
                return;
            }

            // Saves only when this flag and at least one child's flag are set; the saved id
            // replaces CampaignID before the confirmation prompt.
            if (HasChanges && (BulkMailContent.HasChanges || Receivers.HasChanges))
            {
                int campaignID = await Save();
                CampaignID = campaignID;
            }
            // Example: with 3 recipients the prompt ends in "these 3 recipients".
            string message = $"Are you sure you want to send email to these {Receivers.RecipientsToSend.Count } recipients";
            MessageBoxResult result = MessageBox.Show(message, "Send Bulk emails", MessageBoxButton.YesNo, MessageBoxImage.Question);
            if (result == MessageBoxResult.No)
            {
                // Declining re-enables the button; a save already done above is kept.
                CanSendMail = true;
                return;
            }

            List<BulkEmailRecipientDTO> listBulkEmailRecipients = Receivers.RecipientsToSend.Select(x => new BulkEmailRecipientDTO
            {
                ContactPersonEmailAddress = x.Email,
                CampaignID = x.BulkCampaignID,
                CompanyID = x.CompanyID,
                CompanyName = x.CompanyName,
                ContactPersonName = x.Name
            }).ToList();

            ShowBusyIndicator = true;
            ResponseResultDTO<bool> resultFromSend = await campaignManager.SendBulkMail(CampaignID, listBulkEmailRecipients);

            ShowBusyIndicator = false;
            if (resultFromSend.Result == false)
            {
                // The server message is shown as it is only when it contains "internal" in any
                // letter case; otherwise a generic text is shown.
                string responseMessage = resultFromSend.Message.ToLower().Contains("internal") ? resultFromSend.Message : "Somthing went wrong. Only some or no emails were sent.";
                MessageBox.Show(responseMessage, "Send Bulk emails", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
            else
            {
                MessageBox.Show("Emails are sent!", "Send Bulk emails", MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }

            // Runs after success and after failure: reloading refreshes the sent and unsent lists,
            // then RecipientsToSend is cleared and the button is enabled again.
            await LoadData();
            Receivers.RecipientsToSend.Clear();
            CanSendMail = true;
        }

        /// <summary>
        /// This method will load the campaingin since last save of the currentCampaign
        /// </summary>
        private async Task Reload()
        {
            // With no unsaved changes a refresh does nothing; with changes it reloads only after
            // Yes.
            if (HasChanges)
            {
                MessageBoxResult result = MessageBox.Show("Unsaved changes will be discarded when refreshing", "Refresh?", MessageBoxButton.YesNo, MessageBoxImage.Question);
                if (result == MessageBoxResult.Yes)
                    await LoadData();
            }
        }

        
        ////////EVENTS////////
        public async void Handle(SaveEvent message)
        {
            // The id from Save becomes CampaignID, so a new campaign switches to its stored id.
            // SaveDoneEvent carries the original SaveEvent and is published whether or not the
            // save worked.
            CampaignID = await Save();
            await eventHandler.PublishOnUIThreadAsync(new SaveDoneEvent(message));
        }

        public async void Handle(RefreshEvent message)
        {
            await Reload();
        }

        public void Handle(ThemeChangedEvent message)
        {
            // Blank names are ignored; a name that ThemeManager.FromName cannot resolve, or one
            // that gives the current theme, leaves TelerikTheme unchanged.
            if (!string.IsNullOrWhiteSpace(message.TelerikThemeName))
            {
                Theme theme = Telerik.Windows.Controls.ThemeManager.FromName(message.TelerikThemeName);
                if (theme != null && theme != TelerikTheme)
                    this.TelerikTheme = theme;
            }
        }

        /// <summary>
        /// Guard for the send button: SendMailButton clears it and every return path of SendMail
        /// sets it back, so a second send cannot start while one is running.
        /// </summary>
        public bool CanSendMail { get => canSendEmail; set { canSendEmail = value; NotifyOfPropertyChange(()=>CanSendMail); } }

        public async void SendMailButton()
        {
            CanSendMail = false;
            await SendMail();
        }

        public bool TriggerSendMail
        {
            get
            {
                return sendMail;
            }
            set
            {
                sendMail = value;
                // Only setting true raises a change notice; setting false updates the field
                // silently.
                if (value == true)
                {
                    NotifyOfPropertyChange(() => TriggerSendMail);
                }
            }
        }

        /// <summary>
        /// Company changes and table searches are accepted but have no effect on this view model.
        /// </summary>
        void IHandle<CompanyChangedEvent>.Handle(CompanyChangedEvent message)
        {
            
        }

        void IHandle<TableSearchEvent>.Handle(TableSearchEvent message)
        {
            
        }
    }
}
