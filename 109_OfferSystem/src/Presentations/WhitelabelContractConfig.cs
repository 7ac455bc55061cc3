/*
 * Represents one white-label contract configuration row for grid display and tracks whether the
 * row has been edited. Every setter compares the new value with the stored one and, only on a real
 * change, calls NotifyPropertyChanged. That method raises PropertyChanged and then moves
 * ObjectState from Unchanged to Modified. The ObjectState setter notifies both itself and the
 * derived ObjectStateImage, and both of those names are excluded from the move, so the chain stops
 * after one step. Attributes on each property choose column order, header text, automatic width
 * and read-only display; EmployeeSigner is the only property marked ReadOnly(false).
 */
using Butterfly.Contracts;
using OfferSystem.Contracts.Enums;
using Telerik.Windows.Controls;
using WpfControls.Attributes;
using WpfControls.Layout;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;

namespace OfferSystem.Presentations
{
    public class WhitelabelContractConfig : INotifyPropertyChanged
    {
        /// <summary>
        /// Backing fields for the properties below. Apart from the objectState initializer, they
        /// are written only inside their setters, so notification and state tracking always run.
        /// </summary>
        private int wlOperatorId;
        private ContractProvider provider;
        private int sentStatusId;
        private int signedStatusId;
        private SignerType firstSignerType;
        private bool employeeSigner;
        private string accountId;
        private string baseUrl;
        /// <summary>
        /// Both nullable dates start as null, while created and lastEdit start as
        /// default(DateTime).
        /// </summary>
        private DateTime? tokenUpdated;
        private DateTime? tombStone;
        private DateTime created;
        private string createdUser;
        private DateTime lastEdit;
        private string lastEditUser;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Starts Unchanged. Any later notified change other than the excluded names moves it to
        /// Modified, and only from Unchanged, so Added and Deleted are never overwritten by an edit.
        /// </summary>
        private ObjectState objectState = ObjectState.Unchanged;

        /// <summary>
        /// PropertyChanged is raised before the state check, so handlers for an edited property
        /// still see ObjectState as Unchanged. Trace for EmployeeSigner going from false to true on
        /// an Unchanged row: the EmployeeSigner event fires, then ObjectState becomes Modified,
        /// which raises ObjectState and ObjectStateImage. Both of those names are excluded, so no
        /// further switch happens.
        /// </summary>
        public void NotifyPropertyChanged(
            [CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this,
            new PropertyChangedEventArgs(propertyName));

            // Without these exclusions, assigning Unchanged to ObjectState would notify
            // "ObjectState" while the state is already Unchanged, and the row would flip straight
            // back to Modified. The list is rebuilt on every call.
            List<string> excludedProperties =
                new List<string>() {
                            "ObjectState",
                            "IsExpanded",
                            "ObjectStateImage"
                };

            // Setting a property to its current value never gets here, because every setter
            // compares first, so reassigning the same value leaves the row Unchanged.
            if (!excludedProperties.Contains(propertyName) &&
                    ObjectState == ObjectState.Unchanged)
            {
                ObjectState = ObjectState.Modified;
            }
        }

        /// <summary>
        /// Hidden from generated columns and set directly to mark a row Added, Deleted or back to
        /// Unchanged. Every property setter turns Unchanged into Modified, so when filling a new
        /// instance, assign ObjectState after the other properties if the row should start
        /// Unchanged. If Added is set first, it survives the later fills.
        /// </summary>
        [Display(AutoGenerateField = false)]
        public ObjectState ObjectState
        {
            get { return objectState; }
            set
            {
                if (objectState != value)
                {
                    objectState = value;
                    // The image path is derived from ObjectState, so it is notified here as well
                    // to refresh a bound icon.
                    NotifyPropertyChanged("ObjectState");
                    NotifyPropertyChanged("ObjectStateImage");
                }
            }
        }

        /// <summary>
        /// A getter-only value, derived from ObjectState, shown as the first column. It builds a
        /// WPF pack URI into the Images folder of the WpfControls assembly; for example, Deleted
        /// yields a path that ends in Images/Deleted.png.
        /// </summary>
        [Display(Order = 1)]
        public string ObjectStateImage
        {
            get
            {
                string uriStart = "pack://application:,,,/WpfControls;component/" + "Images/";
                switch (ObjectState)
                {
                    case ObjectState.Modified:
                        return uriStart + "Modified.png";

                    case ObjectState.Added:
                        return uriStart + "Added.png";

                    case ObjectState.Deleted:
                        return uriStart + "Deleted.png";

                    // Unchanged, and any other state, shows no icon.
                    default:
                        return null;
                }
            }
        }
        /// <summary>
        /// Hidden from generated columns and marked read-only, but setting it in code still marks
        /// an Unchanged row Modified, like any other property.
        /// </summary>
        [Display(AutoGenerateField = false)]
        [ReadOnly(true)]
        public int WLOperatorId
        {
            get { return wlOperatorId; }
            set
            {
                if (wlOperatorId != value)
                {
                    wlOperatorId = value;
                    NotifyPropertyChanged("WLOperatorId");
                }
            }
        }

        /// <summary>
        /// ReadOnly(true) only affects how the property is displayed. Assigning Provider or any
        /// other read-only property in code goes through the same notify-and-mark path.
        /// </summary>
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [Display(Order = 2)]
        [DisplayName("Provider")]
        [ReadOnly(true)]
        public ContractProvider Provider
        {
            get { return provider; }
            set
            {
                if (provider != value)
                {
                    provider = value;
                    NotifyPropertyChanged("Provider");
                }
            }
        }

        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [Display(Order = 3)]
        [DisplayName("Sent Status Id")]
        [ReadOnly(true)]
        public int SentStatusId
        {
            get { return sentStatusId; }
            set
            {
                if (sentStatusId != value)
                {
                    sentStatusId = value;
                    NotifyPropertyChanged("SentStatusId");
                }
            }
        }

        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [Display(Order = 4)]
        [DisplayName("Signed Status Id")]
        [ReadOnly(true)]
        public int SignedStatusId
        {
            get { return signedStatusId; }
            set
            {
                if (signedStatusId != value)
                {
                    signedStatusId = value;
                    NotifyPropertyChanged("SignedStatusId");
                }
            }
        }

        /// <summary>
        /// Unlike Provider through TombStone, this property carries no Display Order value.
        /// </summary>
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [DisplayName("First Signer Type")]
        [ReadOnly(true)]
        public SignerType FirstSignerType
        {
            get { return firstSignerType; }
            set
            {
                if (firstSignerType != value)
                {
                    firstSignerType = value;
                    NotifyPropertyChanged("FirstSignerType");
                }
            }
        }

        /// <summary>
        /// The only property marked ReadOnly(false), so it is the one column meant to be editable.
        /// Toggling it on an Unchanged row marks the row Modified.
        /// </summary>
        [Display(Order = 5)]
        [DisplayName("Use Employee Signer")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [ReadOnly(false)]
        public bool EmployeeSigner
        {
            get { return employeeSigner; }
            set
            {
                if (employeeSigner != value)
                {
                    employeeSigner = value;
                    NotifyPropertyChanged("EmployeeSigner");
                }
            }
        }

        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [Display(Order = 6)]
        [DisplayName("Account Id")]
        [ReadOnly(true)]
        public string AccountId
        {
            get { return accountId; }
            set
            {
                if (accountId != value)
                {
                    accountId = value;
                    NotifyPropertyChanged("AccountId");
                }
            }
        }

        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [Display(Order = 7)]
        [DisplayName("Base Url")]
        [ReadOnly(true)]
        public string BaseUrl
        {
            get { return baseUrl; }
            set
            {
                if (baseUrl != value)
                {
                    baseUrl = value;
                    NotifyPropertyChanged("BaseUrl");
                }
            }
        }

        /// <summary>
        /// The lifted != on DateTime? treats null-to-null as no change and null-to-a-value as a
        /// change, so clearing or first setting the token time both mark the row.
        /// </summary>
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [Display(Order = 8)]
        [DisplayName("Token Updated")]
        [ReadOnly(true)]
        public DateTime? TokenUpdated
        {
            get { return tokenUpdated; }
            set
            {
                if (tokenUpdated != value)
                {
                    tokenUpdated = value;
                    NotifyPropertyChanged("TokenUpdated");
                }
            }
        }

        /// <summary>
        /// Compared the same way as TokenUpdated: moving between null and a value counts as an
        /// edit.
        /// </summary>
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [Display(Order = 9)]
        [DisplayName("Tomb Stone")]
        [ReadOnly(true)]
        public DateTime? TombStone
        {
            get { return tombStone; }
            set
            {
                if (tombStone != value)
                {
                    tombStone = value;
                    NotifyPropertyChanged("TombStone");
                }
            }
        }

        /// <summary>
        /// Created, CreatedUser, LastEdit and LastEditUser carry no Display Order. Created is
        /// non-nullable, so the first assignment of anything other than default(DateTime) counts as
        /// a change.
        /// </summary>
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [DisplayName("Created")]
        [ReadOnly(true)]
        public DateTime Created
        {
            get { return created; }
            set
            {
                if (created != value)
                {
                    created = value;
                    NotifyPropertyChanged("Created");
                }
            }
        }

        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [DisplayName("CreatedUser")]
        [ReadOnly(true)]
        public string CreatedUser
        {
            get { return createdUser; }
            set
            {
                if (createdUser != value)
                {
                    createdUser = value;
                    NotifyPropertyChanged("CreatedUser");
                }
            }
        }
        /// <summary>
        /// Like every other field, stamping LastEdit on an Unchanged row marks it Modified. Audit
        /// values written after loading therefore change the row's state too.
        /// </summary>
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [DisplayName("LastEdit")]
        [ReadOnly(true)]
        public DateTime LastEdit
        {
            get { return lastEdit; }
            set
            {
                if (lastEdit != value)
                {
                    lastEdit = value;
                    NotifyPropertyChanged("LastEdit");
                }
            }
        }

        /// <summary>
        /// Strings compare by value here, so assigning an equal string from another source raises
        /// no notification and leaves the state alone.
        /// </summary>
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [DisplayName("LastEditUser")]
        [ReadOnly(true)]
        public string LastEditUser
        {
            get { return lastEditUser; }
            set
            {
                if (lastEditUser != value)
                {
                    lastEditUser = value;
                    NotifyPropertyChanged("LastEditUser");
                }
            }
        }


    }
}
