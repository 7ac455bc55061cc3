/*
 * Backs the contact-person grid for one company. Rows are kept in an ObservableCollection, and
 * each row carries an ObjectState that records its pending change. The view and HandleNewEvent add
 * rows as Added, and the view marks removed rows as Deleted. SaveData then sends Added rows as one
 * create batch, Modified rows as one update batch and each Deleted row as its own call, and
 * rebuilds the collection from the results. LoadData and SaveData first check access through the
 * token manager and show the busy indicator around the service calls. CompanyId comes from the
 * base class.
 */
using CommonDTO;
using CompanyWPF.Interfaces.Services;
using CompanyWPF.Presentation;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CompanyService.Contracts.Enums;
using System.Collections.ObjectModel;
using CompanyService.Contracts.DTOs;
using WpfControls.Layout;
using Microsoft.Extensions.Configuration;
using WpfControls;
using Caliburn.Micro;
using System.Windows;
using Authentication;
using WPFDialogs.Interfaces;
using CommonDTO.Extensions;

namespace CompanyWPF.ViewModels
{
    public class CompanyContactPersonListViewModel : CommonListViewModel
    {
        private readonly IContactPersonService contactPersonService;
        private readonly IDialogHandler dialogHandler;
        private readonly ITokenManager tokenManager;
        private ContactPerson selectedContactPerson;
        /// <summary>
        /// Starts empty, so bindings see no selection before the view first reports one.
        /// </summary>
        private List<ContactPerson> selectedContactPersons = new List<ContactPerson>();
        private ObservableCollection<ContactPerson> contactPersons = new ObservableCollection<ContactPerson>();

        public CompanyContactPersonListViewModel(IConfiguration configuration, IEventAggregator eventAggregator, IContactPersonService contactPersonService, IDialogHandler dialogHandler, ITokenManager tokenManager) : base(configuration, eventAggregator)
        {
            this.contactPersonService = contactPersonService;
            this.dialogHandler = dialogHandler;
            this.tokenManager = tokenManager;
        }

        public List<ContactPerson> SelectedContactPersons 
        { 
            get
            {
                return selectedContactPersons;
            }
            set 
            { 
                // The comparison is by reference. The view builds a fresh list on every selection
                // change, so each change raises a notification.
                if(selectedContactPersons == value)
                {
                    return;
                }

                selectedContactPersons = value;
                NotifyOfPropertyChange(() => SelectedContactPersons);
            } 
        }

        public ContactPerson SelectedContactPerson
        {
            get
            {
                return selectedContactPerson;
            }
            set
            {
                if (selectedContactPerson == value)
                {
                    return;
                }

                selectedContactPerson = value;
                NotifyOfPropertyChange(() => SelectedContactPerson);
            }
        }

        /// <summary>
        /// LoadData and SaveData replace the whole collection, so bound controls pick up this
        /// notification. The view adds and removes rows on the current instance.
        /// </summary>
        public ObservableCollection<ContactPerson> ContactPersons
        {
            get
            {
                return contactPersons;
            }
            set
            {
                if (contactPersons == value)
                {
                    return;
                }

                contactPersons = value;
                NotifyOfPropertyChange(() => ContactPersons);
            }
        }

        /// <summary>
        /// Starts loading when the view loads; nothing awaits this handler, so the view appears
        /// before the rows do.
        /// </summary>
        protected override async void OnViewLoaded(object view)
        {
            await LoadData();
        }

        public async override Task LoadData()
        {
            // The access check runs before the busy indicator is set. A refused call shows no
            // indicator and leaves the current rows untouched.
            if (!tokenManager.ValidateEmployeeAccessToFunction(10417))
            {
                return;
            }

            try
            {
                ShowBusyIndicator = true;

                var response = await contactPersonService.GetContactPersons(CompanyId);
                // On failure, the errors appear under one "Contact Persons" heading and the
                // existing collection is kept. The finally block still clears the indicator.
                if (!response.Success)
                {
                    var errors = new Dictionary<string, List<WPFDialogs.Presentation.Error>>();
                    errors.Add("Contact Persons", response.Errors.Select(x => new WPFDialogs.Presentation.Error(((ErrorCode)x.ErrorCode).ToString(), x.Message)).ToList());
                    dialogHandler.ShowErrors(errors);
                    return;
                }

                // Every loaded row is marked Unchanged, so SaveData sends none of them until its
                // state changes.
                response.Data.ForEach(x => x.ObjectState = ObjectState.Unchanged);
                ContactPersons = new ObservableCollection<ContactPerson>(response.Data);
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }

        public async override Task<bool> SaveData()
        {
            // Without access, nothing is sent and the caller gets false.
            if (!tokenManager.ValidateEmployeeAccessToFunction(10418))
            {
                return false;
            }

            try
            {
                ShowBusyIndicator = true;

                // Rows are split by state before any call; Unchanged rows fall into none of the
                // three lists.
                var created = ContactPersons.Where(x => x.ObjectState == ObjectState.Added).ToList();
                var updated = ContactPersons.Where(x => x.ObjectState == ObjectState.Modified).ToList();
                var removed = ContactPersons.Where(x => x.ObjectState == ObjectState.Deleted).ToList();
                var errors = new Dictionary<string, List<WPFDialogs.Presentation.Error>>();

                // Both batches are always sent, even when their list is empty.
                var responseCreated = await contactPersonService.CreateContactPersons(CompanyId, created);
                var responseUpdated = await contactPersonService.UpdateContactPersons(CompanyId, updated);
                // newList starts with the Unchanged rows. Example: 3 Unchanged, 1 Added, 1
                // Modified and 2 Deleted rows whose deletes succeed give 3 + 1 + 1 = 5 rows. They
                // end up ordered unchanged, then created, then updated, so rows can move after a
                // save.
                var newList = ContactPersons.Where(x => x.ObjectState == ObjectState.Unchanged).ToList();

                // A successful delete drops its row. A failed one goes back with state Deleted and
                // is tried again on the next save.
                foreach (var delete in removed)
                {
                    var response = await contactPersonService.DeleteContactPerson(CompanyId, delete.Id);
                    if (!response.Success)
                    {
                        // Errors are keyed by name; failed deletes sharing a Name are grouped under
                        // one key.
                        var key = delete.Name ?? delete.Id.ToString();
                        errors.AddErrors(key, response.Errors.Select(x => new WPFDialogs.Presentation.Error(x.ErrorCode.ToString(), x.Message)).ToList());
                        newList.Add(delete);
                    }
                }

                // Create and update errors join the delete errors, so all failures show in one
                // dialog.
                if (!responseCreated.Success)
                {
                    errors.Add("Create Contact Persons",
                        responseCreated.Errors.Select(x => new WPFDialogs.Presentation.Error(((ErrorCode)x.ErrorCode).ToString(), x.Message)).ToList());
                }
                if (!responseUpdated.Success)
                {
                    errors.Add("Update Contact Persons",
                        responseUpdated.Errors.Select(x => new WPFDialogs.Presentation.Error(((ErrorCode)x.ErrorCode).ToString(), x.Message)).ToList());
                }

                if (errors.Any())
                {
                    dialogHandler.ShowErrors(errors);
                }
                
                // Failed responses carry no Data; their pending rows are kept with their state so
                // the next save retries them.
                if (responseCreated.Success)
                {
                    // The returned rows replace the sent ones, because the service maps replies
                    // into new objects. They are marked Unchanged so the next save skips them.
                    responseCreated.Data.ForEach(x => x.ObjectState = ObjectState.Unchanged);
                    newList.AddRange(responseCreated.Data);
                }
                else
                {
                    newList.AddRange(created);
                }
                if (responseUpdated.Success)
                {
                    responseUpdated.Data.ForEach(x => x.ObjectState = ObjectState.Unchanged);
                    newList.AddRange(responseUpdated.Data);
                }
                else
                {
                    newList.AddRange(updated);
                }

                // Replacing the collection keeps rows whose create or update failed, and the
                // method returns false after showing the errors.
                ContactPersons = new ObservableCollection<ContactPerson>(newList);

                return !errors.Any();

            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }

        public override void HandleNewEvent()
        {
            // Id 0 marks a row that is not yet stored. The view's delete handler removes such rows
            // outright instead of marking them Deleted.
            ContactPersons.Add(new Presentation.ContactPerson()
            {
                Id = 0,
                ObjectState = ObjectState.Added,
                CompanyId = CompanyId
            });
        }

        public void Close()
        {
            // Stops this view model from receiving event-aggregator messages.
            EventAggregator.Unsubscribe(this);
        }
    }
}
