/*
 * Holds the editable fields of a bulk email campaign for a Caliburn.Micro screen: name, body,
 * sender, subject, task group and the create-task flag. Each of these setters ignores an unchanged
 * value. Otherwise it stores the value, raises a property notification and sets HasChanges, so
 * HasChanges goes true on the first real edit. SetCampaign fills the fields through those setters,
 * and the task group list is fetched when the view loads. Theme and busy state travel through the
 * shared event aggregator.
 */
using ApiClients.TaskAPI;
using Architecture.Contracts;
using Caliburn.Micro;
using ErpService.Contracts.DTO;
using Events;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Telerik.Windows.Controls;

namespace BulkMailing.ViewModels
{
    public class BulkMailContentViewModel : Screen, IHandle<ThemeChangedEvent>
    {
        private readonly IEventAggregator eventHandler;
        private readonly ITaskClient taskClient;
        private readonly IUser user;
        public BulkMailContentViewModel(IEventAggregator eventAggregator, ITaskClient taskClient, IUser user, StandardTextViewModel standardTextViewModel)
        {
            this.eventHandler = eventAggregator;
            // Subscribing registers this instance with the aggregator, which is how Handle
            // receives ThemeChangedEvent messages.
            this.eventHandler.Subscribe(this);
            this.taskClient = taskClient;
            this.user = user;
            StandardTextViewModel = standardTextViewModel;
        }

        public StandardTextViewModel StandardTextViewModel { get; }

        private string? campaignName;
        private string? campaignContent;
        private string? emailSubject;
        private string? emailFrom;
        private int taskGroupID;
        private bool createTask;
        private int campaignID;
        private bool hasChanges;

        ObservableCollection<TaskGroupDTO> taskGroups = new ObservableCollection<TaskGroupDTO>();
        /// <summary>
        /// async void: an exception from GetTaskGroups is caught here and shown to the user. The
        /// collection is refilled in place, so bindings to TaskGroups stay valid.
        /// </summary>
        protected override async void OnViewLoaded(object view)
        {
            base.OnViewLoaded(view);
            try
            {
                List<TaskGroupDTO>? taskGroupList = await taskClient.GetTaskGroups();
                // Clearing only after the await returns means the old items stay visible while the
                // request is running.
                taskGroups.Clear();
                // A null result leaves the collection empty; items are added one at a time, so
                // each addition raises its own collection change.
                taskGroupList?.ToList().ForEach(x => taskGroups.Add(x));
            }
            catch (Exception ex)
            {
                // A failed call leaves the list as it was.
                System.Windows.MessageBox.Show($"Could not load task groups: {ex.Message}", "Load task groups", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
            }
        }
        
        public string? CampaignName 
        {
            get => campaignName;
            set
            {
                if (campaignName != value)
                {
                    campaignName = value;
                    NotifyOfPropertyChange(() => CampaignName);
                    // Setting HasChanges here is what marks the campaign as edited; the same
                    // pattern repeats in every other campaign field setter.
                    HasChanges = true;
                }
            } 
        }

        public string? CampaignMailContent
        {
            get { 
                return campaignContent; 
            }
            set {
                if (campaignContent != value)
                {
                    campaignContent = value;
                    NotifyOfPropertyChange(() => CampaignMailContent);
                    HasChanges = true;
                }
            }
        }
        public string? EmailFrom
        {
            get => emailFrom;
            set
            {
                if (emailFrom != value)
                {
                    emailFrom = value;
                    NotifyOfPropertyChange(() => EmailFrom);
                    HasChanges = true;
                }
            }
        }

        /// <summary>
        /// Each assignment goes through the property setter, so any field that differs from its
        /// current value raises a notification and sets HasChanges; loading a campaign with a
        /// non-empty name into a fresh screen therefore leaves HasChanges true.
        /// </summary>
        internal void SetCampaign(BulkEmailCampaignDTO campaign)
        {
            CampaignName = campaign.Name;
            CampaignMailContent = campaign.EmailBody;
            EmailFrom = campaign.EmailFrom;
            EmailSubject = campaign.EmailSubject;
            SelectedTaskGroupID = campaign.TaskGroupID;
            CreateTask = campaign.CreateTask;
        }

        public string? EmailSubject
        {
            get => emailSubject;
            set
            {
                if (emailSubject != value)
                {
                    emailSubject = value;
                    NotifyOfPropertyChange(() => EmailSubject);
                    HasChanges = true;
                }
            }
        }
    
        /// <summary>
        /// Compared by value as an int, so selecting the same group again leaves HasChanges
        /// untouched.
        /// </summary>
        public int SelectedTaskGroupID
        {
            get => taskGroupID;
            set {
                if(taskGroupID != value)
                {
                    taskGroupID = value;
                    NotifyOfPropertyChange(() => SelectedTaskGroupID);
                    HasChanges = true;
                }
            }
        }
        public bool CreateTask { 
            get => createTask;
            set {
                if (createTask != value)
                {
                    createTask = value;
                    NotifyOfPropertyChange(() => CreateTask);
                    HasChanges = true;
                }
            } 
        }

        /// <summary>
        /// Unlike the campaign fields, ID raises only its own notification and leaves HasChanges as
        /// it is.
        /// </summary>
        public int ID { get => campaignID; set {
            if(campaignID != value)
                {
                    campaignID = value;
                    NotifyOfPropertyChange(() => ID);
                }
            } 
        }

        private bool showBusyIndicator = false;

        public ObservableCollection<TaskGroupDTO> TaskGroups { get { return this.taskGroups; }
            set {
            }
        }

        public bool ShowBusyIndicator
        {
            get { return showBusyIndicator; }
            set
            {
                // Returning early on an equal value means the busy event is published only on a
                // real transition, such as false to true, and not for repeated sets of the same
                // value.
                if (showBusyIndicator == value) return;
                showBusyIndicator = value;
                NotifyOfPropertyChange(() => ShowBusyIndicator);
                // Other listeners on the aggregator learn of the busy state through
                // BusyStateChangedEvent, which is published on the UI thread.
                eventHandler.PublishOnUIThreadAsync(new BusyStateChangedEvent(showBusyIndicator));
            }
        }

        /// <summary>
        /// The field starts as null, so TelerikTheme returns null until Handle assigns a theme.
        /// </summary>
        private Theme telerikTheme = null!;
        public Theme TelerikTheme
        {
            get
            {
                return telerikTheme;
            }
            set
            {
                if (telerikTheme == value) return;
                telerikTheme = value;
                NotifyOfPropertyChange(() => TelerikTheme);
            }
        }

        public void Handle(ThemeChangedEvent message)
        {
            // Blank or whitespace names are ignored; otherwise ThemeManager.FromName resolves the
            // name, and the theme is assigned only when it resolved and differs from the current
            // one.
            if (!string.IsNullOrWhiteSpace(message.TelerikThemeName))
            {
                Theme changedTheme = ThemeManager.FromName(message.TelerikThemeName);
                if ((changedTheme != null) && (changedTheme != TelerikTheme))
                {
                    TelerikTheme = changedTheme;
                }
            }
        }

        public void KeyCommand(ActionExecutionContext aec)
        {
            if (aec.EventArgs is KeyEventArgs)
            {
                KeyEventArgs? keyArgs = aec.EventArgs as KeyEventArgs;
                // The bitwise test accepts Ctrl together with other modifiers, so Ctrl+Shift+S
                // also qualifies.
                if ((keyArgs!.Key == Key.S) && ((keyArgs.KeyboardDevice.Modifiers & ModifierKeys.Control) == ModifierKeys.Control))
                {
                    // The value of ActionSave is not changed; the notification only makes bindings
                    // on ActionSave read it again on each Ctrl+S.
                    NotifyOfPropertyChange(() => ActionSave);
                }
            }
        }

        /// <summary>
        /// Plain auto-property: assigning it raises no notification, and only KeyCommand announces
        /// it.
        /// </summary>
        public bool ActionSave { get; set; }

        /// <summary>
        /// Every assignment raises a notification, so bindings reflect both changed and clean states.
        /// </summary>
        public bool HasChanges 
        { 
            get=> hasChanges;

            set
            {
                hasChanges = value;
                NotifyOfPropertyChange(() => HasChanges);
            }
        }
    }
}
