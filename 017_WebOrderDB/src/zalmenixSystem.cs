/*
 * Maps one row of the dbo.zalmenixSystems table to an object that LINQ to SQL can load, track and
 * save, and that a DataContract serializer can send. Each column has a private backing field and a
 * public property. The property's setter raises PropertyChanging, stores the value, then raises
 * PropertyChanged, and does this only when the value really differs. LINQ to SQL listens to these
 * events to learn which rows need an UPDATE. An empty Initialize hook runs both from the
 * constructor and before deserialization, so both ways of creating an object go through the same
 * setup point.
 */
namespace WebOrderDB {
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;
	using System.Runtime.Serialization;
	
	
	/// <summary>
	/// This class maps one row of dbo.zalmenixSystems. Every column setter reports changes through
	/// the two notification interfaces, which LINQ to SQL uses to track edits.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.zalmenixSystems")]
	[DataContractAttribute]
	public class zalmenixSystem : INotifyPropertyChanging, INotifyPropertyChanged {
		
		/// <summary>
		/// One static instance is shared by every object and every setter. PropertyChanging
		/// therefore always reports an empty property name, and listeners learn only that something
		/// on the row is about to change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		/// <summary>
		/// Each Storage attribute below names one of these fields. When LINQ to SQL materializes a
		/// row it writes the fields directly, so loading from the database raises no change events.
		/// </summary>
		private int _Id;
		
		private System.Nullable<int> _WLOperatorId;
		
		private string _Name;
		
		/// <summary>
		/// Holds the raw image column. It may be null when the column is NULL.
		/// </summary>
		private System.Data.Linq.Binary _Icon;
		
		private string _AsteriskClient;
		
		private string _ConfigUrl;
		
		private string _SysazaWebService;
		
		private System.Nullable<int> _SPId;
		
		private string _Tap3Url;
		
		private string _PlusMinusUrl;
		
		private System.Nullable<int> _DefaultServer;
		
		private System.Nullable<int> _DefaultAccountNumber;
		
		private System.Nullable<int> _DefaultEconomicSystemId;
		
		private System.Nullable<int> _DefaultMobileSubscriptionId;
		
		private string _SupportEmail;
		
		private string _TaskSenderEmail;
		
		private System.Nullable<bool> _ShowFonetField;
		
		private System.Nullable<bool> _ShowServerField;
		
		private System.Nullable<int> _TaskListeningPort;
		
		/// <summary>
		/// Both creation paths reach Initialize: this constructor for normal use, and
		/// OnDeserializing for serializer-built objects.
		/// </summary>
		public zalmenixSystem() {
			this.Initialize();
		}
		
		/// <summary>
		/// The database assigns this identity key. AutoSync.OnInsert makes LINQ to SQL read the
		/// generated value back after SubmitChanges inserts the row. For example, a new object with
		/// Id 0 holds the assigned value once the insert completes.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Id", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1)]
		public int Id {
			get {
				return this._Id;
			}
			set {
				// If the new value equals the current one, nothing happens. Setting Id to 7 when
				// it is already 7 raises no events and does not mark the row as changed.
				if ((this._Id != value)) {
					// PropertyChanging must fire before the field is overwritten, so the change
					// tracker can capture the row's original state while it is still intact.
					this.SendPropertyChanging();
					this._Id = value;
					// PropertyChanged fires only after the new value is stored, so handlers that
					// read the property see the updated value.
					this.SendPropertyChanged("Id");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_WLOperatorId", DbType="Int")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2)]
		public System.Nullable<int> WLOperatorId {
			get {
				return this._WLOperatorId;
			}
			set {
				// Lifted nullable comparison: null and 5 differ, while null and null are equal, so
				// setting null twice raises no events.
				if ((this._WLOperatorId != value)) {
					this.SendPropertyChanging();
					this._WLOperatorId = value;
					this.SendPropertyChanged("WLOperatorId");
				}
			}
		}
		
		/// <summary>
		/// Marked NOT NULL with CanBeNull=false. The setter itself still accepts null, and the
		/// database would reject it on submit. The string != operator compares contents, not
		/// references.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Name", DbType="VarChar(100) NOT NULL", CanBeNull=false)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=3)]
		public string Name {
			get {
				return this._Name;
			}
			set {
				if ((this._Name != value)) {
					this.SendPropertyChanging();
					this._Name = value;
					this.SendPropertyChanged("Name");
				}
			}
		}
		
		/// <summary>
		/// UpdateCheck.Never leaves this image column out of the optimistic concurrency check in
		/// the UPDATE's WHERE clause, so a concurrent change to Icon alone does not cause a
		/// conflict.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Icon", DbType="Image", UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=4)]
		public System.Data.Linq.Binary Icon {
			get {
				return this._Icon;
			}
			set {
				if ((this._Icon != value)) {
					this.SendPropertyChanging();
					this._Icon = value;
					this.SendPropertyChanged("Icon");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AsteriskClient", DbType="VarChar(50)")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=5)]
		public string AsteriskClient {
			get {
				return this._AsteriskClient;
			}
			set {
				if ((this._AsteriskClient != value)) {
					this.SendPropertyChanging();
					this._AsteriskClient = value;
					this.SendPropertyChanged("AsteriskClient");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ConfigUrl", DbType="VarChar(50)")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=6)]
		public string ConfigUrl {
			get {
				return this._ConfigUrl;
			}
			set {
				if ((this._ConfigUrl != value)) {
					this.SendPropertyChanging();
					this._ConfigUrl = value;
					this.SendPropertyChanged("ConfigUrl");
				}
			}
		}
		
		/// <summary>
		/// Length limits such as VarChar(120) are enforced only by the database when changes are
		/// submitted. The setter stores longer strings without complaint.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SysazaWebService", DbType="VarChar(120)")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=7)]
		public string SysazaWebService {
			get {
				return this._SysazaWebService;
			}
			set {
				if ((this._SysazaWebService != value)) {
					this.SendPropertyChanging();
					this._SysazaWebService = value;
					this.SendPropertyChanged("SysazaWebService");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SPId", DbType="Int")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=8)]
		public System.Nullable<int> SPId {
			get {
				return this._SPId;
			}
			set {
				if ((this._SPId != value)) {
					this.SendPropertyChanging();
					this._SPId = value;
					this.SendPropertyChanged("SPId");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Tap3Url", DbType="VarChar(200)")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=9)]
		public string Tap3Url {
			get {
				return this._Tap3Url;
			}
			set {
				if ((this._Tap3Url != value)) {
					this.SendPropertyChanging();
					this._Tap3Url = value;
					this.SendPropertyChanged("Tap3Url");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PlusMinusUrl", DbType="VarChar(200)")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=10)]
		public string PlusMinusUrl {
			get {
				return this._PlusMinusUrl;
			}
			set {
				if ((this._PlusMinusUrl != value)) {
					this.SendPropertyChanging();
					this._PlusMinusUrl = value;
					this.SendPropertyChanged("PlusMinusUrl");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DefaultServer", DbType="Int")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=11)]
		public System.Nullable<int> DefaultServer {
			get {
				return this._DefaultServer;
			}
			set {
				if ((this._DefaultServer != value)) {
					this.SendPropertyChanging();
					this._DefaultServer = value;
					this.SendPropertyChanged("DefaultServer");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DefaultAccountNumber", DbType="Int")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=12)]
		public System.Nullable<int> DefaultAccountNumber {
			get {
				return this._DefaultAccountNumber;
			}
			set {
				if ((this._DefaultAccountNumber != value)) {
					this.SendPropertyChanging();
					this._DefaultAccountNumber = value;
					this.SendPropertyChanged("DefaultAccountNumber");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DefaultEconomicSystemId", DbType="Int")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=13)]
		public System.Nullable<int> DefaultEconomicSystemId {
			get {
				return this._DefaultEconomicSystemId;
			}
			set {
				if ((this._DefaultEconomicSystemId != value)) {
					this.SendPropertyChanging();
					this._DefaultEconomicSystemId = value;
					this.SendPropertyChanged("DefaultEconomicSystemId");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DefaultMobileSubscriptionId", DbType="Int")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=14)]
		public System.Nullable<int> DefaultMobileSubscriptionId {
			get {
				return this._DefaultMobileSubscriptionId;
			}
			set {
				if ((this._DefaultMobileSubscriptionId != value)) {
					this.SendPropertyChanging();
					this._DefaultMobileSubscriptionId = value;
					this.SendPropertyChanged("DefaultMobileSubscriptionId");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SupportEmail", DbType="VarChar(50)")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=15)]
		public string SupportEmail {
			get {
				return this._SupportEmail;
			}
			set {
				if ((this._SupportEmail != value)) {
					this.SendPropertyChanging();
					this._SupportEmail = value;
					this.SendPropertyChanged("SupportEmail");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TaskSenderEmail", DbType="VarChar(50)")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=16)]
		public string TaskSenderEmail {
			get {
				return this._TaskSenderEmail;
			}
			set {
				if ((this._TaskSenderEmail != value)) {
					this.SendPropertyChanging();
					this._TaskSenderEmail = value;
					this.SendPropertyChanged("TaskSenderEmail");
				}
			}
		}
		
		/// <summary>
		/// A nullable bool has three states. Moving from null to false counts as a change and
		/// raises both events.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ShowFonetField", DbType="Bit")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=17)]
		public System.Nullable<bool> ShowFonetField {
			get {
				return this._ShowFonetField;
			}
			set {
				if ((this._ShowFonetField != value)) {
					this.SendPropertyChanging();
					this._ShowFonetField = value;
					this.SendPropertyChanged("ShowFonetField");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ShowServerField", DbType="Bit")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=18)]
		public System.Nullable<bool> ShowServerField {
			get {
				return this._ShowServerField;
			}
			set {
				if ((this._ShowServerField != value)) {
					this.SendPropertyChanging();
					this._ShowServerField = value;
					this.SendPropertyChanged("ShowServerField");
				}
			}
		}
		
		/// <summary>
		/// The setter does no range check. Any int, or null, is stored and sent to the database as
		/// it is.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TaskListeningPort", DbType="Int")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=19)]
		public System.Nullable<int> TaskListeningPort {
			get {
				return this._TaskListeningPort;
			}
			set {
				if ((this._TaskListeningPort != value)) {
					this.SendPropertyChanging();
					this._TaskListeningPort = value;
					this.SendPropertyChanged("TaskListeningPort");
				}
			}
		}
		
		/// <summary>
		/// LINQ to SQL subscribes here to learn which objects are about to change.
		/// </summary>
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Always passes the shared empty-name args, so no allocation happens per call. With no
		/// subscribers the call does nothing.
		/// </summary>
		protected virtual void SendPropertyChanging() {
			if ((this.PropertyChanging != null)) {
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Unlike SendPropertyChanging, this creates new args that carry the property name, so
		/// binding code can refresh just that one property.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName) {
			if ((this.PropertyChanged != null)) {
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		/// <summary>
		/// Currently has no body. It gives the constructor and OnDeserializing a single shared
		/// place for field setup.
		/// </summary>
		private void Initialize() {
		}
		
		/// <summary>
		/// DataContractSerializer does not run constructors. This attribute makes the serializer
		/// call the method before it fills the members, so Initialize still runs for deserialized
		/// objects.
		/// </summary>
		[global::System.Runtime.Serialization.OnDeserializingAttribute()]
		[global::System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public void OnDeserializing(StreamingContext context) {
			this.Initialize();
		}
	}
}
