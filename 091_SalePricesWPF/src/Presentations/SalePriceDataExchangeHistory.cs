/*
 * Wraps one sale-price data-exchange history record as a grid row and tracks whether any of its
 * values has been changed. Most properties read and write straight through to the DTO handed to
 * the constructor. The two reference-table name properties keep their values in fields of this
 * class, outside the DTO. Every setter skips equal values, stores the new one and calls
 * NotifyPropertyChanged. That method raises PropertyChanged and then, for names outside its
 * exclusion list, moves ObjectState from Unchanged to Modified; ObjectStateImage turns that state
 * into an icon path, and the attributes supply column headers, order, width, format and read-only
 * flags.
 */
using SalesPricesSystem.Contracts.DTOs;
using Telerik.Windows.Controls;
using WpfControls.Attributes;
using WpfControls.Layout;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;

namespace SalePricesWPF.Presentations
{
    /// <summary>
    /// Callers bind to the properties and listen to PropertyChanged. After an edit, ObjectState
    /// tells whether any tracked property was set to a new value since the row was Unchanged, even
    /// if the value was later set back.
    /// </summary>
    public class SalePriceDataExchangeHistory : INotifyPropertyChanged
    {
        /// <summary>
        /// Set by the constructor. Every property except ObjectState, ObjectStateImage and the two
        /// reference-table name properties reads and writes a member of this object.
        /// </summary>
        private SalePriceDataExchangeHistoryDTO data;
        /// <summary>
        /// Starts at the enum's default value and is never loaded from the DTO.
        /// NotifyPropertyChanged changes it only when it equals Unchanged, so the caller sets it to
        /// Unchanged for edit tracking to take effect.
        /// </summary>
        private ObjectState objectState;

        /// <summary>
        /// Keeps the given DTO without checking it. ObjectState stays at its default and both name
        /// fields stay null until the caller sets them.
        /// </summary>
        public SalePriceDataExchangeHistory(SalePriceDataExchangeHistoryDTO salePriceDataExchange)
        {
            data = salePriceDataExchange;
        }

        /// <summary>
        /// AutoGenerateField = false keeps the state out of generated columns. Its setter raises
        /// only the ObjectState change, and because that name is excluded in NotifyPropertyChanged
        /// the call cannot loop back into this setter.
        /// </summary>
        [Display(AutoGenerateField = false)]
        public ObjectState ObjectState
        {
            get { return this.objectState; }
            set
            {
                if (this.objectState != value)
                {
                    this.objectState = value;
                    this.NotifyPropertyChanged("ObjectState");
                }
            }
        }

        /// <summary>
        /// Has no backing field or setter: the path is recomputed from ObjectState on every read.
        /// </summary>
        [Display(Order = 1)]
        public string ObjectStateImage
        {
            get
            {
                // Pack URI into the Images folder of the WpfControls assembly; for example,
                // ObjectState.Added gives this prefix followed by Added.png.
                string path = "pack://application:,,,/WpfControls;component/Images/";
                switch (this.ObjectState)
                {
                    case ObjectState.Modified:
                        return path + "Modified.png";
                    case ObjectState.Added:
                        return path + "Added.png";
                    case ObjectState.Deleted:
                        return path + "Deleted.png";
                    default:
                        // Unchanged and any other state not listed above yield null, so such rows
                        // carry no image path.
                        return null;
                }
            }
        }

        /// <summary>
        /// Marked read-only for display, but the setter still writes through to the DTO, so code
        /// can change the Id and that change counts as an edit.
        /// </summary>
        [DisplayAttribute(Order = 2)]
        [DisplayName("Id")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
        public int Id
        {
            get
            {
                return this.data.Id;
            }
            set
            {
                // This inequality check keeps a write of the same value from raising
                // PropertyChanged and from flagging the row Modified; every setter in this class
                // follows the same pattern.
                if (this.data.Id != value)
                {
                    this.data.Id = value;
                    this.NotifyPropertyChanged("Id");
                }
            }
        }

        /// <summary>
        /// Hidden from generated columns, yet a change still marks an Unchanged row Modified
        /// because its name is not in the exclusion list.
        /// </summary>
        [Display(AutoGenerateField = false)]
        public int WLOperatorId
        {
            get
            {
                return this.data.WLOperatorId;
            }
            set
            {
                if (this.data.WLOperatorId != value)
                {
                    this.data.WLOperatorId = value;
                    this.NotifyPropertyChanged("WLOperatorId");
                }
            }
        }

        [DisplayName("State Id")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
        public int StateId
        {
            get
            {
                return this.data.StateId;
            }
            set
            {
                if (this.data.StateId != value)
                {
                    this.data.StateId = value;
                    this.NotifyPropertyChanged("StateId");
                }
            }
        }

        [Display(Order = 3)]
        [DisplayName("State")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.SizeToHeader)]
        [ReadOnly(true)]
        public string StateName
        {
            get
            {
                return this.data.StateName;
            }
            set
            {
                if (this.data.StateName != value)
                {
                    this.data.StateName = value;
                    this.NotifyPropertyChanged("StateName");
                }
            }
        }

        [DisplayName("Salesprice Reference Table Id")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
        public int SalesPriceReferenceTableId
        {
            get
            {
                return this.data.SalesPriceReferenceTableId;
            }
            set
            {
                if (this.data.SalesPriceReferenceTableId != value)
                {
                    this.data.SalesPriceReferenceTableId = value;
                    this.NotifyPropertyChanged("SalesPriceReferenceTableId");
                }
            }
        }

        /// <summary>
        /// Held in this class, not in the DTO, so a value set here never reaches the DTO. The name
        /// is not excluded in NotifyPropertyChanged, so filling it in on an Unchanged row flips the
        /// row to Modified.
        /// </summary>
        private string salesPriceReferenceTableName;
        [Display(Order = 4)]
        [DisplayName("Table Name")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.SizeToHeader)]
        [ReadOnly(true)]
        public string SalesPriceReferenceTableName
        {
            get
            {
                return salesPriceReferenceTableName;
            }
            set
            {
                if (this.salesPriceReferenceTableName != value)
                {
                    this.salesPriceReferenceTableName = value;
                    this.NotifyPropertyChanged("SalesPriceReferenceTableName");
                }
            }
        }

        [DisplayName("Salesprice Reference Table Reference Id")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
        public int SalesPriceReferenceTableReferenceId
        {
            get
            {
                return this.data.SalesPriceReferenceTableReferenceId;
            }
            set
            {
                if (this.data.SalesPriceReferenceTableReferenceId != value)
                {
                    this.data.SalesPriceReferenceTableReferenceId = value;
                    this.NotifyPropertyChanged("SalesPriceReferenceTableReferenceId");
                }
            }
        }

        /// <summary>
        /// Like SalesPriceReferenceTableName, stored only in this object. Assigning it on an
        /// Unchanged row also marks the row Modified.
        /// </summary>
        private string salesPriceReferenceTableReferenceName;
        [Display(Order = 5)]
        [DisplayName("Reference Name")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.SizeToHeader)]
        [ReadOnly(true)]
        public string SalesPriceReferenceTableReferenceName
        {
            get
            {
                return salesPriceReferenceTableReferenceName;
            }
            set
            {
                if (this.salesPriceReferenceTableReferenceName != value)
                {
                    this.salesPriceReferenceTableReferenceName = value;
                    this.NotifyPropertyChanged("SalesPriceReferenceTableReferenceName");
                }
            }
        }

        [Display(Order = 6)]
        [DisplayName("Sales Prices Id")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
        public int? SalePricesId
        {
            get
            {
                return this.data.SalePricesId;
            }
            set
            {
                // The != on int? treats null and null as equal and null and 5 as different, so
                // clearing or first setting the id both count as a change.
                if (this.data.SalePricesId != value)
                {
                    this.data.SalePricesId = value;
                    this.NotifyPropertyChanged("SalePricesId");
                }
            }
        }

        [DisplayName("Company Id")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
        public int? SalePricesCompanyId
        {
            get
            {
                return this.data.SalePricesCompanyId;
            }
            set
            {
                if (this.data.SalePricesCompanyId != value)
                {
                    this.data.SalePricesCompanyId = value;
                    this.NotifyPropertyChanged("SalePricesCompanyId");
                }
            }
        }

        [Display(Order = 7)]
        [DisplayName("Company")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.SizeToHeader)]
        [ReadOnly(true)]
        public string SalePricesCompanyName
        {
            get
            {
                return this.data.SalePricesCompanyName;
            }
            set
            {
                if (this.data.SalePricesCompanyName != value)
                {
                    this.data.SalePricesCompanyName = value;
                    this.NotifyPropertyChanged("SalePricesCompanyName");
                }
            }
        }



        [DisplayName("Company Group Id")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
        public int? SalePricesCompanyGroupId
        {
            get
            {
                return this.data.SalePricesCompanyGroupId;
            }
            set
            {
                if (this.data.SalePricesCompanyGroupId != value)
                {
                    this.data.SalePricesCompanyGroupId = value;
                    this.NotifyPropertyChanged("SalePricesCompanyGroupId");
                }
            }
        }

        [Display(Order = 8)]
        [DisplayName("Company Group")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.SizeToHeader)]
        [ReadOnly(true)]
        public string SalePricesCompanyGroupName
        {
            get
            {
                return this.data.SalePricesCompanyGroupName;
            }
            set
            {
                if (this.data.SalePricesCompanyGroupName != value)
                {
                    this.data.SalePricesCompanyGroupName = value;
                    this.NotifyPropertyChanged("SalePricesCompanyGroupName");
                }
            }
        }

        [Display(Order = 9)]
        [DisplayName("Price")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
        public decimal? SalePricesPrice
        {
            get
            {
                return this.data.SalePricesPrice;
            }
            set
            {
                if (this.data.SalePricesPrice != value)
                {
                    this.data.SalePricesPrice = value;
                    this.NotifyPropertyChanged("SalePricesPrice");
                }
            }
        }

        [Display(Order = 10)]
        [DisplayName("Monthly Fee")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
        public decimal? SalePricesMonthlyFee
        {
            get
            {
                return this.data.SalePricesMonthlyFee;
            }
            set
            {
                if (this.data.SalePricesMonthlyFee != value)
                {
                    this.data.SalePricesMonthlyFee = value;
                    this.NotifyPropertyChanged("SalePricesMonthlyFee");
                }
            }
        }

        [Display(Order = 11)]
        [DisplayName("Discount")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
        public decimal? SalePricesDiscount
        {
            get
            {
                return this.data.SalePricesDiscount;
            }
            set
            {
                if (this.data.SalePricesDiscount != value)
                {
                    this.data.SalePricesDiscount = value;
                    this.NotifyPropertyChanged("SalePricesDiscount");
                }
            }
        }

        /// <summary>
        /// A bool? has three values and the setter treats each as distinct, so going from null to
        /// false raises PropertyChanged and flags an Unchanged row.
        /// </summary>
        [Display(Order = 12)]
        [DisplayName("Is Percentage Discount")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
        public bool? SalePricesIsPercentageDiscount
        {
            get
            {
                return this.data.SalePricesIsPercentageDiscount;
            }
            set
            {
                if (this.data.SalePricesIsPercentageDiscount != value)
                {
                    this.data.SalePricesIsPercentageDiscount = value;
                    this.NotifyPropertyChanged("SalePricesIsPercentageDiscount");
                }
            }
        }

        /// <summary>
        /// The format attribute only shapes the display as two-digit day, two-digit month and
        /// four-digit year. The setter stores and compares the full DateTime, so a change in the
        /// time of day alone still counts as an edit.
        /// </summary>
        [Display(Order = 13)]
        [DisplayName("Valid From")]
        [ReadOnly(true)]
        [DisplayDataFormat(Format = "dd-MM-yyyy")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        public DateTime? SalePricesValidFrom
        {
            get
            {
                return this.data.SalePricesValidFrom;
            }
            set
            {
                if (this.data.SalePricesValidFrom != value)
                {
                    this.data.SalePricesValidFrom = value;
                    this.NotifyPropertyChanged("SalePricesValidFrom");
                }
            }
        }

        [Display(Order = 12)]
        [DisplayName("Valid To")]
        [ReadOnly(true)]
        [DisplayDataFormat(Format = "dd-MM-yyyy")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]

        public DateTime? SalePricesValidTo
        {
            get
            {
                return this.data.SalePricesValidTo;
            }
            set
            {
                if (this.data.SalePricesValidTo != value)
                {
                    this.data.SalePricesValidTo = value;
                    this.NotifyPropertyChanged("SalePricesValidTo");
                }
            }
        }

        [Display(Order = 13)]
        [DisplayName("Note")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.SizeToHeader)]
        [ReadOnly(true)]
        public string SalePricesNote
        {
            get
            {
                return this.data.SalePricesNote;
            }
            set
            {
                if (this.data.SalePricesNote != value)
                {
                    this.data.SalePricesNote = value;
                    this.NotifyPropertyChanged("SalePricesNote");
                }
            }
        }

        [Display(Order = 14)]
        [DisplayName("Old Price")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
        public decimal? OldPrice
        {
            get
            {
                return this.data.OldPrice;
            }
            set
            {
                if (this.data.OldPrice != value)
                {
                    this.data.OldPrice = value;
                    this.NotifyPropertyChanged("OldPrice");
                }
            }
        }

        [Display(Order = 15)]
        [DisplayName("Old Monthly Fee")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
        public decimal? OldMonthlyFee
        {
            get
            {
                return this.data.OldMonthlyFee;
            }
            set
            {
                if (this.data.OldMonthlyFee != value)
                {
                    this.data.OldMonthlyFee = value;
                    this.NotifyPropertyChanged("OldMonthlyFee");
                }
            }
        }

        [Display(Order = 16)]
        [DisplayName("Old Discount")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
        public decimal? OldDiscount
        {
            get
            {
                return this.data.OldDiscount;
            }
            set
            {
                if (this.data.OldDiscount != value)
                {
                    this.data.OldDiscount = value;
                    this.NotifyPropertyChanged("OldDiscount");
                }
            }
        }

        [Display(Order = 17)]
        [DisplayName("Old Is Percentage Discount")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
        public bool? OldIsPercentageDiscount
        {
            get
            {
                return this.data.OldIsPercentageDiscount;
            }
            set
            {
                if (this.data.OldIsPercentageDiscount != value)
                {
                    this.data.OldIsPercentageDiscount = value;
                    this.NotifyPropertyChanged("OldIsPercentageDiscount");
                }
            }
        }

        [DisplayName("Sale Prices Created")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        public DateTime? SalePricesCreated
        {
            get
            {
                return this.data.SalePricesCreated;
            }
            set
            {
                if (this.data.SalePricesCreated != value)
                {
                    this.data.SalePricesCreated = value;
                    this.NotifyPropertyChanged("SalePricesCreated");
                }
            }
        }

        [DisplayName("Sale Prices Created User")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        public string SalePricesCreatedUser
        {
            get
            {
                return this.data.SalePricesCreatedUser;
            }
            set
            {
                if (this.data.SalePricesCreatedUser != value)
                {
                    this.data.SalePricesCreatedUser = value;
                    this.NotifyPropertyChanged("SalePricesCreatedUser");
                }
            }
        }

        [DisplayName("Sale Prices Last Edit")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        public DateTime? SalePricesLastEdit
        {
            get
            {
                return this.data.SalePricesLastEdit;
            }
            set
            {
                if (this.data.SalePricesLastEdit != value)
                {
                    this.data.SalePricesLastEdit = value;
                    this.NotifyPropertyChanged("SalePricesLastEdit");
                }
            }
        }

        [DisplayName("Sale Prices Last Edit User")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        public string SalePricesLastEditUser
        {
            get
            {
                return this.data.SalePricesLastEditUser;
            }
            set
            {
                if (this.data.SalePricesLastEditUser != value)
                {
                    this.data.SalePricesLastEditUser = value;
                    this.NotifyPropertyChanged("SalePricesLastEditUser");
                }
            }
        }

        /// <summary>
        /// Non-nullable, unlike SalePricesCreated, so this column always holds a value and never
        /// shows empty.
        /// </summary>
        [DisplayName("Created")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        public DateTime Created
        {
            get
            {
                return this.data.Created;
            }
            set
            {
                // DateTime equality compares ticks and ignores Kind, so a value with the same
                // ticks but a different Kind is treated as unchanged and raises nothing.
                if (this.data.Created != value)
                {
                    this.data.Created = value;
                    this.NotifyPropertyChanged("Created");
                }
            }
        }

        [DisplayName("CreatedUser")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        public string CreatedUser
        {
            get
            {
                return this.data.CreatedUser;
            }
            set
            {
                if (this.data.CreatedUser != value)
                {
                    this.data.CreatedUser = value;
                    this.NotifyPropertyChanged("CreatedUser");
                }
            }
        }

        /// <summary>
        /// Raises the change event first and then decides whether the change counts as an edit.
        /// Every setter here passes its name explicitly; a call with no argument gets the calling
        /// member's name through CallerMemberName.
        /// </summary>
        public void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            // With no subscribers the event field is null and raising is skipped, but the state
            // check below still runs.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
            // Names in this list describe row state or display rather than record data, so they
            // never flag the row; the list is rebuilt on every call. Only an Unchanged row moves:
            // Added and Deleted rows keep their state and a Modified row stays Modified.
            if (!new System.Collections.Generic.List<string>() { "ObjectState", "IsExpanded", "ObjectStateImage", "EmployeeName" }.Contains(propertyName) && this.ObjectState == ObjectState.Unchanged)
            {
                // For example, a new StateName on an Unchanged row raises StateName, then this
                // assignment raises ObjectState; a second edit raises only StateName.
                this.ObjectState = ObjectState.Modified;
            }
        }

        /// <summary>
        /// Handlers run synchronously on the thread that called the setter, once for each actual
        /// change.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
