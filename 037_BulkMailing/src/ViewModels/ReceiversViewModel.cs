/*
 * Drives the recipient screen of a bulk mail campaign. When the view loads, it fetches named
 * recipient lists from the campaign manager, keeps them in allReciepients and offers their names
 * through MailList. Picking a name loads that list into RecipientsToSend, skipping contacts
 * already sent under the same campaign. Addresses can also be typed in by hand; each is checked
 * for form and duplicates, and it is linked to the selected company only if it equals that
 * company's email or invoice email. Deletions move items into RecipientsToDelete, several edits
 * raise HasChanges, and send requests reach the view through the Trigger properties.
 */
using BulkMailing.Filters;
using BulkMailing.Models;
using Caliburn.Micro;
using ErpService.Contracts.DTO;
using Events;
using Microsoft.Extensions.Configuration;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.Mail;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Input;



namespace BulkMailing.ViewModels
{
    public class ReceiversViewModel : Screen, IHandle<ThemeChangedEvent>
    {
        #region Fields

        private readonly ICampaignManager campaignManager;

        private string selectedMaillistName;

        private CompanyDTO selectedCompany;

        private bool hasChanges;

        private string textEmailInput;

        private string textNameInput;

        /// <summary>
        /// Read from configuration when the view model is built; int.Parse throws if the key is
        /// missing or is not a whole number.
        /// </summary>
        private readonly Int32 wloperatorID;

        private readonly IEventAggregator eventHandler;

        private bool sendTestMail;

        private bool sendMail;

        /// <summary>
        /// Each key is a mail list name shown in MailList, and LoadMailList looks up its recipients
        /// by that key.
        /// </summary>
        private List<KeyValuePair<string, List<RecipientListDTO>>> allReciepients;

        private bool showBusyIndicator = false;

        private Telerik.Windows.Controls.Theme telerikTheme = null;

        /// <summary>
        /// ID of the company last taken from the combo box, so picking the same company again is
        /// ignored; 0 means none has been picked yet.
        /// </summary>
        private int originalActiveCompanyId = 0;


        #endregion

        #region Constructor

        public ReceiversViewModel(IEventAggregator eventAggregator,
            ICampaignManager campaignManager,
            IConfiguration configuration)
        {
            eventHandler = eventAggregator;
            // Subscribing is what routes ThemeChangedEvent messages to Handle.
            eventHandler.Subscribe(this);
            this.campaignManager = campaignManager;

            MailList = new ObservableCollection<MailListItem>();
            RecipientsToSend = new ObservableCollection<Recipient>();
            RecipientsToDelete = new ObservableCollection<Recipient>();
            RecipientsAlreadySent = new ObservableCollection<Recipient>();
            ActiveCompanies = new ObservableCollection<CompanyDTO>();
            wloperatorID = int.Parse(configuration["wloperatorID"]);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Stamped on recipients added by hand, and compared against already-sent entries to decide
        /// which list entries to skip.
        /// </summary>
        public int CampaignID { get; internal set; }
        public ObservableCollection<Recipient> RecipientsToSend { get; set; }
        public ObservableCollection<Recipient> RecipientsToDelete { get; set; }
        public ObservableCollection<Recipient> RecipientsAlreadySent { get; private set; }
        public ObservableCollection<MailListItem> MailList { get; private set; }
        public ObservableCollection<CompanyDTO> ActiveCompanies { get; set; }

        public CompanyDTO SelectedCompany
        {
            get => selectedCompany;
            set
            {
                // This is a reference comparison, so a different object for the same company still
                // marks changes.
                if (selectedCompany == value)
                    return;

                selectedCompany = value;
                HasChanges = true;
            }
        }

        public string SelectedMaillistName
        {
            get { return selectedMaillistName; }
            set
            {
                if (selectedMaillistName == value)
                    return;

                // Moving from one list to another drops pending send and delete entries, but the
                // first pick keeps any recipients added by hand before it.
                if (!string.IsNullOrWhiteSpace(selectedMaillistName))
                {
                    RecipientsToSend.Clear();
                    RecipientsToDelete.Clear();
                }

                selectedMaillistName = value;
                HasChanges = true;

                // Once a list is picked, TextEmailInputVisible turns false and the hand-entry box
                // is hidden.
                NotifyOfPropertyChange(() => CanAddEmail);
                NotifyOfPropertyChange(() => TextEmailInputVisible);

                // A null value loads nothing, so clearing the selection only empties the
                // collections.
                LoadMailList(selectedMaillistName, this.CampaignID);
            }
        }


        public string TextEmailInput
        {
            get { return textEmailInput; }
            set
            {
                textEmailInput = value;
                NotifyOfPropertyChange(() => TextEmailInput);
                // Both guards depend on this text, so the bound buttons are re-evaluated on every
                // edit.
                NotifyOfPropertyChange(() => CanSendTest);
                NotifyOfPropertyChange(() => CanAddEmail);
            }
        }

        public string TextNameInput
        {
            get { return textNameInput; }
            set
            {
                textNameInput = value;
                NotifyOfPropertyChange(() => TextNameInput);
            }
        }



        /// <summary>
        /// Sending a test needs only some text, not a valid address.
        /// </summary>
        public bool CanSendTest => (TextEmailInput?.Length > 0);

        public bool CanAddEmail => TextEmailInput?.Length > 0 && ValidateEmail(textEmailInput);

        private bool ValidateEmail(string email)
        {
            try
            {
                var mail = new MailAddress(email);
                return mail.Address == email;
            }
            catch
            {
                return false;
            }
        }
        public void AddEmail()
        {
            if (RecipientsToSend.Any(x => x.Email == textEmailInput))
            {
                MessageBox.Show("You have already recipient with this email in the list", "", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }

            // An already-sent entry with this address blocks it whatever campaign that entry
            // belongs to.
            if (RecipientsAlreadySent.Any(x => x.Email == textEmailInput))
            {
                MessageBox.Show($"You have already sent email with campaign {CampaignID} for this recipient", "Email already sent", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }

            // Add warning if company email is not equal to the email address to be added, but still add it to the list of recipients,
            // also if no company is selected

            if (selectedCompany != null)
            {
                // Company ID and name are attached only when the typed text equals the company's
                // Email or InvoiceEmail exactly.
                if (textEmailInput == selectedCompany.Email || textEmailInput == selectedCompany.InvoiceEmail)
                    RecipientsToSend.Add(new Recipient { Email = textEmailInput, Name = textNameInput, BulkCampaignID = CampaignID, CompanyID = selectedCompany.ID, CompanyName = selectedCompany.Name });
                else
                {
                    MessageBox.Show($"This email is not part of {selectedCompany.Name}. Recipient will be added without company info.", "Add Email", MessageBoxButton.OK, MessageBoxImage.Warning);
                    RecipientsToSend.Add(new Recipient { Email = textEmailInput, Name = textNameInput, BulkCampaignID = CampaignID });
                }
            }            
            else
            {
                MessageBox.Show("No company selected. Recipient will be added without company info." , "Add Email", MessageBoxButton.OK, MessageBoxImage.Warning);

                RecipientsToSend.Add(new Recipient { Email = textEmailInput, Name = textNameInput, BulkCampaignID = CampaignID });
            }

            // ToList takes a copy first, because SetReceiversToSend clears the collection before
            // it refills it.
            SetReceiversToSend(RecipientsToSend.ToList());

            // Clearing the input also turns off the add and test guards.
            TextEmailInput = string.Empty;
            TextNameInput = string.Empty;
        }

        public bool TextEmailInputVisible => (string.IsNullOrWhiteSpace(SelectedMaillistName));

        #endregion

        #region Methods

        /// <summary>
        /// Refills the existing collection instead of replacing it, so bindings stay attached; null
        /// leaves it empty.
        /// </summary>
        internal void SetReceiversToSend(List<Recipient> bulkEmailCampaignReceipients)
        {
            RecipientsToSend.Clear();
            if (bulkEmailCampaignReceipients != null)
            {
                bulkEmailCampaignReceipients.ForEach(x => RecipientsToSend.Add(x));
            }
            NotifyOfPropertyChange(() => RecipientsToSend);
        }

        /// <summary>
        /// Each recipient is announced with a DeletedEvent, and it is added to RecipientsToDelete
        /// even if it was not found in RecipientsToSend.
        /// </summary>
        public void DeleteReceivers(List<Recipient> receivers)
        {
            foreach (var item in receivers)
            {
                RecipientsToSend.Remove(item);
                RecipientsToDelete.Add(item);
                eventHandler.PublishOnUIThreadAsync(new DeletedEvent<Recipient>(item));
            }

            HasChanges = true;
        }

        internal void SetReceiversAlreadySent(List<Recipient> bulkEmailCampaignReceipients)
        {
            RecipientsAlreadySent.Clear();
            if (bulkEmailCampaignReceipients != null)
            {
                bulkEmailCampaignReceipients.ForEach(x => RecipientsAlreadySent.Add(x));
            }
            NotifyOfPropertyChange(() => RecipientsAlreadySent);

        }

        /// <summary>
        /// Unlike the other setters, this replaces the collection, so the change notification is
        /// what points bindings at the new instance; a null argument leaves the old collection
        /// emptied.
        /// </summary>
        internal void SetActiveCompanies(List<CompanyDTO> companies)
        {
            ActiveCompanies.Clear();
            if (companies != null)
                ActiveCompanies = new ObservableCollection<CompanyDTO>(companies);

            NotifyOfPropertyChange(() => ActiveCompanies);
        }
        #endregion

        #region Events

        protected override void OnViewLoaded(object view)
        {
            // LoadData is async void, so this returns before the lists arrive.
            LoadData();
            base.OnViewLoaded(view);
        }


        /// <summary>
        /// allReciepients stays null until this completes. Being async void, it catches its own
        /// exceptions and shows them to the user.
        /// </summary>
        private async void LoadData()
        {
            try
            {
                allReciepients = await campaignManager.GetRecipientLists();
                var maillists = allReciepients.Select(x => new MailListItem { Name = x.Key }).ToList();
                maillists.ForEach(x => MailList.Add(x));
            }
            catch (Exception ex)
            {
                MessageBox.Show($"Could not load mail lists: {ex.Message}", "Load mail lists", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }


        /// <summary>
        /// Requires allReciepients to be filled and the name to be one of its keys; otherwise
        /// FirstOrDefault gives a default pair whose null Value makes the filtering throw.
        /// </summary>
        public void LoadMailList(string SelectedMaillistName, int campaignID)
        {
            if (SelectedMaillistName != null)
            {
                // Get list of recipients for the selected mail list
                var maillist = allReciepients.Where(x => x.Key == SelectedMaillistName).FirstOrDefault().Value;

                //Exclude already sent emails


                var recipientsToAdd = maillist.Where(p => (RecipientsAlreadySent.All(p2 => !(p.CompanyID == p2.CompanyID && p2.Email == p.ContactPersonEmailAddress) || (p2.BulkCampaignID != campaignID)))).ToList();
                // An entry is kept unless an already-sent recipient has the same CompanyID, the
                // same email and this campaign's ID. For example, a contact sent under campaign 5
                // is skipped when campaignID is 5 but loaded again for campaign 6. Kept entries
                // are converted with ToModel and added on top of the current contents.
                recipientsToAdd.ToList().ForEach(x => RecipientsToSend.Add(x.ToModel()));
            }
        }

        public void SendTest()
        {
            // Only raises the flag; the view reacts to the change notification.
            TriggerSendTestMail = true;
        }

        public bool TriggerSendTestMail
        {
            get { return sendTestMail; }
            set
            {
                sendTestMail = value;

                // Notifies only when set to true, so each request reaches the view; setting it
                // back to false happens silently, which allows the next request.
                if (value)
                {
                    NotifyOfPropertyChange(() => TriggerSendTestMail);
                }
            }
        }

        public void Handle(ThemeChangedEvent message)
        {
            // Ignores blank names, names for which ThemeManager returns null, and the theme
            // already in use.
            if (!string.IsNullOrWhiteSpace(message.TelerikThemeName))
            {
                var tmp = ThemeManager.FromName(message.TelerikThemeName);

                if (tmp != null && tmp != TelerikTheme)
                {
                    TelerikTheme = tmp;
                }
            }
        }

        public bool TriggerSendMail
        {
            get { return sendMail; }
            set
            {
                sendMail = value;

                if (value)
                {
                    NotifyOfPropertyChange(() => TriggerSendMail);
                }
            }
        }

        public Telerik.Windows.Controls.Theme TelerikTheme
        {
            get { return telerikTheme; }
            set
            {
                if (telerikTheme == value)
                    return;

                telerikTheme = value;
                NotifyOfPropertyChange(() => TelerikTheme);
            }
        }


        public bool ShowBusyIndicator
        {
            get { return showBusyIndicator; }
            set
            {
                if (showBusyIndicator == value)
                    return;

                showBusyIndicator = value;
                NotifyOfPropertyChange(() => ShowBusyIndicator);
                // Also broadcasts BusyStateChangedEvent, but only when the value really changes.
                eventHandler.PublishOnUIThreadAsync(new BusyStateChangedEvent(showBusyIndicator));
            }
        }

        public bool HasChanges
        {
            get { return hasChanges; }
            // Only this class can mark changes, and it notifies even when the value stays the
            // same.
            private set
            {
                hasChanges = value;
                NotifyOfPropertyChange(() => HasChanges);
            }
        }
        #endregion

        public void ActiveCompanySelectionChanged(RadComboBox combobox, SelectionChangedEventArgs e)
        {
            // Compares the ID from SelectedItem with the last ID taken but reads the new company
            // from e.AddedItems[0]; a repeated ID is ignored, so it does not mark changes.
            if (combobox.SelectedItem != null)
                if (originalActiveCompanyId != ((combobox.SelectedItem) as CompanyDTO).ID)
                {
                    originalActiveCompanyId = ((e.AddedItems[0]) as CompanyDTO).ID;
                    SelectedCompany = (e.AddedItems[0]) as CompanyDTO;
                }
        }
    }
}
