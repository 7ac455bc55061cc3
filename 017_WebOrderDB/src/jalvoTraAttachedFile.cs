/*
 * Maps one row of dbo.jalvoTraAttachedFiles for LINQ to SQL with a database-generated Id and two
 * collections of jalvoTraSetup rows. The rows are matched on OfferReport_ERPAttachedFileID and
 * OrderReport_ERPAttachedFileID. Initialize builds each collection as an EntitySet with attach and
 * detach callbacks that set the matching reference on the setup, so adding or removing a setup
 * updates both sides. A serializing flag is raised between the OnSerializing and OnSerialized
 * callbacks. While it is set, the getters hand the serializer null for sets that were never
 * loaded.
 */
#pragma warning disable 1591

namespace WebOrderDB
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.ComponentModel;
	using System;

	/// <summary>
	/// A stored file. jalvoTraSetup points at it twice: the offer report template
	/// (jalvoTraSetups) and the order report template (jalvoTraSetups1).
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.jalvoTraAttachedFiles")]
	[global::System.Runtime.Serialization.DataContractAttribute()]
	public class jalvoTraAttachedFile : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _Id;
		
		private EntitySet<jalvoTraSetup> _jalvoTraSetups;
		
		private EntitySet<jalvoTraSetup> _jalvoTraSetups1;
		
		public jalvoTraAttachedFile()
		{
			this.Initialize();
		}
		
		/// <summary>
		/// Identity column: the database assigns the value, and AutoSync.OnInsert writes it back
		/// here after an insert.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Id", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1)]
		public int Id
		{
			get
			{
				return this._Id;
			}
			set
			{
				if ((this._Id != value))
				{
					this.SendPropertyChanging();
					this._Id = value;
					this.SendPropertyChanged("Id");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="jalvoTraAttachedFile_jalvoTraSetup", Storage="_jalvoTraSetups", ThisKey="Id", OtherKey="OfferReport_ERPAttachedFileID")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2, EmitDefaultValue=false)]
		public EntitySet<jalvoTraSetup> jalvoTraSetups
		{
			get
			{
				// An unloaded set returns null during serialization, so EmitDefaultValue=false
				// leaves it out. Otherwise the serializer would enumerate the whole set, and so
				// load it.
				if ((this.serializing && (this._jalvoTraSetups.HasLoadedOrAssignedValues == false)))
				{
					return null;
				}
				return this._jalvoTraSetups;
			}
			set
			{
				// Assign fills the existing EntitySet rather than swapping the instance, so the
				// callbacks wired in Initialize stay in place.
				this._jalvoTraSetups.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="jalvoTraAttachedFile_jalvoTraSetup1", Storage="_jalvoTraSetups1", ThisKey="Id", OtherKey="OrderReport_ERPAttachedFileID")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=3, EmitDefaultValue=false)]
		public EntitySet<jalvoTraSetup> jalvoTraSetups1
		{
			get
			{
				if ((this.serializing && (this._jalvoTraSetups1.HasLoadedOrAssignedValues == false)))
				{
					return null;
				}
				return this._jalvoTraSetups1;
			}
			set
			{
				this._jalvoTraSetups1.Assign(value);
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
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
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		/// <summary>
		/// Runs when a setup joins the offer set and points the setup's jalvoTraAttachedFile at
		/// this file. The unsuffixed set must stay paired with jalvoTraAttachedFile, and the 1 set
		/// with jalvoTraAttachedFile1.
		/// </summary>
		private void attach_jalvoTraSetups(jalvoTraSetup entity)
		{
			this.SendPropertyChanging();
			entity.jalvoTraAttachedFile = this;
		}
		
		private void detach_jalvoTraSetups(jalvoTraSetup entity)
		{
			this.SendPropertyChanging();
			entity.jalvoTraAttachedFile = null;
		}
		
		/// <summary>
		/// The same pairing for the order set, through jalvoTraAttachedFile1.
		/// </summary>
		private void attach_jalvoTraSetups1(jalvoTraSetup entity)
		{
			this.SendPropertyChanging();
			entity.jalvoTraAttachedFile1 = this;
		}
		
		private void detach_jalvoTraSetups1(jalvoTraSetup entity)
		{
			this.SendPropertyChanging();
			entity.jalvoTraAttachedFile1 = null;
		}
		
		private void Initialize()
		{
			this._jalvoTraSetups = new EntitySet<jalvoTraSetup>(new Action<jalvoTraSetup>(this.attach_jalvoTraSetups), new Action<jalvoTraSetup>(this.detach_jalvoTraSetups));
			this._jalvoTraSetups1 = new EntitySet<jalvoTraSetup>(new Action<jalvoTraSetup>(this.attach_jalvoTraSetups1), new Action<jalvoTraSetup>(this.detach_jalvoTraSetups1));
		}
		
		/// <summary>
		/// True only between OnSerializing and OnSerialized; both set getters read it.
		/// </summary>
		private bool serializing;
		
		[global::System.Runtime.Serialization.OnSerializing()]
		[global::System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public void OnSerializing(System.Runtime.Serialization.StreamingContext context)
		{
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
			// DataContractSerializer does not run constructors, so the two sets and their
			// callbacks are created here before members are read in.
			this.Initialize();
		}
	}
}
#pragma warning restore 1591
