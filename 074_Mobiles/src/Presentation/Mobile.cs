/*
 * Wraps a mobile-subscription DTO for editing in a WPF view. It overrides the DTO's properties
 * with setters that raise change notifications. It wraps child objects (features, invoice, PBX
 * setup, porting, voicemail, address) and collections (cards, profiles, addons, events, usage
 * history) in observable wrappers and re-raises their changes under prefixed property names.
 * Display values are looked up in a shared MobileSupportData. Every setter funnels into
 * NotifyPropertyChanged, which, once IsInitialized is true, raises PropertyChanged, moves
 * ObjectState from Unchanged to Modified and applies cross-field rules. The constructors fill
 * values while notifications are off, compute roaming, data usage, speed stop and fee, then reset
 * ObjectState.
 */
using Authentication;
using Mobiles.Contracts.DTOs;
using Mobiles.Contracts.Enums;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using Telerik.Windows.Data;

namespace Mobiles.Presentation
{
    /// <summary>
    /// Mobile with notify property changed implemented
    /// </summary>
    public class Mobile : MobileDTO, INotifyPropertyChanged
    {
        #region Constructors and private properties

        /// <summary>
        /// Optional, and read only by IsReplacementICCReadOnly. The support-data-only constructor
        /// never sets it, so a mobile built that way reports the replacement ICC as read-only.
        /// </summary>
        private readonly ITokenManager tokenManager;

        /// <summary>
        /// Constuctor for new mobile, also sets IsInitated = true
        /// </summary>
        public Mobile(MobileSupportData supportData = null)
        {
            // Support data is stored while IsInitialized is still false, so the three name
            // notifications raised by SetMobileSupportData are suppressed. An empty DTO becomes
            // the reset snapshot. No base properties are filled and none of the Update/Calculate
            // methods run, so speed-stop texts, data usage and fee keep their defaults.
            SetMobileSupportData(supportData);
            mobileData = new MobileDTO();
            IsInitialized = true;
        }

        /// <summary>
        /// Constructor for mobile dto
        /// </summary>
        /// <param name="mobile"></param>
        public Mobile(MobileDTO mobile, ITokenManager tokenManager = null, MobileSupportData supportData = null)
        {
            // Order matters here. supportData must be in place before the Update/Calculate calls
            // below, which look up subscriptions in it. FillBaseProperties runs while
            // IsInitialized is still false, so any NotifyPropertyChanged call it reaches raises
            // nothing and leaves ObjectState alone.
            SetMobileSupportData(supportData);
            // The caller's DTO reference itself becomes the snapshot behind UnchangedMobile,
            // ResetChanges, Portings and the Created/LastEdit audit properties.
            mobileData = mobile;
            this.tokenManager = tokenManager;
            this.FillBaseProperties(mobile);
            IsInitialized = true;
            // UpdateDataUsage must run before UpdateSpeedStop, which reads the dataHistory entry
            // it picks. UpdateRoamingAllowed, UpdateSpeedStop and CalculateMonthlyFee all depend
            // on abbType having been filled above.
            UpdateRoamingAllowed();
            UpdateDataUsage();
            UpdateSpeedStop();
            CalculateMonthlyFee();
            // IsInitialized is already true, so the updates above can move ObjectState to Modified
            // through NotifyPropertyChanged: RoamingAllowed, MonthlyFee and forwarded Features
            // names are not in its ignored list. The state is therefore reset to Unchanged last.
            ObjectState = MobilesObjectState.Unchanged;
        }

        /// <summary>
        /// Lets a caller restore a known tracking state, such as Added, instead of the Unchanged
        /// state the chained constructor finishes with.
        /// </summary>
        public Mobile(MobileDTO mobile, MobilesObjectState objectState, ITokenManager tokenManager = null, MobileSupportData supportData = null) : this(mobile, tokenManager, supportData)
        {
            IsInitialized = false;
            // Writes the backing field rather than ObjectState, so no ObjectState or
            // ObjectStateImage notification is raised for the supplied state.
            this.objectState = objectState;
            IsInitialized = true;
        }

        #endregion Constructors and private properties

        #region Methods

        /// <summary>
        /// Discards edits by refilling every base property from the snapshot. IsInitialized is true
        /// here, so the refill raises notifications and may mark the object Modified. The state is
        /// then put back to Unchanged, except that an Added mobile stays Added. Does nothing when
        /// there is no snapshot.
        /// </summary>
        public void ResetChanges()
        {
            if (mobileData != null)
            {
                this.FillBaseProperties(mobileData);
                if (this.ObjectState != MobilesObjectState.Added)
                {
                    this.ObjectState = MobilesObjectState.Unchanged;
                }
            }
        }

        /// <summary>
        /// Adopts a new DTO as both the snapshot and the current values, then sets Unchanged
        /// unconditionally, so an Added mobile also becomes Unchanged. A null argument is ignored
        /// and leaves values and state as they are.
        /// </summary>
        public void UpdateData(MobileDTO mobile)
        {
            if (mobile != null)
            {
                mobileData = mobile;
                this.FillBaseProperties(mobileData);
                this.ObjectState = MobilesObjectState.Unchanged;
            }
        }
        #endregion Methods

        #region Externally unset properties

        /// <summary>
        /// Stores the unchangeable parts of the mobile, can be used to reset the mobile when change has been discarded or to copy
        /// </summary>
        [Display(AutoGenerateField = false)]
        public MobileDTO UnchangedMobile
        {
            // Returns the snapshot reference itself, so changes made through it alter what
            // ResetChanges restores.
            get { return this.mobileData; }
        }

        /// <summary>
        /// Snapshot DTO holding the values last loaded. It is replaced only by UpdateData;
        /// SetPortingStatus edits its Porting.Statuses in place.
        /// </summary>
        private MobileDTO mobileData = null;

        /// <summary>
        /// Used to mark the constuctor as used or not, notifypropertychanged can be set so it does not send notifications before construction is complete
        /// </summary>
        public bool IsInitialized
        {
            // While false, NotifyPropertyChanged does nothing at all: no event, no ObjectState
            // change and no rules. It defaults to false, which keeps the constructor fill silent.
            get;
            set;
        }

        #endregion Externally unset properties

        #region MobileDTO base properties
        /// <summary>
        /// Shown read-only in the generated grid. NotifyPropertyChanged uses Id of 0 or less to
        /// decide whether ConditionValueSetup rules run, and HasActiveEvents matches events against
        /// it.
        /// </summary>
        [ReadOnly(true)]
        public override int Id
        {
            get => base.Id;
            set => base.Id = value;
        }
        [Display(AutoGenerateField = false)]
        public override byte[] RowVersion
        {
            get => base.RowVersion;
            set => base.RowVersion = value;
        }

        #endregion MobileDTO base properties

        #region MobileDTO NotifyPropertyChanged properties

        /// <summary>
        /// Shared lookup data for subscriptions, employees, companies, speed stops, public IP
        /// addresses, operator rules and profiles. It may be null; the name lookups, fee, roaming,
        /// employee list and speed-stop update fall back when it is.
        /// </summary>
        private MobileSupportData supportData;

        /// <summary>
        /// Replaces the lookup data and tells bindings to re-read the three names derived from it.
        /// All three names are in NotifyPropertyChanged's ignored list, so swapping support data
        /// does not mark the mobile Modified. Fee, speed stop and roaming are not recomputed here;
        /// callers run those methods themselves.
        /// </summary>
        public void SetMobileSupportData(MobileSupportData supportData)
        {
            this.supportData = supportData;

            NotifyPropertyChanged("SubscriptionName");
            NotifyPropertyChanged("InvoiceCompanyName");
            NotifyPropertyChanged("EmployeeName");
        }


        /// <summary>
        /// Read-only in the generated grid, but set in code by PrimaryCard_PropertyChanged and
        /// MSISDNPrimaryCardCreation. Many card lookups compare MSISDN against this value, so
        /// changing it changes which Main card counts as the current primary card.
        /// </summary>
        [DisplayName("Mobil")]
        [Display(Order = 4)]
        [ReadOnly(true)]
        public override string MobileNumber
        {
            get
            {
                return mobileNumber;
            }
            set
            {
                // The equality guard means re-assigning the same value raises nothing and cannot
                // mark an Unchanged mobile Modified. The other plain overrides below use the same
                // pattern.
                if (mobileNumber == value) return;
                mobileNumber = value;
                NotifyPropertyChanged("MobileNumber");
            }
        }
        private string mobileNumber;

        /// <summary>
        /// Hidden from the generated grid; users edit the value through ExtensionStr, whose setter
        /// writes here.
        /// </summary>
        [Display(AutoGenerateField = false)]
        public override int Extension
        {
            get
            {
                return extension;
            }
            set
            {
                if (extension == value) return;
                extension = value;
                NotifyPropertyChanged("Extension");
            }
        }
        private int extension;

        /// <summary>
        /// Edits extension through a string, so that the textbox can be left empty.
        /// </summary>
        [DisplayName("Extension")]
        [Display(Order = 3)]
        public string ExtensionStr
        {
            get
            {
                // An unset extension reads as "0", because the backing int defaults to 0.
                return this.Extension.ToString();
            }
            set
            {
                // Text that does not parse leaves the old value, so "12a" changes nothing, while
                // "0042" parses to 42. Equal values return early. Otherwise the Extension setter
                // raises Extension, and ExtensionStr is raised here so the textbox reformats its
                // text.
                if (!int.TryParse(value, out int result))
                {
                    return; //Should clear, but as the textbox is only number, it can not be
                }
                if (result == this.Extension)
                {
                    return;
                }
                this.Extension = result;
                NotifyPropertyChanged("ExtensionStr");
            }
        }

        [DisplayName("Name")]
        [Display(Order = 5)]
        public override string Name
        {
            get
            {
                return name;
            }
            set
            {
                if (name == value) return;
                name = value;
                NotifyPropertyChanged("Name");
            }
        }
        private string name;

        [Display(AutoGenerateField = false)]
        public override int Company
        {
            get
            {
                return company;
            }
            set
            {
                if (company == value) return;
                company = value;
                NotifyPropertyChanged("Company");
            }
        }
        private int company;

        [DisplayName("Closed")]
        [Display(Order = 9)]
        public override DateTime? Closed
        {
            get
            {
                return closed;
            }
            set
            {
                if (closed == value) return;
                closed = value;
                // ClosedText is derived from this value, so it is raised alongside.
                NotifyPropertyChanged("Closed");
                NotifyPropertyChanged("ClosedText");
            }
        }
        private DateTime? closed;

        /// <summary>
        /// Wraps .Closed as string, mismatch in string<>date formatting causes Update() to be triggerred when Closed = null and ClosedText = ""
        /// </summary>
        [Display(AutoGenerateField = false)]
        public string ClosedText
        {
            get
            {
                // Uses the date part only, in the current culture's short date format; null gives
                // an empty string.
                return this.Closed != null ? ((DateTime)this.Closed).Date.ToShortDateString() : "";
            }
        }

        [Display(AutoGenerateField = false)]
        public override int? EmployeeId
        {
            get
            {
                return employeeId;
            }
            set
            {
                if (employeeId == value) return;
                employeeId = value;
                NotifyPropertyChanged("EmployeeId");
                // EmployeeName is derived from the id, so bindings on the name must be refreshed
                // as well.
                NotifyPropertyChanged("EmployeeName");
            }
        }

        [DisplayName("Employee")]
        [Display(Order = 10)]
        public string EmployeeName
        {
            get
            {
                // The lookup needs both support data and an id and returns empty otherwise.
                // EmployeeName is in the ignored list, so refreshing it never marks the mobile
                // Modified. The setter below discards values.
                if (supportData != null && this.EmployeeId != null)
                {
                    return supportData.GetEmployeeName((int)this.EmployeeId);
                }
                return "";
            }
            set
            {
            }
        }
        private int? employeeId;

        [Display(AutoGenerateField = false)]
        public override int AbbType
        {
            get
            {
                return abbType;
            }
            set
            {
                if (abbType == value) return;
                abbType = value;
                NotifyPropertyChanged("AbbType");
                // SubscriptionName depends on abbType. The AbbType notification also makes
                // NotifyPropertyChanged re-derive Features.IsDataOnly from the support data.
                NotifyPropertyChanged("SubscriptionName");
            }
        }
        private int abbType;

        [DisplayName("Subscription")]
        [Display(Order = 7)]
        [ReadOnly(true)]
        public string SubscriptionName
        {
            get
            {
                if (supportData != null)
                {
                    // Without support data the raw code is shown instead, e.g. abbType 7 gives
                    // "Type 7".
                    return supportData.GetWlSubscriptionName(abbType);
                }
                return $"Type {abbType}";
            }
            set
            {
            }
        }

        [DisplayName("E-mail")]
        [Display(Order = 11)]
        public override string EmailAddress
        {
            get
            {
                return emailAddress;
            }
            set
            {
                if (emailAddress == value) return;
                emailAddress = value;
                NotifyPropertyChanged("EmailAddress");
            }
        }
        private string emailAddress;

        [DisplayName("Email to the user")]
        public override string UserEmail
        {
            get
            {
                return userEmail;
            }
            set
            {
                if (userEmail == value) return;
                userEmail = value;
                NotifyPropertyChanged("UserEmail");
            }
        }
        private string userEmail;

        [DisplayName("Private Person")]
        [ReadOnly(true)]
        public override bool PrivatePerson
        {
            get
            {
                return privatePerson;
            }
            set
            {
                if (privatePerson == value) return;
                privatePerson = value;
                NotifyPropertyChanged("PrivatePerson");
            }
        }
        private bool privatePerson;

        [DisplayName("Disable auto-upgrade")]
        public override bool DisableUpgrade
        {
            get
            {
                return disableUpgrade;
            }
            set
            {
                if (disableUpgrade == value) return;
                disableUpgrade = value;
                NotifyPropertyChanged("DisableUpgrade");
            }
        }
        private bool disableUpgrade;

        [DisplayName("SMS Gateway")]
        public override SMSGatewayAccess SMSGatewayAccess
        {
            get
            {
                return sMSGatewayAccess;
            }
            set
            {
                if (sMSGatewayAccess == value) return;
                sMSGatewayAccess = value;
                NotifyPropertyChanged("SMSGatewayAccess");
            }
        }
        private SMSGatewayAccess sMSGatewayAccess;

        [DisplayName("Send Usage Warning Email")]
        public override bool SendUsageWarningEmail
        {
            get
            {
                return sendUsageWarningEmail;
            }
            set
            {
                if (sendUsageWarningEmail == value) return;
                sendUsageWarningEmail = value;
                NotifyPropertyChanged("SendUsageWarningEmail");
            }
        }
        private bool sendUsageWarningEmail;

        [DisplayName("Network Operator")]
        [ReadOnly(true)]
        [Display(Order = 1)]
        public override NetworkOperator NetworkOperator
        {
            get
            {
                return networkOperator;
            }
            set
            {
                if (networkOperator == value) return;
                networkOperator = value;
                // Raises the three operator-dependent values before the operator itself, so views
                // re-read APN visibility and the operator flags.
                NotifyPropertyChanged("ShowAPN");
                NotifyPropertyChanged("IsLorvanoMobile");
                NotifyPropertyChanged("IsSYSAZAMobile");
                NotifyPropertyChanged("NetworkOperator");
            }
        }
        private NetworkOperator networkOperator;

        [DisplayName("Hide in Communicator")]
        public override bool HideInCommunicator
        {
            get
            {
                return hideInCommunicator;
            }
            set
            {
                if (hideInCommunicator == value) return;
                hideInCommunicator = value;
                NotifyPropertyChanged("HideInCommunicator");
            }
        }
        private bool hideInCommunicator;

        [DisplayName("VoLTE")]
        [ReadOnly(true)]
        public bool Volte
        {
            get
            {
                // Reads and writes the features backing field directly. When MobileFeatures
                // reports the Volte change, Features_PropertyChanged forwards it as FeaturesVolte,
                // and NotifyPropertyChanged then switches on call waiting and, with roaming
                // allowed, call roaming.
                return features.Volte;
            }
            set
            {
                if (features.Volte == value) return;
                features.Volte = value;
                NotifyPropertyChanged("Volte");
            }
        }

        [DisplayName("Included in Bulk")]
        [ReadOnly(true)]
        public bool BulkIncluded
        {
            get
            {
                // The first subscription with this mobile's type decides the value; when no
                // subscription matches, the result is false.
                var subscription = this.supportData.WLSubscriptions.Where(x => x.AbbType == this.abbType).FirstOrDefault();

                return subscription?.PoolSubscription ?? false;
            }
        }



        [Display(AutoGenerateField = false)]
        public override List<UsageLimitationHistoryDTO> UsageLimitationHistory
        {
            // Returns a new list on each read, so adding to or removing from the returned list
            // does not touch the stored collection.
            get { return usageLimitationHistory.ToList(); }
            set
            {
                // Detaches the handler from the old collection before replacing it, so its events
                // no longer reach this mobile. A null value becomes an empty collection; otherwise
                // the items are copied into a new ObservableCollection and the handler is attached
                // to it.
                if (usageLimitationHistory != null)
                {
                    usageLimitationHistory.CollectionChanged -= UsageLimitationHistory_CollectionChanged;
                }
                if (value == null)
                {
                    usageLimitationHistory = new ObservableCollection<UsageLimitationHistoryDTO>();
                }
                else
                {
                    usageLimitationHistory = new ObservableCollection<UsageLimitationHistoryDTO>(value);
                }
                usageLimitationHistory.CollectionChanged += UsageLimitationHistory_CollectionChanged;
                NotifyPropertyChanged("UsageLimitationHistory");
            }
        }

        private ObservableCollection<UsageLimitationHistoryDTO> usageLimitationHistory = new ObservableCollection<UsageLimitationHistoryDTO>();
        [Display(AutoGenerateField = false)]
        public bool RoamingAllowed
        {
            get
            {
                // Set by UpdateRoamingAllowed from the subscription. NotifyPropertyChanged
                // consults it when VoLTE is switched on.
                return this.roamingAllowed;

            }
            set
            {
                if (this.roamingAllowed == value) { return; }
                this.roamingAllowed = value;
                NotifyPropertyChanged("RoamingAllowed");
            }
        }
        private bool roamingAllowed;

        [Display(AutoGenerateField = false)]
        public bool APNRadioButtonChecked
        {
            get
            {
                // Computed once, on the first read, from Features and then cached; later changes
                // to Features.APN or IPNumber do not recompute it, and only the setter changes it
                // afterwards. APN mode means APN is on and the IP is not one of the public
                // addresses. Example: APN on with an IP missing from
                // FilteredPublicMobileIpAddresses gives true here and false for the public IP
                // option.
                if (!apnRadioButtonChecked.HasValue)
                {
                    if (Features.APN && !FilteredPublicMobileIpAddresses.Select(ip => ip.IpAddress).Contains(Features.IPNumber))
                    {
                        apnRadioButtonChecked = true;
                    }
                    else
                    {
                        apnRadioButtonChecked = false;
                    }
                }

                return (bool)apnRadioButtonChecked;
            }
            set
            {
                // Stores only this flag. SetMobileAPN then recomputes Features.APN from the APN
                // and public-IP flags.
                apnRadioButtonChecked = value;
                SetMobileAPN();
            }
        }
        private bool? apnRadioButtonChecked = null;

        [Display(AutoGenerateField = false)]
        public bool PublicIpRadioButtonChecked
        {
            get
            {
                if (!publicIpRadioButtonChecked.HasValue)
                {
                    // The counterpart of APN mode: APN is on and the IP is one of the listed
                    // public addresses.
                    if (Features.APN && FilteredPublicMobileIpAddresses.Select(ip => ip.IpAddress).Contains(Features.IPNumber))
                    {
                        publicIpRadioButtonChecked = true;
                    }
                    else
                    {
                        publicIpRadioButtonChecked = false;
                    }
                }

                return (bool)publicIpRadioButtonChecked;
            }
            set
            {
                publicIpRadioButtonChecked = value;
                SetMobileAPN();
            }
        }
        private bool? publicIpRadioButtonChecked = null;

        [Display(AutoGenerateField = false)]
        public bool NoneRadioButtonChecked
        {
            get
            {
                if (!noneRadioButtonChecked.HasValue)
                {
                    // None mode is cached from the APN flag alone, whatever IP is stored.
                    if (Features.APN == false)
                    {
                        noneRadioButtonChecked = true;
                    }
                    else
                    {
                        noneRadioButtonChecked = false;
                    }
                }

                return (bool)noneRadioButtonChecked;
            }
            set
            {
                noneRadioButtonChecked = value;
                // Choosing None drops the stored IP before Features.APN is recomputed.
                if (noneRadioButtonChecked == true)
                {
                    Features.IPNumber = null;
                }
                SetMobileAPN();
            }
        }
        private bool? noneRadioButtonChecked = null;
        #endregion MobileDTO NotifyPropertyChanged properties

        #region Custom properties

        [Display(AutoGenerateField = false)]
        public List<EmployeeDTO> GetEmployees()
        {
            // Returns an empty list when support data or its employee list is missing; otherwise
            // it returns the shared list itself, not a copy.
            if (this.supportData == null || this.supportData.Employees == null)
            {
                return new List<EmployeeDTO>();
            }
            return this.supportData.Employees;
        }

        /// <summary>
        /// APN is on when the APN or the public IP option is selected and off when neither is. It
        /// reads .Value of both cached flags, so both must already hold a value, from an earlier
        /// read of their getters or a set, before any of the three setters runs.
        /// </summary>
        private void SetMobileAPN()
        {
            if (apnRadioButtonChecked.Value || publicIpRadioButtonChecked.Value)
            {
                this.Features.APN = true;
            }
            else
            {
                this.Features.APN = false;
            }
        }

        /// <summary>
        /// Remembers the last private APN address, so it survives while the public IP option is
        /// selected.
        /// </summary>
        private string ipNumber;
        [Display(AutoGenerateField = false)]
        public string IPNumber
        {
            get
            {
                // Shows Features.IPNumber only when it is not one of the public addresses;
                // otherwise the cached entry is returned. Example: with a public address stored,
                // this returns the earlier private entry (or null), while PublicIPNumber returns
                // the public address.
                if (!String.IsNullOrEmpty(Features.IPNumber))
                {
                    if (!FilteredPublicMobileIpAddresses.Select(ip => ip.IpAddress).Contains(Features.IPNumber))
                    {
                        ipNumber = Features.IPNumber;
                    }
                }

                return ipNumber;
            }
            set
            {
                // The entry is always cached but written to Features only in APN mode, so typing
                // while another option is selected leaves the stored IP unchanged.
                ipNumber = value;
                if (APNRadioButtonChecked == true)
                {
                    Features.IPNumber = value;
                }
            }
        }

        /// <summary>
        /// Remembers the last chosen public address, mirroring ipNumber for the public IP option.
        /// </summary>
        private string publicIpNumber;
        [Display(AutoGenerateField = false)]
        public string PublicIPNumber
        {
            get
            {
                if (!String.IsNullOrEmpty(Features.IPNumber))
                {
                    // The mirror of IPNumber: it takes Features.IPNumber only when that address is
                    // in the public list.
                    if (FilteredPublicMobileIpAddresses.Select(ip => ip.IpAddress).Contains(Features.IPNumber))
                    {
                        publicIpNumber = Features.IPNumber;
                    }
                }
                return publicIpNumber;
            }
            set
            {
                publicIpNumber = value;
                // The chosen address reaches Features only while the public IP option is selected.
                if (PublicIpRadioButtonChecked == true)
                {
                    Features.IPNumber = value;
                }
            }
        }

        [Display(AutoGenerateField = false)]
        public bool HasSpeedStopOnMobile
        {
            // True whenever a speed-drop option is selected on the mobile itself, whatever its
            // rate.
            get { return this.Features.SpeedDrop != null; }
        }

        [Display(AutoGenerateField = false)]
        public bool HasSpeedStopOnProfile
        {
            get
            {
                // No profile assignments means no profile speed stop.
                if (Profiles == null || Profiles.Count == 0)
                {
                    return false;
                }
                else
                {
                    // An assignment counts when all of these hold, using UTC calendar dates. It
                    // has a profile. It started today or earlier. Its end date is after today, so
                    // an end of today excludes it. The profile is not closed as of today. The
                    // profile has a limit with GroupServiceCodeID 30 and ActionTypeID 8 that is
                    // open past today. Example: started yesterday, no end date, open profile,
                    // matching limit closing tomorrow gives true. HasActiveProfile instead uses
                    // local dates and keeps an end date of today.
                    return
                        Profiles
                        .Where(pm => pm.Profile != null)
                        .Where(pm => pm.StartDate.Date <= DateTime.UtcNow.Date)
                        .Where(pm => (pm.EndDate == null || pm.EndDate.Value.Date > DateTime.UtcNow.Date))
                        .Where(pm => (pm.Profile.Closed == null || pm.Profile.Closed.Value.Date > DateTime.UtcNow.Date))
                        .Where(pm => pm.Profile.Limits.Any(
                            l => l.GroupServiceCodeID == 30 && l.ActionTypeID == 8 && (l.Closed == null || l.Closed.Value.Date > DateTime.UtcNow.Date)))
                        .Any();
                }
            }
        }

        /// <summary>
        /// Keeps the last typed number, so the textbox keeps its text while Features holds none.
        /// </summary>
        private string highspeedNumber;
        [Display(AutoGenerateField = false)]
        public string HighspeedNumber
        {
            get
            {
                // A non-empty value in Features replaces the cached entry on read; an empty one
                // leaves the cache as it is.
                if (!String.IsNullOrEmpty(Features.HighSpeedNumber))
                {
                    highspeedNumber = Features.HighSpeedNumber;
                }
                return highspeedNumber;
            }
            set
            {
                highspeedNumber = value;
                // With the None option selected the number in Features is always cleared.
                // Otherwise an empty entry is stored as null, so "" gives null and "123" gives
                // "123". The typed text is cached in both cases.
                if (!NoneRadioButtonChecked)
                {
                    Features.HighSpeedNumber = value == "" ? null : value;
                }
                else
                {
                    Features.HighSpeedNumber = null;
                }

                NotifyPropertyChanged("HighspeedNumber");
            }
        }

        [Display(AutoGenerateField = false)]
        public List<PublicMobileIpAddressDTO> FilteredPublicMobileIpAddresses
        {
            get
            {
                // Returns an empty list when there are no addresses, so callers can chain Select
                // and Contains; otherwise it returns the shared list itself.
                if (supportData.PublicMobileIpAddresses == null || !supportData.PublicMobileIpAddresses.Any())
                {
                    return new List<PublicMobileIpAddressDTO>();
                }

                return supportData.PublicMobileIpAddresses;
            }
        }

        [Display(AutoGenerateField = false)]
        public List<SpeedStopDTO> FilteredSpeedStopInclusions
        {
            get
            {
                // Drops negative rates and sorts the rest ascending, building a new list on each
                // read; e.g. rates 5, -1 and 2 give 2 then 5. UpdateSpeedStop and checkSpeedStop
                // look up the selected SpeedDrop here by TDCSOCId.
                if (supportData == null || !supportData.WLSpeedStops.Any())
                {
                    return new List<SpeedStopDTO>();
                }

                return supportData.WLSpeedStops
                    .Where(s => s.Rate >= 0)
                    .OrderBy(s => s.Rate)
                    .ToList();
            }
        }
        [Display(AutoGenerateField = false)]
        public List<VoicemailTypeText> VoicemailTexts
        {
            get
            {
                // Rebuilt on every read; the Lorvano entry is labelled with the current operator's
                // name instead of the enum name.
                IEnumerable<EnumMemberViewModel> values = EnumDataSource.FromType(typeof(VoicemailType));
                voicemailTexts = values
                .Select(t => new VoicemailTypeText(t, (VoicemailType)t.Value == VoicemailType.Lorvano ? this.NetworkOperator.ToString() : t.Name))
                .ToList();

                return voicemailTexts;
            }
        }

        private List<VoicemailTypeText> voicemailTexts;

        [Display(AutoGenerateField = false)]
        public string SpeedStopDropText
        {
            // A plain stored text whose setter raises nothing. UpdateSpeedStop fills it and raises
            // the notification itself when it reaches its final branch.
            get
            {
                return speedStopDropText;
            }
            set
            {
                this.speedStopDropText = value;
            }
        }
        private string speedStopDropText;

        /// <summary>
        /// The usage-history entry with GroupServiceCodeID 30 chosen by UpdateDataUsage, or null
        /// when there is none. DataUsage, DataLimit, their texts, UpdateSpeedStop and
        /// checkSpeedStop all read it, so it must be refreshed after the history changes.
        /// </summary>
        private UsageLimitationHistoryDTO dataHistory = null;

        public void UpdateDataUsage()
        {
            // Picks the first match in collection order. It is not re-picked automatically when
            // UsageLimitationHistory is replaced.
            dataHistory = UsageLimitationHistory.FirstOrDefault(h => h.GroupServiceCodeID == 30);
        }

        [Display(AutoGenerateField = false)]
        public int DataUsage
        {
            get
            {
                if (dataHistory == null)
                {
                    return 0;
                }
                else
                {
                    // Treats Usage as bytes and divides twice by 1024 to get megabytes, e.g.
                    // 5,368,709,120 gives 5,120. Values above int.MaxValue are clamped.
                    var valueInMB = dataHistory.Usage / 1024 / 1024;
                    if (valueInMB > int.MaxValue)
                    {
                        return int.MaxValue;
                    }
                    return (int)valueInMB;
                }
            }
        }

        [Display(AutoGenerateField = false)]
        public int DataLimit
        {
            get
            {
                if (dataHistory == null)
                {
                    return 0;
                }
                else
                {
                    // A limit of long.MaxValue divides to about 8.8 trillion MB, which clamps to
                    // int.MaxValue; DataLimitText turns that value into "Unlimited".
                    var valueInMB = dataHistory.Limit / 1024 / 1024;
                    if (valueInMB > int.MaxValue)
                    {
                        return int.MaxValue;
                    }
                    return (int)valueInMB;
                }
            }
        }

        [Display(AutoGenerateField = false)]
        public string DataUsageText
        {
            get
            {
                // Without history a translated notice is shown. Otherwise the usage is shown in
                // MB, with an exceeded marker when usage reaches or passes the limit: usage 5,120
                // and limit 5,120 is marked exceeded.
                if (dataHistory == null)
                {
                    return Translations.Translation.GetTranslation("No information available");
                }
                else
                {
                    var result = $"{Translations.Translation.GetTranslation("Current usage")}: {DataUsage} MB";
                    if (DataUsage >= DataLimit)
                    {
                        result += " (" + Translations.Translation.GetTranslation("EXCEEDED") + ")";
                    }
                    return result;
                }
            }
        }

        [Display(AutoGenerateField = false)]
        public string DataLimitText
        {
            get
            {
                // Empty without history; the int.MaxValue check catches clamped unlimited limits
                // before the MB text is built.
                if (dataHistory == null)
                {
                    return "";
                }
                else if (DataLimit == int.MaxValue)
                {
                    return Translations.Translation.GetTranslation("Unlimited");
                }
                return $"{Translations.Translation.GetTranslation("Limit")}: {DataLimit} MB";
            }
        }

        private string speedStopDescription;
        [Display(AutoGenerateField = false)]
        public string SpeedStopDescription
        {
            get
            {
                // Filled by UpdateSpeedStop; like SpeedStopDropText, its setter raises nothing.
                return speedStopDescription;
            }
            set
            {
                this.speedStopDescription = value;
            }
        }
        [Display(AutoGenerateField = false)]
        public List<PortingStatus> Portings
        {
            get
            {
                // Built on first read from the snapshot's porting statuses, not the editable
                // Porting, and only while the local collection is empty. Once filled it is not
                // rebuilt from the snapshot. Each read returns a copy.
                if (!this.portings.Any() && this.mobileData.Porting.Statuses.Any())
                {
                    this.portings = new ObservableCollection<PortingStatus>(this.mobileData.Porting.Statuses.Select(c => new PortingStatus(c)));
                }
                return this.portings.ToList();
            }
        }
        private ObservableCollection<PortingStatus> portings = new ObservableCollection<PortingStatus>();

        public void SetPortingStatus(List<PortingStatusDTO> portingStatuses)
        {
            // Writes into the snapshot DTO, not the editable Porting, and raises no notification.
            this.mobileData.Porting.Statuses = portingStatuses;
        }
        /// <summary>
        /// Derives the speed-stop label and description by checking, in order: missing subscription
        /// data, no usage history, no features, an unlimited history limit or pool speed stop, an
        /// unknown subscription, and finally speed drop versus speed stop. The early returns only
        /// assign the texts; the final branch also raises the display notifications. Needs
        /// UpdateDataUsage to have run first.
        /// </summary>
        public void UpdateSpeedStop()
        {

            if (supportData?.WLSubscriptions == null)
            {
                SpeedStopDropText = Translations.Translation.GetTranslation("Unknown");
                SpeedStopDescription = Translations.Translation.GetTranslation("Error: Missing support data, reload the mobile tab.");
                return;
            }
            var text = "";

            // Looked up here but used only after the unlimited check, so an unlimited limit is
            // shown as such even when the subscription is unknown.
            var sub = supportData.WLSubscriptions.FirstOrDefault(s => s.AbbType == this.abbType);

            if (dataHistory == null)
            {
                SpeedStopDropText = Translations.Translation.GetTranslation("Unknown");
                SpeedStopDescription = Translations.Translation.GetTranslation("The data restriction will be interrupted shortly after the mobile is set up.");
                return;
            }
            var isPoolspeedstop = false;

            if (Features == null)
            {
                SpeedStopDropText = Translations.Translation.GetTranslation("Unknown");
                SpeedStopDescription = Translations.Translation.GetTranslation("Error: Data about the mobile's speedstop setup is missing");
                return;
            }
            if (Features.SpeedDrop != null)
            {
                // A selected speed-drop option whose rate equals long.MaxValue marks a pool speed
                // stop, which is shown as unlimited.
                var speedStopRate = FilteredSpeedStopInclusions.Find(s => s.TDCSOCId == Features.SpeedDrop).Rate;
                isPoolspeedstop = speedStopRate == long.MaxValue;
            }

            if (dataHistory.Limit == long.MaxValue || isPoolspeedstop)
            {
                // Produces the translated "Unlimited", two spaces, then the history source in
                // parentheses.
                SpeedStopDropText = $"{Translations.Translation.GetTranslation("Unlimited")}  ({dataHistory.Source})";
                SpeedStopDescription = Translations.Translation.GetTranslation("Removes all restrictions on data consumption.");
                return;
            }
            else if (sub == null)
            {
                SpeedStopDropText = Translations.Translation.GetTranslation("Unknown");
                SpeedStopDescription = Translations.Translation.GetTranslation("Error: The mobile subscription was not found");
                return;
            }
            // Null or false means a speed drop, where the speed is reduced once the amount is used
            // up; true means a speed stop, where data is closed.
            if (sub.IsSpeedStop == null || (sub.IsSpeedStop != null && sub.IsSpeedStop == false))
            {
                text += "Speeddrop: ";
                SpeedStopDescription = Translations.Translation.GetTranslation("After the amount is used up, the data speed on the mobile is reduced.");
            }
            else if (sub.IsSpeedStop != null && sub.IsSpeedStop == true)
            {
                text += "Speedstop: ";
                SpeedStopDescription = Translations.Translation.GetTranslation("After the amount is used up, data will be closed.");
            }

            // Example: IsSpeedStop true, Limit 10,737,418,240 bytes and source S give "Speedstop:
            // 10GB (S)".
            text += BytesToString(dataHistory.Limit) + " (" + dataHistory.Source + ")";
            SpeedStopDropText = text;
            NotifyPropertyChanged("SpeedStopDescription");
            NotifyPropertyChanged("SpeedStopDropText");
            NotifyPropertyChanged("DataUsage");
            NotifyPropertyChanged("DataLimit");
            NotifyPropertyChanged("DataLimitText");
            NotifyPropertyChanged("DataUsageText");

        }

        /// <summary>
        /// Scales a byte count to the largest 1024-based unit that keeps the value at least 1,
        /// rounds to one decimal and puts the sign back. Zero is handled first because it has no
        /// finite logarithm. The number uses the current culture, so the decimal mark may be a
        /// comma.
        /// </summary>
        string BytesToString(long byteCount)
        {
            string[] suf = { "B", "KB", "MB", "GB", "TB", "PB", "EB" }; //Longs run out around EB
            if (byteCount == 0)
                return "0" + suf[0];
            long bytes = Math.Abs(byteCount);
            // floor(log1024) selects the suffix index. Examples: 1,536 gives index 1 and 1.5KB;
            // 10,737,418,240 gives index 3 and 10GB; long.MaxValue gives index 6 and 8EB.
            int place = Convert.ToInt32(Math.Floor(Math.Log(bytes, 1024)));
            double num = Math.Round(bytes / Math.Pow(1024, place), 1);
            return (Math.Sign(byteCount) * num).ToString() + suf[place];
        }
        /// <summary>
        /// True when usage exceeds the effective limit: the selected speed-drop option's rate if
        /// one is set, otherwise the history limit. Example: 6 GB used against a 5 GB rate gives
        /// true; equal values give false. Without history the result is false.
        /// </summary>
        public bool checkSpeedStop()
        {
            if (dataHistory == null)
            {
                return false;
            }
            var dataLimit = Features.SpeedDrop != null ? FilteredSpeedStopInclusions.Find(s => s.TDCSOCId == Features.SpeedDrop).Rate : dataHistory.Limit;
            return dataHistory.Usage > dataLimit;
        }
        public void SpeedStopSelectionChanged()
        {
            // Recomputes the speed-stop texts after the selected speed-drop option changes.
            UpdateSpeedStop();

            if (dataHistory != null)
            {
                var sub = supportData.WLSubscriptions.FirstOrDefault(s => s.AbbType == this.abbType);
                var dataLimit = Features.SpeedDrop != null ? FilteredSpeedStopInclusions.Find(s => s.TDCSOCId == Features.SpeedDrop).Rate : dataHistory.Limit;

            }
        }
        /// <summary>
        /// Keeps the four data-roaming options mutually exclusive: origin names the option just
        /// switched on, and every other option is cleared. Turning on DataRoamingNoLimit first
        /// needs confirmation in a modal Yes/No box; answering No switches it back off and leaves
        /// the others untouched. The origin DataRoamingLimitationDefault clears all four. Example:
        /// origin DataRoamingNoOverdraw keeps that option and clears NoLimit, Limitation and
        /// EuNoOverdraw.
        /// </summary>
        public void DataChoice(string origin)
        {
            if (origin == "DataRoamingNoLimit")
            {
                string MessageBoxText = Translations.Translation.GetTranslation("Please confirm that the customer has understood and accepted the consequences of enabling this!");
                string caption = Translations.Translation.GetTranslation("Confirmation");
                MessageBoxResult result = System.Windows.MessageBox.Show(MessageBoxText, caption, MessageBoxButton.YesNo);
                if (result == MessageBoxResult.No)
                {
                    Features.DataRoamingNoLimit = false;
                    return;
                }
            }
            else
            {
                Features.DataRoamingNoLimit = false;
            }
            if (origin != "DataRoamingLimitation")
            {
                Features.DataRoamingLimitation = false;
            }
            if (origin != "DataRoamingEuNoOverdraw")
            {
                Features.DataRoamingEuNoOverdraw = false;
            }
            if (origin != "DataRoamingNoOverdraw")
            {
                Features.DataRoamingNoOverdraw = false;
            }
            if (origin == "DataRoamingLimitationDefault")
            {
                Features.DataRoamingNoLimit = false;
                Features.DataRoamingLimitation = false;
                Features.DataRoamingEuNoOverdraw = false;
                Features.DataRoamingNoOverdraw = false;
            }
            // DataChoice is not in the ignored list, so this marks an Unchanged mobile Modified
            // even when no flag actually changed.
            NotifyPropertyChanged("DataChoice");
        }
        [Display(AutoGenerateField = false)]
        public bool ShowAPN
        {
            get
            {
                // Uses First, so NetworkOperatorRules needs an entry for the current operator;
                // when several match, the first one wins.
                return supportData.NetworkOperatorRules.Where(op => op.NetworkOperator == NetworkOperator).Select(op => op.APNAllowed).First();
            }
        }
        [Display(AutoGenerateField = false)]
        public bool ShowVoLTE
        {
            get
            {
                // Same lookup as ShowAPN, reading the VoLTE flag of the operator's first rule.
                return supportData.NetworkOperatorRules.Where(op => op.NetworkOperator == NetworkOperator).Select(op => op.VolteAllowed).First();
            }
        }
        private void UsageLimitationHistory_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Adding or removing history entries refreshes bindings and, as the name is not
            // ignored, marks the mobile Modified.
            NotifyPropertyChanged("UsageLimitationHistory");
        }

        #endregion Custom properties

        #region ProfileMobileDTO NotifyPropertyChanged properties

        [Display(AutoGenerateField = false)]
        public List<ProfileDTO> CompanyProfilesForMobile
        {
            get
            {
                // Offers the company's open profiles plus any profile already assigned here that
                // is not among them, sorted by name. Open means not closed, or closed later than
                // now in local time. Pool profiles count only when the company has an active pool.
                // Example: a closed profile still linked in Profiles is appended; a closed one
                // that is not linked is left out.
                if (supportData is null) { return new List<ProfileDTO>(); }

                var activeCompanyProfiles = supportData.CompanyProfiles.Where(cp => (cp.Closed == null || cp.Closed.Value > DateTime.Now) && (cp.Type == ProfileType.Company || ((cp.Type == ProfileType.Pool) && supportData.ActivePoolInCompany))).ToList();

                var inactiveUsedProfiles = supportData.CompanyProfiles.Where(cp => Profiles.Select(p => p.ProfileId).Where(p => !activeCompanyProfiles.Any(ap => ap.Id == p)).Contains(cp.Id)).ToList();

                return activeCompanyProfiles.Concat(inactiveUsedProfiles).OrderBy(cp => cp.Name).ToList();
            }
        }

        [Display(AutoGenerateField = false)]
        public override List<ProfileMobileDTO> Profiles
        {
            get
            {
                // Newest created first, as a new list on each read; the items are the stored
                // ProfileMobile objects.
                return this.profiles.OrderByDescending(p => p.Created).ToList();
            }
            set
            {
                // Detaches from the old collection, wraps each incoming DTO in a ProfileMobile,
                // and hooks PropertyChanged on every item present at assignment.
                if (profiles != null)
                {
                    profiles.CollectionChanged -= ProfileMobile_CollectionChanged;
                }
                if (value == null)
                {
                    profiles = new ObservableCollection<ProfileMobileDTO>();
                }
                else
                {
                    profiles = new ObservableCollection<ProfileMobileDTO>(value.Select(p => new ProfileMobile(p)));
                }
                profiles.CollectionChanged += ProfileMobile_CollectionChanged;
                foreach (ProfileMobile profile in profiles)
                {
                    profile.PropertyChanged += ProfileMobile_PropertyChanged;
                }
                NotifyPropertyChanged("Profiles");
                // HasActiveProfile is derived from the list, so it is refreshed together with it.
                NotifyPropertyChanged("HasActiveProfile");
            }
        }

        private ObservableCollection<ProfileMobileDTO> profiles = new ObservableCollection<ProfileMobileDTO>();

        [Display(AutoGenerateField = false)]
        public List<ProfileTypeText> ProfileTypeTexts
        {
            get
            {
                // Built once from the ProfileType enum and reused afterwards.
                if (profileTypeTexts == null)
                {
                    var values = EnumDataSource.FromType(typeof(ProfileType));
                    profileTypeTexts = values.Select(t => new ProfileTypeText(t)).ToList();
                }
                return profileTypeTexts;
            }
        }

        private List<ProfileTypeText> profileTypeTexts;
        [Display(AutoGenerateField = false)]
        public decimal MonthlyFee
        {
            get
            {
                // MonthlyFee is not in the ignored list, so recalculating it after construction
                // can mark the mobile Modified.
                return this.monthlyFee;
            }
            set
            {
                if (this.monthlyFee == value) { return; }
                this.monthlyFee = value;
                NotifyPropertyChanged("MonthlyFee");
            }
        }
        private decimal monthlyFee = 0;

        /// <summary>
        /// The price of the subscription matching abbType (0 if none), minus the invoice discount
        /// percentage, keeping two decimals unless the result is whole. Example: price 200 with
        /// discount 10 gives 200 - 2 × 10 = 180, formatted "F0" to 180. Price 99.99 with discount
        /// 15 gives 84.9915, formatted "F2" to 84.99. Without support data the fee is left as it
        /// is.
        /// </summary>
        public void CalculateMonthlyFee()
        {
            if (supportData != null)
            {
                var sub = supportData.WLSubscriptions.FirstOrDefault(s => s.AbbType == this.abbType);
                decimal price = sub != null ? sub.Price : 0;
                // The discount is a percentage taken from the invoice; a missing invoice or rate
                // counts as 0.
                var discount = Invoice != null && Invoice.DiscountRate != null ? ((decimal)Invoice.DiscountRate) : 0;

                var discountRate = price - (price / 100 * discount);


                // Round-trips through a string in the current culture to trim the value to 0 or 2
                // decimals.
                MonthlyFee = Convert.ToDecimal(discountRate.ToString(discountRate % 1 == 0 ? "F0" : "F2"));
            }
        }

        /// <summary>
        /// The inverse of CalculateMonthlyFee: it derives the discount percentage from the
        /// subscription price and the current MonthlyFee. Example: price 200 and fee 180 give 20 /
        /// 2 = 10; fee 150.50 gives 49.5 / 2 = 24.75. A subscription matching abbType is expected.
        /// Without an invoice nothing is written.
        /// </summary>
        public void CalculateDiscountRate()
        {
            if (supportData != null)
            {
                var price = supportData.WLSubscriptions.FirstOrDefault(s => s.AbbType == this.abbType).Price;

                if (Invoice == null)
                {
                    return;
                }
                var discount = (price - MonthlyFee) / (price / 100);

                Invoice.DiscountRate = Convert.ToDecimal(discount.ToString(discount % 1 == 0 ? "F0" : "F2"));
            }
        }

        [Display(AutoGenerateField = false)]
        public decimal TotalMonthlyFee
        {
            get
            {
                // Example: a fee of 180 with addons rated 25 and 10 gives 215. Without addons the
                // fee alone is returned.
                if (!SubscriptionAddons.Any())
                {
                    return MonthlyFee;
                }
                decimal totalSubscriptionAddonCost = 0;
                foreach (var addon in subscriptionAddons)
                {
                    totalSubscriptionAddonCost += addon.CalculatedRate;
                }

                return MonthlyFee + totalSubscriptionAddonCost;
            }
        }

        /// <summary>
        /// subTo is the subscription being moved to and subFrom the previous one. When neither is
        /// passed, the current subscription is looked up. When only subFrom is passed, subTo stays
        /// null and roaming is treated as not allowed. Does nothing without support data.
        /// </summary>
        public void UpdateRoamingAllowed(SubscriptionDTO subTo = null, SubscriptionDTO subFrom = null)
        {
            if (supportData != null)
            {
                if (subTo == null && subFrom == null)
                {
                    subTo = supportData.WLSubscriptions.FirstOrDefault(s => s.AbbType == this.abbType);
                }

                RoamingAllowed = subTo != null ? subTo.RoamingAllowed : false;
                // When roaming is not allowed, the roaming features are forced off and incoming
                // calls while roaming are blocked.
                if (!RoamingAllowed)
                {
                    //If the subscription does not allow roaming, disable any related features
                    Features.CallRoaming = false;
                    Features.DataRoaming = false;
                    Features.DataRoamingLimitation = false;
                    Features.DataRoamingNoLimit = false;
                    //Also block incoming calls
                    Features.BlockIncomingCallsWhenRoaming = true;
                }
                else
                {
                    //If moving from from sub that doesn't allow data roaming to one that does, data roaming should be enabled if volte is enabled
                    if (subFrom != null)
                    {
                        // Only a move from a non-roaming to a roaming subscription switches
                        // anything on. Moving between two roaming subscriptions leaves the flags
                        // as they are. Example: roaming newly allowed with VoLTE on gives call
                        // roaming on, incoming calls unblocked and data roaming on.
                        if (subTo.RoamingAllowed && !subFrom.RoamingAllowed)
                        {
                            if (Features.Volte)
                            {
                                Features.CallRoaming = true;
                                Features.BlockIncomingCallsWhenRoaming = false;
                            }
                            Features.DataRoaming = true;
                        }
                    }
                }
            }
        }

        private void ProfileMobile_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Collection changes refresh the list and the derived active-profile flag.
            NotifyPropertyChanged("Profiles");
            NotifyPropertyChanged("HasActiveProfile");
        }

        private void ProfileMobile_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Forwarded under the handler's own name. That name is not in the ignored list, so
            // editing any hooked profile marks the mobile Modified.
            NotifyPropertyChanged("ProfileMobile_PropertyChanged");
        }
        public void InsertProfile(int index, ProfileMobile profile)
        {
            // The collection raises CollectionChanged, which refreshes Profiles and
            // HasActiveProfile through the handler above.
            profiles.Insert(index, profile);
        }

        public void RemoveProfile(ProfileMobile profile)
        {
            profiles.Remove(profile);
        }
        [DisplayName("Active profile")]
        [ReadOnly(true)]
        public bool HasActiveProfile
        {
            get
            {
                // Uses local calendar dates with an inclusive end: a profile ending today still
                // counts, and one starting tomorrow does not.
                var hasProfile = Profiles.Where(p => p.StartDate.Date <= DateTime.Now.Date && (p.EndDate == null || p.EndDate.Value.Date >= DateTime.Now.Date)).Any();
                return hasProfile;
            }
        }

        #endregion

        #region MobileEvent NotifyPropertyChanged Properties

        [DisplayName("Active event")]
        [ReadOnly(true)]
        public bool HasActiveEvents
        {
            get
            {
                // Counts only active events whose MobileId equals this mobile's Id.
                return this.Events.Any(x => x.MobileId == Id && x.Status == MobileEventStatus.Active);
            }
        }


        [Display(AutoGenerateField = false)]
        public override List<ProfileActionLogDTO> ProfileActionLogs
        {
            get
            {
                // Newest first, as a new list on each read. The setter compares references only.
                var log = this.profileActionLogs.OrderByDescending(log => log.Created).ToList();
                return log;
            }
            set
            {
                if (this.profileActionLogs == value) return;
                this.profileActionLogs = value;
                NotifyPropertyChanged("ProfileActionLogs");
            }
        }
        private List<ProfileActionLogDTO> profileActionLogs;
        #endregion

        #region SubscriptionAddonMobile NotifyPropertyChanged Properties
        [Display(AutoGenerateField = false)]
        public override List<SubscriptionAddonMobileDTO> SubscriptionAddons
        {
            get
            {
                // Casts the stored wrappers to the DTO type, newest first. The list is new, but
                // its items are the stored SubscriptionAddonMobile objects.
                var addons = this.subscriptionAddons.Select(sa => (SubscriptionAddonMobileDTO)sa).OrderByDescending(sa => sa.Created).ToList();
                return addons;
            }
            set
            {
                // Detaches from the old collection, wraps each DTO in a SubscriptionAddonMobile,
                // and hooks every item present at assignment.
                if (subscriptionAddons != null)
                {
                    subscriptionAddons.CollectionChanged -= SubscriptionAddon_CollectionChanged;
                }
                if (value == null)
                {
                    subscriptionAddons = new ObservableCollection<SubscriptionAddonMobile>();
                }
                else
                {
                    subscriptionAddons = new ObservableCollection<SubscriptionAddonMobile>(value.Select(sa => new SubscriptionAddonMobile(sa)));
                }
                subscriptionAddons.CollectionChanged += SubscriptionAddon_CollectionChanged;
                foreach (var addon in subscriptionAddons)
                {
                    addon.PropertyChanged += SubscriptionAddon_PropertyChanged;
                }
                NotifyPropertyChanged("SubscriptionAddons");
                // The combobox source and the expander state depend on which addons exist, so they
                // are refreshed with the list.
                NotifyPropertyChanged("AddonComboboxSource");
                NotifyPropertyChanged("IsExpandable");
            }
        }

        private void SubscriptionAddon_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            NotifyPropertyChanged("SubscriptionAddons");
            NotifyPropertyChanged("AddonComboboxSource");
            NotifyPropertyChanged("IsExpandable");
        }

        private ObservableCollection<SubscriptionAddonMobile> subscriptionAddons = new ObservableCollection<SubscriptionAddonMobile>();

        private void SubscriptionAddon_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Forwarded under the handler's own name, which is not ignored, so editing any hooked
            // addon marks the mobile Modified.
            NotifyPropertyChanged("SubscriptionAddon_PropertyChanged");
        }

        public void AddAddon(SubscriptionAddonMobile addon)
        {
            // Collection changes raise SubscriptionAddons, AddonComboboxSource and IsExpandable
            // through SubscriptionAddon_CollectionChanged.
            subscriptionAddons.Add(addon);
        }
        public void InsertAddon(int index, SubscriptionAddonMobile addon)
        {
            subscriptionAddons.Insert(index, addon);
        }

        public void RemoveAddon(SubscriptionAddonMobile addon)
        {
            subscriptionAddons.Remove(addon);
        }

        public void RemoveAllAddons()
        {
            subscriptionAddons.Clear();
        }

        public void RemoveAddons(List<int> addons)
        {
            // Materialised with ToList before removing, so the collection is not changed while it
            // is being enumerated. Ids with no matching addon are ignored, and every addon with a
            // listed id is removed.
            var addonstoremove = subscriptionAddons.Where(a => addons.Contains(a.SubscriptionAddonId)).ToList();
            foreach (var addon in addonstoremove)
            {
                subscriptionAddons.Remove(addon);
            }
        }
        [Display(AutoGenerateField = false)]
        public List<AddonDTO> AddonComboboxSource
        {
            get
            {
                // Starts with the addons of every subscription matching AbbType that are not
                // closed and allow the current operator. It then appends the addon of each
                // assigned entry whose id is missing from that list, so an addon already on the
                // mobile can still be shown. Example: the subscription offers A and a closed B,
                // and the mobile has B assigned, giving A then B.
                var subAddons = supportData.WLSubscriptions.Where(s => s.AbbType == this.AbbType).SelectMany(s => s.Addons).ToList();
                var addons = subAddons.Where(sa => sa.Addon.Closed == null || (sa.Addon.Closed != null && sa.Addon.Closed == false)).Where(sa => sa.Addon.PossibleNetworkOperators.Contains(networkOperator)).Select(sa => sa.Addon).ToList();
                addons.AddRange(SubscriptionAddons.Where(sa => sa.SubscriptionAddon != null && !addons.Select(a => a.Id).Contains(sa.SubscriptionAddonId)).Select(sa => sa.SubscriptionAddon));
                return addons;
            }
        }
        [Display(AutoGenerateField = false)]
        public bool IsExpandable
        {
            get
            {
                // Expandable exactly when at least one addon is assigned.
                var hasSubscriptionAddons = SubscriptionAddons.Any();
                return hasSubscriptionAddons;
            }
        }

        private bool isExpanded = false;
        [Display(AutoGenerateField = false)]
        public bool IsExpanded
        {
            get
            {
                // Reports false and ignores writes while there are no addons. The stored flag
                // survives, so an earlier expansion shows again once addons are added.
                if (!this.IsExpandable)
                {
                    return false;
                }
                return this.isExpanded;
            }
            set
            {
                if (!this.IsExpandable)
                {
                    return;
                }
                if (isExpanded == value) { return; }
                this.isExpanded = value;
                NotifyPropertyChanged("IsExpanded");
            }
        }
        #endregion NotifyPropertyChanged properties

        #region MobileCard NotifyPropertyChanged properties

        [Display(AutoGenerateField = false)]
        public bool IsReplacementICCReadOnly
        {
            get
            {
                // Without a token manager the field is read-only. Otherwise it is editable only
                // when ValidateEmployeeAccessToFunction(10100) returns true.
                if(tokenManager == null)
                {
                    return true;
                }
                var isICCReadOnly = tokenManager.ValidateEmployeeAccessToFunction(10100);

                return !isICCReadOnly;
            }
        }

        public void AddCard(MobileCard card)
        {
            // Collection changes refresh Cards, AvailableCards and ReplacementCards through
            // Cards_CollectionChanged.
            cards.Add(card);
        }
        public void InsertCard(int index, MobileCard card)
        {
            cards.Insert(index, card);
        }

        public void RemoveCard(MobileCard card)
        {
            cards.Remove(card);
        }

        [Display(AutoGenerateField = false)]
        public override List<MobileCardDTO> Cards
        {
            get
            {
                // Sorted by Closed, with null first, then by Type. The returned DTOs are the
                // stored MobileCard objects, so setting ICC or MSISDN on them, as the creation
                // properties below do, changes this mobile's cards.
                var cardlist = this.cards.OrderBy(c => c.Closed).ThenBy(c => c.Type).Select(c => (MobileCardDTO)c).ToList();

                return cardlist;
            }
            set
            {
                // Detaches from the old collection; null becomes empty, and otherwise each DTO is
                // wrapped in a MobileCard.
                if (cards != null)
                {
                    cards.CollectionChanged -= Cards_CollectionChanged;
                }
                if (value == null)
                {
                    cards = new ObservableCollection<MobileCard>();
                }
                else
                {
                    cards = new ObservableCollection<MobileCard>(value.Select(c => new MobileCard(c)));
                }
                cards.CollectionChanged += Cards_CollectionChanged;
                // Only the first card tagged PrimaryCard and the first tagged NewSim get their
                // handlers. Every data-sharing card is hooked, so any change refreshes all nine
                // data-card display properties.
                var primaryCard = cards.FirstOrDefault(c => c.RelatedTo == "PrimaryCard");
                if (primaryCard != null)
                {
                    primaryCard.PropertyChanged += PrimaryCard_PropertyChanged;
                }
                var replacementCard = cards.FirstOrDefault(c => c.RelatedTo == "NewSim");

                if (replacementCard != null)
                {
                    replacementCard.PropertyChanged += ReplacementCard_PropertyChanged;
                }


                foreach (var datacard in cards.Where(c => c.Type == CardType.DataSharing))
                {
                    datacard.PropertyChanged += DataCard_PropertyChanged;
                }

                NotifyPropertyChanged("Cards");
                NotifyPropertyChanged("AvailableCards");
                NotifyPropertyChanged("ReplacementCards");
            }
        }

        private ObservableCollection<MobileCard> cards = new ObservableCollection<MobileCard>();

        private void PrimaryCard_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // An MSISDN change on the primary card is copied into MobileNumber, which notifies in
            // turn and marks the mobile Modified.
            if (e.PropertyName == "MSISDN")
            {
                this.MobileNumber = (sender as MobileCard).MSISDN;
            }
            else if (e.PropertyName == "ICC")
            {
                NotifyPropertyChanged("ICCPrimaryCard");
            }
        }

        private void DataCard_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Raises all nine data-card properties whichever card or property changed.
            NotifyPropertyChanged("ICCDataCard1");
            NotifyPropertyChanged("ICCDataCard2");
            NotifyPropertyChanged("ICCDataCard3");
            NotifyPropertyChanged("MSISDNDataCard1");
            NotifyPropertyChanged("MSISDNDataCard2");
            NotifyPropertyChanged("MSISDNDataCard3");
            NotifyPropertyChanged("ActivatedDataCard1");
            NotifyPropertyChanged("ActivatedDataCard2");
            NotifyPropertyChanged("ActivatedDataCard3");
        }

        private void ReplacementCard_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only an ICC change on the replacement card refreshes its display.
            if (e.PropertyName == "ICC")
            {
                NotifyPropertyChanged("ICCReplacementCardPrimary");
            }
        }

        private void Cards_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            NotifyPropertyChanged("Cards");
            NotifyPropertyChanged("AvailableCards");
            NotifyPropertyChanged("ReplacementCards");
        }

        /// <summary>
        /// Returns the main card of the mobile number followed by all data sharing cards
        /// </summary>
        [Display(AutoGenerateField = false)]
        public List<MobileCardDTO> AvailableCards
        {
            get
            {
                List<MobileCardDTO> availableCards = new List<MobileCardDTO>();
                // Uses First, so a Main card whose MSISDN equals MobileNumber must exist; it
                // always leads the list. Data-sharing cards follow, sorted by RelatedTo, which
                // also fixes the order in which GetDataCard numbers them.
                availableCards.Add(Cards.Where(c => c.Type == CardType.Main && c.MSISDN == this.MobileNumber).First());

                //add all data carts
                foreach (var card in Cards.Where(x => x.Type == CardType.DataSharing).OrderBy(x => x.RelatedTo).ToList())
                {
                    availableCards.Add(card);
                }
                var result = availableCards;
                return result;
            }
        }
        /// <summary>
        /// Only returns esim main or data cards
        /// </summary>
        [Display(AutoGenerateField = false)]
        public List<MobileCardDTO> AvailableESimCards
        {
            get
            {
                // Cards without a SimCard are dropped before the eSIM type check.
                var list = AvailableCards.Where(x => x.SimCard != null).ToList();
                return list.Where(X => X.SimCard.Type == SimCardType.eSim).ToList();
            }
        }
        private List<MobileSmartWatch> smartWatches;
        [Display(AutoGenerateField = false)]
        public List<MobileSmartWatch> SmartWatches
        {
            get
            {
                // A null field yields a new empty list on each read.
                return this.smartWatches == null ? new List<MobileSmartWatch>() : this.smartWatches;
            }
            set
            {
                if (this.smartWatches == value)
                {
                    return;
                }

                // Stored newest activation first when assigned.
                this.smartWatches = value.OrderByDescending(x => x.Activated).ToList();
                NotifyPropertyChanged("SmartWatches");
            }
        }
        [Display(AutoGenerateField = false)]
        public bool HasESim
        {
            get
            {
                return this.AvailableESimCards.Any();
            }
        }
        [Display(AutoGenerateField = false)]
        public List<MobileCardDTO> ReplacementCards
        {
            get
            {

                // Main cards that are not the current primary number, plus any Main card tagged
                // NewSim even when its MSISDN matches. Example: mobile number N with Main cards
                // N/PrimaryCard and N/NewSim gives only the NewSim card.
                var replacementCards = Cards.Where(c => (c.Type == CardType.Main && (c.MSISDN != this.MobileNumber || c.RelatedTo == "NewSim"))).ToList();
                var result = replacementCards;
                return result;
            }
        }
        [Display(AutoGenerateField = false)]
        public List<MobileCardDTO> ReplacementCardsListView
        {
            get
            {
                // The same selection, limited to cards that already have an ICC.
                var activeReplacementCards = Cards.Where(c => (c.Type == CardType.Main && (c.MSISDN != this.MobileNumber || c.RelatedTo == "NewSim") && !String.IsNullOrWhiteSpace(c.ICC))).ToList();
                var result = activeReplacementCards;
                return result;
            }
        }

        [DisplayName("ICC")]
        [Display(Order = 8)]
        public string ICCPrimaryCard
        {
            get
            {
                // Matches the primary card by number; empty when none matches.
                var card = AvailableCards.FirstOrDefault(c => c.Type == CardType.Main && c.MSISDN == this.MobileNumber);
                return card != null ? card.ICC : "";
            }
        }
        public string ICCPrimaryCardCreation
        {
            get
            {
                // Matches by the PrimaryCard tag rather than by number, searching within
                // AvailableCards.
                var card = AvailableCards.FirstOrDefault(c => c.Type == CardType.Main && c.RelatedTo == "PrimaryCard");
                return card != null ? card.ICC : "";
            }
            set
            {
                var card = AvailableCards.FirstOrDefault(c => c.Type == CardType.Main && c.RelatedTo == "PrimaryCard");
                // Writes into the stored card object; a Main card tagged PrimaryCard is expected
                // to exist here.
                card.ICC = value;
                NotifyPropertyChanged("ICCPrimaryCardCreation");
            }
        }

        public string MSISDNPrimaryCardCreation
        {
            get
            {
                var card = AvailableCards.FirstOrDefault(c => c.Type == CardType.Main && c.RelatedTo == "PrimaryCard");
                return card != null ? card.MSISDN : "";
            }
            set
            {
                var card = AvailableCards.FirstOrDefault(c => c.Type == CardType.Main && c.RelatedTo == "PrimaryCard");
                card.MSISDN = value;
                // Keeps MobileNumber in step with the card, so the number-based lookups still find
                // it as the primary card.
                this.MobileNumber = value;
                NotifyPropertyChanged("MSISDNPrimaryCardCreation");
            }
        }

        [DisplayName("Primary card description")]
        public string InvoiceTextPrimaryCard
        {
            get
            {
                var card = AvailableCards.FirstOrDefault(c => c.Type == CardType.Main && c.MSISDN == this.MobileNumber);
                return card != null ? card.InvoiceText : "";
            }
            set
            {
                var card = AvailableCards.FirstOrDefault(c => c.Type == CardType.Main && c.MSISDN == this.MobileNumber);
                // Without a primary card, the write is dropped.
                if (card == null) { return; }
                card.InvoiceText = value;
                NotifyPropertyChanged("InvoiceTextPrimaryCard");
            }
        }
        /// <summary>
        /// datacardNumber is 1-based, and null is returned when fewer data cards exist, so the
        /// DataCard properties below show blank for missing cards.
        /// </summary>
        private MobileCardDTO GetDataCard(int datacardNumber)
        {
            // Counts in AvailableCards order, i.e. by RelatedTo, and includes closed or
            // unactivated cards. A closed first card therefore still occupies slot 1, and its
            // display properties show blank.
            return AvailableCards.Where(c => c.Type == CardType.DataSharing).ElementAtOrDefault(datacardNumber - 1);
        }

        [DisplayName("ICC datadelingskort 1")]
        [Display(Order = 14)]
        public string ICCDataCard1
        {
            get
            {
                var card = GetDataCard(1);
                // Blank unless the card exists, has been activated and is not closed. The
                // null-conditional handles a missing card, and when the card exists the Closed
                // check runs.
                return (card?.Activated == null) || (card.Closed != null) ? "" : card.ICC;
            }
        }
        [DisplayName("ICC data sharing card 2")]
        [Display(Order = 15)]
        public string ICCDataCard2
        {
            get
            {
                var card = GetDataCard(2);
                return (card?.Activated == null) || (card.Closed != null) ? "" : card.ICC;
            }
        }
        [DisplayName("ICC data sharing card 3")]
        [Display(Order = 16)]
        public string ICCDataCard3
        {
            get
            {
                var card = GetDataCard(3);
                return (card?.Activated == null) || (card.Closed != null) ? "" : card.ICC;
            }
        }

        [DisplayName("ICC replacement card")]
        [Display(Order = 19)]
        public string ICCReplacementCardPrimary
        {
            get
            {
                // Shows the first Main card from ReplacementCards, or empty when there is none.
                var card = ReplacementCards.FirstOrDefault(c => c.Type == CardType.Main);
                return card != null ? card.ICC : "";
            }
        }

        [DisplayName("MSISDN data sharing card 1")]
        public string MSISDNDataCard1
        {
            get
            {
                var card = GetDataCard(1);
                return (card?.Activated == null) || (card.Closed != null) ? "" : card.MSISDN;
            }
        }

        [DisplayName("MSISDN data sharing card 2")]
        public string MSISDNDataCard2
        {
            get
            {
                var card = GetDataCard(2);
                return (card?.Activated == null) || (card.Closed != null) ? "" : card.MSISDN;
            }
        }
        [DisplayName("MSISDN data sharing card 3")]
        public string MSISDNDataCard3
        {
            get
            {
                var card = GetDataCard(3);
                return (card?.Activated == null) || (card.Closed != null) ? "" : card.MSISDN;
            }
        }
        [DisplayName("Activated data sharing card 1")]
        public string ActivatedDataCard1
        {
            get
            {
                var card = GetDataCard(1);
                // Formats the activation as day-month-year with dashes and two-digit day and
                // month, under the same blank rules as the ICC.
                return (card?.Activated == null) || (card.Closed != null) ? "" : ((DateTime)card.Activated).ToString("dd-MM-yyyy");
            }
        }
        [DisplayName("Activated data sharing card 2")]
        public string ActivatedDataCard2
        {
            get
            {
                var card = GetDataCard(2);
                return (card?.Activated == null) || (card.Closed != null) ? "" : ((DateTime)card.Activated).ToString("dd-MM-yyyy");
            }
        }
        [DisplayName("Activated data sharing card 3")]
        public string ActivatedDataCard3
        {
            get
            {
                var card = GetDataCard(3);
                return (card?.Activated == null) || (card.Closed != null) ? "" : ((DateTime)card.Activated).ToString("dd-MM-yyyy");
            }
        }

        [DisplayName("Description data sharing card 1")]
        public string InvoiceTextDataCard1
        {
            get
            {
                var card = GetDataCard(1);
                // GetDataCard returns null when the card does not exist, which these null checks
                // handle.
                return card?.InvoiceText ?? "";
            }
            set
            {
                var card = GetDataCard(1);
                if (card == null) { return; }
                // Writes through to the stored card object, so the text is saved with the card.
                card.InvoiceText = value;
                NotifyPropertyChanged("InvoiceTextDataCard1");
            }
        }
        [DisplayName("Description data sharing card 2")]
        public string InvoiceTextDataCard2
        {
            get
            {
                var card = GetDataCard(2);
                return card?.InvoiceText ?? "";
            }
            set
            {
                var card = GetDataCard(2);
                if (card == null) { return; }
                card.InvoiceText = value;
                NotifyPropertyChanged("InvoiceTextDataCard2");
            }
        }
        [DisplayName("Description data sharing card 3")]
        public string InvoiceTextDataCard3
        {
            get
            {
                var card = GetDataCard(3);
                return card?.InvoiceText ?? "";
            }
            set
            {
                var card = GetDataCard(3);
                if (card == null) { return; }
                card.InvoiceText = value;
                NotifyPropertyChanged("InvoiceTextDataCard3");
            }
        }

        #endregion MobileCard NotifyPropertyChanged properties

        #region MobileEvent

        public void AddEvent(MobileEvent mobileEvent)
        {
            // Collection changes raise Events through Events_CollectionChanged.
            events.Add(mobileEvent);
        }

        public void InsertEvent(int index, MobileEvent mobileEvent)
        {
            events.Insert(index, mobileEvent);
        }

        public void RemoveEvent(MobileEvent mobileEvent)
        {
            events.Remove(mobileEvent);
        }

        [Display(AutoGenerateField = false)]
        public override List<MobileEventDTO> Events
        {
            get
            {
                // Ordered by ExecutionDate ascending; the items are the stored MobileEvent
                // objects.
                var eventList = this.events.OrderBy(e => e.ExecutionDate).Select(e => (MobileEventDTO)e).ToList();
                return eventList;
            }
            set
            {
                if (events != null)
                {
                    events.CollectionChanged -= Events_CollectionChanged;
                }
                if (value == null)
                {
                    events = new ObservableCollection<MobileEvent>();
                }
                else
                {
                    // Each DTO is wrapped in a MobileEvent; the items themselves are not hooked
                    // for property changes.
                    events = new ObservableCollection<MobileEvent>(value.Select(e => new MobileEvent(e)));
                }
                events.CollectionChanged += Events_CollectionChanged;
                NotifyPropertyChanged("Events");
            }
        }

        private ObservableCollection<MobileEvent> events = new ObservableCollection<MobileEvent>();

        private void Events_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            NotifyPropertyChanged("Events");
        }
        #endregion MobileEvent

        #region Address NotifyPropertyChanged properties

        [Display(AutoGenerateField = false)]
        public override AddressDTO Address
        {
            get
            {
                return address;
            }
            set
            {
                // Unlike the other child setters, this keeps null as null and raises no Address
                // notification. The wrapper properties below then return null and ignore writes.
                if (address == value) return;
                if (address != null)
                {
                    address.PropertyChanged -= Address_PropertyChanged;
                }
                if (value == null)
                {
                    address = null;
                }
                else
                {
                    address = new Address(value);
                    address.PropertyChanged += Address_PropertyChanged;
                }
            }
        }
        private Address address;

        private void Address_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Forwarded as "Address" plus the inner name, e.g. StreetName becomes
            // AddressStreetName, which is the wrapper property below, so bound views refresh it.
            // Features, Invoice, PBXSetup, Porting and VoiceMail follow the same prefix
            // convention. None of these names are ignored, so the mobile becomes Modified.
            NotifyPropertyChanged("Address" + e.PropertyName);
        }

        /// <summary>
        /// Wraps Address.StreetName, far all bindings to component in Thumbnail
        /// </summary>
        [DisplayName("Street Name")]
        public string AddressStreetName
        {
            get
            {
                return Address?.StreetName;
            }
            set
            {
                if (Address == null) return;
                Address.StreetName = value;
            }
        }

        /// <summary>
        /// Wraps Address.HouseNumber, far all bindings to component in Thumbnail
        /// </summary>
        [DisplayName("House Number")]
        public string AddressHouseNumber
        {
            get
            {
                return Address?.HouseNumber;
            }
            set
            {
                if (Address == null) return;
                Address.HouseNumber = value;
            }
        }

        /// <summary>
        /// Wraps Address.PostalCode, far all bindings to component in Thumbnail
        /// </summary>
        [DisplayName("Postal Code")]
        public string AddressPostalCode
        {
            get
            {
                return Address?.PostalCode;
            }
            set
            {
                if (Address == null) return;
                Address.PostalCode = value;
            }
        }

        /// <summary>
        /// Wraps Address.DistrictName, far all bindings to component in Thumbnail
        /// </summary>
        [DisplayName("City")]
        public string AddressDistrictName
        {
            get
            {
                return Address?.DistrictName;
            }
            set
            {
                if (Address == null) return;
                Address.DistrictName = value;
            }
        }

        /// <summary>
        /// Wraps Address.StreetCode, far all bindings to component in Thumbnail
        /// </summary>
        [DisplayName("Street Code")]
        [ReadOnly(true)]
        public string AddressStreetCode
        {
            get
            {
                return Address?.StreetCode;
            }
            set
            {
                if (Address == null) return;
                Address.StreetCode = value;
            }
        }

        /// <summary>
        /// Wraps Address.MunicipalityCode, far all bindings to component in Thumbnail
        /// </summary>
        [DisplayName("Municipality Code")]
        [ReadOnly(true)]
        public string AddressMunicipalityCode
        {
            get
            {
                return Address?.MunicipalityCode;
            }
            set
            {
                if (Address == null) return;
                Address.MunicipalityCode = value;
            }
        }

        /// <summary>
        /// Wraps Address.Comment, far all bindings to component in Thumbnail
        /// </summary>
        [DisplayName("Address Comment")]
        [ReadOnly(true)]
        public string AddressComment
        {
            get
            {
                return Address?.Comment;
            }
            set
            {
                if (Address == null) return;
                Address.Comment = value;
            }
        }

        #endregion Address NotifyPropertyChanged properties

        #region MobileFeatures NotifyPropertyChanged properties

        [Display(AutoGenerateField = false)]
        public override MobileFeaturesDTO Features
        {
            get
            {
                return features;
            }
            set
            {
                // After any assignment, features holds a MobileFeatures wrapper, and null becomes
                // an empty one. The old wrapper's handler is removed first, so only the current
                // one forwards changes.
                if (features != null && features == value) return;
                if (features != null)
                {
                    features.PropertyChanged -= Features_PropertyChanged;
                }
                if (value == null)
                {
                    features = new MobileFeatures();
                }
                else
                {
                    features = new MobileFeatures(value);
                }
                features.PropertyChanged += Features_PropertyChanged;
                NotifyPropertyChanged("Features");
            }
        }
        private MobileFeatures features;

        private void Features_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Example: IsDataOnly is forwarded as FeaturesIsDataOnly, which NotifyPropertyChanged
            // acts on.
            NotifyPropertyChanged("Features" + e.PropertyName);
        }

        /// <summary>
        /// Wraps Features.HighSpeedNumber, far all bindings to features in Thumbnail
        /// </summary>
        [DisplayName("Highspeed number")]
        public string FeaturesHighSpeedNumber
        {
            get
            {
                return Features?.HighSpeedNumber;
            }
            set
            {
                // Wrappers like this raise nothing themselves. The refresh comes only from
                // Features_PropertyChanged forwarding MobileFeatures' own notification.
                Features.HighSpeedNumber = value;
            }
        }

        /// <summary>
        /// Wraps Features.CallAsAnonymous, far all bindings to features in Thumbnail
        /// </summary>
        [DisplayName("Transfer A-number")]
        public bool FeaturesCallAsAnonymous
        {
            get
            {
                return Features.CallAsAnonymous;
            }
            set
            {
                Features.CallAsAnonymous = value;
            }
        }

        /// <summary>
        /// Wraps Features.CallWaiting, far all bindings to features in Thumbnail
        /// </summary>
        [DisplayName("Call Waiting")]
        [ReadOnly(true)]
        public bool FeaturesCallWaiting
        {
            get
            {
                return Features.CallWaiting;
            }
            set
            {
                Features.CallWaiting = value;
            }
        }

        /// <summary>
        /// Wraps Features.CallRoaming, far all bindings to features in Thumbnail
        /// </summary>
        [DisplayName("Voice roaming")]
        [ReadOnly(true)]
        public bool FeaturesCallRoaming
        {
            get
            {
                return Features.CallRoaming;
            }
            set
            {
                Features.CallRoaming = value;
            }
        }

        /// <summary>
        /// Wraps Features.DataRoaming, far all bindings to features in Thumbnail
        /// </summary>
        [DisplayName("Data roaming, m. overskridelse")]
        [ReadOnly(true)]
        public bool FeaturesDataRoaming
        {
            get
            {
                return Features.DataRoaming;
            }
            set
            {
                Features.DataRoaming = value;
            }
        }

        /// <summary>
        /// Wraps Features.DataRoamingNoOverdraw, far all bindings to features in Thumbnail
        /// </summary>
        [DisplayName("Data roaming, u. overskridelse")]
        [ReadOnly(true)]
        public bool FeaturesDataRoamingNoOverdraw
        {
            get
            {
                return Features.DataRoamingNoOverdraw;
            }
            set
            {
                Features.DataRoamingNoOverdraw = value;
            }
        }

        /// <summary>
        /// Wraps Features.DataRoamingNoLimit, far all bindings to features in Thumbnail
        /// </summary>
        [DisplayName("Data Roaming No Limit")]
        [ReadOnly(true)]
        public bool FeaturesDataRoamingNoLimit
        {
            get
            {
                return Features.DataRoamingNoLimit;
            }
            set
            {
                Features.DataRoamingNoLimit = value;
            }
        }

        /// <summary>
        /// Wraps Features.DataRoamingLimitation, far all bindings to features in Thumbnail
        /// </summary>
        [DisplayName("Data Roaming Limitation, m. overskridelse")]
        [ReadOnly(true)]
        public bool FeaturesDataRoamingLimitation
        {
            get
            {
                return Features.DataRoamingLimitation;
            }
            set
            {
                Features.DataRoamingLimitation = value;
            }
        }

        /// <summary>
        /// Wraps Features.DataRoamingEuNoOverdraw, far all bindings to features in Thumbnail
        /// </summary>
        [DisplayName("Data Roaming Limitation, u. overskridelse")]
        [ReadOnly(true)]
        public bool FeaturesDataRoamingEuNoOverdraw
        {
            get
            {
                return Features.DataRoamingEuNoOverdraw;
            }
            set
            {
                Features.DataRoamingEuNoOverdraw = value;
            }
        }

        /// <summary>
        /// Wraps Features.DenyPaidSMS, far all bindings to features in Thumbnail
        /// </summary>
        [DisplayName("Deny Paid SMS")]
        public bool FeaturesDenyPaidSMS
        {
            get
            {
                return Features.DenyPaidSMS;
            }
            set
            {
                Features.DenyPaidSMS = value;
            }
        }

        /// <summary>
        /// Wraps Features.BlockInternationalCalls, far all bindings to features in Thumbnail
        /// </summary>
        [DisplayName("Bloker internationale opkald")]
        [ReadOnly(true)]
        public bool FeaturesBlockInternationalCalls
        {
            get
            {
                return Features.BlockInternationalCalls;
            }
            set
            {
                Features.BlockInternationalCalls = value;
            }
        }

        /// <summary>
        /// Wraps Features.BlockOutgoingCalls, far all bindings to features in Thumbnail
        /// </summary>
        [DisplayName("Spær udgående opkald")]
        public bool FeaturesBlockOutgoingCalls
        {
            get
            {
                return Features.BlockOutgoingCalls;
            }
            set
            {
                Features.BlockOutgoingCalls = value;
            }
        }

        /// <summary>
        /// Wraps Features.BlockInternationalCallsExceptDK, far all bindings to features in Thumbnail
        /// </summary>
        [DisplayName("Block International Calls Except DK")]
        [ReadOnly(true)]
        public bool FeaturesBlockInternationalCallsExceptDK
        {
            get
            {
                return Features.BlockInternationalCallsExceptDK;
            }
            set
            {
                Features.BlockInternationalCallsExceptDK = value;
            }
        }

        /// <summary>
        /// Wraps Features.BlockIncomingCallsWhenRoaming, far all bindings to features in Thumbnail
        /// </summary>
        [DisplayName("Block Incoming Calls When Roaming")]
        [ReadOnly(true)]
        public bool FeaturesBlockIncomingCallsWhenRoaming
        {
            get
            {
                return Features.BlockIncomingCallsWhenRoaming;
            }
            set
            {
                Features.BlockIncomingCallsWhenRoaming = value;
            }
        }

        /// <summary>
        /// Wraps Features.BlockMaritimeCalls, far all bindings to features in Thumbnail
        /// </summary>
        [DisplayName("Block Maritime Calls")]
        public bool FeaturesBlockMaritimeCalls
        {
            get
            {
                return Features.BlockMaritimeCalls;
            }
            set
            {
                Features.BlockMaritimeCalls = value;
            }
        }

        /// <summary>
        /// Wraps Features.IsHLRCallForwardingEnabled, far all bindings to features in Thumbnail
        /// </summary>
        [DisplayName("HLR forwarding activated")]
        public bool FeaturesIsHLRCallForwardingEnabled
        {
            get
            {
                return Features.IsHLRCallForwardingEnabled;
            }
            set
            {
                Features.IsHLRCallForwardingEnabled = value;
            }
        }

        /// <summary>
        /// Wraps Features.APN, far all bindings to features in Thumbnail
        /// </summary>
        [DisplayName("APN")]
        public bool FeaturesAPN
        {
            get
            {
                return Features.APN;
            }
            set
            {
                Features.APN = value;
            }
        }

        /// <summary>
        /// Wraps Features.DenyData, far all bindings to features in Thumbnail
        /// </summary>
        [DisplayName("DenyData")]
        public bool FeaturesDenyData
        {
            get
            {
                return Features.DenyData;
            }
            set
            {
                Features.DenyData = value;
            }
        }

        /// <summary>
        /// Wraps Features.SpeedDrop, far all bindings to features in Thumbnail
        /// </summary>
        [Display(AutoGenerateField = false)]
        public int? FeaturesSpeedDrop
        {
            get
            {
                return Features?.SpeedDrop;
            }
            set
            {
                Features.SpeedDrop = value != null ? value : null;
            }
        }

        [DisplayName("Speeddrop")]
        [ReadOnly(true)]
        public string SpeeddropName
        {
            get
            {
                // With support data the option's name is looked up; without it, the id is shown in
                // quotes, e.g. '12'. Empty when no option is selected.
                if (Features.SpeedDrop != null)
                {
                    if (supportData != null)
                    {
                        return supportData.GetWLSpeedStopName((int)Features.SpeedDrop);
                    }
                    return $"'{Features.SpeedDrop.Value}'";
                }
                return "";
            }
        }

        [DisplayName("Voicemail Type")]
        public VoicemailType FeaturesVoicemailType
        {
            get
            {
                return Features.VoicemailType;
            }
            set
            {
                Features.VoicemailType = value;
                // Raises its own notification in addition to any forwarded by
                // Features_PropertyChanged.
                NotifyPropertyChanged("FeaturesVoicemailType");
            }
        }

        [DisplayName("Is Data Only")]
        [ReadOnly(true)]
        public bool FeaturesIsDataOnly
        {
            get
            {
                return Features.IsDataOnly;
            }
            set
            {
                Features.IsDataOnly = value;
            }
        }
        [DisplayName("IP number")]
        public string FeaturesIPNumber
        {
            get
            {
                return Features?.IPNumber;
            }
            set
            {
                Features.IPNumber = value != null ? value : value;
            }
        }

        [DisplayName("Call Limit")]
        public int? FeaturesCallLimit
        {
            get
            {
                return Features?.CallLimit;
            }
            set
            {
                // Null clears the call limit; any other value is stored as its int.
                if (value != null)
                {
                    Features.CallLimit = (int)value;
                }
                else
                {
                    Features.CallLimit = null;
                }
            }
        }

        [DisplayName("Send Call Limit Mail")]
        public bool FeaturesCallLimitMail
        {
            get
            {
                return Features.CallLimitMail;
            }
            set
            {
                Features.CallLimitMail = value;
            }
        }

        [DisplayName("Suspended")]
        public bool FeaturesSuspended
        {
            get
            {
                return Features.Suspended;
            }
            set
            {
                Features.Suspended = value;
            }
        }
        [DisplayName("Fixnet to mobile")]
        public bool FixnetToMobileAreInternal
        {
            get
            {
                return Features.FixnetToMobileAreInternal;
            }
            set
            {
                Features.FixnetToMobileAreInternal = value;
            }
        }
        [DisplayName("Block MMS")]
        public bool BlockMMS
        {
            get
            {
                return Features.BlockMMS;
            }
            set
            {
                Features.BlockMMS = value;
            }
        }
        [DisplayName("Has Smartwatch")]
        public bool HasSmartwatch
        {
            get
            {
                // True when at least one watch has no Closed date.
                if (this.SmartWatches.Where(x => x != null).Any())
                {
                    return this.SmartWatches.Any(x => !x.Closed.HasValue);
                }
                return false;
            }
        }
        [DisplayName("Allow Smartwatch")]
        public bool AllowSmartwatch
        {
            get
            {
                return this.Features.AllowSmartwatch;
            }
            set
            {
                Features.AllowSmartwatch = value;
            }
        }
        #endregion MobileFeatures NotifyPropertyChanged properties

        #region MobileInvoice NotifyPropertyChanged properties

        [Display(AutoGenerateField = false)]
        public override MobileInvoiceDTO Invoice
        {
            get
            {
                return invoice;
            }
            set
            {
                // After any assignment, invoice holds a MobileInvoice wrapper, and null becomes an
                // empty one. CalculateMonthlyFee reads its DiscountRate.
                if (invoice == value) return;
                if (invoice != null)
                {
                    invoice.PropertyChanged -= Invoice_PropertyChanged;
                }
                if (value == null)
                {
                    invoice = new MobileInvoice();
                }
                else
                {
                    invoice = new MobileInvoice(value);
                }
                invoice.PropertyChanged += Invoice_PropertyChanged;
                NotifyPropertyChanged("Invoice");
            }
        }
        private MobileInvoice invoice;

        private void Invoice_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Forwarded as "Invoice" plus the inner name, matching the Invoice-prefixed wrappers
            // below.
            NotifyPropertyChanged("Invoice" + e.PropertyName);
        }

        /// <summary>
        /// Wraps Invoice.InvoiceCompanyId, far all bindings to invoice in Thumbnail
        /// </summary>
        [Display(AutoGenerateField = false)]
        public int? InvoiceInvoiceCompanyId
        {
            get
            {
                return Invoice?.InvoiceCompanyId;
            }
            set
            {
                // Null is stored as 0, so reading back gives 0 and InvoiceCompanyName looks up
                // company 0.
                if (Invoice == null || Invoice.InvoiceCompanyId == value) return;
                Invoice.InvoiceCompanyId = value != null ? (int)value : 0;
                NotifyPropertyChanged("InvoiceInvoiceCompanyId");
                NotifyPropertyChanged("InvoiceCompanyName");
            }
        }

        [DisplayName("Invoice company")]
        public string InvoiceCompanyName
        {
            get
            {
                // InvoiceCompanyName is in the ignored list, so refreshing it does not mark the
                // mobile Modified. The setter below discards values.
                if (supportData != null && InvoiceInvoiceCompanyId != null)
                {
                    return supportData.GetWlCompanyName((int)InvoiceInvoiceCompanyId);
                }
                return "";
            }
            set
            {
            }
        }

        [DisplayName("Roaming limit")]
        public decimal InvoiceRoamingLimit
        {
            get
            {
                // Reads 0 when there is no invoice.
                return Invoice != null ? Invoice.RoamingLimit : 0;
            }
            set
            {
                // The roaming limit can only be edited on LorvaNo mobiles; other values are silently
                // dropped.
                if (networkOperator != NetworkOperator.LorvaNo || Invoice == null) return;
                Invoice.RoamingLimit = value;
            }
        }

        /// <summary>
        /// Wraps Invoice.InvoiceDate, far all bindings to invoice in Thumbnail
        /// </summary>
        [DisplayName("Invoice Date")]
        public DateTime? InvoiceInvoiceDate
        {
            get
            {
                return Invoice?.InvoiceDate;
            }
            set
            {
                if (Invoice == null) return;
                Invoice.InvoiceDate = value;
            }
        }

        /// <summary>
        /// Wraps Invoice.InvoiceText, far all bindings to invoice in Thumbnail
        /// </summary>
        [DisplayName("Invoice Text")]
        [Display(Order = 6)]
        public string InvoiceInvoiceText
        {
            get
            {
                return Invoice?.InvoiceText;
            }
            set
            {
                if (Invoice == null) return;
                Invoice.InvoiceText = value;
            }
        }

        /// <summary>
        /// Wraps Invoice.InvoiceClosedDate, far all bindings to invoice in Thumbnail
        /// </summary>
        [DisplayName("Invoice Closed Date")]
        public DateTime? InvoiceClosedDate
        {
            get
            {
                return Invoice?.InvoiceClosedDate;
            }
            set
            {
                if (Invoice == null) return;
                Invoice.InvoiceClosedDate = value;
            }
        }

        /// <summary>
        /// Wraps Invoice.DiscountRate, far all bindings to invoice in Thumbnail
        /// </summary>
        [DisplayName("Invoice Discount Rate")]
        public decimal? InvoiceDiscountRate
        {
            get
            {
                return Invoice?.DiscountRate;
            }
            set
            {
                if (Invoice == null) return;
                Invoice.DiscountRate = value;
            }
        }

        /// <summary>
        /// Wraps Invoice.CostClosedDate, far all bindings to invoice in Thumbnail
        /// </summary>
        [DisplayName("Cost Closed Date")]
        public DateTime? InvoiceCostClosedDate
        {
            get
            {
                return Invoice?.CostClosedDate;
            }
            set
            {
                if (Invoice == null) return;
                Invoice.CostClosedDate = value;
            }
        }

        /// <summary>
        /// Wraps Invoice.AddonDiscountRate, far all bindings to invoice in Thumbnail
        /// </summary>
        [DisplayName("Addon Discount Rate")]
        public decimal? InvoiceAddonDiscountRate
        {
            get
            {
                return Invoice?.AddonDiscountRate;
            }
            set
            {
                if (Invoice == null) return;
                Invoice.AddonDiscountRate = value;
            }
        }

        [DisplayName("Order Id")]
        public string InvoiceOrderIdText
        {
            get
            {
                // Empty when there is no order id; the setter discards values.
                return InvoiceOrderId != null ? InvoiceOrderId.ToString() : "";
            }
            set
            {
            }
        }

        /// <summary>
        /// Wraps Invoice.OrderId, far all bindings to invoice in Thumbnail
        /// </summary>
        [Display(AutoGenerateField = false)]
        public int? InvoiceOrderId
        {
            get
            {
                return Invoice?.OrderId;
            }
            set
            {
                if (Invoice == null) return;
                Invoice.OrderId = value;
            }
        }
        #endregion MobileInvoice NotifyPropertyChanged properties

        #region MobilePBXSetup NotifyPropertyChanged properties
        [Display(AutoGenerateField = false)]
        public override MobilePBXSetupDTO PBXSetup
        {
            get
            {
                return pBXSetup;
            }
            set
            {
                // After any assignment, pBXSetup holds a MobilePBXSetup wrapper, and null becomes
                // an empty one. The data-only rule in NotifyPropertyChanged writes RingDual and
                // CID on it.
                if (pBXSetup == value) return;
                if (pBXSetup != null)
                {
                    pBXSetup.PropertyChanged -= PBXSetup_PropertyChanged;
                }
                if (value == null)
                {
                    pBXSetup = new MobilePBXSetup();
                }
                else
                {
                    pBXSetup = new MobilePBXSetup(value);
                }
                pBXSetup.PropertyChanged += PBXSetup_PropertyChanged;
                NotifyPropertyChanged("PBXSetup");
            }
        }
        private MobilePBXSetup pBXSetup;

        private void PBXSetup_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Forwarded as "PBXSetup" plus the inner name, matching the wrappers below.
            NotifyPropertyChanged("PBXSetup" + e.PropertyName);
        }

        /// <summary>
        /// Wraps PBXSetup.GoToExtension, far all bindings to PBXSetup in Thumbnail
        /// </summary>
        [DisplayName("Go to extension number")]
        public string PBXSetupGoToExtension
        {
            get
            {
                return PBXSetup?.GoToExtension;
            }
            set
            {
                if (PBXSetup == null) return;
                PBXSetup.GoToExtension = value;
            }
        }

        /// <summary>
        /// Wraps PBXSetup.BusyExtension, far all bindings to PBXSetup in Thumbnail
        /// </summary>
        [DisplayName("Extension w/busy")]
        public string PBXSetupBusyExtension
        {
            get
            {
                return PBXSetup?.BusyExtension;
            }
            set
            {
                if (PBXSetup == null) return;
                PBXSetup.BusyExtension = value;
            }
        }

        /// <summary>
        /// Wraps PBXSetup.DNDExtension, far all bindings to PBXSetup in Thumbnail
        /// </summary>
        [DisplayName("Extension w/DND")]
        public string PBXSetupDNDExtension
        {
            get
            {
                return PBXSetup?.DNDExtension;
            }
            set
            {
                if (PBXSetup == null) return;
                PBXSetup.DNDExtension = value;
            }
        }

        /// <summary>
        /// Wraps PBXSetup.UnavailExtension, far all bindings to PBXSetup in Thumbnail
        /// </summary>
        [DisplayName("Extension w/Not present")]
        public string PBXSetupUnavailableExtension
        {
            get
            {
                return PBXSetup?.UnavailExtension;
            }
            set
            {
                if (PBXSetup == null) return;
                PBXSetup.UnavailExtension = value;
            }
        }

        /// <summary>
        /// Wraps PBXSetup.DDIExtension, far all bindings to PBXSetup in Thumbnail
        /// </summary>
        [DisplayName("DDI Extension")]
        public string PBXSetupDDIExtension
        {
            get
            {
                return PBXSetup?.DDIExtension;
            }
            set
            {
                if (PBXSetup == null) return;
                PBXSetup.DDIExtension = value;
            }
        }

        /// <summary>
        /// Wraps PBXSetup.DDIUnavailExtension, far all bindings to PBXSetup in Thumbnail
        /// </summary>
        [DisplayName("DDIUnavailExtension")]
        public string PBXSetupDDIUnavailExtension
        {
            get
            {
                return PBXSetup?.DDIUnavailExtension;
            }
            set
            {
                if (PBXSetup == null) return;
                PBXSetup.DDIUnavailExtension = value;
            }
        }

        /// <summary>
        /// Wraps PBXSetup.ShowHiddenNumber, far all bindings to PBXSetup in Thumbnail
        /// </summary>
        [DisplayName("Show hidden Number")]
        public bool? PBXSetupShowHiddenNumber
        {
            get
            {
                return PBXSetup?.ShowHiddenNumber;
            }
            set
            {
                if (PBXSetup == null) return;
                // Null from the control is stored as false.
                PBXSetup.ShowHiddenNumber = value ?? false;
            }
        }

        /// <summary>
        /// Wraps PBXSetup.RingDual, far all bindings to PBXSetup in Thumbnail
        /// </summary>
        [DisplayName("Ring Dual")]
        public bool? PBXSetupRingDual
        {
            get
            {
                return PBXSetup?.RingDual;
            }
            set
            {
                if (PBXSetup == null) return;
                PBXSetup.RingDual = value ?? false;
            }
        }

        /// <summary>
        /// Wraps PBXSetup.CID, far all bindings to PBXSetup in Thumbnail
        /// </summary>
        [DisplayName("Caller ID")]
        public string PBXSetupCID
        {
            get
            {
                return PBXSetup?.CID;
            }
            set
            {
                if (PBXSetup == null) return;
                PBXSetup.CID = value;
            }
        }

        /// <summary>
        /// Wraps PBXSetup.Timeout, far all bindings to PBXSetup in Thumbnail
        /// </summary>
        [DisplayName("TimeOut")]
        public int? PBXSetupTimeout
        {
            get
            {
                return PBXSetup?.Timeout;
            }
            set
            {
                if (PBXSetup == null) return;
                PBXSetup.Timeout = value;
            }
        }

        [Display(AutoGenerateField = false)]
        public bool IsLorvanoMobile
        {
            get
            {
                // Raised from the NetworkOperator setter along with IsSYSAZAMobile and ShowAPN.
                return NetworkOperator == NetworkOperator.LorvaNo;
            }
        }

        [Display(AutoGenerateField = false)]
        public bool IsSYSAZAMobile
        {
            get
            {
                return NetworkOperator == NetworkOperator.SYSAZA;
            }
        }
        #endregion MobilePBXSetup NotifyPropertyChanged properties

        #region MobilePorting NotifyPropertyChanged properties

        [Display(AutoGenerateField = false)]
        public override MobilePortingDTO Porting
        {
            get
            {
                return porting;
            }
            set
            {
                // After any assignment, porting holds a MobilePorting wrapper, and null becomes an
                // empty one. Portings reads the snapshot, not this object.
                if (porting == value) return;
                if (porting != null)
                {
                    porting.PropertyChanged -= Porting_PropertyChanged;
                }
                if (value == null)
                {
                    porting = new MobilePorting();
                }
                else
                {
                    porting = new MobilePorting(value);
                }
                porting.PropertyChanged += Porting_PropertyChanged;
                NotifyPropertyChanged("Porting");
            }
        }
        private MobilePorting porting;

        private void Porting_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            NotifyPropertyChanged("Porting" + e.PropertyName);
        }

        /// <summary>
        /// Wraps Porting.PortDate, far all bindings to porting in Thumbnail
        /// </summary>
        [DisplayName("Porteringsdato")]
        [Display(Order = 12)]
        public DateTime? PortingPortDate
        {
            get
            {
                return Porting?.PortDate;
            }
            set
            {
                if (Porting == null) return;
                // Null stores default(DateTime). The primary card's activation date then follows
                // the port date; a Main card tagged PrimaryCard must exist because First is used.
                Porting.PortDate = value != null ? (DateTime)value : new DateTime();
                var card = Cards.Where(c => c.Type == CardType.Main && c.RelatedTo == "PrimaryCard").First();
                card.Activated = Porting.PortDate;
                NotifyPropertyChanged("PortingPortDate");
            }
        }

        /// <summary>
        /// Wraps Porting.PortDateConfirmed, far all bindings to porting in Thumbnail
        /// </summary>
        [DisplayName("Port Date Confirmed")]
        [Display(Order = 13)]
        public bool? PortingPortDateConfirmed
        {
            get
            {
                return Porting?.PortDateConfirmed;
            }
            set
            {
                if (Porting == null) return;
                // Null from the control is stored as false.
                Porting.PortDateConfirmed = value != null ? (bool)value : false;
            }
        }

        /// <summary>
        /// Wraps Porting.ExportTransDate, far all bindings to porting in Thumbnail
        /// </summary>
        [DisplayName("Export Trans Date")]
        public DateTime? PortingExportTransDate
        {
            get
            {
                return Porting?.ExportTransDate;
            }
            set
            {
                if (Porting == null) return;
                Porting.ExportTransDate = value;
            }
        }

        /// <summary>
        /// Wraps Porting.ExportConfirmedDate, far all bindings to porting in Thumbnail
        /// </summary>
        [DisplayName("Export Confirmed Date")]
        [Display(Order = 17)]
        public DateTime? PortingExportConfirmedDate
        {
            get
            {
                return Porting?.ExportConfirmedDate;
            }
            set
            {
                if (Porting == null) return;
                Porting.ExportConfirmedDate = value;
            }
        }

        /// <summary>
        /// Wraps Porting.ExportOperator, far all bindings to porting in Thumbnail
        /// </summary>
        [DisplayName("Export Operator")]
        public string PortingExportOperator
        {
            get
            {
                return Porting?.ExportOperator;
            }
            set
            {
                if (Porting == null) return;
                Porting.ExportOperator = value;
            }
        }

        /// <summary>
        /// Wraps Porting.DonorICC, far all bindings to porting in Thumbnail
        /// </summary>
        [DisplayName("Donor ICC")]
        public string PortingDonorICC
        {
            get
            {
                return Porting?.DonorICC;
            }
            set
            {
                if (Porting == null) return;
                Porting.DonorICC = value;
            }
        }
        #endregion MobilePorting NotifyPropertyChanged properties

        #region MobileVoicemail NotifyPropertyChanged properties

        [Display(AutoGenerateField = false)]
        public override MobileVoicemailDTO VoiceMail
        {
            get
            {
                return voiceMail;
            }
            set
            {
                // After any assignment, voiceMail holds a MobileVoicemail wrapper, and null
                // becomes an empty one. The data-only rule writes MissedCallSMS on it.
                if (voiceMail == value) return;
                if (voiceMail != null)
                {
                    voiceMail.PropertyChanged -= VoiceMail_PropertyChanged;
                }
                if (value == null)
                {
                    voiceMail = new MobileVoicemail();
                }
                else
                {
                    voiceMail = new MobileVoicemail(value);
                }
                voiceMail.PropertyChanged += VoiceMail_PropertyChanged;
                NotifyPropertyChanged("VoiceMail");
            }
        }
        private MobileVoicemail voiceMail;

        private void VoiceMail_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Forwarded as "VoiceMail" plus the inner name, matching the VoiceMail-prefixed
            // wrappers below.
            NotifyPropertyChanged("VoiceMail" + e.PropertyName);
        }

        /// <summary>
        /// Wraps Features.ListedNumber, far all bindings to features in Thumbnail
        /// </summary>
        [DisplayName("Show on 118.dk")]
        public bool ShowNumberListed
        {
            get
            {
                // Reads false and ignores writes while no Features object exists.
                if (Features == null)
                {
                    return false;
                }
                return Features.ListedNumber;
            }
            set
            {
                if (Features == null)
                {
                    return;
                }
                Features.ListedNumber = value;
                // Raises FeatureListedNumber, without the s. NotifyPropertyChanged reacts to that
                // name by writing ShowNumberListed back to Features.ListedNumber. The name is not
                // ignored, so the mobile becomes Modified.
                NotifyPropertyChanged("FeatureListedNumber");
            }
        }

        /// <summary>
        /// Wraps VoiceMail.Language, far all bindings to voiceMail in Thumbnail
        /// </summary>
        [DisplayName("VMLanguage")]
        public string VoiceMailLanguage
        {
            get
            {
                return VoiceMail.Language;
            }
            set
            {
                VoiceMail.Language = value;
            }
        }

        /// <summary>
        /// Wraps VoiceMail.NewMessageSMS, far all bindings to voiceMail in Thumbnail
        /// </summary>
        [DisplayName("VMNewMessageSMS")]
        public bool? VoiceMailNewMessageSMS
        {
            get
            {
                return VoiceMail?.NewMessageSMS;
            }
            set
            {
                if (VoiceMail == null) return;
                // Null from the control is stored as false.
                VoiceMail.NewMessageSMS = value != null ? (bool)value : false;
            }
        }

        /// <summary>
        /// Wraps VoiceMail.NewMessageEmail, far all bindings to voiceMail in Thumbnail
        /// </summary>
        [DisplayName("VMNewMessageEmail")]
        public bool? VoiceMailNewMessageEmail
        {
            get
            {
                return VoiceMail?.NewMessageEmail;
            }
            set
            {
                if (VoiceMail == null) return;
                VoiceMail.NewMessageEmail = value != null ? (bool)value : false;
            }
        }

        /// <summary>
        /// Wraps VoiceMail.MissedCallSMS, far all bindings to voiceMail in Thumbnail
        /// </summary>
        [DisplayName("MissedCallSMS")]
        public bool? VoiceMailMissedCallSMS
        {
            get
            {
                return VoiceMail?.MissedCallSMS;
            }
            set
            {
                if (VoiceMail == null) return;
                VoiceMail.MissedCallSMS = value != null ? (bool)value : false;
            }
        }

        /// <summary>
        /// Wraps VoiceMail.SayCID, far all bindings to voiceMail in Thumbnail
        /// </summary>
        [DisplayName("Play Caller ID for voicemail")]
        public bool? SayCID
        {
            get
            {
                return VoiceMail?.SayCID;
            }
            set
            {
                if (VoiceMail == null) return;
                VoiceMail.SayCID = value != null ? (bool)value : false;
            }
        }

        /// <summary>
        /// Wraps VoiceMail.Envelope, far all bindings to voiceMail in Thumbnail
        /// </summary>
        [DisplayName("Play Additional information for voicemail")]
        public bool? Envelope
        {
            get
            {
                return VoiceMail?.Envelope;
            }
            set
            {
                if (VoiceMail == null) return;
                VoiceMail.Envelope = value != null ? (bool)value : false;
            }
        }

        #endregion MobileVoicemail NotifyPropertyChanged properties

        #region CreatedUser and LastEditUser

        [DisplayName("Created")]
        [ReadOnly(true)]
        public override DateTime Created
        {
            get
            {
                // Audit values come from the snapshot, not from the editable base, and are
                // converted with ToLocalTime. The empty setters keep a refill or binding from
                // changing them.
                return mobileData.Created.ToLocalTime();
            }
            set
            {
            }
        }

        [DisplayName("Created by")]
        [ReadOnly(true)]
        public override string CreatedUser
        {
            get
            {
                return this.mobileData.CreatedUser;
            }
            set
            {
            }
        }

        [DisplayName("Last Edit")]
        [ReadOnly(true)]
        public override DateTime? LastEdit
        {
            get
            {
                // A missing last-edit time stays null; otherwise it is converted to local time
                // like Created.
                DateTime? value = mobileData.LastEdit != null ? mobileData.LastEdit.Value.ToLocalTime() : (DateTime?)null;
                return value;
            }
            set
            {
            }
        }

        [DisplayName("Last Edited By")]
        [ReadOnly(true)]
        public override string LastEditUser
        {
            get
            {
                return this.mobileData.LastEditUser;
            }
            set
            {
            }
        }

        #endregion CreatedUser and LastEditUser

        #region PBX Profile Setup

        /// <summary>
        /// Sets the state, then raises a SetObjectState event directly rather than through
        /// NotifyPropertyChanged. That event fires even before initialisation and triggers none of
        /// the rules there.
        /// </summary>
        public void SetObjectState(MobilesObjectState state)
        {
            this.ObjectState = state;
            if (PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs("SetObjectState"));
        }

        /// <summary>
        /// Wraps State used for local change tracking, does not import to mobileDTO;
        /// </summary>
        [Display(AutoGenerateField = false)]
        public MobilesObjectState ObjectState
        {
            get
            {
                return objectState;
            }
            set
            {
                // ObjectState is in the ignored list, so this notification cannot trigger another
                // state change. ObjectStateImage is raised directly, and only once initialised.
                if (objectState == value) return;
                objectState = value;
                NotifyPropertyChanged("ObjectState");
                if (IsInitialized && PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("ObjectStateImage"));
            }
        }

        /// <summary>
        /// Wraps Object state as string local Image path
        /// </summary>
        [Display(Order = 2)]
        public string ObjectStateImage
        {
            get
            {
                // A WPF pack URI into this assembly's Images resources. Unchanged, and any state
                // not listed, returns null, so no icon is shown.
                string baseDirectory = @"pack://application:,,,/Mobiles;component/Images/";
                switch (this.ObjectState)
                {
                    case MobilesObjectState.Modified:
                        return baseDirectory + "Modified.png";

                    case MobilesObjectState.Added:
                        return baseDirectory + "Added.png";

                    case MobilesObjectState.Deleted:
                        return baseDirectory + "Deleted.png";

                    default:
                        return null;
                }
            }
        }

        private MobilesObjectState objectState = MobilesObjectState.Unchanged;

        #endregion PBX Profile Setup

        #region Support

        /// <summary>
        /// Copies the company's name, address fields and e-mail onto the mobile; Address must
        /// already be set. Address edits reach bindings through Address_PropertyChanged. The final
        /// UpdateAddress notification is not ignored, so it marks the mobile Modified.
        /// </summary>
        public void UpdateAddress(CompanyDTO newCompany)
        {
            this.Name = newCompany.Name;
            this.Address.StreetName = newCompany.Street;
            this.Address.HouseNumber = newCompany.HouseNumber;
            this.Address.PostalCode = newCompany.PostalCode;
            this.Address.DistrictName = newCompany.DistrictName;

            this.Address.MunicipalityCode = newCompany.MunicipalityCode;
            this.Address.StreetCode = newCompany.StreetCode;

            this.EmailAddress = newCompany.Email;

            NotifyPropertyChanged("UpdateAddress");
        }

        /// <summary>
        /// Asks a modal Yes/No question and applies the company's address only on Yes. A null
        /// company skips the prompt.
        /// </summary>
        public void PrivatePersonUnchecked(CompanyDTO newCompany)
        {
            if (newCompany != null)
            {
                MessageBoxResult result = System.Windows.MessageBox.Show("Ønsker du at ændre adressen til firmaadressen?", "Skift adresse", MessageBoxButton.YesNo);
                if (result == MessageBoxResult.Yes)
                {
                    UpdateAddress(newCompany);
                }
            }
        }
        #endregion Support

        #region NotifyPropertyChanged implementation

        /// <summary>
        /// Raised for real property names and also for pseudo names such as DataChoice,
        /// UpdateAddress and the forwarded child-handler names.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Dynamic property for both property AND enum
        /// Version of NotifyPropertyChanged that sets ObjectState automatically, as no changes get saved upon external save call if ObjectState has not been set to modified
        /// If IsIntitialized = false, notify does not send notification
        /// Needs to be used if editing properties outside the class (e.g. 
        /// model.Mobile.MobileNumber = ""
        /// </summary>
        protected void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            // Everything below is skipped while IsInitialized is false, which keeps the
            // constructor fill silent.
            if (IsInitialized)
            {
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                // These names are derived or display values, plus ObjectState itself; raising them
                // never marks the mobile Modified. Any other name does, so raising a new name
                // affects change tracking. The list is rebuilt on every call.
                List<string> ignoredProperties = new List<string> { "ObjectState", "SubscriptionName", "InvoiceCompanyName", "EmployeeName", "IsExpanded", "DataUsageText", "DataLimitText", "DataLimit", "DataUsage", "SpeedStopDropText", "SpeedStopDescription", "Portings" };

                // Only Unchanged moves to Modified; Added, Deleted and Modified stay as they are.
                // Example: editing Name on a loaded mobile gives Modified, while a newly Added
                // mobile stays Added.
                if (!ignoredProperties.Contains(propertyName) && ObjectState == MobilesObjectState.Unchanged)
                {
                    ObjectState = MobilesObjectState.Modified;
                }

                // Turning VoLTE on forces call waiting, and with roaming allowed also enables call
                // roaming and unblocks incoming calls; turning it off changes nothing. These
                // Features writes come back through Features_PropertyChanged and re-enter this
                // method.
                if (propertyName == "FeaturesVolte")
                {
                    if (Volte)
                    {
                        Features.CallWaiting = true;

                        if (RoamingAllowed)
                        {
                            Features.CallRoaming = true;
                            Features.BlockIncomingCallsWhenRoaming = false;
                        }
                    }
                }
                if (propertyName == "FeaturesIsDataOnly")
                {
                    // Switching to data-only turns off voice and messaging features, cancels
                    // voicemail, clears the caller ID and blocks incoming calls while roaming.
                    // Switching back does not restore them. PBXSetup and VoiceMail must be set at
                    // this point.
                    if (FeaturesIsDataOnly)
                    {
                        Features.ListedNumber = false;
                        Features.CallWaiting = false;
                        PBXSetup.RingDual = false;
                        PBXSetup.CID = "";
                        Features.VoicemailType = VoicemailType.Cancelled;
                        Features.CallRoaming = false;
                        Features.DenyPaidSMS = false;
                        Features.FixnetToMobileAreInternal = false;
                        Features.CallAsAnonymous = false;
                        Features.CallLimitMail = false;
                        VoiceMail.MissedCallSMS = false;
                        Features.DebugSmartwatch = false;
                        Features.BlockReceiveSMS = false;
                        Features.BlockSendSMS = false;
                        Features.BlockMMS = false;
                        Features.BlockOutgoingCalls = false;
                        Features.AllowSmartwatch = false;
                        Features.BlockIncomingCallsWhenRoaming = true;
                    }
                }
                if (propertyName == "FeatureListedNumber")
                {
                    // Reacts to the name raised by ShowNumberListed's setter and writes the same
                    // value back to Features.
                    Features.ListedNumber = ShowNumberListed;
                }

                if (propertyName == "AbbType" && supportData != null && supportData.OnlyDataAbbTypes != null)
                {
                    // Changing the subscription type re-derives the data-only flag from the
                    // support list. When MobileFeatures reports that change, the data-only branch
                    // above runs as well.
                    Features.IsDataOnly = supportData.OnlyDataAbbTypes.Contains(this.AbbType);
                }

                // For new mobiles (Id 0 or less), each ConditionValueSetup rule keyed on the
                // changed property is checked. When the property now equals ConditionValue,
                // TargetProperty is set to TargetValue through ObjectManipulator. Setting a target
                // can raise further notifications and chain more rules. Example: a rule on AbbType
                // with value 5 sets its target as soon as AbbType becomes 5.
                if (this.Id <= 0 && supportData != null && supportData.ConditionValueSetup != null)
                {
                    foreach (var setup in supportData.ConditionValueSetup.Where(c => c.ConditionProperty == propertyName))
                    {
                        if (ObjectManipulator.IsPropertyEqual(this, setup.ConditionProperty, setup.ConditionValue))
                        {
                            ObjectManipulator.SetPropertyValue(this, setup.TargetProperty, setup.TargetValue);
                        }
                    }
                }
            }
        }

        #endregion NotifyPropertyChanged implementation
    }
}
