/*
 * Maps one row of dbo.jalvoTraWidgets for LINQ to SQL, where jalvoTraID is the foreign key to a
 * jalvoTraSystem and a reference holds that system. Setters announce a change before and after
 * writing. Assigning jalvoTraSystem takes the widget out of the previous system's jalvoTraWidgets
 * and puts it into the new system's. It also copies the new system's ID into jalvoTraID, which
 * keeps the key, the reference and both collections consistent. Initialize resets the reference
 * from the constructor and before deserialization.
 */
#pragma warning disable 1591

namespace WebOrderDB
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.ComponentModel;
	using System;

	/// <summary>
	/// A widget shown by one jalvoTraSystem program, keyed by jalvoTraID.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.jalvoTraWidgets")]
	[global::System.Runtime.Serialization.DataContractAttribute()]
	public class jalvoTraWidget : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ID;
		
		private int _jalvoTraID;
		
		private EntityRef<jalvoTraSystem> _jalvoTraSystem;
		
		public jalvoTraWidget()
		{
			this.Initialize();
		}
		
		/// <summary>
		/// Identity key set by the database and read back on insert through AutoSync.OnInsert.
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
				if ((this._ID != value))
				{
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
				if ((this._jalvoTraID != value))
				{
					// A direct key change throws once a system is loaded or assigned; move the
					// widget through jalvoTraSystem instead.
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="jalvoTraSystem_jalvoTraWidget", Storage="_jalvoTraSystem", ThisKey="jalvoTraID", OtherKey="ID", IsForeignKey=true)]
		public jalvoTraSystem jalvoTraSystem
		{
			get
			{
				return this._jalvoTraSystem.Entity;
			}
			set
			{
				jalvoTraSystem previousValue = this._jalvoTraSystem.Entity;
				if (((previousValue != value) 
							|| (this._jalvoTraSystem.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// Cleared before Remove, so the detach callback, which assigns null back
						// here, finds nothing to change and stops.
						this._jalvoTraSystem.Entity = null;
						previousValue.jalvoTraWidgets.Remove(this);
					}
					this._jalvoTraSystem.Entity = value;
					if ((value != null))
					{
						// Entity is set before Add, so the attach callback's assignment of this
						// same system changes nothing.
						value.jalvoTraWidgets.Add(this);
						this._jalvoTraID = value.ID;
					}
					else
					{
						// With no system, jalvoTraID is left at 0.
						this._jalvoTraID = default(int);
					}
					this.SendPropertyChanged("jalvoTraSystem");
				}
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
		
		private void Initialize()
		{
			// The default EntityRef holds no value and reports nothing loaded or assigned.
			this._jalvoTraSystem = default(EntityRef<jalvoTraSystem>);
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
