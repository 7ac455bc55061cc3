/*
 * Maps one row of the dbo.SIPExtensions table to an object that LINQ to SQL can query, track and
 * save, and that DataContractSerializer can carry as its 37 ordered scalar columns. Each column
 * property setter follows the same order: it compares the new value with the old, runs the
 * OnXChanging hook, raises PropertyChanging, stores the value, raises PropertyChanged and runs the
 * OnXChanged hook. Four foreign-key columns are paired with association properties that hold the
 * related EmployeeReal, MobileNumber and two Company rows. Setting an association keeps the key
 * column and the other side's collection in step. Once a reference is loaded or assigned, its key
 * column can no longer be set directly. Initialize resets the references both on construction and
 * before deserialization.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Runtime.Serialization;
using System.Linq.Expressions;

namespace WebOrderDB
{
	[Table(Name="dbo.SIPExtensions")]
	[DataContract()]
	public partial class SIPExtension : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One args instance is shared by every PropertyChanging raise, so no allocation is made
		/// per change. Its empty property name tells listeners only that some property of this
		/// object is about to change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		/// <summary>
		/// Backing fields hold the column values read or written by the properties below; the
		/// Storage names in the Column attributes point at these fields, so renaming one needs the
		/// matching attribute edited too.
		/// </summary>
		private int _ID;
		
		/// <summary>
		/// Key to a Company row, kept in step with _Company1; 0 when Company1 is set to null.
		/// </summary>
		private int _Company;
		
		private decimal _Extension;
		
		private string _Name;
		
		private string _Password;
		
		private string _EmailAddress;
		
		private System.Nullable<int> _EmployeeID;
		
		private System.Nullable<int> _MobileNumbersID;
		
		private string _UnavailExtension;
		
		private string _BusyExtension;
		
		private string _DNDExtension;
		
		private System.Nullable<bool> _RingDual;
		
		private string _CID;
		
		private string _NamedCallGroup;
		
		private string _NamedPickupGroup;
		
		/// <summary>
		/// Second key to a Company row (through Company2), separate from _Company; null when
		/// Company2 is set to null.
		/// </summary>
		private System.Nullable<int> _AccountNumber;
		
		private System.Nullable<bool> _Nat;
		
		private string _PhoneType;
		
		private string _IPNumber;
		
		private int _Line;
		
		private System.Nullable<bool> _VoiceMail;
		
		private System.Nullable<int> _TimeOut;
		
		private System.Nullable<bool> _NoShow;
		
		private System.Nullable<int> _LCREntry;
		
		private int _SIPPort;
		
		private string _Prefix;
		
		private System.Nullable<int> _FOP;
		
		private System.Nullable<int> _bLine;
		
		private string _Comment;
		
		private bool _G729;
		
		private string _MSNemail;
		
		private bool _Monitor;
		
		private System.Nullable<bool> _CallGroup;
		
		private System.Nullable<bool> _PickupGroup;
		
		private System.Nullable<System.DateTime> _LastEdit;
		
		private string _LastEditUser;
		
		private string _LastContact;
		
		/// <summary>
		/// Lazy references to the related rows. Each has its own HasLoadedOrAssignedValue, which
		/// the key-column setters check before allowing a direct key change.
		/// </summary>
		private EntityRef<EmployeeReal> _EmployeeReal;
		
		private EntityRef<MobileNumber> _MobileNumber;
		
		private EntityRef<Company> _Company1;
		
		/// <summary>
		/// Two references target Company: _Company1 is keyed by Company and joins the Company's
		/// SIPExtensions set, while _Company2 is keyed by AccountNumber and joins SIPExtensions1.
		/// </summary>
		private EntityRef<Company> _Company2;
		
    #region Extensibility Method Definitions
    /// <summary>
    /// Partial hooks for code in other parts of this class. Under C# rules a hook with no body
    /// elsewhere is removed along with every call to it, so setters cost nothing extra when a hook
    /// is not written.
    /// </summary>
    partial void OnCreated();
    /// <summary>
    /// Each Changing hook receives the proposed value before the field changes. An exception thrown
    /// there stops the assignment before any event is raised.
    /// </summary>
    partial void OnIDChanging(int value);
    partial void OnIDChanged();
    partial void OnCompanyChanging(int value);
    partial void OnCompanyChanged();
    partial void OnExtensionChanging(decimal value);
    partial void OnExtensionChanged();
    partial void OnNameChanging(string value);
    partial void OnNameChanged();
    partial void OnPasswordChanging(string value);
    partial void OnPasswordChanged();
    partial void OnEmailAddressChanging(string value);
    partial void OnEmailAddressChanged();
    partial void OnEmployeeIDChanging(System.Nullable<int> value);
    partial void OnEmployeeIDChanged();
    partial void OnMobileNumbersIDChanging(System.Nullable<int> value);
    partial void OnMobileNumbersIDChanged();
    partial void OnUnavailExtensionChanging(string value);
    partial void OnUnavailExtensionChanged();
    partial void OnBusyExtensionChanging(string value);
    partial void OnBusyExtensionChanged();
    partial void OnDNDExtensionChanging(string value);
    partial void OnDNDExtensionChanged();
    partial void OnRingDualChanging(System.Nullable<bool> value);
    partial void OnRingDualChanged();
    partial void OnCIDChanging(string value);
    partial void OnCIDChanged();
    partial void OnNamedCallGroupChanging(string value);
    partial void OnNamedCallGroupChanged();
    partial void OnNamedPickupGroupChanging(string value);
    partial void OnNamedPickupGroupChanged();
    partial void OnAccountNumberChanging(System.Nullable<int> value);
    partial void OnAccountNumberChanged();
    partial void OnNatChanging(System.Nullable<bool> value);
    partial void OnNatChanged();
    partial void OnPhoneTypeChanging(string value);
    partial void OnPhoneTypeChanged();
    partial void OnIPNumberChanging(string value);
    partial void OnIPNumberChanged();
    partial void OnLineChanging(int value);
    partial void OnLineChanged();
    partial void OnVoiceMailChanging(System.Nullable<bool> value);
    partial void OnVoiceMailChanged();
    partial void OnTimeOutChanging(System.Nullable<int> value);
    partial void OnTimeOutChanged();
    partial void OnNoShowChanging(System.Nullable<bool> value);
    partial void OnNoShowChanged();
    partial void OnLCREntryChanging(System.Nullable<int> value);
    partial void OnLCREntryChanged();
    partial void OnSIPPortChanging(int value);
    partial void OnSIPPortChanged();
    partial void OnPrefixChanging(string value);
    partial void OnPrefixChanged();
    partial void OnFOPChanging(System.Nullable<int> value);
    partial void OnFOPChanged();
    partial void OnbLineChanging(System.Nullable<int> value);
    partial void OnbLineChanged();
    partial void OnCommentChanging(string value);
    partial void OnCommentChanged();
    partial void OnG729Changing(bool value);
    partial void OnG729Changed();
    partial void OnMSNemailChanging(string value);
    partial void OnMSNemailChanged();
    partial void OnMonitorChanging(bool value);
    partial void OnMonitorChanged();
    partial void OnCallGroupChanging(System.Nullable<bool> value);
    partial void OnCallGroupChanged();
    partial void OnPickupGroupChanging(System.Nullable<bool> value);
    partial void OnPickupGroupChanged();
    partial void OnLastEditChanging(System.Nullable<System.DateTime> value);
    partial void OnLastEditChanged();
    partial void OnLastEditUserChanging(string value);
    partial void OnLastEditUserChanged();
    partial void OnLastContactChanging(string value);
    partial void OnLastContactChanged();
    #endregion
		
		/// <summary>
		/// Constructor work lives in Initialize so the deserialization path can reuse it.
		/// </summary>
		public SIPExtension()
		{
			this.Initialize();
		}
		
		/// <summary>
		/// Identity primary key: the database assigns it, and AutoSync.OnInsert makes the
		/// DataContext read the new value back into _ID after the insert is submitted.
		/// </summary>
		[Column(Storage="_ID", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		[DataMember(Order=1)]
		public int ID
		{
			get
			{
				return this._ID;
			}
			set
			{
				// Setters do nothing when the value is unchanged, so assigning the same value
				// raises no events and leaves change tracking untouched.
				if ((this._ID != value))
				{
					this.OnIDChanging(value);
					this.SendPropertyChanging();
					this._ID = value;
					this.SendPropertyChanged("ID");
					this.OnIDChanged();
				}
			}
		}
		
		/// <summary>
		/// Column value for the Company association; see Company1 for how the two stay aligned.
		/// </summary>
		[Column(Storage="_Company", DbType="Int NOT NULL")]
		[DataMember(Order=2)]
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
					// Once Company1 has been loaded or assigned, the key can only move through
					// Company1. Setting it directly would leave the reference and the key
					// disagreeing, so it throws instead.
					if (this._Company1.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnCompanyChanging(value);
					this.SendPropertyChanging();
					this._Company = value;
					this.SendPropertyChanged("Company");
					this.OnCompanyChanged();
				}
			}
		}
		
		/// <summary>
		/// Decimal(18,0) holds whole numbers only; LINQ to SQL passes the decimal to the column,
		/// which keeps no fractional digits.
		/// </summary>
		[Column(Storage="_Extension", DbType="Decimal(18,0) NOT NULL")]
		[DataMember(Order=3)]
		public decimal Extension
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
		
		[Column(Storage="_Name", DbType="VarChar(100)")]
		[DataMember(Order=4)]
		public string Name
		{
			get
			{
				return this._Name;
			}
			set
			{
				// String inequality here compares contents, so a different string instance with
				// the same text counts as unchanged. Null and empty are different values.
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
		
		[Column(Storage="_Password", DbType="VarChar(50)")]
		[DataMember(Order=5)]
		public string Password
		{
			get
			{
				return this._Password;
			}
			set
			{
				if ((this._Password != value))
				{
					this.OnPasswordChanging(value);
					this.SendPropertyChanging();
					this._Password = value;
					this.SendPropertyChanged("Password");
					this.OnPasswordChanged();
				}
			}
		}
		
		[Column(Storage="_EmailAddress", DbType="VarChar(50)")]
		[DataMember(Order=6)]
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
		
		[Column(Storage="_EmployeeID", DbType="Int")]
		[DataMember(Order=7)]
		public System.Nullable<int> EmployeeID
		{
			get
			{
				return this._EmployeeID;
			}
			set
			{
				// Lifted nullable comparison: null compared with null counts as equal (no change),
				// while null to 5 or 5 to null counts as a change.
				if ((this._EmployeeID != value))
				{
					// Same guard as Company: after EmployeeReal is loaded or assigned, change the
					// employee through that property.
					if (this._EmployeeReal.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnEmployeeIDChanging(value);
					this.SendPropertyChanging();
					this._EmployeeID = value;
					this.SendPropertyChanged("EmployeeID");
					this.OnEmployeeIDChanged();
				}
			}
		}
		
		[Column(Storage="_MobileNumbersID", DbType="Int")]
		[DataMember(Order=8)]
		public System.Nullable<int> MobileNumbersID
		{
			get
			{
				return this._MobileNumbersID;
			}
			set
			{
				if ((this._MobileNumbersID != value))
				{
					// Same guard for MobileNumber; change the key through the MobileNumber
					// property once the reference is set.
					if (this._MobileNumber.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnMobileNumbersIDChanging(value);
					this.SendPropertyChanging();
					this._MobileNumbersID = value;
					this.SendPropertyChanged("MobileNumbersID");
					this.OnMobileNumbersIDChanged();
				}
			}
		}
		
		[Column(Storage="_UnavailExtension", DbType="VarChar(50)")]
		[DataMember(Order=9)]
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
		
		[Column(Storage="_BusyExtension", DbType="VarChar(50)")]
		[DataMember(Order=10)]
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
		
		[Column(Storage="_DNDExtension", DbType="VarChar(50)")]
		[DataMember(Order=11)]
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
		
		[Column(Storage="_RingDual", DbType="Bit")]
		[DataMember(Order=12)]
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
		
		[Column(Storage="_CID", DbType="VarChar(50)")]
		[DataMember(Order=13)]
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
		
		[Column(Storage="_NamedCallGroup", DbType="VarChar(50)")]
		[DataMember(Order=14)]
		public string NamedCallGroup
		{
			get
			{
				return this._NamedCallGroup;
			}
			set
			{
				if ((this._NamedCallGroup != value))
				{
					this.OnNamedCallGroupChanging(value);
					this.SendPropertyChanging();
					this._NamedCallGroup = value;
					this.SendPropertyChanged("NamedCallGroup");
					this.OnNamedCallGroupChanged();
				}
			}
		}
		
		[Column(Storage="_NamedPickupGroup", DbType="VarChar(100)")]
		[DataMember(Order=15)]
		public string NamedPickupGroup
		{
			get
			{
				return this._NamedPickupGroup;
			}
			set
			{
				if ((this._NamedPickupGroup != value))
				{
					this.OnNamedPickupGroupChanging(value);
					this.SendPropertyChanging();
					this._NamedPickupGroup = value;
					this.SendPropertyChanged("NamedPickupGroup");
					this.OnNamedPickupGroupChanged();
				}
			}
		}
		
		[Column(Storage="_AccountNumber", DbType="Int")]
		[DataMember(Order=16)]
		public System.Nullable<int> AccountNumber
		{
			get
			{
				return this._AccountNumber;
			}
			set
			{
				if ((this._AccountNumber != value))
				{
					// AccountNumber is guarded by _Company2, not _Company1, because it is the key
					// of the second Company association.
					if (this._Company2.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnAccountNumberChanging(value);
					this.SendPropertyChanging();
					this._AccountNumber = value;
					this.SendPropertyChanged("AccountNumber");
					this.OnAccountNumberChanged();
				}
			}
		}
		
		[Column(Storage="_Nat", DbType="Bit")]
		[DataMember(Order=17)]
		public System.Nullable<bool> Nat
		{
			get
			{
				return this._Nat;
			}
			set
			{
				if ((this._Nat != value))
				{
					this.OnNatChanging(value);
					this.SendPropertyChanging();
					this._Nat = value;
					this.SendPropertyChanged("Nat");
					this.OnNatChanged();
				}
			}
		}
		
		[Column(Storage="_PhoneType", DbType="VarChar(50)")]
		[DataMember(Order=18)]
		public string PhoneType
		{
			get
			{
				return this._PhoneType;
			}
			set
			{
				if ((this._PhoneType != value))
				{
					this.OnPhoneTypeChanging(value);
					this.SendPropertyChanging();
					this._PhoneType = value;
					this.SendPropertyChanged("PhoneType");
					this.OnPhoneTypeChanged();
				}
			}
		}
		
		[Column(Storage="_IPNumber", DbType="VarChar(50)")]
		[DataMember(Order=19)]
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
		
		/// <summary>
		/// Line is NOT NULL as an int, so a new object starts with 0 until it is set.
		/// </summary>
		[Column(Storage="_Line", DbType="Int NOT NULL")]
		[DataMember(Order=20)]
		public int Line
		{
			get
			{
				return this._Line;
			}
			set
			{
				if ((this._Line != value))
				{
					this.OnLineChanging(value);
					this.SendPropertyChanging();
					this._Line = value;
					this.SendPropertyChanged("Line");
					this.OnLineChanged();
				}
			}
		}
		
		[Column(Storage="_VoiceMail", DbType="Bit")]
		[DataMember(Order=21)]
		public System.Nullable<bool> VoiceMail
		{
			get
			{
				return this._VoiceMail;
			}
			set
			{
				if ((this._VoiceMail != value))
				{
					this.OnVoiceMailChanging(value);
					this.SendPropertyChanging();
					this._VoiceMail = value;
					this.SendPropertyChanged("VoiceMail");
					this.OnVoiceMailChanged();
				}
			}
		}
		
		[Column(Storage="_TimeOut", DbType="Int")]
		[DataMember(Order=22)]
		public System.Nullable<int> TimeOut
		{
			get
			{
				return this._TimeOut;
			}
			set
			{
				if ((this._TimeOut != value))
				{
					this.OnTimeOutChanging(value);
					this.SendPropertyChanging();
					this._TimeOut = value;
					this.SendPropertyChanged("TimeOut");
					this.OnTimeOutChanged();
				}
			}
		}
		
		[Column(Storage="_NoShow", DbType="Bit")]
		[DataMember(Order=23)]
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
		
		[Column(Storage="_LCREntry", DbType="Int")]
		[DataMember(Order=24)]
		public System.Nullable<int> LCREntry
		{
			get
			{
				return this._LCREntry;
			}
			set
			{
				if ((this._LCREntry != value))
				{
					this.OnLCREntryChanging(value);
					this.SendPropertyChanging();
					this._LCREntry = value;
					this.SendPropertyChanged("LCREntry");
					this.OnLCREntryChanged();
				}
			}
		}
		
		/// <summary>
		/// Like Line, SIPPort is a non-nullable int that defaults to 0 on a new object.
		/// </summary>
		[Column(Storage="_SIPPort", DbType="Int NOT NULL")]
		[DataMember(Order=25)]
		public int SIPPort
		{
			get
			{
				return this._SIPPort;
			}
			set
			{
				if ((this._SIPPort != value))
				{
					this.OnSIPPortChanging(value);
					this.SendPropertyChanging();
					this._SIPPort = value;
					this.SendPropertyChanged("SIPPort");
					this.OnSIPPortChanged();
				}
			}
		}
		
		[Column(Storage="_Prefix", DbType="VarChar(50)")]
		[DataMember(Order=26)]
		public string Prefix
		{
			get
			{
				return this._Prefix;
			}
			set
			{
				if ((this._Prefix != value))
				{
					this.OnPrefixChanging(value);
					this.SendPropertyChanging();
					this._Prefix = value;
					this.SendPropertyChanged("Prefix");
					this.OnPrefixChanged();
				}
			}
		}
		
		[Column(Storage="_FOP", DbType="Int")]
		[DataMember(Order=27)]
		public System.Nullable<int> FOP
		{
			get
			{
				return this._FOP;
			}
			set
			{
				if ((this._FOP != value))
				{
					this.OnFOPChanging(value);
					this.SendPropertyChanging();
					this._FOP = value;
					this.SendPropertyChanged("FOP");
					this.OnFOPChanged();
				}
			}
		}
		
		[Column(Storage="_bLine", DbType="Int")]
		[DataMember(Order=28)]
		public System.Nullable<int> bLine
		{
			get
			{
				return this._bLine;
			}
			set
			{
				if ((this._bLine != value))
				{
					this.OnbLineChanging(value);
					this.SendPropertyChanging();
					this._bLine = value;
					this.SendPropertyChanged("bLine");
					this.OnbLineChanged();
				}
			}
		}
		
		[Column(Storage="_Comment", DbType="VarChar(50)")]
		[DataMember(Order=29)]
		public string Comment
		{
			get
			{
				return this._Comment;
			}
			set
			{
				if ((this._Comment != value))
				{
					this.OnCommentChanging(value);
					this.SendPropertyChanging();
					this._Comment = value;
					this.SendPropertyChanged("Comment");
					this.OnCommentChanged();
				}
			}
		}
		
		/// <summary>
		/// Bit NOT NULL maps to a plain bool that starts as false; the nullable Bit columns use
		/// bool? and may stay null.
		/// </summary>
		[Column(Storage="_G729", DbType="Bit NOT NULL")]
		[DataMember(Order=30)]
		public bool G729
		{
			get
			{
				return this._G729;
			}
			set
			{
				if ((this._G729 != value))
				{
					this.OnG729Changing(value);
					this.SendPropertyChanging();
					this._G729 = value;
					this.SendPropertyChanged("G729");
					this.OnG729Changed();
				}
			}
		}
		
		[Column(Storage="_MSNemail", DbType="VarChar(50)")]
		[DataMember(Order=31)]
		public string MSNemail
		{
			get
			{
				return this._MSNemail;
			}
			set
			{
				if ((this._MSNemail != value))
				{
					this.OnMSNemailChanging(value);
					this.SendPropertyChanging();
					this._MSNemail = value;
					this.SendPropertyChanged("MSNemail");
					this.OnMSNemailChanged();
				}
			}
		}
		
		[Column(Storage="_Monitor", DbType="Bit NOT NULL")]
		[DataMember(Order=32)]
		public bool Monitor
		{
			get
			{
				return this._Monitor;
			}
			set
			{
				if ((this._Monitor != value))
				{
					this.OnMonitorChanging(value);
					this.SendPropertyChanging();
					this._Monitor = value;
					this.SendPropertyChanged("Monitor");
					this.OnMonitorChanged();
				}
			}
		}
		
		[Column(Storage="_CallGroup", DbType="Bit")]
		[DataMember(Order=33)]
		public System.Nullable<bool> CallGroup
		{
			get
			{
				return this._CallGroup;
			}
			set
			{
				if ((this._CallGroup != value))
				{
					this.OnCallGroupChanging(value);
					this.SendPropertyChanging();
					this._CallGroup = value;
					this.SendPropertyChanged("CallGroup");
					this.OnCallGroupChanged();
				}
			}
		}
		
		[Column(Storage="_PickupGroup", DbType="Bit")]
		[DataMember(Order=34)]
		public System.Nullable<bool> PickupGroup
		{
			get
			{
				return this._PickupGroup;
			}
			set
			{
				if ((this._PickupGroup != value))
				{
					this.OnPickupGroupChanging(value);
					this.SendPropertyChanging();
					this._PickupGroup = value;
					this.SendPropertyChanged("PickupGroup");
					this.OnPickupGroupChanged();
				}
			}
		}
		
		/// <summary>
		/// Nullable DateTime; the comparison treats two nulls as equal and null against any date as
		/// a change.
		/// </summary>
		[Column(Storage="_LastEdit", DbType="DateTime")]
		[DataMember(Order=35)]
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
		
		[Column(Storage="_LastEditUser", DbType="VarChar(50)")]
		[DataMember(Order=36)]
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
		/// Generated by the database: AutoSync.Always re-reads it after every insert and update,
		/// overwriting any value set here. UpdateCheck.Never keeps it out of the optimistic
		/// concurrency check, so a server-side change to it does not cause a conflict on submit.
		/// </summary>
		[Column(Storage="_LastContact", AutoSync=AutoSync.Always, DbType="VarChar(50)", IsDbGenerated=true, UpdateCheck=UpdateCheck.Never)]
		[DataMember(Order=37)]
		public string LastContact
		{
			get
			{
				return this._LastContact;
			}
			set
			{
				if ((this._LastContact != value))
				{
					this.OnLastContactChanging(value);
					this.SendPropertyChanging();
					this._LastContact = value;
					this.SendPropertyChanged("LastContact");
					this.OnLastContactChanged();
				}
			}
		}
		
		/// <summary>
		/// Reference to the employee row whose ID matches EmployeeID. It carries no DataMember, so
		/// serialization sends only the EmployeeID key, not the related object.
		/// </summary>
		[Association(Name="EmployeeReal_SIPExtension", Storage="_EmployeeReal", ThisKey="EmployeeID", OtherKey="ID", IsForeignKey=true)]
		public EmployeeReal EmployeeReal
		{
			get
			{
				return this._EmployeeReal.Entity;
			}
			set
			{
				EmployeeReal previousValue = this._EmployeeReal.Entity;
				// The second test lets the body run even when the value matches, if the reference
				// was never loaded or assigned. For example, assigning null to a fresh object
				// still marks the reference as assigned and writes null into _EmployeeID.
				if (((previousValue != value) 
							|| (this._EmployeeReal.HasLoadedOrAssignedValue == false)))
				{
					// Changing is raised before any field moves so the DataContext can record the
					// original state.
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The reference is cleared before the old employee's set is told. If that
						// removal calls back into this setter with null, it then sees no previous
						// value and a loaded reference, and exits without recursion.
						this._EmployeeReal.Entity = null;
						previousValue.SIPExtensions.Remove(this);
					}
					// Assigning the entity also marks the reference as assigned, which is what
					// makes the EmployeeID setter throw from now on.
					this._EmployeeReal.Entity = value;
					if ((value != null))
					{
						value.SIPExtensions.Add(this);
						// The key field is written directly, not through EmployeeID, because that
						// setter would now throw. As a result no EmployeeID change event is
						// raised, only the EmployeeReal one.
						this._EmployeeID = value.ID;
					}
					else
					{
						// Clearing the association leaves EmployeeID null, which the nullable Int
						// column accepts.
						this._EmployeeID = default(Nullable<int>);
					}
					this.SendPropertyChanged("EmployeeReal");
				}
			}
		}
		
		/// <summary>
		/// Works like EmployeeReal, keyed by MobileNumbersID and joining the MobileNumber's
		/// SIPExtensions set.
		/// </summary>
		[Association(Name="MobileNumber_SIPExtension", Storage="_MobileNumber", ThisKey="MobileNumbersID", OtherKey="ID", IsForeignKey=true)]
		public MobileNumber MobileNumber
		{
			get
			{
				return this._MobileNumber.Entity;
			}
			set
			{
				MobileNumber previousValue = this._MobileNumber.Entity;
				if (((previousValue != value) 
							|| (this._MobileNumber.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._MobileNumber.Entity = null;
						previousValue.SIPExtensions.Remove(this);
					}
					this._MobileNumber.Entity = value;
					if ((value != null))
					{
						value.SIPExtensions.Add(this);
						this._MobileNumbersID = value.ID;
					}
					else
					{
						this._MobileNumbersID = default(Nullable<int>);
					}
					this.SendPropertyChanged("MobileNumber");
				}
			}
		}
		
		/// <summary>
		/// DeleteOnNull means that setting this reference to null, or removing the object from the
		/// Company's set, makes the DataContext delete this row on submit instead of saving a key
		/// of 0. DeleteRule CASCADE describes the database's own delete rule.
		/// </summary>
		[Association(Name="Company_SIPExtension", Storage="_Company1", ThisKey="Company", OtherKey="ID", IsForeignKey=true, DeleteOnNull=true, DeleteRule="CASCADE")]
		public Company Company1
		{
			get
			{
				return this._Company1.Entity;
			}
			set
			{
				Company previousValue = this._Company1.Entity;
				if (((previousValue != value) 
							|| (this._Company1.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Company1.Entity = null;
						previousValue.SIPExtensions.Remove(this);
					}
					this._Company1.Entity = value;
					if ((value != null))
					{
						value.SIPExtensions.Add(this);
						this._Company = value.ID;
					}
					else
					{
						// Company is a non-nullable int, so clearing the reference writes 0. With
						// DeleteOnNull the row is slated for deletion instead of being saved that
						// way.
						this._Company = default(int);
					}
					this.SendPropertyChanged("Company1");
				}
			}
		}
		
		/// <summary>
		/// Second Company link, keyed by AccountNumber. Unlike Company1 it has no DeleteOnNull, so
		/// clearing it only sets AccountNumber to null.
		/// </summary>
		[Association(Name="Company_SIPExtension1", Storage="_Company2", ThisKey="AccountNumber", OtherKey="ID", IsForeignKey=true)]
		public Company Company2
		{
			get
			{
				return this._Company2.Entity;
			}
			set
			{
				Company previousValue = this._Company2.Entity;
				if (((previousValue != value) 
							|| (this._Company2.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Company2.Entity = null;
						// This association uses the Company's SIPExtensions1 set; using
						// SIPExtensions here would disturb the Company1 link.
						previousValue.SIPExtensions1.Remove(this);
					}
					this._Company2.Entity = value;
					if ((value != null))
					{
						value.SIPExtensions1.Add(this);
						this._AccountNumber = value.ID;
					}
					else
					{
						this._AccountNumber = default(Nullable<int>);
					}
					this.SendPropertyChanged("Company2");
				}
			}
		}
		
		/// <summary>
		/// The DataContext subscribes here to learn when to snapshot the original values of a
		/// tracked object.
		/// </summary>
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Raised by every setter just before a field changes. Overriders should still raise the
		/// event, or change tracking may miss edits.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				// Always sends the shared empty-name args, so handlers cannot tell from it which
				// property is changing.
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Called after the field is stored, with the public property name, such as "Company1" for
		/// an association change.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				// A new args object is built per call because each carries its own property name.
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		/// <summary>
		/// Shared setup for the constructor and OnDeserializing: it resets the four references to
		/// empty and then runs the OnCreated hook.
		/// </summary>
		private void Initialize()
		{
			this._EmployeeReal = default(EntityRef<EmployeeReal>);
			this._MobileNumber = default(EntityRef<MobileNumber>);
			this._Company1 = default(EntityRef<Company>);
			this._Company2 = default(EntityRef<Company>);
			// OnCreated runs last, so hook code sees the references already reset.
			OnCreated();
		}
		
		/// <summary>
		/// DataContractSerializer builds objects without running constructors. This callback runs
		/// Initialize before member values are read in, so references start empty and OnCreated
		/// still runs.
		/// </summary>
		[global::System.Runtime.Serialization.OnDeserializingAttribute()]
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
		public void OnDeserializing(System.Runtime.Serialization.StreamingContext context)
		{
			// Only the serialized column fields are filled in after this, so a deserialized object
			// arrives with no related entities loaded.
			Initialize();
		}
	}
}
