/*
 * Maps one row of the dbo.MobileNumbers table to a LINQ to SQL entity that also serves as a WCF
 * data contract. Each column is held in a private backing field named by the Storage argument.
 * Each column property's setter runs the same sequence: compare, partial Changing hook,
 * PropertyChanging, assign, PropertyChanged, partial Changed hook. That order lets a change
 * tracker listening to PropertyChanging record the old value before it is overwritten. Child
 * SIPExtension rows live in an EntitySet whose attach and detach callbacks keep each child's
 * back-reference in step. Initialize builds that set on both the construction and deserialization
 * paths, and the serializing flag stops the collection getter from loading rows while the object
 * is being written out.
 */
namespace WebOrderDB
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;
  using System.Runtime.Serialization;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.MobileNumbers")]
  [DataContract]
  public partial class MobileNumber: INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// Holds the identity key. It stays 0 on a new instance until the database assigns a value
		/// on insert and AutoSync copies it back here.
		/// </summary>
		private int _ID;
		
		/// <summary>
		/// Because every column names its field through Storage, LINQ to SQL writes these fields
		/// directly when it materializes a row. Loading therefore skips the setters, their partial
		/// hooks and both change events.
		/// </summary>
		private int _Company;
		
		private string _Mobile;
		
		private int _Extension;
		
		private string _Name;
		
		private System.Nullable<int> _EmployeeID;
		
		private string _InvoiceText;
		
		private int _AbbType;
		
		private System.Nullable<bool> _isDataOnly;
		
		/// <summary>
		/// Not nullable, so a new instance starts at DateTime.MinValue rather than null. That value
		/// is what the Date NOT NULL column receives unless PortDate is set first.
		/// </summary>
		private System.DateTime _PortDate;
		
		private System.Nullable<bool> _PortdateConfirmed;

		private string _StreetName;
		
		private string _Housenumber;
		
		private string _PostalCode;
		
		private string _DistrictName;
		
		private string _EmailAddress;
		
		private string _UserEmail;
		
		private string _ICC;
		
		private string _DonorICC;
		
		private System.Nullable<bool> _PrivatePerson;
		
		private string _StreetCode;
		
		private string _MunicipalityCode;

		/// <summary>
		/// Plain bool fields start false, so an unset flag is stored as 0 in its Bit NOT NULL
		/// column instead of being rejected.
		/// </summary>
		private bool _F2M;

		private bool _Dobbeltkort;
		
		/// <summary>
		/// Nullable, unlike the Dobbeltkort flag itself, so the date can be absent whether the flag
		/// is true or false.
		/// </summary>
		private System.Nullable<System.DateTime> _DobbeltkortOprettet;

		private string _PIN1;
		
		private string _PUK1;
		
		private string _PIN2;
		
		private string _PUK2;
		
		private string _ICCDobbeltkort;
		
		private string _MSISDNDobbeltkort;
		
		private string _PIN1D;
		
		private string _PIN2D;
		
		private string _PUK1D;
		
		private string _PUK2D;
		
		private System.Nullable<bool> _Mobilsvar;
		
		private System.Nullable<bool> _OverAnummer;
		
		private System.Nullable<bool> _BankePaa;
		
		private System.Nullable<bool> _TaleRoaming;
		
		private System.Nullable<bool> _DataRoaming;

		private bool _Spær331;
		
		private bool _Spær332;
		
		private bool _Spær351;
		
		private System.Nullable<bool> _ListedNumber;
		
		private System.Nullable<bool> _RingDual;
		
		private System.Nullable<bool> _APN;
		
		private string _IPNumber;
		
		private string _HighSpeedNumber;
		
		private string _CID;
		
		private string _GotoExtension;
		
		private string _BusyExtension;
		
		private string _DNDExtension;
		
		private string _UnavailExtension;
		
		private int _InvoiceCompanyID;
		
		private System.Nullable<System.DateTime> _InvoiceDate;
		
		private System.Nullable<System.DateTime> _ExportTransDate;
		
		private System.Nullable<System.DateTime> _ExportConfirmedDate;
		
		private string _ExportOperator;
		
		private System.Nullable<System.DateTime> _Closed;
		
		private string _NewSIM;

		/// <summary>
		/// Starts null on a new instance. Its column is DateTime rather than Date, so the time of
		/// day is kept as well.
		/// </summary>
		private System.Nullable<System.DateTime> _Created;
		
		private System.Nullable<System.DateTime> _LastEdit;
		
		private string _LastEditUser;
		
		private System.Nullable<bool> _NoShow;
		
		/// <summary>
		/// Created in Initialize rather than by a field initializer, so it is rebuilt on the
		/// constructor path and on the deserialization path alike.
		/// </summary>
		private EntitySet<SIPExtension> _SIPExtensions;
		
		/// <summary>
		/// True only between OnSerializing and OnSerialized for this instance. While it is true,
		/// the SIPExtensions getter returns null for a set that has neither been loaded nor
		/// assigned.
		/// </summary>
		private bool serializing;
		
    #region Extensibility Method Definitions
    /// <summary>
    /// A partial method with no implementing declaration in another part of the class is removed by
    /// the compiler, together with its call sites and their argument evaluation. Every hook call
    /// below therefore costs nothing unless it is implemented.
    /// </summary>
    partial void OnLoaded();
    /// <summary>
    /// Receives the ChangeAction of a pending insert, update or delete. No code in this class calls
    /// it or OnLoaded.
    /// </summary>
    partial void OnValidate(global::System.Data.Linq.ChangeAction action);
    /// <summary>
    /// Called from Initialize, so an implementation runs for a new instance and for one being
    /// deserialized. In the deserialization case it runs before any property has been assigned.
    /// </summary>
    partial void OnCreated();
    /// <summary>
    /// Each Changing hook sees the incoming value while the field still holds the old one. An
    /// exception thrown from it leaves the setter before any event fires or the field changes.
    /// </summary>
    partial void OnIDChanging(int value);
    /// <summary>
    /// Each Changed hook runs after the field holds the new value and after PropertyChanged has
    /// been raised.
    /// </summary>
    partial void OnIDChanged();
    partial void OnCompanyChanging(int value);
    partial void OnCompanyChanged();
    partial void OnMobileChanging(string value);
    partial void OnMobileChanged();
    partial void OnExtensionChanging(int value);
    partial void OnExtensionChanged();
    partial void OnNameChanging(string value);
    partial void OnNameChanged();
    partial void OnEmployeeIDChanging(System.Nullable<int> value);
    partial void OnEmployeeIDChanged();
    partial void OnInvoiceTextChanging(string value);
    partial void OnInvoiceTextChanged();
    partial void OnAbbTypeChanging(int value);
    partial void OnAbbTypeChanged();
    partial void OnisDataOnlyChanging(System.Nullable<bool> value);
    partial void OnisDataOnlyChanged();
    partial void OnPortDateChanging(System.DateTime value);
    partial void OnPortDateChanged();
    partial void OnPortdateConfirmedChanging(System.Nullable<bool> value);
    partial void OnPortdateConfirmedChanged();
    partial void OnStreetNameChanging(string value);
    partial void OnStreetNameChanged();
    partial void OnHousenumberChanging(string value);
    partial void OnHousenumberChanged();
    partial void OnPostalCodeChanging(string value);
    partial void OnPostalCodeChanged();
    partial void OnDistrictNameChanging(string value);
    partial void OnDistrictNameChanged();
    partial void OnEmailAddressChanging(string value);
    partial void OnEmailAddressChanged();
    partial void OnUserEmailChanging(string value);
    partial void OnUserEmailChanged();
    partial void OnICCChanging(string value);
    partial void OnICCChanged();
    partial void OnDonorICCChanging(string value);
    partial void OnDonorICCChanged();
    partial void OnPrivatePersonChanging(System.Nullable<bool> value);
    partial void OnPrivatePersonChanged();
    partial void OnStreetCodeChanging(string value);
    partial void OnStreetCodeChanged();
    partial void OnMunicipalityCodeChanging(string value);
    partial void OnMunicipalityCodeChanged();
    partial void OnF2MChanging(bool value);
    partial void OnF2MChanged();
    partial void OnDobbeltkortChanging(bool value);
    partial void OnDobbeltkortChanged();
    partial void OnDobbeltkortOprettetChanging(System.Nullable<System.DateTime> value);
    partial void OnDobbeltkortOprettetChanged();
    partial void OnPIN1Changing(string value);
    partial void OnPIN1Changed();
    partial void OnPUK1Changing(string value);
    partial void OnPUK1Changed();
    partial void OnPIN2Changing(string value);
    partial void OnPIN2Changed();
    partial void OnPUK2Changing(string value);
    partial void OnPUK2Changed();
    partial void OnICCDobbeltkortChanging(string value);
    partial void OnICCDobbeltkortChanged();
    partial void OnMSISDNDobbeltkortChanging(string value);
    partial void OnMSISDNDobbeltkortChanged();
    partial void OnPIN1DChanging(string value);
    partial void OnPIN1DChanged();
    partial void OnPIN2DChanging(string value);
    partial void OnPIN2DChanged();
    partial void OnPUK1DChanging(string value);
    partial void OnPUK1DChanged();
    partial void OnPUK2DChanging(string value);
    partial void OnPUK2DChanged();
    partial void OnMobilsvarChanging(System.Nullable<bool> value);
    partial void OnMobilsvarChanged();
    partial void OnOverAnummerChanging(System.Nullable<bool> value);
    partial void OnOverAnummerChanged();
    partial void OnBankePaaChanging(System.Nullable<bool> value);
    partial void OnBankePaaChanged();
    partial void OnTaleRoamingChanging(System.Nullable<bool> value);
    partial void OnTaleRoamingChanged();
    partial void OnDataRoamingChanging(System.Nullable<bool> value);
    partial void OnDataRoamingChanged();
    partial void OnSpær331Changing(bool value);
    partial void OnSpær331Changed();
    partial void OnSpær332Changing(bool value);
    partial void OnSpær332Changed();
    partial void OnSpær351Changing(bool value);
    partial void OnSpær351Changed();
    partial void OnListedNumberChanging(System.Nullable<bool> value);
    partial void OnListedNumberChanged();
    partial void OnRingDualChanging(System.Nullable<bool> value);
    partial void OnRingDualChanged();
    partial void OnAPNChanging(System.Nullable<bool> value);
    partial void OnAPNChanged();
    partial void OnIPNumberChanging(string value);
    partial void OnIPNumberChanged();
    partial void OnHighSpeedNumberChanging(string value);
    partial void OnHighSpeedNumberChanged();
    partial void OnCIDChanging(string value);
    partial void OnCIDChanged();
    partial void OnGotoExtensionChanging(string value);
    partial void OnGotoExtensionChanged();
    partial void OnBusyExtensionChanging(string value);
    partial void OnBusyExtensionChanged();
    partial void OnDNDExtensionChanging(string value);
    partial void OnDNDExtensionChanged();
    partial void OnUnavailExtensionChanging(string value);
    partial void OnUnavailExtensionChanged();
    partial void OnInvoiceCompanyIDChanging(int value);
    partial void OnInvoiceCompanyIDChanged();
    partial void OnInvoiceDateChanging(System.Nullable<System.DateTime> value);
    partial void OnInvoiceDateChanged();
    partial void OnExportTransDateChanging(System.Nullable<System.DateTime> value);
    partial void OnExportTransDateChanged();
    partial void OnExportConfirmedDateChanging(System.Nullable<System.DateTime> value);
    partial void OnExportConfirmedDateChanged();
    partial void OnExportOperatorChanging(string value);
    partial void OnExportOperatorChanged();
    partial void OnClosedChanging(System.Nullable<System.DateTime> value);
    partial void OnClosedChanged();
    partial void OnNewSIMChanging(string value);
    partial void OnNewSIMChanged();
    partial void OnCreatedChanging(System.Nullable<System.DateTime> value);
    partial void OnCreatedChanged();
    partial void OnLastEditChanging(System.Nullable<System.DateTime> value);
    partial void OnLastEditChanged();
    partial void OnLastEditUserChanging(string value);
    partial void OnLastEditUserChanged();
    partial void OnNoShowChanging(System.Nullable<bool> value);
    partial void OnNoShowChanged();
    #endregion
		
		/// <summary>
		/// Only sets up the child collection and calls OnCreated. Every column field keeps its CLR
		/// default (0, false, null or DateTime.MinValue) until it is assigned.
		/// </summary>
		public MobileNumber()
		{
			this.Initialize();
		}
		
		/// <summary>
		/// IsDbGenerated with AutoSync.OnInsert makes LINQ to SQL leave this column out of the
		/// INSERT and read the generated identity back afterwards. As the primary key, it is also
		/// the value the SIPExtensions association matches child rows against.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ID", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
    [DataMember(Order = 1)]
    public int ID
    {
			get
			{
				return this._ID;
			}
			set
			{
				// An unchanged value short-circuits the whole setter. Assigning the current ID
				// again calls no hooks and raises no events.
				if ((this._ID != value))
				{
					this.OnIDChanging(value);
          // PropertyChanging goes out before the field is overwritten, so a tracker subscribed to
          // it can still read and keep the original value. Raising it after the assignment would
          // hand the tracker the new value as the original.
          this.SendPropertyChanging();
					this._ID = value;
          // PropertyChanged carries the property name, whereas PropertyChanging always sends the
          // shared args with an empty name.
          this.SendPropertyChanged("ID");
					this.OnIDChanged();
				}
			}
		}
		
		/// <summary>
		/// Int NOT NULL with no nullable wrapper, so a Company that was never set is stored as 0
		/// and cannot be told apart from an explicit 0.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Company", DbType="Int NOT NULL")]
    [DataMember(Order = 2)]
    public int Company
    {
			get
			{
				return this._Company;
			}
			set
			{
				if ((this._Company != value))
				{
					this.OnCompanyChanging(value);
          this.SendPropertyChanging();
					this._Company = value;
          this.SendPropertyChanged("Company");
					this.OnCompanyChanged();
				}
			}
		}
		
		/// <summary>
		/// CanBeNull=false mirrors the NOT NULL column, but a new instance still holds null here,
		/// so it must be set before the row is inserted. The setter does not enforce the
		/// 50-character width; a longer value is only refused by the database when changes are
		/// submitted.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Mobile", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
    [DataMember(Order = 3)]
    public string Mobile
    {
			get
			{
				return this._Mobile;
			}
			set
			{
				// String inequality compares contents ordinally. Assigning an equal string held in
				// another instance raises nothing, while "ab" to "AB" counts as a change and fires
				// both events.
				if ((this._Mobile != value))
				{
					this.OnMobileChanging(value);
          this.SendPropertyChanging();
					this._Mobile = value;
          this.SendPropertyChanged("Mobile");
					this.OnMobileChanged();
				}
			}
		}
		
		/// <summary>
		/// Int NOT NULL. The text columns GotoExtension, BusyExtension, DNDExtension and
		/// UnavailExtension are separate from this number.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Extension", DbType="Int NOT NULL")]
    [DataMember(Order = 4)]
    public int Extension
    {
			get
			{
				return this._Extension;
			}
			set
			{
				if ((this._Extension != value))
				{
					this.OnExtensionChanging(value);
          this.SendPropertyChanging();
					this._Extension = value;
          this.SendPropertyChanged("Extension");
					this.OnExtensionChanged();
				}
			}
		}
		
		/// <summary>
		/// VarChar(100), twice the width of most text columns here. Like Mobile, it is NOT NULL yet
		/// starts null on a new instance.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Name", DbType="VarChar(100) NOT NULL", CanBeNull=false)]
    [DataMember(Order = 5)]
    public string Name
    {
			get
			{
				return this._Name;
			}
			set
			{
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
		/// The column allows NULL, so null here is written as SQL NULL rather than 0.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EmployeeID", DbType="Int")]
    [DataMember(Order = 6)]
    public System.Nullable<int> EmployeeID
    {
			get
			{
				return this._EmployeeID;
			}
			set
			{
				// With Nullable values, null compared with null counts as equal and null compared
				// with a number counts as different. Clearing EmployeeID from 5 to null therefore
				// runs the hooks and raises the events.
				if ((this._EmployeeID != value))
				{
					this.OnEmployeeIDChanging(value);
          this.SendPropertyChanging();
					this._EmployeeID = value;
          this.SendPropertyChanged("EmployeeID");
					this.OnEmployeeIDChanged();
				}
			}
		}
		
		/// <summary>
		/// Nullable VarChar(100), so unlike Name it may stay null on insert.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_InvoiceText", DbType="VarChar(100)")]
    [DataMember(Order = 7)]
    public string InvoiceText
    {
			get
			{
				return this._InvoiceText;
			}
			set
			{
				if ((this._InvoiceText != value))
				{
					this.OnInvoiceTextChanging(value);
          this.SendPropertyChanging();
					this._InvoiceText = value;
          this.SendPropertyChanged("InvoiceText");
					this.OnInvoiceTextChanged();
				}
			}
		}
		
		/// <summary>
		/// Int NOT NULL, so a new instance writes 0 here unless it is set.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AbbType", DbType="Int NOT NULL")]
    [DataMember(Order = 8)]
    public int AbbType
    {
			get
			{
				return this._AbbType;
			}
			set
			{
				if ((this._AbbType != value))
				{
					this.OnAbbTypeChanging(value);
          this.SendPropertyChanging();
					this._AbbType = value;
          this.SendPropertyChanged("AbbType");
					this.OnAbbTypeChanged();
				}
			}
		}
		
		/// <summary>
		/// Holds three states: true, false and null. Because the field starts null, setting false
		/// on a fresh instance counts as a change and fires both events.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_isDataOnly", DbType="Bit")]
    [DataMember(Order = 9)]
    public System.Nullable<bool> isDataOnly
    {
			get
			{
				return this._isDataOnly;
			}
			set
			{
				if ((this._isDataOnly != value))
				{
					this.OnisDataOnlyChanging(value);
          this.SendPropertyChanging();
					this._isDataOnly = value;
          this.SendPropertyChanged("isDataOnly");
					this.OnisDataOnlyChanged();
				}
			}
		}
		
		/// <summary>
		/// The Date column keeps only the calendar day, so any time of day assigned here is dropped
		/// when the row is written and is absent after a reload.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PortDate", DbType="Date NOT NULL")]
    [DataMember(Order = 10)]
    public System.DateTime PortDate
    {
			get
			{
				return this._PortDate;
			}
			set
			{
				// DateTime inequality compares ticks. 10:00 and 10:01 on the same day therefore
				// count as a change here, even though the column would store the same date for
				// both.
				if ((this._PortDate != value))
				{
					this.OnPortDateChanging(value);
          this.SendPropertyChanging();
					this._PortDate = value;
          this.SendPropertyChanged("PortDate");
					this.OnPortDateChanged();
				}
			}
		}

    /// <summary>
    /// Nullable Bit, kept separately from PortDate. Confirming or unconfirming the date does not
    /// touch PortDate.
    /// </summary>
    [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PortdateConfirmed", DbType="Bit")]
    [DataMember(Order = 11)]
    public System.Nullable<bool> PortdateConfirmed
    {
			get
			{
				return this._PortdateConfirmed;
			}
			set
			{
				if ((this._PortdateConfirmed != value))
				{
					this.OnPortdateConfirmedChanging(value);
          this.SendPropertyChanging();
					this._PortdateConfirmed = value;
          this.SendPropertyChanged("PortdateConfirmed");
					this.OnPortdateConfirmedChanged();
				}
			}
		}
		
		/// <summary>
		/// DataContractSerializer writes members sorted by Order, so these numbers, not the
		/// declaration order, fix each element's position in the serialized form. The numbers only
		/// have to increase; they need not be consecutive.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_StreetName", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
    [DataMember(Order = 13)]
    public string StreetName
    {
			get
			{
				return this._StreetName;
			}
			set
			{
				if ((this._StreetName != value))
				{
					this.OnStreetNameChanging(value);
          this.SendPropertyChanging();
					this._StreetName = value;
          this.SendPropertyChanged("StreetName");
					this.OnStreetNameChanged();
				}
			}
		}
		
		/// <summary>
		/// Kept as text in a NOT NULL column, so values are not checked as numbers and may carry
		/// letters.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Housenumber", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
    [DataMember(Order = 14)]
    public string Housenumber
    {
			get
			{
				return this._Housenumber;
			}
			set
			{
				if ((this._Housenumber != value))
				{
					this.OnHousenumberChanging(value);
          this.SendPropertyChanging();
					this._Housenumber = value;
          this.SendPropertyChanged("Housenumber");
					this.OnHousenumberChanged();
				}
			}
		}
		
		/// <summary>
		/// Text rather than a number, so leading zeros survive. It is NOT NULL and starts null on a
		/// new instance.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PostalCode", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
    [DataMember(Order = 15)]
    public string PostalCode
    {
			get
			{
				return this._PostalCode;
			}
			set
			{
				if ((this._PostalCode != value))
				{
					this.OnPostalCodeChanging(value);
          this.SendPropertyChanging();
					this._PostalCode = value;
          this.SendPropertyChanged("PostalCode");
					this.OnPostalCodeChanged();
				}
			}
		}
		
		/// <summary>
		/// NOT NULL VarChar(50), like the other address parts above it, and it also starts null on
		/// a new instance.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DistrictName", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
    [DataMember(Order = 16)]
    public string DistrictName
    {
			get
			{
				return this._DistrictName;
			}
			set
			{
				if ((this._DistrictName != value))
				{
					this.OnDistrictNameChanging(value);
          this.SendPropertyChanging();
					this._DistrictName = value;
          this.SendPropertyChanged("DistrictName");
					this.OnDistrictNameChanged();
				}
			}
		}
		
		/// <summary>
		/// NOT NULL, and no format check happens here. Any string of up to 50 characters reaches
		/// the database unchanged.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EmailAddress", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
    [DataMember(Order = 17)]
    public string EmailAddress
    {
			get
			{
				return this._EmailAddress;
			}
			set
			{
				if ((this._EmailAddress != value))
				{
					this.OnEmailAddressChanging(value);
          this.SendPropertyChanging();
					this._EmailAddress = value;
          this.SendPropertyChanged("EmailAddress");
					this.OnEmailAddressChanged();
				}
			}
		}
		
		/// <summary>
		/// A separate NOT NULL column from EmailAddress, with the same 50-character width and no
		/// format check.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_UserEmail", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
    [DataMember(Order = 18)]
    public string UserEmail
    {
			get
			{
				return this._UserEmail;
			}
			set
			{
				if ((this._UserEmail != value))
				{
					this.OnUserEmailChanging(value);
          this.SendPropertyChanging();
					this._UserEmail = value;
          this.SendPropertyChanged("UserEmail");
					this.OnUserEmailChanged();
				}
			}
		}
		
		/// <summary>
		/// NOT NULL, so unlike DonorICC below, a row cannot be inserted while this is null.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ICC", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
    [DataMember(Order = 19)]
    public string ICC
    {
			get
			{
				return this._ICC;
			}
			set
			{
				if ((this._ICC != value))
				{
					this.OnICCChanging(value);
          this.SendPropertyChanging();
					this._ICC = value;
          this.SendPropertyChanged("ICC");
					this.OnICCChanged();
				}
			}
		}
		
		/// <summary>
		/// This column allows NULL, so it may stay unset.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DonorICC", DbType="VarChar(50)")]
    [DataMember(Order = 20)]
    public string DonorICC
    {
			get
			{
				return this._DonorICC;
			}
			set
			{
				if ((this._DonorICC != value))
				{
					this.OnDonorICCChanging(value);
          this.SendPropertyChanging();
					this._DonorICC = value;
          this.SendPropertyChanged("DonorICC");
					this.OnDonorICCChanged();
				}
			}
		}
		
		/// <summary>
		/// Nullable Bit, so null, false and true are three distinct stored states.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PrivatePerson", DbType="Bit")]
    [DataMember(Order = 21)]
    public System.Nullable<bool> PrivatePerson
    {
			get
			{
				return this._PrivatePerson;
			}
			set
			{
				if ((this._PrivatePerson != value))
				{
					this.OnPrivatePersonChanging(value);
          this.SendPropertyChanging();
					this._PrivatePerson = value;
          this.SendPropertyChanged("PrivatePerson");
					this.OnPrivatePersonChanged();
				}
			}
		}
		
		/// <summary>
		/// Nullable, unlike the address text columns above, so it may stay null on insert.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_StreetCode", DbType="VarChar(50)")]
    [DataMember(Order = 22)]
    public string StreetCode
    {
			get
			{
				return this._StreetCode;
			}
			set
			{
				if ((this._StreetCode != value))
				{
					this.OnStreetCodeChanging(value);
          this.SendPropertyChanging();
					this._StreetCode = value;
          this.SendPropertyChanged("StreetCode");
					this.OnStreetCodeChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MunicipalityCode", DbType="VarChar(50)")]
    [DataMember(Order = 23)]
    public string MunicipalityCode
    {
			get
			{
				return this._MunicipalityCode;
			}
			set
			{
				if ((this._MunicipalityCode != value))
				{
					this.OnMunicipalityCodeChanging(value);
          this.SendPropertyChanging();
					this._MunicipalityCode = value;
          this.SendPropertyChanged("MunicipalityCode");
					this.OnMunicipalityCodeChanged();
				}
			}
		}
		
		/// <summary>
		/// Bit NOT NULL mapped to a plain bool, so false and never-set are the same stored value.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_F2M", DbType="Bit NOT NULL")]
    [DataMember(Order = 27)]
    public bool F2M
    {
			get
			{
				return this._F2M;
			}
			set
			{
				if ((this._F2M != value))
				{
					this.OnF2MChanging(value);
          this.SendPropertyChanging();
					this._F2M = value;
          this.SendPropertyChanged("F2M");
					this.OnF2MChanged();
				}
			}
		}
		
		/// <summary>
		/// Plain bool, so it reads false until assigned. Its companion fields below are nullable or
		/// text and are not changed by this setter.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Dobbeltkort", DbType="Bit NOT NULL")]
    [DataMember(Order = 30)]
    public bool Dobbeltkort
    {
			get
			{
				return this._Dobbeltkort;
			}
			set
			{
				if ((this._Dobbeltkort != value))
				{
					this.OnDobbeltkortChanging(value);
          this.SendPropertyChanging();
					this._Dobbeltkort = value;
          this.SendPropertyChanged("Dobbeltkort");
					this.OnDobbeltkortChanged();
				}
			}
		}
		
		/// <summary>
		/// Date column, so only the day is stored. It stays null until assigned, even when
		/// Dobbeltkort is true.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DobbeltkortOprettet", DbType="Date")]
    [DataMember(Order = 31)]
    public System.Nullable<System.DateTime> DobbeltkortOprettet
    {
			get
			{
				return this._DobbeltkortOprettet;
			}
			set
			{
				if ((this._DobbeltkortOprettet != value))
				{
					this.OnDobbeltkortOprettetChanging(value);
          this.SendPropertyChanging();
					this._DobbeltkortOprettet = value;
          this.SendPropertyChanged("DobbeltkortOprettet");
					this.OnDobbeltkortOprettetChanged();
				}
			}
		}

    /// <summary>
    /// Stored as text, so leading zeros in the value are kept exactly as entered.
    /// </summary>
    [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PIN1", DbType="VarChar(50)")]
    [DataMember(Order = 32)]
    public string PIN1
    {
			get
			{
				return this._PIN1;
			}
			set
			{
				if ((this._PIN1 != value))
				{
					this.OnPIN1Changing(value);
          this.SendPropertyChanging();
					this._PIN1 = value;
          this.SendPropertyChanged("PIN1");
					this.OnPIN1Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PUK1", DbType="VarChar(50)")]
    [DataMember(Order = 33)]
    public string PUK1
    {
			get
			{
				return this._PUK1;
			}
			set
			{
				if ((this._PUK1 != value))
				{
					this.OnPUK1Changing(value);
          this.SendPropertyChanging();
					this._PUK1 = value;
          this.SendPropertyChanged("PUK1");
					this.OnPUK1Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PIN2", DbType="VarChar(50)")]
    [DataMember(Order = 34)]
    public string PIN2
    {
			get
			{
				return this._PIN2;
			}
			set
			{
				if ((this._PIN2 != value))
				{
					this.OnPIN2Changing(value);
          this.SendPropertyChanging();
					this._PIN2 = value;
          this.SendPropertyChanged("PIN2");
					this.OnPIN2Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PUK2", DbType="VarChar(50)")]
    [DataMember(Order = 35)]
    public string PUK2
    {
			get
			{
				return this._PUK2;
			}
			set
			{
				if ((this._PUK2 != value))
				{
					this.OnPUK2Changing(value);
          this.SendPropertyChanging();
					this._PUK2 = value;
          this.SendPropertyChanged("PUK2");
					this.OnPUK2Changed();
				}
			}
		}
		
		/// <summary>
		/// NOT NULL even though the Dobbeltkort flag is a separate bool. A row needs some value
		/// here whether or not that flag is set.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ICCDobbeltkort", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
    [DataMember(Order = 36)]
    public string ICCDobbeltkort
    {
			get
			{
				return this._ICCDobbeltkort;
			}
			set
			{
				if ((this._ICCDobbeltkort != value))
				{
					this.OnICCDobbeltkortChanging(value);
          this.SendPropertyChanging();
					this._ICCDobbeltkort = value;
          this.SendPropertyChanged("ICCDobbeltkort");
					this.OnICCDobbeltkortChanged();
				}
			}
		}
		
		/// <summary>
		/// Nullable text, unlike ICCDobbeltkort above, so it can stay null while the ICC column
		/// holds a value.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MSISDNDobbeltkort", DbType="VarChar(50)")]
    [DataMember(Order = 37)]
    public string MSISDNDobbeltkort
    {
			get
			{
				return this._MSISDNDobbeltkort;
			}
			set
			{
				if ((this._MSISDNDobbeltkort != value))
				{
					this.OnMSISDNDobbeltkortChanging(value);
          this.SendPropertyChanging();
					this._MSISDNDobbeltkort = value;
          this.SendPropertyChanged("MSISDNDobbeltkort");
					this.OnMSISDNDobbeltkortChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PIN1D", DbType="VarChar(50)")]
    [DataMember(Order = 38)]
    public string PIN1D
    {
			get
			{
				return this._PIN1D;
			}
			set
			{
				if ((this._PIN1D != value))
				{
					this.OnPIN1DChanging(value);
          this.SendPropertyChanging();
					this._PIN1D = value;
          this.SendPropertyChanged("PIN1D");
					this.OnPIN1DChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PIN2D", DbType="VarChar(50)")]
    [DataMember(Order = 39)]
    public string PIN2D
    {
			get
			{
				return this._PIN2D;
			}
			set
			{
				if ((this._PIN2D != value))
				{
					this.OnPIN2DChanging(value);
          this.SendPropertyChanging();
					this._PIN2D = value;
          this.SendPropertyChanged("PIN2D");
					this.OnPIN2DChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PUK1D", DbType="VarChar(50)")]
    [DataMember(Order = 40)]
    public string PUK1D
    {
			get
			{
				return this._PUK1D;
			}
			set
			{
				if ((this._PUK1D != value))
				{
					this.OnPUK1DChanging(value);
          this.SendPropertyChanging();
					this._PUK1D = value;
          this.SendPropertyChanged("PUK1D");
					this.OnPUK1DChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PUK2D", DbType="VarChar(50)")]
    [DataMember(Order = 41)]
    public string PUK2D
    {
			get
			{
				return this._PUK2D;
			}
			set
			{
				if ((this._PUK2D != value))
				{
					this.OnPUK2DChanging(value);
          this.SendPropertyChanging();
					this._PUK2D = value;
          this.SendPropertyChanged("PUK2D");
					this.OnPUK2DChanged();
				}
			}
		}
		
		/// <summary>
		/// Nullable Bit. It and the next four flags each distinguish null from false.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Mobilsvar", DbType="Bit")]
    [DataMember(Order = 42)]
    public System.Nullable<bool> Mobilsvar
    {
			get
			{
				return this._Mobilsvar;
			}
			set
			{
				if ((this._Mobilsvar != value))
				{
					this.OnMobilsvarChanging(value);
          this.SendPropertyChanging();
					this._Mobilsvar = value;
          this.SendPropertyChanged("Mobilsvar");
					this.OnMobilsvarChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_OverAnummer", DbType="Bit")]
    [DataMember(Order = 43)]
    public System.Nullable<bool> OverAnummer
    {
			get
			{
				return this._OverAnummer;
			}
			set
			{
				if ((this._OverAnummer != value))
				{
					this.OnOverAnummerChanging(value);
          this.SendPropertyChanging();
					this._OverAnummer = value;
          this.SendPropertyChanged("OverAnummer");
					this.OnOverAnummerChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_BankePaa", DbType="Bit")]
    [DataMember(Order = 44)]
    public System.Nullable<bool> BankePaa
    {
			get
			{
				return this._BankePaa;
			}
			set
			{
				if ((this._BankePaa != value))
				{
					this.OnBankePaaChanging(value);
          this.SendPropertyChanging();
					this._BankePaa = value;
          this.SendPropertyChanged("BankePaa");
					this.OnBankePaaChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TaleRoaming", DbType="Bit")]
    [DataMember(Order = 45)]
    public System.Nullable<bool> TaleRoaming
    {
			get
			{
				return this._TaleRoaming;
			}
			set
			{
				if ((this._TaleRoaming != value))
				{
					this.OnTaleRoamingChanging(value);
          this.SendPropertyChanging();
					this._TaleRoaming = value;
          this.SendPropertyChanged("TaleRoaming");
					this.OnTaleRoamingChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DataRoaming", DbType="Bit")]
    [DataMember(Order = 46)]
    public System.Nullable<bool> DataRoaming
    {
			get
			{
				return this._DataRoaming;
			}
			set
			{
				if ((this._DataRoaming != value))
				{
					this.OnDataRoamingChanging(value);
          this.SendPropertyChanging();
					this._DataRoaming = value;
          this.SendPropertyChanged("DataRoaming");
					this.OnDataRoamingChanged();
				}
			}
		}

    /// <summary>
    /// Bit NOT NULL backed by a plain bool. Like Spær332 and Spær351, it stores 0 when never set.
    /// </summary>
    [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Spær331", DbType="Bit NOT NULL")]
    [DataMember(Order = 48)]
    public bool Spær331
    {
			get
			{
				return this._Spær331;
			}
			set
			{
				if ((this._Spær331 != value))
				{
					this.OnSpær331Changing(value);
          this.SendPropertyChanging();
					this._Spær331 = value;
          this.SendPropertyChanged("Spær331");
					this.OnSpær331Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Spær332", DbType="Bit NOT NULL")]
    [DataMember(Order = 49)]
    public bool Spær332
    {
			get
			{
				return this._Spær332;
			}
			set
			{
				if ((this._Spær332 != value))
				{
					this.OnSpær332Changing(value);
          this.SendPropertyChanging();
					this._Spær332 = value;
          this.SendPropertyChanged("Spær332");
					this.OnSpær332Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Spær351", DbType="Bit NOT NULL")]
    [DataMember(Order = 50)]
    public bool Spær351
    {
			get
			{
				return this._Spær351;
			}
			set
			{
				if ((this._Spær351 != value))
				{
					this.OnSpær351Changing(value);
          this.SendPropertyChanging();
					this._Spær351 = value;
          this.SendPropertyChanged("Spær351");
					this.OnSpær351Changed();
				}
			}
		}
		
		/// <summary>
		/// Nullable Bit, so the three states null, false and true all survive a round trip to the
		/// database.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ListedNumber", DbType="Bit")]
    [DataMember(Order = 51)]
    public System.Nullable<bool> ListedNumber
    {
			get
			{
				return this._ListedNumber;
			}
			set
			{
				if ((this._ListedNumber != value))
				{
					this.OnListedNumberChanging(value);
          this.SendPropertyChanging();
					this._ListedNumber = value;
          this.SendPropertyChanged("ListedNumber");
					this.OnListedNumberChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RingDual", DbType="Bit")]
    [DataMember(Order = 52)]
    public System.Nullable<bool> RingDual
    {
			get
			{
				return this._RingDual;
			}
			set
			{
				if ((this._RingDual != value))
				{
					this.OnRingDualChanging(value);
          this.SendPropertyChanging();
					this._RingDual = value;
          this.SendPropertyChanged("RingDual");
					this.OnRingDualChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_APN", DbType="Bit")]
    [DataMember(Order = 53)]
    public System.Nullable<bool> APN
    {
			get
			{
				return this._APN;
			}
			set
			{
				if ((this._APN != value))
				{
					this.OnAPNChanging(value);
          this.SendPropertyChanging();
					this._APN = value;
          this.SendPropertyChanged("APN");
					this.OnAPNChanged();
				}
			}
		}
		
		/// <summary>
		/// Text, so the value is not parsed or validated here.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IPNumber", DbType="VarChar(50)")]
    [DataMember(Order = 54)]
    public string IPNumber
    {
			get
			{
				return this._IPNumber;
			}
			set
			{
				if ((this._IPNumber != value))
				{
					this.OnIPNumberChanging(value);
          this.SendPropertyChanging();
					this._IPNumber = value;
          this.SendPropertyChanged("IPNumber");
					this.OnIPNumberChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_HighSpeedNumber", DbType="VarChar(50)")]
    [DataMember(Order = 55)]
    public string HighSpeedNumber
    {
			get
			{
				return this._HighSpeedNumber;
			}
			set
			{
				if ((this._HighSpeedNumber != value))
				{
					this.OnHighSpeedNumberChanging(value);
          this.SendPropertyChanging();
					this._HighSpeedNumber = value;
          this.SendPropertyChanged("HighSpeedNumber");
					this.OnHighSpeedNumberChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CID", DbType="VarChar(50)")]
    [DataMember(Order = 56)]
    public string CID
    {
			get
			{
				return this._CID;
			}
			set
			{
				if ((this._CID != value))
				{
					this.OnCIDChanging(value);
          this.SendPropertyChanging();
					this._CID = value;
          this.SendPropertyChanged("CID");
					this.OnCIDChanged();
				}
			}
		}
		
		/// <summary>
		/// Text rather than int, unlike Extension, so values here are not checked as numbers.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_GotoExtension", DbType="VarChar(50)")]
    [DataMember(Order = 57)]
    public string GotoExtension
    {
			get
			{
				return this._GotoExtension;
			}
			set
			{
				if ((this._GotoExtension != value))
				{
					this.OnGotoExtensionChanging(value);
          this.SendPropertyChanging();
					this._GotoExtension = value;
          this.SendPropertyChanged("GotoExtension");
					this.OnGotoExtensionChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_BusyExtension", DbType="VarChar(50)")]
    [DataMember(Order = 58)]
    public string BusyExtension
    {
			get
			{
				return this._BusyExtension;
			}
			set
			{
				if ((this._BusyExtension != value))
				{
					this.OnBusyExtensionChanging(value);
          this.SendPropertyChanging();
					this._BusyExtension = value;
          this.SendPropertyChanged("BusyExtension");
					this.OnBusyExtensionChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DNDExtension", DbType="VarChar(50)")]
    [DataMember(Order = 59)]
    public string DNDExtension
    {
			get
			{
				return this._DNDExtension;
			}
			set
			{
				if ((this._DNDExtension != value))
				{
					this.OnDNDExtensionChanging(value);
          this.SendPropertyChanging();
					this._DNDExtension = value;
          this.SendPropertyChanged("DNDExtension");
					this.OnDNDExtensionChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_UnavailExtension", DbType="VarChar(50)")]
    [DataMember(Order = 60)]
    public string UnavailExtension
    {
			get
			{
				return this._UnavailExtension;
			}
			set
			{
				if ((this._UnavailExtension != value))
				{
					this.OnUnavailExtensionChanging(value);
          this.SendPropertyChanging();
					this._UnavailExtension = value;
          this.SendPropertyChanged("UnavailExtension");
					this.OnUnavailExtensionChanged();
				}
			}
		}
		
		/// <summary>
		/// Int NOT NULL and independent of Company. Nothing here copies one into the other, so a
		/// new row stores 0 unless it is set.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_InvoiceCompanyID", DbType="Int NOT NULL")]
    [DataMember(Order = 62)]
    public int InvoiceCompanyID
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
		/// Date column, so any time part is dropped when written. It stays null until assigned.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_InvoiceDate", DbType="Date")]
    [DataMember(Order = 63)]
    public System.Nullable<System.DateTime> InvoiceDate
    {
			get
			{
				return this._InvoiceDate;
			}
			set
			{
				if ((this._InvoiceDate != value))
				{
					this.OnInvoiceDateChanging(value);
          this.SendPropertyChanging();
					this._InvoiceDate = value;
          this.SendPropertyChanged("InvoiceDate");
					this.OnInvoiceDateChanged();
				}
			}
		}

    /// <summary>
    /// Nullable Date. It and ExportConfirmedDate are set independently; no code here orders them.
    /// </summary>
    [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ExportTransDate", DbType="Date")]
    [DataMember(Order = 73)]
    public System.Nullable<System.DateTime> ExportTransDate
    {
			get
			{
				return this._ExportTransDate;
			}
			set
			{
				if ((this._ExportTransDate != value))
				{
					this.OnExportTransDateChanging(value);
          this.SendPropertyChanging();
					this._ExportTransDate = value;
          this.SendPropertyChanged("ExportTransDate");
					this.OnExportTransDateChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ExportConfirmedDate", DbType="Date")]
    [DataMember(Order = 74)]
    public System.Nullable<System.DateTime> ExportConfirmedDate
    {
			get
			{
				return this._ExportConfirmedDate;
			}
			set
			{
				if ((this._ExportConfirmedDate != value))
				{
					this.OnExportConfirmedDateChanging(value);
          this.SendPropertyChanging();
					this._ExportConfirmedDate = value;
          this.SendPropertyChanged("ExportConfirmedDate");
					this.OnExportConfirmedDateChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ExportOperator", DbType="VarChar(50)")]
    [DataMember(Order = 75)]
    public string ExportOperator
    {
			get
			{
				return this._ExportOperator;
			}
			set
			{
				if ((this._ExportOperator != value))
				{
					this.OnExportOperatorChanging(value);
          this.SendPropertyChanging();
					this._ExportOperator = value;
          this.SendPropertyChanged("ExportOperator");
					this.OnExportOperatorChanged();
				}
			}
		}
		
		/// <summary>
		/// Nullable Date, so null is stored as SQL NULL and only the day survives a write.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Closed", DbType="Date")]
    [DataMember(Order = 76)]
    public System.Nullable<System.DateTime> Closed
    {
			get
			{
				return this._Closed;
			}
			set
			{
				if ((this._Closed != value))
				{
					this.OnClosedChanging(value);
          this.SendPropertyChanging();
					this._Closed = value;
          this.SendPropertyChanged("Closed");
					this.OnClosedChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_NewSIM", DbType="VarChar(50)")]
    [DataMember(Order = 77)]
    public string NewSIM
    {
			get
			{
				return this._NewSIM;
			}
			set
			{
				if ((this._NewSIM != value))
				{
					this.OnNewSIMChanging(value);
          this.SendPropertyChanging();
					this._NewSIM = value;
          this.SendPropertyChanged("NewSIM");
					this.OnNewSIMChanged();
				}
			}
		}

    /// <summary>
    /// The SQL DateTime type starts in 1753, so DateTime.MinValue assigned here would be refused at
    /// submit. Null is stored as NULL.
    /// </summary>
    [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Created", DbType="DateTime")]
    [DataMember(Order = 79)]
    public System.Nullable<System.DateTime> Created
    {
			get
			{
				return this._Created;
			}
			set
			{
				if ((this._Created != value))
				{
					this.OnCreatedChanging(value);
          this.SendPropertyChanging();
					this._Created = value;
          this.SendPropertyChanged("Created");
					this.OnCreatedChanged();
				}
			}
		}
		
		/// <summary>
		/// Same DateTime column type as Created, so the time of day is kept. Nothing in this class
		/// updates it automatically when another property changes.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LastEdit", DbType="DateTime")]
    [DataMember(Order = 80)    ]
    public System.Nullable<System.DateTime> LastEdit
    {
			get
			{
				return this._LastEdit;
			}
			set
			{
				if ((this._LastEdit != value))
				{
					this.OnLastEditChanging(value);
          this.SendPropertyChanging();
					this._LastEdit = value;
          this.SendPropertyChanged("LastEdit");
					this.OnLastEditChanged();
				}
			}
		}
		
		/// <summary>
		/// Plain text, set only through this setter. No code here fills it in on change.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LastEditUser", DbType="VarChar(50)")]
    [DataMember(Order = 81)]
    public string LastEditUser
    {
			get
			{
				return this._LastEditUser;
			}
			set
			{
				if ((this._LastEditUser != value))
				{
					this.OnLastEditUserChanging(value);
          this.SendPropertyChanging();
					this._LastEditUser = value;
          this.SendPropertyChanged("LastEditUser");
					this.OnLastEditUserChanged();
				}
			}
		}

    /// <summary>
    /// Nullable Bit. A new instance writes NULL here unless it is set.
    /// </summary>
    [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_NoShow", DbType="Bit")]
    [DataMember(Order = 84)]
    public System.Nullable<bool> NoShow
    {
			get
			{
				return this._NoShow;
			}
			set
			{
				if ((this._NoShow != value))
				{
					this.OnNoShowChanging(value);
          this.SendPropertyChanging();
					this._NoShow = value;
          this.SendPropertyChanged("NoShow");
					this.OnNoShowChanged();
				}
			}
		}
		
		/// <summary>
		/// Children are the SIPExtension rows whose MobileNumbersID equals this ID.
		/// EmitDefaultValue=false makes the serializer omit the member whenever the getter returns
		/// null.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="MobileNumber_SIPExtension", Storage="_SIPExtensions", ThisKey="ID", OtherKey="MobileNumbersID")]
    [DataMember(Order = 85, EmitDefaultValue = false)]
    public EntitySet<SIPExtension> SIPExtensions
		{
      get
      {
				// While serializing, a set that was neither loaded nor assigned yields null
				// instead of itself. Writing the object out therefore does not trigger a deferred
				// load of child rows, and the element is left out. A loaded or assigned set is
				// serialized normally.
				if (serializing && !_SIPExtensions.HasLoadedOrAssignedValues) return null;
        return this._SIPExtensions;
      }
      set
			{
				// Assign copies the given entities into the existing set instead of replacing the
				// field, so the set built in Initialize keeps its attach and detach callbacks. The
				// same path receives the collection during deserialization.
				this._SIPExtensions.Assign(value);
			}
		}

    /// <summary>
    /// Raised by SendPropertyChanging from every column setter and from both association callbacks.
    /// </summary>
    public event PropertyChangingEventHandler PropertyChanging;
    
    public event PropertyChangedEventHandler PropertyChanged;
    
		/// <summary>
		/// Uses the single static args object whose property name is empty. Listeners learn that
		/// something on this entity is about to change, but not which property.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Allocates new args on each call so that every notification names the property that
		/// changed.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		/// <summary>
		/// Invoked by the EntitySet when a child is added. PropertyChanging is raised on this
		/// parent first, then the child's MobileNumber is pointed at this instance so both sides of
		/// the relation agree.
		/// </summary>
		private void attach_SIPExtensions(SIPExtension entity)
		{
			this.SendPropertyChanging();
			entity.MobileNumber = this;
		}

		/// <summary>
		/// Invoked by the EntitySet when a child is removed. Raising PropertyChanging first, then
		/// clearing the child's MobileNumber, leaves no back-reference to this instance.
		/// </summary>
		private void detach_SIPExtensions(SIPExtension entity)
		{
			this.SendPropertyChanging();
			entity.MobileNumber = null;
		}

		/// <summary>
		/// Shared by the constructor and OnDeserializing because DataContractSerializer creates the
		/// object without running a constructor. Without this path a deserialized instance would
		/// have a null _SIPExtensions, so its setter would throw and its getter would return null.
		/// </summary>
		private void Initialize()
		{
			this._SIPExtensions = new EntitySet<SIPExtension>(new Action<SIPExtension>(this.attach_SIPExtensions), new Action<SIPExtension>(this.detach_SIPExtensions));
			// Runs after the set exists, so an OnCreated implementation can already use
			// SIPExtensions.
			OnCreated();
		}

    /// <summary>
    /// Runs before any DataMember is assigned, so the set exists when the serializer passes
    /// SIPExtensions to its setter. Incoming values go through the property setters rather than the
    /// fields, so each one runs its hooks and raises the change events.
    /// </summary>
    [System.Runtime.Serialization.OnDeserializing]
    [EditorBrowsable(EditorBrowsableState.Never)]
		public void OnDeserializing(System.Runtime.Serialization.StreamingContext context)
		{
			this.Initialize();
		}

    /// <summary>
    /// One instance is shared by every entity, so raising PropertyChanging allocates nothing.
    /// </summary>
    private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

    /// <summary>
    /// Set before any member is read, so the SIPExtensions getter already sees the flag when the
    /// serializer reaches Order 85.
    /// </summary>
    [System.Runtime.Serialization.OnSerializing]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public void OnSerializing(System.Runtime.Serialization.StreamingContext context)
    {
      serializing = true;
    }

    /// <summary>
    /// Cleared once writing finishes, so later reads of SIPExtensions return the set itself and
    /// deferred loading works again.
    /// </summary>
    [System.Runtime.Serialization.OnSerialized]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public void OnSerialized(System.Runtime.Serialization.StreamingContext context)
    {
      serializing = false;
    }

  }
}
