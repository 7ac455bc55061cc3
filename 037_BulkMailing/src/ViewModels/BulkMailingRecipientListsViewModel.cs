/*
 * Edits one bulk mailing recipient list: it loads an existing list when MailingID is positive or
 * starts an empty one, lets the user pick a company and an employee, and collects recipients
 * before saving through ICampaignManager. AddEmail, AddEmails and AddAllEmployees fill the bound
 * Recipients collection and the mailingList DTO's Recipients in parallel, and each rejects blank,
 * malformed or duplicate addresses. Property setters raise HasChanges, which gates Save. Save runs
 * directly or on a SaveEvent and is answered with SaveDoneEvent. Busy state is shared with other
 * subscribers through BusyStateChangedEvent.
 */
using BulkMailing.Filters;
using BulkMailing.Models;
using BulkMailing.Views;
using Caliburn.Micro;
using ErpService.Contracts.DTO;
using Events;
using Microsoft.Extensions.Configuration;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Architecture.Contracts;

namespace BulkMailing.ViewModels
{
    /// <summary>
    /// The constructor subscribes the instance to the aggregator. Of the five handled events, only
    /// SaveEvent does any work; the other handlers are empty.
    /// </summary>
    public class BulkMailingRecipientListsViewModel : Screen, IBaseViewModel,
        IHandle<CompanyChangedEvent>,
        IHandle<SaveEvent>,
        IHandle<RefreshEvent>,
        IHandle<TableSearchEvent>,
        IHandle<ThemeChangedEvent>
    {
        private readonly IEventAggregator eventHandler;
        private readonly ICampaignManager campaignManager;
        private readonly IUser user;
        private int mailingID { get; set; }
        private int wLOperatorID { get; set; }
        /// <summary>
        /// This is the DTO that Save sends to the service. During Save its Recipients are matched
        /// to the bound Recipients by email address.
        /// </summary>
        private BulkEmailListDTO mailingList { get; set; }
        /// <summary>
        /// Save queues entries here that exist in mailingList but no longer in Recipients. After
        /// the service removes them, they are dropped from mailingList and the queue is emptied.
        /// </summary>
        private List<RecipientListDTO> recipientsToDelete { get; set; }
        private CompanyDTO selectedCompany { get; set; }
        public EmployeeDTO selectedEmployee { get; set; }
        public bool HasChanges { get => hasChanges; set => hasChanges = value; }
        public int MailingID { get => mailingID; set => mailingID = value; }

        private bool showBusyIndicator = false;
        private bool hasChanges = false;
        private string contactName = "";
        private string contactEmail = "";
        private string mailingListName = "";
        private string mailingDescription = "";
        private bool canDelete = false;
        private bool canAddAll = false;

        public bool ShowBusyIndicator
        {
            get => showBusyIndicator;
            set
            {
                // The equality guard keeps repeated assignments of the same value from raising
                // duplicate notifications and BusyStateChangedEvent messages.
                if (showBusyIndicator == value)
                    return;
                showBusyIndicator = value;
                NotifyOfPropertyChange(() => ShowBusyIndicator);
                eventHandler.PublishOnUIThreadAsync(new BusyStateChangedEvent(showBusyIndicator));
            }
        }

        public CompanyDTO SelectedCompany
        {
            get => selectedCompany;
            set
            {
                selectedCompany = value;
                HasChanges = true;
            }
        }

        public EmployeeDTO SelectedEmployee
        {
            get => selectedEmployee;
            set
            {
                selectedEmployee = value;
                HasChanges = true;
                NotifyOfPropertyChange(() => SelectedEmployee);
            }
        }

        public string ContactPersonName
        {
            get => contactName;
            set
            {
                contactName = value;
                HasChanges = true;
                NotifyOfPropertyChange(() => ContactPersonName);
            }
        }

        public string ContactPersonEmail
        {
            get => contactEmail;
            set
            {
                contactEmail = value;
                HasChanges = true;
                NotifyOfPropertyChange(() => ContactPersonEmail);
            }
        }

        public string MailiListName
        {
            get => mailingListName;
            set
            {
                mailingListName = value;
                HasChanges = true;
                NotifyOfPropertyChange(() => MailiListName);
            }
        }

        public bool CanDelete
        {
            get => canDelete;
            set
            {
                canDelete = value;
                HasChanges = true;
                NotifyOfPropertyChange(() => CanDelete);
            }
        }

        public bool CanAddAll
        {
            get => canAddAll;
            set
            {
                canAddAll = value;
                HasChanges = true;
                NotifyOfPropertyChange(() => CanAddAll);
            }
        }

        public string Description
        {
            get => mailingDescription;
            set
            {
                mailingDescription = value;
                HasChanges = true;
                NotifyOfPropertyChange(() => Description);
            }
        }

        public BulkMailingRecipientListsViewModel(IEventAggregator eventAggregator, ICampaignManager campaignManager, IConfiguration configuration, IUser user)
        {
            eventHandler = eventAggregator;
            eventHandler.Subscribe(this);
            this.campaignManager = campaignManager;
            this.user = user;
            // int.Parse throws if the "wloperatorID" setting is missing or not numeric, so
            // construction fails without it.
            this.wLOperatorID = int.Parse(configuration["wloperatorID"]);
            this.Recipients = new ObservableCollection<Recipient>();
            this.Employees = new ObservableCollection<EmployeeDTO>();
            this.ActiveCompanies = new ObservableCollection<CompanyDTO>();
            recipientsToDelete = new List<RecipientListDTO>();
            AvailableRecipients = new ObservableCollection<Recipient>();
        }

        public ObservableCollection<CompanyDTO> ActiveCompanies { get; set; }
        public ObservableCollection<Recipient> Recipients { get; set; }
        public ObservableCollection<EmployeeDTO> Employees { get; set; }
        public ObservableCollection<Recipient> AvailableRecipients { get; set; }

        protected override void OnInitialize()
        {
            base.OnInitialize();
        }

        protected async override void OnViewLoaded(object view)
        {
            // A positive MailingID means an existing list, which can also be deleted. Otherwise an
            // empty list with ID 0 is prepared, and Save creates it.
            if (MailingID > 0)
            {
                CanDelete = true;
                await LoadData();
            }
            else
            {
                await LoadDefaultTemplate();
            }
        }

        private async Task LoadDefaultTemplate()
        {
            ShowBusyIndicator = true;
            await LoadCompanies();
            // ID 0 is what Save later reads as "create", so it sets CreatedUser rather than
            // LastEditUser.
            mailingList = new BulkEmailListDTO { ID = 0 };
            mailingList.Recipients = new List<RecipientListDTO>();
            ShowBusyIndicator = false;
        }

        private async Task LoadData()
        {
            ShowBusyIndicator = true;
            await LoadCompanies();
            mailingList = await campaignManager.GetBulkMailingList(MailingID);
            // The list is required to continue; when it cannot be fetched the load stops and the
            // busy indicator is turned off.
            if (mailingList == null)
            {
                ShowBusyIndicator = false;
                HasChanges = false;
                MessageBox.Show("Something went wrong!", "", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }

            // These setters set HasChanges, so after a successful load HasChanges is true and a
            // later Save proceeds even without user edits.
            MailiListName = mailingList.Name;
            Description = mailingList.Description;

            foreach (var recipient in mailingList.Recipients)
            {
                // The company name is filled only for a positive CompanyID that matches a loaded
                // active company. For example, CompanyID 5 with no active company 5 keeps whatever
                // CompanyName the DTO already had.
                if (recipient.CompanyID.HasValue && recipient.CompanyID.Value > 0)
                {
                    var company = ActiveCompanies.Where(x => x.ID == recipient.CompanyID.Value).FirstOrDefault();
                    if (company != null)
                    {
                        recipient.CompanyName = company.Name;
                    }
                }
                Recipients.Add(recipient.ToModel());
            }
            ShowBusyIndicator = false;
        }
        private async Task LoadCompanies()
        {
            ActiveCompanies.Clear();
            var companies = await campaignManager.GetActiveCompanies(wLOperatorID);
            if (companies != null)
            {
                // The collection is replaced rather than refilled, so the NotifyOfPropertyChange
                // below is what rebinds the view. Items are wrapped as ComboCompany and sorted by
                // name, then by ID; two companies both named "Acme" with IDs 9 and 3 come out as
                // 3, then 9.
                ActiveCompanies = new ObservableCollection<CompanyDTO>(companies.OrderBy(c => c.Name).ThenBy(c => c.ID).Select(c => new ComboCompany(c)));
                NotifyOfPropertyChange(() => ActiveCompanies);
            }
        }
        
        public async Task LoadEmployees()
        {
            if (selectedCompany == null) return;

            Employees.Clear();
            var employees = await campaignManager.GetActiveEmployees(selectedCompany.ID);
            if (employees != null)
            {
                // Employees is replaced, and AvailableRecipients is rebuilt from the selected
                // company's employees followed by its contact persons. These entries carry the
                // company but no EmployeeID.
                Employees = new ObservableCollection<EmployeeDTO>(employees);

                // Clear the available recipients collection before adding new ones
                AvailableRecipients.Clear();
                
                // Add employees as recipients
                foreach (var employee in employees)
                {
                    var recipient = new BulkMailing.Models.Recipient
                    {
                        Name = employee.Name,
                        Email = employee.EmailAddress,
                        CompanyID = selectedCompany.ID,
                        CompanyName = selectedCompany.Name
                    };
                    AvailableRecipients.Add(recipient);
                }

                // Get contact persons for the selected company and add them to the available recipients
                var contactPersons = await campaignManager.GetContactPersons(selectedCompany.ID);
                foreach (var person in contactPersons)
                {
                    var recipient = new BulkMailing.Models.Recipient
                    {
                        Name = person.Name,
                        Email = person.Email,
                        CompanyID = selectedCompany.ID,
                        CompanyName = selectedCompany.Name
                    };
                    AvailableRecipients.Add(recipient);
                }

                NotifyOfPropertyChange(() => Employees);
                NotifyOfPropertyChange(() => AvailableRecipients);
            }
        }

        public void AddAllEmployees()
        {
            if (selectedCompany == null) return;

            // Employees are added in list order. An employee is skipped if the name or email is
            // blank, the email fails IsValidEmail, or the email already appears in Recipients.
            foreach (var employee in Employees)
            {
                if (string.IsNullOrWhiteSpace(employee.EmailAddress) || string.IsNullOrWhiteSpace(employee.Name))
                    continue;
                if (!IsValidEmail(employee.EmailAddress))
                    continue;
                if (Recipients.Where(x => x.Email == employee.EmailAddress).Any())
                    continue;

                var recipient = new Recipient
                {
                    Name = employee.Name,
                    Email = employee.EmailAddress,
                    EmployeeID = employee.ID,
                    CompanyID = selectedCompany.ID,
                    CompanyName = selectedCompany.Name
                };
                Recipients.Add(recipient);
                // Each recipient goes into both collections, because Save works from
                // mailingList.Recipients while the view shows Recipients.
                mailingList.Recipients.Add(recipient.ToModel());
                NotifyOfPropertyChange(() => Recipients);
            }
        }

        public void Handle(CompanyChangedEvent message)
        {
        }

        public async void Handle(SaveEvent message)
        {
            // The SaveDoneEvent carries the original message, so it is published only after Save
            // has finished or returned early.
            await Save();
            await eventHandler.PublishOnUIThreadAsync(new SaveDoneEvent(message));
        }

        public void Handle(RefreshEvent message)
        {
        }

        public void Handle(TableSearchEvent message)
        {
        }

        public void Handle(ThemeChangedEvent message)
        {
        }

        /// <summary>
        /// These remember the last handled company and employee IDs, so selecting the same item
        /// again does not reload employees or overwrite the contact fields.
        /// </summary>
        private int originalActiveCompanyId = 0;
        private int originalActiveEmployeeId = 0;
        public async void ActiveCompanySelectionChanged(RadComboBox combobox, SelectionChangedEventArgs e)
        {
            if (combobox.SelectedItem != null && originalActiveCompanyId != (combobox.SelectedItem as CompanyDTO).ID)
            {
                originalActiveCompanyId = (e.AddedItems[0] as CompanyDTO).ID;
                SelectedCompany = e.AddedItems[0] as CompanyDTO;
                // Employees are loaded before CanAddAll is enabled, so AddAllEmployees sees the
                // new company's list.
                await LoadEmployees();
                CanAddAll = true;
            }
        }

        public void ActiveEmployeeSelectionChanged(RadComboBox combobox, SelectionChangedEventArgs e)
        {
            if (combobox.SelectedItem != null && originalActiveEmployeeId != (combobox.SelectedItem as EmployeeDTO).ID)
            {
                originalActiveEmployeeId = (e.AddedItems[0] as EmployeeDTO).ID;
                SelectedEmployee = e.AddedItems[0] as EmployeeDTO;
                // Choosing an employee copies the employee's name and email into the contact
                // fields. AddEmail then validates and adds them.
                ContactPersonName = selectedEmployee.Name;
                ContactPersonEmail = selectedEmployee.EmailAddress;
            }
        }

        public void AddEmail()
        {
            // The checks run in order: both fields present, a valid email format, then no
            // duplicate email. Each failure shows a message and adds nothing.
            if (String.IsNullOrWhiteSpace(ContactPersonName) || String.IsNullOrWhiteSpace(ContactPersonEmail))
            {
                MessageBox.Show("You need to enter name and email", "", MessageBoxButton.OK, MessageBoxImage.Exclamation); return;
            }

            if (!IsValidEmail(ContactPersonEmail))
            {
                MessageBox.Show("Invalid email address", "", MessageBoxButton.OK, MessageBoxImage.Exclamation); return;
            }

            if (Recipients.Where(x => x.Email == ContactPersonEmail).Any())
            {
                MessageBox.Show("You have already recipient with this email in the list", "", MessageBoxButton.OK, MessageBoxImage.Exclamation); return;
            }

            // Company and employee are optional. A manually typed recipient with neither selected
            // gets only a name and an email.
            var recipient = new Recipient { Name = ContactPersonName, Email = ContactPersonEmail };
            if (selectedCompany != null)
            {
                recipient.CompanyID = selectedCompany.ID;
                recipient.CompanyName = selectedCompany.Name;
            }
            if (selectedEmployee != null)
            {
                recipient.EmployeeID = selectedEmployee.ID;
            }

            Recipients.Add(recipient);
            mailingList.Recipients.Add(recipient.ToModel());
            NotifyOfPropertyChange(() => Recipients);

            // Clear individual fields
            ContactPersonEmail = "";
            // Resetting the fields and SelectedEmployee goes through the setters, so HasChanges
            // stays true after an add.
            ContactPersonName = "";
            SelectedEmployee = null;
        }

        public async void DeleteList()
        {
            // Anything other than Yes cancels the delete.
            bool remove = MessageBox.Show("Are you sure you want to remove?", "Delete List", MessageBoxButton.YesNo) == MessageBoxResult.Yes;
            if (!remove) return;

            ShowBusyIndicator = true;
            await campaignManager.RemoveBulkList(mailingList.ID);
            ShowBusyIndicator = false;
            // HasChanges is reset so that a later SaveEvent does not recreate the deleted list.
            // The argument-less SaveDoneEvent then tells subscribers the list is gone.
            HasChanges = false;
            await eventHandler.PublishOnUIThreadAsync(new SaveDoneEvent());
        }

        public async Task Save()
        {
            // Without pending changes, nothing is sent and the busy indicator is never shown.
            if (!HasChanges) return;
            ShowBusyIndicator = true;

            mailingList.Name = MailiListName;
            mailingList.Description = Description;
            mailingList.WLOperatorID = wLOperatorID;
            // A positive ID marks an update, recorded with LastEditUser. ID 0 marks a creation,
            // recorded with CreatedUser.
            if (mailingList.ID > 0)
            {
                mailingList.LastEditUser = user.EmailAdress;
            }
            else
            {
                mailingList.CreatedUser = user.EmailAdress;
            }

            // The list is saved before its recipients because the returned ID is needed for them.
            // For example, a new list sent with ID 0 that comes back as 17 has its recipients
            // stored under 17.
            mailingList.ID = await campaignManager.CreateOrUpdateBulkList(mailingList);

            // Each stored recipient is matched to the bound Recipients by email address. A match
            // refreshes the contact name from the bound entry, and a miss queues the recipient for
            // deletion.
            foreach (var recipient in mailingList.Recipients)
            {
                if (Recipients.Where(x => x.Email == recipient.ContactPersonEmailAddress).Any())
                {
                    var tempRecipient = Recipients.Where(x => x.Email == recipient.ContactPersonEmailAddress).First();
                    recipient.ContactPersonName = tempRecipient.Name;
                }
                else
                {
                    recipientsToDelete.Add(recipient);
                }
            }

            // All entries, including those just queued for deletion, are sent here first. The
            // queued ones are then removed both by the service and locally.
            await campaignManager.CreateOrUpdateMailingRecipients(mailingList.ID, mailingList.Recipients);
            // Removed entries are dropped from the list and the queue is cleared after removal.
            if (recipientsToDelete.Count() > 0)
            {
                await campaignManager.RemoveMailingRecipients(mailingList.ID, recipientsToDelete);
                foreach (var removed in recipientsToDelete)
                    mailingList.Recipients.Remove(removed);
                recipientsToDelete.Clear();
            }

            ShowBusyIndicator = false;
            HasChanges = false;
        }

        public void AddEmails(List<Recipient> recipientList)
        {
            foreach (var recipient in recipientList)
            {
                // Unlike AddEmail, invalid, blank or duplicate entries are skipped silently with
                // no message.
                if (string.IsNullOrWhiteSpace(recipient.Email) || string.IsNullOrWhiteSpace(recipient.Name))
                    continue;
                if (!IsValidEmail(recipient.Email))
                    continue;
                if (Recipients.Where(x => x.Email == recipient.Email).Any())
                    continue;
                Recipients.Add(recipient);
                mailingList.Recipients.Add(recipient.ToModel());
                NotifyOfPropertyChange(() => Recipients);
            }
            // HasChanges is set even when every entry was skipped or the input list was empty.
            HasChanges = true;
        }

        private bool IsValidEmail(string emailaddress)
        {
            try
            {
                // The match ignores case. It accepts a quoted or plain local part and a bracketed
                // IPv4 literal or a dotted domain. The 250 ms timeout bounds the time spent on
                // pathological input.
                return Regex.IsMatch(emailaddress,
                    @"^(?(\"")(\"".+?(?<!\\)\""@)|(([0-9a-z_]((\.(?!\.))|[-!#\$%&'\*\+/=\?\^`\{\}\|~\w])*)(?<=[0-9a-z_])@))" +
                    @"(?(\[)(\[(\d{1,3}\.){3}\d{1,3}\])|(([0-9a-z][-\w]*[0-9a-z]*\.)+[a-z0-9][\-a-z0-9]{0,22}[a-z0-9]))$",
                    RegexOptions.IgnoreCase, TimeSpan.FromMilliseconds(250));
            }
            catch (RegexMatchTimeoutException)
            {
                // A timed-out match is treated as an invalid address, not an error.
                return false;
            }
        }
    }
}
