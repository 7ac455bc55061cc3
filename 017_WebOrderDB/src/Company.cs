#pragma warning disable 1591

namespace WebOrderDB
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;
	using System.Runtime.Serialization;
	
	
	/// <summary>
	/// The DataContract attribute means only DataMember-marked members are serialized. Every column
	/// and association below carries a distinct explicit Order from 1 to 74, so the serialized
	/// element order follows those numbers rather than alphabetical order.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Companies")]
	[DataContractAttribute()]
	public class Company : System.ComponentModel.INotifyPropertyChanging, System.ComponentModel.INotifyPropertyChanged
	{
		
		/// <summary>
		/// A single shared args object with an empty property name is passed on every
		/// PropertyChanging, so raising it allocates nothing. The trade-off is that
		/// PropertyChanging handlers learn only that this object is about to change, never which
		/// property.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		/// <summary>
		/// Each ColumnAttribute names its backing field as Storage, so LINQ to SQL writes these
		/// fields directly when it materializes a row. Loading from the database therefore bypasses
		/// the setters and raises no change events; only later edits do.
		/// </summary>
		private int _ID;
		
		private int _WLOperatorID;
		
		private string _Name;
		
		private string _Street;
		
		private string _HouseNumber;
		
		private string _PostalCode;
		
		private string _DistrictName;
		
		private string _Country;
		
		private string _ContactPerson;
		
		private string _CVR;
		
		private int _AccountNumber;
		
		private string _BankAccount;
		
		private string _EAN;
		
		private string _FonetPassword;
		
		private string _UserName;
		
		private string _Phone;
		
		private string _InvoiceText;
		
		private string _Email;
		
		private string _InvoiceEmail;
		
		private System.Nullable<int> _SalesPersonID;
		
		private string _Language;
		
		private System.Nullable<bool> _DowngradeMobiles;
		
		private System.Nullable<bool> _FixnetMobileFree;
		
		private System.Nullable<bool> _Review;
		
		private System.Nullable<System.DateTime> _ReviewDate;
		
		private System.Nullable<bool> _NoVATEU;
		
		private int _EconomicSystemID;
		
		private System.Nullable<bool> _ValidateAddress;
		
		private bool _RecordIn;
		
		private bool _RecordOut;
		
		private bool _isActive;
		
		private System.Nullable<bool> _noOutgoing;
		
		private int _CallLimit;
		
		private int _NumberOfLines;
		
		private string _CustomCode;
		
		private System.Nullable<int> _Server;
		
		private System.Guid _CompanyGuid;
		
		private int _CompanyType;
		
		private string _TZ;
		
		private bool _NameLookup;
		
		private string _Comment;
		
		private System.Nullable<int> _CalendarType;
		
		private System.Nullable<System.DateTime> _CalendarLastUpdate;
		
		private string _AgentXMLLink;
		
		private System.Nullable<bool> _NoPickupFkeys;
		
		private string _WebInterfaceKey;
		
		private string _PlandentUser;
		
		private string _PlandentPassword;
		
		private string _PlandentRemoteEnd;
		
		private System.Nullable<int> _CallPricelistID;
		
		private System.Nullable<int> _DiscountID;
		
		private System.Nullable<int> _SubscriptionContractID;
		
		private string _MunicipalityCode;
		
		private string _StreetCode;
		
		private System.Nullable<System.DateTime> _Closed;
		
		private System.Nullable<int> _bServer;
		
		private System.Nullable<int> _FOPstyleId;
		
		private System.Nullable<bool> _HasChanges;
		
		private bool _UseOverwriteExtension;
		
		private string _DeliveryAddress;
		
		private string _DeliveryPostalCode;
		
		private string _DeliveryCounty;
		
		private string _DeliveryCountry;
		
		private string _DeliveryAtt;
		
		private string _DeliveryEmail;
		
		private System.Nullable<int> _AsteriskCompany;
		
		private string _XmoSystem;
		
		private System.DateTime _Created;
		
		private string _CreatedUser;
		
		private System.Nullable<System.DateTime> _LastEdit;
		
		private string _LastEditUser;
		
		/// <summary>
		/// The three child sets are created in Initialize rather than by field initializers,
		/// because neither initializers nor constructors run when DataContractSerializer builds an
		/// instance. The association properties dereference these fields with no null check, so
		/// they must be set before any getter or setter runs.
		/// </summary>
		private EntitySet<jalvoTraSetup> _jalvoTraSetups;
		
		private EntitySet<SIPExtension> _SIPExtensions;
		
		/// <summary>
		/// This second set holds the same child type as _SIPExtensions but is joined on a different
		/// child column and wired through different callbacks, which set Company2 instead of
		/// Company1.
		/// </summary>
		private EntitySet<SIPExtension> _SIPExtensions1;

		/// <summary>
		/// Per-instance flag that starts false, is true only between OnSerializing and
		/// OnSerialized, and is read only by the three association getters.
		/// </summary>
		bool serializing;
	
		/// <summary>
		/// Initialize gives every new instance three empty sets with their callbacks. Without this
		/// call, the first read or assignment of an association property would throw a
		/// NullReferenceException.
		/// </summary>
		public Company()
		{
			this.Initialize();
		}
		
		/// <summary>
		/// The identity column is filled by the database on insert, and AutoSync.OnInsert copies
		/// the new value back into _ID after the insert. A new Company therefore reads 0 here until
		/// SubmitChanges has run. ID is also ThisKey for all three associations below.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ID", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1)]
		public int ID
		{
			get
			{
				return this._ID;
			}
			// Every column setter follows this pattern. Assigning the current value raises no
			// events, so the entity is not reported as changed. SendPropertyChanging has to run
			// before the field is overwritten so a listener can still see the old value;
			// SendPropertyChanged runs after it with the property name.
			set
			{
				if ((this._ID != value))
				{
					this.SendPropertyChanging();
					this._ID = value;
					this.SendPropertyChanged("ID");
				}
			}
		}
		
		/// <summary>
		/// Int NOT NULL maps to a plain int, so a new instance inserts 0 unless a value is assigned
		/// first. The same holds for the other non-nullable int columns.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_WLOperatorID", DbType="Int NOT NULL")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2)]
		public int WLOperatorID
		{
			get
			{
				return this._WLOperatorID;
			}
			set
			{
				if ((this._WLOperatorID != value))
				{
					this.SendPropertyChanging();
					this._WLOperatorID = value;
					this.SendPropertyChanged("WLOperatorID");
				}
			}
		}
		
		/// <summary>
		/// CanBeNull=false marks the column as required, but the setter itself accepts null or a
		/// string longer than 500 characters; such values are only rejected when the row is
		/// written. Name, ContactPerson, UserName, Email, Language and TZ are the six string
		/// columns mapped this way, and all start as null on a new instance.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Name", DbType="VarChar(500) NOT NULL", CanBeNull=false)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=3)]
		public string Name
		{
			get
			{
				return this._Name;
			}
			set
			{
				// String != compares characters, not references, so assigning an equal string
				// built elsewhere raises no events. Null and the empty string are different
				// values, so switching between them does count as a change.
				if ((this._Name != value))
				{
					this.SendPropertyChanging();
					this._Name = value;
					this.SendPropertyChanged("Name");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Street", DbType="VarChar(50)")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=4)]
		public string Street
		{
			get
			{
				return this._Street;
			}
			set
			{
				if ((this._Street != value))
				{
					this.SendPropertyChanging();
					this._Street = value;
					this.SendPropertyChanged("Street");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_HouseNumber", DbType="VarChar(50)")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=5)]
		public string HouseNumber
		{
			get
			{
				return this._HouseNumber;
			}
			set
			{
				if ((this._HouseNumber != value))
				{
					this.SendPropertyChanging();
					this._HouseNumber = value;
					this.SendPropertyChanged("HouseNumber");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PostalCode", DbType="VarChar(50)")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=6)]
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
					this.SendPropertyChanging();
					this._PostalCode = value;
					this.SendPropertyChanged("PostalCode");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DistrictName", DbType="VarChar(50)")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=7)]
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
					this.SendPropertyChanging();
					this._DistrictName = value;
					this.SendPropertyChanged("DistrictName");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Country", DbType="VarChar(50)")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=8)]
		public string Country
		{
			get
			{
				return this._Country;
			}
			set
			{
				if ((this._Country != value))
				{
					this.SendPropertyChanging();
					this._Country = value;
					this.SendPropertyChanged("Country");
				}
			}
		}
		
		/// <summary>
		/// Required like Name, with a 50-character column limit that the setter does not check.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ContactPerson", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=9)]
		public string ContactPerson
		{
			get
			{
				return this._ContactPerson;
			}
			set
			{
				if ((this._ContactPerson != value))
				{
					this.SendPropertyChanging();
					this._ContactPerson = value;
					this.SendPropertyChanged("ContactPerson");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CVR", DbType="VarChar(50)")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=10)]
		public string CVR
		{
			get
			{
				return this._CVR;
			}
			set
			{
				if ((this._CVR != value))
				{
					this.SendPropertyChanging();
					this._CVR = value;
					this.SendPropertyChanged("CVR");
				}
			}
		}
		
		/// <summary>
		/// Although this property is called AccountNumber, the SIPExtensions1 association does not
		/// use it; that join matches SIPExtension.AccountNumber against this company's ID.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AccountNumber", DbType="Int NOT NULL")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=11)]
		public int AccountNumber
		{
			get
			{
				return this._AccountNumber;
			}
			set
			{
				if ((this._AccountNumber != value))
				{
					this.SendPropertyChanging();
					this._AccountNumber = value;
					this.SendPropertyChanged("AccountNumber");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_BankAccount", DbType="VarChar(50)")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=12)]
		public string BankAccount
		{
			get
			{
				return this._BankAccount;
			}
			set
			{
				if ((this._BankAccount != value))
				{
					this.SendPropertyChanging();
					this._BankAccount = value;
					this.SendPropertyChanged("BankAccount");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EAN", DbType="VarChar(50)")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=13)]
		public string EAN
		{
			get
			{
				return this._EAN;
			}
			set
			{
				if ((this._EAN != value))
				{
					this.SendPropertyChanging();
					this._EAN = value;
					this.SendPropertyChanged("EAN");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FonetPassword", DbType="VarChar(50)")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=14)]
		public string FonetPassword
		{
			get
			{
				return this._FonetPassword;
			}
			set
			{
				if ((this._FonetPassword != value))
				{
					this.SendPropertyChanging();
					this._FonetPassword = value;
					this.SendPropertyChanged("FonetPassword");
				}
			}
		}
		
		/// <summary>
		/// Required string column of at most 50 characters; nothing here checks uniqueness or
		/// format.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_UserName", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=15)]
		public string UserName
		{
			get
			{
				return this._UserName;
			}
			set
			{
				if ((this._UserName != value))
				{
					this.SendPropertyChanging();
					this._UserName = value;
					this.SendPropertyChanged("UserName");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Phone", DbType="VarChar(50)")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=16)]
		public string Phone
		{
			get
			{
				return this._Phone;
			}
			set
			{
				if ((this._Phone != value))
				{
					this.SendPropertyChanging();
					this._Phone = value;
					this.SendPropertyChanged("Phone");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_InvoiceText", DbType="VarChar(500)")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=17)]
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
					this.SendPropertyChanging();
					this._InvoiceText = value;
					this.SendPropertyChanged("InvoiceText");
				}
			}
		}
		
		/// <summary>
		/// Email allows 100 characters, which is more than the 50 allowed for DeliveryEmail further
		/// down, so copying one into the other can exceed the target column.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Email", DbType="VarChar(100) NOT NULL", CanBeNull=false)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=18)]
		public string Email
		{
			get
			{
				return this._Email;
			}
			set
			{
				if ((this._Email != value))
				{
					this.SendPropertyChanging();
					this._Email = value;
					this.SendPropertyChanged("Email");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_InvoiceEmail", DbType="VarChar(100)")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=19)]
		public string InvoiceEmail
		{
			get
			{
				return this._InvoiceEmail;
			}
			set
			{
				if ((this._InvoiceEmail != value))
				{
					this.SendPropertyChanging();
					this._InvoiceEmail = value;
					this.SendPropertyChanged("InvoiceEmail");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SalesPersonID", DbType="Int")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=20)]
		public System.Nullable<int> SalesPersonID
		{
			get
			{
				return this._SalesPersonID;
			}
			// On Nullable<int>, != is lifted. Null against null counts as equal and raises
			// nothing, null against 5 counts as different, and 5 against 5 is equal. Every
			// nullable setter in this class follows the same rule.
			set
			{
				if ((this._SalesPersonID != value))
				{
					this.SendPropertyChanging();
					this._SalesPersonID = value;
					this.SendPropertyChanged("SalesPersonID");
				}
			}
		}
		
		/// <summary>
		/// Char(2) is fixed length. A one-character value is stored padded with a trailing space,
		/// so after a reload "x" reads back as "x " and is no longer equal to the original string
		/// in this setter's comparison.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Language", DbType="Char(2) NOT NULL", CanBeNull=false)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=21)]
		public string Language
		{
			get
			{
				return this._Language;
			}
			set
			{
				if ((this._Language != value))
				{
					this.SendPropertyChanging();
					this._Language = value;
					this.SendPropertyChanged("Language");
				}
			}
		}
		
		/// <summary>
		/// A nullable Bit maps to bool?, giving three states. No value means NULL in the column,
		/// which is distinct from false, so code reading these flags must decide how to treat the
		/// null case.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DowngradeMobiles", DbType="Bit")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=22)]
		public System.Nullable<bool> DowngradeMobiles
		{
			get
			{
				return this._DowngradeMobiles;
			}
			set
			{
				if ((this._DowngradeMobiles != value))
				{
					this.SendPropertyChanging();
					this._DowngradeMobiles = value;
					this.SendPropertyChanged("DowngradeMobiles");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FixnetMobileFree", DbType="Bit")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=23)]
		public System.Nullable<bool> FixnetMobileFree
		{
			get
			{
				return this._FixnetMobileFree;
			}
			set
			{
				if ((this._FixnetMobileFree != value))
				{
					this.SendPropertyChanging();
					this._FixnetMobileFree = value;
					this.SendPropertyChanged("FixnetMobileFree");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Review", DbType="Bit")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=24)]
		public System.Nullable<bool> Review
		{
			get
			{
				return this._Review;
			}
			set
			{
				if ((this._Review != value))
				{
					this.SendPropertyChanging();
					this._Review = value;
					this.SendPropertyChanged("Review");
				}
			}
		}
		
		/// <summary>
		/// The Date column keeps only the calendar day. Because the setter compares full DateTime
		/// values, changing 10:00 to 11:00 on the same day raises change events even though the
		/// stored value stays the same.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ReviewDate", DbType="Date")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=25)]
		public System.Nullable<System.DateTime> ReviewDate
		{
			get
			{
				return this._ReviewDate;
			}
			set
			{
				if ((this._ReviewDate != value))
				{
					this.SendPropertyChanging();
					this._ReviewDate = value;
					this.SendPropertyChanged("ReviewDate");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_NoVATEU", DbType="Bit")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=26)]
		public System.Nullable<bool> NoVATEU
		{
			get
			{
				return this._NoVATEU;
			}
			set
			{
				if ((this._NoVATEU != value))
				{
					this.SendPropertyChanging();
					this._NoVATEU = value;
					this.SendPropertyChanged("NoVATEU");
				}
			}
		}
		
		/// <summary>
		/// A required int with no association in this class, so it is a bare number here with no
		/// navigation property behind it.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EconomicSystemID", DbType="Int NOT NULL")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=27)]
		public int EconomicSystemID
		{
			get
			{
				return this._EconomicSystemID;
			}
			set
			{
				if ((this._EconomicSystemID != value))
				{
					this.SendPropertyChanging();
					this._EconomicSystemID = value;
					this.SendPropertyChanged("EconomicSystemID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ValidateAddress", DbType="Bit")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=28)]
		public System.Nullable<bool> ValidateAddress
		{
			get
			{
				return this._ValidateAddress;
			}
			set
			{
				if ((this._ValidateAddress != value))
				{
					this.SendPropertyChanging();
					this._ValidateAddress = value;
					this.SendPropertyChanged("ValidateAddress");
				}
			}
		}
		
		/// <summary>
		/// Bit NOT NULL maps to a plain bool, so unlike the bool? flags this one has no null state
		/// and a new instance holds false.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RecordIn", DbType="Bit NOT NULL")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=29)]
		public bool RecordIn
		{
			get
			{
				return this._RecordIn;
			}
			set
			{
				if ((this._RecordIn != value))
				{
					this.SendPropertyChanging();
					this._RecordIn = value;
					this.SendPropertyChanged("RecordIn");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RecordOut", DbType="Bit NOT NULL")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=30)]
		public bool RecordOut
		{
			get
			{
				return this._RecordOut;
			}
			set
			{
				if ((this._RecordOut != value))
				{
					this.SendPropertyChanging();
					this._RecordOut = value;
					this.SendPropertyChanged("RecordOut");
				}
			}
		}
		
		/// <summary>
		/// isActive and the Closed date are separate columns. Setting either one leaves the other
		/// untouched, so keeping them consistent is up to the caller.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_isActive", DbType="Bit NOT NULL")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=31)]
		public bool isActive
		{
			get
			{
				return this._isActive;
			}
			set
			{
				if ((this._isActive != value))
				{
					this.SendPropertyChanging();
					this._isActive = value;
					this.SendPropertyChanged("isActive");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_noOutgoing", DbType="Bit")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=32)]
		public System.Nullable<bool> noOutgoing
		{
			get
			{
				return this._noOutgoing;
			}
			set
			{
				if ((this._noOutgoing != value))
				{
					this.SendPropertyChanging();
					this._noOutgoing = value;
					this.SendPropertyChanged("noOutgoing");
				}
			}
		}
		
		/// <summary>
		/// No range check is applied, so zero or negative values are stored exactly as given.
		/// NumberOfLines below behaves the same way.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CallLimit", DbType="Int NOT NULL")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=33)]
		public int CallLimit
		{
			get
			{
				return this._CallLimit;
			}
			set
			{
				if ((this._CallLimit != value))
				{
					this.SendPropertyChanging();
					this._CallLimit = value;
					this.SendPropertyChanged("CallLimit");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_NumberOfLines", DbType="Int NOT NULL")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=34)]
		public int NumberOfLines
		{
			get
			{
				return this._NumberOfLines;
			}
			set
			{
				if ((this._NumberOfLines != value))
				{
					this.SendPropertyChanging();
					this._NumberOfLines = value;
					this.SendPropertyChanged("NumberOfLines");
				}
			}
		}
		
		/// <summary>
		/// VarChar(MAX) puts no length limit in the mapping, unlike the sized columns around it.
		/// Comment at Order 41 is mapped the same way.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CustomCode", DbType="VarChar(MAX)")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=35)]
		public string CustomCode
		{
			get
			{
				return this._CustomCode;
			}
			set
			{
				if ((this._CustomCode != value))
				{
					this.SendPropertyChanging();
					this._CustomCode = value;
					this.SendPropertyChanged("CustomCode");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Server", DbType="Int")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=36)]
		public System.Nullable<int> Server
		{
			get
			{
				return this._Server;
			}
			set
			{
				if ((this._Server != value))
				{
					this.SendPropertyChanging();
					this._Server = value;
					this.SendPropertyChanged("Server");
				}
			}
		}
		
		/// <summary>
		/// The column is required but not marked IsDbGenerated, so whatever Guid the object holds
		/// is what gets inserted; this class never generates one itself. Guid equality compares the
		/// value, so assigning an equal Guid raises no events.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CompanyGuid", DbType="UniqueIdentifier NOT NULL")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=37)]
		public System.Guid CompanyGuid
		{
			get
			{
				return this._CompanyGuid;
			}
			set
			{
				if ((this._CompanyGuid != value))
				{
					this.SendPropertyChanging();
					this._CompanyGuid = value;
					this.SendPropertyChanged("CompanyGuid");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CompanyType", DbType="Int NOT NULL")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=38)]
		public int CompanyType
		{
			get
			{
				return this._CompanyType;
			}
			set
			{
				if ((this._CompanyType != value))
				{
					this.SendPropertyChanging();
					this._CompanyType = value;
					this.SendPropertyChanged("CompanyType");
				}
			}
		}
		
		/// <summary>
		/// Required free text of up to 50 characters, stored as given; nothing in this class parses
		/// or validates it.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TZ", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=39)]
		public string TZ
		{
			get
			{
				return this._TZ;
			}
			set
			{
				if ((this._TZ != value))
				{
					this.SendPropertyChanging();
					this._TZ = value;
					this.SendPropertyChanged("TZ");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_NameLookup", DbType="Bit NOT NULL")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=40)]
		public bool NameLookup
		{
			get
			{
				return this._NameLookup;
			}
			set
			{
				if ((this._NameLookup != value))
				{
					this.SendPropertyChanging();
					this._NameLookup = value;
					this.SendPropertyChanged("NameLookup");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Comment", DbType="VarChar(MAX)")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=41)]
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
					this.SendPropertyChanging();
					this._Comment = value;
					this.SendPropertyChanged("Comment");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CalendarType", DbType="Int")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=42)]
		public System.Nullable<int> CalendarType
		{
			get
			{
				return this._CalendarType;
			}
			set
			{
				if ((this._CalendarType != value))
				{
					this.SendPropertyChanging();
					this._CalendarType = value;
					this.SendPropertyChanged("CalendarType");
				}
			}
		}
		
		/// <summary>
		/// Unlike ReviewDate and Closed, this column is DateTime, so the time of day survives a
		/// round trip through the database.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CalendarLastUpdate", DbType="DateTime")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=43)]
		public System.Nullable<System.DateTime> CalendarLastUpdate
		{
			get
			{
				return this._CalendarLastUpdate;
			}
			set
			{
				if ((this._CalendarLastUpdate != value))
				{
					this.SendPropertyChanging();
					this._CalendarLastUpdate = value;
					this.SendPropertyChanged("CalendarLastUpdate");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AgentXMLLink", DbType="VarChar(500)")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=44)]
		public string AgentXMLLink
		{
			get
			{
				return this._AgentXMLLink;
			}
			set
			{
				if ((this._AgentXMLLink != value))
				{
					this.SendPropertyChanging();
					this._AgentXMLLink = value;
					this.SendPropertyChanged("AgentXMLLink");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_NoPickupFkeys", DbType="Bit")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=45)]
		public System.Nullable<bool> NoPickupFkeys
		{
			get
			{
				return this._NoPickupFkeys;
			}
			set
			{
				if ((this._NoPickupFkeys != value))
				{
					this.SendPropertyChanging();
					this._NoPickupFkeys = value;
					this.SendPropertyChanged("NoPickupFkeys");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_WebInterfaceKey", DbType="VarChar(50)")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=46)]
		public string WebInterfaceKey
		{
			get
			{
				return this._WebInterfaceKey;
			}
			set
			{
				if ((this._WebInterfaceKey != value))
				{
					this.SendPropertyChanging();
					this._WebInterfaceKey = value;
					this.SendPropertyChanged("WebInterfaceKey");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PlandentUser", DbType="VarChar(50)")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=47)]
		public string PlandentUser
		{
			get
			{
				return this._PlandentUser;
			}
			set
			{
				if ((this._PlandentUser != value))
				{
					this.SendPropertyChanging();
					this._PlandentUser = value;
					this.SendPropertyChanged("PlandentUser");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PlandentPassword", DbType="VarChar(50)")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=48)]
		public string PlandentPassword
		{
			get
			{
				return this._PlandentPassword;
			}
			set
			{
				if ((this._PlandentPassword != value))
				{
					this.SendPropertyChanging();
					this._PlandentPassword = value;
					this.SendPropertyChanged("PlandentPassword");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PlandentRemoteEnd", DbType="VarChar(50)")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=49)]
		public string PlandentRemoteEnd
		{
			get
			{
				return this._PlandentRemoteEnd;
			}
			set
			{
				if ((this._PlandentRemoteEnd != value))
				{
					this.SendPropertyChanging();
					this._PlandentRemoteEnd = value;
					this.SendPropertyChanged("PlandentRemoteEnd");
				}
			}
		}
		
		/// <summary>
		/// These nullable ids declare no AssociationAttribute here, so they are plain numbers with
		/// no navigation property. Null means NULL in the column; nothing checks that a referenced
		/// row exists. DiscountID and SubscriptionContractID below are mapped the same way.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CallPricelistID", DbType="Int")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=50)]
		public System.Nullable<int> CallPricelistID
		{
			get
			{
				return this._CallPricelistID;
			}
			set
			{
				if ((this._CallPricelistID != value))
				{
					this.SendPropertyChanging();
					this._CallPricelistID = value;
					this.SendPropertyChanged("CallPricelistID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DiscountID", DbType="Int")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=51)]
		public System.Nullable<int> DiscountID
		{
			get
			{
				return this._DiscountID;
			}
			set
			{
				if ((this._DiscountID != value))
				{
					this.SendPropertyChanging();
					this._DiscountID = value;
					this.SendPropertyChanged("DiscountID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SubscriptionContractID", DbType="Int")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=52)]
		public System.Nullable<int> SubscriptionContractID
		{
			get
			{
				return this._SubscriptionContractID;
			}
			set
			{
				if ((this._SubscriptionContractID != value))
				{
					this.SendPropertyChanging();
					this._SubscriptionContractID = value;
					this.SendPropertyChanged("SubscriptionContractID");
				}
			}
		}
		
		/// <summary>
		/// Kept as VarChar rather than Int, so values such as leading-zero codes are stored exactly
		/// as entered. StreetCode below works the same way.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MunicipalityCode", DbType="VarChar(50)")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=53)]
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
					this.SendPropertyChanging();
					this._MunicipalityCode = value;
					this.SendPropertyChanged("MunicipalityCode");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_StreetCode", DbType="VarChar(50)")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=54)]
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
					this.SendPropertyChanging();
					this._StreetCode = value;
					this.SendPropertyChanged("StreetCode");
				}
			}
		}
		
		/// <summary>
		/// A Date column, so any time part is dropped on store. Null leaves the column NULL, and
		/// nothing here derives the value from isActive or the reverse.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Closed", DbType="Date")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=55)]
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
					this.SendPropertyChanging();
					this._Closed = value;
					this.SendPropertyChanged("Closed");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_bServer", DbType="Int")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=56)]
		public System.Nullable<int> bServer
		{
			get
			{
				return this._bServer;
			}
			set
			{
				if ((this._bServer != value))
				{
					this.SendPropertyChanging();
					this._bServer = value;
					this.SendPropertyChanged("bServer");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FOPstyleId", DbType="Int")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=57)]
		public System.Nullable<int> FOPstyleId
		{
			get
			{
				return this._FOPstyleId;
			}
			set
			{
				if ((this._FOPstyleId != value))
				{
					this.SendPropertyChanging();
					this._FOPstyleId = value;
					this.SendPropertyChanged("FOPstyleId");
				}
			}
		}
		
		/// <summary>
		/// An ordinary stored column. The change tracking done by SendPropertyChanging and
		/// SendPropertyChanged never sets it, and assigning it is itself a change that raises both
		/// events.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_HasChanges", DbType="Bit")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=58)]
		public System.Nullable<bool> HasChanges
		{
			get
			{
				return this._HasChanges;
			}
			set
			{
				if ((this._HasChanges != value))
				{
					this.SendPropertyChanging();
					this._HasChanges = value;
					this.SendPropertyChanged("HasChanges");
				}
			}
		}
		
		/// <summary>
		/// Bit NOT NULL, so a new instance stores false unless this is set before insert.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_UseOverwriteExtension", DbType="Bit NOT NULL")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=59)]
		public bool UseOverwriteExtension
		{
			get
			{
				return this._UseOverwriteExtension;
			}
			set
			{
				if ((this._UseOverwriteExtension != value))
				{
					this.SendPropertyChanging();
					this._UseOverwriteExtension = value;
					this.SendPropertyChanged("UseOverwriteExtension");
				}
			}
		}
		
		/// <summary>
		/// The delivery fields are all optional and separate from Street, PostalCode and Country.
		/// Nothing in this class fills them from the main address when they are null.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DeliveryAddress", DbType="VarChar(500)")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=60)]
		public string DeliveryAddress
		{
			get
			{
				return this._DeliveryAddress;
			}
			set
			{
				if ((this._DeliveryAddress != value))
				{
					this.SendPropertyChanging();
					this._DeliveryAddress = value;
					this.SendPropertyChanged("DeliveryAddress");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DeliveryPostalCode", DbType="VarChar(50)")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=61)]
		public string DeliveryPostalCode
		{
			get
			{
				return this._DeliveryPostalCode;
			}
			set
			{
				if ((this._DeliveryPostalCode != value))
				{
					this.SendPropertyChanging();
					this._DeliveryPostalCode = value;
					this.SendPropertyChanged("DeliveryPostalCode");
				}
			}
		}
		
		/// <summary>
		/// This is a column of its own, separate from DistrictName; a value set on one is not
		/// copied to the other.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DeliveryCounty", DbType="VarChar(50)")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=62)]
		public string DeliveryCounty
		{
			get
			{
				return this._DeliveryCounty;
			}
			set
			{
				if ((this._DeliveryCounty != value))
				{
					this.SendPropertyChanging();
					this._DeliveryCounty = value;
					this.SendPropertyChanged("DeliveryCounty");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DeliveryCountry", DbType="VarChar(50)")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=63)]
		public string DeliveryCountry
		{
			get
			{
				return this._DeliveryCountry;
			}
			set
			{
				if ((this._DeliveryCountry != value))
				{
					this.SendPropertyChanging();
					this._DeliveryCountry = value;
					this.SendPropertyChanged("DeliveryCountry");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DeliveryAtt", DbType="VarChar(50)")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=64)]
		public string DeliveryAtt
		{
			get
			{
				return this._DeliveryAtt;
			}
			set
			{
				if ((this._DeliveryAtt != value))
				{
					this.SendPropertyChanging();
					this._DeliveryAtt = value;
					this.SendPropertyChanged("DeliveryAtt");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DeliveryEmail", DbType="VarChar(50)")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=65)]
		public string DeliveryEmail
		{
			get
			{
				return this._DeliveryEmail;
			}
			set
			{
				if ((this._DeliveryEmail != value))
				{
					this.SendPropertyChanging();
					this._DeliveryEmail = value;
					this.SendPropertyChanged("DeliveryEmail");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AsteriskCompany", DbType="Int")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=66)]
		public System.Nullable<int> AsteriskCompany
		{
			get
			{
				return this._AsteriskCompany;
			}
			set
			{
				if ((this._AsteriskCompany != value))
				{
					this.SendPropertyChanging();
					this._AsteriskCompany = value;
					this.SendPropertyChanged("AsteriskCompany");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_XmoSystem", DbType="VarChar(120)")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=67)]
		public string XmoSystem
		{
			get
			{
				return this._XmoSystem;
			}
			set
			{
				if ((this._XmoSystem != value))
				{
					this.SendPropertyChanging();
					this._XmoSystem = value;
					this.SendPropertyChanged("XmoSystem");
				}
			}
		}
		
		/// <summary>
		/// DateTime NOT NULL with no default assigned in this class, so a new instance holds
		/// DateTime.MinValue, in year 1. That lies below the lowest value SQL Server's datetime
		/// type accepts (1753), so Created must be set before insert. DateTime equality compares
		/// ticks only and ignores Kind.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Created", DbType="DateTime NOT NULL")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=68)]
		public System.DateTime Created
		{
			get
			{
				return this._Created;
			}
			set
			{
				if ((this._Created != value))
				{
					this.SendPropertyChanging();
					this._Created = value;
					this.SendPropertyChanged("Created");
				}
			}
		}
		
		/// <summary>
		/// Like Created, this is never filled in automatically; the caller supplies the value.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CreatedUser", DbType="VarChar(50)")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=69)]
		public string CreatedUser
		{
			get
			{
				return this._CreatedUser;
			}
			set
			{
				if ((this._CreatedUser != value))
				{
					this.SendPropertyChanging();
					this._CreatedUser = value;
					this.SendPropertyChanged("CreatedUser");
				}
			}
		}
		
		/// <summary>
		/// The class does not stamp LastEdit or LastEditUser when other properties change; callers
		/// that want them current must assign them alongside their edits.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LastEdit", DbType="DateTime")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=70)]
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
					this.SendPropertyChanging();
					this._LastEdit = value;
					this.SendPropertyChanged("LastEdit");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LastEditUser", DbType="VarChar(50)")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=71)]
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
					this.SendPropertyChanging();
					this._LastEditUser = value;
					this.SendPropertyChanged("LastEditUser");
				}
			}
		}
		
		/// <summary>
		/// Links this company's ID to the Company column of jalvoTraSetup rows.
		/// EmitDefaultValue=false lets the serializer omit the member when the getter returns null.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Company_jalvoTraSetup", Storage="_jalvoTraSetups", ThisKey="ID", OtherKey="Company")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=72, EmitDefaultValue=false)]
		public EntitySet<jalvoTraSetup> jalvoTraSetups
		{
			get
			{
				// Only during serialization does an untouched set read as null. Outside
				// serialization the getter always returns the set, and enumerating it may make
				// LINQ to SQL load the child rows through deferred loading.
				if (serializing && !_jalvoTraSetups.HasLoadedOrAssignedValues)
				{
					return null;
				}
				return this._jalvoTraSetups;
			}
			set
			{
				// The field keeps the same EntitySet object and Assign copies the given items into
				// it. That way the attach and detach callbacks created in Initialize stay attached
				// to the collection.
				this._jalvoTraSetups.Assign(value);
			}
		}
		
		/// <summary>
		/// Joins ID to SIPExtension.Company. The children's back reference for this set is
		/// Company1, as the callbacks below show.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Company_SIPExtension", Storage="_SIPExtensions", ThisKey="ID", OtherKey="Company")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=73, EmitDefaultValue=false)]
		public EntitySet<SIPExtension> SIPExtensions
		{
			get
			{
				// Same rule as for jalvoTraSetups: an unloaded set reads as null only while
				// serializing, so it is skipped rather than fetched.
				if (serializing && !_SIPExtensions.HasLoadedOrAssignedValues)
				{
					return null;
				}
				return this._SIPExtensions;
			}
			set
			{
				this._SIPExtensions.Assign(value);
			}
		}
		
		/// <summary>
		/// Joins this company's ID to SIPExtension.AccountNumber. For example, a Company with ID 42
		/// and AccountNumber 1001 gets here the SIPExtension rows whose AccountNumber is 42, not
		/// 1001.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Company_SIPExtension1", Storage="_SIPExtensions1", ThisKey="ID", OtherKey="AccountNumber")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=74, EmitDefaultValue=false)]
		public EntitySet<SIPExtension> SIPExtensions1
		{
			get
			{
				if (serializing && !_SIPExtensions1.HasLoadedOrAssignedValues)
				{
					return null;
				}
				return this._SIPExtensions1;
			}
			// As with the other associations, Assign fills the existing set, so the Company2
			// callbacks remain in effect.
			set
			{
				this._SIPExtensions1.Assign(value);
			}
		}
		
		/// <summary>
		/// A DataContext tracking this entity subscribes here. Because the args carry no name, each
		/// notification tells it only that this object is about to change.
		/// </summary>
		public event global::System.ComponentModel.PropertyChangingEventHandler PropertyChanging;
		
		/// <summary>
		/// Unlike PropertyChanging, handlers here receive the name of the property that changed.
		/// </summary>
		public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// The null check skips raising the event when nobody has subscribed. The method is
		/// virtual, so a subclass can add work around every pre-change notification; setters and
		/// all six attach and detach callbacks go through it.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// A fresh args object carrying the name, such as "Name" or "CallLimit", is built for each
		/// change, so handlers can tell which property changed.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
			}
		}
		
		/// <summary>
		/// The jalvoTraSetups set calls this when a row is added to it. The company reports itself
		/// as changing first, and then the child's Company1 reference is pointed at this instance.
		/// </summary>
		private void attach_jalvoTraSetups(jalvoTraSetup entity)
		{
			this.SendPropertyChanging();
			entity.Company1 = this;
		}
		
		/// <summary>
		/// Run when a row leaves jalvoTraSetups; it clears the child's Company1 reference after the
		/// change notice.
		/// </summary>
		private void detach_jalvoTraSetups(jalvoTraSetup entity)
		{
			this.SendPropertyChanging();
			entity.Company1 = null;
		}
		
		/// <summary>
		/// Same step as for jalvoTraSetups, but for SIPExtensions, linking the child through its
		/// Company1 reference.
		/// </summary>
		private void attach_SIPExtensions(SIPExtension entity)
		{
			this.SendPropertyChanging();
			entity.Company1 = this;
		}
		
		/// <summary>
		/// Clears Company1 on a SIPExtension removed from SIPExtensions, after the change notice.
		/// </summary>
		private void detach_SIPExtensions(SIPExtension entity)
		{
			this.SendPropertyChanging();
			entity.Company1 = null;
		}
		
		/// <summary>
		/// The second SIPExtension set uses Company2, not Company1. Swapping these would link a
		/// child through the wrong relationship.
		/// </summary>
		private void attach_SIPExtensions1(SIPExtension entity)
		{
			this.SendPropertyChanging();
			entity.Company2 = this;
		}
		
		/// <summary>
		/// Clears Company2 on a SIPExtension removed from SIPExtensions1, leaving its Company1 link
		/// untouched.
		/// </summary>
		private void detach_SIPExtensions1(SIPExtension entity)
		{
			this.SendPropertyChanging();
			entity.Company2 = null;
		}
		
		/// <summary>
		/// Creates all three sets, each paired with its own attach and detach callbacks. Calling
		/// this again on an instance that already holds children replaces the sets and drops those
		/// children from memory.
		/// </summary>
		private void Initialize()
		{
			this._jalvoTraSetups = new EntitySet<jalvoTraSetup>(new Action<jalvoTraSetup>(this.attach_jalvoTraSetups), new Action<jalvoTraSetup>(this.detach_jalvoTraSetups));
			this._SIPExtensions = new EntitySet<SIPExtension>(new Action<SIPExtension>(this.attach_SIPExtensions), new Action<SIPExtension>(this.detach_SIPExtensions));
			this._SIPExtensions1 = new EntitySet<SIPExtension>(new Action<SIPExtension>(this.attach_SIPExtensions1), new Action<SIPExtension>(this.detach_SIPExtensions1));
		}
		
		/// <summary>
		/// DataContractSerializer builds the instance without running the constructor, so the sets
		/// are created here before member values are read in. Otherwise the association setters
		/// would call Assign on null fields. EditorBrowsable Never hides this method from code
		/// completion.
		/// </summary>
		[global::System.Runtime.Serialization.OnDeserializing()]
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
		public void OnDeserializing(System.Runtime.Serialization.StreamingContext context)
		{
			this.Initialize();
		}
		
		/// <summary>
		/// From this point until OnSerialized, the association getters return null for any set that
		/// is neither loaded nor assigned, so those sets are omitted from the output.
		/// </summary>
		[global::System.Runtime.Serialization.OnSerializing()]
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
		public void OnSerializing(System.Runtime.Serialization.StreamingContext context)
		{
			serializing = true;
		}
		
		/// <summary>
		/// Clearing the flag means later reads get the sets back as usual. While the flag was up,
		/// any other code reading the association properties on this instance would also have seen
		/// null.
		/// </summary>
		[global::System.Runtime.Serialization.OnSerialized()]
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
		public void OnSerialized(System.Runtime.Serialization.StreamingContext context)
		{
			serializing = false;
		}
	}
}
#pragma warning restore 1591
