/*
 * Drives a Caliburn.Micro dialog that schedules one event of a chosen type on each mobile in a
 * list. The constructor filters the support data's event types by the employee's function access.
 * Show stores the mobiles, preselects addons and active data cards when it gets exactly one
 * mobile, loads the open task ids of the first mobile's company, and then opens the window
 * modally. Ok builds a MobileEvent per mobile from the shared inputs, packs the type-specific
 * value into DataBlobAsInt, attaches the event, and saves every mobile through the mobile service,
 * detaching the events again if the save fails. NetworkOperatorSelectionChanged refills the addon
 * lists that match the selected event type.
 */
using AutoMapper;
using Caliburn.Micro;
using Mobiles.Contracts;
using Mobiles.Contracts.DTOs;
using Mobiles.Contracts.Enums;
using Mobiles.Dialogs;
using Mobiles.Dialogs.DialogResults;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Dynamic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using MessageBox = System.Windows.MessageBox;
using ApiClients.TaskAPI;
using Authentication;
using Events;
using Mobiles.Model;
using Mobiles.Presentation;
using Telerik.Windows.Controls;
using Translations;
using Win = System.Windows;
using System.Windows.Media.Imaging;

namespace Mobiles.ViewModels.Dialogs
{
    /// <summary>
    /// Subscribes itself to the event aggregator when constructed and publishes busy state changes
    /// through it.
    /// </summary>
    public class MobileEventViewModel : Screen
    {
        #region declerations

        private readonly IEventTypeRepository eventTypeRepository;

        private readonly IMobileService mobileService;
        private readonly IWindowManager windowManager;
        private readonly IEventAggregator eventHandler;
        private readonly ITaskClient taskClient;
        private readonly ITokenManager _tokenManager;
        private readonly IMobileDialog _dialog;
        /// <summary>
        /// Base pack URI for images in the Mobiles assembly; Show appends the icon file name to it.
        /// </summary>
        private string _imagePath = "pack://application:,,,/Mobiles;component/Dialogs/Images/";
        /// <summary>
        /// Holds every value of the VoicemailType enum, built once per instance and exposed through
        /// VoicemailTypes.
        /// </summary>
        private List<VoicemailType> voicemailTypes = Enum.GetValues(typeof(VoicemailType)).Cast<VoicemailType>().ToList();
        /// <summary>
        /// Result object created in the constructor and handed back by Show.
        /// </summary>
        private MobileEventResult data;
        private List<Mobile> mobiles;
        private List<ErrorDTO> errors;
        private Mobile mobile;
        private SubscriptionAddonMobileDTO firstaddon;
        private MobileSupportData supportData;
        private int? taskId;
        private string note;
        private string scheduledBy;
        private EventTypeWithDescription selectedEventType;
        private SubscriptionAddonMobileDTO selectedAddon;
        private int? selectedSpeedStopSocID;
        private bool showBusyIndicator = false;
        private List<MobileCardDTO> activDataCards;
        private MobileCardDTO selectedDataCard;
        private VoicemailType selectedVoivemailType;
        private string newCallLimit;
        private List<SubscriptionAddonDTO> subscriptionAddons;
        private SubscriptionAddonDTO selectedSubscriptionAddon;

        public ObservableCollection<Change> Changes { get; set; } = new ObservableCollection<Change>();
        private List<EventTypeWithDescription> eventTypesWithDesc = new List<EventTypeWithDescription>();

        public List<string> eventTypeDescriptions = new List<string>();
        private DateTime date = DateTime.Now;
        /// <summary>
        /// Ok uses this as the ExecutionDate of every event it builds; it starts at the UTC time
        /// this view model was created.
        /// </summary>
        private DateTime utcDate = DateTime.UtcNow;
        private DateTime currentDate = DateTime.Now;
        private Theme telerikTheme = null;
        private MobileEvent newEvent = null;
        /// <summary>
        /// Filled by Show through GetTasks, and it must be loaded before Ok runs because Ok calls
        /// Contains on it.
        /// </summary>
        private List<int?> companyTasksIDs = null;
        private List<SubscriptionAddonMobileDTO> mobileAddons = new List<SubscriptionAddonMobileDTO>();
        private int? newAbbType = null;

        #endregion

        /// <summary>
        /// After registering with the aggregator, the constructor scans the support data's event
        /// types. The OK flag turns true as soon as the employee may use any type, even one hidden
        /// from the planner. Only types that are both accessible and visible in the event planner
        /// are offered. The first offered type is preselected, or null when none qualify, and in
        /// that case Ok does nothing.
        /// </summary>
        public MobileEventViewModel(MobileSupportData supportData, IEventAggregator eventAggregator, ITaskClient taskClient, IMobileDialog dialog, IWindowManager windowManager, IMobileService mobileService, ITokenManager tokenManager, IEventTypeRepository eventTypeRepository)
        {
            this.eventTypeRepository = eventTypeRepository;
            _tokenManager = tokenManager;
            this.windowManager = windowManager;
            this.mobileService = mobileService;
            this.taskClient = taskClient;
            this.supportData = supportData;
            _dialog = dialog;
            eventHandler = eventAggregator;
            eventHandler.Subscribe(this);
            data = new MobileEventResult();
            okButtonActiv = false;

            foreach (var item in supportData.MobileEventTypes)
            {
                if (tokenManager.ValidateEmployeeAccessToFunction(item.FunctionId))
                {
                    if (!okButtonActiv)
                    {
                        okButtonActiv = true;
                    }
                    if (item.VisibilityInEventPlanner)
                    {
                        EventTypesWithDesc.Add(new EventTypeWithDescription()
                        {
                            EventTypeID = (int)item.Id,
                            EventTypeDescription = item.Name,
                            Type = item
                        });
                    }
                }
            }
            SelectedEventType = EventTypesWithDesc.FirstOrDefault();
        }
        public List<EventTypeWithDescription> EventTypesWithDesc
        {
            get
            {
                return eventTypesWithDesc;
            }
            set
            {
                eventTypesWithDesc = value;
                NotifyOfPropertyChange(() => EventTypesWithDesc);
            }
        }
        /// <summary>
        /// The shown code sets this only in the constructor; it is true when at least one event
        /// type passes the function access check.
        /// </summary>
        public bool okButtonActiv{ get; set; }
        public List<Mobile> Mobiles
        {
            get
            {
                return mobiles;
            }
            set
            {
                mobiles = value;
                NotifyOfPropertyChange(() => Mobiles);
            }
        }

        public Mobile Mobile
        {
            get { return mobile; }
            set
            {
                mobile = value;
                NotifyOfPropertyChange(() => Mobile);
            }
        }

        public SubscriptionAddonMobileDTO FirstAddon
        {
            get { return firstaddon; }
            set
            {
                firstaddon = value;
                NotifyOfPropertyChange(() => FirstAddon);
            }
        }

        public MobileSupportData SupportData
        {
            get { return supportData; }
            set
            {
                supportData = value;

                // These calls go through the mobile field, so Mobile must already be set before
                // SupportData is assigned; they recompute the mobile's roaming flag, monthly fee
                // and speed stop after the swap.
                mobile.UpdateRoamingAllowed(null, null);
                mobile.CalculateMonthlyFee();
                mobile.UpdateSpeedStop();

                NotifyOfPropertyChange(() => SupportData);
            }
        }
        public int? TaskId
        {
            get { return taskId; }
            set
            {
                taskId = value;
                NotifyOfPropertyChange(() => TaskId);
            }
        }
        public string Note
        {
            get { return note; }
            set
            {
                note = value;
                NotifyOfPropertyChange(() => Note);
            }
        }
        public DateTime Date
        {
            get { return date; }
            set
            {
                date = value;
                NotifyOfPropertyChange(() => Date);
            }
        }
        public DateTime UtcDate
        {
            get { return utcDate; }
            set
            {
                utcDate = value;
                NotifyOfPropertyChange(() => UtcDate);
            }
        }
        public DateTime CurrentDate
        {
            get { return currentDate; }
            set
            {
                currentDate = value;
                NotifyOfPropertyChange(() => CurrentDate);
            }
        }
        public string ScheduledBy
        {
            get { return scheduledBy; }
            set
            {
                scheduledBy = value;
                NotifyOfPropertyChange(() => ScheduledBy);
            }
        }

        public EventTypeWithDescription SelectedEventType
        {
            get { return this.selectedEventType; }
            set
            {
                this.selectedEventType = value;
                NotifyOfPropertyChange(() => SelectedEventType);
            }
        }

        public List<string> EventTypeDescriptions
        {
            get { return this.eventTypeDescriptions; }
        }

        public List<ErrorDTO> Errors
        {
            get { return errors; }
            set
            {
                errors = value;
                NotifyOfPropertyChange(() => Errors);
            }
        }
        
        public bool ShowBusyIndicator
        {
            get => showBusyIndicator;
            set
            {
                // An equal value returns early, so BusyStateChangedEvent is published only on a
                // real change and never twice in a row for the same state.
                if (showBusyIndicator == value) return;

                showBusyIndicator = value;
                NotifyOfPropertyChange(() => ShowBusyIndicator);
                eventHandler.PublishOnUIThreadAsync(new BusyStateChangedEvent(showBusyIndicator));
            }
        }
        public Theme TelerikTheme
        {
            get { return telerikTheme; }
            set
            {
                telerikTheme = value;
                NotifyOfPropertyChange(() => TelerikTheme);
            }
        }

        public MobileEvent NewEvent
        {
            get { return newEvent; }
            set
            {
                newEvent = value;
                NotifyOfPropertyChange(() => NewEvent);
            }
        }

        public List<int?> CompanyTasksIDs
        {
            get { return companyTasksIDs; }
            set
            {
                companyTasksIDs = value;
                NotifyOfPropertyChange(() => CompanyTasksIDs);
            }
        }

        public List<SubscriptionAddonMobileDTO> MobileAddons
        {
            get { return mobileAddons; }
            set
            {
                mobileAddons = value;
                NotifyOfPropertyChange(() => MobileAddons);
            }
        }

        public SubscriptionAddonMobileDTO SelectedAddon
        {
            get { return selectedAddon; }
            set
            {
                selectedAddon = value;
                NotifyOfPropertyChange(() => SelectedAddon);
            }
        }

        public int? NewAbbType
        {
            get { return newAbbType; }
            set
            {
                newAbbType = value;
                NotifyOfPropertyChange(() => NewAbbType);
            }
        }

        public int? SelectedSpeedStopSocID
        {
            get { return selectedSpeedStopSocID; }
            set
            {
                selectedSpeedStopSocID = value;
                NotifyOfPropertyChange(() => SelectedSpeedStopSocID);
            }
        }

        public List<MobileCardDTO> ActivDataCards
        {
            get { return activDataCards; }
            set
            {
                activDataCards = value;
                NotifyOfPropertyChange(() => activDataCards);
            }
        }

        public MobileCardDTO SelectedDataCard
        {
            get { return selectedDataCard; }
            set
            {
                selectedDataCard = value;
                NotifyOfPropertyChange(() => selectedDataCard);
            }
        }

        public VoicemailType SelectedVoicemailType
        {
            get { return selectedVoivemailType; }
            set
            {
                selectedVoivemailType = value;
                NotifyOfPropertyChange(() => selectedVoivemailType);
            }
        }

        public string NewCallLimit
        {
            get { return newCallLimit; }
            set
            {
                newCallLimit = value;
                NotifyOfPropertyChange(() => newCallLimit);
            }
        }

        public List<SubscriptionAddonDTO> SubscriptionAddons
        {
            get { return subscriptionAddons; }
            set
            {
                subscriptionAddons = value;
                NotifyOfPropertyChange(() => SubscriptionAddons);
            }
        }

        public SubscriptionAddonDTO SelectedSubscriptionAddon
        {
            get { return selectedSubscriptionAddon; }
            set
            {
                selectedSubscriptionAddon = value;
                NotifyOfPropertyChange(() => SelectedSubscriptionAddon);
            }
        }

        public List<VoicemailType> VoicemailTypes
        {
            get => voicemailTypes;
            set => voicemailTypes = value;
        }
        /// <summary>
        /// Builds one event per mobile from the shared dialog input, attaches it to each mobile,
        /// then saves. Only the last event built stays in NewEvent, so Cancel acts on that event
        /// alone.
        /// </summary>
        public async void Ok()
        {
            // With no selected type, nothing is built and the busy indicator is never raised.
            if (SelectedEventType == null)
            {
                return;
            }
            ShowBusyIndicator = true;

            // A TaskId that is not among the company's open tasks is looked up directly, and
            // Convert.ToInt32 turns a null TaskId into 0. If no task comes back, TaskId is reset
            // to 0, so every event built in this call gets 0.
            if (!CompanyTasksIDs.Contains(TaskId))
            {

                ErpService.Contracts.DTO.TaskDTO task = await taskClient.GetTaskById(Convert.ToInt32(TaskId));

                if (task == null)
                {
                    TaskId = 0;
                }
            }

            // Records each mobile with the event attached to it, so that a failed save can detach
            // exactly these events and no others.
            var addedEvents = new List<KeyValuePair<Mobile, MobileEvent>>();
            foreach (Mobile mob in Mobiles)
            {
                NewEvent = new MobileEvent
                {
                    TaskId = TaskId,
                    Note = Note,
                    ExecutionDate = UtcDate,
                    HandledDate = null,
                    Attempts = 0,
                    MobileId = mob.Id,
                    EventType = (MobileEventType)SelectedEventType.Type.Id,
                    ScheduledBy = ScheduledBy,
                    JustAdded = true,
                    Status = MobileEventStatus.Scheduled,
                    Created = DateTime.UtcNow,
                    DataBlob = null,
                    RatingLockSkip = false
                };

                // This chain stores the one type-specific value in DataBlobAsInt. Depending on the
                // type, that value is an addon id, a new subscription type, a speed stop id, a
                // data card id, a call limit, or an addon's Addon id.
                if (NewEvent.EventType == MobileEventType.MobilePackage)
                {
                    // The check reads the preselected Mobile and SelectedAddon rather than the
                    // loop's mobile, so the same addon id is written for every mobile. Returning
                    // clears the busy indicator and leaves the dialog open for correction.
                    if (Mobile?.SubscriptionAddons.FirstOrDefault() == null || SelectedAddon == null)
                    {
                        ShowErrorMessageDialog(new List<ErrorDTO>() { new ErrorDTO() { PropertyName = "SubscriptionAddons", Message = Translation.GetTranslation("Choose which addon to remove!") } });
                        ShowBusyIndicator = false;
                        return;
                    }
                    NewEvent.DataBlobAsInt = SelectedAddon.Id;
                }
                else if (NewEvent.EventType == MobileEventType.SubscriptionChange)
                {
                    NewEvent.DataBlobAsInt = NewAbbType;
                }
                else if (NewEvent.EventType == MobileEventType.MobileSpeedStopToggle)
                {
                    NewEvent.DataBlobAsInt = SelectedSpeedStopSocID;
                }
                else if (NewEvent.EventType == MobileEventType.FixSubscriptionPriceAddonRemoval)
                {
                    // Show fills the active data cards only for a single mobile, so a selection is
                    // expected to come from that list.
                    if (SelectedDataCard == null)
                    {
                        ShowErrorMessageDialog(new List<ErrorDTO>() { new ErrorDTO() { PropertyName = "ActivDataCards", Message = Translation.GetTranslation("Choose a data card!") } });
                        ShowBusyIndicator = false;
                        return;
                    }
                    NewEvent.DataBlobAsInt = SelectedDataCard.Id;
                }
                else if (NewEvent.EventType == MobileEventType.ChangeCallLimitOnMobile)
                {
                    // A blank or whitespace call limit is stored as null. Any other text must
                    // parse as an int, or an error is shown.
                    if (string.IsNullOrEmpty(NewCallLimit) || string.IsNullOrWhiteSpace(NewCallLimit))
                    {
                        NewEvent.DataBlobAsInt = null;
                    }
                    else
                    {
                        // For example, "150" stores 150, while "15a" fails TryParse and shows the
                        // error instead.
                        if (!int.TryParse(NewCallLimit, out int callLimit))
                        {
                            ShowErrorMessageDialog(new List<ErrorDTO>() { new ErrorDTO() { PropertyName = "NewCallLimit", Message = Translation.GetTranslation("The call limit must be a number!") } });
                            ShowBusyIndicator = false;
                            return;
                        }
                        NewEvent.DataBlobAsInt = callLimit;
                    }

                }
                else if (NewEvent.EventType == MobileEventType.MobilePackageAddition)
                {
                    if (SelectedSubscriptionAddon == null)
                    {
                        ShowBusyIndicator = false;
                        ShowErrorMessageDialog(new List<ErrorDTO>() { new ErrorDTO() { PropertyName = "SubscriptionAddons", Message = Translation.GetTranslation("Choose which addon to add!") } });
                        return;
                    }
                    // SelectedSubscriptionAddon is non-null here, but its Addon may be null, and
                    // in that case null is stored.
                    NewEvent.DataBlobAsInt = SelectedSubscriptionAddon?.Addon?.Id;
                }

                // The mobile-level speed stop is checked first, so a mobile with both kinds gets
                // only the mobile message. The boxes are modal and can appear once for each
                // matching mobile during the loop.
                if (NewEvent.EventType == MobileEventType.SubscriptionChange)
                {
                    if (mob.HasSpeedStopOnMobile)
                    {
                        System.Windows.MessageBox.Show(Translation.GetTranslation("Remember to check the speed stop that is set on the mobile."), Translation.GetTranslation("Speedstop on") + " " + mob.MobileNumber, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    }
                    else if (mob.HasSpeedStopOnProfile)
                    {
                        System.Windows.MessageBox.Show(Translation.GetTranslation("Remember to check the speed stop which is set on the profile."), Translation.GetTranslation("Speedstop on") + " " + mob.MobileNumber, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    }
                }
                // This case sits outside the chain above and stores the enum's numeric value.
                if (NewEvent.EventType == MobileEventType.ChangeVoicemailType)
                {
                    NewEvent.DataBlobAsInt = (int)SelectedVoicemailType;
                }

                // The event is attached to the mobile before saving, so the save below sends it as
                // part of that mobile.
                mob.AddEvent(NewEvent);
                addedEvents.Add(new KeyValuePair<Mobile, MobileEvent>(mob, NewEvent));
            }
            // All mobiles are saved together in one call after the loop has attached their events.
            ResponseDTO<List<Mobile>> updateRes = await mobileService.UpdateMobiles(Mobiles);
            if (!updateRes.Success)
            {
                // Errors are shown in order of precedence: grouped errors as returned, then a flat
                // error list wrapped under one translated heading, then a generic message.
                if (updateRes.GroupedErrors != null)
                {
                    _dialog.ShowErrorsDialog(updateRes.GroupedErrors, Translation.GetTranslation("Error"));
                }
                else if (updateRes.Errors != null)
                {
                    Dictionary<string, List<ErrorDTO>> errorMessages = new Dictionary<string, List<ErrorDTO>>();
                    errorMessages.Add(Translation.GetTranslation("Error"), updateRes.Errors);
                    _dialog.ShowErrorsDialog(errorMessages, Translation.GetTranslation("Error"));
                }
                else
                {
                    System.Windows.MessageBox.Show(Translation.GetTranslation("An error occurred."));
                }

                // Every event built in this call is removed from the mobile it was added to.
                foreach (var added in addedEvents)
                    added.Key.RemoveEvent(added.Value);

                ShowBusyIndicator = false;
            }
            else
            {
                // On success the busy indicator is cleared before the window closes; on failure
                // the window stays open with the events detached.
                ShowBusyIndicator = false;
                TryClose();
            }
        }

        /// <summary>
        /// Detaches NewEvent, the last event Ok built, from the preselected Mobile and then closes.
        /// If no event was built, only the close happens.
        /// </summary>
        public void Cancel()
        {
            if (NewEvent != null)
            {
                Mobile?.RemoveEvent(NewEvent);
            }
            TryClose();
        }


        /// <summary>
        /// Joins the messages with line breaks, putting none before the first. For example,
        /// messages "A" and "B" give "A", a newline, then "B".
        /// </summary>
        private void ShowErrorMessageDialog(List<ErrorDTO> errors)
        {
            string message = "";
            foreach (var error in errors)
            {
                if (message != "")
                {
                    message += Environment.NewLine;
                }
                message += error.Message;
            }

            MessageBox.Show(message);
        }

        /// <summary>
        /// Takes the company from the first mobile, so Mobiles must hold at least one entry. A null
        /// task list from the client yields an empty list, and the ids keep the order the client
        /// returns them in.
        /// </summary>
        public async Task<List<int?>> GetTasks()
        {
            List<int?> taskIdList = new List<int?>();
            int companyId = Mobiles.FirstOrDefault().Company;
            var taskList = await taskClient.GetOpenTasksByCompany(companyId);
            if (taskList != null)
            {
                foreach (var one in taskList)
                {
                    taskIdList.Add(one.ID);
                }
            }
            return taskIdList;
        }

        /// <summary>
        /// A null selection does nothing. Type id 2 lists the mobile's own addons and selects the
        /// first one. Type id 57 takes the first WL subscription whose AbbType matches the mobile's
        /// and offers its addons with the first preselected. Without a Mobile, both branches fall
        /// back to empty lists.
        /// </summary>
        public void NetworkOperatorSelectionChanged(RadComboBox combobox, Win.Controls.SelectionChangedEventArgs e)
        {
            if (SelectedEventType == null)
            {
            }
            else if (SelectedEventType.Type.Id.Value == 2)//Change mobile package
            {
                MobileAddons = Mobile?.SubscriptionAddons ?? new List<SubscriptionAddonMobileDTO>();
                if (MobileAddons.Any())
                {
                    SelectedAddon = MobileAddons.FirstOrDefault();
                }
            }
            else if (SelectedEventType.Type.Id.Value == 57)//Add Mobile package
            {
                // The Mobile null check sits inside the predicate, so with no Mobile no
                // subscription matches and subs is null.
                SubscriptionDTO subs = SupportData.WLSubscriptions.Where(x => Mobile != null && x.AbbType == Mobile.AbbType)
                    .FirstOrDefault();

                SubscriptionAddons = subs?.Addons ?? new List<SubscriptionAddonDTO>();

                SelectedSubscriptionAddon = SubscriptionAddons.FirstOrDefault();

            }
        }

        /// <summary>
        /// A call with a single mobile preselects the first addon and keeps only data cards that
        /// are activated and not closed. These are written to fields directly, so no change
        /// notifications fire for them. Open tasks are loaded before the modal window opens, which
        /// Ok relies on.
        /// </summary>
        public async Task<DialogResult<MobileEventResult>> Show(List<Mobile> mobiles, string title = null)
        {
            if (mobiles.Count == 1)
            {
                mobile = mobiles.First();
                MobileAddons = Mobile.SubscriptionAddons;
                if (MobileAddons.Any())
                {
                    SelectedAddon = mobileAddons.FirstOrDefault();
                }

                // A card counts as active when it is a data card with an Activated value and no
                // Closed value.
                activDataCards = Mobile.Cards.Where(x => x.Type == CardType.DataCard && x.Activated != null && x.Closed == null).ToList();
            }

            this.mobiles = mobiles;
            companyTasksIDs = await GetTasks();

            dynamic settings = new ExpandoObject();
            settings.WindowStyle = System.Windows.WindowStyle.ThreeDBorderWindow;
            settings.ShowInTaskbar = true;
            // The fallback applies when translating the given title yields null.
            settings.Title = Translation.GetTranslation(title) ?? Translation.GetTranslation("New Event");
            settings.WindowState = System.Windows.WindowState.Normal;
            settings.ResizeMode = System.Windows.ResizeMode.NoResize;
            settings.Icon = new BitmapImage(new Uri(_imagePath + "Phone_16x.png"));
            settings.MinWidth = 300;

            // ShowDialog is modal, so Show continues only after the window closes through Ok,
            // Cancel or the frame.
            this.windowManager.ShowDialog(this, null, settings);

            // The result always reports DialogResult.None and carries the data instance created in
            // the constructor.
            return new DialogResult<MobileEventResult>(Win.Forms.DialogResult.None, data);
        }

        /// <summary>
        /// Pairs an event type DTO with its id and name for the type selector; the constructor
        /// fills these from the support data.
        /// </summary>
        public class EventTypeWithDescription
        {
            public int EventTypeID { get; set; }
            public string EventTypeDescription { get; set; }

            public MobileEventTypesDTO Type { get; set; }
        }
    }
}
