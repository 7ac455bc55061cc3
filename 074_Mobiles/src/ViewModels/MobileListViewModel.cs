/*
 * Runs a grid of a company's mobile subscriptions and the details panel beside it. It loads
 * mobiles and support data through the converter and keeps the row count text, selection and busy
 * flag in step. It also reacts to aggregator events for new, refresh, save, search, expand and
 * panel layout. Creating, saving and deleting go through mobileService, with dialogs for
 * confirmation and errors, and each service call raises UpdatingData before it and clears it in a
 * finally block. Edits on the selected mobile arrive as view callbacks that validate the input,
 * revert a rejected cell and hand the change to the mobile object itself.
 */
using Telerik.Windows.Controls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls.GridView;

using System.Collections.ObjectModel;
using Events.Enums;
using Mobiles.Contracts.DTOs;
using Mobiles.Dialogs;
using Mobiles.Contracts;
using Mobiles.DTO;
using Mobiles.Presentation;
using WPFDialogs;
using Caliburn.Micro;
using AutoMapper;
using Mobiles.Dialogs.DialogResults;
using Serilog;
using Events;
using Microsoft.Extensions.Configuration;
using System.Windows.Media;
using Translations;
using Mobiles.Contracts.Enums;
using WpfControls;
using Authentication;
using ApiClients.CompanyServiceAPI;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Input;
using Autofac.Core;
using Telerik.Windows.Data;

namespace Mobiles.ViewModels
{
    /// <summary>
    /// Registers itself with the event aggregator in the constructor and unregisters only in
    /// TryClose, so published events of every handled type keep reaching this instance until the
    /// view is closed.
    /// </summary>
    public class MobileListViewModel : CommonListViewModel, IHandle<TableSearchEvent>, IHandle<ShowAllDetailsEvents>, IHandle<ChangeMobileDetailsLocationEvent>
    {
        private readonly IPresentationDataConverter<Mobiles.Presentation.Mobile> mobileConverter;
        private readonly IMobileService mobileService;
        private readonly IEventAggregator eventHandler;
        private readonly IMobileDialog _dialog;
        private readonly ILogger _logger;
        private readonly IConfiguration configuration;
        private readonly ITokenManager tokenManager;
        private readonly ICompanyAnonymousCallsClient companyAnonymousCallsClient;
        /// <summary>
        /// Besides the three interfaces named here, NewEvent, RefreshEvent, SaveEvent,
        /// ShowDetailsEvent and ExpandToggleEvent are handled through overrides of the base class.
        /// </summary>
        private string searchText;
        private Brush radDataBarColour;
        private string currentEventDesc;

        /// <summary>
        /// Lazy cache for EventTypeTexts, built from the MobileEventType enum on first read and
        /// reused afterwards.
        /// </summary>
        private List<EventTypeText> eventTypeTexts;
        /// <summary>
        /// Set by DeletingAddon and consumed by DeleteAddon, so a grid deletion is a two-step
        /// handshake: remember the row first, then remove it.
        /// </summary>
        private SubscriptionAddonMobile addonToDelete;
        /// <summary>
        /// Same two-step pattern as addonToDelete, filled by DeletingMobileProfile and cleared by
        /// DeleteMobileProfile after a removal.
        /// </summary>
        private ProfileMobile mobileProfileToDelete;
        List<ErrorDTO> errors;
        /// <summary>
        /// Starts as an empty collection rather than null, so SetRowCountText, Clear and the LINQ
        /// lookups can run before the first load.
        /// </summary>
        private ObservableCollection<Mobiles.Presentation.Mobile> mobiles = new ObservableCollection<Mobiles.Presentation.Mobile>();
        /// <summary>
        /// Null means no row is selected; the panel getters return false and most edit callbacks
        /// return early in that case.
        /// </summary>
        private Mobiles.Presentation.Mobile selectedMobile = null;
        private List<Mobiles.Presentation.Mobile> selectedMobiles = new List<Mobiles.Presentation.Mobile>();
        Mobiles.Presentation.MobileSupportData supportData = new Mobiles.Presentation.MobileSupportData();

        /// <summary>
        /// Backing field for UpdatingData; the setter only publishes a busy event when this value
        /// actually flips.
        /// </summary>
        private bool updatingData = false;


        private bool showGroupPanel = false;
        private bool showRowCount = false;
        /// <summary>
        /// Remembers whether details should open automatically; CloseOptions copies it back into
        /// showOptions so the next selection reopens the panel.
        /// </summary>
        private bool showDetailsAuto = false;
        /// <summary>
        /// True only while the panel was opened by a docked ShowDetailsEvent; OptionsMouseLeave
        /// closes the panel only in that mode.
        /// </summary>
        private bool usingDock = false;
        /// <summary>
        /// Decides whether ShowOptions drives the horizontal or the vertical details panel;
        /// ChangeOptionLocation sets it from the chosen location.
        /// </summary>
        private bool isHorizontal = true;
        /// <summary>
        /// Holds the same collection instance that GetMobiles assigns to Mobiles, so clearing
        /// Mobiles in place also empties this reference. Only GetMobiles reassigns it.
        /// </summary>
        public ObservableCollection<Mobiles.Presentation.Mobile> originalDatasource = new ObservableCollection<Mobiles.Presentation.Mobile>();
        /// <summary>
        /// Keeps the services for later calls and registers with the aggregator immediately, which
        /// is why TryClose must unsubscribe.
        /// </summary>
        public MobileListViewModel(IPresentationDataConverter<Mobiles.Presentation.Mobile> presentationMobileConverter,
            IMobileService mobileService,
            IEventAggregator eventAggregator,
            IMobileDialog dialog,
            ILogger logger,
            IConfiguration configuration,
            ICompanyAnonymousCallsClient companyAnonymousCallsClient,
            ITokenManager tokenManager) : base(configuration,eventAggregator)
        {
            this.mobileConverter = presentationMobileConverter;
            this.mobileService = mobileService;
            this.companyAnonymousCallsClient = companyAnonymousCallsClient;
            this.eventHandler = eventAggregator;
            eventHandler.Subscribe(this);
            _dialog = dialog;
            _logger = logger;
            this.configuration = configuration;
            this.tokenManager = tokenManager;
        }

        public ObservableCollection<Mobiles.Presentation.Mobile> Mobiles
        {
            get => mobiles;
            // Assigning a new collection attaches Mobile_PropertyChanged to each item present at
            // that moment; items inserted later, such as a new mobile added at index 0, are not
            // hooked by this setter. The equality check compares references, so reassigning the
            // same instance does nothing.
            set
            {
                if (mobiles == value) return;


                mobiles = value;

                // A null collection is stored as is and skips the loop, but SetRowCountText below
                // then reads Mobiles and needs a non-null value.
                if (mobiles != null)
                {
                    foreach (var mobile in mobiles)
                    {
                        mobile.PropertyChanged += Mobile_PropertyChanged;
                    }
                }

                NotifyOfPropertyChange(() => Mobiles);
                SetRowCountText();
            }
        }

        /// <summary>
        /// Only a change of Closed affects the active count, so other property changes are ignored
        /// to avoid rebuilding the text on every edit.
        /// </summary>
        private void Mobile_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if(e.PropertyName == "Closed")
            {
                SetRowCountText();
            }
        }

        /// <summary>
        /// Active counts mobiles whose Closed is null. With 5 mobiles, 1 closed and 2 selected the
        /// text reads "Active: 4, Total: 2/5"; with nothing selected it reads "Active: 4, Total:
        /// 5", using the translated labels.
        /// </summary>
        public override void SetRowCountText()
        {
            string rowText = $"{Translation.GetTranslation("Active")}: {Mobiles.Where(m => m.Closed == null).Count()}";
            if (SelectedMobiles.Count() > 0)
                rowText = $"{rowText}, {Translation.GetTranslation("Total")}: {SelectedMobiles.Count()}/{Mobiles.Count()}";
            else
                rowText = $"{rowText}, {Translation.GetTranslation("Total")}: {Mobiles.Count()}";
            RowCountText = rowText;
        }

        /// <summary>
        /// Colour for the data usage bar of the selected mobile, set by the SelectedMobile setter.
        /// </summary>
        public Brush DataBarColour
        {
            get => radDataBarColour;
            set
            {
                radDataBarColour = value;
                NotifyOfPropertyChange(() => DataBarColour);
            }
        }

        public Mobiles.Presentation.Mobile SelectedMobile
        {
            get => selectedMobile;

            // Changing the selection also re-applies showOptions through the ShowOptions setter,
            // so the orientation panels and their notifications are raised again for the new row.
            set
            {
                if (selectedMobile == value) return;
                selectedMobile = value;
                ShowOptions = showOptions;
                if (selectedMobile != null)
                {
                    // The ratio is computed in double, so a zero limit gives Infinity or NaN
                    // instead of an exception. Both fail the 0.5 test and, since usage is then not
                    // below the limit, end as OrangeRed. Example: 3 of 10 is 0.3 and gives
                    // LimeGreen, 7 of 10 stays YellowGreen, and 10 of 10 gives OrangeRed.
                    Double percentage = (Double)selectedMobile.DataUsage / (Double)selectedMobile.DataLimit;
                    DataBarColour = Brushes.YellowGreen;
                    if (percentage < 0.5)
                    {
                        DataBarColour = Brushes.LimeGreen;
                    }
                    else if (!(selectedMobile.DataUsage < selectedMobile.DataLimit))
                    {
                        DataBarColour = Brushes.OrangeRed;
                    }
                }

                NotifyOfPropertyChange(() => SelectedMobile);
            }
        }
        public string CurrentEventDesc
        {
            get => currentEventDesc;
            set
            {
                currentEventDesc = value;
                NotifyOfPropertyChange(() => CurrentEventDesc);
            }
        }

        private bool showOptions = false;
        /// <summary>
        /// Reading returns false while no mobile is selected, whatever the stored flag is. Writing
        /// stores the flag and pushes it to the horizontal or the vertical panel according to
        /// isHorizontal, always switching the other panel off.
        /// </summary>
        public bool ShowOptions
        {
            get
            {
                if (selectedMobile == null)
                {
                    return false;
                }
                return showOptions;
            }
            set
            {

                showOptions = value;

                if (isHorizontal)
                {
                    ShowDetailsHorizontal = value;
                    ShowDetailsVertical = false;
                }
                else
                {
                    ShowDetailsVertical = value;
                    ShowDetailsHorizontal = false;
                }

                NotifyOfPropertyChange(() => ShowOptions);
            }
        }

        /// <summary>
        /// True when the employee has access to the checked function, or when the current UTC day
        /// is the first or the last day of the month. For example, in a 30-day month days 1 and 30
        /// pass for everyone.
        /// </summary>
        public bool AllowedToChangePricePlan
        {
            get
            {
                return tokenManager.ValidateEmployeeAccessToFunction(11109) || (DateTime.UtcNow.Day == 1 || DateTime.UtcNow.Day == DateTime.DaysInMonth(DateTime.UtcNow.Year, DateTime.UtcNow.Month));
            }
        }

        public bool CanShowOpeatorLog
        {
            get
            {
                return tokenManager.ValidateEmployeeAccessToFunction(10194);
            }
        }

        /// <summary>
        /// Also guards against a null token manager, which the two properties above do not do.
        /// </summary>
        public bool CanUserChangeRoamingLimit
        {
            get => (tokenManager != null && tokenManager.ValidateEmployeeAccessToFunction(10258));
        }

        public List<Mobiles.Presentation.Mobile> SelectedMobiles
        {
            get => selectedMobiles;
            // A null assignment is stored as an empty list, so SetRowCountText and other callers
            // can always count it. Every real change refreshes the row text and publishes
            // MobilesSelectionChangedEvent on the UI thread without awaiting it.
            set
            {
                if (selectedMobiles == value) return;

                selectedMobiles = value ?? new List<Mobiles.Presentation.Mobile>();

                NotifyOfPropertyChange(() => SelectedMobiles);
                SetRowCountText();
                eventHandler.PublishOnUIThreadAsync(new Events.MobilesSelectionChangedEvent());
            }
        }

        public Mobiles.Presentation.MobileSupportData SupportData
        {
            get => supportData;
            // Raises a second notification for SupportData.Employees so bindings on that nested
            // list refresh when the whole support data object is replaced.
            set
            {
                if (supportData == value) return;

                supportData = value;

                NotifyOfPropertyChange(() => SupportData);
                NotifyOfPropertyChange(() => SupportData.Employees);
            }
        }

        public bool UpdatingData
        {
            get => updatingData;
            // The busy event is published only on a real change, so the repeated false assignments
            // in finally blocks after an earlier reset publish nothing further.
            set
            {
                if (updatingData == value) return;

                updatingData = value;
                NotifyOfPropertyChange(() => UpdatingData);
                eventHandler.PublishOnUIThreadAsync(new Events.BusyStateChangedEvent(this.updatingData));
            }
        }

        /// <summary>
        /// Each ShowGroup property below follows the same pattern: store the flag, notify only on
        /// change. ToggleButtons sets all of them together and the ToggleGroup methods flip them
        /// one at a time.
        /// </summary>
        public bool ShowGroupOptions
        {
            get => showGroupOptions;
            set
            {
                if (showGroupOptions == value) return;
                showGroupOptions = value;
                NotifyOfPropertyChange(() => ShowGroupOptions);
            }
        }

        public bool ShowGroupBarrings
        {
            get => showGroupBarrings;
            set
            {
                if (showGroupBarrings == value) return;
                showGroupBarrings = value;
                NotifyOfPropertyChange(() => ShowGroupBarrings);
            }
        }

        public bool ShowGroupOperator
        {
            get => showGroupOperator;
            set
            {
                if (showGroupOperator == value) return;
                showGroupOperator = value;
                NotifyOfPropertyChange(() => ShowGroupOperator);
            }
        }

        public bool ShowGroupAPNData
        {
            get => showGroupAPNData;
            set
            {
                if (showGroupAPNData == value) return;
                showGroupAPNData = value;
                NotifyOfPropertyChange(() => ShowGroupAPNData);
            }
        }

        public bool ShowGroupData
        {
            get => showGroupData;
            set
            {
                if (showGroupData == value) return;
                showGroupData = value;
                NotifyOfPropertyChange(() => ShowGroupData);
            }
        }

        public bool ShowGroupVoicemail
        {
            get => showGroupVoicemail;
            set
            {
                if (showGroupVoicemail == value) return;
                showGroupVoicemail = value;
                NotifyOfPropertyChange(() => ShowGroupVoicemail);
            }
        }

        public bool ShowGroupPBX
        {
            get => showGroupPBX;
            set
            {
                if (showGroupPBX == value) return;
                showGroupPBX = value;
                NotifyOfPropertyChange(() => ShowGroupPBX);
            }
        }

        public bool ShowGroupSpeedstop
        {
            get => showGroupSpeedstop;
            set
            {
                if (showGroupSpeedstop == value) return;
                showGroupSpeedstop = value;
                NotifyOfPropertyChange(() => ShowGroupSpeedstop);
            }
        }
        public bool ShowGroupAddons
        {
            get => showGroupAddons;
            set
            {
                if (showGroupAddons == value) return;
                showGroupAddons = value;
                NotifyOfPropertyChange(() => ShowGroupAddons);
            }
        }
        public bool ShowGroupProfiles
        {
            get => showGroupProfiles;
            set
            {
                if (showGroupProfiles == value) return;
                showGroupProfiles = value;
                NotifyOfPropertyChange(() => ShowGroupProfiles);
            }
        }

        public bool ShowGroupContacts
        {
            get => showGroupContacts;
            set
            {
                if (showGroupContacts == value) return;
                showGroupContacts = value;
                NotifyOfPropertyChange(() => ShowGroupContacts);
            }
        }
        public bool ShowGroupRoaming
        {
            get => showGroupRoaming;
            set
            {
                if (showGroupRoaming == value) return;
                showGroupRoaming = value;
                NotifyOfPropertyChange(() => ShowGroupRoaming);
            }
        }

        public bool ShowGroupInvoice
        {
            get => showGroupInvoice;
            set
            {
                if (showGroupInvoice == value) return;
                showGroupInvoice = value;
                NotifyOfPropertyChange(() => ShowGroupInvoice);
            }
        }
        public bool ShowGroupExtension
        {
            get => showGroupExtension;
            set
            {
                if (showGroupExtension == value) return;
                showGroupExtension = value;
                NotifyOfPropertyChange(() => ShowGroupExtension);
            }
        }
        public bool ShowGroupEvent
        {
            get => showGroupEvent;
            set
            {
                if (showGroupEvent == value) return;
                showGroupEvent = value;
                NotifyOfPropertyChange(() => ShowGroupEvent);
            }
        }

        /// <summary>
        /// Every section group starts collapsed until ToggleButtons or a ToggleGroup method changes
        /// it.
        /// </summary>
        private bool showGroupOptions = false;
        private bool showGroupBarrings = false;
        private bool showGroupOperator = false;
        private bool showGroupAPNData = false;
        private bool showGroupData = false;
        private bool showGroupVoicemail = false;
        private bool showGroupPBX = false;
        private bool showGroupSpeedstop = false;
        private bool showGroupAddons = false;
        private bool showGroupProfiles = false;
        private bool showGroupContacts = false;
        private bool showGroupRoaming = false;
        private bool showGroupInvoice = false;
        private bool showGroupExtension = false;
        private bool showGroupEvent = false;

        /// <summary>
        /// Row and column of the details panel in the view's layout grid, set by
        /// ChangeOptionLocation.
        /// </summary>
        private int detailsGridRow = 0;
        private int detailsGridColumn = 0;
        public int DetailsGridRow
        {
            get => detailsGridRow;
            set
            {
                if (detailsGridRow == value) return;
                detailsGridRow = value;
                NotifyOfPropertyChange(() => DetailsGridRow);
            }
        }
        public int DetailsGridColumn
        {
            get => detailsGridColumn;
            set
            {
                if (detailsGridColumn == value) return;
                detailsGridColumn = value;
                NotifyOfPropertyChange(() => DetailsGridColumn);
            }
        }

        private bool showDetailsVertical = false;
        /// <summary>
        /// Like ShowOptions, both orientation getters hide the panel while no mobile is selected,
        /// even if the stored flag is true.
        /// </summary>
        public bool ShowDetailsVertical
        {
            get
            {
                if (selectedMobile == null)
                {
                    return false;
                }
                return showDetailsVertical;
            }
            set
            {
                showDetailsVertical = value;
                NotifyOfPropertyChange(() => ShowDetailsVertical);
            }
        }

        private bool showDetailsHorizontal = false;
        public bool ShowDetailsHorizontal
        {
            get
            {
                if (selectedMobile == null)
                {
                    return false;
                }
                return showDetailsHorizontal;
            }
            set
            {
                showDetailsHorizontal = value;
                NotifyOfPropertyChange(() => ShowDetailsHorizontal);
            }
        }

        /// <summary>
        /// Built once per view model; later reads return the same list instance.
        /// </summary>
        public List<EventTypeText> EventTypeTexts
        {
            get
            {
                if (eventTypeTexts == null)
                {
                    var items = EnumDataSource.FromType<MobileEventType>();
                    eventTypeTexts = items.Select(t => new EventTypeText(t)).ToList();
                }

                return eventTypeTexts;
            }
        }
        //Actions
        private async Task OpenMobileDetails(Mobiles.Presentation.Mobile mobile)
        { 
            var portStatusResp = await mobileService.GetPortingStatuses(mobile.Company, mobile.Id);
            if (portStatusResp.Success)
            {
                mobile.SetPortingStatus(portStatusResp.Data);
            }
            await eventHandler.PublishOnUIThreadAsync(new OpenPageEvent(typeof(MobileDetailsViewModel), new MobileDetailsDTO(GetFilteredPublicMobileIpAddresses(mobile.Features.IPNumber), mobile, SupportData)));
        }

        public List<PublicMobileIpAddressDTO> GetFilteredPublicMobileIpAddresses(string selectedMobileIpNumber = "")
        {
            List<string> mobilesIpNumbers = mobiles.Where(m => m.Features != null && !string.IsNullOrEmpty(m.Features.IPNumber) && m.Features.IPNumber != selectedMobileIpNumber).Select(m => m.Features.IPNumber).ToList();

            var orderedIpList = SupportData.PublicMobileIpAddresses.Where(ip => !mobilesIpNumbers.Contains(ip.IpAddress))
                   .OrderBy(ip => ip.IP1)
                   .ThenBy(ip => ip.IP2)
                   .ThenBy(ip => ip.IP3)
                   .ThenBy(ip => ip.IP4)
            .ToList();
            return orderedIpList;
        }

        /// <summary>
        /// Set from the view so RowDoubleClick can see which column was double-clicked.
        /// </summary>
        public GridViewCell gridCell { get; set; }

        /// <summary>
        /// A double click in the column whose header equals this literal does nothing. Any other
        /// cell opens the details page.
        /// </summary>
        public async void RowDoubleClick(Mobiles.Presentation.Mobile mobile)
        {
            var cellHeaderText = this.gridCell.Column.Header.ToString();
            if (cellHeaderText == "Medarbejder")
            {
                return;
            }
            await OpenMobileDetails(mobile);
        }

        public async override Task LoadData()
        {
            await GetMobiles(CompanyId);
        }
        
        /// <summary>
        /// The order of steps matters. The list is emptied, support data is loaded before the
        /// mobiles, and the new collection replaces the old one through the Mobiles setter so the
        /// item handlers and row text are set up. Sorting maps a null Closed to DateTime.MaxValue,
        /// so open mobiles come first, then closed ones with the most recent closing date first,
        /// with ties ordered by MobileNumber.
        /// </summary>
        private async Task GetMobiles(int companyId)
        {
            try
            {
                UpdatingData = true;
                CompanyId = companyId;
                this.Mobiles.Clear();
                await GetMobileSupportData(companyId);
                var mobiles = await mobileConverter.GetItems(companyId);
                UpdatingData = false;
                this.Mobiles = new ObservableCollection<Mobiles.Presentation.Mobile>(
                mobiles.OrderByDescending(m => m.Closed ?? DateTime.MaxValue)
                       .ThenBy(m => m.MobileNumber)
                );
                this.originalDatasource = this.Mobiles;
            }
            finally
            {
                UpdatingData = false;
            }
        }

        /// <summary>
        /// Reloads the mobiles for the current CompanyId with the same ordering as GetMobiles.
        /// Support data is reloaded only when includeSupportData is true, as in a forced
        /// RefreshEvent. It does not reassign originalDatasource.
        /// </summary>
        private async Task RefreshMobiles(bool includeSupportData)
        {
            try
            {
                UpdatingData = true;
                if (includeSupportData)
                {
                    this.Mobiles.Clear();
                    await GetMobileSupportData(CompanyId);
                }
                var mobiles = await mobileConverter.GetItems(CompanyId);
                this.Mobiles = new ObservableCollection<Mobiles.Presentation.Mobile>(
                mobiles.OrderByDescending(m => m.Closed ?? DateTime.MaxValue)
                       .ThenBy(m => m.MobileNumber)
                );
            }
            finally
            {
                UpdatingData = false;
            }
        }

        private async Task GetMobileSupportData(int companyId)
        {
            SupportData = await mobileConverter.GetMobileSupportData(companyId);
        }

        /// <summary>
        /// Mobiles still in the Added state exist only locally, so they are removed from the grid
        /// and from the caller's list and announced with DeletedEvent, without any service call.
        /// The loop runs over a ToList copy, so removing them from the argument does not disturb
        /// the enumeration. The remaining mobiles are marked Deleted and handed to
        /// HandleMobilesDeletion, which is async void and not awaited.
        /// </summary>
        public async Task DeleteSelectedMobiles(List<Mobiles.Presentation.Mobile> mobiles)
        {
            var mobilesNewlyAdded = mobiles.Where(m => m.ObjectState == MobilesObjectState.Added).ToList();
            if (mobilesNewlyAdded.Count() > 0)
            {
                foreach (var mobile in mobilesNewlyAdded)
                {
                    this.Mobiles.Remove(mobile);
                    mobiles.Remove(mobile);
                    await eventHandler.PublishOnUIThreadAsync(new DeletedEvent<Mobiles.Presentation.Mobile>(mobile));
                }
            }
            
            if (mobiles.Count() > 0)
            {
                foreach (var mobile in mobiles)
                {
                    mobile.SetObjectState(MobilesObjectState.Deleted);
                }
                HandleMobilesDeletion(mobiles);
            }
        }


        /// <summary>
        /// Only one unsaved new mobile may exist at a time; otherwise a message box blocks the
        /// creation.
        /// </summary>
        private async Task CreateNewMobile(int companyId)
        {
            try
            {
                if (mobiles.Any(m => m.ObjectState == MobilesObjectState.Added))
                    MessageBox.Show(Translation.GetTranslation("The ongoing mobile creation must be saved before a new mobile can be created."), Translation.GetTranslation("Mobile creation"));
                else
                {
                    UpdatingData = true;
                    // New mobiles are always created with the LORVANO operator.
                    var newMobile = await mobileConverter.GetNewItem(companyId, NetworkOperator.LORVANO);
                    newMobile.ObjectState = MobilesObjectState.Added;

                    UpdatingData = false;
                    // The new mobile goes to the top of the grid. CancelAddMobile is passed to the
                    // details page so it can remove it again if creation is cancelled.
                    this.Mobiles.Insert(0, newMobile);

                    var cancelAction = new Action<Mobiles.Presentation.Mobile>(CancelAddMobile);

                    await eventHandler.PublishOnUIThreadAsync(new OpenPageEvent(typeof(MobileDetailsViewModel), new MobileDetailsDTO(newMobile, SupportData, cancelAction, GetFilteredPublicMobileIpAddresses())));
                }
            }
            finally
            {
                UpdatingData = false;
            }
        }

        /// <summary>
        /// Builds one line per mobile whose checkSpeedStop returns true and shows them in a single
        /// warning. Nothing is shown when no mobile qualifies.
        /// </summary>
        public void SpeedStopChecks(List<Mobiles.Presentation.Mobile> mobiles)
        {
            string message = "";
            foreach (var mobile in mobiles)
            {
                if (mobile.checkSpeedStop())
                {
                    message += $"{mobile.MobileNumber}\n";
                }
            }
            if (!string.IsNullOrEmpty(message))
            {
                var start = Translation.GetTranslation("The following mobiles has already exceeded the limit.");
                MessageBox.Show($"{start}\n{message}", Translation.GetTranslation("Speed stop Warning"), MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Shows the speed stop warning first, then opens the group update dialog with the same
        /// list.
        /// </summary>
        public async void ShowGroupUpdate(List<Mobiles.Presentation.Mobile> mobiles)
        {
            SpeedStopChecks(mobiles);
            await _dialog.ShowGroupUpdate(eventHandler, CompanyId, SupportData, mobiles);
        }

        /// <summary>
        /// Support data is loaded for the company of the first mobile only, so the list is expected
        /// to be non-empty and every mobile in it is treated as belonging to that company.
        /// </summary>
        public async void ShowUpdateMobileEventsView(List<Mobiles.Presentation.Mobile> mobiles)
        {
            var supportData = await mobileConverter.GetMobileSupportData(mobiles.FirstOrDefault().Company);
            await _dialog.ShowUpdateMobileEvent(supportData, eventHandler, mobiles);
        }
        public async void ShowHistory(Mobiles.Presentation.Mobile mobile)
        {
            var tableNames = await mobileService.GetMobileHistoryTableNames();
            _dialog.ShowHistoryDialog(mobile.Id, tableNames, $"{Translation.GetTranslation("History")} - {mobile.MobileNumber}");
        }

        public void ShowNetworkLog(Mobiles.Presentation.Mobile mobile)
        {
            _dialog.ShowNetworkOperatorLog(mobile.Id, $"{Translation.GetTranslation("Operator Updates")} - {mobile.MobileNumber}");
        }

        /// <summary>
        /// Removes the unsaved mobile from the grid and publishes DeletedEvent without awaiting it.
        /// </summary>
        public void CancelAddMobile(Mobiles.Presentation.Mobile mobile)
        {
            this.Mobiles.Remove(mobile);
            eventHandler.PublishOnUIThreadAsync(new DeletedEvent<Mobiles.Presentation.Mobile>(mobile));
        }

        public override async void Handle(NewEvent message)
        {
            await CreateNewMobile(CompanyId);
        }

        /// <summary>
        /// RefreshEvent.Force decides whether support data is reloaded along with the mobiles.
        /// </summary>
        public override async void Handle(RefreshEvent e)
        {
            await RefreshMobiles(e.Force);
        }

        /// <summary>
        /// Only forwards the search text to the SearchText property; the filtering itself is not
        /// done in this class.
        /// </summary>
        public override void Handle(TableSearchEvent message)
        {
            this.SearchText = message.SearchText;
        }

        /// <summary>
        /// Sends the Deleted mobiles to DeleteMobiles and, on failure, merges grouped errors into
        /// one dictionary and adds loose errors under an empty key. ToDictionary throws if two
        /// responses share a group key, and Add throws if an empty key already exists.
        /// </summary>
        public async void HandleMobilesDeletion(List<Mobiles.Presentation.Mobile> mobiles)
        {
            var deletedMobiles = mobiles.Where(m => m.ObjectState == Presentation.MobilesObjectState.Deleted).ToList();
            bool option = true;
            List<ResponseDTO> responses = new List<ResponseDTO>();
            if (deletedMobiles.Any())
            {
                responses.Add(await DeleteMobiles(deletedMobiles));
            }
            if (responses.Any(x => !x.Success))
            {
                Dictionary<string, List<ErrorDTO>> temp = responses
                  .Where(r => r.GroupedErrors != null)
                  .SelectMany(x => x.GroupedErrors)
                  .ToDictionary(pair => pair.Key, pair => pair.Value);
                var tempErrors = responses
                    .Where(r => r.Errors != null)
                    .SelectMany(r => r.Errors)
                    .ToList();
                if (tempErrors.Any())
                {
                    temp.Add("", tempErrors);
                }
                option = _dialog.ShowErrorsContinueDialog(temp, Translation.GetTranslation("Deletion of mobiles"), Translation.GetTranslation("Error when deleting mobiles"), "").Data;
                responses.Clear();
                if (!option) return;
            }
        }

        /// <summary>
        /// A SaveEvent with no ViewModelType goes to every listener; one aimed at another view
        /// model type is ignored.
        /// </summary>
        public override async void Handle(SaveEvent e)
        {
            if (e.ViewModelType != null && e.ViewModelType != GetType()) return;
            List<Mobiles.Presentation.Mobile> modifiedMobiles = Mobiles.Where(m => m.ObjectState == Presentation.MobilesObjectState.Modified).ToList();
            List<Mobiles.Presentation.Mobile> createdMobiles = Mobiles.Where(m => m.ObjectState == Presentation.MobilesObjectState.Added).ToList();
            ResponseDTO<List<Mobiles.Presentation.Mobile>> updateResult = new();
            List<ResponseDTO> responses = new List<ResponseDTO>();
            // Validation runs before any service call: first the porting year check over both
            // lists, then the price plan check on created and then modified mobiles. A mobile that
            // is neither data-only nor VoLTE stops the whole save with a message naming its
            // number.
            if(yearValidation(createdMobiles) || yearValidation(modifiedMobiles))
            { 
                return;
            }
            foreach(var mobile in createdMobiles)
            {
                if (!mobile.Features.IsDataOnly && !mobile.Features.Volte)
                {
                    MessageBox.Show("Der er ikke valgt nogen prisplan på mobilen " + mobile.MobileNumber + ". Vælg en prisplan før der gemmes.", "Prisplan", MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }
            }
            foreach (var mobile in modifiedMobiles)
            {
                if (!mobile.Features.IsDataOnly && !mobile.Features.Volte)
                {
                    MessageBox.Show("Der er ikke valgt nogen prisplan på mobilen " + mobile.MobileNumber + ". Vælg en prisplan før der gemmes.", "Prisplan", MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }
            }

            // Updates run before creates. Each call adds one response, so a save can yield zero,
            // one or two responses.
            if (modifiedMobiles.Any())
            {
                responses.Add(await UpdateMobiles(modifiedMobiles));
            }
            if (createdMobiles.Any())
            {
                responses.Add(await CreateMobiles(createdMobiles));
            }

            // SaveDoneEvent is published when at least one response succeeded, even if the other
            // failed, so both the refresh and the error dialog can happen in one save.
            if (responses.Where(x => x.Success).Any())
            {
                if (eventHandler != null)
                {
                    //Ensures that we refresh the mobile list overview after save is complete.
                    await eventHandler.PublishOnUIThreadAsync(new SaveDoneEvent(e));
                }
            }

            if (responses.Where(x => !x.Success).Any())
            {
                // Errors are combined as in HandleMobilesDeletion, but loose errors go under the
                // translated "General" key. The same duplicate-key rule applies to ToDictionary
                // and Add.
                Dictionary<string, List<ErrorDTO>> groupErrors = responses
                  .Where(r => r.GroupedErrors != null)
                  .SelectMany(x => x.GroupedErrors)
                  .ToDictionary(pair => pair.Key, pair => pair.Value);

               var errors = responses
                    .Where(r => r.Errors != null)
                    .SelectMany(r => r.Errors)
                    .ToList();
                if (errors.Any())
                {
                    groupErrors.Add(Translation.GetTranslation("General"), errors);
                }
                if (groupErrors != null)
                {

                    _dialog.ShowErrorsDialog(groupErrors, Translation.GetTranslation("Error messages"));
                }
            }
        }

        /// <summary>
        /// Returns true when any mobile fails the porting year rule and then shows one confirmation
        /// dialog anchored to the view. The caller treats true as a reason to stop saving.
        /// </summary>
        private bool yearValidation(List<Mobiles.Presentation.Mobile> Mobiles)
        {
            var frameworkElement = GetView() as DependencyObject;
            int lowerCapInYears = 2000;
            // Every mobile with a porting must have a porting date in the year 2000 or later. A
            // default DateTime (year 1) fails the check, and a mobile without a porting passes.
            bool hasDateBeforeMinYear = Mobiles.Where(e => e.Porting != null && e.Porting.PortDate.Year < lowerCapInYears).Count() != 0;
            if (hasDateBeforeMinYear)
                global::Mobiles.Dialogs.Dialog.ShowConfirm(
                    frameworkElement,
                    Translation.GetTranslation("The date of potting must be after the year 2000"),
                    Translation.GetTranslation("Date Validation"),
                    "OK", null);
            return hasDateBeforeMinYear;
        }

        /// <summary>
        /// Wraps the service call with the busy flag. An exception from the service still clears
        /// the flag in finally and then propagates to Handle(SaveEvent).
        /// </summary>
        private async Task<ResponseDTO<List<Mobiles.Presentation.Mobile>>> CreateMobiles(List<Mobiles.Presentation.Mobile> createdMobiles)
        {
            UpdatingData = true;
            ResponseDTO<List<Mobiles.Presentation.Mobile>> createResult = new();
            try
            {
                createResult = await mobileService.CreateMobiles(createdMobiles);
            }
            finally
            {
                UpdatingData = false;

            }
            return createResult;
        }

        /// <summary>
        /// Same wrapper as CreateMobiles, for mobiles in the Modified state.
        /// </summary>
        private async Task<ResponseDTO<List<Mobiles.Presentation.Mobile>>> UpdateMobiles(List<Mobiles.Presentation.Mobile> modifiedMobiles)
        {
            UpdatingData = true;
            ResponseDTO<List<Mobiles.Presentation.Mobile>> updateResult = new();
            try
            {
                updateResult = await mobileService.UpdateMobiles(modifiedMobiles);
            }
            finally
            {
                UpdatingData = false;

            }
            return updateResult;
        }

        /// <summary>
        /// Starts from a response that carries a grouped error under key "0". The user then picks
        /// in a dialog which of the candidates to delete. Only the picked mobiles are sent to the
        /// service, and only after a Yes answer. On success, each picked mobile is matched by Id
        /// against the candidates and removed from the grid.
        /// </summary>
        private async Task<ResponseDTO> DeleteMobiles(List<Mobiles.Presentation.Mobile> deletedMobiles)
        {
            var deleteResult = new ResponseDTO(new Dictionary<string, List<ErrorDTO>> { { 0.ToString(), new List<ErrorDTO> { new ErrorDTO(0, "Something went wrong at the endpoint", "DeleteMobiles") } } });
            var newDeletes = _dialog.ShowMobilesInput(deletedMobiles, Translation.GetTranslation("Delete Mobiles"), Translation.GetTranslation("Are you sure you want to delete these mobiles? This action is permanent!"));
            if (newDeletes.Data.Any() && newDeletes.Response == System.Windows.Forms.DialogResult.Yes)
            {

                try
                {
                    UpdatingData = true;
                    deleteResult = await mobileService.DeleteMobiles(newDeletes.Data);
                    if (deleteResult.Success)
                    {
                        foreach (var mob in newDeletes.Data)
                        {
                            var deletedMobile = deletedMobiles.FirstOrDefault(m => m.Id == mob.Id);
                            if (deletedMobile != null)
                            {
                                this.Mobiles.Remove(deletedMobile);
                            }
                        }
                    }
                }
                finally
                {
                    UpdatingData = false;
                }
            }
            // handle case where nothing chosen or no to the dialog box response
            else
            {
                // Declining or picking nothing undoes the Deleted marking on every candidate and
                // reports success, so HandleMobilesDeletion shows no error.
                foreach(var mobile in deletedMobiles)
                {
                    mobile.ResetChanges();
                }

                return new ResponseDTO(true);
            }
            return deleteResult;
        }


        /// <summary>
        /// All addons are assumed to belong to one mobile: the mobile Id is taken from the first
        /// entry only. After a Yes answer, that mobile becomes the selection, the addons are
        /// removed locally and the mobile is saved through UpdateMobile. The list is then reloaded
        /// without support data.
        /// </summary>
        public async Task DeleteSelectedAddons(List<Mobiles.Presentation.SubscriptionAddonMobile> subscriptionAddons)
        {
            if (!subscriptionAddons.Any())
            {
                return;
            }
            
            var message = Translation.GetTranslation("One or more addons will be deleted. Are you sure?");
            var caption = string.Empty;
            var result = MessageBox.Show(
                message,
                caption,
                MessageBoxButton.YesNo,
                MessageBoxImage.Question);

            if (result != MessageBoxResult.Yes)
            {
                return;
            }
            
            UpdatingData = true;

            List<int> addonIds = new List<int>();
            subscriptionAddons.ForEach(x => addonIds.Add(x.SubscriptionAddonId));

            var mobileId = subscriptionAddons.FirstOrDefault().MobileId;

            Mobiles.Presentation.Mobile mobile = mobiles.Where(x => x.Id == mobileId).FirstOrDefault();
            if (mobile == null)
            {
                MessageBox.Show(Translation.GetTranslation("Something went wrong while deleting the mobile."), caption, MessageBoxButton.OK, MessageBoxImage.Hand);
                UpdatingData = false;
                return;
            }

            SelectedMobile = mobile;
            mobile.RemoveAddons(addonIds);
            var response = await mobileService.UpdateMobile(mobile);

            // A failed response without errors shows no message and continues to the refresh, just
            // like a success.
            if (!response.Success)
            {
                if (response.Errors.Any())
                {
                    ShowErrorMessageDialog(response.Errors);
                    UpdatingData = false;
                    return;
                }
            }

            await RefreshMobiles(false);

            UpdatingData = false;
        }

        public void SpeedStopSelectionChanged()
        {
            if (selectedMobile == null)
            {
                return;
            }
            selectedMobile.SpeedStopSelectionChanged();
        }

        /// <summary>
        /// Only a radio button that has just become checked is handled; its Name is passed to the
        /// mobile to pick the roaming data option.
        /// </summary>
        public void DataChoice(object source)
        {
            var currentTarget = source as RadioButton;
            var newChoice = SelectedMobile.Features.DataRoamingLimitation;
            if (currentTarget == null || currentTarget.IsChecked != true)
            {
                return;
            }
            if (selectedMobile == null)
            {
                return;
            }
            selectedMobile.DataChoice(currentTarget.Name);
        }

        public void CreateAddon()
        {
            if (selectedMobile == null)
            {
                return;
            }
            // New addons start with a zero discount and are inserted at the top of the selected
            // mobile's addon list.
            SubscriptionAddonMobile newItem = new SubscriptionAddonMobile { DiscountRate = 0 };
            selectedMobile.InsertAddon(0, newItem);
        }

        /// <summary>
        /// Cancels the grid's own new-row handling and inserts the row through CreateAddon instead,
        /// so the new item goes through the mobile's InsertAddon.
        /// </summary>
        public void MobileAddonAddingEvent(GridViewAddingNewEventArgs e)
        {
            if (selectedMobile == null)
            {
                return;
            }
            this.CreateAddon();
            e.Cancel = true;
        }

        public void DeletingAddon(RadGridView subscriptionAddonGridview)
        {
            if (selectedMobile == null)
            {
                return;
            }
            var selected = subscriptionAddonGridview.SelectedItem as SubscriptionAddonMobile;
            this.addonToDelete = selected;
        }

        public void DeleteAddon()
        {
            if (selectedMobile == null)
            {
                return;
            }
            if (this.addonToDelete != null)
            {
                this.selectedMobile.RemoveAddon(this.addonToDelete);
                this.addonToDelete = null;
            }
        }

        /// <summary>
        /// By the time this runs, the edited row already carries the new addon id, so a count above
        /// one means another row has it too. Example: with addons [5, 7], changing 7 to 5 gives [5,
        /// 5] with count 2, and the row is set back to 7. Otherwise the row's SubscriptionAddon
        /// object is replaced with the matching entry from the mobile's combobox source.
        /// </summary>
        public void AddonCellEditEnded(GridViewCellEditEndedEventArgs e)
        {
            if (selectedMobile == null)
            {
                return;
            }
            var selected = e.Cell.DataContext as SubscriptionAddonMobile;
            
            if (e.Cell.DataColumn.UniqueName.ToString() == "Addon")
            {
                if (e.NewData != null)
                {
                    var usedAddons = selectedMobile.SubscriptionAddons.Select(sa => sa.SubscriptionAddonId).ToList();
                    if (usedAddons.Where(a => a == (int)e.NewData).Count() > 1)
                    {
                        MessageBox.Show(Translation.GetTranslation("The selected addon is already added to the mobile."));
                        selected.SubscriptionAddonId = (int)e.OldData;
                    }
                    else
                    {
                        var newAddon = selectedMobile.AddonComboboxSource.FirstOrDefault(cp => cp.Id == (int)e.NewData);
                        selected.SubscriptionAddon = newAddon;
                    }
                }
            }

            else if (e.Cell.DataColumn.UniqueName.ToString() == "DiscountRate")
            {
                // The discount must lie between 0 and 100, both included. An empty, null or
                // out-of-range value such as 120 restores the previous value.
                if (e.NewData == null || e.NewData.ToString() == "" || (decimal)e.NewData < (decimal)0.0 || (decimal)e.NewData > 100)
                {
                    selected.DiscountRate = (decimal?)e.OldData;
                }
            }

        }
       /// <summary>
       /// New profiles start today, take the selected mobile's number as MSISDN and go to the top
       /// of the list. Unlike the addon callbacks, this one does not check for a selected mobile.
       /// </summary>
       public void CreateMobileProfile()
        {
            ProfileMobile newItem = new ProfileMobile { StartDate = DateTime.Now };
            newItem.MSISDN = selectedMobile.MobileNumber;
            selectedMobile.InsertProfile(0, newItem);
        }

       
        public void DeletingMobileProfile(RadGridView mobileProfileGridview)
        {
            var selected = mobileProfileGridview.SelectedItem as ProfileMobile;
            this.mobileProfileToDelete = selected;
        }

        /// <summary>
        /// Only a profile with Id 0 is removed; for any other profile the remembered row stays set
        /// and nothing changes apart from the notification.
        /// </summary>
        public void DeleteMobileProfile()
        {
            if (this.mobileProfileToDelete != null && this.mobileProfileToDelete.Id == 0)
            {
                this.selectedMobile.RemoveProfile(this.mobileProfileToDelete);
                this.mobileProfileToDelete = null;
            }
            NotifyOfPropertyChange(() => selectedMobile);
        }

        /// <summary>
        /// Same pattern as MobileAddonAddingEvent: the grid's insert is cancelled and
        /// CreateMobileProfile adds the row instead.
        /// </summary>
        public void MobileProfileAddingEvent(GridViewAddingNewEventArgs e)
        {
            this.CreateMobileProfile();
            e.Cancel = true;
        }
        public void MobileProfileCellEditEnded(GridViewCellEditEndedEventArgs e)
        {
            var selected = e.Cell.DataContext as ProfileMobile;

            // The end date must be strictly after the start date, so an end equal to the start is
            // rejected. A profile with no end date always passes.
            if (e.Cell.DataColumn.UniqueName.ToString() == "StartDate" || e.Cell.DataColumn.UniqueName.ToString() == "EndDate")
            {
                if ((selected.EndDate.HasValue) && (selected.EndDate <= selected.StartDate))
                {
                    MessageBox.Show(Translation.GetTranslation("A profile must have an end date that is after the start date."));
                    selected.EndDate = (DateTime?)e.OldData;
                }
            }

            // Closed profiles are rejected. Pool profiles are rejected too when the company has no
            // active pool. In both cases the previous profile id is restored; otherwise the row
            // gets the chosen profile object.
            if (e.Cell.DataColumn.UniqueName.ToString() == "Profile")
            {
                if (e.NewData != null)
                {
                    var newProfile = SupportData.CompanyProfiles.FirstOrDefault(cp => cp.Id == (int)e.NewData);
                    if (newProfile.Closed.HasValue)
                    {
                        MessageBox.Show(Translation.GetTranslation("It is not possible to select a closed profile."));
                        selected.ProfileId = (int)e.OldData;
                    }
                    else if (newProfile.Type == ProfileType.Pool && !SupportData.ActivePoolInCompany)
                    {
                        MessageBox.Show(Translation.GetTranslation("It is not possible to select a pool profile when the company does not have an active pool."));
                        selected.ProfileId = (int)e.OldData;
                    }
                    else
                    {
                        selected.Profile = newProfile;
                    }
                }
            }
        }

        /// <summary>
        /// The two key-up handlers are paired: editing the discount recalculates the monthly fee,
        /// and editing the fee recalculates the discount.
        /// </summary>
        public void DiscountRateKeyUp(System.Windows.Controls.TextBox sender)
        {
            if (selectedMobile == null)
            {
                return;
            }
            selectedMobile.CalculateMonthlyFee();
        }

        public void MonthlyFeeKeyUp(object sender)
        {
            if (selectedMobile == null)
            {
                return;
            }
            selectedMobile.CalculateDiscountRate();
        }

        /// <summary>
        /// Hides the panels through the setter, then writes the field directly without
        /// notification. The next SelectedMobile change re-applies showOptions, which reopens the
        /// panel only when details are set to show automatically.
        /// </summary>
        public void CloseOptions()
        {
            ShowOptions = false;
            showOptions = showDetailsAuto;
        }

        public void PrivatePersonUnchecked()
        {
            if (selectedMobile == null)
            {
                return;
            }
            this.SelectedMobile.PrivatePersonUnchecked(this.SupportData.Company);
        }

        /// <summary>
        /// Shared state between the two invoice company callbacks. The original id is captured
        /// once, and the decision flag stays true after the first accepted address change.
        /// </summary>
        int originalInvoiceCompanyId = 0;
        bool changedAddressByUserDecision = false;
        /// <summary>
        /// Records the company that was replaced the first time the selection changes, while the
        /// stored id is still 0.
        /// </summary>
        public void InvoiceCompanySelectionChanged(Telerik.Windows.Controls.RadComboBox combobox, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (originalInvoiceCompanyId == 0 && e.RemovedItems.Count > 0)
            {
                this.originalInvoiceCompanyId = (e.RemovedItems[0] as Company).Id;
            }
        }

        /// <summary>
        /// Asks about the address only when the chosen company differs from the recorded original,
        /// or when an address change was already accepted, and the chosen company is not the
        /// mobile's own company.
        /// </summary>
        public void InvoiceCompanyLostFocus(Telerik.Windows.Controls.RadComboBox combobox, RoutedEventArgs e)
        {
            if (combobox.SelectedItem != null && (this.originalInvoiceCompanyId != (combobox.SelectedItem as Company).Id || this.changedAddressByUserDecision))
            {
                var newCompany = (combobox.SelectedItem as CompanyDTO);
                
                if (newCompany.Id == this.SelectedMobile.Company)
                {
                    return;
                }

                MessageBoxResult result = MessageBox.Show(
                                    Translation.GetTranslation("Do you want to change the address to the address of the invoice company?"),
                                    Translation.GetTranslation("Change address"),
                                    MessageBoxButton.YesNo);
                if (result == MessageBoxResult.Yes)
                {
                    this.changedAddressByUserDecision = true;
                    selectedMobile.UpdateAddress(newCompany);
                }
            }
        }

        private SubscriptionDTO oldSubscription = null;
        private SubscriptionDTO newSubscription = null;
        /// <summary>
        /// Remembers the replaced and the added subscription; SubscriptionDropDownClosed acts on
        /// them once the dropdown closes.
        /// </summary>
        public void SubscriptionSelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            oldSubscription = e.RemovedItems.Count > 0 ? e.RemovedItems[0] as SubscriptionDTO : null;
            newSubscription = e.AddedItems.Count > 0 ? e.AddedItems[0] as SubscriptionDTO : null;
        }

        /// <summary>
        /// Gathers the addons of every subscription with the given AbbType and keeps those whose
        /// Closed is null or false.
        /// </summary>
        private List<AddonDTO> GetAddons(int abbType)
        {
            var temp = supportData.WLSubscriptions.Where(s => s.AbbType == abbType).SelectMany(s => s.Addons).ToList();
            return temp.Where(sa => sa.Addon.Closed == null || (sa.Addon.Closed != null && sa.Addon.Closed == false)).Select(sa => sa.Addon).ToList();
        }

        /// <summary>
        /// Keyed by mobile instance, so the speed stop reminder shows at most once per mobile
        /// object during the life of this view model.
        /// </summary>
        Dictionary<Mobiles.Presentation.Mobile, bool> checkSpeedStopMessageHasBeenShown = new Dictionary<Mobiles.Presentation.Mobile, bool>();
        /// <summary>
        /// Acts only when both subscriptions are known and their AbbType differs. Addons that the
        /// new type does not allow are removed after a Yes answer: with addons [3, 8] and a new
        /// type allowing [3], addon 8 is removed. A No answer puts the old subscription back in the
        /// combobox, clears both fields and stops.
        /// </summary>
        public void SubscriptionDropDownClosed(object sender, EventArgs e)
        {
            if ((newSubscription != null) && (oldSubscription != null) && (newSubscription.AbbType != oldSubscription.AbbType))
            {
                if (selectedMobile.SubscriptionAddons.Count() > 0)
                {
                    var subscriptionAddonIds = 
                        selectedMobile.SubscriptionAddons.Where(sa => sa.SubscriptionAddon != null).Select(sa => sa.SubscriptionAddonId).ToList();
                    var newAddons = GetAddons(newSubscription.AbbType).Select(a => a.Id).ToList();
                    var addonsToDelete = subscriptionAddonIds.Where(a => !newAddons.Contains(a)).ToList();
                    MessageBoxResult result = MessageBoxResult.Yes;
                    if (addonsToDelete.Any())
                    {
                        var message = Translation.GetTranslation("One or more addons will be deleted. Are you sure?");
                        var caption = string.Empty;
                        result = MessageBox.Show(
                            message,
                            caption,
                            MessageBoxButton.YesNo,
                            MessageBoxImage.Question);
                    }
                    if (result == MessageBoxResult.Yes)
                    {
                        selectedMobile.RemoveAddons(addonsToDelete);
                    }
                    else
                    {
                        var combobox = sender as Telerik.Windows.Controls.RadComboBox;
                        combobox.SelectedItem = this.oldSubscription;
                        this.oldSubscription = null;
                        this.newSubscription = null;
                        return;
                    }
                }

                // A positive invoice discount is shown in a message and then cleared when the
                // subscription type changes.
                if (selectedMobile.InvoiceDiscountRate != null && (int)selectedMobile.InvoiceDiscountRate > 0)
                {
                    MessageBox.Show($"{Translation.GetTranslation("Subscription changed. Removes discount on")} {selectedMobile.InvoiceDiscountRate}%");
                    selectedMobile.InvoiceDiscountRate = null;
                }

                // Roaming, monthly fee and speed stop are recalculated in this order from the new
                // and old subscription before the reminder check.
                selectedMobile.UpdateRoamingAllowed(this.newSubscription, this.oldSubscription);

                selectedMobile.CalculateMonthlyFee();
                selectedMobile.UpdateSpeedStop();
                NotifyOfPropertyChange(() => selectedMobile);

                if ((!checkSpeedStopMessageHasBeenShown.TryGetValue(selectedMobile, out var temp) || !temp))
                {
                    if (selectedMobile.HasSpeedStopOnMobile)
                    {
                        MessageBox.Show(Translation.GetTranslation("Remember to check the speed stop that is set on the mobile."), "Speedstop", MessageBoxButton.OK, MessageBoxImage.Information);
                        checkSpeedStopMessageHasBeenShown[selectedMobile] = true;
                    }
                    else if (selectedMobile.HasSpeedStopOnProfile)
                    {
                        MessageBox.Show(Translation.GetTranslation("Remember to check the speed stop which is set on the profile."), "Speedstop", MessageBoxButton.OK, MessageBoxImage.Information);
                        checkSpeedStopMessageHasBeenShown[selectedMobile] = true;
                    }
                }
            }
            // Both fields are cleared on every close, so closing the dropdown again without a new
            // selection does nothing.
            this.oldSubscription = null;
            this.newSubscription = null;
        }

        public List<ErrorDTO> Errors
        {
            get => errors;
            set
            {
                errors = value;
                NotifyOfPropertyChange(() => Errors);
            }
        }

        /// <summary>
        /// Joins the error messages with newlines, without a leading separator, into a single
        /// message box.
        /// </summary>
        private void ShowErrorMessageDialog(List<ErrorDTO> errors)
        {
            string text = "";
            foreach (var e in errors)
            {
                if (text != "" )
                {
                    text += Environment.NewLine;
                }
                text += e.Message;
            }

            MessageBox.Show(text);
        }

        /// <summary>
        /// Unsubscribing before the base close stops aggregator events from reaching a closed view.
        /// </summary>
        public override void TryClose(bool? dialogResult = null)
        {
            eventHandler.Unsubscribe(this);
            base.TryClose(dialogResult);
        }

        /// <summary>
        /// A docked request opens the panel only when a mobile is selected and marks dock mode, so
        /// OptionsMouseLeave closes it again. A non-docked request sets both the visibility and the
        /// auto-show flag.
        /// </summary>
        public override void Handle(Events.ShowDetailsEvent message)
        {
            if (message.UsingDock)
            {
                if (selectedMobile == null)
                {
                    return;
                }
                ShowOptions = true;
                usingDock = true;
                return;
            }
            ToggleShowDetails(message.Visible);
        }
        
        public void Handle(ShowAllDetailsEvents message)
        {
            ToggleButtons(message.Visible);
        }

        /// <summary>
        /// The location is applied first so that ShowOptions then switches on the panel for the new
        /// orientation.
        /// </summary>
        public void Handle(ChangeMobileDetailsLocationEvent message)
        {
            ChangeOptionLocation(message.Location);
            ShowOptions = true;
        }

        /// <summary>
        /// Top and Bottom both use column 1, in rows 0 and 3, and are horizontal. Left and Right
        /// both use row 2, in columns 0 and 3, and are vertical. Any other value leaves the layout
        /// unchanged.
        /// </summary>
        public void ChangeOptionLocation(MobileDetailsLocation newLocation)
        {

                if (newLocation == MobileDetailsLocation.Top)
                {
                    DetailsGridColumn = 1; DetailsGridRow = 0; isHorizontal = true;
                }

                else if (newLocation == MobileDetailsLocation.Right)
                {
                    DetailsGridColumn = 3; DetailsGridRow = 2; isHorizontal = false;
                }

                else if (newLocation == MobileDetailsLocation.Left)
                {
                    DetailsGridColumn = 0; DetailsGridRow = 2; isHorizontal = false;
                }

                else if (newLocation == MobileDetailsLocation.Bottom)
                {
                    DetailsGridColumn = 1; DetailsGridRow = 3; isHorizontal = true;
                }
        }

        public void ToggleShowDetails(bool visible)
        {
            ShowOptions = visible;
            showDetailsAuto = visible;
        }

        /// <summary>
        /// Sets all fifteen section groups to the same visibility in one call.
        /// </summary>
        public void ToggleButtons(bool visible)
        {
            ShowGroupOptions = visible;
            ShowGroupBarrings = visible;
            ShowGroupData = visible;
            ShowGroupAPNData = visible;
            ShowGroupAddons = visible;
            ShowGroupInvoice = visible;
            ShowGroupContacts = visible;
            ShowGroupPBX = visible;
            ShowGroupProfiles = visible;
            ShowGroupSpeedstop = visible;
            ShowGroupVoicemail = visible;
            ShowGroupRoaming = visible;
            ShowGroupExtension = visible;
            ShowGroupEvent = visible;
            ShowGroupOperator = visible;
        }


        //Tabs closed if Mouse leaves panel
        public void OptionsMouseLeave()
        {
            if (!usingDock)
            {
                return;
            }
            usingDock = false;
            CloseOptions();
        }
        /// <summary>
        /// Writes "anonymous" when the checkbox is checked and an empty string otherwise;
        /// ValidateCallerID accepts both values.
        /// </summary>
        public void SetAnonCallerID(FrameworkElement element)
        {
            if ((((CheckBox)element).IsChecked == true))
            {
                SelectedMobile.PBXSetup.CID = "anonymous";
            }
            else
            {
                SelectedMobile.PBXSetup.CID = "";
            }
        }
        /// <summary>
        /// Anchored at both ends, so the whole text must be 1 to 25 digits.
        /// </summary>
        private static readonly Regex numberrx = new Regex("^[0-9]{1,25}$", RegexOptions.Compiled);

        private bool callerIdIsValid = true;
        public bool CallerIdIsValid
        {
            get => callerIdIsValid;
            set 
            {
                callerIdIsValid = value;
                NotifyOfPropertyChange(() => CallerIdIsValid);
            }
        }

        /// <summary>
        /// Valid input is 1 to 25 digits, an empty string or "anonymous". For example "12345"
        /// passes, while text with a plus sign or with 26 digits sets CallerIdIsValid to false.
        /// </summary>
        public void ValidateCallerID (FrameworkElement element)
        {
            var matches = numberrx.Matches((element as System.Windows.Controls.TextBox).Text);
            if (matches.Count == 1 || (element as System.Windows.Controls.TextBox).Text == "" || (element as System.Windows.Controls.TextBox).Text == "anonymous")
            {
                CallerIdIsValid = true;
            }
            else
            {
                CallerIdIsValid = false;
            }
        }

        /// <summary>
        /// Each ToggleGroup method flips one section flag; the setter then notifies only because
        /// the value always changes.
        /// </summary>
        public void ToggleGroupOptions()
        {
            ShowGroupOptions = !ShowGroupOptions;
        }
        public void ToggleGroupBarrings()
        {
            ShowGroupBarrings = !ShowGroupBarrings;
        }
        public void ToggleGroupGroupData()
        {
            ShowGroupData = !ShowGroupData;
        }
        public void ToggleGroupAPNData()
        {
            ShowGroupAPNData = !ShowGroupAPNData;
        }
        public void ToggleGroupAddons()
        {
            ShowGroupAddons = !ShowGroupAddons;
        }
        public void ToggleGroupInvoice()
        {
            ShowGroupInvoice = !ShowGroupInvoice;
        }
        public void ToggleGroupContacts()
        {
            ShowGroupContacts = !ShowGroupContacts;
        }
        public void ToggleGroupPBX()
        {
            ShowGroupPBX = !ShowGroupPBX;
        }
        public void ToggleGroupProfiles()
        {
            ShowGroupProfiles = !ShowGroupProfiles;
        }
        public void ToggleGroupSpeedstop()
        {
            ShowGroupSpeedstop = !ShowGroupSpeedstop;
        }
        public void ToggleGroupVoicemail()
        {
            ShowGroupVoicemail = !ShowGroupVoicemail;
        }
        public void ToggleGroupRoaming()
        {
            ShowGroupRoaming = !ShowGroupRoaming;
        }
        public void ToggleGroupOperator()
        {
            ShowGroupOperator = !ShowGroupOperator;
        }

        public void ToggleGroupExtension()
        {
            ShowGroupExtension = !ShowGroupExtension;
        }

        public void ToggleGroupEvents()
        {
            ShowGroupEvent = !ShowGroupEvent;
        }

        /// <summary>
        /// Stores the expand state on the base property and copies it to every mobile currently in
        /// the grid.
        /// </summary>
        public override void Handle(ExpandToggleEvent message)
        {
            ExpandGroups = message.Expand;
            foreach (var s in Mobiles)
            {
                s.IsExpanded = message.Expand;
            }
        }

        /// <summary>
        /// Any unsuccessful response is treated as if anonymous inbound calls were not allowed.
        /// </summary>
        public async Task<bool> CheckCompanyAnonymousInboundCalls()
        {
            var response = await companyAnonymousCallsClient.GetCompanyAnonymousCalls(CompanyId);

            if (response.Success) 
            {
                return response.Data.AnonymousInboundCalls;            
            }
            return false;
        }
    }
}
