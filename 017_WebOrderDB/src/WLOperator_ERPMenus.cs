/*
 * Maps one row of dbo.WLOperator_ERPMenus for LINQ to SQL, pairing a WLOperatorID foreign key with
 * a WLOperator reference. Every setter raises PropertyChanging before it writes and
 * PropertyChanged after, which lets a tracking context record edits. Setting WLOperator moves the
 * row from the old operator's WLOperator_ERPMenus to the new operator's and copies the new ID into
 * the key, so either side can be read afterwards. Initialize must run before use, either from the
 * constructor or before deserialization.
 */
#pragma warning disable 1591

namespace WebOrderDB
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.ComponentModel;
	using System;

	/// <summary>
	/// Links a menu to one white-label operator, keyed by WLOperatorID.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.WLOperator_ERPMenus")]
	[global::System.Runtime.Serialization.DataContractAttribute()]
	public class WLOperator_ERPMenus : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One instance serves every PropertyChanging call, so listeners always see an empty
		/// property name.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ID;
		
		private int _WLOperatorID;
		
		private EntityRef<WLOperator> _WLOperator;
		
		public WLOperator_ERPMenus()
		{
			this.Initialize();
		}
		
		/// <summary>
		/// Database-generated identity; AutoSync.OnInsert reads the assigned value back after an
		/// insert.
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
					// Throws once WLOperator is loaded or assigned. After that the key can change
					// only through that property, so the number and the reference always name the
					// same operator.
					if (this._WLOperator.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._WLOperatorID = value;
					this.SendPropertyChanged("WLOperatorID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="WLOperator_WLOperator_ERPMenus", Storage="_WLOperator", ThisKey="WLOperatorID", OtherKey="ID", IsForeignKey=true)]
		public WLOperator WLOperator
		{
			get
			{
				return this._WLOperator.Entity;
			}
			set
			{
				WLOperator previousValue = this._WLOperator.Entity;
				if (((previousValue != value) 
							|| (this._WLOperator.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// Clearing first matters. Remove calls the collection's detach callback,
						// which sets WLOperator to null. Null is then already held and the value
						// counts as loaded, so that nested call skips its body instead of looping.
						this._WLOperator.Entity = null;
						previousValue.WLOperator_ERPMenus.Remove(this);
					}
					this._WLOperator.Entity = value;
					if ((value != null))
					{
						value.WLOperator_ERPMenus.Add(this);
						// The key takes the new operator's current ID; assigning null sets it to
						// 0.
						this._WLOperatorID = value.ID;
					}
					else
					{
						this._WLOperatorID = default(int);
					}
					this.SendPropertyChanged("WLOperator");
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
			this._WLOperator = default(EntityRef<WLOperator>);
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
