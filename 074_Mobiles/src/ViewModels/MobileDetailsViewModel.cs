/*
 * Backs an editing screen for one mobile subscription. It holds the Presentation.Mobile being
 * edited with its MobileSupportData and reacts to grid, combobox, textbox and button events from
 * the view. It checks user input with message boxes and hands saves, card activations, eSIM
 * assignments and network profile changes to IMobileService and ISimCardRepository. Number choices
 * are looked up through NumberCentral dialogs and the number client before they are accepted.
 * Mobile has to be assigned before SupportData, because the SupportData setter works on the
 * mobile. Several UI steps come in pairs that share a field: selection change then drop-down
 * close, begin then end of a cell edit, and marking a grid row then deleting it.
 */
using ApiClients.NumberCentralAPI;
using Authentication;
using Caliburn.Micro;
using Microsoft.Extensions.Configuration;
using Mobiles.Contracts.DTOs;
using CompanyDTO = Mobiles.Contracts.DTOs.CompanyDTO;
using Mobiles.Contracts.Enums;
using Mobiles.Dialogs;
using Mobiles.Dialogs.DialogResults;
using Mobiles.Model;
using Mobiles.Presentation;
using NumberCentral.Contracts.DTO;
using NumberCentral.Dialogs;
using NumberCentral.Dialogs.DialogResults;
using Serilog;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.AutoSuggestBox;
using Telerik.Windows.Data;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Controls.GridView;
using WpfControls.Layout;
using WpfControls.Models;
using Events;
using MessageBox = System.Windows.MessageBox;

namespace Mobiles.ViewModels
{
    /// <summary>
    /// Receives save, active-company, theme and language events through IHandle; the subscription
    /// is made in the constructor and undone in TryClose.
    /// </summary>
    public class MobileDetailsViewModel : Screen, 
        IHandle<SaveEvent>, 
        IHandle<ShowOnlyActiveCompaniesEvent>,
        IHandle<ThemeChangedEvent>,
        IHandle<LanguageChanged>

    {
        private readonly IMobileService mobileService;
        /// <summary>
        /// Used both to receive the handled events and to publish ChangedEvent,
        /// BusyStateChangedEvent, SaveDoneEvent and OpenTaskEvent.
        /// </summary>
        private readonly IEventAggregator eventHandler;
        private readonly IMobileDialog _dialog;
        private readonly INumberCentralDialog _numberDialog;
        private readonly ITokenManager _tokenManager;
        private readonly ISimCardRepository cardRepository;
        private readonly ILogger _logger;
        private readonly IConfiguration configuration;
        /// <summary>
        /// Supplies new mobile templates per company and operator; NetworkOperatorSelectionChanged
        /// takes the addon list from them.
        /// </summary>
        private readonly IPresentationDataConverter<Presentation.Mobile> mobileDataPresentation;
        /// <summary>
        /// Queried by CheckAndPromptMsisdnAcceptance for the status of a number before it is
        /// accepted.
        /// </summary>
        private readonly INumberCentralClient numberClient;

        private Presentation.Mobile mobile;
        private Presentation.MobileSupportData supportData;

        private bool showBusyIndicator = false;
        /// <summary>
        /// Nullable order ids offered as invoice orders; SetOrderList rebuilds it whenever
        /// SupportData is assigned.
        /// </summary>
        private List<int?> orders = new List<int?>();
        private List<CompanyDTO> filteredInvoiceCompanies;
        /// <summary>
        /// MSISDN of each card as it was when an edit of its MSISDN cell began, keyed by card Id,
        /// so EditEndedCardList can restore it when the new number is refused. Entries are
        /// overwritten, never removed.
        /// </summary>
        private Dictionary<int, string> _cardNumbers = new Dictionary<int, string>();
        /// <summary>
        /// True while the current cell of the active card grid is in the Closed column;
        /// RemoveClosedCard acts only then.
        /// </summary>
        private bool selectedClosed = false;
        private MobileCard selectedCard;
        private List<ErrorDTO> errors;
        private bool isCreating;
        private List<SpeedStopDTO> filteredSpeedStopInclusions;
        private List<CardTypeText> cardTypeTexts;
        private List<EventTypeText> eventTypeTexts;
        private List<ProfileTypeText> profileTypeTexts;
        private List<NPStatusText> nPStatusTexts;
        private List<PortingTypeText> portingTypeTexts;
        private List<string> countries = new List<string>();
        /// <summary>
        /// Filled in the background by ReservedSims; while it stays empty, each read of that
        /// property starts another load.
        /// </summary>
        private List<CompanySIMCardBackupDTO> reservedSims = new List<CompanySIMCardBackupDTO>();
        private string ipNumber;
        private string publicIpNumber;
        private MobileCard selectedActiveCard;
        private MobileCard selectedReplacementCard;
        private MobileSmartWatch selectedSmartWatch;
        private string groupPinPukHeader;
        private PortingStatus selectedPorting;
        private decimal roamingLimit;
        private SubscriptionAddonMobile addonToDelete;
        private ProfileMobile mobileProfileToDelete;
        /// <summary>
        /// Extensions that SetExtension replaces when the voicemail type is SYSAZA; each number
        /// appears in three written forms.
        /// </summary>
        private readonly List<string> OperatorSysazaVoicemailNumbers = new List<string>(){ "51100147", "004551100147", "+4551100147", "30808030", "004530808030", "+4530808030" };
        /// <summary>
        /// Only the first entry is used, as the replacement extension in SetExtension.
        /// </summary>
        private readonly List<string> ZalmenixVoicemailNumbers = new List<string>(){ "30906060", "004530906060", "+4530906060" };
       

        private Telerik.Windows.Controls.Theme telerikTheme = null;
        private bool showPortingDetails = false;
        private MobileNetworkDetailDTO networkDetail = null;
        private MobileNetworkDetailDataUsageDTO selectedDataUsage = null;
        private NetworkServiceDTO networkService = null;
        private Dictionary<int, string> hlrapns = new Dictionary<int, string>();
        private Dictionary<int, string> hssapns = new Dictionary<int, string>();
        /// <summary>
        /// Keys into HlrAPNs and HssAPNs; 0 is the value before GetNetworkDetails selects the
        /// current APN.
        /// </summary>
        private int selectedHLRApn = 0;
        private int selectedHssApn = 0;
        private Dictionary<int, string> ocamels = new Dictionary<int, string>();
        private Dictionary<int, string> tcamels = new Dictionary<int, string>();
        /// <summary>
        /// Keys into TerminatingCamels and OriginatingCamels, set from the mobile's services for
        /// LorvaNo mobiles and sent by UpdateNetworkDetails.
        /// </summary>
        private int selectedTerminatingCamel = 0;
        private int selectedOriginatingCamel = 0;
        private bool showNetworkServices = false;
        private bool networkDetailsLoaded = false;
        /// <summary>
        /// Id of the invoice company shown before the user's first change in this view; 0 means it
        /// has not been captured yet.
        /// </summary>
        private int originalInvoiceCompanyId = 0;
        /// <summary>
        /// Once the user agrees to copy an invoice company's address, every later focus loss on the
        /// combobox asks again, even for the original company.
        /// </summary>
        private bool changedAddressByUserDecision = false;

        /// <summary>
        /// Removed and added subscriptions from the last selection change, kept for
        /// SubscriptionDropDownClosed and cleared there on every exit path.
        /// </summary>
        private SubscriptionDTO oldSubscription = null;
        private SubscriptionDTO newSubscription = null;
        /// <summary>
        /// Keeps the speed-stop reminder to one showing for the lifetime of this view model.
        /// </summary>
        private bool checkSpeedStopMessageHasBeenShown = false;

        /// <summary>
        /// High-speed number present when its textbox was entered, so leaving the box without a
        /// change skips the lookup.
        /// </summary>
        private string highSpeedNumberOnEnterTextBox = null;

        private bool callerIdIsValid = true;
        /// <summary>
        /// Accepts only 1 to 25 ASCII digits; the anchors require the whole text to match.
        /// </summary>
        private Regex numberrx = new Regex("^[0-9]{1,25}$");

        /// <summary>
        /// Takes all collaborators by injection and subscribes to the event aggregator at once, so
        /// the Handle methods can be called from construction onward.
        /// </summary>
        public MobileDetailsViewModel(IMobileService mobileService, 
            IEventAggregator eventAggregator,
            IMobileDialog dialog, 
            INumberCentralDialog numberDialog,
            INumberCentralClient numberClient,
            ITokenManager tokenManager,
            ISimCardRepository cardRepository,
            ILogger logger, 
            IConfiguration configuration,
            IPresentationDataConverter<Presentation.Mobile> mobileDataPresentation)
        {
            this.mobileService = mobileService;

            eventHandler = eventAggregator;
            eventHandler.Subscribe(this);

            _dialog = dialog;
            _numberDialog = numberDialog;
            this.numberClient = numberClient;
            _tokenManager = tokenManager;
            this.cardRepository = cardRepository;
            _logger = logger;
            this.configuration = configuration;
            this.mobileDataPresentation = mobileDataPresentation;
        }

        #region Properties

        public List<string> Countries
        {
            get { return countries; }
        }

        /// <summary>
        /// Returns the cached list at once. When the cache is empty it starts a background load for
        /// the current operator and still returns the empty list; a later read sees the data once a
        /// successful response has been stored. A failed response leaves the list empty, so the
        /// next read starts a new load.
        /// </summary>
        public List<CompanySIMCardBackupDTO> ReservedSims
        {
            get
            {
                if (!reservedSims.Any())
                {
                    CancellationTokenSource source = new CancellationTokenSource();
                    CancellationToken token = source.Token;
                    Task.Run(async () =>
                    {
                        ResponseDTO<List<CompanySIMCardBackupDTO>> response = await mobileService.GetReservedSimcards(Mobile.NetworkOperator);
                        if (response.Success)
                        {
                            reservedSims = response.Data;
                        }
                    }, token);
                }
                return reservedSims;
            }
        }

        /// <summary>
        /// Read from configuration on every access; a missing or non-numeric WLoperatorID setting
        /// yields 0, because TryParse leaves id at its default.
        /// </summary>
        public int WLOperatorID
        {
            get
            {
                int.TryParse(configuration["WLoperatorID"], out int id);
                return id;
            }
        }

        /// <summary>
        /// Needs both a loaded mobile that has porting data and employee function 10118.
        /// </summary>
        public bool ShowPortings
        {
            get
            {
                if (Mobile == null || Mobile.Porting == null)
                {
                    return false;
                }
                return _tokenManager.ValidateEmployeeAccessToFunction(10118);
            }
        }

        // Function 10124 Allows users to delete mobile events.
        public bool VerifyUserCanDeleteEvents() => _tokenManager.ValidateEmployeeAccessToFunction(10124);

        /// <summary>
        /// Gets a value indicating whether the donor ICC is read only.
        /// </summary>
        /// <value><c>true</c> if the donor ICC is read only; otherwise, <c>false</c>.</value>
        public bool DonorICCIsReadOnly => !_tokenManager.ValidateEmployeeAccessToFunction(10081);

        /// <summary>
        /// Each of these permission properties asks the token manager again on every read; nothing
        /// is cached.
        /// </summary>
        public bool ShowNetworkDetails => _tokenManager.ValidateEmployeeAccessToFunction(10157);

        public bool CanUpdateCamelProfiles => _tokenManager.ValidateEmployeeAccessToFunction(10158);
        public bool CanUpdateAPNProfiles => _tokenManager.ValidateEmployeeAccessToFunction(10159);
        /// <summary>
        /// True when the user may update at least one of the two profile kinds;
        /// UpdateNetworkDetails then runs only the updates the user holds a permission for.
        /// </summary>
        public bool CanUpdateNetwork => CanUpdateAPNProfiles || CanUpdateCamelProfiles;

        /// <summary>
        /// Gets a value indicating whether [portings readonly].
        /// </summary>
        /// <value><c>true</c> if [portings readonly]; otherwise, <c>false</c>.</value>
        public bool PortingsReadonly => !_tokenManager.ValidateEmployeeAccessToFunction(10153);

        public bool ShowESim => _tokenManager.ValidateEmployeeAccessToFunction(10133);

        /// <summary>
        /// The function 10180 can ESIM 
        /// </summary>
        public bool EditESim => _tokenManager.ValidateEmployeeAccessToFunction(10180);

        // Client side permission for admin to set RoamingLimit 
        public bool SetRoamingLimit => _tokenManager.ValidateEmployeeAccessToFunction(10258);

        public bool AllowedToChangePricePlan
        {
            get
            {
                // Granted by function 11109, or to anyone on the first or last day of the current
                // UTC month. Example: on 30 April UTC, DaysInMonth returns 30, so the day test
                // holds; on 15 April neither day test holds and only the permission counts.
                return _tokenManager.ValidateEmployeeAccessToFunction(11109) || (DateTime.UtcNow.Day == 1 || DateTime.UtcNow.Day == DateTime.DaysInMonth(DateTime.UtcNow.Year, DateTime.UtcNow.Month)); ;
            }
        }

        public bool AllowedToChangePricePlantemp
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// A mobile being created can always have its number edited; an existing one needs function
        /// 10120.
        /// </summary>
        public bool EditMobileNumber => IsCreating || _tokenManager.ValidateEmployeeAccessToFunction(10120);

        public bool IsCreating
        {
            get { return isCreating; }
            set
            {
                isCreating = value;
                NotifyOfPropertyChange(() => IsCreating);

            }
        }

        /// <summary>
        /// Callback set by the owner of this view; TryClose calls it with the mobile when that
        /// mobile is still in the Added state.
        /// </summary>
        public Action<Presentation.Mobile> CancelAdd { get; set; }

        public Presentation.Mobile Mobile
        {
            get { return mobile; }
            set
            {
                // Detaches the one-shot change handler from the outgoing mobile, so edits to a
                // mobile that is no longer shown can't publish ChangedEvent.
                if (mobile != null)
                {
                    mobile.PropertyChanged -= Mobile_PropertyChanged;
                }

                mobile = value;

                if (mobile != null)
                {
                    // An Id of 0 marks a mobile that hasn't been stored yet.
                    IsCreating = mobile.Id == 0;
                    // Only an unchanged mobile gets the one-shot handler, which waits for its
                    // first edit; ChangedEvent is published in both branches.
                    if (mobile.ObjectState == MobilesObjectState.Unchanged)
                    {
                        mobile.PropertyChanged += Mobile_PropertyChanged;
                        RaiseChangedEvent();
                    }
                    else
                    {
                        RaiseChangedEvent();
                    }
                }
                NotifyOfPropertyChange(() => Mobile);
                // Derived values are recalculated after every assignment, so the view shows data
                // usage, roaming and monthly fee for the new mobile.
                mobile.UpdateDataUsage();
                mobile.UpdateRoamingAllowed(null, null);
                mobile.CalculateMonthlyFee();
                // The speed-stop warning only informs the user and changes nothing on the mobile.
                if (mobile.checkSpeedStop())
                {
                    string message = Translations.Translation.GetTranslation("The customer has already exceeded the limit, so it will only apply from next month.");
                    System.Windows.MessageBox.Show(message, Translations.Translation.GetTranslation("Speed stop Warning"), MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            }
        }

        /// <summary>
        /// Fires once: the first property change publishes ChangedEvent and then detaches, so later
        /// edits don't publish again. Handle(SaveEvent), ActivateReplacementCard and
        /// CloseSmartwatchCard attach it again when the mobile is back in the Unchanged state.
        /// </summary>
        private void Mobile_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RaiseChangedEvent();
            mobile.PropertyChanged -= Mobile_PropertyChanged;
        }

        private void RaiseChangedEvent()
        {
            // Published on the UI thread without awaiting; the caller goes on at once.
            eventHandler.PublishOnUIThreadAsync(new ChangedEvent<Presentation.Mobile>(Mobile));
        }

        public Presentation.MobileSupportData SupportData
        {
            get
            {
                return supportData;
            }
            set
            {
                supportData = value;
                // Assigning support data resets the invoice company list to all WL companies,
                // which undoes any active-only filter from ShowOnlyActiveCompaniesEvent.
                FilteredInvoiceCompanies = SupportData?.WLCompanies;
                // The current mobile is dereferenced here, so Mobile must be set before
                // SupportData.
                mobile.UpdateRoamingAllowed(null, null);
                mobile.CalculateMonthlyFee();
                mobile.UpdateSpeedStop();
                SetOrderList();

                NotifyOfPropertyChange(() => SupportData);
            }
        }

        /// <summary>
        /// Builds the order choices newest first by OrderDate. When the mobile's InvoiceOrderId is
        /// not among them, the invoice's OrderId is put at the front. Example: orders 7 (March) and
        /// 9 (May) give [9, 7]; an invoice order 3 gives [3, 9, 7].
        /// </summary>
        private void SetOrderList()
        {
            List<int?> o = new List<int?>();
            if (SupportData != null)
            {
                o.AddRange(SupportData.Orders.OrderByDescending(order => order.OrderDate).Select(order => (int?)order.Id));
            }
            if (mobile.InvoiceOrderId != null)
            {
                if (!o.Contains(mobile.InvoiceOrderId.Value))
                {
                    o.Insert(0, mobile.Invoice.OrderId);
                }
            }
            Orders = o;
        }

        public List<int?> Orders
        {
            get { return orders; }
            set
            {
                orders = value;
                NotifyOfPropertyChange(() => Orders);
            }
        }

        /// <summary>
        /// Searched by the IPNumber and PublicIPNumber getters whenever the mobile has an IP
        /// number, so it must be set before they are read.
        /// </summary>
        public List<PublicMobileIpAddressDTO> FilteredPublicMobileIpAddresses { get; set; }

        public List<CompanyDTO> FilteredInvoiceCompanies
        {
            get { return filteredInvoiceCompanies; }
            set
            {
                filteredInvoiceCompanies = value;
                NotifyOfPropertyChange(() => FilteredInvoiceCompanies);
            }
        }

        public List<SpeedStopDTO> FilteredSpeedStopInclusions
        {
            get { return filteredSpeedStopInclusions; }
            set
            {
                filteredSpeedStopInclusions = value;
                NotifyOfPropertyChange(() => FilteredSpeedStopInclusions);
            }
        }

        /// <summary>
        /// Built on first read from every value of the enum through Telerik's EnumDataSource and
        /// cached for the view model's lifetime; the other text lists below follow the same pattern
        /// with their own enums.
        /// </summary>
        public List<CardTypeText> CardTypeTexts
        {
            get
            {
                if (cardTypeTexts == null)
                {
                    var cardtypes = Telerik.Windows.Data.EnumDataSource.FromType(typeof(Mobiles.Contracts.Enums.CardType));
                    cardTypeTexts = cardtypes.Select(t => new CardTypeText(t)).ToList();
                }
                return cardTypeTexts;
            }
        }

        public List<EventTypeText> EventTypeTexts
        {
            get
            {
                if (eventTypeTexts == null)
                {
                    var eventtypes = Telerik.Windows.Data.EnumDataSource.FromType(typeof(Mobiles.Contracts.Enums.MobileEventType));
                    eventTypeTexts = eventtypes.Select(t => new EventTypeText(t)).ToList();
                }
                return eventTypeTexts;
            }
        }

        public List<ProfileTypeText> ProfileTypeTexts
        {
            get
            {
                if (profileTypeTexts == null)
                {
                    var eventtypes = Telerik.Windows.Data.EnumDataSource.FromType(typeof(Mobiles.Contracts.Enums.ProfileType));
                    profileTypeTexts = eventtypes.Select(t => new ProfileTypeText(t)).ToList();
                }
                return profileTypeTexts;
            }
        }

        public List<NPStatusText> NPStatusTexts
        {
            get
            {
                if (nPStatusTexts == null)
                {
                    var npstatuses = Telerik.Windows.Data.EnumDataSource.FromType(typeof(Mobiles.Contracts.Enums.NPStatus));
                    nPStatusTexts = npstatuses.Select(t => new NPStatusText(t)).ToList();
                }
                return nPStatusTexts;
            }
        }

        public List<PortingTypeText> PortingTypeTexts
        {
            get
            {
                if (portingTypeTexts == null)
                {
                    var porttypes = Telerik.Windows.Data.EnumDataSource.FromType(typeof(Mobiles.Contracts.Enums.PortingType));
                    portingTypeTexts = porttypes.Select(x => new PortingTypeText(x)).ToList();
                }
                return portingTypeTexts;
            }
        }

        /// <summary>
        /// Set from outside; Handle(LanguageChanged) does nothing while it is null.
        /// </summary>
        public ITranslateView TranslateView { get; set; }

        #endregion

        #region Events
        public void NetworkOperatorChanged()
        {
            NotifyOfPropertyChange("ShowVolte");
            // Reassigning VoicemailType to its own value runs its setter once more for the new
            // operator, and the following notification asks bindings to read it again.
            Mobile.Features.VoicemailType = Mobile.Features.VoicemailType;
            NotifyOfPropertyChange(() => Mobile.Features.VoicemailType);
        }

        public void SpeedStopSelectionChanged()
        {
            mobile.SpeedStopSelectionChanged();

        }
        #endregion

        #region Methods
        /// <summary>
        /// Sets the mobile APN from radiobutton checked.
        /// </summary>
        private void SetMobileAPN()
        {
            // The APN feature is on when either the APN or the public IP radio button is checked,
            // and off when neither is.
            if (mobile.APNRadioButtonChecked || mobile.PublicIpRadioButtonChecked)
            {
                mobile.Features.APN = true;
            }
            else
            {
                mobile.Features.APN = false;
            }
        }

        /// <summary>
        /// The mobile keeps a single IP number. This getter shows it only when it is not one of the
        /// public addresses, otherwise it returns the last value typed into this box. The setter
        /// keeps the value locally and writes it to the mobile only while the APN radio button is
        /// checked.
        /// </summary>
        public string IPNumber
        {
            get
            {
                if (!string.IsNullOrEmpty(mobile.Features.IPNumber))
                {
                    if (!FilteredPublicMobileIpAddresses.Select(ip => ip.IpAddress).Contains(mobile.Features.IPNumber))
                    {
                        ipNumber = mobile.Features.IPNumber;
                    }
                }
                
                return ipNumber;
            }
            set
            {
                ipNumber = value;
                if (mobile.APNRadioButtonChecked)
                {
                    mobile.Features.IPNumber = value;
                }
            }
        }

        /// <summary>
        /// Mirror of IPNumber: shows the mobile's IP number only when it is in
        /// FilteredPublicMobileIpAddresses, and writes through to the mobile only while the public
        /// IP radio button is checked.
        /// </summary>
        public string PublicIPNumber
        {
            get
            {
                if (!string.IsNullOrEmpty(mobile.Features.IPNumber))
                {
                    if (FilteredPublicMobileIpAddresses.Select(ip => ip.IpAddress).Contains(mobile.Features.IPNumber))
                    {
                        publicIpNumber = mobile.Features.IPNumber;
                    }
                }

                return publicIpNumber;
            }
            set
            {
                publicIpNumber = value;
                if (mobile.PublicIpRadioButtonChecked)
                {
                    mobile.Features.IPNumber = value;
                }
            }
        }

        public MobileCard SelectedCard
        {
            get { return selectedCard; }
            set
            {
                selectedCard = value;
            
                NotifyOfPropertyChange(() => SelectedCard);
                // GroupPinPukHeader is derived from the selected card, so it is notified
                // alongside.
                NotifyOfPropertyChange(() => GroupPinPukHeader);
            }
        }

        public MobileCard SelectedActiveCard
        {
            get
            {
                return selectedActiveCard;
            }
            set
            {
                selectedActiveCard = value;
                NotifyOfPropertyChange(() => selectedActiveCard);
            }
        }

        public MobileCard SelectedReplacementCard
        {
            get
            {
                return selectedReplacementCard;
            }
            set
            {
                selectedReplacementCard = value;
                NotifyOfPropertyChange(() => selectedReplacementCard);
            }
        }
        public MobileSmartWatch SelectedSmartWatch
        {
            get
            {
                return selectedSmartWatch;
            }
            set
            {
                // Reassigning the same instance is ignored and raises no notification.
                if (value == selectedSmartWatch)
                    return;
                selectedSmartWatch = value;
                NotifyOfPropertyChange(() => SelectedSmartWatch);
            }
        }

        public string GroupPinPukHeader
        {
            get
            {
                // Recomputed on every read: "ICC: " followed by the selected card's ICC, or an
                // empty string without a selection.
                if (SelectedCard != null)
                    groupPinPukHeader = "ICC: " + SelectedCard.ICC;
                else
                    groupPinPukHeader = "";
                return groupPinPukHeader;
            }
        }
        public bool ShowBusyIndicator
        {
            get { return showBusyIndicator; }
            set
            {
                // Setting the current value again does nothing, so BusyStateChangedEvent goes out
                // only on a real change. Handle(SaveEvent) reads this flag to drop a save request
                // while another operation runs.
                if (showBusyIndicator == value) return;
                showBusyIndicator = value;
                NotifyOfPropertyChange(() => ShowBusyIndicator);
                eventHandler.PublishOnUIThreadAsync(new BusyStateChangedEvent(showBusyIndicator));
            }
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

        public Theme TelerikTheme
        {
            get { return telerikTheme; }
            set
            {
                telerikTheme = value;
                NotifyOfPropertyChange(() => TelerikTheme);
            }
        }

        public PortingStatus SelectedPorting
        {
            get { return selectedPorting; }
            set
            {
                selectedPorting = value;
                // Any selected porting shows the details panel and null hides it; the two derived
                // flags near the end of the class are notified because they read SelectedPorting.
                if (value != null)
                {
                    ShowPortingDetails = true;
                }
                else
                {
                    ShowPortingDetails = false;
                }
                NotifyOfPropertyChange(() => SelectedPorting);
                NotifyOfPropertyChange(() => selectedPortingHasValue);
                NotifyOfPropertyChange(() => selectedPortingHasTaskId);
            }
        }

        public bool ShowPortingDetails
        {
            get { return showPortingDetails; }
            set
            {
                if (showPortingDetails == value) return;
                showPortingDetails = value;
                NotifyOfPropertyChange(() => ShowPortingDetails);
            }
        }
        public MobileNetworkDetailDTO NetworkDetail
        {
            get => networkDetail;
            set
            {
                networkDetail = value;
                // The operator flags are notified here too, so bindings on them refresh whenever
                // network details arrive.
                NotifyOfPropertyChange(() => IsLorvanoMobile);
                NotifyOfPropertyChange(() => IsSYSAZAMobile);
                NotifyOfPropertyChange(() => NetworkDetail);
            }
        }

        public MobileNetworkDetailDataUsageDTO SelectedDataUsage
        {
            get => selectedDataUsage;
            set
            {
                selectedDataUsage = value;
                NotifyOfPropertyChange(() => SelectedDataUsage);
            }
        }

        public NetworkServiceDTO SelectedService
        {
            get => networkService;
            set
            {
                networkService = value;
                // The services panel is shown only when the chosen service carries at least one
                // value; null or an empty Values list hides it.
                if (networkService != null && networkService.Values.Any())
                {
                    ShowNetworkServices = true;
                }
                else
                {
                    ShowNetworkServices = false;
                }
                NotifyOfPropertyChange(() => SelectedService);
            }
        }

        public Dictionary<int, string> HlrAPNs
        {
            get => hlrapns;
            set
            {
                hlrapns = value;
                NotifyOfPropertyChange(() => HlrAPNs);
            }
        }

        public Dictionary<int, string> HssAPNs
        {
            get => hssapns;
            set
            {
                hssapns = value;
                NotifyOfPropertyChange(() => HssAPNs);
            }
        }

        public int SelectedHLRApn
        {
            get => selectedHLRApn;
            set
            {
                // Writing the same key again is ignored and raises no notification; the other
                // three selected keys below behave the same way.
                if (selectedHLRApn == value)
                {
                    return;
                }
                selectedHLRApn = value;
                NotifyOfPropertyChange(() => SelectedHLRApn);
            }
        }

        public int SelectedHSSApn
        {
            get => selectedHssApn;
            set
            {
                if (selectedHssApn == value)
                {
                    return;
                }
                selectedHssApn = value;
                NotifyOfPropertyChange(() => SelectedHSSApn);
            }
        }

        public Dictionary<int, string> OriginatingCamels
        {
            get => ocamels;
            set
            {
                ocamels = value;
                NotifyOfPropertyChange(() => OriginatingCamels);
            }
        }

        public Dictionary<int, string> TerminatingCamels
        {
            get => tcamels;
            set
            {
                tcamels = value;
                NotifyOfPropertyChange(() => TerminatingCamels);
            }
        }

        public int SelectedTerminatingCamel
        {
            get => selectedTerminatingCamel;
            set
            {
                if (selectedTerminatingCamel == value)
                {
                    return;
                }
                selectedTerminatingCamel = value;
                NotifyOfPropertyChange(() => SelectedTerminatingCamel);
            }
        }

        public int SelectedOriginatingCamel
        {
            get => selectedOriginatingCamel;
            set
            {
                if (selectedOriginatingCamel == value)
                {
                    return;
                }
                selectedOriginatingCamel = value;
                NotifyOfPropertyChange(() => SelectedOriginatingCamel);
            }
        }

        public bool ShowNetworkServices
        {
            get => showNetworkServices;
            set
            {
                if (showNetworkServices == value)
                {
                    return;
                }
                showNetworkServices = value;
                NotifyOfPropertyChange(() => ShowNetworkServices);
            }
        }

        public bool IsLorvanoMobile
        {
            get
            {
                // False while no mobile is set; otherwise compares the mobile's operator.
                // Re-notified whenever NetworkDetail is set.
                if (Mobile == null)
                {
                    return false;
                }
                return Mobile.NetworkOperator == NetworkOperator.WM_LorvaNo;
            }
        }

        public bool IsSYSAZAMobile
        {
            get
            {
                if (Mobile == null)
                {
                    return false;
                }
                return Mobile.NetworkOperator == NetworkOperator.SYSAZA;
            }
        }

        public decimal RoamingLimit
        {
            get { return roamingLimit; }
            set
            {
                roamingLimit = value;
                NotifyOfPropertyChange(() => RoamingLimit);
            }
        }

        /// <summary>
        /// Cleared at the start of GetNetworkDetails and UpdateNetworkDetails and set only when
        /// they finish without errors, so a failed load or update leaves it false.
        /// </summary>
        public bool NetworkDetailsLoaded
        {
            get => networkDetailsLoaded;
            set
            {
                if (networkDetailsLoaded == value)
                {
                    return;
                }
                networkDetailsLoaded = value;
                NotifyOfPropertyChange(() => NetworkDetailsLoaded);
            }
        }

        public void Handle(ShowOnlyActiveCompaniesEvent message)
        {
            // With State false the condition holds for every company, so the full WL list is
            // shown; with State true only companies whose IsActive is true stay. Example: A
            // (active) and B (inactive) give [A, B] for false and [A] for true. SupportData must
            // be set.
            FilteredInvoiceCompanies = SupportData.WLCompanies.Where(company => !(message.State && company.IsActive != message.State) || !message.State).ToList();
        }

        /// <summary>
        /// Runs the whole save: guard checks, user confirmations, then create or update through the
        /// service, and finally either SaveDoneEvent or an error dialog. A failed check or a
        /// question answered No ends the method before anything is sent.
        /// </summary>
        public async void Handle(SaveEvent e)
        {

            // A SaveEvent without ViewModelType reaches every open details view; one with a type
            // is handled only by a view model of exactly that type.
            if (Mobile == null
                ||
                e.ViewModelType != null && e.ViewModelType != this.GetType()
                ) return;
            // A running operation already holds the busy flag, so a second save request is dropped
            // rather than queued.
            if (ShowBusyIndicator)
            {
                return;
            }
            if (YearValidation(Mobile))
            {
                return;
            }

            // A mobile with neither VoLTE nor data-only set counts as having no price plan and is
            // not saved.
            if (!Mobile.Features.Volte && !Mobile.Features.IsDataOnly)
            {
                MessageBox.Show("Der er ikke valgt nogen prisplan. Vælg en prisplan før der gemmes.", "Prisplan",
                                MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            // Iterates over a copy, so removing an addon inside the loop is allowed. The question
            // is asked once for each addon whose id is missing from the operator's addon choices;
            // Yes removes that addon, No stops the save with the addons removed so far already
            // gone.
            foreach (SubscriptionAddonMobileDTO addon in Mobile.SubscriptionAddons.ToList())
            {
                if (!Mobile.AddonComboboxSource.Select(x => x.Id).Contains(addon.SubscriptionAddonId))
                {
                    MessageBoxResult res = MessageBox.Show(Translations.Translation.GetTranslation("There are one or more additional packages on the mobile which do not belong to the selected operator, continue? (The packages will be removed)"),
                        Translations.Translation.GetTranslation("Invalid add-on packages"),
                        MessageBoxButton.YesNo,
                        MessageBoxImage.Question);

                    if (res == MessageBoxResult.Yes)
                    {
                        Mobile.SubscriptionAddons.Remove(addon);
                    }
                    else
                    {
                        return;
                    }
                }
            }

            // Only unsaved addons with Id 0 trigger the call limit check; stored addons are not
            // reconsidered.
            bool haveNewAddon = Mobile.SubscriptionAddons.Any(x => x.Id == 0);
            if (haveNewAddon)
            {
                bool exceeded = IsExceededCallLimit();
                if (exceeded)
                {
                    int newCallLimit = GetCallLimitCalculated();
                    MessageBoxResult answer;

                    // A positive remainder means the price is within the 50 grace of the limit;
                    // zero or less means it is at or over the limit. Both cases need a Yes to go
                    // on.
                    if (newCallLimit > 0)
                    {
                        answer = MessageBox.Show(Translations.Translation.GetTranslation("You are in the process of adding an additional package which means that the price of the mobile phone will soon exceed the call limit. Do you want to continue?"),
                            Translations.Translation.GetTranslation("Call Limit is almost Exceeded"),
                            MessageBoxButton.YesNo,
                            MessageBoxImage.Question);
                    }
                    else
                    {
                        answer = MessageBox.Show(Translations.Translation.GetTranslation("You are in the process of adding an additional package that will exceed the mobile's call limit. Do you want to continue?"),
                            Translations.Translation.GetTranslation("Call Limit Exceeded"),
                            MessageBoxButton.YesNo,
                            MessageBoxImage.Question);
                    }

                    if (answer != MessageBoxResult.Yes)
                        return;

                }
            }

            // The finally block clears the busy flag even when a service call throws, so the view
            // does not stay in the busy state.
            ShowBusyIndicator = true;
            ResponseDTO result;
            try
            {
                if (Mobile.Id == 0)
                {
                    result = await mobileService.CreateMobile(Mobile, false);
                }
                else
                {
                    result = await mobileService.UpdateMobile(Mobile);
                    // Portings are sent in a second call only after the mobile update succeeded
                    // and the user holds function 10153, and only those marked Modified.
                    if (result.Success && _tokenManager.ValidateEmployeeAccessToFunction(10153))
                    {
                        List<PortingStatusDTO> updatedPortings = Mobile.Portings.Where(x => x.ObjectState == MobilesObjectState.Modified).Select(x => (PortingStatusDTO)x).ToList();
                        if (updatedPortings.Any())
                        {
                            await mobileService.UpdatePortingStatuses(updatedPortings);
                        }
                    }
                }
            }
            finally
            {
                ShowBusyIndicator = false;
            }

            if (result.Success)
            {
                if (mobile != null)
                {
                    // Re-arms the one-shot change handler, so the first edit after a successful
                    // save publishes ChangedEvent again.
                    if (mobile.ObjectState == MobilesObjectState.Unchanged)
                    {
                        mobile.PropertyChanged += Mobile_PropertyChanged;
                    }
                    mobile.UpdateDataUsage();
                    mobile.UpdateSpeedStop();
                }
                if (eventHandler != null)
                {
                    await eventHandler.PublishOnUIThreadAsync(new SaveDoneEvent(e));
                }
            }
            else
            {
                // Ungrouped errors are collected under the mobile number and grouped errors keep
                // their own keys, so the dialog lists both together.
                Dictionary<string, List<ErrorDTO>> displayErrors = new Dictionary<string, List<ErrorDTO>>();
                if (result.Errors != null)
                {
                    if (result.Errors.Any())
                    {
                        foreach (ErrorDTO error in result.Errors)
                        {
                            if (!displayErrors.ContainsKey(mobile.MobileNumber))
                            {
                                displayErrors.Add(mobile.MobileNumber, new List<ErrorDTO>());
                            }
                            displayErrors[mobile.MobileNumber].Add(error);
                        }
                    }
                }
                if (result.GroupedErrors != null)
                {
                    if (result.GroupedErrors.Any())
                    {
                        foreach (var error in result.GroupedErrors)
                        {
                            displayErrors.Add(error.Key, error.Value);
                        }
                    }

                }
                _dialog.ShowErrorsDialog(displayErrors, "Error Messages");
            }
        }

        /// <summary>
        /// Returns true, after warning the user, when the porting date is before the year 2000. A
        /// mobile without a porting passes.
        /// </summary>
        private bool YearValidation(Presentation.Mobile mobile)
        {

            var x = (GetView() as DependencyObject);
            var year = 2000;
            // Example: a PortDate in 1999 gives 1999 < 2000, so the warning shows and
            // Handle(SaveEvent) stops before saving.
            bool portingyearnotValid = mobile.Porting != null && mobile.Porting.PortDate.Year < year;
            if (portingyearnotValid)
              MessageBox.Show(Translations.Translation.GetTranslation("The date of potting must be after the year 2000"), "Date Validation", MessageBoxButton.OK, MessageBoxImage.Hand);
            return portingyearnotValid;

        }

        private bool IsExceededCallLimit()
        {
            // A null or zero call limit means no limit, so nothing can be exceeded.
            if (!Mobile.Features.CallLimit.HasValue)
            {
                return false;
            }
            else if (Mobile.Features.CallLimit.Value == 0)
            {
                return false;
            }

            int newCallLimit = GetCallLimitCalculated();
            // Example: limit 500 and monthly fee 460.40 leave 40, which is within the grace, so
            // this returns true and Handle(SaveEvent) asks with the almost-exceeded text because
            // 40 is positive.
            if (newCallLimit > 50) //Grace limit
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        private int GetCallLimitCalculated()
        {
            // Requires CallLimit to have a value; IsExceededCallLimit checks that before calling.
            int callLimit = Mobile.Features.CallLimit.Value;
            decimal monthlyPrice = Mobile.TotalMonthlyFee;

            // Convert.ToInt32 rounds the decimal fee to the nearest integer, with halves going to
            // the even neighbour: 460.5 becomes 460 and 461.5 becomes 462. Example: limit 300 with
            // fee 320.2 gives 300 - 320 = -20.
            return callLimit - Convert.ToInt32(monthlyPrice);
        }

        public void Handle(ThemeChangedEvent e)
        {
            // Reacts only when the event names a theme; it then copies Telerik's current
            // application theme and skips null or an unchanged theme, so no redundant notification
            // is raised.
            if (!string.IsNullOrWhiteSpace(e.TelerikThemeName))
            {
                Theme selectedTheme = StyleManager.ApplicationTheme;
                if (selectedTheme != null && selectedTheme != TelerikTheme)
                {
                    TelerikTheme = selectedTheme;
                }
            }
        }
        private void ShowErrorMessageDialog(List<ErrorDTO> errors)
        {
            // The given errors form a single group keyed by the mobile number.
            Dictionary<string, List<ErrorDTO>> displayErrors = new Dictionary<string, List<ErrorDTO>>();
            displayErrors.Add(Mobile.MobileNumber, errors);
            _dialog.ShowErrorsDialog(displayErrors, "Error Messages");
        }

        public override void TryClose(bool? dialogResult = null)
        {
            // Unsubscribes first, so no further events reach a closing view.
            eventHandler.Unsubscribe(this);
            // A modified mobile has its edits discarded; a newly added one is handed to CancelAdd
            // so the owner can drop it. An unchanged mobile is left as is.
            if (Mobile.ObjectState == MobilesObjectState.Modified)
            {
                Mobile.ResetChanges();
            }
            else if (Mobile.ObjectState == MobilesObjectState.Added)
            {
                CancelAddMobile();
            }
            base.TryClose(dialogResult);
        }

        private void CancelAddMobile()
        {
            // Nothing happens when no owner has set CancelAdd.
            if (CancelAdd != null)
            {
                CancelAdd(Mobile);
            }
        }

        public void PrivatePersonUnchecked()
        {
            // Uses the support data's company, so SupportData must be set.
            Mobile.PrivatePersonUnchecked(SupportData.Company);
        }

        public void InvoiceCompanySelectionChanged(RadComboBox combobox, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Records only the first removed company, the one shown when the view opened, and
            // ignores later changes while the id is non-zero. The removed item must be a
            // Presentation.Company.
            if (originalInvoiceCompanyId == 0)
            {
                originalInvoiceCompanyId = ((Presentation.Company)e.RemovedItems[0]).Id;
            }

        }

        public void InvoiceCompanyLostFocus(RadComboBox combobox, RoutedEventArgs e)
        {
            if (combobox.SelectedItem != null)
            {
                // Asks about copying the address when the selection differs from the company
                // captured first, or whenever the user agreed once before. Example: original 12
                // and selected 15 asks; switching back to 12 asks only after an earlier Yes. No
                // leaves the address alone.
                if (originalInvoiceCompanyId != ((Presentation.Company)combobox.SelectedItem).Id || changedAddressByUserDecision)
                {
                    MessageBoxResult res = MessageBox.Show(Translations.Translation.GetTranslation("Do you want to change the address to the address of the invoice company?"), Translations.Translation.GetTranslation("Change address"), MessageBoxButton.YesNo);
                    if (res == MessageBoxResult.Yes)
                    {
                        changedAddressByUserDecision = true;
                        mobile.UpdateAddress((CompanyDTO)combobox.SelectedItem);
                    }
                }
            }
        }

        public void DataChoice(object source)
            {
            var radioButton = source as System.Windows.Controls.RadioButton;
            // Unchecked events and other senders are ignored, so only the radio button that became
            // checked passes its Name to the mobile.
            if (radioButton == null || !radioButton.IsChecked.HasValue ||  !radioButton.IsChecked.Value)
            {
                return;
            }

            Mobile.DataChoice(radioButton.Name);
        }

        public void SubscriptionSelectionChanged(System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // A selection change with nothing removed or nothing added leaves the matching field
            // null, and SubscriptionDropDownClosed then does nothing.
            oldSubscription = e.RemovedItems.Count > 0 ? e.RemovedItems[0] as SubscriptionDTO : null;
            newSubscription = e.AddedItems.Count > 0 ? e.AddedItems[0] as SubscriptionDTO : null;
        }

        public void SubscriptionDropDownClosed(object sender, EventArgs e)
        {
            // Evaluates the change only when the drop-down closes, when both subscriptions are
            // known and their AbbType differs. It then checks the price plan permission, the
            // addons that would be lost and the invoice discount, and finally recomputes fees and
            // shows the speed stop reminder.
            if (newSubscription != null && oldSubscription != null)
            {
                if (newSubscription.AbbType != oldSubscription.AbbType)
                {
                    if (newSubscription.PricePlan != oldSubscription.PricePlan)
                    {
                        // Without permission a price plan change is undone by restoring the old
                        // AbbType on the mobile; the combobox selection itself is not set here.
                        if (!this.AllowedToChangePricePlan)
                        {
                            String message = Translations.Translation.GetTranslation("No access. New subscription changes priceplan.\n Create an event to change subscription the 1st of next month instead.");
                            string header = Translations.Translation.GetTranslation("Missing identity function") + " " + 11110.ToString();
                            System.Windows.MessageBox.Show(message, header, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Warning);
                            mobile.AbbType = oldSubscription.AbbType;
                            oldSubscription = null;
                            newSubscription = null;
                            return;
                        }
                        else
                        {
                            // With permission the user is only warned and the change goes on.
                            if (newSubscription.PricePlan != oldSubscription.PricePlan)
                            {
                                String message = Translations.Translation.GetTranslation("You're about to change the priceplan of the mobile");
                                string header = Translations.Translation.GetTranslation("Subscription warning");
                                System.Windows.MessageBox.Show(message, header, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Warning);
                            }
                        }
                    }

                    if (mobile.SubscriptionAddons.Count() > 0)
                    {
                        // Addons of the old subscription whose id the new subscription does not
                        // offer are listed for deletion. Example: previous [4, 7] against new [4,
                        // 9] gives [7]. Rows with no SubscriptionAddon object are left out of the
                        // comparison.
                        List<int> prevAddons = mobile.SubscriptionAddons.Where(sa => sa.SubscriptionAddon != null).Select(sa => sa.SubscriptionAddonId).ToList();
                        List<int> newAddons = GetAddons(newSubscription.AbbType).Select(a => a.Id).ToList();
                        List<int> deleteAddons = prevAddons.Where(a => !newAddons.Contains(a)).ToList();
                        var answer = MessageBoxResult.Yes;
                        if (deleteAddons.Any())
                        {
                            String message = Translations.Translation.GetTranslation("One or more addons will be deleted. Are you sure?");
                            String title = "";
                            answer = System.Windows.MessageBox.Show(message, title, System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Question);
                        }

                        // Yes, or nothing to delete, removes the listed addons; No puts the old
                        // subscription back into the combobox and stops before any fee is
                        // recomputed.
                        if (answer == MessageBoxResult.Yes)
                        {
                            mobile.RemoveAddons(deleteAddons);
                        }
                        else
                        {
                            RadComboBox combobox = sender as RadComboBox;
                            combobox.SelectedItem = oldSubscription;
                            oldSubscription = null;
                            newSubscription = null;
                            return;
                        }
                    }

                    // Any invoice discount is dropped on a subscription change after telling the
                    // user its percentage.
                    if (mobile.InvoiceDiscountRate > 0)
                    {
                        MessageBox.Show(String.Format(Translations.Translation.GetTranslation("Subscription changed. Removes discount on") + " {0}%", mobile.InvoiceDiscountRate));
                        mobile.InvoiceDiscountRate = null;
                    }

                    mobile.UpdateRoamingAllowed(newSubscription, oldSubscription);
                    mobile.CalculateMonthlyFee();
                    mobile.UpdateSpeedStop();
                    NotifyOfPropertyChange(() => Mobile);
                    // The reminder is shown at most once per view model; a speed stop on the
                    // mobile takes precedence over one on the profile.
                    if (!checkSpeedStopMessageHasBeenShown)
                    {
                        if (Mobile.HasSpeedStopOnMobile)
                        {
                            MessageBox.Show(Translations.Translation.GetTranslation("Remember to check the speed stop that is set on the mobile."), "Speedstop", System.Windows.MessageBoxButton.OK, MessageBoxImage.Information);
                            checkSpeedStopMessageHasBeenShown = true;
                        }
                        else if (Mobile.HasSpeedStopOnProfile)
                        {
                            MessageBox.Show(Translations.Translation.GetTranslation("Remember to check the speed stop which is set on the profile."), "Speedstop", System.Windows.MessageBoxButton.OK, MessageBoxImage.Information);
                            checkSpeedStopMessageHasBeenShown = true;
                        }
                    }

                }
            }
            oldSubscription = null;
            newSubscription = null;
        }

        private List<AddonDTO> GetAddons(int abbType)
        {
            // Gathers the addons of every WL subscription with the given AbbType and keeps those
            // whose Closed flag is null or false. The same addon offered by two subscriptions
            // appears twice.
            List<SubscriptionAddonDTO> subscriptionsDTO = supportData.WLSubscriptions.Where(s => s.AbbType == abbType).SelectMany(s => s.Addons).ToList();
            var Addons = subscriptionsDTO.Where(sa => sa.Addon.Closed == null || (sa.Addon.Closed != null && !sa.Addon.Closed.Value)).Select(sa => sa.Addon).ToList();
            return Addons;

        }

        public void MSISDNPicker(object sender, RoutedEventArgs e)
        {
            var txtBox = sender as System.Windows.Controls.TextBox;
            // Only for a mobile that hasn't been stored (Id 0 or less). Returning when the box
            // already has focus, and focusing it before the dialog opens, keeps the picker from
            // opening again while the box holds focus.
            if (mobile.Id > 0 || txtBox.IsFocused)
            {
                return;
            }
            txtBox.Focus();

            Mobiles.Dialogs.DialogResults.DialogResult<MsisdnSearchResult> result = _dialog.ShowMsisdnSearch(Mobile.Company, Mobile.NetworkOperator);
            // The chosen series' start number becomes the primary card's MSISDN; any other dialog
            // result leaves it unchanged.
            if (result.Response == System.Windows.Forms.DialogResult.OK)
            {
                mobile.MSISDNPrimaryCardCreation = result.Data.SelectedNumberSerie.StartNumber;
            }
        }

        public async void ShowMsisdnPicker(object sender, RoutedEventArgs e)
        {
            var txtBox = sender as System.Windows.Controls.TextBox;
            if (mobile.Id > 0 || txtBox.IsFocused)
            {
                return;
            }
            txtBox.Focus();

            // A null dialog result is treated like a cancel.
            NumberCentral.Dialogs.DialogResults.DialogResult<NumberSearchResult> result = await _dialog.ShowNumberSearchDialog(WLOperatorID, Mobile.Company, (int)Mobile.NetworkOperator);
            if (result != null)
            {
                if (result.Response == System.Windows.Forms.DialogResult.OK)
                {
                    mobile.MSISDNPrimaryCardCreation = result.Data.SelectedNumber.ToString();
                    // After a pick, the MSISDN on the first primary card in AvailableCards is
                    // checked, and a refusal clears the primary card number again.
                    var card = mobile.AvailableCards.Where(c => c.Type == CardType.Primary).FirstOrDefault();
                    if (!string.IsNullOrWhiteSpace(card.MSISDN) && !await CheckAndPromptMsisdnAcceptance(card.MSISDN))
                    {
                        mobile.MSISDNPrimaryCardCreation = null;
                    }
                }
            }
        }
        public async Task MSISDNAvailable(object sender, RoutedEventArgs e)
        {
            if (mobile.Id > 0)
            {
                return;
            }
            // Requires a primary card among AvailableCards, since First throws without one; a
            // blank MSISDN is not checked.
            MobileCardDTO card = mobile.AvailableCards.Where(c => c.Type == CardType.Primary).First();
            if (!string.IsNullOrWhiteSpace(card.MSISDN))
            {
                if (!await CheckAndPromptMsisdnAcceptance(card.MSISDN))
                {
                    mobile.MSISDNPrimaryCardCreation = null;
                }
            }
        }
        public async void EnterHighSpeedNumber(object sender, RoutedEventArgs e)
        {
            // Remembers the number present when the box is entered, so
            // CheckHighSpeedNumberAvailable can skip a lookup when it is unchanged.
            highSpeedNumberOnEnterTextBox = mobile.HighspeedNumber;
            var txtBox = sender as System.Windows.Controls.TextBox;
            txtBox.Focus();

            NumberCentral.Dialogs.DialogResults.DialogResult<NumberSearchResult> result = await _dialog.ShowNumberSearchDialog(WLOperatorID, Mobile.Company, (int)Mobile.NetworkOperator);
            if (result != null)
            {
                if (result.Response == System.Windows.Forms.DialogResult.OK)
                {
                    var number = result.Data.SelectedNumber.ToString();
                    // A number picked from the dialog is stored only after
                    // CheckAndPromptMsisdnAcceptance accepts it.
                    if (!string.IsNullOrWhiteSpace(number) && await CheckAndPromptMsisdnAcceptance(number))
                    {
                        mobile.HighspeedNumber = number;
                    }
                }
            }
        }

        public async void CheckHighSpeedNumberAvailable(object sender, RoutedEventArgs e)
        {
            // Checks only a non-blank number that differs from the one remembered on entry, and
            // clears a refused number. Example: entering and leaving with the same number does no
            // lookup.
            if (!string.IsNullOrWhiteSpace(mobile.HighspeedNumber) && highSpeedNumberOnEnterTextBox != mobile.HighspeedNumber)
            {
                if (!await CheckAndPromptMsisdnAcceptance(mobile.HighspeedNumber))
                    mobile.HighspeedNumber = null;
            }
            // Reset on every exit, so the next entry records a fresh value.
            highSpeedNumberOnEnterTextBox = null;
        }

        public void BeginningEditCardList(GridViewBeginningEditRoutedEventArgs e)
        {
            if (e.Cell.DataColumn.UniqueName == "MSISDN")
            {
                var card = e.Cell.DataContext as MobileCard;
                if (card != null)
                {
                    // Remembers the card's MSISDN under its Id before the edit, so
                    // EditEndedCardList can put it back.
                    _cardNumbers[card.Id] = card.MSISDN;
                }

                // When the cell is empty, the MSISDN search dialog opens and its start number
                // fills the card before typing starts.
                if (e.Cell.Value == null || string.IsNullOrWhiteSpace(e.Cell.Value.ToString()))
                {
                    Mobiles.Dialogs.DialogResults.DialogResult<MsisdnSearchResult> result = _dialog.ShowMsisdnSearch(Mobile.Company, Mobile.NetworkOperator);
                    if (result.Response == System.Windows.Forms.DialogResult.OK)
                    {
                        if (card != null)
                        {
                            card.MSISDN = result.Data.SelectedNumberSerie.StartNumber;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same flow as BeginningEditCardList, but the number comes from the NumberCentral dialog;
        /// a null result or a cancel leaves the card unchanged.
        /// </summary>
        public async void BeginningEditCardListNC(GridViewBeginningEditRoutedEventArgs e)
        {
            if (e.Cell.DataColumn.UniqueName == "MSISDN")
            {
                var card = e.Cell.DataContext as MobileCard;
                if (card != null)
                {
                    _cardNumbers[card.Id] = card.MSISDN;
                }

                if (e.Cell.Value == null || string.IsNullOrWhiteSpace(e.Cell.Value.ToString()))
                {
                    NumberCentral.Dialogs.DialogResults.DialogResult<NumberSearchResult> result = await _dialog.ShowNumberSearchDialog(WLOperatorID, Mobile.Company, (int)Mobile.NetworkOperator);
                    if (result != null)
                    {
                        if (result.Response == System.Windows.Forms.DialogResult.OK)
                        {
                            {
                                if (card != null)
                                {
                                    card.MSISDN = result.Data.SelectedNumber.ToString();
                                }
                            }
                        }
                    }
                }
            }
        }

        public async Task EditEndedCardList(GridViewCellEditEndedEventArgs e)
        {
            var card = e.Cell.DataContext as MobileCard;
            // For the primary card, its activation date, ICC and MSISDN are copied to the mobile's
            // creation fields after every edit, whichever column changed.
            if (card.Type == CardType.Primary)
            {
                Mobile.PortingPortDate = card.Activated;
                Mobile.ICCPrimaryCardCreation = card.ICC;
                Mobile.MSISDNPrimaryCardCreation = card.MSISDN;
            }

            if (e.Cell.DataColumn.UniqueName == "MSISDN")
            {
                if (card != null)
                {
                    string oldmsisdn;
                    // A change is checked only when the edit began through one of the
                    // BeginningEditCardList handlers and left a new, non-blank number; a refusal
                    // restores the remembered number and reopens the cell.
                    if (_cardNumbers.TryGetValue(card.Id, out oldmsisdn))
                    {
                        if (!string.IsNullOrWhiteSpace(card.MSISDN) && oldmsisdn != card.MSISDN)
                        {
                            if (!await CheckAndPromptMsisdnAcceptance(card.MSISDN))
                            {
                                card.MSISDN = oldmsisdn;
                                e.Cell.BeginEdit();
                            }
                        }
                    }

                }
            }
            else if (e.Cell.DataColumn.UniqueName == "ICC")
            {
                // A reserved ICC that the user refuses is cleared and the cell reopened for
                // another entry.
                if (!IgnoreIfSimcardIsReserved(card.ICC))
                {
                    card.ICC = "";
                    e.Cell.BeginEdit();
                }
            }
            else if (e.Cell.DataColumn.UniqueName == "Closed" && card.Type == CardType.Primary && card.MSISDN == mobile.MobileNumber)
            {
                // From open to closed: after a Yes both card and mobile are closed with the
                // current local time, replacing any typed date; No restores the old value.
                if (e.OldData == null && card.Closed != null)
                {
                    MessageBoxResult result = MessageBox.Show(Translations.Translation.GetTranslation("Are you sure you want to close the mobile?"), Translations.Translation.GetTranslation("Close Mobile"), MessageBoxButton.YesNo, MessageBoxImage.Question);
                    if (result == MessageBoxResult.Yes)
                    {
                        card.Closed = DateTime.Now;
                        Mobile.Closed = DateTime.Now;
                    }
                    else
                    {
                        card.Closed = (DateTime?)e.OldData;
                    }

                }
                else if (e.OldData != null && card.Closed == null)
                {
                    MessageBoxResult result = MessageBox.Show(Translations.Translation.GetTranslation("Are you sure you want to unlock the phone?"), Translations.Translation.GetTranslation("Open Mobile"), MessageBoxButton.YesNo, MessageBoxImage.Question);
                    if (result == MessageBoxResult.Yes)
                    {
                        card.Closed = null;
                        Mobile.Closed = null;
                    }
                    else
                    {
                        card.Closed = (DateTime?)e.OldData;
                    }
                }
                else
                {
                    // Changing one closing date into another is reverted with a message.
                    if (e.OldData != null && card.Closed != null)
                    {
                        card.Closed = (DateTime?)e.OldData;
                        MessageBox.Show(Translations.Translation.GetTranslation("You cannot change the closing date on the main card."));
                    }
                }
            }
        }
        public void IccIsReserved(object sender)
        {
            var txtBox = sender as RadAutoSuggestBox;
            // Clears the box when the typed ICC is reserved elsewhere and the user cancels.
            if (!IgnoreIfSimcardIsReserved(txtBox.Text))
            {
                txtBox.Text = "";
            }
        }

        private bool IgnoreIfSimcardIsReserved(string icc)
        {
            // Returns true when the ICC may be used. Blank input and any length other than 20 are
            // accepted without a lookup.
            if (string.IsNullOrEmpty(icc) || icc.Length != 20)
            {
                return true;
            }

            // Because ReservedSims loads in the background, the first checks may see an empty list
            // and accept. Only a reservation under another company asks, and only Cancel refuses.
            var reservedInOtherCompany = ReservedSims.Where(sim => sim.ICCNumber == icc && sim.Company != mobile.Company);
            if (reservedInOtherCompany.Any())
            {
                MessageBoxResult result = MessageBox.Show($"{Translations.Translation.GetTranslation("The SIM card is reserved in the company")} {reservedInOtherCompany.First().Company}. \r\n{Translations.Translation.GetTranslation("If it is to be used anyway, press OK")}", Translations.Translation.GetTranslation("Reserved"), MessageBoxButton.OKCancel, MessageBoxImage.Question);
                if (result == MessageBoxResult.Cancel)
                {
                    return false;
                }
            }
            return true;
        }
        private async Task<bool> CheckAndPromptMsisdnAcceptance(string msisdn)
        {
            // Returns true to accept. A blank number, or one found on more than one card of this
            // mobile, is accepted without a lookup.
            if (string.IsNullOrWhiteSpace(msisdn) || mobile.Cards.Where(c => c.MSISDN == msisdn).Count() > 1)
            {
                return true;
            }
            // The text must parse as a long, since long.Parse throws on anything else. No number
            // information means accept, and the Available status means accept.
            NumberInfoDTO info = await numberClient.GetNumberInfo(long.Parse(msisdn));
            if (info == null)
            {
                return true;
            }

            if (info.Number.NumberStatus != NumberCentral.Contracts.Enums.NumberStatus.Available)
            {
                // Reserved and withheld numbers can still be accepted with OK; Cancel refuses.
                if (info.Number.NumberStatus == NumberCentral.Contracts.Enums.NumberStatus.Reserved)
                {
                    // A null ReserveCompany leaves the company text empty.
                    string company = info.ReserveCompany != null && !string.IsNullOrWhiteSpace(info.ReserveCompany.Name) ? info.ReserveCompany.Name : info.ReserveCompany?.ID.ToString();
                    MessageBoxResult res = MessageBox.Show($"Nummeret er reserveret i firma {company}. \r\nHvis det skal bruges alligevel så tryk OK", "Reserveret", MessageBoxButton.OKCancel, MessageBoxImage.Question);
                    if (res == MessageBoxResult.OK)
                    {
                        return true;
                    }
                    if (res == MessageBoxResult.Cancel)
                    {
                        return false;
                    }
                }

                if (info.Number.NumberStatus == NumberCentral.Contracts.Enums.NumberStatus.Withheld)
                {
                    MessageBoxResult res = MessageBox.Show($"{Translations.Translation.GetTranslation("The number is withheld.")} \r\n{Translations.Translation.GetTranslation("If it is to be used anyway, press OK")}", Translations.Translation.GetTranslation("Withheld"), MessageBoxButton.OKCancel, MessageBoxImage.Question);
                    if (res == MessageBoxResult.OK)
                    {
                        return true;
                    }
                    if (res == MessageBoxResult.Cancel)
                    {
                        return false;
                    }
                }

                // Any other status ends here with an information message and a refusal.
                MessageBoxResult result = MessageBox.Show($"{Translations.Translation.GetTranslation("The entered number is not available, it has the status:")} {info.Number.NumberStatus}", Translations.Translation.GetTranslation("Not available"), MessageBoxButton.OK);
                return false;
            }
            return true;

        }

        public void AvailableCardSelectionChanged(RadGridView gridView)
        {

            // A cleared selection nulls the active and general selection but leaves the
            // replacement one.
            if (gridView.SelectedItem == null)
            {
                this.SelectedActiveCard = gridView.SelectedItem as MobileCard;
                this.SelectedCard = gridView.SelectedItem as MobileCard;
                return;
            }
            {
                // Selecting a card in the active grid clears the replacement selection, so after a
                // grid selection at most one of the two properties holds a card; SelectedCard
                // follows whichever grid changed last.
                this.SelectedReplacementCard = null;
                this.SelectedActiveCard = gridView.SelectedItem as MobileCard;
                this.SelectedCard = gridView.SelectedItem as MobileCard;
            }
        }

        public void AvailableCardCurrentCellChanged(RadGridView gridView)
        {
            GridViewCell cell = gridView.CurrentCell;
            // Remembers whether the current cell sits in the Closed column, for RemoveClosedCard.
            selectedClosed = cell != null && cell.DataColumn != null && cell.DataColumn.UniqueName == "Closed";
        }

        public void ReplacementCardSelectionChanged(RadGridView gridView)
        {
            if (gridView.SelectedItem == null)
            {
                this.SelectedReplacementCard = gridView.SelectedItem as MobileCard;
                this.SelectedCard = gridView.SelectedItem as MobileCard;
                return;
            }
            // Mirror of AvailableCardSelectionChanged: a replacement selection clears the active
            // one.
            this.SelectedActiveCard = null;
            this.SelectedReplacementCard = gridView.SelectedItem as MobileCard;
            this.SelectedCard = gridView.SelectedItem as MobileCard;
        }

        public async void NetworkOperatorSelectionChanged(RadComboBox combobox, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // The combobox item's text is parsed as a NetworkOperator name; Enum.Parse throws on
            // text that is not a member name.
            NetworkOperator networkOperator = (NetworkOperator)Enum.Parse(typeof(NetworkOperator), combobox.SelectedItem.ToString());
            var newTemplate = await mobileDataPresentation.GetNewItem(Mobile.Company, networkOperator);
            // A fresh template for the company and new operator supplies the addon list, replacing
            // the mobile's addons; a null template keeps them.
            if (newTemplate != null)
            {
                Mobile.SubscriptionAddons = newTemplate.SubscriptionAddons;
            }

        }

        public async void ActivateReplacementCard(RadButton button)
        {
            MobileCard replacementCard = button.DataContext as MobileCard;

            // A replacement card without an ICC can't be activated, so the click is ignored.
            if (string.IsNullOrEmpty(replacementCard.ICC)) return;

            // Activation saves the mobile on the server, so unsaved edits need a Yes first.
            if (mobile.ObjectState != MobilesObjectState.Unchanged)
            {

                string message = Translations.Translation.GetTranslation("All changes made on the mobile will be saved. Are you sure?");
                MessageBoxResult userRespond = MessageBox.Show(message, "", MessageBoxButton.YesNo, MessageBoxImage.Question);
                if (userRespond != MessageBoxResult.Yes)
                {
                    return;
                }
            }

            ShowBusyIndicator = true;
            // The card being replaced is the primary card carrying the mobile's number.
            MobileCardDTO primaryCard = Mobile.Cards.FirstOrDefault(c => c.Type == CardType.Primary && c.MSISDN == Mobile.MobileNumber);
            ResponseDTO result = await mobileService.ActivateReplacementCard(Mobile, primaryCard.Id, replacementCard.Id);
            ShowBusyIndicator = false;

            // On success the change handler is re-armed and SaveDoneEvent published. On failure
            // ungrouped errors take precedence over grouped ones and are also stored in Errors.
            if (result.Success)
            {
                if (mobile != null)
                {
                    if (mobile.ObjectState == MobilesObjectState.Unchanged)
                    {
                        mobile.PropertyChanged += Mobile_PropertyChanged;
                    }
                }
                if (eventHandler != null)
                {
                    await eventHandler.PublishOnUIThreadAsync(new SaveDoneEvent());
                }
            }
            else
            {
                if (result.Errors != null)
                {
                    Errors = result.Errors;
                    ShowErrorMessageDialog(result.Errors);
                }
                else if (result.GroupedErrors != null)
                    _dialog.ShowErrorsDialog(result.GroupedErrors, "Error Message");
            }
        }

        public async void CloseSmartwatchCard(RadButton button)
        {
            // Closing is refused for a card that is already closed, or while the mobile has
            // unsaved edits, and it needs a confirmation.
            var card = button.DataContext as MobileSmartWatch;
            if (card == null)
                return;
            else if (card.Closed.HasValue)
            {
                System.Windows.MessageBox.Show(Translations.Translation.GetTranslation("Smartwatch is already closed"));
                return;
            }
            else if (mobile.ObjectState != MobilesObjectState.Unchanged)
            {
                string message = Translations.Translation.GetTranslation("Please save the mobile first");
                System.Windows.MessageBox.Show(message, "", MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }
            var alert = MessageBox.Show(Translations.Translation.GetTranslation("Are you sure you want to close the card?"), Translations.Translation.GetTranslation("Close Smartwatch"), System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Question);
            if (alert != MessageBoxResult.Yes)
                return;

            // The service deactivates by the smartwatch's MobileId; on success SaveDoneEvent is
            // published.
            ResponseDTO<bool> response = await mobileService.DeactivateSmartwatch(card.MobileId);
            if (!response.Success)
            {
                ShowErrorMessageDialog(response.Errors);
                return;
            }
            if (mobile != null)
            {
                if (mobile.ObjectState == MobilesObjectState.Unchanged)
                {
                    mobile.PropertyChanged += Mobile_PropertyChanged;
                }
            }
            if (eventHandler != null)
            {
                await eventHandler.PublishOnUIThreadAsync(new SaveDoneEvent());
            }
        }

        public void ClearReplacementCard(RadButton button)
        {
            MobileCard card = button.DataContext as MobileCard;

            // Empties a replacement card's ICC and creation date, then notifies Mobile so the
            // bindings refresh.
            card.ICC = null;
            card.Created = null;

            NotifyOfPropertyChange(() => Mobile);
        }

        public void AddonCellEditEnded(GridViewCellEditEndedEventArgs e)
        {
            var data = e.Cell.DataContext as SubscriptionAddonMobile;
            if (e.Cell.DataColumn.UniqueName.ToString() == "Addon")
            {
                if (e.NewData != null)
                {
                    List<int> addons = Mobile.SubscriptionAddons.Select(sa => sa.SubscriptionAddonId).ToList();
                    // The edited row already carries the new id, so a count above 1 means another
                    // row has the same addon and the edit is reverted.
                    if (addons.Where(a => a == (int)e.NewData).Count() > 1)
                    {
                        MessageBox.Show(Translations.Translation.GetTranslation("The selected addon is already added to the mobile."));
                        data.SubscriptionAddonId = (int)e.OldData;
                        return;
                    }
                    else
                    {
                        // Otherwise the row gets the matching addon object from the operator's
                        // choices, or null when none matches.
                        var newAddon = Mobile.AddonComboboxSource.FirstOrDefault(cp => cp.Id == (int)e.NewData);
                        data.SubscriptionAddon = newAddon;
                    }
                }
            }
            else if (e.Cell.DataColumn.UniqueName.ToString() == "DiscountRate")
            {
                // A discount rate that is empty, below 0 or above 100 is set back to the old
                // value; 0 and 100 are allowed.
                if (e.NewData == null || e.NewData.ToString() == "" || (decimal)e.NewData < 0 || (decimal)e.NewData > 100)
                    data.DiscountRate = (decimal)e.OldData;
                else
                    return;
            }
        }

        public void CreateAddon()
        {
            // New addons start with a 0 discount and go to the top of the list.
            SubscriptionAddonMobile item = new SubscriptionAddonMobile();
            item.DiscountRate = 0;
            mobile.InsertAddon(0, item);
        }

        public async void OpenTask()
        {
            // Needs a selected porting with a TaskId; selectedPortingHasTaskId reports whether
            // that holds.
            await eventHandler.PublishOnUIThreadAsync(new OpenTaskEvent(selectedPorting.TaskId.Value));
        }

        public void MobileAddonAddingEvent(GridViewAddingNewEventArgs e)
        {
            // The grid's own row creation is cancelled and replaced by CreateAddon, so new rows
            // get its defaults.
            CreateAddon();
            e.Cancel = true;
        }

        public void DeletingAddon(RadGridView subscriptionAddonGridview)
        {
            // First step of a two-step delete: remembers the selected row, and DeleteAddon removes
            // it.
            SubscriptionAddonMobile gridviewItemStoredProcedureRecord = subscriptionAddonGridview.SelectedItem as SubscriptionAddonMobile;
            addonToDelete = gridviewItemStoredProcedureRecord;
        }

        public void DeleteAddon()
        {
            // Does nothing without a remembered row, and forgets the row after removal, so a
            // second call removes nothing.
            if (addonToDelete != null)
            {
                mobile.RemoveAddon(addonToDelete);
                addonToDelete = null;
            }
        }

        public void CreateMobileProfile()
        {
            // New profiles start now, carry the mobile's number and go to the top of the list.
            Presentation.ProfileMobile profile = new Presentation.ProfileMobile();
            profile.StartDate = DateTime.Now;
            profile.MSISDN = mobile.MobileNumber;
            mobile.InsertProfile(0, profile);
        }

        public void DeletingMobileProfile(RadGridView mobileProfileGridview)
        {
            mobileProfileToDelete = mobileProfileGridview.SelectedItem as Presentation.ProfileMobile;
        }

        public void DeleteMobileProfile()
        {
            if (mobileProfileToDelete != null)
            {
                // Only profiles that haven't been saved (Id 0) are removed; a saved profile stays
                // in the list and remains remembered.
                if (mobileProfileToDelete.Id == 0)
                {
                    mobile.RemoveProfile(mobileProfileToDelete);
                    mobileProfileToDelete = null;
                }
                
            }
            NotifyOfPropertyChange(() => Mobile);
        }

        public void MobileProfileAddingEvent(GridViewAddingNewEventArgs e)
        {
            CreateMobileProfile();
            e.Cancel = true;
        }

        public void MobileProfileCellEditEnded(GridViewCellEditEndedEventArgs e)
        {
            var profile = e.Cell.DataContext as Presentation.ProfileMobile;
            if (e.Cell.DataColumn.UniqueName.ToString() == "StartDate" || e.Cell.DataColumn.UniqueName.ToString() == "EndDate")
            {
                // An end date on or before the start date is reverted; a null end date is allowed.
                // Example: start 10 May with end 10 May is refused.
                if (profile.EndDate <= profile.StartDate && profile.EndDate != null)
                {
                    MessageBox.Show(Translations.Translation.GetTranslation("A profile must have an end date that is after the start date."));
                    profile.EndDate = (DateTime?)e.OldData;
                }
            }
            if (e.Cell.DataColumn.UniqueName.ToString() == "Profile")
            {
                if (e.NewData != null)
                {
                    // An id with no matching company profile changes nothing.
                    var newProfile = SupportData.CompanyProfiles.FirstOrDefault(cp => cp.Id == (int)e.NewData);
                    if (newProfile == null)
                    {
                        return;
                    }
                    // A closed profile, or a pool profile while the company has no active pool,
                    // reverts the id; any other profile sets the profile object.
                    if (newProfile.Closed != null)
                    {
                        MessageBox.Show(Translations.Translation.GetTranslation("It is not possible to select a closed profile."));
                        profile.ProfileId = (int)e.OldData;
                    }
                    else if (newProfile.Type == ProfileType.PoolProfile && !SupportData.ActivePoolInCompany)
                    {
                        MessageBox.Show(Translations.Translation.GetTranslation("It is not possible to select a pool profile when the company does not have an active pool."));
                        profile.ProfileId = (int)e.OldData;
                    }
                    else
                    {
                        profile.Profile = newProfile;
                    }
                }
            }
        }
        public void SuggestICCs_TextChanged(object sender, TextChangedEventArgs e)
        {
            var autoSuggestBox = sender as RadAutoSuggestBox;
            // Only typed text shorter than a full 20-character ICC refreshes the suggestions,
            // which are the reserved SIMs whose lowercased ICC contains the text.
            if (e.Reason == TextChangeReason.UserInput && autoSuggestBox.Text.Length < 20)
            {
                autoSuggestBox.ItemsSource = ReservedSims.Where(sim => sim.ICCNumber.ToLowerInvariant().Contains(autoSuggestBox.Text)).ToList();
            }
        }

        public void DiscountRateKeyUp(System.Windows.Controls.TextBox sender)
        {
            // Discount and monthly fee are linked both ways: a key in the discount box recomputes
            // the fee, and a key in the fee box recomputes the discount.
            mobile.CalculateMonthlyFee();
        }

        public void MonthlyFeeKeyUp(object sender)
        {
            mobile.CalculateDiscountRate();
        }

        protected virtual void PublishEvent(object eventObject)
        {
            // Publishes on the UI thread without awaiting; derived classes may override it.
            eventHandler.PublishOnUIThreadAsync(eventObject);
        }

        #endregion

        public void RemoveClosedCard()
        {
            // Acts only when the current cell was in the Closed column and a card is selected,
            // then clears that card's closing date.
            if (!selectedClosed || SelectedCard == null)
                return;
            SelectedCard.Closed = null;
        }

        public void SetAnonCallerID(FrameworkElement element)
        {
            // Expects a CheckBox; checked writes "anonymous" and unchecked an empty string.
            mobile.PBXSetup.CID = (element as System.Windows.Controls.CheckBox).IsChecked.GetValueOrDefault() ? "anonymous" : "";
        }

        public bool CallerIdIsValid
        {
            get => callerIdIsValid;
            set
            {
                callerIdIsValid = value;
                NotifyOfPropertyChange(() => CallerIdIsValid);
            }
        }
        public void ValidateCallerID(FrameworkElement element)
        {
            var matches = numberrx.Matches((element as System.Windows.Controls.TextBox).Text);
            // A caller id is valid when it is 1 to 25 digits, empty, or exactly "anonymous", which
            // covers both values SetAnonCallerID writes. Example: "4512345678" passes,
            // "+4512345678" fails because "+" is not a digit.
            if ((matches.Count == 1 || (element as System.Windows.Controls.TextBox).Text == "") || (element as System.Windows.Controls.TextBox).Text == "anonymous")
            {
                CallerIdIsValid = true;
            }
            else
            {
                CallerIdIsValid = false;
            }
        }
        public void DeleteEvent(FrameworkElement element)
        {
            // Deleting an event needs function 10124.
            if (!VerifyUserCanDeleteEvents())
            {
                System.Windows.MessageBox.Show(Translations.Translation.GetTranslation("You do not have permission to delete events"));
                return;
            }
            // The row item is reached through the button's parent cell with dynamic binding, so a
            // different visual tree fails at run time rather than at compile time.
            dynamic parentRow = (element as RadButton).Parent as GridViewCell;
            dynamic item = parentRow.ParentRow.Item;
            mobile.RemoveEvent(item as MobileEvent);
        }

        /// <summary>
        /// With the SYSAZA voicemail type, empty extensions and the listed operator voicemail numbers
        /// are replaced with the first entry of the other list. Any other extension is kept.
        /// </summary>
        public void SetExtension(FrameworkElement element)
        {
            if (mobile.Features.VoicemailType == VoicemailType.SYSAZAVoicemail)
            {

                // Example: a DND extension of 30808030, or an empty one, becomes 30906060; each of
                // the three extensions is checked on its own.
                if (OperatorSysazaVoicemailNumbers.Contains(mobile.PBXSetup.DNDExtension) || string.IsNullOrEmpty(mobile.PBXSetup.DNDExtension))
                {
                    mobile.PBXSetup.DNDExtension = ZalmenixVoicemailNumbers.First();
                }
                if (OperatorSysazaVoicemailNumbers.Contains(mobile.PBXSetup.BusyExtension) || string.IsNullOrEmpty(mobile.PBXSetup.BusyExtension))
                {
                    mobile.PBXSetup.BusyExtension = ZalmenixVoicemailNumbers.First();
                }
                if (OperatorSysazaVoicemailNumbers.Contains(mobile.PBXSetup.UnavailExtension) || string.IsNullOrEmpty(mobile.PBXSetup.UnavailExtension))
                {
                    mobile.PBXSetup.UnavailExtension = ZalmenixVoicemailNumbers.First();
                }
            }

        }

        public async void SetESimCard(RadButton button)
        {
            // Asks first, then fetches a free eSIM for the WL operator and the mobile's network
            // operator and attaches it to the clicked card.
            MessageBoxResult answer = MessageBox.Show(Translations.Translation.GetTranslation("Are you sure you want to choose ESim?"), "ESim", MessageBoxButton.YesNo, MessageBoxImage.Question);
            if (answer != MessageBoxResult.Yes)
                return;

            MobileCard mobileCard = button.DataContext as MobileCard;

            try
            {
                ShowBusyIndicator = true;

                ResponseDTO<SimCardDTO> response = await cardRepository.GetFreeSimCard(WLOperatorID, mobile.NetworkOperator, Mobiles.Contracts.Enums.SimCardType.Esim);
                if (!response.Success)
                {
                    ShowBusyIndicator = false;

                    ShowErrorMessageDialog(response.Errors);
                    return;
                }
                mobileCard.SimCard = response.Data;

            }
            finally
            {
                // Clears the busy flag on every path, including the early return after an error.
                ShowBusyIndicator = false;
            }

        }

        public async void AddESimCard()
        {
            if (SelectedCard == null)
                return;
            // Works only when a card with the selected card's Id is in Mobile.Cards.
            if (!Mobile.Cards.Any(x => x.Id == SelectedCard.Id))
            {
                return;
            }
            string message = "Are you sure you want to switch to ESim?";
            // The question text depends on whether the card already is an eSIM.
            if (SelectedCard.IsESim)
            {
                message = "Are you sure you want to choose a new SIM card?";
            }
            MessageBoxResult answer = MessageBox.Show(Translations.Translation.GetTranslation(message), "ESim", MessageBoxButton.YesNo, MessageBoxImage.Question);
            if (answer != MessageBoxResult.Yes)
            {
                return;
            }
            try
            {
                ShowBusyIndicator = true;

                ResponseDTO<SimCardDTO> response = await cardRepository.GetFreeSimCard(WLOperatorID, mobile.NetworkOperator, Mobiles.Contracts.Enums.SimCardType.Esim);
                if (!response.Success)
                {
                    ShowBusyIndicator = false;

                    ShowErrorMessageDialog(response.Errors);
                    return;
                }
                // The new SIM is written both to the card in Mobile.Cards and to SelectedCard,
                // since these can be different objects with the same Id.
                Mobile.Cards.Where(x => x.Id == SelectedCard.Id).First().ICC = response.Data.ICC;
                Mobile.Cards.Where(x => x.Id == SelectedCard.Id).First().SimCard = response.Data;
                SelectedCard.SimCard = response.Data;
                SelectedCard.ICC = response.Data.ICC;
                NotifyOfPropertyChange(() => Mobile);
                NotifyOfPropertyChange(() => SelectedCard);

            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }

        public async void GetNetworkDetails()
        {
            // Loads the mobile's network details, then the HLR APN, HSS APN and camel lists one
            // after another.
            NetworkDetailsLoaded = false;
            ShowBusyIndicator = true;
            ResponseDTO<MobileNetworkDetailDTO> networkDetail = await mobileService.GetMobileNetworkDetails(Mobile.Id);
            if (!networkDetail.Success)
            {
                ShowBusyIndicator = false;
                ShowErrorMessageDialog(networkDetail.Errors);
                return;
            }

            ResponseDTO<Dictionary<int, string>> hlrApnResponse = await mobileService.GetHLRAPNs(Mobile.NetworkOperator);
            ResponseDTO<Dictionary<int, string>> hssApnResponse = await mobileService.GetHSSAPNs(Mobile.NetworkOperator);
            ResponseDTO<Dictionary<int, string>> camelsResponse = await mobileService.GetCamels(Mobile.NetworkOperator);

            ShowBusyIndicator = false;

            // If any of the three lookups fails, nothing is applied and NetworkDetailsLoaded stays
            // false.
            if (!hlrApnResponse.Success || !hssApnResponse.Success || !camelsResponse.Success)
            {
                // Collects the errors of all three calls into a new list; a missing error list
                // adds nothing.
                List<ErrorDTO> errors = new List<ErrorDTO>(hlrApnResponse.Errors ?? new List<ErrorDTO>());
                errors.AddRange(hssApnResponse.Errors ?? new List<ErrorDTO>());
                errors.AddRange(camelsResponse.Errors ?? new List<ErrorDTO>());
                ShowErrorMessageDialog(errors);
                return;
            }

            NetworkDetail = networkDetail.Data;
            HlrAPNs = hlrApnResponse.Data;
            HssAPNs = hssApnResponse.Data;
            // Camel profiles are split by name: a value containing "-O" is originating and one
            // containing "-T" terminating. A value with both lands in both lists, and one with
            // neither lands in none.
            OriginatingCamels = camelsResponse.Data.Where(x => x.Value.Contains("-O")).ToDictionary(x => x.Key, x => x.Value);
            TerminatingCamels = camelsResponse.Data.Where(x => x.Value.Contains("-T")).ToDictionary(x => x.Key, x => x.Value);

            // Only LorvaNo mobiles have their current APN and camel choices set from the services.
            if (Mobile.NetworkOperator == NetworkOperator.WM_LorvaNo)
            {
                // A service entry that is missing leaves the matching selection at its previous
                // key.
                var hlr = networkDetail.Data.Services.Where(x => x.Id == "HLR_APN").FirstOrDefault();
                if (hlr != null)
                {
                    SelectedHLRApn = (int)hlr.TypeId;
                }
                var hss = networkDetail.Data.Services.Where(x => x.Id == "HSS_APN").FirstOrDefault();
                if (hss != null)
                {
                    SelectedHSSApn = (int)hss.TypeId;
                }
                var oCamel = networkDetail.Data.Services.Where(x => x.Id == "O_CSI").FirstOrDefault();
                if (oCamel != null)
                {
                    SelectedOriginatingCamel = (int)oCamel.TypeId;
                }
                var tCamel = networkDetail.Data.Services.Where(x => x.Id == "T_CSI").FirstOrDefault();
                if (tCamel != null)
                {
                    SelectedTerminatingCamel = (int)tCamel.TypeId;
                }
            }

            NetworkDetailsLoaded = true;
        }

        public async void UpdateNetworkDetails()
        {
            NetworkDetailsLoaded = false;
            ShowBusyIndicator = true;
            List<ErrorDTO> errors = new List<ErrorDTO>();

            // The camel update runs first and the APN update second, each only with its
            // permission.
            if (CanUpdateCamelProfiles)
            {
                ResponseDTO<MobileNetworkDetailDTO> updateResponse = await mobileService.UpdateCamelProfiles(Mobile, SelectedOriginatingCamel, SelectedTerminatingCamel);
                if (!updateResponse.Success)
                {
                    errors.AddRange(updateResponse.Errors);
                }
                else
                {
                    // Each success replaces NetworkDetail, so when both updates succeed the APN
                    // response is what remains shown.
                    NetworkDetail = updateResponse.Data;
                }
            }
            if (CanUpdateAPNProfiles)
            {
                ResponseDTO<MobileNetworkDetailDTO> updateResponse = await mobileService.UpdateAPNProfiles(Mobile, SelectedHSSApn, SelectedHLRApn);
                if (!updateResponse.Success)
                {
                    errors.AddRange(updateResponse.Errors);
                }
                else
                {
                    NetworkDetail = updateResponse.Data;
                }
            }

            ShowBusyIndicator = false;

            // Errors from either call are shown together, and NetworkDetailsLoaded stays false
            // after any error.
            if (errors.Any())
            {
                ShowErrorMessageDialog(errors);
                return;
            }

            NetworkDetailsLoaded = true;
        }
        /// <summary>
        /// Both flags are notified by the SelectedPorting setter.
        /// </summary>
        public bool selectedPortingHasTaskId { get { return SelectedPorting != null && SelectedPorting.TaskId.HasValue; } }
        public bool selectedPortingHasValue { get { return SelectedPorting != null; } }

        public async Task GetNewPortingStatusTask()
        {
            // Without a selected porting no request is made.
            if (selectedPorting != null)
            {
                var result = await mobileService.PortingStatusGetNewTask(selectedPorting);
            }
        }

        public void SetIccSelectedCard()
        {
            if (Mobile == null || !Mobile.Cards.Any())
            {
                return;
            }

            // Picks the primary card whose RelatedTo is "PrimaryCard"; nothing changes when no
            // such card exists.
            MobileCardDTO activeCard = Mobile.Cards.Where(x => x.Type == CardType.Primary && x.RelatedTo == "PrimaryCard").FirstOrDefault();
            if (activeCard == null)
            {
                return;
            }
            else
            {
                // A card that isn't a MobileCard instance becomes a null selection through the as
                // cast.
                SelectedCard = activeCard as MobileCard;

            }
        }

        public void Handle(LanguageChanged message)
        {
            // Retranslates the view's texts; nothing happens while TranslateView is unset.
            TranslateView?.TranslateNow();
        }
    }
}
