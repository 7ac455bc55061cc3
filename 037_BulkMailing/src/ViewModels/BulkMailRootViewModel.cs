/*
 * Hosts one active child view model at a time and passes toolbar commands on to it. The navigation
 * methods swap ActiveViewModel among four child view models given to the constructor, and each
 * swap re-raises CanRefresh and CanSave so the toolbar follows. Refresh, Save and Search do not go
 * through the event aggregator; they cast the active child to the matching IHandle interface and
 * call Handle directly, so a child without that interface ignores the command. The constructor
 * presets the two BulkMailingViewModel instances so that one opens as a new campaign and the other
 * loads a stored one.
 */
using Caliburn.Micro;
using Events;
using System;
using System.Windows.Input;

namespace BulkMailing.ViewModels
{
    /// <summary>
    /// This viewmodel is the root of the application and all the different views will load inside this viewmodel
    /// </summary>
    public class BulkMailRootViewModel : Screen
    {
        /// <summary>
        /// Stays null until a navigation method runs, which keeps CanRefresh and CanSave false at
        /// start.
        /// </summary>
        private IBaseViewModel activeView;
        private readonly BulkMailingViewModel newMailingViewModel;
        private readonly BulkMailingViewModel loadMailingViewModel;
        private readonly BulkMailingRecipientListsViewModel bulkMailingRecipientListsViewModel;
        private readonly SendTestQmailViewModel sendTestQmailViewModel;

        public BulkMailRootViewModel(BulkMailingViewModel newMailingViewModel, BulkMailingViewModel loadMailingViewModel, BulkMailingRecipientListsViewModel bulkMailingRecipientListsViewModel, SendTestQmailViewModel sendTestQmailViewModel)

        {
            this.newMailingViewModel = newMailingViewModel;
            this.loadMailingViewModel = loadMailingViewModel;
            this.bulkMailingRecipientListsViewModel = bulkMailingRecipientListsViewModel;
            this.sendTestQmailViewModel = sendTestQmailViewModel;
            
            // A CampaignID at or below zero makes BulkMailingViewModel fill itself from the
            // default template when its view loads; setting it also passes the id on to that view
            // model's Receivers.
            newMailingViewModel.CampaignID = -1;
            newMailingViewModel.UserFriendlyName = "Test User";
            newMailingViewModel.UserPhoneNumber = "12345678";
            newMailingViewModel.UserEmailAddress = "notreply@mailer.example";


            // A positive id makes this instance load that stored campaign and its recipients when
            // its view loads.
            loadMailingViewModel.CampaignID =16;

        }
        
        public IBaseViewModel ActiveViewModel
        {
            get
            {
                return activeView;
            }
            set
            {
                // Every assignment raises the guard notices, even when the same child is set
                // again.
                activeView = value;
                NotifyOfPropertyChange(() => ActiveViewModel);
                NotifyOfPropertyChange(() => CanRefresh);
                NotifyOfPropertyChange(() => CanSave);
            }
        }
       
        public string SearchText { get; set; }

        public bool CanRefresh
        {
            get
            {
                return ActiveViewModel != null;
            }
        }
        public bool CanSave
        {
            get
            {
                return ActiveViewModel != null;
            }
        }

        public override void Refresh()
        {
            // Screen's own Refresh runs first; a BulkMailingViewModel then reloads only if it has
            // unsaved changes and the user confirms.
            base.Refresh();
            (ActiveViewModel as IHandle<RefreshEvent>)?.Handle(new RefreshEvent(false, 12345));
        }

        public void Save()
        {
            (ActiveViewModel as IHandle<SaveEvent>)?.Handle(new SaveEvent());
        }

        public void SendTestQmail()
        {
            ActiveViewModel = sendTestQmailViewModel;
        }
        public void LoadCampaign()
        {
            ActiveViewModel = loadMailingViewModel;
        }
        public void CreateCampaign()
        {
            ActiveViewModel = newMailingViewModel;
        }
        public void CreateMailingList()
        {
            // The one recipient-list instance serves both actions; MailingID is set to -1 here and
            // to 1 in LoadMailingList before the swap.
            bulkMailingRecipientListsViewModel.MailingID = -1;
            ActiveViewModel = bulkMailingRecipientListsViewModel;
        }
        public void LoadMailingList()
        {
            bulkMailingRecipientListsViewModel.MailingID = 1;
            ActiveViewModel = bulkMailingRecipientListsViewModel;
        }

        /// <summary>
        /// SearchText is read when this runs; BulkMailingViewModel accepts TableSearchEvent but its
        /// handler is empty.
        /// </summary>
        public void Search()
        {
            (ActiveViewModel as IHandle<TableSearchEvent>)?.Handle(new TableSearchEvent(SearchText));

        }

        public void Search_KeyCommand(ActionExecutionContext aec)
        {
            // Only a Return key press runs Search; other keys and event args that are not
            // KeyEventArgs do nothing.
            if (aec.EventArgs is KeyEventArgs)
            {
                var args = aec.EventArgs as KeyEventArgs;

                if (args.Key == Key.Return)
                {
                    Search();
                }
            }
        }
    }
}
