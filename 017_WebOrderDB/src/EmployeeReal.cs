/*
 * Maps the dbo.Employees table for LINQ to SQL and for data-contract serialization. It has an
 * identity key, a required company number and optional personal, login and status columns. Every
 * setter raises PropertyChanging before and PropertyChanged after a real change, so a DataContext
 * can track edits. Two child sets, EmployeeApps and SIPExtensions, are joined on their EmployeeID.
 * Attach and detach callbacks keep each child's EmployeeReal reference in step with the set. The
 * serialization hooks rebuild both sets after deserializing and hide unloaded sets while
 * serializing.
 */
#pragma warning disable 1591

namespace WebOrderDB
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.ComponentModel;
	using System;

	/// <summary>
	/// One employee row. The parent of EmployeeApp and SIPExtension rows through their
	/// EmployeeID; WebOrderModel.Employee is built from it.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Employees")]
	[global::System.Runtime.Serialization.DataContractAttribute()]
	public class EmployeeReal : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// A single args instance with an empty name serves every PropertyChanging event, since the
		/// property name is not reported there.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ID;
		
		/// <summary>
		/// Company is NOT NULL and a plain int, so it reads 0 until set. The nullable fields below
		/// map columns that allow NULL.
		/// </summary>
		private int _Company;
		
		private string _Name;
		
		private string _Address;
		
		private string _City;
		
		private System.Nullable<int> _DepartmentID;
		
		private string _Jobtitle;
		
		private System.Nullable<int> _AccessLevelID;
		
		private string _Login;
		
		private string _Password;
		
		private string _EmailAddress;
		
		private string _ExtensionIP;
		
		/// <summary>
		/// Nullable, so a NULL column stays distinct from false.
		/// </summary>
		private System.Nullable<bool> _IsActive;
		
		private System.Nullable<System.DateTime> _Created;
		
		private string _CreatedUser;
		
		private EntitySet<EmployeeApp> _EmployeeApps;
		
		private EntitySet<SIPExtension> _SIPExtensions;
		
		public EmployeeReal()
		{
			this.Initialize();
		}
		
		/// <summary>
		/// The database assigns the key on insert, and AutoSync.OnInsert copies it back into the
		/// object after the insert.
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
				// Only a different value raises the events. Assigning the current key again leaves
				// the entity unmodified.
				if ((this._ID != value))
				{
					this.SendPropertyChanging();
					this._ID = value;
					this.SendPropertyChanged("ID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Company", DbType="Int NOT NULL")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2)]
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
					this.SendPropertyChanging();
					this._Company = value;
					this.SendPropertyChanged("Company");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Name", DbType="NVarChar(MAX)")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=3)]
		public string Name
		{
			get
			{
				return this._Name;
			}
			set
			{
				// The string != operator compares by value, so assigning an equal string held in
				// another instance is not a change.
				if ((this._Name != value))
				{
					this.SendPropertyChanging();
					this._Name = value;
					this.SendPropertyChanged("Name");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Address", DbType="NVarChar(MAX)")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=4)]
		public string Address
		{
			get
			{
				return this._Address;
			}
			set
			{
				if ((this._Address != value))
				{
					this.SendPropertyChanging();
					this._Address = value;
					this.SendPropertyChanged("Address");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_City", DbType="NVarChar(MAX)")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=5)]
		public string City
		{
			get
			{
				return this._City;
			}
			set
			{
				if ((this._City != value))
				{
					this.SendPropertyChanging();
					this._City = value;
					this.SendPropertyChanged("City");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DepartmentID", DbType="Int")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=6)]
		public System.Nullable<int> DepartmentID
		{
			get
			{
				return this._DepartmentID;
			}
			set
			{
				// Lifted comparison on nullables: going from null to 0 or from 0 to null counts as
				// a change, while null to null does not.
				if ((this._DepartmentID != value))
				{
					this.SendPropertyChanging();
					this._DepartmentID = value;
					this.SendPropertyChanged("DepartmentID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Jobtitle", DbType="NVarChar(MAX)")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=7)]
		public string Jobtitle
		{
			get
			{
				return this._Jobtitle;
			}
			set
			{
				if ((this._Jobtitle != value))
				{
					this.SendPropertyChanging();
					this._Jobtitle = value;
					this.SendPropertyChanged("Jobtitle");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AccessLevelID", DbType="Int")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=8)]
		public System.Nullable<int> AccessLevelID
		{
			get
			{
				return this._AccessLevelID;
			}
			set
			{
				if ((this._AccessLevelID != value))
				{
					this.SendPropertyChanging();
					this._AccessLevelID = value;
					this.SendPropertyChanged("AccessLevelID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Login", DbType="NVarChar(MAX)")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=9)]
		public string Login
		{
			get
			{
				return this._Login;
			}
			set
			{
				if ((this._Login != value))
				{
					this.SendPropertyChanging();
					this._Login = value;
					this.SendPropertyChanged("Login");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Password", DbType="NVarChar(MAX)")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=10)]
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
					this.SendPropertyChanging();
					this._Password = value;
					this.SendPropertyChanged("Password");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EmailAddress", DbType="NVarChar(MAX)")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=11)]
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
					this.SendPropertyChanging();
					this._EmailAddress = value;
					this.SendPropertyChanged("EmailAddress");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ExtensionIP", DbType="NVarChar(MAX)")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=12)]
		public string ExtensionIP
		{
			get
			{
				return this._ExtensionIP;
			}
			set
			{
				if ((this._ExtensionIP != value))
				{
					this.SendPropertyChanging();
					this._ExtensionIP = value;
					this.SendPropertyChanged("ExtensionIP");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IsActive", DbType="Bit")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=13)]
		public System.Nullable<bool> IsActive
		{
			get
			{
				return this._IsActive;
			}
			set
			{
				// Switching between null, false and true each counts as a change.
				if ((this._IsActive != value))
				{
					this.SendPropertyChanging();
					this._IsActive = value;
					this.SendPropertyChanged("IsActive");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Created", DbType="DateTime")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=14)]
		public System.Nullable<System.DateTime> Created
		{
			get
			{
				return this._Created;
			}
			set
			{
				// DateTime equality compares ticks only, so a value with the same ticks but a
				// different Kind is not treated as a change.
				if ((this._Created != value))
				{
					this.SendPropertyChanging();
					this._Created = value;
					this.SendPropertyChanged("Created");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CreatedUser", DbType="NVarChar(MAX)")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=15)]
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
		/// The rows come from EmployeeApp rows whose EmployeeID equals this ID.
		/// EmitDefaultValue=false lets serialization omit the set when the getter returns null.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="EmployeeReal_EmployeeApp", Storage="_EmployeeApps", ThisKey="ID", OtherKey="EmployeeID")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=16, EmitDefaultValue=false)]
		public EntitySet<EmployeeApp> EmployeeApps
		{
			get
			{
				// While serializing, a set never loaded or assigned is returned as null, so
				// serialization does not load the rows.
				if ((this.serializing && (this._EmployeeApps.HasLoadedOrAssignedValues == false)))
				{
					return null;
				}
				return this._EmployeeApps;
			}
			set
			{
				// Assign replaces the contents of the existing set and runs attach and detach for
				// each item. The set object itself is never swapped.
				this._EmployeeApps.Assign(value);
			}
		}
		
		/// <summary>
		/// The rows come from SIPExtension rows whose EmployeeID equals this ID, with the same
		/// serialization handling as EmployeeApps.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="EmployeeReal_SIPExtension", Storage="_SIPExtensions", ThisKey="ID", OtherKey="EmployeeID")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=17, EmitDefaultValue=false)]
		public EntitySet<SIPExtension> SIPExtensions
		{
			get
			{
				if ((this.serializing && (this._SIPExtensions.HasLoadedOrAssignedValues == false)))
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
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				// Raised before the field changes, so a tracking DataContext can record the
				// entity's original state first.
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				// Raised after the field changes, with the property's name and a new args object
				// each time.
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		private void attach_EmployeeApps(EmployeeApp entity)
		{
			this.SendPropertyChanging();
			// Adding an app to the set points its EmployeeReal back at this row, so both sides of
			// the relation agree.
			entity.EmployeeReal = this;
		}
		
		private void detach_EmployeeApps(EmployeeApp entity)
		{
			this.SendPropertyChanging();
			// Removing an app from the set clears its EmployeeReal reference.
			entity.EmployeeReal = null;
		}
		
		private void attach_SIPExtensions(SIPExtension entity)
		{
			this.SendPropertyChanging();
			// Same back-reference handling for SIP extensions added to the set.
			entity.EmployeeReal = this;
		}
		
		private void detach_SIPExtensions(SIPExtension entity)
		{
			this.SendPropertyChanging();
			entity.EmployeeReal = null;
		}
		
		private void Initialize()
		{
			// Each set gets its own attach and detach pair. Calling this again replaces both sets
			// with empty ones.
			this._EmployeeApps = new EntitySet<EmployeeApp>(new Action<EmployeeApp>(this.attach_EmployeeApps), new Action<EmployeeApp>(this.detach_EmployeeApps));
			this._SIPExtensions = new EntitySet<SIPExtension>(new Action<SIPExtension>(this.attach_SIPExtensions), new Action<SIPExtension>(this.detach_SIPExtensions));
		}
		
		private bool serializing;
		
		[global::System.Runtime.Serialization.OnSerializing()]
		[global::System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public void OnSerializing(System.Runtime.Serialization.StreamingContext context)
		{
			// Read by both collection getters to decide whether to hide unloaded sets.
			this.serializing = true;
		}
		
		[global::System.Runtime.Serialization.OnSerialized()]
		[global::System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public void OnSerialized(System.Runtime.Serialization.StreamingContext context)
		{
			this.serializing = false;
		}
		
		[global::System.Runtime.Serialization.OnDeserializing()]
		[global::System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public void OnDeserializing(System.Runtime.Serialization.StreamingContext context)
		{
			// Data-contract deserialization skips the constructor, so the sets are created here.
			// Without this they would be null.
			this.Initialize();
		}
	}
}
#pragma warning restore 1591
