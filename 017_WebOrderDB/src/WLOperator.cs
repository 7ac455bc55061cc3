/*
 * Maps one row of the dbo.WLOperators table to a LINQ to SQL entity that can also be serialized
 * with DataContractSerializer. Each column property reads its private storage field, and its
 * setter skips unchanged values; otherwise it calls a partial hook, raises PropertyChanging,
 * stores the value, raises PropertyChanged and calls a second hook, which lets a DataContext track
 * edits. Two EntitySet properties expose child rows keyed on this row's ID, and their attach and
 * detach callbacks point each child's WLOperator property at this entity. Initialize builds those
 * sets and runs from both the constructor and the deserialization callback, while the serializing
 * flag hides unloaded child sets during serialization.
 */
namespace WebOrderDB
{
    using System;
    using System.Data.Linq;
    using System.Data.Linq.Mapping;
    using System.ComponentModel;
    using System.Runtime.Serialization;
    
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.WLOperators")]
    [global::System.Runtime.Serialization.DataContractAttribute()]
    public partial class WLOperator : INotifyPropertyChanging, INotifyPropertyChanged
    {
        
        /// <summary>
        /// One shared instance with an empty property name is passed to every PropertyChanging
        /// notice, so no arguments are allocated per change. Listeners therefore learn only that
        /// the entity is about to be modified, not which property is changing.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
        
        /// <summary>
        /// Storage target of the identity primary key: it stays 0 on a new instance until an insert
        /// is submitted, after which AutoSync.OnInsert copies the database-generated value back.
        /// Because the Column attributes name these fields as Storage, LINQ to SQL writes them
        /// directly when loading rows, so setters, hooks and change events do not run for loaded
        /// values.
        /// </summary>
        private int _ID;
        
        /// <summary>
        /// Plain int, so a new instance holds 0 here; the mapped column is NOT NULL with no
        /// generated value, so an instance whose CompanyID was never assigned is inserted with 0.
        /// </summary>
        private int _CompanyID;
        
        /// <summary>
        /// A new instance holds null here, while the mapped column is declared NOT NULL; nothing in
        /// this class fills it in before an insert.
        /// </summary>
        private string _Name;
        
        /// <summary>
        /// Every Nullable field from here on starts as null on a new instance and is written as SQL
        /// NULL on insert unless a value is assigned first.
        /// </summary>
        private System.Nullable<int> _ParcelServiceConfigurationID;
        
        private System.Nullable<int> _WLSoftwareConfigID;
        
        /// <summary>
        /// Decimal storage for a Decimal(18,2) column; the field can hold more fractional digits
        /// than the column keeps.
        /// </summary>
        private System.Nullable<decimal> _Costrate;
        
        private System.Nullable<bool> _usePortingStatusService;
        
        private System.Nullable<int> _InvoiceMethod;
        
        private System.Nullable<int> _InvoiceCompanyID;
        
        private System.Nullable<int> _InvoiceCompanyProductID;
        
        /// <summary>
        /// Strings start as null; the setters check neither null nor the VarChar lengths declared
        /// on the columns.
        /// </summary>
        private string _APIUsername;

        private string _APIKey;

        private string _MonthlyInvoiceSubject;

        private string _MonthlyInvoiceText1;

        private string _InvoiceText2;

        private string _QuarterInvoiceSubject;

        private string _QuarterInvoiceText1;

        private System.Nullable<int> _DefaultOrderTypeID;

        private System.Nullable<int> _LeasingInvoiceCompanyID;

        private string _FinancialText;

        private System.Nullable<bool> _MinsideReadonlySubscription;

        private System.Nullable<bool> _MinsideReadonlyOptions;

        private System.Nullable<bool> _MinsideReadonlyQueues;

        private System.Nullable<bool> _MinsideReadonlyUserInfo;

        private System.Nullable<bool> _MinsideReadonlyCallLimit;

        private System.Nullable<bool> _MinsideReadonlySpeedStop;

        private System.Nullable<bool> _LeasingUseCostPrice;

        private System.Nullable<int> _MobileDiscountRateProductGroupID;

        private string _DefaultEconomicPaymentTerm;

        private string _GebyrProductName;

        /// <summary>
        /// The only double-typed field; the other numeric money-style columns in this class
        /// (Costrate, HardwareCostrate and the three ExtensionFeeDefault columns) use decimal.
        /// </summary>
        private System.Nullable<double> _GebyrAmount;

        private System.Nullable<int> _GebyrDebitorGroup;

        private string _EconomicsCurrency;

        private System.Nullable<int> _DebitorGroup;

        private System.Nullable<decimal> _HardwareCostrate;

        private System.Nullable<bool> _showZeroCostOrderLines;

        private System.Nullable<decimal> _ExtensionFeeDefault_Extension;

        private System.Nullable<decimal> _ExtensionFeeDefault_DDI;

        private System.Nullable<decimal> _ExtensionFeeDefault_Fax;

        private System.Nullable<bool> _isUpDownGradeActive;

        private System.Nullable<bool> _MinsideReadOnlySubscriptionAddOns;

        private System.Nullable<bool> _MinsideUsesProfiles;

        private System.Nullable<bool> _MinsideShowInvoiceMenu;

        private string _DefaultFont;

        private System.Nullable<int> _DefaultFontSize;

        private System.Nullable<int> _GoldNumberCompanyID;

        private System.Nullable<int> _PortingEmployeeID;

        private System.Nullable<bool> _HideInProductEditor;

        private System.Nullable<int> _OchOperatorUserId;

        private System.Nullable<int> _OchNumberRetentionPeriodMonths;

        /// <summary>
        /// Created in Initialize with the attach and detach callbacks; the property setter calls
        /// Assign on it rather than swapping the instance, so the callbacks stay bound for the
        /// entity's lifetime.
        /// </summary>
        private EntitySet<jalvoTraColumnFormatting> _jalvoTraColumnFormattings;

        /// <summary>
        /// Built the same way as the set above, in the same Initialize call, with its own pair of
        /// callbacks.
        /// </summary>
        private EntitySet<WLOperator_ERPMenus> _WLOperator_ERPMenus;

        /// <summary>
        /// Declared after the collections but mapped like the other nullable int columns;
        /// serialized order follows the DataMember Order values, not field order, so it is written
        /// as member 51.
        /// </summary>
        private System.Nullable<int> _PortingTaskGroupID;

        /// <summary>
        /// True only between the OnSerializing and OnSerialized callbacks, and read by the two
        /// EntitySet getters. On a deserialized instance the field initializer does not run, but
        /// the field still holds false because that is the bool default.
        /// </summary>
        private bool serializing = false;

        #region Extensibility Method Definitions
        /// <summary>
        /// OnCreated is called at the end of Initialize, so it runs for new and deserialized
        /// instances alike, after both EntitySets exist. A partial method with no implementing
        /// declaration elsewhere in this partial class makes every call to it a no-op, including
        /// evaluation of its arguments.
        /// </summary>
        partial void OnCreated();
        /// <summary>
        /// Each Changing/Changed pair wraps one column setter: Changing receives the incoming value
        /// while the field still holds the old one, and Changed runs after the field has been
        /// updated and PropertyChanged raised.
        /// </summary>
        partial void OnIDChanging(int value);
        partial void OnIDChanged();
        partial void OnCompanyIDChanging(int value);
        partial void OnCompanyIDChanged();
        partial void OnNameChanging(string value);
        partial void OnNameChanged();
        partial void OnParcelServiceConfigurationIDChanging(System.Nullable<int> value);
        partial void OnParcelServiceConfigurationIDChanged();
        partial void OnWLSoftwareConfigIDChanging(System.Nullable<int> value);
        partial void OnWLSoftwareConfigIDChanged();
        /// <summary>
        /// These two hook names use a lowercase c, unlike the Costrate property, and the Costrate
        /// setter calls exactly these; an implementing declaration must use the same casing to
        /// bind.
        /// </summary>
        partial void OncostrateChanging(System.Nullable<decimal> value);
        partial void OncostrateChanged();
        partial void OnusePortingStatusServiceChanging(System.Nullable<bool> value);
        partial void OnusePortingStatusServiceChanged();
        partial void OnInvoiceMethodChanging(System.Nullable<int> value);
        partial void OnInvoiceMethodChanged();
        partial void OnInvoiceCompanyIDChanging(System.Nullable<int> value);
        partial void OnInvoiceCompanyIDChanged();
        partial void OnInvoiceCompanyProductIDChanging(System.Nullable<int> value);
        partial void OnInvoiceCompanyProductIDChanged();
        partial void OnAPIUsernameChanging(string value);
        partial void OnAPIUsernameChanged();
        partial void OnAPIKeyChanging(string value);
        partial void OnAPIKeyChanged();
        partial void OnMonthlyInvoiceSubjectChanging(string value);
        partial void OnMonthlyInvoiceSubjectChanged();
        partial void OnMonthlyInvoiceText1Changing(string value);
        partial void OnMonthlyInvoiceText1Changed();
        partial void OnInvoiceText2Changing(string value);
        partial void OnInvoiceText2Changed();
        partial void OnQuarterInvoiceSubjectChanging(string value);
        partial void OnQuarterInvoiceSubjectChanged();
        partial void OnQuarterInvoiceText1Changing(string value);
        partial void OnQuarterInvoiceText1Changed();
        partial void OnDefaultOrderTypeIDChanging(System.Nullable<int> value);
        partial void OnDefaultOrderTypeIDChanged();
        partial void OnLeasingInvoiceCompanyIDChanging(System.Nullable<int> value);
        partial void OnLeasingInvoiceCompanyIDChanged();
        partial void OnFinancialTextChanging(string value);
        partial void OnFinancialTextChanged();
        partial void OnMinsideReadonlySubscriptionChanging(System.Nullable<bool> value);
        partial void OnMinsideReadonlySubscriptionChanged();
        partial void OnMinsideReadonlyOptionsChanging(System.Nullable<bool> value);
        partial void OnMinsideReadonlyOptionsChanged();
        partial void OnMinsideReadonlyQueuesChanging(System.Nullable<bool> value);
        partial void OnMinsideReadonlyQueuesChanged();
        partial void OnMinsideReadonlyUserInfoChanging(System.Nullable<bool> value);
        partial void OnMinsideReadonlyUserInfoChanged();
        partial void OnMinsideReadonlyCallLimitChanging(System.Nullable<bool> value);
        partial void OnMinsideReadonlyCallLimitChanged();
        partial void OnMinsideReadonlySpeedStopChanging(System.Nullable<bool> value);
        partial void OnMinsideReadonlySpeedStopChanged();
        partial void OnLeasingUseCostPriceChanging(System.Nullable<bool> value);
        partial void OnLeasingUseCostPriceChanged();
        partial void OnMobileDiscountRateProductGroupIDChanging(System.Nullable<int> value);
        partial void OnMobileDiscountRateProductGroupIDChanged();
        partial void OnDefaultEconomicPaymentTermChanging(string value);
        partial void OnDefaultEconomicPaymentTermChanged();
        partial void OnGebyrProductNameChanging(string value);
        partial void OnGebyrProductNameChanged();
        partial void OnGebyrAmountChanging(System.Nullable<double> value);
        partial void OnGebyrAmountChanged();
        partial void OnGebyrDebitorGroupChanging(System.Nullable<int> value);
        partial void OnGebyrDebitorGroupChanged();
        partial void OnEconomicsCurrencyChanging(string value);
        partial void OnEconomicsCurrencyChanged();
        partial void OnDebitorGroupChanging(System.Nullable<int> value);
        partial void OnDebitorGroupChanged();
        partial void OnHardwareCostrateChanging(System.Nullable<decimal> value);
        partial void OnHardwareCostrateChanged();
        partial void OnshowZeroCostOrderLinesChanging(System.Nullable<bool> value);
        partial void OnshowZeroCostOrderLinesChanged();
        partial void OnExtensionFeeDefault_ExtensionChanging(System.Nullable<decimal> value);
        partial void OnExtensionFeeDefault_ExtensionChanged();
        partial void OnExtensionFeeDefault_DDIChanging(System.Nullable<decimal> value);
        partial void OnExtensionFeeDefault_DDIChanged();
        partial void OnExtensionFeeDefault_FaxChanging(System.Nullable<decimal> value);
        partial void OnExtensionFeeDefault_FaxChanged();
        partial void OnisUpDownGradeActiveChanging(System.Nullable<bool> value);
        partial void OnisUpDownGradeActiveChanged();
        partial void OnMinsideReadOnlySubscriptionAddOnsChanging(System.Nullable<bool> value);
        partial void OnMinsideReadOnlySubscriptionAddOnsChanged();
        partial void OnMinsideUsesProfilesChanging(System.Nullable<bool> value);
        partial void OnMinsideUsesProfilesChanged();
        partial void OnMinsideShowInvoiceMenuChanging(System.Nullable<bool> value);
        partial void OnMinsideShowInvoiceMenuChanged();
        partial void OnDefaultFontChanging(string value);
        partial void OnDefaultFontChanged();
        partial void OnDefaultFontSizeChanging(System.Nullable<int> value);
        partial void OnDefaultFontSizeChanged();
        partial void OnGoldNumberCompanyIDChanging(System.Nullable<int> value);
        partial void OnGoldNumberCompanyIDChanged();
        partial void OnPortingEmployeeIDChanging(System.Nullable<int> value);
        partial void OnPortingEmployeeIDChanged();
        partial void OnHideInProductEditorChanging(System.Nullable<bool> value);
        partial void OnHideInProductEditorChanged();
        partial void OnOchOperatorUserIdChanging(System.Nullable<int> value);
        partial void OnOchOperatorUserIdChanged();
        partial void OnOchNumberRetentionPeriodMonthsChanging(System.Nullable<int> value);
        partial void OnOchNumberRetentionPeriodMonthsChanged();
        partial void OnPortingTaskGroupIDChanging(System.Nullable<int> value);
        partial void OnPortingTaskGroupIDChanged();
        #endregion
        
        /// <summary>
        /// Builds the child collections and runs OnCreated; column fields keep their defaults (0
        /// for the two plain ints, null elsewhere) until assigned.
        /// </summary>
        public WLOperator()
        {
            // Setup lives in Initialize rather than here because DataContractSerializer does not
            // call this constructor; OnDeserializing calls the same method, so anything added here
            // alone would be missing on deserialized instances.
            this.Initialize();
        }

        /// <summary>
        /// IDENTITY column marked IsDbGenerated, so the database assigns the key and
        /// AutoSync.OnInsert reads it back after an insert. DataMember Order 1 puts it first in
        /// serialized output; Order values run 1 to 53 across the members of this class without
        /// gaps.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ID", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public int ID
        {
            get
            {
                return this._ID;
            }
            set
            {
                // Equality guard used by every column setter: assigning the value already held
                // raises no events and calls no hooks, so a tracking context sees no modification.
                // For example, setting ID to 7 while it holds 7 does nothing; setting 8 runs the
                // full sequence once.
                if ((this._ID != value))
                {
                    this.OnIDChanging(value);
                    // Raised before the field is written so a change tracker listening here can
                    // copy the entity's current state before the first edit; moving it after the
                    // assignment would leave the tracker holding the new value as the original.
                    this.SendPropertyChanging();
                    this._ID = value;
                    // The property name is passed as a literal, so renaming the property without
                    // updating this string would send listeners a name that no longer matches any
                    // property.
                    this.SendPropertyChanged("ID");
                    this.OnIDChanged();
                }
            }
        }
        
        /// <summary>
        /// NOT NULL Int with no generated value; unlike ID, the database does not supply it, so
        /// whatever the field holds at insert time is written.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CompanyID", DbType="Int NOT NULL")]
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public int CompanyID
        {
            get
            {
                return this._CompanyID;
            }
            set
            {
                if ((this._CompanyID != value))
                {
                    this.OnCompanyIDChanging(value);
                    this.SendPropertyChanging();
                    this._CompanyID = value;
                    this.SendPropertyChanged("CompanyID");
                    this.OnCompanyIDChanged();
                }
            }
        }
        
        /// <summary>
        /// CanBeNull=false declares this member non-nullable to LINQ to SQL, yet the setter below
        /// accepts null; the VarChar(50) length is not checked in this class either.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Name", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public string Name
        {
            get
            {
                return this._Name;
            }
            set
            {
                // For strings, != compares characters ordinally, so assigning a different string
                // object with the same text, such as a newly built "abc" over a stored "abc",
                // counts as no change and raises nothing.
                if ((this._Name != value))
                {
                    this.OnNameChanging(value);
                    this.SendPropertyChanging();
                    this._Name = value;
                    this.SendPropertyChanged("Name");
                    this.OnNameChanged();
                }
            }
        }
        
        /// <summary>
        /// This class declares no association for this column, so it is held as a plain value;
        /// assigning it neither loads nor checks a related row.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ParcelServiceConfigurationID", DbType="Int")]
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=4)]
        public System.Nullable<int> ParcelServiceConfigurationID
        {
            get
            {
                return this._ParcelServiceConfigurationID;
            }
            set
            {
                // Comparison on int? is lifted: null versus 3 counts as a change, null versus null
                // does not, so clearing an already-null value raises no events.
                if ((this._ParcelServiceConfigurationID != value))
                {
                    this.OnParcelServiceConfigurationIDChanging(value);
                    this.SendPropertyChanging();
                    this._ParcelServiceConfigurationID = value;
                    this.SendPropertyChanged("ParcelServiceConfigurationID");
                    this.OnParcelServiceConfigurationIDChanged();
                }
            }
        }
        
        /// <summary>
        /// Mapped as a plain nullable Int like the other ID-named columns below; among them only ID
        /// is used as a key, by the two EntitySet associations at the end of the class.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_WLSoftwareConfigID", DbType="Int")]
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=5)]
        public System.Nullable<int> WLSoftwareConfigID
        {
            get
            {
                return this._WLSoftwareConfigID;
            }
            set
            {
                if ((this._WLSoftwareConfigID != value))
                {
                    this.OnWLSoftwareConfigIDChanging(value);
                    this.SendPropertyChanging();
                    this._WLSoftwareConfigID = value;
                    this.SendPropertyChanged("WLSoftwareConfigID");
                    this.OnWLSoftwareConfigIDChanged();
                }
            }
        }
        
        /// <summary>
        /// Decimal(18,2) column: the database keeps two fractional digits, so a value like 0.125
        /// assigned here may read back differently after a save and reload. Its setter calls the
        /// lowercase Oncostrate hooks.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Costrate", DbType="Decimal(18,2)")]
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=6)]
        public System.Nullable<decimal> Costrate
        {
            get
            {
                return this._Costrate;
            }
            set
            {
                // Decimal equality ignores trailing zeros, so assigning 1.00 while the field holds
                // 1.0 is treated as no change, and the stored value keeps its original scale.
                if ((this._Costrate != value))
                {
                    this.OncostrateChanging(value);
                    this.SendPropertyChanging();
                    this._Costrate = value;
                    this.SendPropertyChanged("Costrate");
                    this.OncostrateChanged();
                }
            }
        }
        
        /// <summary>
        /// Bit column mapped to bool?, giving three states: true, false and null. The lowercase
        /// property name is also the exact string sent in PropertyChanged.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_usePortingStatusService", DbType="Bit")]
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=7)]
        public System.Nullable<bool> usePortingStatusService
        {
            get
            {
                return this._usePortingStatusService;
            }
            set
            {
                // Setting false over null counts as a change, because the lifted != returns true
                // when exactly one side is null.
                if ((this._usePortingStatusService != value))
                {
                    this.OnusePortingStatusServiceChanging(value);
                    this.SendPropertyChanging();
                    this._usePortingStatusService = value;
                    this.SendPropertyChanged("usePortingStatusService");
                    this.OnusePortingStatusServiceChanged();
                }
            }
        }
        
        /// <summary>
        /// Stored as a nullable int with no range check; any int, negatives included, is accepted
        /// and raised as a change.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_InvoiceMethod", DbType="Int")]
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=8)]
        public System.Nullable<int> InvoiceMethod
        {
            get
            {
                return this._InvoiceMethod;
            }
            set
            {
                if ((this._InvoiceMethod != value))
                {
                    this.OnInvoiceMethodChanging(value);
                    this.SendPropertyChanging();
                    this._InvoiceMethod = value;
                    this.SendPropertyChanged("InvoiceMethod");
                    this.OnInvoiceMethodChanged();
                }
            }
        }
        
        /// <summary>
        /// Plain nullable Int with no association declared here; assigning it does not touch any
        /// related entity.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_InvoiceCompanyID", DbType="Int")]
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=9)]
        public System.Nullable<int> InvoiceCompanyID
        {
            get
            {
                return this._InvoiceCompanyID;
            }
            set
            {
                if ((this._InvoiceCompanyID != value))
                {
                    this.OnInvoiceCompanyIDChanging(value);
                    this.SendPropertyChanging();
                    this._InvoiceCompanyID = value;
                    this.SendPropertyChanged("InvoiceCompanyID");
                    this.OnInvoiceCompanyIDChanged();
                }
            }
        }
        
        /// <summary>
        /// Same pattern as InvoiceCompanyID; the two are independent columns and nothing in this
        /// class keeps them consistent with each other.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_InvoiceCompanyProductID", DbType="Int")]
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=10)]
        public System.Nullable<int> InvoiceCompanyProductID
        {
            get
            {
                return this._InvoiceCompanyProductID;
            }
            set
            {
                if ((this._InvoiceCompanyProductID != value))
                {
                    this.OnInvoiceCompanyProductIDChanging(value);
                    this.SendPropertyChanging();
                    this._InvoiceCompanyProductID = value;
                    this.SendPropertyChanged("InvoiceCompanyProductID");
                    this.OnInvoiceCompanyProductIDChanged();
                }
            }
        }
        
        /// <summary>
        /// VarChar(50) and nullable; like every column here it carries a DataMember attribute, so
        /// it is part of the DataContract output.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_APIUsername", DbType="VarChar(50)")]
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=11)]
        public string APIUsername
        {
            get
            {
                return this._APIUsername;
            }
            set
            {
                if ((this._APIUsername != value))
                {
                    this.OnAPIUsernameChanging(value);
                    this.SendPropertyChanging();
                    this._APIUsername = value;
                    this.SendPropertyChanged("APIUsername");
                    this.OnAPIUsernameChanged();
                }
            }
        }

        /// <summary>
        /// VarChar(50) column; it has DataMember Order 12 like the other columns, so it is included
        /// whenever this entity is serialized.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_APIKey", DbType = "VarChar(50)")]
        [global::System.Runtime.Serialization.DataMemberAttribute(Order = 12)]
        public string APIKey
        {
            get
            {
                return this._APIKey;
            }
            set
            {
                if ((this._APIKey != value))
                {
                    this.OnAPIKeyChanging(value);
                    this.SendPropertyChanging();
                    this._APIKey = value;
                    this.SendPropertyChanged("APIKey");
                    this.OnAPIKeyChanged();
                }
            }
        }

        /// <summary>
        /// First of several VarChar(250) text columns; the setter does not trim, check length or
        /// reject empty strings.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_MonthlyInvoiceSubject", DbType = "VarChar(250)")]
        [global::System.Runtime.Serialization.DataMemberAttribute(Order = 13)]
        public string MonthlyInvoiceSubject
        {
            get
            {
                return this._MonthlyInvoiceSubject;
            }
            set
            {
                // An empty string and null are different values here, so replacing null with ""
                // raises both events and both hooks.
                if ((this._MonthlyInvoiceSubject != value))
                {
                    this.OnMonthlyInvoiceSubjectChanging(value);
                    this.SendPropertyChanging();
                    this._MonthlyInvoiceSubject = value;
                    this.SendPropertyChanged("MonthlyInvoiceSubject");
                    this.OnMonthlyInvoiceSubjectChanged();
                }
            }
        }

        /// <summary>
        /// VarChar(250); independent of MonthlyInvoiceSubject, and nothing here requires both to be
        /// set together.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_MonthlyInvoiceText1", DbType = "VarChar(250)")]
        [global::System.Runtime.Serialization.DataMemberAttribute(Order = 14)]
        public string MonthlyInvoiceText1
        {
            get
            {
                return this._MonthlyInvoiceText1;
            }
            set
            {
                if ((this._MonthlyInvoiceText1 != value))
                {
                    this.OnMonthlyInvoiceText1Changing(value);
                    this.SendPropertyChanging();
                    this._MonthlyInvoiceText1 = value;
                    this.SendPropertyChanged("MonthlyInvoiceText1");
                    this.OnMonthlyInvoiceText1Changed();
                }
            }
        }

        /// <summary>
        /// VarChar(250) text column; the name has no Monthly or Quarter prefix, and nothing in this
        /// class ties it to either group.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_InvoiceText2", DbType = "VarChar(250)")]
        [global::System.Runtime.Serialization.DataMemberAttribute(Order = 15)]
        public string InvoiceText2
        {
            get
            {
                return this._InvoiceText2;
            }
            set
            {
                if ((this._InvoiceText2 != value))
                {
                    this.OnInvoiceText2Changing(value);
                    this.SendPropertyChanging();
                    this._InvoiceText2 = value;
                    this.SendPropertyChanged("InvoiceText2");
                    this.OnInvoiceText2Changed();
                }
            }
        }

        /// <summary>
        /// VarChar(250); mirrors MonthlyInvoiceSubject as a separate column with its own hooks and
        /// change notice.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_QuarterInvoiceSubject", DbType = "VarChar(250)")]
        [global::System.Runtime.Serialization.DataMemberAttribute(Order = 16)]
        public string QuarterInvoiceSubject
        {
            get
            {
                return this._QuarterInvoiceSubject;
            }
            set
            {
                if ((this._QuarterInvoiceSubject != value))
                {
                    this.OnQuarterInvoiceSubjectChanging(value);
                    this.SendPropertyChanging();
                    this._QuarterInvoiceSubject = value;
                    this.SendPropertyChanged("QuarterInvoiceSubject");
                    this.OnQuarterInvoiceSubjectChanged();
                }
            }
        }

        /// <summary>
        /// VarChar(250); change notice carries the name QuarterInvoiceText1, matching the property.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_QuarterInvoiceText1", DbType = "VarChar(250)")]
        [global::System.Runtime.Serialization.DataMemberAttribute(Order = 17)]
        public string QuarterInvoiceText1
        {
            get
            {
                return this._QuarterInvoiceText1;
            }
            set
            {
                if ((this._QuarterInvoiceText1 != value))
                {
                    this.OnQuarterInvoiceText1Changing(value);
                    this.SendPropertyChanging();
                    this._QuarterInvoiceText1 = value;
                    this.SendPropertyChanged("QuarterInvoiceText1");
                    this.OnQuarterInvoiceText1Changed();
                }
            }
        }

        /// <summary>
        /// Nullable Int with no association in this class; null and any int are accepted.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_DefaultOrderTypeID", DbType = "Int")]
        [global::System.Runtime.Serialization.DataMemberAttribute(Order = 18)]
        public System.Nullable<int> DefaultOrderTypeID
        {
            get
            {
                return this._DefaultOrderTypeID;
            }
            set
            {
                if ((this._DefaultOrderTypeID != value))
                {
                    this.OnDefaultOrderTypeIDChanging(value);
                    this.SendPropertyChanging();
                    this._DefaultOrderTypeID = value;
                    this.SendPropertyChanged("DefaultOrderTypeID");
                    this.OnDefaultOrderTypeIDChanged();
                }
            }
        }

        /// <summary>
        /// Separate nullable Int from InvoiceCompanyID; the two can hold different values or both
        /// be null.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_LeasingInvoiceCompanyID", DbType = "Int")]
        [global::System.Runtime.Serialization.DataMemberAttribute(Order = 19)]
        public System.Nullable<int> LeasingInvoiceCompanyID
        {
            get
            {
                return this._LeasingInvoiceCompanyID;
            }
            set
            {
                if ((this._LeasingInvoiceCompanyID != value))
                {
                    this.OnLeasingInvoiceCompanyIDChanging(value);
                    this.SendPropertyChanging();
                    this._LeasingInvoiceCompanyID = value;
                    this.SendPropertyChanged("LeasingInvoiceCompanyID");
                    this.OnLeasingInvoiceCompanyIDChanged();
                }
            }
        }

        /// <summary>
        /// VarChar(250) text column, nullable, with the standard guarded setter.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_FinancialText", DbType = "VarChar(250)")]
        [global::System.Runtime.Serialization.DataMemberAttribute(Order = 20)]
        public string FinancialText
        {
            get
            {
                return this._FinancialText;
            }
            set
            {
                if ((this._FinancialText != value))
                {
                    this.OnFinancialTextChanging(value);
                    this.SendPropertyChanging();
                    this._FinancialText = value;
                    this.SendPropertyChanged("FinancialText");
                    this.OnFinancialTextChanged();
                }
            }
        }

        /// <summary>
        /// First of six consecutive nullable Bit flags with the Minside prefix (Orders 21 to 26);
        /// each keeps null as a third state distinct from false, so any reader has to choose how to
        /// treat null.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_MinsideReadonlySubscription", DbType = "Bit")]
        [global::System.Runtime.Serialization.DataMemberAttribute(Order = 21)]
        public System.Nullable<bool> MinsideReadonlySubscription
        {
            get
            {
                return this._MinsideReadonlySubscription;
            }
            set
            {
                // Going from true to null, or null to true, counts as a change; only identical
                // values, including null over null, are skipped.
                if ((this._MinsideReadonlySubscription != value))
                {
                    this.OnMinsideReadonlySubscriptionChanging(value);
                    this.SendPropertyChanging();
                    this._MinsideReadonlySubscription = value;
                    this.SendPropertyChanged("MinsideReadonlySubscription");
                    this.OnMinsideReadonlySubscriptionChanged();
                }
            }
        }

        /// <summary>
        /// Second of the six Minside Bit flags; same three-state bool? storage.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_MinsideReadonlyOptions", DbType = "Bit")]
        [global::System.Runtime.Serialization.DataMemberAttribute(Order = 22)]
        public System.Nullable<bool> MinsideReadonlyOptions
        {
            get
            {
                return this._MinsideReadonlyOptions;
            }
            set
            {
                if ((this._MinsideReadonlyOptions != value))
                {
                    this.OnMinsideReadonlyOptionsChanging(value);
                    this.SendPropertyChanging();
                    this._MinsideReadonlyOptions = value;
                    this.SendPropertyChanged("MinsideReadonlyOptions");
                    this.OnMinsideReadonlyOptionsChanged();
                }
            }
        }

        /// <summary>
        /// Third Minside Bit flag; independent of the others, with no rule here linking their
        /// values.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_MinsideReadonlyQueues", DbType = "Bit")]
        [global::System.Runtime.Serialization.DataMemberAttribute(Order = 23)]
        public System.Nullable<bool> MinsideReadonlyQueues
        {
            get
            {
                return this._MinsideReadonlyQueues;
            }
            set
            {
                if ((this._MinsideReadonlyQueues != value))
                {
                    this.OnMinsideReadonlyQueuesChanging(value);
                    this.SendPropertyChanging();
                    this._MinsideReadonlyQueues = value;
                    this.SendPropertyChanged("MinsideReadonlyQueues");
                    this.OnMinsideReadonlyQueuesChanged();
                }
            }
        }

        /// <summary>
        /// Fourth Minside Bit flag; its change notice uses the property name
        /// MinsideReadonlyUserInfo.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_MinsideReadonlyUserInfo", DbType = "Bit")]
        [global::System.Runtime.Serialization.DataMemberAttribute(Order = 24)]
        public System.Nullable<bool> MinsideReadonlyUserInfo
        {
            get
            {
                return this._MinsideReadonlyUserInfo;
            }
            set
            {
                if ((this._MinsideReadonlyUserInfo != value))
                {
                    this.OnMinsideReadonlyUserInfoChanging(value);
                    this.SendPropertyChanging();
                    this._MinsideReadonlyUserInfo = value;
                    this.SendPropertyChanged("MinsideReadonlyUserInfo");
                    this.OnMinsideReadonlyUserInfoChanged();
                }
            }
        }

        /// <summary>
        /// Fifth Minside Bit flag, nullable like the rest.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_MinsideReadonlyCallLimit", DbType = "Bit")]
        [global::System.Runtime.Serialization.DataMemberAttribute(Order = 25)]
        public System.Nullable<bool> MinsideReadonlyCallLimit
        {
            get
            {
                return this._MinsideReadonlyCallLimit;
            }
            set
            {
                if ((this._MinsideReadonlyCallLimit != value))
                {
                    this.OnMinsideReadonlyCallLimitChanging(value);
                    this.SendPropertyChanging();
                    this._MinsideReadonlyCallLimit = value;
                    this.SendPropertyChanged("MinsideReadonlyCallLimit");
                    this.OnMinsideReadonlyCallLimitChanged();
                }
            }
        }

        /// <summary>
        /// Last of the six Readonly flags; the related add-ons flag further down uses a different
        /// casing.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_MinsideReadonlySpeedStop", DbType = "Bit")]
        [global::System.Runtime.Serialization.DataMemberAttribute(Order = 26)]
        public System.Nullable<bool> MinsideReadonlySpeedStop
        {
            get
            {
                return this._MinsideReadonlySpeedStop;
            }
            set
            {
                if ((this._MinsideReadonlySpeedStop != value))
                {
                    this.OnMinsideReadonlySpeedStopChanging(value);
                    this.SendPropertyChanging();
                    this._MinsideReadonlySpeedStop = value;
                    this.SendPropertyChanged("MinsideReadonlySpeedStop");
                    this.OnMinsideReadonlySpeedStopChanged();
                }
            }
        }

        /// <summary>
        /// Nullable Bit column; this class does not read it anywhere, it only stores and reports
        /// changes.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_LeasingUseCostPrice", DbType = "Bit")]
        [global::System.Runtime.Serialization.DataMemberAttribute(Order = 27)]
        public System.Nullable<bool> LeasingUseCostPrice
        {
            get
            {
                return this._LeasingUseCostPrice;
            }
            set
            {
                if ((this._LeasingUseCostPrice != value))
                {
                    this.OnLeasingUseCostPriceChanging(value);
                    this.SendPropertyChanging();
                    this._LeasingUseCostPrice = value;
                    this.SendPropertyChanged("LeasingUseCostPrice");
                    this.OnLeasingUseCostPriceChanged();
                }
            }
        }

        /// <summary>
        /// Nullable Int with no association here; assigning it has no effect beyond this entity's
        /// own field and events.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_MobileDiscountRateProductGroupID", DbType = "Int")]
        [global::System.Runtime.Serialization.DataMemberAttribute(Order = 28)]
        public System.Nullable<int> MobileDiscountRateProductGroupID
        {
            get
            {
                return this._MobileDiscountRateProductGroupID;
            }
            set
            {
                if ((this._MobileDiscountRateProductGroupID != value))
                {
                    this.OnMobileDiscountRateProductGroupIDChanging(value);
                    this.SendPropertyChanging();
                    this._MobileDiscountRateProductGroupID = value;
                    this.SendPropertyChanged("MobileDiscountRateProductGroupID");
                    this.OnMobileDiscountRateProductGroupIDChanged();
                }
            }
        }

        /// <summary>
        /// VarChar(50): held as text rather than a number, so its content is not parsed or checked
        /// here.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_DefaultEconomicPaymentTerm", DbType = "VarChar(50)")]
        [global::System.Runtime.Serialization.DataMemberAttribute(Order = 29)]
        public string DefaultEconomicPaymentTerm
        {
            get
            {
                return this._DefaultEconomicPaymentTerm;
            }
            set
            {
                if ((this._DefaultEconomicPaymentTerm != value))
                {
                    this.OnDefaultEconomicPaymentTermChanging(value);
                    this.SendPropertyChanging();
                    this._DefaultEconomicPaymentTerm = value;
                    this.SendPropertyChanged("DefaultEconomicPaymentTerm");
                    this.OnDefaultEconomicPaymentTermChanged();
                }
            }
        }

        /// <summary>
        /// VarChar(50) nullable text; its hooks are OnGebyrProductNameChanging and
        /// OnGebyrProductNameChanged.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_GebyrProductName", DbType = "VarChar(50)")]
        [global::System.Runtime.Serialization.DataMemberAttribute(Order = 30)]
        public string GebyrProductName
        {
            get
            {
                return this._GebyrProductName;
            }
            set
            {
                if ((this._GebyrProductName != value))
                {
                    this.OnGebyrProductNameChanging(value);
                    this.SendPropertyChanging();
                    this._GebyrProductName = value;
                    this.SendPropertyChanged("GebyrProductName");
                    this.OnGebyrProductNameChanged();
                }
            }
        }

        /// <summary>
        /// Float column mapped to double?, which stores binary floating point; a value such as 0.1
        /// is not held exactly, unlike the Decimal(18,2) columns.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_GebyrAmount", DbType = "Float")]
        [global::System.Runtime.Serialization.DataMemberAttribute(Order = 31)]
        public System.Nullable<double> GebyrAmount
        {
            get
            {
                return this._GebyrAmount;
            }
            set
            {
                // For double, NaN != NaN is true, so assigning NaN while NaN is stored runs the
                // events and hooks again on every assignment.
                if ((this._GebyrAmount != value))
                {
                    this.OnGebyrAmountChanging(value);
                    this.SendPropertyChanging();
                    this._GebyrAmount = value;
                    this.SendPropertyChanged("GebyrAmount");
                    this.OnGebyrAmountChanged();
                }
            }
        }

        /// <summary>
        /// Nullable Int, separate from the DebitorGroup column further down; each has its own
        /// storage and hooks.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_GebyrDebitorGroup", DbType = "Int")]
        [global::System.Runtime.Serialization.DataMemberAttribute(Order = 32)]
        public System.Nullable<int> GebyrDebitorGroup
        {
            get
            {
                return this._GebyrDebitorGroup;
            }
            set
            {
                if ((this._GebyrDebitorGroup != value))
                {
                    this.OnGebyrDebitorGroupChanging(value);
                    this.SendPropertyChanging();
                    this._GebyrDebitorGroup = value;
                    this.SendPropertyChanged("GebyrDebitorGroup");
                    this.OnGebyrDebitorGroupChanged();
                }
            }
        }

        /// <summary>
        /// VarChar(50) text; the setter does not restrict it to any set of values.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_EconomicsCurrency", DbType = "VarChar(50)")]
        [global::System.Runtime.Serialization.DataMemberAttribute(Order = 33)]
        public string EconomicsCurrency
        {
            get
            {
                return this._EconomicsCurrency;
            }
            set
            {
                if ((this._EconomicsCurrency != value))
                {
                    this.OnEconomicsCurrencyChanging(value);
                    this.SendPropertyChanging();
                    this._EconomicsCurrency = value;
                    this.SendPropertyChanged("EconomicsCurrency");
                    this.OnEconomicsCurrencyChanged();
                }
            }
        }

        /// <summary>
        /// Nullable Int with the standard guarded setter; distinct from GebyrDebitorGroup.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_DebitorGroup", DbType = "Int")]
        [global::System.Runtime.Serialization.DataMemberAttribute(Order = 34)]
        public System.Nullable<int> DebitorGroup
        {
            get
            {
                return this._DebitorGroup;
            }
            set
            {
                if ((this._DebitorGroup != value))
                {
                    this.OnDebitorGroupChanging(value);
                    this.SendPropertyChanging();
                    this._DebitorGroup = value;
                    this.SendPropertyChanged("DebitorGroup");
                    this.OnDebitorGroupChanged();
                }
            }
        }

        /// <summary>
        /// Decimal(18,2) like Costrate, so it also keeps two fractional digits in the database;
        /// unlike Costrate, its hooks use the same casing as the property.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_HardwareCostrate", DbType = "Decimal(18,2)")]
        [global::System.Runtime.Serialization.DataMemberAttribute(Order = 35)]
        public System.Nullable<decimal> HardwareCostrate
        {
            get
            {
                return this._HardwareCostrate;
            }
            set
            {
                if ((this._HardwareCostrate != value))
                {
                    this.OnHardwareCostrateChanging(value);
                    this.SendPropertyChanging();
                    this._HardwareCostrate = value;
                    this.SendPropertyChanged("HardwareCostrate");
                    this.OnHardwareCostrateChanged();
                }
            }
        }

        /// <summary>
        /// Nullable Bit; the lowercase property name is also the string passed to PropertyChanged.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_showZeroCostOrderLines", DbType = "Bit")]
        [global::System.Runtime.Serialization.DataMemberAttribute(Order = 36)]
        public System.Nullable<bool> showZeroCostOrderLines
        {
            get
            {
                return this._showZeroCostOrderLines;
            }
            set
            {
                if ((this._showZeroCostOrderLines != value))
                {
                    this.OnshowZeroCostOrderLinesChanging(value);
                    this.SendPropertyChanging();
                    this._showZeroCostOrderLines = value;
                    this.SendPropertyChanged("showZeroCostOrderLines");
                    this.OnshowZeroCostOrderLinesChanged();
                }
            }
        }

        /// <summary>
        /// First of three Decimal(18,2) columns with the ExtensionFeeDefault_ prefix; each stores
        /// two fractional digits in the database and none has a range check here, so negatives are
        /// accepted.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_ExtensionFeeDefault_Extension", DbType = "Decimal(18,2)")]
        [global::System.Runtime.Serialization.DataMemberAttribute(Order = 37)]
        public System.Nullable<decimal> ExtensionFeeDefault_Extension
        {
            get
            {
                return this._ExtensionFeeDefault_Extension;
            }
            set
            {
                // As with Costrate, 5.0 and 5.00 compare equal, so switching between them raises
                // nothing.
                if ((this._ExtensionFeeDefault_Extension != value))
                {
                    this.OnExtensionFeeDefault_ExtensionChanging(value);
                    this.SendPropertyChanging();
                    this._ExtensionFeeDefault_Extension = value;
                    this.SendPropertyChanged("ExtensionFeeDefault_Extension");
                    this.OnExtensionFeeDefault_ExtensionChanged();
                }
            }
        }

        /// <summary>
        /// Second ExtensionFeeDefault_ decimal; independent storage and hooks.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_ExtensionFeeDefault_DDI", DbType = "Decimal(18,2)")]
        [global::System.Runtime.Serialization.DataMemberAttribute(Order = 38)]
        public System.Nullable<decimal> ExtensionFeeDefault_DDI
        {
            get
            {
                return this._ExtensionFeeDefault_DDI;
            }
            set
            {
                if ((this._ExtensionFeeDefault_DDI != value))
                {
                    this.OnExtensionFeeDefault_DDIChanging(value);
                    this.SendPropertyChanging();
                    this._ExtensionFeeDefault_DDI = value;
                    this.SendPropertyChanged("ExtensionFeeDefault_DDI");
                    this.OnExtensionFeeDefault_DDIChanged();
                }
            }
        }

        /// <summary>
        /// Third ExtensionFeeDefault_ decimal, nullable like the other two.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_ExtensionFeeDefault_Fax", DbType = "Decimal(18,2)")]
        [global::System.Runtime.Serialization.DataMemberAttribute(Order = 39)]
        public System.Nullable<decimal> ExtensionFeeDefault_Fax
        {
            get
            {
                return this._ExtensionFeeDefault_Fax;
            }
            set
            {
                if ((this._ExtensionFeeDefault_Fax != value))
                {
                    this.OnExtensionFeeDefault_FaxChanging(value);
                    this.SendPropertyChanging();
                    this._ExtensionFeeDefault_Fax = value;
                    this.SendPropertyChanged("ExtensionFeeDefault_Fax");
                    this.OnExtensionFeeDefault_FaxChanged();
                }
            }
        }

        /// <summary>
        /// Nullable Bit; the lowercase is prefix is kept in the property, change-notice and hook
        /// names.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_isUpDownGradeActive", DbType = "Bit")]
        [global::System.Runtime.Serialization.DataMemberAttribute(Order = 40)]
        public System.Nullable<bool> isUpDownGradeActive
        {
            get
            {
                return this._isUpDownGradeActive;
            }
            set
            {
                if ((this._isUpDownGradeActive != value))
                {
                    this.OnisUpDownGradeActiveChanging(value);
                    this.SendPropertyChanging();
                    this._isUpDownGradeActive = value;
                    this.SendPropertyChanged("isUpDownGradeActive");
                    this.OnisUpDownGradeActiveChanged();
                }
            }
        }

        /// <summary>
        /// Note the capital O in ReadOnly, unlike the six Readonly flags above; the property,
        /// change-notice string and hook names all follow this casing.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_MinsideReadOnlySubscriptionAddOns", DbType = "Bit")]
        [global::System.Runtime.Serialization.DataMemberAttribute(Order = 41)]
        public System.Nullable<bool> MinsideReadOnlySubscriptionAddOns
        {
            get
            {
                return this._MinsideReadOnlySubscriptionAddOns;
            }
            set
            {
                if ((this._MinsideReadOnlySubscriptionAddOns != value))
                {
                    this.OnMinsideReadOnlySubscriptionAddOnsChanging(value);
                    this.SendPropertyChanging();
                    this._MinsideReadOnlySubscriptionAddOns = value;
                    this.SendPropertyChanged("MinsideReadOnlySubscriptionAddOns");
                    this.OnMinsideReadOnlySubscriptionAddOnsChanged();
                }
            }
        }

        /// <summary>
        /// Nullable Bit, with null kept as a distinct third state.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_MinsideUsesProfiles", DbType = "Bit")]
        [global::System.Runtime.Serialization.DataMemberAttribute(Order = 42)]
        public System.Nullable<bool> MinsideUsesProfiles
        {
            get
            {
                return this._MinsideUsesProfiles;
            }
            set
            {
                if ((this._MinsideUsesProfiles != value))
                {
                    this.OnMinsideUsesProfilesChanging(value);
                    this.SendPropertyChanging();
                    this._MinsideUsesProfiles = value;
                    this.SendPropertyChanged("MinsideUsesProfiles");
                    this.OnMinsideUsesProfilesChanged();
                }
            }
        }

        /// <summary>
        /// Nullable Bit; the standard guarded setter applies.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_MinsideShowInvoiceMenu", DbType = "Bit")]
        [global::System.Runtime.Serialization.DataMemberAttribute(Order = 43)]
        public System.Nullable<bool> MinsideShowInvoiceMenu
        {
            get
            {
                return this._MinsideShowInvoiceMenu;
            }
            set
            {
                if ((this._MinsideShowInvoiceMenu != value))
                {
                    this.OnMinsideShowInvoiceMenuChanging(value);
                    this.SendPropertyChanging();
                    this._MinsideShowInvoiceMenu = value;
                    this.SendPropertyChanged("MinsideShowInvoiceMenu");
                    this.OnMinsideShowInvoiceMenuChanged();
                }
            }
        }

        /// <summary>
        /// VarChar(50) text; it is stored as given and not checked against any installed fonts.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_DefaultFont", DbType = "VarChar(50)")]
        [global::System.Runtime.Serialization.DataMemberAttribute(Order = 44)]
        public string DefaultFont
        {
            get
            {
                return this._DefaultFont;
            }
            set
            {
                if ((this._DefaultFont != value))
                {
                    this.OnDefaultFontChanging(value);
                    this.SendPropertyChanging();
                    this._DefaultFont = value;
                    this.SendPropertyChanged("DefaultFont");
                    this.OnDefaultFontChanged();
                }
            }
        }

        /// <summary>
        /// Nullable Int with no bounds check, so 0 and negative sizes are accepted.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_DefaultFontSize", DbType = "Int")]
        [global::System.Runtime.Serialization.DataMemberAttribute(Order = 45)]
        public System.Nullable<int> DefaultFontSize
        {
            get
            {
                return this._DefaultFontSize;
            }
            set
            {
                if ((this._DefaultFontSize != value))
                {
                    this.OnDefaultFontSizeChanging(value);
                    this.SendPropertyChanging();
                    this._DefaultFontSize = value;
                    this.SendPropertyChanged("DefaultFontSize");
                    this.OnDefaultFontSizeChanged();
                }
            }
        }

        /// <summary>
        /// Nullable Int with no association declared in this class.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_GoldNumberCompanyID", DbType = "Int")]
        [global::System.Runtime.Serialization.DataMemberAttribute(Order = 46)]
        public System.Nullable<int> GoldNumberCompanyID
        {
            get
            {
                return this._GoldNumberCompanyID;
            }
            set
            {
                if ((this._GoldNumberCompanyID != value))
                {
                    this.OnGoldNumberCompanyIDChanging(value);
                    this.SendPropertyChanging();
                    this._GoldNumberCompanyID = value;
                    this.SendPropertyChanged("GoldNumberCompanyID");
                    this.OnGoldNumberCompanyIDChanged();
                }
            }
        }

        /// <summary>
        /// Nullable Int; separate from PortingTaskGroupID at the end of the column list.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_PortingEmployeeID", DbType = "Int")]
        [global::System.Runtime.Serialization.DataMemberAttribute(Order = 47)]
        public System.Nullable<int> PortingEmployeeID
        {
            get
            {
                return this._PortingEmployeeID;
            }
            set
            {
                if ((this._PortingEmployeeID != value))
                {
                    this.OnPortingEmployeeIDChanging(value);
                    this.SendPropertyChanging();
                    this._PortingEmployeeID = value;
                    this.SendPropertyChanged("PortingEmployeeID");
                    this.OnPortingEmployeeIDChanged();
                }
            }
        }

        /// <summary>
        /// Nullable Bit; like the other flags, null is not treated as false by this class.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_HideInProductEditor", DbType = "Bit")]
        [global::System.Runtime.Serialization.DataMemberAttribute(Order = 48)]
        public System.Nullable<bool> HideInProductEditor
        {
            get
            {
                return this._HideInProductEditor;
            }
            set
            {
                if ((this._HideInProductEditor != value))
                {
                    this.OnHideInProductEditorChanging(value);
                    this.SendPropertyChanging();
                    this._HideInProductEditor = value;
                    this.SendPropertyChanged("HideInProductEditor");
                    this.OnHideInProductEditorChanged();
                }
            }
        }

        /// <summary>
        /// Property name ends in Id with a lowercase d, and the hook and change-notice names follow
        /// that casing.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_OchOperatorUserId", DbType = "Int")]
        [global::System.Runtime.Serialization.DataMemberAttribute(Order = 49)]
        public System.Nullable<int> OchOperatorUserId
        {
            get
            {
                return this._OchOperatorUserId;
            }
            set
            {
                if ((this._OchOperatorUserId != value))
                {
                    this.OnOchOperatorUserIdChanging(value);
                    this.SendPropertyChanging();
                    this._OchOperatorUserId = value;
                    this.SendPropertyChanged("OchOperatorUserId");
                    this.OnOchOperatorUserIdChanged();
                }
            }
        }

        /// <summary>
        /// Nullable Int with no range check; any int value, including 0 or negatives, is stored.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_OchNumberRetentionPeriodMonths", DbType = "Int")]
        [global::System.Runtime.Serialization.DataMemberAttribute(Order = 50)]
        public System.Nullable<int> OchNumberRetentionPeriodMonths
        {
            get
            {
                return this._OchNumberRetentionPeriodMonths;
            }
            set
            {
                if ((this._OchNumberRetentionPeriodMonths != value))
                {
                    this.OnOchNumberRetentionPeriodMonthsChanging(value);
                    this.SendPropertyChanging();
                    this._OchNumberRetentionPeriodMonths = value;
                    this.SendPropertyChanged("OchNumberRetentionPeriodMonths");
                    this.OnOchNumberRetentionPeriodMonthsChanged();
                }
            }
        }

        /// <summary>
        /// Last column (Order 51); the two association properties that follow take Orders 52 and
        /// 53.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_PortingTaskGroupID", DbType = "Int")]
        [global::System.Runtime.Serialization.DataMemberAttribute(Order = 51)]
        public System.Nullable<int> PortingTaskGroupID
        {
            get
            {
                return this._PortingTaskGroupID;
            }
            set
            {
                if ((this._PortingTaskGroupID != value))
                {
                    this.OnPortingTaskGroupIDChanging(value);
                    this.SendPropertyChanging();
                    this._PortingTaskGroupID = value;
                    this.SendPropertyChanged("PortingTaskGroupID");
                    this.OnPortingTaskGroupIDChanged();
                }
            }
        }

        /// <summary>
        /// One-to-many link to child rows whose OperatorId equals this row's ID.
        /// EmitDefaultValue=false means a null from the getter during serialization is left out of
        /// the output rather than written as an empty element.
        /// </summary>
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name = "WLOperator_jalvoTraColumnFormatting", Storage = "_jalvoTraColumnFormattings", ThisKey = "ID", OtherKey = "OperatorId")]
        [global::System.Runtime.Serialization.DataMemberAttribute(Order = 52, EmitDefaultValue = false)]
        public EntitySet<jalvoTraColumnFormatting> jalvoTraColumnFormattings
        {
            get
            {
                // While serializing, a set that was never loaded or assigned yields null instead
                // of the EntitySet, so the serializer does not enumerate it and trigger a deferred
                // database load; outside serialization the live set is returned.
                if ((this.serializing && (this._jalvoTraColumnFormattings.HasLoadedOrAssignedValues == false)))
                {
                    return null;
                }
                return this._jalvoTraColumnFormattings;
            }
            set
            {
                // Assign replaces the set's contents with the given entities instead of replacing
                // the EntitySet object, so the callbacks bound in Initialize keep applying to the
                // new members.
                this._jalvoTraColumnFormattings.Assign(value);
            }
        }

        /// <summary>
        /// Same one-to-many pattern, matching child rows on their WLOperatorID column against this
        /// row's ID; Order 53 makes it the last serialized member.
        /// </summary>
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name = "WLOperator_WLOperator_ERPMenus", Storage = "_WLOperator_ERPMenus", ThisKey = "ID", OtherKey = "WLOperatorID")]
        [global::System.Runtime.Serialization.DataMemberAttribute(Order = 53, EmitDefaultValue = false)]
        public EntitySet<WLOperator_ERPMenus> WLOperator_ERPMenus
        {
            get
            {
                // Same serialization guard as the other set, so an unloaded menu set is omitted
                // rather than loaded.
                if ((this.serializing && (this._WLOperator_ERPMenus.HasLoadedOrAssignedValues == false)))
                {
                    return null;
                }
                return this._WLOperator_ERPMenus;
            }
            set
            {
                // Replaces contents through Assign, leaving the EntitySet object and its attach
                // and detach callbacks in place.
                this._WLOperator_ERPMenus.Assign(value);
            }
        }

        /// <summary>
        /// INotifyPropertyChanging event; LINQ to SQL uses it to note the first edit of a tracked
        /// entity.
        /// </summary>
        public event PropertyChangingEventHandler PropertyChanging;

        /// <summary>
        /// INotifyPropertyChanged event, raised after each stored change with the property name.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Called by every column setter and by all four attach and detach callbacks; it always
        /// sends the shared empty-name arguments, never a property name.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            // Raising is skipped when nothing has subscribed, so the shared arguments are only
            // passed when a handler is present.
            if ((this.PropertyChanging != null))
            {
                this.PropertyChanging(this, emptyChangingEventArgs);
            }
        }

        /// <summary>
        /// Unlike SendPropertyChanging, this allocates new arguments carrying the property name, so
        /// listeners can tell which column changed.
        /// </summary>
        protected virtual void SendPropertyChanged(String propertyName)
        {
            if ((this.PropertyChanged != null))
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Runs when an entity is added to the jalvoTraColumnFormattings set. PropertyChanging is
        /// raised first so a tracking context sees this operator as modified, then the child's
        /// WLOperator property is set to this instance.
        /// </summary>
        private void attach_jalvoTraColumnFormattings(jalvoTraColumnFormatting entity)
        {
            this.SendPropertyChanging();
            entity.WLOperator = this;
        }
        
        /// <summary>
        /// Runs when an entity leaves the jalvoTraColumnFormattings set; after the same
        /// PropertyChanging notice, the child's WLOperator property is set to null.
        /// </summary>
        private void detach_jalvoTraColumnFormattings(jalvoTraColumnFormatting entity)
        {
            this.SendPropertyChanging();
            entity.WLOperator = null;
        }

        /// <summary>
        /// Add callback for the WLOperator_ERPMenus set; same order as the other attach: notice
        /// first, then the child's WLOperator property is set to this instance.
        /// </summary>
        private void attach_WLOperator_ERPMenus(WLOperator_ERPMenus entity)
        {
            this.SendPropertyChanging();
            entity.WLOperator = this;
        }
        
        /// <summary>
        /// Remove callback for the WLOperator_ERPMenus set; raises the notice and then sets the
        /// child's WLOperator property to null.
        /// </summary>
        private void detach_WLOperator_ERPMenus(WLOperator_ERPMenus entity)
        {
            this.SendPropertyChanging();
            entity.WLOperator = null;
        }

        /// <summary>
        /// Shared setup for the constructor and OnDeserializing: creates both EntitySets with their
        /// callbacks, then calls OnCreated. Running it again on a live instance would replace both
        /// sets with empty ones and drop any children they held.
        /// </summary>
        private void Initialize()
        {
            // The callbacks are delegates bound to this instance's private methods, so each set
            // reports adds and removes back to the operator that created it.
            this._jalvoTraColumnFormattings = new EntitySet<jalvoTraColumnFormatting>(new Action<jalvoTraColumnFormatting>(this.attach_jalvoTraColumnFormattings), new Action<jalvoTraColumnFormatting>(this.detach_jalvoTraColumnFormattings));
            this._WLOperator_ERPMenus = new EntitySet<WLOperator_ERPMenus>(new Action<WLOperator_ERPMenus>(this.attach_WLOperator_ERPMenus), new Action<WLOperator_ERPMenus>(this.detach_WLOperator_ERPMenus));

            // Called last, so an OnCreated implementation can use both sets.
            OnCreated();
        }

        /// <summary>
        /// DataContractSerializer calls this before filling members and does not run the
        /// constructor; without it the EntitySet fields would be null, and the association setters,
        /// which call Assign on them, would throw when serialized child data is read back.
        /// </summary>
        [global::System.Runtime.Serialization.OnDeserializingAttribute()]
        [global::System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
        public void OnDeserializing(StreamingContext context)
        {
            this.Initialize();
        }

        [global::System.Runtime.Serialization.OnSerializingAttribute()]
        [global::System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
        public void OnSerializing(StreamingContext context)
        {
            // Set before any member is written, so the EntitySet getters can hide sets that were
            // never loaded or assigned.
            this.serializing = true;
        }

        [global::System.Runtime.Serialization.OnSerializedAttribute()]
        [global::System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
        public void OnSerialized(StreamingContext context)
        {
            // Cleared after serialization completes, so later reads of the association properties
            // return the live sets again.
            this.serializing = false;
        }
    }
}
