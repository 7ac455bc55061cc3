/*
 * Maps one row of the dbo.jalvoTraCombo table to an object for LINQ to SQL, and marks it as a data
 * contract so it can also be serialized. Every column property follows one setter pattern: compare
 * with the stored value, raise PropertyChanging, store, then raise PropertyChanged with the
 * property's name. That pair of events is how a DataContext's change tracker learns the row is
 * dirty. The parent link lives in an EntityRef whose setter keeps jalvoTraID and the parent's
 * jalvoTraCombos collection in step. Initialize gives the same starting state whether the object
 * comes from the constructor or from deserialization.
 */
#pragma warning disable 1591

namespace WebOrderDB
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Collections.Generic;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	/// <summary>
	/// One drop-down definition row. Each row belongs to one jalvoTraSystem and is deleted with
	/// it, both by the database cascade and when its parent reference is cleared.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.jalvoTraCombo")]
	[global::System.Runtime.Serialization.DataContractAttribute]
	public class jalvoTraCombo : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One shared instance with an empty property name serves every PropertyChanging call. A
		/// listener on this event learns only that the object is about to change, not which member,
		/// so no new args object is needed per call.
		/// </summary>
		private static System.ComponentModel.PropertyChangingEventArgs emptyChangingEventArgs = new System.ComponentModel.PropertyChangingEventArgs(String.Empty);
		
		private int _ID;
		
		private int _jalvoTraID;
		
		private string _SQLName;
		
		private string _ValueMember;
		
		private string _DisplayMember;
		
		private string _ColumnName;
		
		private System.Nullable<bool> _AllowNull;
		
		private System.Nullable<bool> _FilterCombo;
		
		private System.Nullable<bool> _AutoHideColumnIfFiltered;
		
		private System.Nullable<bool> _ListviewCombo;
		
		private System.Nullable<bool> _NoCompanyFilter;
		
		private string _CheckhedValues;
		
		private string _Filter;
		
		private string _SelectList;
		
		private string _DataViewRowFilter;
		
		private string _JoinTable;
		
		private string _JoinColumn;
		
		private string _JoinValueColumn;
		
		private System.Nullable<System.DateTime> _Created;
		
		private string _CreatedUser;
		
		private System.Nullable<System.DateTime> _Lastedit;
		
		private string _LasteditUser;
		
		private System.Nullable<bool> _UseInTableSearch;
		
		private string _Database;
		
		private string _ComboDataViewRowFilter;
		
		private bool _TranslateDisplayMember;
		
		/// <summary>
		/// A default EntityRef counts as neither loaded nor assigned. That state is what lets the
		/// jalvoTraID setter accept a new key.
		/// </summary>
		private EntityRef<jalvoTraSystem> _jalvoTraSystem;
		
		public jalvoTraCombo()
		{
			// The constructor and OnDeserializing both go through Initialize, so both paths start
			// with the parent reference in the same state.
			this.Initialize();
		}
		
		/// <summary>
		/// Being IsDbGenerated, this column is left out of the INSERT. AutoSync.OnInsert copies the
		/// identity value the database produced back into _ID after the insert. Any ID set by hand
		/// on a new row is therefore replaced.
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
				// Assigning the value already held raises no events, so the tracker does not mark
				// the row as changed. Strings compare by content here, so assigning an equal but
				// separate string is also a no-op.
				if ((this._ID != value))
				{
					// Changing must come before the field is written, so a listener can still read
					// the old value. Changed comes after, once the new value is in place.
					this.SendPropertyChanging();
					this._ID = value;
					this.SendPropertyChanged("ID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_jalvoTraID", DbType="Int NOT NULL")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2)]
		public int jalvoTraID
		{
			get
			{
				return this._jalvoTraID;
			}
			set
			{
				// The equality check runs before the lock check. Writing the current key again
				// never throws: with _jalvoTraID at 5 and the parent loaded, setting 5 does
				// nothing, while setting 6 throws.
				if ((this._jalvoTraID != value))
				{
					// The key cannot be changed once the parent reference has been loaded or
					// assigned, so this throws ForeignKeyReferenceAlreadyHasValueException. To
					// move this row to another system, set jalvoTraSystem instead.
					if (this._jalvoTraSystem.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._jalvoTraID = value;
					this.SendPropertyChanged("jalvoTraID");
				}
			}
		}
		
		/// <summary>
		/// The 200-character limit and NOT NULL rule come from the mapping and the table, not from
		/// this setter. A 201-character string is accepted here and is rejected only when the
		/// database runs the INSERT or UPDATE.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SQLName", DbType="VarChar(200) NOT NULL", CanBeNull=false)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=3)]
		public string SQLName
		{
			get
			{
				return this._SQLName;
			}
			set
			{
				if ((this._SQLName != value))
				{
					this.SendPropertyChanging();
					this._SQLName = value;
					this.SendPropertyChanged("SQLName");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ValueMember", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=4)]
		public string ValueMember
		{
			get
			{
				return this._ValueMember;
			}
			set
			{
				if ((this._ValueMember != value))
				{
					this.SendPropertyChanging();
					this._ValueMember = value;
					this.SendPropertyChanged("ValueMember");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DisplayMember", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=5)]
		public string DisplayMember
		{
			get
			{
				return this._DisplayMember;
			}
			set
			{
				if ((this._DisplayMember != value))
				{
					this.SendPropertyChanging();
					this._DisplayMember = value;
					this.SendPropertyChanged("DisplayMember");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ColumnName", DbType="VarChar(50)")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=6)]
		public string ColumnName
		{
			get
			{
				return this._ColumnName;
			}
			set
			{
				if ((this._ColumnName != value))
				{
					this.SendPropertyChanging();
					this._ColumnName = value;
					this.SendPropertyChanged("ColumnName");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AllowNull", DbType="Bit")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=7)]
		public System.Nullable<bool> AllowNull
		{
			get
			{
				return this._AllowNull;
			}
			set
			{
				// On Nullable<bool> the != operator is lifted, so null and false count as
				// different. Moving AllowNull from null to false raises both events, while false
				// to false raises none.
				if ((this._AllowNull != value))
				{
					this.SendPropertyChanging();
					this._AllowNull = value;
					this.SendPropertyChanged("AllowNull");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FilterCombo", DbType="Bit")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=8)]
		public System.Nullable<bool> FilterCombo
		{
			get
			{
				return this._FilterCombo;
			}
			set
			{
				if ((this._FilterCombo != value))
				{
					this.SendPropertyChanging();
					this._FilterCombo = value;
					this.SendPropertyChanged("FilterCombo");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AutoHideColumnIfFiltered", DbType="Bit")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=9)]
		public System.Nullable<bool> AutoHideColumnIfFiltered
		{
			get
			{
				return this._AutoHideColumnIfFiltered;
			}
			set
			{
				if ((this._AutoHideColumnIfFiltered != value))
				{
					this.SendPropertyChanging();
					this._AutoHideColumnIfFiltered = value;
					this.SendPropertyChanged("AutoHideColumnIfFiltered");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ListviewCombo", DbType="Bit")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=10)]
		public System.Nullable<bool> ListviewCombo
		{
			get
			{
				return this._ListviewCombo;
			}
			set
			{
				if ((this._ListviewCombo != value))
				{
					this.SendPropertyChanging();
					this._ListviewCombo = value;
					this.SendPropertyChanged("ListviewCombo");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_NoCompanyFilter", DbType="Bit")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=11)]
		public System.Nullable<bool> NoCompanyFilter
		{
			get
			{
				return this._NoCompanyFilter;
			}
			set
			{
				if ((this._NoCompanyFilter != value))
				{
					this.SendPropertyChanging();
					this._NoCompanyFilter = value;
					this.SendPropertyChanged("NoCompanyFilter");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CheckhedValues", DbType="VarChar(500)")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=12)]
		public string CheckhedValues
		{
			get
			{
				return this._CheckhedValues;
			}
			set
			{
				if ((this._CheckhedValues != value))
				{
					this.SendPropertyChanging();
					this._CheckhedValues = value;
					this.SendPropertyChanged("CheckhedValues");
				}
			}
		}
		
		/// <summary>
		/// Filter allows up to 3000 characters, far more than the other text columns. Its length is
		/// likewise checked only by the database.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Filter", DbType="VarChar(3000)")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=13)]
		public string Filter
		{
			get
			{
				return this._Filter;
			}
			set
			{
				if ((this._Filter != value))
				{
					this.SendPropertyChanging();
					this._Filter = value;
					this.SendPropertyChanged("Filter");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SelectList", DbType="VarChar(500)")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=14)]
		public string SelectList
		{
			get
			{
				return this._SelectList;
			}
			set
			{
				if ((this._SelectList != value))
				{
					this.SendPropertyChanging();
					this._SelectList = value;
					this.SendPropertyChanged("SelectList");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DataViewRowFilter", DbType="VarChar(500)")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=15)]
		public string DataViewRowFilter
		{
			get
			{
				return this._DataViewRowFilter;
			}
			set
			{
				if ((this._DataViewRowFilter != value))
				{
					this.SendPropertyChanging();
					this._DataViewRowFilter = value;
					this.SendPropertyChanged("DataViewRowFilter");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_JoinTable", DbType="VarChar(50)")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=16)]
		public string JoinTable
		{
			get
			{
				return this._JoinTable;
			}
			set
			{
				if ((this._JoinTable != value))
				{
					this.SendPropertyChanging();
					this._JoinTable = value;
					this.SendPropertyChanged("JoinTable");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_JoinColumn", DbType="VarChar(50)")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=17)]
		public string JoinColumn
		{
			get
			{
				return this._JoinColumn;
			}
			set
			{
				if ((this._JoinColumn != value))
				{
					this.SendPropertyChanging();
					this._JoinColumn = value;
					this.SendPropertyChanged("JoinColumn");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_JoinValueColumn", DbType="VarChar(50)")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=18)]
		public string JoinValueColumn
		{
			get
			{
				return this._JoinValueColumn;
			}
			set
			{
				if ((this._JoinValueColumn != value))
				{
					this.SendPropertyChanging();
					this._JoinValueColumn = value;
					this.SendPropertyChanged("JoinValueColumn");
				}
			}
		}
		
		/// <summary>
		/// Nothing in this class sets Created, CreatedUser, Lastedit or LasteditUser. They hold
		/// whatever callers or the database put in them.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Created", DbType="DateTime")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=19)]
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
					this.SendPropertyChanging();
					this._Created = value;
					this.SendPropertyChanged("Created");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CreatedUser", DbType="VarChar(50)")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=20)]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Lastedit", DbType="DateTime")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=21)]
		public System.Nullable<System.DateTime> Lastedit
		{
			get
			{
				return this._Lastedit;
			}
			set
			{
				if ((this._Lastedit != value))
				{
					this.SendPropertyChanging();
					this._Lastedit = value;
					this.SendPropertyChanged("Lastedit");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LasteditUser", DbType="VarChar(50)")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=22)]
		public string LasteditUser
		{
			get
			{
				return this._LasteditUser;
			}
			set
			{
				if ((this._LasteditUser != value))
				{
					this.SendPropertyChanging();
					this._LasteditUser = value;
					this.SendPropertyChanged("LasteditUser");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_UseInTableSearch", DbType="Bit")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=23)]
		public System.Nullable<bool> UseInTableSearch
		{
			get
			{
				return this._UseInTableSearch;
			}
			set
			{
				if ((this._UseInTableSearch != value))
				{
					this.SendPropertyChanging();
					this._UseInTableSearch = value;
					this.SendPropertyChanged("UseInTableSearch");
				}
			}
		}
		
		/// <summary>
		/// With no DbType given, the mapping states only that the value cannot be null. The
		/// column's type and length are left to the table itself.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Database", CanBeNull=false)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=24)]
		public string Database
		{
			get
			{
				return this._Database;
			}
			set
			{
				if ((this._Database != value))
				{
					this.SendPropertyChanging();
					this._Database = value;
					this.SendPropertyChanged("Database");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ComboDataViewRowFilter", DbType="VarChar(500)")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=25)]
		public string ComboDataViewRowFilter
		{
			get
			{
				return this._ComboDataViewRowFilter;
			}
			set
			{
				if ((this._ComboDataViewRowFilter != value))
				{
					this.SendPropertyChanging();
					this._ComboDataViewRowFilter = value;
					this.SendPropertyChanged("ComboDataViewRowFilter");
				}
			}
		}
		
		/// <summary>
		/// Unlike the other Bit columns this maps to a plain bool. A new row therefore holds false
		/// until it is set, rather than null.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TranslateDisplayMember", DbType="bit")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=26)]
		public bool TranslateDisplayMember
		{
			get
			{
				return this._TranslateDisplayMember;
			}
			set
			{
				if ((this._TranslateDisplayMember != value))
				{
					this.SendPropertyChanging();
					this._TranslateDisplayMember = value;
					this.SendPropertyChanged("TranslateDisplayMember");
				}
			}
		}
		
		/// <summary>
		/// The association is not a DataMember, so the parent is never serialized. After
		/// deserialization only jalvoTraID says which system this row belongs to.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="jalvoTraSystem_jalvoTraCombo", Storage="_jalvoTraSystem", ThisKey="jalvoTraID", OtherKey="ID", IsForeignKey=true, DeleteOnNull=true, DeleteRule="CASCADE")]
		public jalvoTraSystem jalvoTraSystem
		{
			get
			{
				// Reading Entity may run a deferred query to load the parent when the row is
				// attached to a DataContext and the parent is not yet loaded.
				return this._jalvoTraSystem.Entity;
			}
			set
			{
				// The old parent is captured first, because the EntityRef is cleared below before
				// that parent's collection is updated.
				jalvoTraSystem previousValue = this._jalvoTraSystem.Entity;
				// Also runs when nothing has been loaded or assigned yet. Assigning null to a
				// fresh row still marks the reference as assigned, which locks jalvoTraID from
				// then on.
				if (((previousValue != value) 
							|| (this._jalvoTraSystem.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The reference is cleared before Remove runs. If Remove leads back into
						// this setter with null, previousValue and value are then both null and
						// the reference counts as assigned, so the condition fails and the setter
						// returns instead of recursing.
						this._jalvoTraSystem.Entity = null;
						previousValue.jalvoTraCombos.Remove(this);
					}
					this._jalvoTraSystem.Entity = value;
					if ((value != null))
					{
						// The new parent is already stored at this point. If Add calls back into
						// this setter with the same object, previousValue equals value and the
						// call ends at once.
						value.jalvoTraCombos.Add(this);
						// The field is written directly, bypassing the jalvoTraID setter, which
						// would throw now that the reference is assigned. The key is copied at the
						// moment of assignment: a parent not yet inserted still has ID 0, so 0 is
						// copied.
						this._jalvoTraID = value.ID;
					}
					else
					{
						// Clearing the parent sets the key to 0. This happens through the field
						// alone, with no jalvoTraID change event.
						this._jalvoTraID = default(int);
					}
					// Only "jalvoTraSystem" is reported as changed, even though the foreign key
					// field changed too.
					this.SendPropertyChanged("jalvoTraSystem");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// When nothing is subscribed, for example on a row not attached to a DataContext, this
		/// does nothing. Being virtual, a subclass can add to or replace the notification.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				// Unlike the changing event, each call allocates new args that carry the
				// property's name. This lets bound listeners refresh just that member.
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		private void Initialize()
		{
			// Resets the parent reference to unloaded and unassigned, which leaves jalvoTraID
			// writable again.
			this._jalvoTraSystem = default(EntityRef<jalvoTraSystem>);
		}
		
		/// <summary>
		/// Runs before any member is filled in. The data contract serializer creates the object
		/// without calling the constructor, so Initialize is called here to give the same starting
		/// state.
		/// </summary>
		[global::System.Runtime.Serialization.OnDeserializing()]
		[global::System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public void OnDeserializing(System.Runtime.Serialization.StreamingContext context)
		{
			this.Initialize();
		}
	}
}
#pragma warning restore 1591
