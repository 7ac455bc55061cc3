/*
 * Maps rows of the dbo.EmployeeApps table for LINQ to SQL and for data-contract serialization.
 * Each row has a database-generated key, a required EmployeeID link to an EmployeeReal row, and a
 * series of nullable bit flags. Every setter raises PropertyChanging before writing its field and
 * PropertyChanged after, and only when the value really differs, so a DataContext can track edits.
 * The EmployeeReal association keeps both ends in step: it moves this row between parents'
 * EmployeeApps collections and copies the parent's ID into the key field. Initialize prepares the
 * association holder for both construction and deserialization.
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
	using System.Runtime.Serialization;

	/// <summary>
	/// DataContract serialization is opt-in, so only members marked DataMember are written;
	/// EmployeeReal has no such mark, so the related employee is not serialized with this row.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.EmployeeApps")]
	[global::System.Runtime.Serialization.DataContractAttribute()]
	public class EmployeeApp : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// A single args instance with an empty property name is reused for every PropertyChanging
		/// raise, so no allocation happens per change, but listeners cannot learn from it which
		/// property is changing.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ID;
		
		private int _EmployeeID;
		
		/// <summary>
		/// Every flag field is a nullable bool because its Bit column allows NULL, so each flag has
		/// three states: true, false and null.
		/// </summary>
		private System.Nullable<bool> _ERP;
		
		private System.Nullable<bool> _VirtualPBX;
		
		private System.Nullable<bool> _SB1;
		
		private System.Nullable<bool> _SB2;
		
		private System.Nullable<bool> _Communicator;
		
		private System.Nullable<bool> _VirtualStatistics;
		
		private System.Nullable<bool> _TurboTrack;
		
		private System.Nullable<bool> _AppCommunicator;
		
		private System.Nullable<bool> _groupTrips;
		
		private System.Nullable<bool> _timeline;
		
		private System.Nullable<bool> _stoptimes;
		
		private System.Nullable<bool> _multiplevehicles;
		
		private System.Nullable<bool> _sidebarlock;
		
		private System.Nullable<bool> _groupbyday;
		
		private System.Nullable<bool> _IPOffice;
		
		private System.Nullable<bool> _Supervisor;
		
		private System.Nullable<bool> _OnCallShowPopUp;
		
		private System.Nullable<bool> _ReadOnlyAccess;
		
		/// <summary>
		/// Holds the related EmployeeReal; HasLoadedOrAssignedValue reports whether it has been
		/// fetched or set, which the EmployeeID setter and the association setter both test.
		/// </summary>
		private EntityRef<EmployeeReal> _EmployeeReal;
		
		public EmployeeApp()
		{
			// Runs the same setup that OnDeserializing repeats.
			this.Initialize();
		}

		/// <summary>
		/// The database assigns this identity value; AutoSync.OnInsert reads it back into _ID after
		/// an insert, so it is 0 on a new object until submitted.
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
				// The equality guard means assigning the current value raises no events, so the
				// entity is not marked as changed.
				if ((this._ID != value))
				{
					// PropertyChanging must come before the field write so a change tracker can
					// record the original state first.
					this.SendPropertyChanging();
					this._ID = value;
					this.SendPropertyChanged("ID");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EmployeeID", DbType="Int NOT NULL")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2)]
		public int EmployeeID
		{
			get
			{
				return this._EmployeeID;
			}
			set
			{
				if ((this._EmployeeID != value))
				{
					// Once the association has been loaded or assigned, the key can only change
					// through the EmployeeReal property; for example, reading app.EmployeeReal and
					// then setting EmployeeID = 5 throws.
					if (this._EmployeeReal.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._EmployeeID = value;
					this.SendPropertyChanged("EmployeeID");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ERP", DbType="Bit")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=3)]
		public System.Nullable<bool> ERP
		{
			get
			{
				return this._ERP;
			}
			set
			{
				// Lifted comparison on nullable bools treats null and false as different, so
				// setting false on a null flag does raise both events.
				if ((this._ERP != value))
				{
					this.SendPropertyChanging();
					this._ERP = value;
					this.SendPropertyChanged("ERP");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_VirtualPBX", DbType="Bit")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=4)]
		public System.Nullable<bool> VirtualPBX
		{
			get
			{
				return this._VirtualPBX;
			}
			set
			{
				if ((this._VirtualPBX != value))
				{
					this.SendPropertyChanging();
					this._VirtualPBX = value;
					this.SendPropertyChanged("VirtualPBX");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SB1", DbType="Bit")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=5)]
		public System.Nullable<bool> SB1
		{
			get
			{
				return this._SB1;
			}
			set
			{
				if ((this._SB1 != value))
				{
					this.SendPropertyChanging();
					this._SB1 = value;
					this.SendPropertyChanged("SB1");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SB2", DbType="Bit")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=6)]
		public System.Nullable<bool> SB2
		{
			get
			{
				return this._SB2;
			}
			set
			{
				if ((this._SB2 != value))
				{
					this.SendPropertyChanging();
					this._SB2 = value;
					this.SendPropertyChanged("SB2");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Communicator", DbType="Bit")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=7)]
		public System.Nullable<bool> Communicator
		{
			get
			{
				return this._Communicator;
			}
			set
			{
				if ((this._Communicator != value))
				{
					this.SendPropertyChanging();
					this._Communicator = value;
					this.SendPropertyChanged("Communicator");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_VirtualStatistics", DbType="Bit")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=8)]
		public System.Nullable<bool> VirtualStatistics
		{
			get
			{
				return this._VirtualStatistics;
			}
			set
			{
				if ((this._VirtualStatistics != value))
				{
					this.SendPropertyChanging();
					this._VirtualStatistics = value;
					this.SendPropertyChanged("VirtualStatistics");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TurboTrack", DbType="Bit")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=9)]
		public System.Nullable<bool> TurboTrack
		{
			get
			{
				return this._TurboTrack;
			}
			set
			{
				if ((this._TurboTrack != value))
				{
					this.SendPropertyChanging();
					this._TurboTrack = value;
					this.SendPropertyChanged("TurboTrack");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AppCommunicator", DbType="Bit")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=10)]
		public System.Nullable<bool> AppCommunicator
		{
			get
			{
				return this._AppCommunicator;
			}
			set
			{
				if ((this._AppCommunicator != value))
				{
					this.SendPropertyChanging();
					this._AppCommunicator = value;
					this.SendPropertyChanged("AppCommunicator");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_groupTrips", DbType="Bit")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=11)]
		public System.Nullable<bool> groupTrips
		{
			get
			{
				return this._groupTrips;
			}
			set
			{
				if ((this._groupTrips != value))
				{
					this.SendPropertyChanging();
					this._groupTrips = value;
					this.SendPropertyChanged("groupTrips");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_timeline", DbType="Bit")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=12)]
		public System.Nullable<bool> timeline
		{
			get
			{
				return this._timeline;
			}
			set
			{
				if ((this._timeline != value))
				{
					this.SendPropertyChanging();
					this._timeline = value;
					this.SendPropertyChanged("timeline");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_stoptimes", DbType="Bit")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=13)]
		public System.Nullable<bool> stoptimes
		{
			get
			{
				return this._stoptimes;
			}
			set
			{
				if ((this._stoptimes != value))
				{
					this.SendPropertyChanging();
					this._stoptimes = value;
					this.SendPropertyChanged("stoptimes");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_multiplevehicles", DbType="Bit")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=14)]
		public System.Nullable<bool> multiplevehicles
		{
			get
			{
				return this._multiplevehicles;
			}
			set
			{
				if ((this._multiplevehicles != value))
				{
					this.SendPropertyChanging();
					this._multiplevehicles = value;
					this.SendPropertyChanged("multiplevehicles");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_sidebarlock", DbType="Bit")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=15)]
		public System.Nullable<bool> sidebarlock
		{
			get
			{
				return this._sidebarlock;
			}
			set
			{
				if ((this._sidebarlock != value))
				{
					this.SendPropertyChanging();
					this._sidebarlock = value;
					this.SendPropertyChanged("sidebarlock");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_groupbyday", DbType="Bit")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=16)]
		public System.Nullable<bool> groupbyday
		{
			get
			{
				return this._groupbyday;
			}
			set
			{
				if ((this._groupbyday != value))
				{
					this.SendPropertyChanging();
					this._groupbyday = value;
					this.SendPropertyChanged("groupbyday");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IPOffice", DbType="Bit")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=17)]
		public System.Nullable<bool> IPOffice
		{
			get
			{
				return this._IPOffice;
			}
			set
			{
				if ((this._IPOffice != value))
				{
					this.SendPropertyChanging();
					this._IPOffice = value;
					this.SendPropertyChanged("IPOffice");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Supervisor", DbType="Bit")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=18)]
		public System.Nullable<bool> Supervisor
		{
			get
			{
				return this._Supervisor;
			}
			set
			{
				if ((this._Supervisor != value))
				{
					this.SendPropertyChanging();
					this._Supervisor = value;
					this.SendPropertyChanged("Supervisor");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_OnCallShowPopUp", DbType="Bit")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=19)]
		public System.Nullable<bool> OnCallShowPopUp
		{
			get
			{
				return this._OnCallShowPopUp;
			}
			set
			{
				if ((this._OnCallShowPopUp != value))
				{
					this.SendPropertyChanging();
					this._OnCallShowPopUp = value;
					this.SendPropertyChanged("OnCallShowPopUp");
				}
			}
		}

		/// <summary>
		/// DataMember orders run from 1 to 20 without gaps, so the serialized member order follows
		/// the declared column order.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ReadOnlyAccess", DbType="Bit")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=20)]
		public System.Nullable<bool> ReadOnlyAccess
		{
			get
			{
				return this._ReadOnlyAccess;
			}
			set
			{
				if ((this._ReadOnlyAccess != value))
				{
					this.SendPropertyChanging();
					this._ReadOnlyAccess = value;
					this.SendPropertyChanged("ReadOnlyAccess");
				}
			}
		}
		
		/// <summary>
		/// DeleteOnNull makes LINQ to SQL delete this row on submit when EmployeeReal is set to
		/// null, instead of keeping a row with no parent; ThisKey/OtherKey pair EmployeeID here
		/// with ID on EmployeeReal.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="EmployeeReal_EmployeeApp", Storage="_EmployeeReal", ThisKey="EmployeeID", OtherKey="ID", IsForeignKey=true, DeleteOnNull=true, DeleteRule="CASCADE")]
		public EmployeeReal EmployeeReal
		{
			get
			{
				return this._EmployeeReal.Entity;
			}
			set
			{
				EmployeeReal previousValue = this._EmployeeReal.Entity;
				// The second condition lets the very first assignment proceed even if it matches
				// the unloaded default (for example null), so the reference becomes marked as
				// assigned.
				if (((previousValue != value) 
							|| (this._EmployeeReal.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The old link is cleared on this side before the old parent's collection
						// is told to drop this row, so during that call this object no longer
						// points at the old parent.
						this._EmployeeReal.Entity = null;
						previousValue.EmployeeApps.Remove(this);
					}
					this._EmployeeReal.Entity = value;
					if ((value != null))
					{
						// Adding to the new parent's collection keeps the parent side consistent
						// with the reference just stored.
						value.EmployeeApps.Add(this);
						// Writes the backing field directly because the EmployeeID setter would
						// throw now that the reference has a value; as a result no separate
						// EmployeeID change event is raised.
						this._EmployeeID = value.ID;
					}
					else
					{
						// Clearing the association resets the key to 0, which, together with
						// DeleteOnNull, leaves the row marked for deletion rather than pointing at
						// a parent.
						this._EmployeeID = default(int);
					}
					// One PropertyChanged is raised for the association as a whole, after both
					// collections and the key have been updated.
					this.SendPropertyChanged("EmployeeReal");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		protected virtual void SendPropertyChanging()
		{
			// Nothing is raised when no handler is attached; being virtual, a subclass can replace
			// how the notification is sent.
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				// Unlike the changing event, each changed event gets fresh args carrying the
				// actual property name.
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		private void Initialize()
		{
			// Resets the holder to an empty EntityRef with no loaded or assigned value, so the
			// first access or assignment follows the not-yet-loaded path.
			this._EmployeeReal = default(EntityRef<EmployeeReal>);
		}

		[global::System.Runtime.Serialization.OnDeserializing()]
		[global::System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
		public void OnDeserializing(StreamingContext context)
		{
			// The data-contract serializer does not run the constructor, so the setup it would
			// have done is repeated here before any members are filled in.
			Initialize();
		}
	}
}
#pragma warning restore 1591
