/*
 * Maps one row of the dbo.jalvoTraSetup table for LINQ to SQL and for data contract serialization.
 * Each column sits in a private field behind a property. That property's setter acts only on a
 * real change: it raises PropertyChanging, writes the field and then raises PropertyChanged. Three
 * EntityRef fields hold the related rows reached through Company, OfferReport_ERPAttachedFileID
 * and OrderReport_ERPAttachedFileID. The association setters keep the reference, the other side's
 * collection and the id column in step, while the matching id setters refuse a different value
 * once their reference is loaded or assigned. Initialize resets the references both when the
 * object is built and before it is deserialized.
 */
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
	/// LINQ to SQL reads and writes the table named in TableAttribute. With DataContract, only
	/// members marked DataMember are serialized, which here means the fourteen column properties,
	/// so the three association properties never travel with the object.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.jalvoTraSetup")]
	[global::System.Runtime.Serialization.DataContractAttribute()]
	public class jalvoTraSetup : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// Every SendPropertyChanging call passes this one shared instance. Listeners are told only
		/// that some value of this object is about to change, not which one, and no new args object
		/// is created per change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		#region Private fields for all columns...

		private int _Id;

		private System.Nullable<int> _Company;

		private System.Nullable<int> _OfferReport_ERPAttachedFileID;

		private System.Nullable<int> _OrderReport_ERPAttachedFileID;

		private System.Nullable<int> _TaskReport_ERPAttachedFileID;

		private System.Nullable<int> _PortingDocumentReport_ERPAttachedFileID;

		private System.Nullable<int> _PortingFastnet_ERPAttachedFileID;

		private System.Nullable<int> _DeliveryNote_ERPAttachedFileID;

		private System.Nullable<int> _OrderConfirmedCommandGroupID;

		private System.Nullable<decimal> _Leasing36;

		private System.Nullable<System.DateTime> _Created;

		private string _CreatedUser;

		private System.Nullable<System.DateTime> _Lastedit;

		private string _LasteditUser;

		#endregion
		

		#region Foreign keys for all associations...

		/// <summary>
		/// Holds the offer report file row. Its key is mirrored in _OfferReport_ERPAttachedFileID,
		/// and the association setter keeps the two in step.
		/// </summary>
		private EntityRef<jalvoTraAttachedFile> _jalvoTraAttachedFile;

		/// <summary>
		/// Holds a second reference into the same file table. It is tied to
		/// _OrderReport_ERPAttachedFileID and to the file's jalvoTraSetups1 collection rather than
		/// jalvoTraSetups.
		/// </summary>
		private EntityRef<jalvoTraAttachedFile> _jalvoTraAttachedFile1;

		/// <summary>
		/// Holds the related Company row, whose key is mirrored in the _Company field.
		/// </summary>
		private EntityRef<Company> _Company1;

		#endregion


		#region Constructor...

		public jalvoTraSetup()
		{
			// Initialize touches only the three EntityRef fields. The column fields keep their C#
			// defaults, so Id starts at 0 and every nullable column starts as null until it is set
			// or loaded.
			this.Initialize();
		}
		#endregion


		#region Table/View columns properties...

		/// <summary>
		/// Because of IsDbGenerated with AutoSync.OnInsert, any Id set before insert is not what
		/// the row gets: after the insert is submitted, the database's identity value is read back
		/// into _Id.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Id", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order = 1)]
		public int Id
		{
			get
			{
				return this._Id;
			}
			set
			{
				// Assigning the value the property already holds raises no events. The change
				// tracker therefore sees nothing to save.
				if ((this._Id != value))
				{
					// PropertyChanging has to fire before the field is written, so that a tracker
					// listening to it can take a copy of the original values first.
					this.SendPropertyChanging();
					this._Id = value;
					this.SendPropertyChanged("Id");
				}
			}
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Company", DbType="Int")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order = 2)]
		public System.Nullable<int> Company
		{
			get
			{
				return this._Company;
			}
			set
			{
				// This is a nullable comparison. Null against null counts as equal and null
				// against 5 as different, so clearing an id that is already null does nothing.
				if ((this._Company != value))
				{
					// Once Company1 has been loaded or assigned, only Company1 may move this id.
					// Setting a different id here then throws, while setting the same id still
					// passes because of the equality check above.
					if (this._Company1.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._Company = value;
					this.SendPropertyChanged("Company");
				}
			}
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_OfferReport_ERPAttachedFileID", DbType="Int")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order = 3)]
		public System.Nullable<int> OfferReport_ERPAttachedFileID
		{
			get
			{
				return this._OfferReport_ERPAttachedFileID;
			}
			set
			{
				if ((this._OfferReport_ERPAttachedFileID != value))
				{
					// The offer id is locked the same way once the jalvoTraAttachedFile
					// reference is loaded or assigned. Reassign it through that property.
					if (this._jalvoTraAttachedFile.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._OfferReport_ERPAttachedFileID = value;
					this.SendPropertyChanged("OfferReport_ERPAttachedFileID");
				}
			}
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_OrderReport_ERPAttachedFileID", DbType="Int")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order = 4)]
		public System.Nullable<int> OrderReport_ERPAttachedFileID
		{
			get
			{
				return this._OrderReport_ERPAttachedFileID;
			}
			set
			{
				if ((this._OrderReport_ERPAttachedFileID != value))
				{
					// The order id is tied to jalvoTraAttachedFile1, not to
					// jalvoTraAttachedFile, and is locked once that reference is loaded or
					// assigned.
					if (this._jalvoTraAttachedFile1.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._OrderReport_ERPAttachedFileID = value;
					this.SendPropertyChanged("OrderReport_ERPAttachedFileID");
				}
			}
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TaskReport_ERPAttachedFileID", DbType="Int")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order = 5)]
		public System.Nullable<int> TaskReport_ERPAttachedFileID
		{
			get
			{
				return this._TaskReport_ERPAttachedFileID;
			}
			set
			{
				// No association guards this id, so it can change at any time without a reference
				// check. The same holds for the porting, delivery note and command group ids that
				// follow.
				if ((this._TaskReport_ERPAttachedFileID != value))
				{
					this.SendPropertyChanging();
					this._TaskReport_ERPAttachedFileID = value;
					this.SendPropertyChanged("TaskReport_ERPAttachedFileID");
				}
			}
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PortingDocumentReport_ERPAttachedFileID", DbType="Int")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order = 6)]
		public System.Nullable<int> PortingDocumentReport_ERPAttachedFileID
		{
			get
			{
				return this._PortingDocumentReport_ERPAttachedFileID;
			}
			set
			{
				if ((this._PortingDocumentReport_ERPAttachedFileID != value))
				{
					this.SendPropertyChanging();
					this._PortingDocumentReport_ERPAttachedFileID = value;
					this.SendPropertyChanged("PortingDocumentReport_ERPAttachedFileID");
				}
			}
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PortingFastnet_ERPAttachedFileID", DbType="Int")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order = 7)]
		public System.Nullable<int> PortingFastnet_ERPAttachedFileID
		{
			get
			{
				return this._PortingFastnet_ERPAttachedFileID;
			}
			set
			{
				if ((this._PortingFastnet_ERPAttachedFileID != value))
				{
					this.SendPropertyChanging();
					this._PortingFastnet_ERPAttachedFileID = value;
					this.SendPropertyChanged("PortingFastnet_ERPAttachedFileID");
				}
			}
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DeliveryNote_ERPAttachedFileID", DbType="Int")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order = 8)]
		public System.Nullable<int> DeliveryNote_ERPAttachedFileID
		{
			get
			{
				return this._DeliveryNote_ERPAttachedFileID;
			}
			set
			{
				if ((this._DeliveryNote_ERPAttachedFileID != value))
				{
					this.SendPropertyChanging();
					this._DeliveryNote_ERPAttachedFileID = value;
					this.SendPropertyChanged("DeliveryNote_ERPAttachedFileID");
				}
			}
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_OrderConfirmedCommandGroupID", DbType="Int")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order = 9)]
		public System.Nullable<int> OrderConfirmedCommandGroupID
		{
			get
			{
				return this._OrderConfirmedCommandGroupID;
			}
			set
			{
				if ((this._OrderConfirmedCommandGroupID != value))
				{
					this.SendPropertyChanging();
					this._OrderConfirmedCommandGroupID = value;
					this.SendPropertyChanged("OrderConfirmedCommandGroupID");
				}
			}
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Leasing36", DbType="Decimal(18,2)")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order = 10)]
		public System.Nullable<decimal> Leasing36
		{
			get
			{
				return this._Leasing36;
			}
			set
			{
				// Nullable decimals compare by value. Changing 1.0m to 1.00m counts as no change
				// and raises no events, although the scale differs.
				if ((this._Leasing36 != value))
				{
					this.SendPropertyChanging();
					this._Leasing36 = value;
					this.SendPropertyChanged("Leasing36");
				}
			}
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Created", DbType="DateTime")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order = 11)]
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
					// Nothing in this class stamps Created, Lastedit or their user columns;
					// callers must set them like any other column.
					this.SendPropertyChanging();
					this._Created = value;
					this.SendPropertyChanged("Created");
				}
			}
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CreatedUser", DbType="VarChar(50)")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order = 12)]
		public string CreatedUser
		{
			get
			{
				return this._CreatedUser;
			}
			set
			{
				// The string != operator compares content with case sensitivity. Changing "abc" to
				// "ABC" counts as a change, and null and "" also differ. The setter does not check
				// the VarChar(50) length.
				if ((this._CreatedUser != value))
				{
					this.SendPropertyChanging();
					this._CreatedUser = value;
					this.SendPropertyChanged("CreatedUser");
				}
			}
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Lastedit", DbType="DateTime")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order = 13)]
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

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LasteditUser", DbType="VarChar(50)")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order = 14)]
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
		#endregion


		#region Foreign keys properties...

		/// <summary>
		/// Maps OfferReport_ERPAttachedFileID. The reverse side is the file's jalvoTraSetups
		/// collection.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="jalvoTraAttachedFile_jalvoTraSetup", Storage="_jalvoTraAttachedFile", ThisKey="OfferReport_ERPAttachedFileID", OtherKey="Id", IsForeignKey=true)]
		public jalvoTraAttachedFile jalvoTraAttachedFile
		{
			get
			{
				return this._jalvoTraAttachedFile.Entity;
			}
			set
			{
				// The body also runs when the reference has never been loaded or assigned. So even
				// a first assignment of null goes through, marks the reference as assigned, and
				// from then on blocks the OfferReport_ERPAttachedFileID setter.
				jalvoTraAttachedFile previousValue = this._jalvoTraAttachedFile.Entity;
				if (((previousValue != value) 
							|| (this._jalvoTraAttachedFile.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// Entity is cleared before Remove. If this property is set to null again
						// while Remove runs, that nested call finds a null previous value equal to
						// the new null with the assigned flag already set, and it returns at once.
						this._jalvoTraAttachedFile.Entity = null;
						previousValue.jalvoTraSetups.Remove(this);
					}
					this._jalvoTraAttachedFile.Entity = value;
					if ((value != null))
					{
						// Adding this object to the file's collection keeps both sides of the link
						// in agreement before the id is copied.
						value.jalvoTraSetups.Add(this);
						// The id is copied from value.Id at this moment, so a file object whose Id
						// is still 0 gives 0 here.
						this._OfferReport_ERPAttachedFileID = value.Id;
					}
					else
					{
						// Setting the reference to null also sets the offer id column to null, so
						// a saved row would hold no offer file.
						this._OfferReport_ERPAttachedFileID = default(Nullable<int>);
					}
					// The event names the association property only. OfferReport_ERPAttachedFileID
					// changed as well but gets no event of its own.
					this.SendPropertyChanged("jalvoTraAttachedFile");
				}
			}
		}

		/// <summary>
		/// Maps OrderReport_ERPAttachedFileID. The reverse side is the file's jalvoTraSetups1
		/// collection.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="jalvoTraAttachedFile_jalvoTraSetup1", Storage="_jalvoTraAttachedFile1", ThisKey="OrderReport_ERPAttachedFileID", OtherKey="Id", IsForeignKey=true)]
		public jalvoTraAttachedFile jalvoTraAttachedFile1
		{
			get
			{
				return this._jalvoTraAttachedFile1.Entity;
			}
			set
			{
				jalvoTraAttachedFile previousValue = this._jalvoTraAttachedFile1.Entity;
				if (((previousValue != value) 
							|| (this._jalvoTraAttachedFile1.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._jalvoTraAttachedFile1.Entity = null;
						// This detaches from jalvoTraSetups1, the collection for this second
						// association, not from jalvoTraSetups.
						previousValue.jalvoTraSetups1.Remove(this);
					}
					this._jalvoTraAttachedFile1.Entity = value;
					if ((value != null))
					{
						value.jalvoTraSetups1.Add(this);
						// This keeps OrderReport_ERPAttachedFileID in step with
						// jalvoTraAttachedFile1, the second association to the same file table.
						this._OrderReport_ERPAttachedFileID = value.Id;
					}
					else
					{
						// Null clears only OrderReport_ERPAttachedFileID. The offer id and its
						// reference are left untouched.
						this._OrderReport_ERPAttachedFileID = default(Nullable<int>);
					}
					this.SendPropertyChanged("jalvoTraAttachedFile1");
				}
			}
		}

		/// <summary>
		/// The other side's key is ID in capitals. Company and jalvoTraAttachedFile both expose a
		/// collection named jalvoTraSetups, and each association works on its own class's
		/// collection.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Company_jalvoTraSetup", Storage="_Company1", ThisKey="Company", OtherKey="ID", IsForeignKey=true)]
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
						// Removing this object from the old company's list and adding it to the
						// new one moves the setup between companies within a single assignment.
						previousValue.jalvoTraSetups.Remove(this);
					}
					this._Company1.Entity = value;
					if ((value != null))
					{
						value.jalvoTraSetups.Add(this);
						// _Company is written directly, skipping the Company setter and its lock
						// check. Only Company1 is announced, so listeners to Company get no event
						// for the id change.
						this._Company = value.ID;
					}
					else
					{
						this._Company = default(Nullable<int>);
					}
					this.SendPropertyChanged("Company1");
				}
			}
		}
		#endregion
		

		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// The method is virtual, so a subclass can change how the notification goes out. With no
		/// subscribers nothing is raised.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Unlike the changing event, each call builds new args naming the property. The name is
		/// the association name when a reference moved, and the column name otherwise.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		/// <summary>
		/// Each EntityRef is returned to its default: no entity and no loaded or assigned value. In
		/// that state the guarded id setters accept changes and the association setters always run
		/// on first use.
		/// </summary>
		private void Initialize()
		{
			this._jalvoTraAttachedFile = default(EntityRef<jalvoTraAttachedFile>);
			this._jalvoTraAttachedFile1 = default(EntityRef<jalvoTraAttachedFile>);
			this._Company1 = default(EntityRef<Company>);
		}
		
		[global::System.Runtime.Serialization.OnDeserializingAttribute()]
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public void OnDeserializing(System.Runtime.Serialization.StreamingContext context)
		{
			// Data contract deserialization does not run constructors. This hook, called before
			// the serialized columns are filled in, gives the EntityRef fields the same start a
			// new object gets.
			this.Initialize();
		}
	}
}
