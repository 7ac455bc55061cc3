/*
 * Maps the dbo.CommandTypes table for LINQ to SQL and for data-contract serialization. It holds an
 * identity key and the set of jalvoTraSystem rows whose CommandType column holds that key. The ID
 * setter raises PropertyChanging before a change and PropertyChanged after it, so a DataContext
 * can track edits. The child set is built with attach and detach callbacks that keep each child's
 * CommandType1 reference in step. The serialization hooks rebuild the set on deserialize and hide
 * an unloaded set while serializing.
 */
#pragma warning disable 1591

namespace WebOrderDB
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.ComponentModel;
	using System;

	/// <summary>
	/// How a jalvoTraSystem row fetches its data. The parent side of jalvoTraSystem.CommandType1,
	/// keyed by jalvoTraSystem.CommandType.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.CommandTypes")]
	[global::System.Runtime.Serialization.DataContractAttribute()]
	public class CommandType : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One shared args instance with an empty name is reused for every PropertyChanging event,
		/// because the property name is not reported there.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ID;
		
		private EntitySet<jalvoTraSystem> _jalvoTraSystems;
		
		public CommandType()
		{
			this.Initialize();
		}
		
		/// <summary>
		/// The database assigns the value on insert, and AutoSync.OnInsert copies it back into the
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
				// Only a real change raises the events, so assigning the current value does not
				// mark the entity modified.
				if ((this._ID != value))
				{
					this.SendPropertyChanging();
					this._ID = value;
					this.SendPropertyChanged("ID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="CommandType_jalvoTraSystem", Storage="_jalvoTraSystems", ThisKey="ID", OtherKey="CommandType")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2, EmitDefaultValue=false)]
		public EntitySet<jalvoTraSystem> jalvoTraSystems
		{
			get
			{
				// While serializing, a set that was never loaded or assigned is returned as null,
				// and EmitDefaultValue=false then leaves it out instead of loading the rows.
				if ((this.serializing && (this._jalvoTraSystems.HasLoadedOrAssignedValues == false)))
				{
					return null;
				}
				return this._jalvoTraSystems;
			}
			set
			{
				// Assign replaces the set's contents, so the attach and detach callbacks run for
				// the items rather than the set object being swapped.
				this._jalvoTraSystems.Assign(value);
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
		
		private void attach_jalvoTraSystems(jalvoTraSystem entity)
		{
			this.SendPropertyChanging();
			// Adding a child to the set runs this callback, which points the child's CommandType1
			// back at this row so both sides agree.
			entity.CommandType1 = this;
		}
		
		private void detach_jalvoTraSystems(jalvoTraSystem entity)
		{
			this.SendPropertyChanging();
			// Removal from the set clears the child's reference to this row.
			entity.CommandType1 = null;
		}
		
		private void Initialize()
		{
			// Called from the constructor and from OnDeserializing. Data-contract deserialization
			// skips constructors, so without this call the set would be null afterwards.
			this._jalvoTraSystems = new EntitySet<jalvoTraSystem>(new Action<jalvoTraSystem>(this.attach_jalvoTraSystems), new Action<jalvoTraSystem>(this.detach_jalvoTraSystems));
		}
		
		private bool serializing;
		
		[global::System.Runtime.Serialization.OnSerializing()]
		[global::System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public void OnSerializing(System.Runtime.Serialization.StreamingContext context)
		{
			// Read by the jalvoTraSystems getter to decide whether to hide an unloaded set.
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
			this.Initialize();
		}
	}
}
#pragma warning restore 1591
