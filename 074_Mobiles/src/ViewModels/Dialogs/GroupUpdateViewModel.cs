/*
 * Implements a group-update dialog that edits one template mobile plus a set of field values, then
 * writes the same edits onto every selected mobile. Show stores the selection and lookup data,
 * seeds the template with the values all selected mobiles share, and opens the window modally.
 * Property setters and control handlers record each edit as a named entry in Changes. On save, the
 * Apply*Changes methods copy a template value onto a mobile only when an entry with the matching
 * name exists, and the mobile service saves the batch. When the network operator is to be updated
 * as well, a background loop pushes each saved mobile to the service provider while a progress
 * dialog is shown.
 */
using Caliburn.Micro;
using Microsoft.Extensions.Configuration;
using Mobiles.Contracts;
using Mobiles.Contracts.DTOs;
using Mobiles.Contracts.Enums;
using Mobiles.Dialogs;
using Mobiles.Dialogs.DialogResults;
using Mobiles.Dialogs.Enums;
using Mobiles.Presentation;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Mobiles.ViewModels.Dialogs;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;
using System.Collections.ObjectModel;
using Autofac.Core;
using System.Threading;
using DialogResult = System.Windows.Forms.DialogResult;

namespace Mobiles.ViewModels.Dialogs
{
    /// <summary>
    /// A Caliburn.Micro Screen, so it closes through TryClose. Show reads _response after
    /// ShowDialog returns and gives it to the caller with _data.
    /// </summary>
    public class GroupUpdateViewModel : Screen
    {
        private readonly IEventAggregator _eventHandler;
        private readonly IMobileService _mobileService;
        private readonly IWindowManager _windowManager;
        private readonly IMobileDialog _dialog;
        private readonly Authentication.ITokenManager tokenManager;
        private readonly IConfiguration configuration;
        /// <summary>
        /// Show sets this to Cancel before opening the window. It becomes OK only when the save
        /// succeeds, or when every service-provider work item succeeds. Show returns it once the
        /// window closes.
        /// </summary>
        private DialogResult _response;
        /// <summary>
        /// Created once in the constructor and handed back unchanged by Show alongside _response.
        /// </summary>
        private GroupUpdateResult _data;
        /// <summary>
        /// Show stores the caller's list itself. The edits in SaveMobiles and the resets in Cancel
        /// and ResetMobilesChanges therefore act on the caller's own mobile objects.
        /// </summary>
        private List<Mobiles.Presentation.Mobile> _selectedMobiles;
        private int _mobilesCompanyId;
        /// <summary>
        /// Guards UpdateProfiles so a Retry from the progress dialog does not insert the same
        /// profiles twice. Show resets it to false, and SaveMobiles sets it only after
        /// UpdateProfiles finishes without throwing.
        /// </summary>
        private bool _profilesApplied;

        /// <summary>
        /// Base pack URI for the dialog's resources. Show appends the icon file name to it.
        /// </summary>
        private string _imagePath = @"pack://application:,,,/Mobiles;component/Dialogs/Images/";
        private MobileSupportData supportData;
        public readonly bool showBetaFeatures;

        /// <summary>
        /// Stores the injected services and gives the dialog a translated title. The selection
        /// stays empty until Show supplies the real list.
        /// </summary>
        public GroupUpdateViewModel(IEventAggregator eventHandler, IWindowManager windowManager, IMobileService mobileService, IMobileDialog dialog, Authentication.ITokenManager tokenManager, IConfiguration configuration)
            {
            this._eventHandler = eventHandler;
            this._windowManager = windowManager;
            this._mobileService = mobileService;
            this._dialog = dialog;
            this.tokenManager = tokenManager;
            this.configuration = configuration;
            _data = new GroupUpdateResult();
            Title = Translations.Translation.GetTranslation("Group Update");
            _selectedMobiles = new List<Mobiles.Presentation.Mobile>();
        }

        public string Title { get; set; }
        public Theme TelerikTheme => StyleManager.ApplicationTheme;

        /// <summary>
        /// Holds the lookup lists: subscriptions, companies, public IP addresses, speed stops,
        /// profiles and company details. Several setters dereference it, so it must be assigned
        /// before SelectedAbbType, SelectedInvoiceCompanyId or the APN getters are used. Show
        /// assigns it before anything else.
        /// </summary>
        public MobileSupportData SupportData
        {
            get => this.supportData;
            set
            {
                this.supportData = value;
                NotifyOfPropertyChange(() => SupportData);
            }
        }

        /// <summary>
        /// One entry per edited field, identified by Name. AddChange replaces an existing entry
        /// with the same name, so each name appears at most once. The Apply*Changes methods and
        /// SaveMobiles use the names present here to decide which template values to copy.
        /// </summary>
        public ObservableCollection<Change> Changes { get; set; } = new ObservableCollection<Change>();
        /// <summary>
        /// Set once in Show before the window opens, which is why it needs no change notification.
        /// With three mobiles it reads as the translated "Rows" followed by ": 3".
        /// </summary>
        public string MobilesRowCountText { get; set; }
        private int? _selectedInvoiceCompanyId = null;

        /// <summary>
        /// Null clears the invoice-company change entry. A value looks up the company name in
        /// SupportData.WLCompanies and records it as the display text. First throws if no company
        /// has that id.
        /// </summary>
        public int? SelectedInvoiceCompanyId
        {
            get { return _selectedInvoiceCompanyId; }
            set
            {
                if (_selectedInvoiceCompanyId == value) { return; }
                if (value == null)
                {
                    InvoiceCompanyChanged = false;
                    RemoveChange(new string[] { "selectedInvoiceCompanyId" });
                }
                else
                {
                    // The flag is raised before the backing field changes. A view bound to
                    // InvoiceCompanyChanged therefore updates before SelectedInvoiceCompanyId is
                    // notified.
                    InvoiceCompanyChanged = true;
                    var DisplayText = SupportData.WLCompanies.Where(x => x.Id == value.Value).First().Name;
                    AddChange("selectedInvoiceCompanyId", "Invoice Company", DisplayText);
                }
                _selectedInvoiceCompanyId = value;
                NotifyOfPropertyChange(() => SelectedInvoiceCompanyId);
            }
        }

        private bool invoiceCompanyChanged = false;
        public bool InvoiceCompanyChanged
        {
            get { return invoiceCompanyChanged; }
            set
            {
                if (invoiceCompanyChanged == value) return;
                invoiceCompanyChanged = value;
                NotifyOfPropertyChange(() => InvoiceCompanyChanged);
            }
        }

        private bool changedTimeout = false;
        /// <summary>
        /// Set by OptionClicked when the Timeout box holds a value different from the template's,
        /// so the view can mark the field as changed.
        /// </summary>
        public bool ChangedTimeout
        {
            get { return changedTimeout; }
            set
            {
                if (changedTimeout == value) return;
                changedTimeout = value;
                NotifyOfPropertyChange(() => ChangedTimeout);
            }
        }

        private int? _selectedAbbType = null;
        /// <summary>
        /// Besides managing the change entry, this setter writes the subscription onto the template
        /// (0 when cleared) and recalculates roaming from the chosen subscription. AbbChanged is
        /// set before UpdateRoamingAllowed runs because that method branches on it. Clearing
        /// therefore restores RoamingAllowed to true rather than reading a subscription.
        /// </summary>
        public int? SelectedAbbType
        {
            get { return _selectedAbbType; }
            set
            {
                if (_selectedAbbType == value) { return; }
                if (value == null)
                {
                    AbbChanged = false;
                    RemoveChange(new string[] { "selectedAbbType" });
                }
                else
                {
                    AbbChanged = true;
                    // First throws if no subscription in SupportData has the chosen AbbType.
                    var DisplayText = SupportData.WLSubscriptions.Where(x => x.AbbType == value.Value).First().Name;
                    AddChange("selectedAbbType", "Subscription type", DisplayText);
                }
                _selectedAbbType = value;
                Mobile.AbbType = value == null ? 0 : value.Value;

                // When the value is null no subscription matches, so null is passed. This is
                // harmless because AbbChanged is already false and UpdateRoamingAllowed then
                // ignores the argument.
                UpdateRoamingAllowed(SupportData.WLSubscriptions.FirstOrDefault(x => x.AbbType == value));
                NotifyOfPropertyChange(() => SelectedAbbType);
            }
        }
        private bool abbChanged = false;
        public bool AbbChanged
        {
            get { return abbChanged; }
            set
            {
                if (abbChanged == value) return;
                abbChanged = value;
                NotifyOfPropertyChange(() => AbbChanged);
            }
        }

        private bool changedExtensionNotPresent = false;
        public bool ChangedExtensionNotPresent
        {
            get { return changedExtensionNotPresent; }
            set
            {
                if (changedExtensionNotPresent == value) return;
                changedExtensionNotPresent = value;
                NotifyOfPropertyChange(() => ChangedExtensionNotPresent);
            }
        }

        private bool changedExtensionDND = false;
        public bool ChangedExtensionDND
        {
            get { return changedExtensionDND; }
            set
            {
                if (changedExtensionDND == value) return;
                changedExtensionDND = value;
                NotifyOfPropertyChange(() => ChangedExtensionDND);
            }
        }

        private bool changedExtensionOccupied = false;
        public bool ChangedExtensionOccupied
        {
            get { return changedExtensionOccupied; }
            set
            {
                if (changedExtensionOccupied == value) return;
                changedExtensionOccupied = value;
                NotifyOfPropertyChange(() => ChangedExtensionOccupied);
            }
        }

        private DateTime? _startDate = null;
        /// <summary>
        /// Only records the change. SaveMobiles writes it as the porting date, and only on mobiles
        /// that have a Porting record. yearValidation rejects any year before 2000 before the save
        /// starts.
        /// </summary>
        public DateTime? StartDate
        {
            get { return _startDate; }
            set
            {
                if (_startDate == value) { return; }
                if (value == null)
                {
                    RemoveChange(new string[] { "startDate" });
                }
                else
                {
                    AddChange("startDate", "Start date", value.Value.ToString());
                }
                _startDate = value;
                NotifyOfPropertyChange(() => StartDate);
            }
        }

        private DateTime? _closeDate = null;
        /// <summary>
        /// SaveMobiles copies a non-null value into each selected mobile's Closed date. Clearing it
        /// removes the entry, and the mobiles keep their own dates.
        /// </summary>
        public DateTime? CloseDate
        {
            get { return _closeDate; }
            set
            {
                if (_closeDate == value) { return; }
                if (value == null)
                {
                    RemoveChange(new string[] { "closeDate" });
                }
                else
                {
                    AddChange("closeDate", "Closed", value.Value.ToString());
                }
                _closeDate = value;
                NotifyOfPropertyChange(() => CloseDate);
            }
        }

        private bool _removeAllAddons = false;
        /// <summary>
        /// True adds a change entry and raises RemoveAddonChanged, and false removes both.
        /// ApplyChanges asks for confirmation when any selected mobile has addons. SaveMobiles then
        /// calls RemoveAllAddons on every selected mobile.
        /// </summary>
        public bool RemoveAllAddons
        {
            get { return _removeAllAddons; }
            set
            {
                if (_removeAllAddons == value) return;
                if (value == true)
                {
                    RemoveAddonChanged = true;
                    AddChange("removeAllAddons", "Remove all addons", "Ja");
                }
                else
                {
                    RemoveAddonChanged = false;
                    RemoveChange(new string[] { "removeAllAddons" });
                }
                _removeAllAddons = value;
                NotifyOfPropertyChange(() => RemoveAllAddons);
            }
        }

        private bool removeAddonChanged = false;
        public bool RemoveAddonChanged
        {
            get { return removeAddonChanged; }
            set
            {
                if (removeAddonChanged == value) return;
                removeAddonChanged = value;
                NotifyOfPropertyChange(() => RemoveAddonChanged);
            }
        }

        private string _name = null;
        /// <summary>
        /// Blank or whitespace text removes the entry instead of recording an empty name.
        /// SaveMobiles copies only non-blank values, so this dialog cannot clear a name on the
        /// selected mobiles. The same rule applies to the address and e-mail properties below.
        /// </summary>
        public string Name
        {
            get { return _name; }
            set
            {
                if (_name == value) { return; }
                if (string.IsNullOrWhiteSpace(value))
                {
                    RemoveChange(new string[] { "name" });
                }
                else
                {
                    AddChange("name", "Name", value);
                }
                _name = value;
                NotifyOfPropertyChange(() => Name);
            }
        }

        private string _houseNumber = null;
        public string HouseNumber
        {
            get { return _houseNumber; }
            set
            {
                if (_houseNumber == value) { return; }
                if (string.IsNullOrWhiteSpace(value))
                {
                    RemoveChange(new string[] { "houseNumber" });
                }
                else
                {
                    AddChange("houseNumber", "House Number", value);
                }
                _houseNumber = value;
                NotifyOfPropertyChange(() => HouseNumber);
            }
        }

        private string _streetName = null;
        public string StreetName
        {
            get { return _streetName; }
            set
            {
                if (_streetName == value) { return; }
                if (string.IsNullOrWhiteSpace(value))
                {
                    RemoveChange(new string[] { "streetName" });
                }
                else
                {
                    AddChange("streetName", "Steet Name", value);
                }
                _streetName = value;
                NotifyOfPropertyChange(() => StreetName);
            }
        }

        private string _postalCode = null;
        public string PostalCode
        {
            get { return _postalCode; }
            set
            {
                if (_postalCode == value) { return; }
                if (string.IsNullOrWhiteSpace(value))
                {
                    RemoveChange(new string[] { "postalCode" });
                }
                else
                {
                    AddChange("postalCode", "Postal Code", value);
                }
                _postalCode = value;
                NotifyOfPropertyChange(() => PostalCode);
            }
        }

        private string _districtName = null;
        public string DistrictName
        {
            get { return _districtName; }
            set
            {
                if (_districtName == value) { return; }
                if (string.IsNullOrWhiteSpace(value))
                {
                    RemoveChange(new string[] { "districtName" });
                }
                else
                {
                    AddChange("districtName", "City", value);
                }

                _districtName = value;
                NotifyOfPropertyChange(() => DistrictName);
            }
        }

        private string _email = null;
        /// <summary>
        /// GetCompanyInfo fills this and the address properties from the company record. Each value
        /// goes through these setters, so it appears in Changes like a typed value.
        /// </summary>
        public string Email
        {
            get { return _email; }
            set
            {
                if (_email == value) { return; }
                if (string.IsNullOrWhiteSpace(value))
                {
                    RemoveChange(new string[] { "email" });
                }
                else
                {
                    AddChange("email", "E-mail", value);
                }
                _email = value;
                NotifyOfPropertyChange(() => Email);
            }
        }

        private List<VoicemailTypeText> voicemailTexts;
        /// <summary>
        /// Rebuilt on every read. The NetworkOperator option shows the template mobile's operator
        /// name instead of the enum name, so Mobile must be set before the view reads this list.
        /// </summary>
        public List<VoicemailTypeText> VoicemailTexts
        {
            get
            {
                var enumList = EnumDataSource.FromType<VoicemailType>();
                voicemailTexts = enumList.Select(t => new VoicemailTypeText(t, (VoicemailType)t.Value == VoicemailType.NetworkOperator ? this.Mobile.NetworkOperator.ToString() : t.Name)).ToList();
                return voicemailTexts;
            }
        }

        private bool callAsAnonymous;
        /// <summary>
        /// Unlike most flags here, it notifies on every assignment, even when the value is
        /// unchanged.
        /// </summary>
        public bool CallAsAnonymous
        {
            get { return callAsAnonymous; }
            set
            {
                callAsAnonymous = value;
                NotifyOfPropertyChange(() => CallAsAnonymous);
            }
        }

        private List<SpeedStopDTO> speedStopInclusions;
        /// <summary>
        /// Show fills this through FilterSpeedStop. OptionClicked looks up the chosen entry's name
        /// here for the change summary.
        /// </summary>
        public List<SpeedStopDTO> SpeedStopInclusions
        {
            get => this.speedStopInclusions;
            set
            {
                this.speedStopInclusions = value;
                NotifyOfPropertyChange(() => SpeedStopInclusions);
            }
        }

        /// <summary>
        /// Keep the last text typed for the custom IP, the public IP and the high-speed number. The
        /// typed values survive switching between APN modes, while the template's IPNumber holds
        /// only the value for the mode that is checked.
        /// </summary>
        private string ipNumber;
        private string publicIpNumber;
        string highspeedNumber;

        /// <summary>
        /// Null means not yet derived. The first read computes the value from the template, and
        /// later reads return the cached choice. It reads true when APN is on and the template IP
        /// is not among the public addresses, which is the custom-IP case.
        /// </summary>
        bool? apnRadioButtonChecked = null;
        public bool APNRadioButtonChecked
        {
            get
            {
                if (!apnRadioButtonChecked.HasValue)
                {
                    if ((this.mobile.Features.APN) && (!this.SupportData.PublicMobileIpAddresses.Select(ip => ip.IpAddress).Contains(this.mobile.Features.IPNumber)))
                        apnRadioButtonChecked = true;
                    else
                        apnRadioButtonChecked = false;
                }

                return apnRadioButtonChecked.Value;
            }
            set
            {
                // The setter stores the choice and recomputes the template's APN flag from the
                // mode flags.
                apnRadioButtonChecked = value;

                SetMobileAPN();
            }
        }

        /// <summary>
        /// Derived on first read like the custom-APN flag. It reads true only when APN is on and
        /// the template IP is one of the public mobile IP addresses.
        /// </summary>
        bool? publicIpRadioButtonChecked = null;
        public bool PublicIpRadioButtonChecked
        {
            get
            {
                if (!publicIpRadioButtonChecked.HasValue)
                {
                    if ((this.mobile.Features.APN) && (this.SupportData.PublicMobileIpAddresses.Select(ip => ip.IpAddress).Contains(this.mobile.Features.IPNumber)))
                        publicIpRadioButtonChecked = true;
                    else
                        publicIpRadioButtonChecked = false;
                }

                return publicIpRadioButtonChecked.Value;
            }
            set
            {
                publicIpRadioButtonChecked = value;

                SetMobileAPN();
            }
        }

        bool? noneRadioButtonChecked = null;
        /// <summary>
        /// Derived on first read. It reads true when the template has APN switched off.
        /// </summary>
        public bool NoneRadioButtonChecked
        {
            get
            {
                if (!noneRadioButtonChecked.HasValue)
                {
                    if (!this.mobile.Features.APN)
                    {
                        noneRadioButtonChecked = true;
                    }
                    else
                    {
                        noneRadioButtonChecked = false;
                    }
                }

                return noneRadioButtonChecked.Value;
            }
            set
            {
                noneRadioButtonChecked = value;
                // Choosing None drops the template IP, so a later save cannot copy a leftover
                // address onto the mobiles.
                if (noneRadioButtonChecked == true)
                {
                    this.mobile.Features.IPNumber = null;
                }
                SetMobileAPN();
            }
        }

        /// <summary>
        /// APN is on when either the custom-APN or the public-IP mode is selected. Both cached
        /// flags must already hold a value, normally because the bindings read both getters first,
        /// since reading Value from an empty nullable throws.
        /// </summary>
        private void SetMobileAPN()
        {
            if ((apnRadioButtonChecked.Value) || (publicIpRadioButtonChecked.Value))
            {
                this.mobile.Features.APN = true;
            }
            else
            {
                this.mobile.Features.APN = false;
            }
        }

        /// <summary>
        /// The getter refreshes the cached text from the template only when the template holds a
        /// non-public IP, and otherwise returns the last typed value. The setter always caches the
        /// value but writes it to the template only while the custom-APN mode is checked.
        /// </summary>
        public string IPNumber
        {
            get
            {
                if ((!string.IsNullOrEmpty(this.mobile.Features.IPNumber)) && (!this.SupportData.PublicMobileIpAddresses.Select(ip => ip.IpAddress).Contains(this.mobile.Features.IPNumber)))
                {
                    this.ipNumber = this.mobile.Features.IPNumber;
                }
                return this.ipNumber;
            }
            set
            {
                this.ipNumber = value;
                if (APNRadioButtonChecked)
                {
                    this.mobile.Features.IPNumber = value;
                }
            }
        }
        /// <summary>
        /// Mirror of IPNumber for the public-address mode. The template IP is cached only when it
        /// is in the public list, and a new value reaches the template only while the public-IP
        /// mode is checked.
        /// </summary>
        public string PublicIPNumber
        {
            get
            {
                if ((!string.IsNullOrEmpty(this.mobile.Features.IPNumber)) && (this.SupportData.PublicMobileIpAddresses.Select(ip => ip.IpAddress).Contains(this.mobile.Features.IPNumber)))
                {
                    this.publicIpNumber = this.mobile.Features.IPNumber;
                }
                return this.publicIpNumber;
            }
            set
            {
                this.publicIpNumber = value;
                if (PublicIpRadioButtonChecked)
                {
                    this.mobile.Features.IPNumber = value;
                }
            }
        }
        /// <summary>
        /// The getter refreshes from the template when it holds a number. The setter writes to the
        /// template only when an APN mode is active, turning an empty string into null. With None
        /// checked, the template's number is cleared whatever was typed.
        /// </summary>
        public string HighspeedNumber
        {
            get
            {
                if (!string.IsNullOrEmpty(this.mobile.Features.HighSpeedNumber))
                {
                    this.highspeedNumber = this.mobile.Features.HighSpeedNumber;
                }

                return this.highspeedNumber;
            }
            set
            {
                this.highspeedNumber = value;
                if (!NoneRadioButtonChecked)
                {
                    this.mobile.Features.HighSpeedNumber = value == "" ? null : value;
                }
                else
                {
                    this.mobile.Features.HighSpeedNumber = null;
                }
            }
        }

        private Mobiles.Presentation.Mobile mobile;
        /// <summary>
        /// The template mobile that the view's controls edit directly. Its values reach the
        /// selected mobiles only for the names recorded in Changes. Setting it recalculates
        /// roaming, and that step does nothing until SupportData is present.
        /// </summary>
        public Mobiles.Presentation.Mobile Mobile
        {
            get => this.mobile;
            set
            {
                this.mobile = value;
                UpdateRoamingAllowed();

                NotifyOfPropertyChange(() => Mobile);
            }
        }
        /// <summary>
        /// Rows added through CreateMobileProfile. UpdateProfiles applies them to the selected
        /// mobiles in start-date order.
        /// </summary>
        public ObservableCollection<ProfileMobileItem> MobileProfiles { get; set; } = new ObservableCollection<ProfileMobileItem>();

        private bool roamingAllowed;
        /// <summary>
        /// Computed by UpdateRoamingAllowed. SaveMobiles copies it onto each mobile whose
        /// subscription actually changes.
        /// </summary>
        public bool RoamingAllowed
        {
            get => this.roamingAllowed;
            set
            {
                this.roamingAllowed = value;

                NotifyOfPropertyChange(() => RoamingAllowed);
            }
        }

        private bool showBusyIndicator = false;
        /// <summary>
        /// Raised at the start of SaveMobiles. It is lowered after the save call, when profile
        /// application fails, or when the service-provider loop finishes.
        /// </summary>
        public bool ShowBusyIndicator
        {
            get { return showBusyIndicator; }
            set
            {
                if (showBusyIndicator == value) return;
                showBusyIndicator = value;

                NotifyOfPropertyChange(() => ShowBusyIndicator);
            }
        }

        private bool changedSpeedStop = false;
        /// <summary>
        /// This flag and the voicemail, call-limit and voicemail-language flags below are set by
        /// OptionClicked. They always notify, even when the value is unchanged.
        /// </summary>
        public bool ChangedSpeedStop
        {
            get { return changedSpeedStop; }
            set
            {
                this.changedSpeedStop = value;

                NotifyOfPropertyChange(() => ChangedSpeedStop);
            }
        }

        private bool changedVoiceMail = false;
        public bool ChangedVoiceMail
        {
            get { return changedVoiceMail; }
            set
            {
                this.changedVoiceMail = value;

                NotifyOfPropertyChange(() => ChangedVoiceMail);
            }
        }

        private bool changedCallLimit = false;
        public bool ChangedCallLimit
        {
            get { return changedCallLimit; }
            set
            {
                this.changedCallLimit = value;

                NotifyOfPropertyChange(() => ChangedCallLimit);
            }
        }

        private DateTime? invoiceDate = null;
        /// <summary>
        /// Recorded as a change entry. SaveMobiles writes a non-null value into each selected
        /// mobile's invoice date.
        /// </summary>
        public DateTime? InvoiceDate
        {
            get { return invoiceDate; }
            set
            {
                if (invoiceDate == value) { return; }
                if (value == null)
                {
                    RemoveChange(new string[] { "invoiceDate" });
                }
                else
                {
                    AddChange("invoiceDate", "Invoice Date", value.Value.ToString());
                }
                invoiceDate = value;
                NotifyOfPropertyChange(() => InvoiceDate);
            }
        }

        private DateTime? invoiceClosedDate = null;
        /// <summary>
        /// Same pattern as InvoiceDate, applied by SaveMobiles to the invoice closed date of every
        /// selected mobile.
        /// </summary>
        public DateTime? InvoiceClosedDate
        {
            get { return invoiceClosedDate; }
            set
            {
                if (invoiceClosedDate == value) { return; }
                if (value == null)
                {
                    RemoveChange(new string[] { "invoiceClosedDate" });
                }
                else
                {
                    AddChange("invoiceClosedDate", "Invoice Closed Date", value.Value.ToString());
                }
                invoiceClosedDate = value;
                NotifyOfPropertyChange(() => InvoiceClosedDate);
            }
        }

        private bool changedVMLanguage = false;
        public bool ChangedVMLanguage
        {
            get { return changedVMLanguage; }
            set
            {
                this.changedVMLanguage = value;

                NotifyOfPropertyChange(() => ChangedVMLanguage);
            }
        }

        private decimal? invoiceDiscountRate = null;
        /// <summary>
        /// Recorded under the capitalised name "InvoiceDiscountRate". SaveMobiles reads the
        /// property directly, so that name is used only by the change summary.
        /// </summary>
        public decimal? InvoiceDiscountRate
        {
            get => this.invoiceDiscountRate;
            set
            {
                if (this.invoiceDiscountRate == value) { return; }
                if (value == null)
                {
                    RemoveChange(new string[] { "InvoiceDiscountRate" });
                }
                else
                {
                    AddChange("InvoiceDiscountRate", "Discount Percent", value.Value.ToString());
                }
                this.invoiceDiscountRate = value;

                NotifyOfPropertyChange(() => InvoiceDiscountRate);
            }
        }


        /// <summary>
        /// Roaming is allowed whenever no subscription change is pending. With a pending change,
        /// roaming follows the chosen subscription, or becomes false when none is passed, and the
        /// template's roaming features are forced to match. These feature values reach the selected
        /// mobiles only through the names present in Changes. SaveMobiles copies only
        /// RoamingAllowed itself onto mobiles whose subscription changes.
        /// </summary>
        private void UpdateRoamingAllowed(SubscriptionDTO subTo=null)
        {
            if (this.SupportData != null)
            {
                if (!AbbChanged)
                {
                    this.RoamingAllowed = true;
                }
                else
                {
                    this.RoamingAllowed = subTo != null && subTo.RoamingAllowed;
                    this.mobile.RoamingAllowed = RoamingAllowed;
                    // Example: a subscription that allows roaming switches data roaming on. If the
                    // template also has Volte, call roaming is switched on and incoming-call
                    // blocking off. A subscription without roaming switches off call roaming, data
                    // roaming and both data limits, and blocks incoming calls while roaming.
                    if (RoamingAllowed)
                    {
                        this.mobile.Features.DataRoaming = true;

                        if (this.mobile.Features.Volte)
                        {
                            this.mobile.Features.CallRoaming = true;
                            this.mobile.Features.BlockIncomingCallsWhenRoaming = false;
                        }
                    }
                    else
                    {
                        this.mobile.Features.CallRoaming = false;
                        this.mobile.Features.DataRoaming = false;
                        this.mobile.Features.DataRoamingLimitation = false;
                        this.mobile.Features.DataRoamingNoLimit = false;
                        this.mobile.Features.BlockIncomingCallsWhenRoaming = true;
                    }

                    NotifyOfPropertyChange(() => Mobile);
                }
            }
        }

        /// <summary>
        /// Copies the company's name, street, house number, postal code, city and e-mail into the
        /// corresponding properties. Each goes through its setter, so each non-blank value becomes
        /// a change entry and a blank one removes the existing entry.
        /// </summary>
        public void GetCompanyInfo()
        {
            Name = SupportData.Company.Name;
            StreetName = SupportData.Company.Street;
            HouseNumber = SupportData.Company.HouseNumber;
            PostalCode = SupportData.Company.PostalCode;
            DistrictName = SupportData.Company.DistrictName;
            Email = SupportData.Company.Email;
        }

        /// <summary>
        /// Joins all error messages with line breaks into one message box. A newline is inserted
        /// only between messages, so two errors give exactly two lines.
        /// </summary>
        private void ShowErrorMessageDialog(List<ErrorDTO> errors)
        {
            var errorMessage = "";
            foreach (var error in errors)
            {
                if (errorMessage != "") { errorMessage += Environment.NewLine; }
                errorMessage += error.Message;
            }

            System.Windows.MessageBox.Show(errorMessage, "Error Messages");
        }

        /// <summary>
        /// Only mobiles marked Modified are reset, so untouched mobiles keep their state.
        /// </summary>
        private void ResetMobilesChanges()
        {
            foreach (var mobile in _selectedMobiles)
            {
                if (mobile.ObjectState == MobilesObjectState.Modified)
                {
                    mobile.ResetChanges();
                }
            }
        }

        /// <summary>
        /// Saves to the backend without the service-provider step that UpdateNetworkOperator adds.
        /// </summary>
        public void Ok()
        {
            ApplyChanges(false);
        }

        /// <summary>
        /// Runs in a fixed order: the start-year check, the Call Waiting and Volte rule, then the
        /// addon confirmation, and only then SaveMobiles. Each earlier step can stop the save by
        /// returning before SaveMobiles is reached.
        /// </summary>
        private void ApplyChanges(bool updateServiceProvider)
        {
            if (yearValidation()) return;

            bool anyVolte = _selectedMobiles.Where(e => e.Features.Volte == true).Any();
            bool isVolte = Mobile.Features.Volte && Changes.Any(x => x.Name == "Volte");

            // Tracing the condition: with a change turning Call Waiting off, the save stops when
            // there is no Volte change. It also stops when the Volte change turns Volte on and at
            // least one selected mobile already has Volte. When the Volte change turns Volte off,
            // the second clause is false and the save goes ahead.
            if (Changes.Any(x => x.Name == "CallWaiting") && Mobile.Features.CallWaiting == false && (anyVolte || !isVolte) && (Changes.Any(x => x.Name == "Volte") == false || Mobile.Features.Volte == true))
            {
                var message = Translations.Translation.GetTranslation("You cannot turn off \"Call Waiting\" on Volte mobiles \nOne or more selected mobiles have Volte activated");
                var title = "";
                MessageBox.Show(message, title, MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }
            // Addons matter only when they are all being removed or when the subscription changes,
            // and only if at least one selected mobile has any addons. Otherwise the save goes
            // straight ahead.
            var anyMobilesToBeChangedWithNonEmptyAddons = (RemoveAllAddons || SelectedAbbType != null) && _selectedMobiles.Where(m => m.SubscriptionAddons.Any()).Any();
            if(anyMobilesToBeChangedWithNonEmptyAddons)
            {
                // Starts as Yes, so when no question needs asking the save continues as if
                // confirmed.
                var result = MessageBoxResult.Yes;
                if (RemoveAllAddons)
                {
                    var message = Translations.Translation.GetTranslation("All Addons will be deleted on the selected mobiles. Are you sure?");
                    var title = "";
                    result = MessageBox.Show(message, title, MessageBoxButton.YesNo, MessageBoxImage.Question);
                }
                else if (SelectedAbbType != null && _selectedMobiles.Where(m => m.AbbType != SelectedAbbType.Value && m.SubscriptionAddons.Any()).Any())
                {
                    var addonsToBeRemoved = _selectedMobiles.Where(m => m.AbbType != SelectedAbbType.Value && m.SubscriptionAddons.Any())
                        .SelectMany(m => m.SubscriptionAddons.Where(sa => sa.SubscriptionAddon != null)).ToList();
                    var newAddons = GetAddons(SelectedAbbType.Value).Select(a => a.Id).ToList();
                    // The addons to remove are those not offered by the new subscription. Example:
                    // a mobile with addons 3 and 5 moves to a subscription offering open addons 5
                    // and 8, so only 3 is removed. The question appears only when this list is not
                    // empty.
                    var addonsToRemove = addonsToBeRemoved.Where(a => !newAddons.Contains(a.SubscriptionAddonId)).Select(a => a.SubscriptionAddonId).ToList();
                    if (addonsToRemove.Any())
                    {
                        var message = Translations.Translation.GetTranslation("One or more addons will be deleted. Are you sure?");
                        var title = "";
                        result = MessageBox.Show(message, title, MessageBoxButton.YesNo, MessageBoxImage.Question);
                    }
                    if(result == MessageBoxResult.Yes)
                    {
                        // Removal is done here, before SaveMobiles, and only after the user
                        // confirms. On No nothing is removed, and the branch below cancels the
                        // whole dialog.
                        foreach (var mobile in _selectedMobiles.Where(m => m.AbbType != SelectedAbbType.Value && m.SubscriptionAddons.Any()))
                        {
                            mobile.RemoveAddons(addonsToRemove);
                        }

                    }
                }
                if (result == MessageBoxResult.Yes)
                {
                    SaveMobiles(updateServiceProvider);
                }else
                {
                    // Declining does not return to the form. Cancel resets every modified mobile
                    // and closes the dialog.
                    Cancel();
                }
            }else
            {
                SaveMobiles(updateServiceProvider);
            }
        }
        /// <summary>
        /// Returns true when the save must stop. Example: a start date in 1999 shows the message
        /// and returns true, while 2000-01-01 passes. Without a start date it always returns false.
        /// </summary>
        private bool yearValidation()
        {
            var dapo = this.GetView() as DependencyObject;
            var oldestYear = 2000;
            var disallowedStartYear = this.StartDate.HasValue && this.StartDate.Value.Year < oldestYear;

            if (disallowedStartYear)
            {
                MessageBox.Show(Translations.Translation.GetTranslation("Start date must be after the year 2000"), Translations.Translation.GetTranslation("Date Validation"),
                                             MessageBoxButton.OK, MessageBoxImage.Hand);
            }

            return disallowedStartYear;
        }
        /// <summary>
        /// Collects the addons of every subscription with the given AbbType and keeps only open
        /// ones, meaning Closed is null or false.
        /// </summary>
        private List<AddonDTO> GetAddons(int abbType)
        {
            var subAddons = supportData.WLSubscriptions.Where(s => s.AbbType == abbType).SelectMany(s => s.Addons).ToList();
            var addons = subAddons.Where(sa => sa.Addon.Closed == null || (sa.Addon.Closed != null && !sa.Addon.Closed.Value)).Select(sa => sa.Addon).ToList();
            return addons;
        }
        private bool hiddenNumber = false;

        /// <summary>
        /// Preset to true by ApplyDefaultsPBXSettings when every selected mobile already has an
        /// anonymous caller ID. ApplyPBXSettingsChanges turns it into the CID value when a
        /// HiddenNumber change exists.
        /// </summary>
        public bool HiddenNumber
        {
            get => this.hiddenNumber;
            set
            {
                this.hiddenNumber = value;
                NotifyOfPropertyChange(() => HiddenNumber);
            }
        }
        private List<PublicMobileIpAddressDTO> filteredPublicMobileIpAddresses = new List<PublicMobileIpAddressDTO>();

        /// <summary>
        /// Show sets this to the full list of public mobile IP addresses. It is replaced as a whole
        /// and never edited in place.
        /// </summary>
        public List<PublicMobileIpAddressDTO> FilteredPublicMobileIpAddresses
        {
            get => this.filteredPublicMobileIpAddresses;
            set
            {
                this.filteredPublicMobileIpAddresses = value;
                NotifyOfPropertyChange(() => FilteredPublicMobileIpAddresses);
            }
        }

        /// <summary>
        /// Same path as Ok, except that SaveMobiles also sends each saved mobile to the service
        /// provider with a progress dialog.
        /// </summary>
        public void UpdateNetworkOperator()
        {
            ApplyChanges(true);
        }

        /// <summary>
        /// async void, so callers cannot await it. It applies profiles once, writes the dialog's
        /// values onto each selected mobile, and saves the batch. It then either closes the dialog
        /// or, when updateServiceProvider is set, runs the per-mobile provider update. A Retry from
        /// the progress dialog calls it again with the same selection.
        /// </summary>
        private async void SaveMobiles(bool updateServiceProvider)
        {
            ShowBusyIndicator = true;
            // Profiles are applied first and only once, so a retry does not add them again. If
            // UpdateProfiles throws, the selected mobiles are reset and the save stops.
            if (!_profilesApplied)
            {
                try
                {
                    UpdateProfiles();
                }
                catch (Exception ex)
                {
                    // Resets every selected mobile, not just the modified ones, because
                    // UpdateProfiles may already have changed profiles on earlier mobiles before
                    // it threw.
                    _selectedMobiles.ForEach(m => m.ResetChanges());
                    ShowBusyIndicator = false;
                    System.Windows.MessageBox.Show(ex.Message);
                    return;
                }
                _profilesApplied = true;
            }
            var updatedMobiles = new List<Mobiles.Presentation.Mobile>();

            // Each block below copies one field-level value and marks the mobile Modified. A null
            // or blank value means the field was not changed and leaves the mobile untouched.
            foreach (var mobile in _selectedMobiles)
            {
                if (SelectedAbbType != null)
                {
                    // A mobile already on the chosen subscription is not marked Modified by this
                    // step, and its roaming flag is kept.
                    if (mobile.AbbType != (int)SelectedAbbType)
                    {
                        mobile.AbbType = (int)SelectedAbbType;
                        mobile.RoamingAllowed = RoamingAllowed;
                        mobile.ObjectState = MobilesObjectState.Modified;
                    }
                }
                if (SelectedInvoiceCompanyId != null)
                {
                    mobile.Invoice.InvoiceCompanyId = (int)SelectedInvoiceCompanyId;
                    mobile.ObjectState = MobilesObjectState.Modified;
                }
                if (StartDate != null && mobile.Porting != null)
                {
                    mobile.Porting.PortDate = (DateTime)StartDate;
                    mobile.ObjectState = MobilesObjectState.Modified;
                }
                if (CloseDate != null)
                {
                    mobile.Closed = CloseDate;
                    mobile.ObjectState = MobilesObjectState.Modified;
                }
                if (!string.IsNullOrWhiteSpace(Name))
                {
                    mobile.Name = Name;
                    mobile.ObjectState = MobilesObjectState.Modified;
                }
                if (!string.IsNullOrWhiteSpace(StreetName))
                {
                    mobile.Address.StreetName = StreetName;
                    mobile.ObjectState = MobilesObjectState.Modified;
                }
                if (!string.IsNullOrWhiteSpace(HouseNumber))
                {
                    mobile.Address.HouseNumber = HouseNumber;
                    mobile.ObjectState = MobilesObjectState.Modified;
                }
                if (!string.IsNullOrWhiteSpace(PostalCode))
                {
                    mobile.Address.PostalCode = PostalCode;
                    mobile.ObjectState = MobilesObjectState.Modified;
                }
                if (!string.IsNullOrWhiteSpace(DistrictName))
                {
                    mobile.Address.DistrictName = DistrictName;
                    mobile.ObjectState = MobilesObjectState.Modified;
                }
                if (!string.IsNullOrWhiteSpace(Email))
                {
                    mobile.EmailAddress = Email;
                    mobile.ObjectState = MobilesObjectState.Modified;
                }
                if (RemoveAllAddons)
                {
                    mobile.RemoveAllAddons();
                    mobile.ObjectState = MobilesObjectState.Modified;
                }
                if (InvoiceDate != null)
                {
                    mobile.Invoice.InvoiceDate = (DateTime)InvoiceDate;
                    mobile.ObjectState = MobilesObjectState.Modified;
                }
                if (InvoiceClosedDate != null)
                {
                    mobile.Invoice.InvoiceClosedDate = (DateTime)InvoiceClosedDate;
                    mobile.ObjectState = MobilesObjectState.Modified;
                }
                if (InvoiceDiscountRate != null)
                {
                    mobile.Invoice.DiscountRate = (decimal)InvoiceDiscountRate;
                    mobile.ObjectState = MobilesObjectState.Modified;
                }
                // The template-driven groups are applied in sequence, each copying only the fields
                // named in Changes. updatedMobile ends up holding what ApplyPBXSettingsChanges
                // returns, which is the mobile passed in.
                var updatedMobile = ApplyOptionChanges(mobile);
                updatedMobile = ApplyBarriersChanged(mobile);
                updatedMobile = ApplyAPNChanges(mobile);
                updatedMobile = ApplySpeedstopChanges(mobile);
                updatedMobile = ApplyVoiceMailChanges(mobile);
                updatedMobile = ApplyPBXSettingsChanges(mobile);
                // The roaming limit is written only on mobiles whose operator is ComX, and only
                // when a limit was entered.
                if (RoamingLimit != null && updatedMobile.NetworkOperator == NetworkOperator.ComX)
                {
                    updatedMobile.Invoice.RoamingLimit = RoamingLimit.Value;
                }

                updatedMobiles.Add(updatedMobile);
            }
            // No changes, close the dialog.
            if (!Changes.Any() && !updatedMobiles.Any(x => x.ObjectState == MobilesObjectState.Modified))
            {
                this.TryClose(false);
                return;
            }

            // The whole batch is saved in one call. Plain Errors are shown in a message box.
            // GroupedErrors are keyed by mobile number, so the failed mobiles are reset and
            // dropped and only the others continue to the provider step.
            var updateResult = await _mobileService.UpdateMobiles(updatedMobiles);
            if (!updateResult.Success)
            {
                if (updateResult.Errors != null && updateResult.Errors.Count > 0)
                {
                    ShowErrorMessageDialog(updateResult.Errors);
                }
                else if (updateResult.GroupedErrors != null && updateResult.GroupedErrors.Count > 0)
                {
                    updatedMobiles.Where(x => updateResult.GroupedErrors.ContainsKey(x.MobileNumber)).ToList().ForEach(x => x.ResetChanges());

                    updatedMobiles.RemoveAll(x => updateResult.GroupedErrors.ContainsKey(x.MobileNumber));

                    _dialog.ShowErrorsDialog(updateResult.GroupedErrors, "Error Messages");
                }
            }

            // The busy indicator goes off before the progress dialog, which shows its own
            // per-mobile state.
            ShowBusyIndicator = false;
            // Runs whenever the provider update was requested, using the mobiles still left in
            // updatedMobiles after grouped failures were removed.
            if (updateServiceProvider)
            {
                var mobileWorkItems = updatedMobiles.Select(m => new MobileWorkItem(m)).ToList();
                CancellationTokenSource tokenSource = new CancellationTokenSource();
                CancellationToken cancellationToken = tokenSource.Token;
                // The provider loop runs on a thread-pool task while the progress list is shown.
                // Cancel requests cancellation, so the loop stops before its next mobile, and
                // closes with Cancel. Retry also cancels and starts SaveMobiles again, which skips
                // profiles because _profilesApplied is already true.
                var workTask = Task.Run(async () => { await UpdateMobiles(mobileWorkItems,cancellationToken, updateServiceProvider); }, cancellationToken);
                var result = _dialog.ShowProgressList(mobileWorkItems, this.Title, null, null, true);
                if (result.Response == DialogResult.Cancel)
                {
                    tokenSource.Cancel();
                    _response = DialogResult.Cancel;
                    this.TryClose(false);
                    return;
                }
                if (result.Response == DialogResult.Retry)
                {
                    tokenSource.Cancel();
                    SaveMobiles(updateServiceProvider);
                }
            }
            else if (updateResult.Success)
            {
                _response = DialogResult.OK;
                this.TryClose(true);
            }
        }

        /// <summary>
        /// Processes the work items in order and checks for cancellation before each one. Mobiles
        /// with auto update disabled are marked Failed without calling the provider. A failure
        /// shows the first error message returned, or a generic text when there is none. The dialog
        /// closes with OK only when every item succeeded, which an empty list also satisfies
        /// because zero equals zero.
        /// </summary>
        private async Task UpdateMobiles(List<MobileWorkItem> mobiles,CancellationToken cancellationToken, bool updateServiceProvider)
        {
            foreach (var workItem in mobiles)
            {
                if (cancellationToken.IsCancellationRequested)
                {
                    break;
                }
                if (workItem.Mobile.Features.DisableAutoUpdate == true)
                {
                    workItem.Message = Translations.Translation.GetTranslation("The mobile has been disabled for auto update and can only be updated one at a time!");
                    workItem.State = ProgressState.Failed;
                    continue;
                }

                workItem.State = ProgressState.InProgress;

                var serviceProviderResponse = await _mobileService.UpdateMobileNetworkOperator(workItem.Mobile.Company, workItem.Mobile);
                if (serviceProviderResponse.Success)
                {
                    workItem.State = ProgressState.Succeeded;
                    workItem.Message = Translations.Translation.GetTranslation("The mobile is saved and updated by the service provider!");
                }
                else
                {
                    workItem.State = ProgressState.Failed;
                    if (serviceProviderResponse.Errors.Any())
                    {
                        workItem.Message = serviceProviderResponse.Errors[0].Message;
                    }
                    else
                    {
                        workItem.Message = Translations.Translation.GetTranslation("Something went wrong");
                    }
                }
            };
            this.ShowBusyIndicator = false;
            if (mobiles.Where(x => x.State == ProgressState.Succeeded).Count() == mobiles.Count())
            {
                _response = DialogResult.OK;
                this.TryClose(true);
            }
        }
        /// <summary>
        /// Resets only mobiles marked Modified, then closes with a Cancel response for Show to
        /// return.
        /// </summary>
        public void Cancel()
        {
            ResetMobilesChanges();
            _response = DialogResult.Cancel;
            TryClose(false);
        }
        /// <summary>
        /// Sorting on the negated HasValue puts rows with a start date first, in ascending order,
        /// and rows without a start date last. A row with a profile and a start date inserts that
        /// profile on every selected mobile. A row with only an end date terminates the open
        /// profile. Rows matching neither shape are ignored.
        /// </summary>
        public void UpdateProfiles()
        {
            foreach (var profile in MobileProfiles.OrderBy(x => !x.StartDate.HasValue).ThenBy(x => x.StartDate))
            {
                if (profile.Profile != null && profile.StartDate != null)
                {
                    foreach (var mobile in _selectedMobiles)
                    {
                        // tmp list of profiles where the profile's end date is after or
                        // AT THE SAME TIME AS THE NEW profile's startdate (or has no end date)
                        var tmpProfilesBefore = mobile.Profiles.Where(x => !(x.EndDate < profile.StartDate));

                        // Open profiles that started strictly before the new start date are
                        // candidates to be ended.
                        var profilesStartingBefore = tmpProfilesBefore.Where(x => x.StartDate < profile.StartDate); 

                        var profilesStartingFrom = tmpProfilesBefore.Where(x => x.StartDate >= profile.StartDate);

                        // The new profile may only follow at most one earlier open profile. An
                        // overlapping profile that starts on or after the new start date, or two
                        // earlier open ones, abort the whole run with an exception, which
                        // SaveMobiles catches.
                        if (profilesStartingFrom.Any() || profilesStartingBefore.Count() > 1)
                        {
                            throw new Exception("Could not apply profile on mobile " + mobile.MobileNumber);
                        }

                        // Exactly one profile was found that can end directly in this profile
                        if (profilesStartingBefore.Count() == 1)
                        {
                            // Example: an existing profile starts on day 1 with no end, and the
                            // new row starts on day 10. The existing profile is given an end on
                            // day 9, and the new profile is inserted at the front of the mobile's
                            // list.
                            profilesStartingBefore.First().EndDate = profile.StartDate.Value.AddDays(-1);
                        }

                        ProfileMobile newProfile = new ProfileMobile() { StartDate = profile.StartDate.Value, EndDate = profile.EndDate, Profile = profile.Profile, ProfileId = profile.Profile.Id, MSISDN = mobile.MobileNumber };
                        mobile.InsertProfile(0, newProfile);
                    }
                }
                // A termination row carries no profile and no start date, only an end date.
                if (profile.Profile == null && profile.StartDate == null && profile.EndDate != null)
                {

                    foreach (var mobile in _selectedMobiles)
                    {
                        // tmp list of profiles where the profile's end date is after or
                        // AT THE SAME TIME AS THE NEW profile's enddate (or has no end date)
                        var tmpProfilesBefore = mobile.Profiles.Where(x => !(x.EndDate < profile.EndDate));

                        // The same overlap test as above, measured against the end date. The
                        // single earlier open profile gets exactly that end date, not the day
                        // before it.
                        var profilesStartingBefore = tmpProfilesBefore.Where(x => x.StartDate < profile.EndDate);

                        var profilesStartingFrom = tmpProfilesBefore.Where(x => x.StartDate >= profile.EndDate);

                        if (profilesStartingFrom.Any() || profilesStartingBefore.Count() > 1)
                        {
                            throw new Exception("Could not apply profile which starts after new enddate on mobile " + mobile.MobileNumber);
                        }

                        if (profilesStartingBefore.Count() == 1)
                        {
                            profilesStartingBefore.First().EndDate = profile.EndDate.Value;
                        }

                    }
                }
            }
        }

        private List<ProfileTypeText> profileTypeTexts = null;
        /// <summary>
        /// Built from the ProfileType enum on first read and cached afterwards.
        /// </summary>
        public List<ProfileTypeText> ProfileTypeTexts
        {
            get
            {
                if (this.profileTypeTexts == null)
                {
                    var enumList = EnumDataSource.FromType<ProfileType>();
                    profileTypeTexts = enumList.Select(t => new ProfileTypeText(t)).ToList();
                }

                return profileTypeTexts;
            }
        }

        /// <summary>
        /// Offers only profiles that are not closed, or are closed only at a future UTC time. Pool
        /// profiles appear only when the company has an active pool.
        /// </summary>
        public List<ProfileDTO> CompanyProfiles => supportData.CompanyProfiles.Where(x => (x.Closed == null || x.Closed > DateTime.UtcNow) && (x.Type != ProfileType.Pool || SupportData.ActivePoolInCompany)).ToList();

        /// <summary>
        /// Adds an empty row for the user to fill in. UpdateProfiles later applies or ignores it
        /// depending on which fields were filled.
        /// </summary>
        public void CreateMobileProfile()
        {
            MobileProfiles.Add(new ProfileMobileItem());
            NotifyOfPropertyChange(() => MobileProfiles);
        }

        /// <summary>
        /// Validates a grid edit after it ends and puts the old value back when the edit breaks a
        /// rule.
        /// </summary>
        public void MobileProfileCellEditEnded(GridViewCellEditEndedEventArgs e)
        {
            var item = (e.Cell as GridViewCell).DataContext as ProfileMobileItem;
            if (e.Cell.Column.UniqueName.ToString() == "StartDate" || e.Cell.Column.UniqueName.ToString() == "EndDate")
            {
                // An end date equal to or before the start date is rejected and the previous end
                // date is restored. Example: start day 10 and end day 10 is rejected.
                if (item.EndDate != null && item.EndDate <= item.StartDate)
                {
                    System.Windows.MessageBox.Show(Translations.Translation.GetTranslation("A profile must have an end date that is after the start date."));
                    item.EndDate = (DateTime?)e.OldData;
                }
            }

            if (e.Cell.Column.UniqueName.ToString() == "Profile")
            {
                if (e.NewData != null)
                {
                    var profile = SupportData.CompanyProfiles.FirstOrDefault(cp => cp.Id == (int)e.NewData);
                    if (profile == null) return;
                    // Any profile with a Closed value is rejected here, whether that date is past
                    // or future. This check is stricter than the CompanyProfiles filter.
                    if (profile.Closed != null)
                    {
                        System.Windows.MessageBox.Show(Translations.Translation.GetTranslation("It is not possible to select a closed profile."));
                        item.ProfileId = (int)e.OldData;
                        return;
                    }
                    else if (profile.Type == ProfileType.Pool && !SupportData.ActivePoolInCompany)
                    {
                        System.Windows.MessageBox.Show(Translations.Translation.GetTranslation("It is not possible to select a pool profile when the company does not have an active pool."));
                        item.ProfileId = (int)e.OldData;
                        return;
                    }
                    else
                    {
                        item.Profile = profile;
                    }
                }
            }
        }

        /// <summary>
        /// Order matters. SupportData is set before Mobile because the Mobile setter reads it.
        /// CheckDefaults runs after Mobile because it writes into the template. ShowDialog blocks
        /// until the window closes, so the returned result reflects whatever Ok, Cancel or the save
        /// set.
        /// </summary>
        public DialogResult<GroupUpdateResult> Show(int companyId, MobileSupportData supportData, List<Mobiles.Presentation.Mobile> mobiles, Mobiles.Presentation.Mobile mobileTemplate, string title=null)
        {
            this._mobilesCompanyId = companyId;
            this._selectedMobiles = mobiles;
            this.SupportData = supportData;
            this._response = DialogResult.Cancel;
            // Cleared for each showing, so the profile rows of a new session are applied once by
            // its first save.
            this._profilesApplied = false;
            this.MobilesRowCountText = Translations.Translation.GetTranslation("Rows") + ": " + mobiles.Count().ToString();
            Mobile = mobileTemplate;

            // Caliburn's window manager applies these ExpandoObject members as properties of the
            // window it creates.
            dynamic settings = new ExpandoObject();
            settings.WindowStyle = WindowStyle.ThreeDBorderWindow;
            settings.ShowInTaskbar = true;
            settings.Title = title ?? Title;
            settings.WindowState = WindowState.Normal;
            settings.ResizeMode = ResizeMode.NoResize;
            settings.Icon = new BitmapImage(new Uri(_imagePath + "Phone_16x.png"));
            settings.MinWidth = 300;

            // Seeds the template with values shared by all selected mobiles. It has no effect when
            // only one mobile is selected.
            CheckDefaults(mobiles);

            FilterSpeedStop();

            this.FilteredPublicMobileIpAddresses = this.supportData.PublicMobileIpAddresses;
            this._windowManager.ShowDialog(this, null, settings);
            return new DialogResult<GroupUpdateResult>(_response, _data);
        }

        /// <summary>
        /// Offers only speed stops with a non-negative rate, cheapest first.
        /// </summary>
        private void FilterSpeedStop()
        {
            this.SpeedStopInclusions = supportData.WLSpeedStops.Where(s => s.Rate >= 0).OrderBy(s => s.Rate).ToList();
        }

        private decimal? roamingLimit = null;

        /// <summary>
        /// Any non-null value counts as a change, and the setter also notifies RoamingLimitChanged,
        /// which is derived from it.
        /// </summary>
        public decimal? RoamingLimit
        {
            get { return roamingLimit; }
            set
            {
                if (roamingLimit == value) { return; }
                roamingLimit = value;
                NotifyOfPropertyChange(() => RoamingLimit);
                NotifyOfPropertyChange(() => RoamingLimitChanged);
            }
        }

        public bool RoamingLimitChanged => this.RoamingLimit.HasValue;
        /// <summary>
        /// True when at least one selected mobile uses the Eno operator.
        /// </summary>
        public bool ShowRoamingOptions
        {
            get
            {
                var networkOperatorIsEno = _selectedMobiles.Any(m => m.NetworkOperator == NetworkOperator.Eno);
                return networkOperatorIsEno;
            }
        }
        /// <summary>
        /// Requires at least one ComX mobile and a positive check of the employee's access to
        /// function 10258 through the token manager.
        /// </summary>
        public bool ShowRoamingLimit
        {
            get
            {
                var networkOperatorIsCom = _selectedMobiles.Any(m => m.NetworkOperator == NetworkOperator.ComX);
                var hasEmployeeAccess = tokenManager.ValidateEmployeeAccessToFunction(10258);
                var showRoamingLimit = networkOperatorIsCom && hasEmployeeAccess;
                return showRoamingLimit;
            }
        }

        /// <summary>
        /// Explains the two accepted profile row shapes, which are the same shapes UpdateProfiles
        /// acts on.
        /// </summary>
        public void HandleClick(RoutedEventArgs e)
        {
            var messageTitle = "Information";
            var messageButtonType = MessageBoxButton.OK;
            var messageImage = MessageBoxImage.Asterisk;

            var messageText = Translations.Translation.GetTranslation("When adding, profiles must either have selected profile and start date, and/or an end date.") + Environment.NewLine +
                Translations.Translation.GetTranslation("Existing active profiles on selected mobiles can be terminated by creating a profile that contains only the end date.") + Environment.NewLine +
                Translations.Translation.GetTranslation("If a start date is added to a new profile, existing profiles will end the day before.");

            MessageBox.Show(messageText, messageTitle, messageButtonType, messageImage);
        }
        /// <summary>
        /// Publishes the event on the UI thread without waiting for handlers to finish.
        /// </summary>
        protected virtual void PublishEvent(object eventObject)
        {
            _eventHandler.PublishOnUIThreadAsync(eventObject);
        }

        /// <summary>
        /// Radio buttons raise events for both checking and unchecking, so only a checked button is
        /// passed on, by name, to the template mobile.
        /// </summary>
        public void DataChoice(object source)
        {
            var rbtn = source as RadioButton;
            if (rbtn == null || !rbtn.IsChecked.HasValue || !rbtn.IsChecked.Value)
            {
                return;
            }

            Mobile.DataChoice(rbtn.Name);
        }

        /// <summary>
        /// Turns an edited control into a change entry. The control's Name becomes the entry name,
        /// and that name must match the names the Apply*Changes methods look for. Bold text marks
        /// the control as changed. Branches that detect no real change return before AddChange.
        /// </summary>
        public void OptionClicked(FrameworkElement element)
        {
            var name = element.Name;
            var content = "";
            var changeTo = "";
            if (element is CheckBox)
            {
                ((CheckBox)element).FontWeight = FontWeights.Bold;
                name = ((CheckBox)element).Name.ToString();
                content = ((CheckBox)element).Content.ToString();
                changeTo = ((CheckBox)element).IsChecked.Value ? Translations.Translation.GetTranslation("On") : Translations.Translation.GetTranslation("Off");
            }
            else if (element is RadioButton)
            {
                var control = (RadioButton)element;
                ((RadioButton)element).FontWeight = FontWeights.Bold;
                name = control.Name.ToString();
                content = control.Content.ToString();
                changeTo = control.IsChecked.Value ? "Til" : "Fra";
            }
            else if (element is TextBox)
            {
                var control = (TextBox)element;
                name = control.Name;
                content = control.Name;
                // CallLimit is always recorded, with the typed text as the displayed value.
                if (control.Name == "CallLimit")
                {
                    name = "CallLimit";
                    content = "Call Limit";
                    changeTo = control.Text;
                    ChangedCallLimit = true;
                }

                if (control.Name == "Timeout")
                {
                    // Blank text means no timeout. Example: template timeout 20 and typed "20" add
                    // no entry. Typed "30" records "30". A blank box when the template also has
                    // none adds no entry.
                    int? changeValue = null;
                    if (!string.IsNullOrWhiteSpace(control.Text))
                    {
                        // Non-numeric text adds no change entry.
                        if (!int.TryParse(control.Text, out var parsedTimeout))
                        {
                            return;
                        }
                        changeValue = parsedTimeout;
                    }

                    if (changeValue == mobile.PBXSetupTimeout)
                    {
                        return;
                    }

                    changeTo = changeValue.ToString();
                    ChangedTimeout = true;
                }

                if (control.Name == "ExtensionDND")
                {
                    // Typed text equal to the template's extension adds no entry. This holds for
                    // all three extension fields.
                    if (control.Text == mobile.PBXSetup.DNDExtension)
                    {
                        return;
                    }

                    content = "Extension w/DND";
                    changeTo = control.Text;
                    ChangedExtensionDND = true;
                }
                if (control.Name == "ExtensionOccupied")
                {
                    if (control.Text == mobile.PBXSetup.BusyExtension)
                    {
                        return;
                    }

                    content = "Extension w/busy";
                    changeTo = control.Text;
                    ChangedExtensionOccupied = true;
                }
                if (control.Name == "ExtensionNotPresent")
                {
                    if (control.Text == mobile.PBXSetup.UnavailExtension)
                    {
                        return;
                    }

                    content = "Extension w/Not present";
                    changeTo = control.Text;
                    ChangedExtensionNotPresent = true;
                }
            }
            else if (element is RadComboBox)
            {
                var control = (RadComboBox)element;
                name = control.Name;
                if (control.Name == "cbbSpeedStopInclusions")
                {
                    content = "Speedstop";
                    if (control.SelectedValue == null)
                    {
                        changeTo = "None";
                    }
                    else
                    {
                        // Shows the name of the speed stop whose TDCSOCId matches the selection.
                        // First throws if that id is not in SpeedStopInclusions.
                        changeTo = speedStopInclusions.Where(x => x.TDCSOCId == (int)control.SelectedValue).First().Name;
                    }
                    ChangedSpeedStop = true;
                }
                else if (control.Name == "VoicemailType")
                {
                    content = "Voicemail";
                    changeTo = control.SelectedValue.ToString();
                    ChangedVoiceMail = true;
                }
                else if (control.Name == "SMSGatewayAccess")
                {
                    changeTo = this.mobile.SMSGatewayAccess.ToString();
                }
                else if (control.Name == "cbbVMLanguage")
                {
                    if (control.SelectedValue != null)
                    {
                        content = "Voicemail Language";
                        changeTo = control.SelectedValue.ToString();
                        ChangedVMLanguage = true;
                    }
                }
            }
            // Adds the entry or replaces one with the same name. Every path that did not return
            // earlier ends here.
            AddChange(name, content, changeTo);
        }

        /// <summary>
        /// Handles edits in the APN section. The data-only and Volte radio buttons are skipped
        /// here. The IP and high-speed inputs are ignored while the template has APN off.
        /// </summary>
        public void APNDataChanged(FrameworkElement element)
        {
            if (element is RadioButton)
            {
                if (element.Name == "IsDataOnly" || element.Name == "Volte")
                {
                    return;
                }

                var control = (RadioButton)element;
                // The three APN modes exclude each other, so the previous mode entry is dropped
                // before the new one is added. Choosing None also drops the IP and high-speed
                // entries, so no address is copied onto the mobiles.
                RemoveChange(new string[] { "rbApnDataAPN", "rbApnDataPublicIP", "rbApnDataNone" });
                AddChange(control.Name, "APN Data", control.Content.ToString());

                if (control.Name == "rbApnDataNone")
                {
                    RemoveChange(new string[] { "txtHighSpeedNumber", "cbbPublicIpNumber", "txtIPNumber" });
                }

                control.FontWeight = FontWeights.Bold;
            }
            else if (element is RadComboBox)
            {
                if (!mobile.Features.APN)
                {
                    return;
                }

                var control = (RadComboBox)element;
                // Both IP entries copy the same template IPNumber in ApplyAPNChanges, so picking a
                // public IP removes the custom-IP entry. The masked input below does the reverse.
                RemoveChange(new string[] { "txtIPNumber" });
                AddChange(control.Name, "APN IP number", control.Text);
            }
            else if (element is RadMaskedTextInput)
            {
                if (!mobile.Features.APN)
                {
                    return;
                }

                var control = (RadMaskedTextInput)element;
                RemoveChange(new string[] { "cbbPublicIpNumber" });
                AddChange(control.Name, "APN IP number", control.Text);
            }
            else if (element is TextBox)
            {
                if (!mobile.Features.APN)
                {
                    return;
                }

                var control = (TextBox)element;
                AddChange(control.Name, "APN High Speed Number", control.Text);
            }
            else if (element is CheckBox)
            {
                var control = (CheckBox)element;
                AddChange(control.Name, control.Content.ToString(), control.IsChecked.Value ? Translations.Translation.GetTranslation("On") : Translations.Translation.GetTranslation("Off"));
                control.FontWeight = FontWeights.Bold;
            }

        }

        /// <summary>
        /// Drops the entry for this radio button and clears its bold marking.
        /// </summary>
        public void APNChecked(FrameworkElement element)
        {
            var control = (RadioButton)element;
            RemoveChange(new string[] { control.Name });
            control.FontWeight = FontWeights.Normal;
        }

        /// <summary>
        /// Removing before adding keeps one entry per name and moves the replaced entry to the end
        /// of the list. Only the label is translated, and the new value is stored as given.
        /// </summary>
        private void AddChange(string name, string content, string changeTo)
        {
            if (Changes.Any(x => x.Name == name))
            {
                Changes.Remove(Changes.First(x => x.Name == name));
            }

            Changes.Add(new Change { Name = name, Content = Translations.Translation.GetTranslation(content), ChangeTo = changeTo });
            NotifyOfPropertyChange(() => Changes);
        }

        /// <summary>
        /// Names without an entry are ignored. Since AddChange keeps names unique, removing the
        /// first match removes the entry entirely.
        /// </summary>
        private void RemoveChange(params string[] names)
        {
            foreach (var name in names)
            {
                if (Changes.Any(x => x.Name == name))
                {
                    Changes.Remove(Changes.First(x => x.Name == name));
                }
            }
        }

        /// <summary>
        /// With more than one mobile, each setting is copied onto the template only when every
        /// selected mobile has the same value. Otherwise the template keeps the value it came with.
        /// </summary>
        private void CheckDefaults(List<Mobiles.Presentation.Mobile> mobiles)
        {
            if (mobiles.Count > 1)
            {
                Mobiles.Presentation.Mobile firstMobile = mobiles.First();

                ApplyDefaultsOptions(firstMobile, mobiles);
                ApplyDefaultsBarriers(firstMobile, mobiles);
                ApplyDefaultsAPN(firstMobile, mobiles);
                ApplyDefaultsSpeedstop(firstMobile, mobiles);
                ApplyDefaultsVoicemail(firstMobile, mobiles);
                ApplyDefaultsPBXSettings(firstMobile, mobiles);

                NotifyOfPropertyChange(() => Mobile);
            }
        }

        private void ApplyDefaultsOptions(Presentation.Mobile firstMobile, List<Presentation.Mobile> mobiles)
        {
            // Example: three mobiles with CallAsAnonymous true, true and false fail the count
            // check (2 is not 3), so the template's own value stays.
            if (mobiles.Where(x => x.Features.CallAsAnonymous == firstMobile.Features.CallAsAnonymous).ToList().Count == mobiles.Count)
            {
                mobile.Features.CallAsAnonymous = firstMobile.Features.CallAsAnonymous;
            }

            if (mobiles.Where(x => x.Features.CallWaiting == firstMobile.Features.CallWaiting).ToList().Count == mobiles.Count)
            {
                mobile.Features.CallWaiting = firstMobile.Features.CallWaiting;
            }

            if (mobiles.Where(x => x.Features.CallRoaming == firstMobile.Features.CallRoaming).ToList().Count == mobiles.Count)
            {
                mobile.Features.CallRoaming = firstMobile.Features.CallRoaming;
            }

            if (mobiles.Where(x => x.Features.DataRoaming == firstMobile.Features.DataRoaming).ToList().Count == mobiles.Count)
            {
                mobile.Features.DataRoaming = firstMobile.Features.DataRoaming;
            }

            if (mobiles.Where(x => x.Features.DataRoamingNoLimit == firstMobile.Features.DataRoamingNoLimit).ToList().Count == mobiles.Count)
            {
                mobile.Features.DataRoamingNoLimit = firstMobile.Features.DataRoamingNoLimit;
            }

            if (mobiles.Where(x => x.Features.DataRoamingLimitation == firstMobile.Features.DataRoamingLimitation).ToList().Count == mobiles.Count)
            {
                mobile.Features.DataRoamingLimitation = firstMobile.Features.DataRoamingLimitation;
            }

            if (mobiles.Where(x => x.SendUsageWarningEmail == firstMobile.SendUsageWarningEmail).ToList().Count == mobiles.Count)
            {
                mobile.SendUsageWarningEmail = firstMobile.SendUsageWarningEmail;
            }

            if (mobiles.Where(x => x.DisableUpgrade == firstMobile.DisableUpgrade).ToList().Count == mobiles.Count)
            {
                mobile.DisableUpgrade = firstMobile.DisableUpgrade;
            }
            if (mobiles.Where(x => x.Features.FixnetToMobileAreInternal == firstMobile.Features.FixnetToMobileAreInternal).ToList().Count == mobiles.Count)
            {
                mobile.Features.FixnetToMobileAreInternal = firstMobile.Features.FixnetToMobileAreInternal;
            }

            if (mobiles.Where(x => x.Features.Volte == firstMobile.Features.Volte).ToList().Count == mobiles.Count)
            {
                mobile.Features.Volte = firstMobile.Features.Volte;
            }

            if (mobiles.Where(x => x.Features.IsDataOnly == firstMobile.Features.IsDataOnly).ToList().Count == mobiles.Count)
            {
                mobile.Features.IsDataOnly = firstMobile.Features.IsDataOnly;
            }

            if (mobiles.Where(x => x.Features.DisableAutoUpdate == firstMobile.Features.DisableAutoUpdate).ToList().Count == mobiles.Count)
            {
                mobile.Features.DisableAutoUpdate = firstMobile.Features.DisableAutoUpdate;
            }
            if (mobiles.Where(x => x.Features.CallLimitMail == firstMobile.Features.CallLimitMail).ToList().Count == mobiles.Count)
            {
                mobile.Features.CallLimitMail = firstMobile.Features.CallLimitMail;
            }
        }

        private void ApplyDefaultsBarriers(Presentation.Mobile firstMobile, List<Presentation.Mobile> mobiles)
        {
            if (mobiles.Where(x => x.Features.DenyData == firstMobile.Features.DenyData).ToList().Count == mobiles.Count)
            {
                mobile.Features.DenyData = firstMobile.Features.DenyData;
            }

            if (mobiles.Where(x => x.Features.BlockInternationalCallsExceptDK == firstMobile.Features.BlockInternationalCallsExceptDK).ToList().Count == mobiles.Count)
            {
                mobile.Features.BlockInternationalCallsExceptDK = firstMobile.Features.BlockInternationalCallsExceptDK;
            }

            if (mobiles.Where(x => x.Features.BlockIncomingCallsWhenRoaming == firstMobile.Features.BlockIncomingCallsWhenRoaming).ToList().Count == mobiles.Count)
            {
                mobile.Features.BlockIncomingCallsWhenRoaming = firstMobile.Features.BlockIncomingCallsWhenRoaming;
            }

            if (mobiles.Where(x => x.Features.BlockMaritimeCalls == firstMobile.Features.BlockMaritimeCalls).ToList().Count == mobiles.Count)
            {
                mobile.Features.BlockMaritimeCalls = firstMobile.Features.BlockMaritimeCalls;
            }

            if (mobiles.Where(x => x.Features.BlockMMS == firstMobile.Features.BlockMMS).ToList().Count == mobiles.Count)
            {
                mobile.Features.BlockMMS = firstMobile.Features.BlockMMS;
            }
        }

        private void ApplyDefaultsPBXSettings(Presentation.Mobile firstMobile, List<Presentation.Mobile> mobiles)
        {
            if (mobiles.Where(x => x.PBXSetup.RingDual == firstMobile.PBXSetup.RingDual).ToList().Count == mobiles.Count)
            {
                mobile.PBXSetup.RingDual = firstMobile.PBXSetup.RingDual;
            }

            if (mobiles.Where(x => x.PBXSetup.ShowHiddenNumber == firstMobile.PBXSetup.ShowHiddenNumber).ToList().Count == mobiles.Count)
            {
                mobile.PBXSetup.ShowHiddenNumber = firstMobile.PBXSetup.ShowHiddenNumber;
            }

            if (mobiles.Where(x => x.HideInCommunicator == firstMobile.HideInCommunicator).ToList().Count == mobiles.Count)
            {
                mobile.HideInCommunicator = firstMobile.HideInCommunicator;
            }

            if (mobiles.Where(x => x.SMSGatewayAccess == firstMobile.SMSGatewayAccess).ToList().Count == mobiles.Count)
            {
                mobile.SMSGatewayAccess = firstMobile.SMSGatewayAccess;
            }

            // Only sets HiddenNumber to true, and only when every selected mobile's caller ID is
            // "anonymous". It never sets it to false.
            if (mobiles.Where(x => x.PBXSetup.CID == "anonymous").Count() == mobiles.Count)
            {
                this.HiddenNumber = true;
            }

            if (mobiles.Where(x => x.PBXSetupTimeout == firstMobile.PBXSetupTimeout).ToList().Count == mobiles.Count)
            {
                mobile.PBXSetupTimeout = firstMobile.PBXSetupTimeout;
            }

            if (mobiles.Where(x => x.PBXSetup.BusyExtension == firstMobile.PBXSetup.BusyExtension).Count() == mobiles.Count)
            {
                mobile.PBXSetup.BusyExtension = firstMobile.PBXSetup.BusyExtension;
            }

            if (mobiles.Where(x => x.PBXSetup.DNDExtension == firstMobile.PBXSetup.DNDExtension).Count() == mobiles.Count)
            {
                mobile.PBXSetup.DNDExtension = firstMobile.PBXSetup.DNDExtension;
            }

            if (mobiles.Where(x => x.PBXSetup.UnavailExtension == firstMobile.PBXSetup.UnavailExtension).Count() == mobiles.Count)
            {
                mobile.PBXSetup.UnavailExtension = firstMobile.PBXSetup.UnavailExtension;
            }
        }

        private void ApplyDefaultsAPN(Presentation.Mobile firstMobile, List<Presentation.Mobile> mobiles)
        {
            if (mobiles.Where(x => x.Features.APN == firstMobile.Features.APN).ToList().Count == mobiles.Count)
            {
                mobile.Features.APN = firstMobile.Features.APN;
            }

            // IP number and high-speed number are copied only when identical on all mobiles, and
            // null counts as equal to null.
            if (mobiles.Where(x => x.Features.IPNumber == firstMobile.Features.IPNumber).ToList().Count == mobiles.Count)
            {
                mobile.Features.IPNumber = firstMobile.Features.IPNumber;
            }

            if (mobiles.Where(x => x.Features.HighSpeedNumber == firstMobile.Features.HighSpeedNumber).ToList().Count == mobiles.Count)
            {
                mobile.Features.HighSpeedNumber = firstMobile.Features.HighSpeedNumber;
            }

        }

        private void ApplyDefaultsVoicemail(Presentation.Mobile firstMobile, List<Presentation.Mobile> mobiles)
        {
            if (mobiles.Where(x => x.Features.VoicemailType == firstMobile.Features.VoicemailType).ToList().Count == mobiles.Count)
            {
                mobile.Features.VoicemailType = firstMobile.Features.VoicemailType;
            }

            if (mobiles.Where(x => x.VoiceMail.NewMessageEmail == firstMobile.VoiceMail.NewMessageEmail).ToList().Count == mobiles.Count)
            {
                mobile.VoiceMail.NewMessageEmail = firstMobile.VoiceMail.NewMessageEmail;
            }

            if (mobiles.Where(x => x.VoiceMail.NewMessageSMS == firstMobile.VoiceMail.NewMessageSMS).ToList().Count == mobiles.Count)
            {
                mobile.VoiceMail.NewMessageSMS = firstMobile.VoiceMail.NewMessageSMS;
            }

            if (mobiles.Where(x => x.VoiceMail.MissedCallSMS == firstMobile.VoiceMail.MissedCallSMS).ToList().Count == mobiles.Count)
            {
                mobile.VoiceMail.MissedCallSMS = firstMobile.VoiceMail.MissedCallSMS;
            }

            if (mobiles.Where(x => x.VoiceMail.SayCID == firstMobile.VoiceMail.SayCID).ToList().Count == mobiles.Count)
            {
                mobile.VoiceMail.SayCID = firstMobile.VoiceMail.SayCID;
            }

            if (mobiles.Where(x => x.VoiceMail.Envelope == firstMobile.VoiceMail.Envelope).ToList().Count == mobiles.Count)
            {
                mobile.VoiceMail.Envelope = firstMobile.VoiceMail.Envelope;
            }

            if (mobiles.Where(x => x.VoiceMail.Language == firstMobile.VoiceMail.Language).ToList().Count == mobiles.Count)
            {
                mobile.VoiceMail.Language = firstMobile.VoiceMail.Language;
            }
        }

        private void ApplyDefaultsSpeedstop(Presentation.Mobile firstMobile, List<Presentation.Mobile> mobiles)
        {
            if (mobiles.Where(x => x.Features.SpeedDrop == firstMobile.Features.SpeedDrop).ToList().Count == mobiles.Count)
            {
                mobile.Features.SpeedDrop = firstMobile.Features.SpeedDrop;
            }
        }

        /// <summary>
        /// Copies each option whose name appears in Changes from the template onto the given
        /// mobile. Options without an entry keep the mobile's own value.
        /// </summary>
        private Mobiles.Presentation.Mobile ApplyOptionChanges(Mobiles.Presentation.Mobile selectedMobile)
        {
            if (Changes.Any(x => x.Name == "CallAsAnonymous"))
            {
                selectedMobile.Features.CallAsAnonymous = this.mobile.Features.CallAsAnonymous;
            }

            if (Changes.Any(x => x.Name == "CallWaiting"))
            {
                selectedMobile.Features.CallWaiting = this.mobile.Features.CallWaiting;
            }

            if (Changes.Any(x => x.Name == "CallRoaming"))
            {
                selectedMobile.Features.CallRoaming = this.mobile.Features.CallRoaming;
            }

            if (Changes.Any(x => x.Name == "BlockIncomingCallsWhenRoaming"))
            {
                selectedMobile.Features.BlockIncomingCallsWhenRoaming = this.mobile.Features.BlockIncomingCallsWhenRoaming;
            }

            if (Changes.Any(x => x.Name == "DataRoamingNoLimit"))
            {
                selectedMobile.Features.DataRoamingNoLimit = this.mobile.Features.DataRoamingNoLimit;
            }

            if (Changes.Any(x => x.Name == "DataRoamingLimitation"))
            {
                selectedMobile.Features.DataRoamingLimitation = this.mobile.Features.DataRoamingLimitation;
            }

            if (Changes.Any(x => x.Name == "DataRoamingEuNoOverdraw"))
            {
                selectedMobile.Features.DataRoamingEuNoOverdraw = this.mobile.Features.DataRoamingEuNoOverdraw;
            }

            if (Changes.Any(x => x.Name == "DataRoamingNoOverdraw"))
            {
                selectedMobile.Features.DataRoamingNoOverdraw = this.mobile.Features.DataRoamingNoOverdraw;
            }

            if (Changes.Any(x => x.Name == "DataRoaming"))
            {
                selectedMobile.Features.DataRoaming = this.mobile.Features.DataRoaming;
                // Switching data roaming off on the template also switches off call roaming, both
                // data limits and both no-overdraw options, and blocks incoming calls while
                // roaming. This happens even if those options have no change entries of their own.
                if (!mobile.Features.DataRoaming)
                {
                    selectedMobile.Features.CallRoaming = false;
                    selectedMobile.Features.DataRoamingLimitation = false;
                    selectedMobile.Features.DataRoamingNoLimit = false;
                    selectedMobile.Features.BlockIncomingCallsWhenRoaming = true;
                    selectedMobile.Features.DataRoamingNoOverdraw = false;
                    selectedMobile.Features.DataRoamingEuNoOverdraw = false;
                }
            }

            if (Changes.Any(x => x.Name == "ListedNumber"))
            {
                selectedMobile.Features.ListedNumber = this.mobile.Features.ListedNumber;
            }

            if (Changes.Any(x => x.Name == "DenyPaidSMS"))
            {
                selectedMobile.Features.DenyPaidSMS = this.mobile.Features.DenyPaidSMS;
            }

            if (Changes.Any(x => x.Name == "SendUsageWarningEmail"))
            {
                selectedMobile.SendUsageWarningEmail = this.mobile.SendUsageWarningEmail;
            }

            if (Changes.Any(x => x.Name == "DisableUpgrade"))
            {
                selectedMobile.DisableUpgrade = this.mobile.DisableUpgrade;
            }

            if (Changes.Any(x => x.Name == "FixnetToMobileAreInternal"))
            {
                selectedMobile.Features.FixnetToMobileAreInternal = this.mobile.Features.FixnetToMobileAreInternal;
            }

            if (Changes.Any(x => x.Name == "Volte"))
            {
                selectedMobile.Features.Volte = this.mobile.Features.Volte;
            }

            if (Changes.Any(x => x.Name == "CallLimit"))
            {
                selectedMobile.Features.CallLimit = this.mobile.Features.CallLimit;
            }

            if (Changes.Any(x => x.Name == "IsDataOnly"))
            {
                selectedMobile.Features.IsDataOnly = this.mobile.Features.IsDataOnly;
            }

            if (Changes.Any(x => x.Name == "DisableAutoUpdate"))
            {
                selectedMobile.Features.DisableAutoUpdate = this.mobile.Features.DisableAutoUpdate;
            }
            if (Changes.Any(x => x.Name == "CallLimitMail"))
            {
                selectedMobile.Features.CallLimitMail = this.mobile.Features.CallLimitMail;
            }
            return mobile;
        }

        /// <summary>
        /// Same pattern for call and data barriers. Only names present in Changes are copied from
        /// the template.
        /// </summary>
        private Mobiles.Presentation.Mobile ApplyBarriersChanged(Mobiles.Presentation.Mobile selectedMobile)
        {
            if (Changes.Any(x => x.Name == "DenyData"))
            {
                selectedMobile.Features.DenyData = this.mobile.Features.DenyData;
            }

            if (Changes.Any(x => x.Name == "BlockInternationalCalls"))
            {
                selectedMobile.Features.BlockInternationalCalls = this.mobile.Features.BlockInternationalCalls;
            }

            if (Changes.Any(x => x.Name == "BlockInternationalCallsExceptDK"))
            {
                selectedMobile.Features.BlockInternationalCallsExceptDK = this.mobile.Features.BlockInternationalCallsExceptDK;
            }

            if (Changes.Any(x => x.Name == "BlockIncomingCallsWhenRoaming"))
            {
                selectedMobile.Features.BlockIncomingCallsWhenRoaming = this.mobile.Features.BlockIncomingCallsWhenRoaming;
            }

            if (Changes.Any(x => x.Name == "BlockMaritimeCalls"))
            {
                selectedMobile.Features.BlockMaritimeCalls = this.mobile.Features.BlockMaritimeCalls;
            }

            if (Changes.Any(x => x.Name == "BlockOutgoingCalls"))
            {
                selectedMobile.Features.BlockOutgoingCalls = this.mobile.Features.BlockOutgoingCalls;
            }

            if (Changes.Any(x => x.Name == "BlockMMS"))
            {
                selectedMobile.Features.BlockMMS = this.mobile.Features.BlockMMS;
            }

            return selectedMobile;
        }
        /// <summary>
        /// The custom-APN and public-IP entries both copy the template's APN flag. The None entry
        /// forces APN off regardless of the template. Either IP entry copies the template's single
        /// IPNumber field.
        /// </summary>
        private Mobiles.Presentation.Mobile ApplyAPNChanges(Mobiles.Presentation.Mobile selectedMobile)
        {
            if (Changes.Any(x => x.Name == "rbApnDataAPN"))
            {
                selectedMobile.Features.APN = this.mobile.Features.APN;
            }

            if (Changes.Any(x => x.Name == "rbApnDataPublicIP"))
            {
                selectedMobile.Features.APN = this.mobile.Features.APN;
            }

            if (Changes.Any(x => x.Name == "rbApnDataNone"))
            {
                selectedMobile.Features.APN = false;
            }

            if (Changes.Any(x => x.Name == "txtIPNumber"))
            {
                selectedMobile.Features.IPNumber = this.mobile.Features.IPNumber;
            }

            if (Changes.Any(x => x.Name == "cbbPublicIpNumber"))
            {
                selectedMobile.Features.IPNumber = this.mobile.Features.IPNumber;
            }

            if (Changes.Any(x => x.Name == "txtHighSpeedNumber"))
            {
                selectedMobile.Features.HighSpeedNumber = this.mobile.Features.HighSpeedNumber;
            }
            return selectedMobile;
        }
        /// <summary>
        /// Copies the voicemail type and the voicemail notification and language settings named in
        /// Changes. The language uses the combobox name cbbVMLanguage as its key.
        /// </summary>
        private Mobiles.Presentation.Mobile ApplyVoiceMailChanges(Mobiles.Presentation.Mobile selectedMobile)
        {
            if (Changes.Any(x => x.Name == "VoicemailType"))
            {
                selectedMobile.Features.VoicemailType = this.mobile.Features.VoicemailType;
            }

            if (Changes.Any(x => x.Name == "NewMessageEmail"))
            {
                selectedMobile.VoiceMail.NewMessageEmail = this.mobile.VoiceMail.NewMessageEmail;
            }

            if (Changes.Any(x => x.Name == "NewMessageSMS"))
            {
                selectedMobile.VoiceMail.NewMessageSMS = this.mobile.VoiceMail.NewMessageSMS;
            }

            if (Changes.Any(x => x.Name == "MissedCallSMS"))
            {
                selectedMobile.VoiceMail.MissedCallSMS = this.mobile.VoiceMail.MissedCallSMS;
            }

            if (Changes.Any(x => x.Name == "SayCID"))
            {
                selectedMobile.VoiceMail.SayCID = this.mobile.VoiceMail.SayCID;
            }

            if (Changes.Any(x => x.Name == "Envelope"))
            {
                selectedMobile.VoiceMail.Envelope = this.mobile.VoiceMail.Envelope;
            }

            if (Changes.Any(x => x.Name == "cbbVMLanguage"))
            {
                selectedMobile.VoiceMail.Language = this.mobile.VoiceMail.Language;
            }

            return selectedMobile;
        }

        /// <summary>
        /// The speed stop combobox's name is the key, and the template's SpeedDrop value is what
        /// gets copied.
        /// </summary>
        private Mobiles.Presentation.Mobile ApplySpeedstopChanges(Mobiles.Presentation.Mobile selectedMobile)
        {
            if (Changes.Any(x => x.Name == "cbbSpeedStopInclusions"))
            {
                selectedMobile.Features.SpeedDrop = this.mobile.Features.SpeedDrop;
            }

            return selectedMobile;
        }

        /// <summary>
        /// Copies the PBX settings named in Changes. HiddenNumber is not a template value: the
        /// dialog's own flag decides the caller ID, setting "anonymous" when true and an empty
        /// string when false.
        /// </summary>
        private Mobiles.Presentation.Mobile ApplyPBXSettingsChanges(Mobiles.Presentation.Mobile selectedMobile)
        {
            if (Changes.Any(x => x.Name == "RingDual"))
            {
                selectedMobile.PBXSetup.RingDual = this.mobile.PBXSetup.RingDual;
            }

            if (Changes.Any(x => x.Name == "ShowHiddenNumber"))
            {
                selectedMobile.PBXSetup.ShowHiddenNumber = this.mobile.PBXSetup.ShowHiddenNumber;
            }

            if (Changes.Any(x => x.Name == "HideInCommunicator"))
            {
                selectedMobile.HideInCommunicator = this.mobile.HideInCommunicator;
            }

            if (Changes.Any(x => x.Name == "SMSGatewayAccess"))
            {
                selectedMobile.SMSGatewayAccess = this.mobile.SMSGatewayAccess;
            }

            if (Changes.Any(x => x.Name == "Timeout"))
            {
                selectedMobile.PBXSetupTimeout = this.mobile.PBXSetupTimeout;
            }

            if (Changes.Any(x => x.Name == "HiddenNumber"))
            {
                if (this.hiddenNumber == true)
                {
                    selectedMobile.PBXSetup.CID = "anonymous";
                }
                else
                {
                    selectedMobile.PBXSetup.CID = "";
                }
            }
            if (Changes.Any(x => x.Name == "ExtensionOccupied"))
            {
                selectedMobile.PBXSetup.BusyExtension = this.mobile.PBXSetup.BusyExtension;
            }
            if (Changes.Any(x => x.Name == "ExtensionDND"))
            {
                selectedMobile.PBXSetup.DNDExtension = this.mobile.PBXSetup.DNDExtension;
            }
            if (Changes.Any(x => x.Name == "ExtensionNotPresent"))
            {
                selectedMobile.PBXSetup.UnavailExtension = this.mobile.PBXSetup.UnavailExtension;
            }

            return selectedMobile;
        }

    }
}
