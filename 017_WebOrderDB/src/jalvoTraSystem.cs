/*
 * Maps one table row to an object that raises change events, takes part in LINQ to SQL change
 * tracking and can pass through a data contract serializer. Every scalar column uses the same
 * setter shape: skip equal values, raise PropertyChanging, write the backing field, then raise
 * PropertyChanged with the property name. Foreign keys and their references are kept in step from
 * both sides. The reference setters write the key fields directly, and the child EntitySets built
 * in Initialize call back into attach and detach methods that set each child's back reference. A
 * serializing flag, raised only between OnSerializing and OnSerialized, lets child sets that were
 * never loaded drop out of the output instead of being loaded.
 */
namespace WebOrderDB
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Runtime.Serialization;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System;
	using System.Collections.Concurrent;

    /// <summary>
    /// One row of dbo.jalvoTra, mapped by LINQ to SQL and serialized as a data contract. The
    /// DataMember Order values fix the serialized member order, so renumbering them changes the
    /// wire layout. Only the child sets carry DataMember; the parent references CommandType1,
    /// jalvoTra1 and jalvoTraMenus do not, so the serialized graph only runs downward.
    /// </summary>
    [Table(Name = "dbo.jalvoTra")]
    [DataContract]
	public class jalvoTraSystem : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// Every PropertyChanging event is raised with this one shared args object. Listeners learn
		/// that the row is about to change but not which property; the name only arrives with
		/// PropertyChanged.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);
		
		private int _ID;
		
		private string _MenuName;
		
		private int _MenuID;
		
		private System.Nullable<int> _MenuPosition;
		
		private string _SQLName;
		
		private int _CommandType;
		
		private System.Nullable<int> _ChildTableID;
		
		private string _ChildTableColumn;
		
		private string _ParentTableColumn;
		
		private bool _ReadOnly;
		
		private System.Nullable<bool> _AllowToDelete;
		
		private System.Nullable<bool> _MenuSplitBefore;
		
		private string _ShortCutKey;
		
		private System.Nullable<bool> _SearchBox;
		
		private System.Data.Linq.Binary _Image;
		
		private string _VisibleColumnsList;
		
		private string _HiddenColumns;
		
		private string _ReadOnlyColumns;
		
		private string _EditableColumns;
		
		private string _Filter;
		
		private string _clsName;
		
		private string _FormName;
		
		private string _ProgramParameter;
		
		private System.Nullable<int> _ExtensionStartNo;
		
		private System.Nullable<bool> _NoCompanyFilter;
		
		private System.Nullable<bool> _NoWhiteLabelFilter;
		
		private System.Nullable<bool> _ShowIDs;
		
		private System.Nullable<bool> _ShowDialog;
		
		private string _SQLforSelect;
		
		private System.Nullable<bool> _ReloadAsterisk;
		
		private System.Nullable<bool> _CloseOnCompanyChange;
		
		private string _RibbonGroupIds;
		
		private System.Nullable<bool> _GotoNewRowAfterRowAdded;
		
		private string _Database;
		
		private System.Nullable<int> _SelectTop;
		
		private string _Description;
		
		private System.Nullable<int> _FriendjalvoTra;

		private System.Nullable<int> _DefaultTimeout;

        private System.Nullable<System.DateTime> _Created;
		
		private string _CreatedUser;
		
		private System.Nullable<System.DateTime> _Lastedit;
		
		private string _LasteditUser;

        private string _AttachedFileTableName;
        
		private System.Nullable<bool> _AttachedFileReadOnly;
		
		private string _AttachedFileSQL;
		
		private System.Nullable<int> _FriendjalvoTraOptions;

        /// <summary>
        /// Child sets, built in Initialize with attach and detach callbacks. They stay empty until
        /// loaded through a DataContext, assigned, or filled by the deserializer.
        /// </summary>
        private EntitySet<jalvoTraSystem> _jalvoTraSystems;
		
		private EntitySet<jalvoTraDatePeriod> _jalvoTraDatePeriods;
		
		private EntitySet<jalvoTraCombo> _jalvoTraCombos;
		
		private EntitySet<jalvoTraWidget> _jalvoTraWidgets;
		
		/// <summary>
		/// Parent references. A default EntityRef holds no loaded or assigned entity, which is what
		/// the key setters test before they allow a raw key change.
		/// </summary>
		private EntityRef<CommandType> _CommandType1;

		private EntityRef<jalvoTraSystem> _jalvoTra1;
		
		private EntityRef<jalvoTraMenus> _jalvoTraMenus;

		/// <summary>
		/// Qualified name of the row's table for use in SQL text; it is not mapped to a column and
		/// not serialized. With Database "Archive" and SQLName "Orders" it yields
		/// "Archive.dbo.Orders". With Database null, empty or only spaces it yields "Orders"
		/// unchanged. Neither part is bracketed or escaped, so the names are used exactly as
		/// stored.
		/// </summary>
		public string TableNameforSQL
		{
			get
			{
				return string.IsNullOrWhiteSpace(Database) ? SQLName : $"{Database}.dbo.{SQLName}";
			}
		}
		/// <summary>
		/// Initialize must run before any association is touched, because the child set fields
		/// start out null. OnDeserializing repeats it for objects built without this constructor.
		/// </summary>
		public jalvoTraSystem()
		{
			Initialize();
		}

		/// <summary>
		/// The database generates the identity value, and AutoSync.OnInsert reads it back into _ID
		/// after an insert. A new row therefore reads 0 until SubmitChanges has run.
		/// </summary>
		[Column(Storage = "_ID", AutoSync = AutoSync.OnInsert, DbType = "Int NOT NULL IDENTITY", IsPrimaryKey = true, IsDbGenerated = true)]
		[DataMember(Order = 1)]
		public int ID
		{
			get
			{
				return this._ID;
			}
			set
			{
				// Assigning the current value raises no events and marks nothing as changed. Only
				// a different value goes through the changing, write, changed sequence that every
				// scalar setter below repeats.
				if ((this._ID != value))
				{
					// PropertyChanging is raised before the field changes so that LINQ to SQL's
					// change tracker can keep the original values of an attached row. Writing the
					// field first would lose them.
					this.SendPropertyChanging();
					this._ID = value;
					this.SendPropertyChanged("ID");
				}
			}
		}
		
		/// <summary>
		/// The mapping declares this column NOT NULL with CanBeNull=false, but the setter itself
		/// does no null check.
		/// </summary>
		[Column(Storage = "_MenuName", DbType = "VarChar(50) NOT NULL", CanBeNull = false)]
		[DataMember(Order = 2)]
		public string MenuName
		{
			get
			{
				return this._MenuName;
			}
			set
			{
				if ((this._MenuName != value))
				{
					this.SendPropertyChanging();
					this._MenuName = value;
					this.SendPropertyChanged("MenuName");
				}
			}
		}
		
		/// <summary>
		/// MenuID is the key behind the jalvoTraMenus reference, and this setter and the reference
		/// setter must agree on one value.
		/// </summary>
		[Column(Storage = "_MenuID", DbType = "Int NOT NULL")]
		[DataMember(Order = 3)]
		public int MenuID
		{
			get
			{
				return this._MenuID;
			}
			set
			{
				if ((this._MenuID != value))
				{
					// Once the jalvoTraMenus reference is loaded or assigned, the raw key can
					// no longer be set and this throws. Change the menu through the
					// jalvoTraMenus property instead, which keeps the key and the reference in
					// step.
					if (this._jalvoTraMenus.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._MenuID = value;
					this.SendPropertyChanged("MenuID");
				}
			}
		}
		
		[Column(Storage = "_MenuPosition", DbType = "Int")]
		[DataMember(Order = 4)]
		public System.Nullable<int> MenuPosition
		{
			get
			{
				return this._MenuPosition;
			}
			set
			{
				if ((this._MenuPosition != value))
				{
					this.SendPropertyChanging();
					this._MenuPosition = value;
					this.SendPropertyChanged("MenuPosition");
				}
			}
		}
		
		/// <summary>
		/// Supplies the table part of TableNameforSQL. The mapping allows any length and no nulls.
		/// </summary>
		[Column(Storage = "_SQLName", DbType = "VarChar(MAX) NOT NULL", CanBeNull = false)]
		[DataMember(Order = 5)]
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
		
		/// <summary>
		/// Key behind the CommandType1 reference.
		/// </summary>
		[Column(Storage = "_CommandType", DbType = "Int NOT NULL")]
		[DataMember(Order = 6)]
		public int CommandType
		{
			get
			{
				return this._CommandType;
			}
			set
			{
				if ((this._CommandType != value))
				{
					// As with MenuID, a loaded or assigned CommandType1 forbids changing the raw
					// key. The CommandType1 setter writes _CommandType itself and so avoids this
					// check.
					if (this._CommandType1.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._CommandType = value;
					this.SendPropertyChanged("CommandType");
				}
			}
		}
		
		/// <summary>
		/// Nullable key of the self-association. Null means the row points to no other row through
		/// jalvoTra1.
		/// </summary>
		[Column(Storage = "_ChildTableID", DbType = "Int")]
		[DataMember(Order = 7)]
		public System.Nullable<int> ChildTableID
		{
			get
			{
				return this._ChildTableID;
			}
			set
			{
				if ((this._ChildTableID != value))
				{
					// Same rule as MenuID: once jalvoTra1 holds a value, setting the raw key
					// throws, so reassign jalvoTra1 instead.
					if (this._jalvoTra1.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._ChildTableID = value;
					this.SendPropertyChanged("ChildTableID");
				}
			}
		}
		
		[Column(Storage = "_ChildTableColumn", DbType = "VarChar(50)")]
		[DataMember(Order = 8)]
		public string ChildTableColumn
		{
			get
			{
				return this._ChildTableColumn;
			}
			set
			{
				if ((this._ChildTableColumn != value))
				{
					this.SendPropertyChanging();
					this._ChildTableColumn = value;
					this.SendPropertyChanged("ChildTableColumn");
				}
			}
		}
		
		[Column(Storage = "_ParentTableColumn", DbType = "VarChar(50)")]
		[DataMember(Order = 9)]
		public string ParentTableColumn
		{
			get
			{
				return this._ParentTableColumn;
			}
			set
			{
				if ((this._ParentTableColumn != value))
				{
					this.SendPropertyChanging();
					this._ParentTableColumn = value;
					this.SendPropertyChanged("ParentTableColumn");
				}
			}
		}
		
		/// <summary>
		/// Declared NOT NULL, so this is a plain bool that defaults to false. Most flags here are
		/// nullable and can hold no value at all.
		/// </summary>
		[Column(Storage = "_ReadOnly", DbType = "Bit NOT NULL")]
		[DataMember(Order = 10)]
		public bool ReadOnly
		{
			get
			{
				return this._ReadOnly;
			}
			set
			{
				if ((this._ReadOnly != value))
				{
					this.SendPropertyChanging();
					this._ReadOnly = value;
					this.SendPropertyChanged("ReadOnly");
				}
			}
		}
		
		/// <summary>
		/// Nullable flags like this one have three states: true, false and null. The setter treats
		/// a move between null and false as a real change and raises both events.
		/// </summary>
		[Column(Storage = "_AllowToDelete", DbType = "Bit")]
		[DataMember(Order = 11)]
		public System.Nullable<bool> AllowToDelete
		{
			get
			{
				return this._AllowToDelete;
			}
			set
			{
				if ((this._AllowToDelete != value))
				{
					this.SendPropertyChanging();
					this._AllowToDelete = value;
					this.SendPropertyChanged("AllowToDelete");
				}
			}
		}
		
		[Column(Storage = "_MenuSplitBefore", DbType = "Bit")]
		[DataMember(Order = 12)]
		public System.Nullable<bool> MenuSplitBefore
		{
			get
			{
				return this._MenuSplitBefore;
			}
			set
			{
				if ((this._MenuSplitBefore != value))
				{
					this.SendPropertyChanging();
					this._MenuSplitBefore = value;
					this.SendPropertyChanged("MenuSplitBefore");
				}
			}
		}
		
		[Column(Storage = "_ShortCutKey", DbType = "VarChar(50)")]
		[DataMember(Order = 13)]
		public string ShortCutKey
		{
			get
			{
				return this._ShortCutKey;
			}
			set
			{
				if ((this._ShortCutKey != value))
				{
					this.SendPropertyChanging();
					this._ShortCutKey = value;
					this.SendPropertyChanged("ShortCutKey");
				}
			}
		}
		
		[Column(Storage = "_SearchBox", DbType = "Bit")]
		[DataMember(Order = 14)]
		public System.Nullable<bool> SearchBox
		{
			get
			{
				return this._SearchBox;
			}
			set
			{
				if ((this._SearchBox != value))
				{
					this.SendPropertyChanging();
					this._SearchBox = value;
					this.SendPropertyChanged("SearchBox");
				}
			}
		}
		
		/// <summary>
		/// UpdateCheck.Never leaves this binary column out of the optimistic concurrency check when
		/// the row is updated. A concurrent change to the image alone therefore does not cause an
		/// update conflict.
		/// </summary>
		[Column(Storage = "_Image", DbType = "VarBinary(MAX)", UpdateCheck = UpdateCheck.Never)]
		[DataMember(Order = 15)]
		public System.Data.Linq.Binary Image
		{
			get
			{
				return this._Image;
			}
			set
			{
				if ((this._Image != value))
				{
					this.SendPropertyChanging();
					this._Image = value;
					this.SendPropertyChanged("Image");
				}
			}
		}
		
		[Column(Storage = "_VisibleColumnsList", DbType = "VarChar(MAX)")]
		[DataMember(Order = 16)]
		public string VisibleColumnsList
		{
			get
			{
				return this._VisibleColumnsList;
			}
			set
			{
				if ((this._VisibleColumnsList != value))
				{
					this.SendPropertyChanging();
					this._VisibleColumnsList = value;
					this.SendPropertyChanged("VisibleColumnsList");
				}
			}
		}
		
		[Column(Storage = "_HiddenColumns", DbType = "VarChar(MAX)")]
		[DataMember(Order = 17)]
		public string HiddenColumns
		{
			get
			{
				return this._HiddenColumns;
			}
			set
			{
				if ((this._HiddenColumns != value))
				{
					this.SendPropertyChanging();
					this._HiddenColumns = value;
					this.SendPropertyChanged("HiddenColumns");
				}
			}
		}
		
		[Column(Storage = "_ReadOnlyColumns", DbType = "VarChar(MAX)")]
		[DataMember(Order = 18)]
		public string ReadOnlyColumns
		{
			get
			{
				return this._ReadOnlyColumns;
			}
			set
			{
				if ((this._ReadOnlyColumns != value))
				{
					this.SendPropertyChanging();
					this._ReadOnlyColumns = value;
					this.SendPropertyChanged("ReadOnlyColumns");
				}
			}
		}
		
		[Column(Storage = "_EditableColumns", DbType = "VarChar(MAX)")]
		[DataMember(Order = 19)]
		public string EditableColumns
		{
			get
			{
				return this._EditableColumns;
			}
			set
			{
				if ((this._EditableColumns != value))
				{
					this.SendPropertyChanging();
					this._EditableColumns = value;
					this.SendPropertyChanged("EditableColumns");
				}
			}
		}
		
		[Column(Storage = "_Filter", DbType = "VarChar(MAX)")]
		[DataMember(Order = 20)]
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
		
		[Column(Storage = "_clsName", DbType = "VarChar(50)")]
		[DataMember(Order = 21)]
		public string clsName
		{
			get
			{
				return this._clsName;
			}
			set
			{
				if ((this._clsName != value))
				{
					this.SendPropertyChanging();
					this._clsName = value;
					this.SendPropertyChanged("clsName");
				}
			}
		}
		
		[Column(Storage = "_FormName", DbType = "VarChar(50)")]
		[DataMember(Order = 22)]
		public string FormName
		{
			get
			{
				return this._FormName;
			}
			set
			{
				if ((this._FormName != value))
				{
					this.SendPropertyChanging();
					this._FormName = value;
					this.SendPropertyChanged("FormName");
				}
			}
		}
		
		[Column(Storage = "_ProgramParameter", DbType = "VarChar(100)")]
		[DataMember(Order = 23)]
		public string ProgramParameter
		{
			get
			{
				return this._ProgramParameter;
			}
			set
			{
				if ((this._ProgramParameter != value))
				{
					this.SendPropertyChanging();
					this._ProgramParameter = value;
					this.SendPropertyChanged("ProgramParameter");
				}
			}
		}
		
		[Column(Storage = "_ExtensionStartNo", DbType = "Int")]
		[DataMember(Order = 24)]
		public System.Nullable<int> ExtensionStartNo
		{
			get
			{
				return this._ExtensionStartNo;
			}
			set
			{
				if ((this._ExtensionStartNo != value))
				{
					this.SendPropertyChanging();
					this._ExtensionStartNo = value;
					this.SendPropertyChanged("ExtensionStartNo");
				}
			}
		}
		
		[Column(Storage = "_NoCompanyFilter", DbType = "Bit")]
		[DataMember(Order = 25)]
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
		
		[Column(Storage = "_NoWhiteLabelFilter", DbType = "Bit")]
		[DataMember(Order = 26)]
		public System.Nullable<bool> NoWhiteLabelFilter
		{
			get
			{
				return this._NoWhiteLabelFilter;
			}
			set
			{
				if ((this._NoWhiteLabelFilter != value))
				{
					this.SendPropertyChanging();
					this._NoWhiteLabelFilter = value;
					this.SendPropertyChanged("NoWhiteLabelFilter");
				}
			}
		}
		
		[Column(Storage = "_ShowIDs", DbType = "Bit")]
		[DataMember(Order = 27)]
		public System.Nullable<bool> ShowIDs
		{
			get
			{
				return this._ShowIDs;
			}
			set
			{
				if ((this._ShowIDs != value))
				{
					this.SendPropertyChanging();
					this._ShowIDs = value;
					this.SendPropertyChanged("ShowIDs");
				}
			}
		}
		
		[Column(Storage = "_ShowDialog", DbType = "Bit")]
		[DataMember(Order = 28)]
		public System.Nullable<bool> ShowDialog
		{
			get
			{
				return this._ShowDialog;
			}
			set
			{
				if ((this._ShowDialog != value))
				{
					this.SendPropertyChanging();
					this._ShowDialog = value;
					this.SendPropertyChanged("ShowDialog");
				}
			}
		}
		
		[Column(Storage = "_SQLforSelect", DbType = "VarChar(MAX)")]
		[DataMember(Order = 29)]
		public string SQLforSelect
		{
			get
			{
				return this._SQLforSelect;
			}
			set
			{
				if ((this._SQLforSelect != value))
				{
					this.SendPropertyChanging();
					this._SQLforSelect = value;
					this.SendPropertyChanged("SQLforSelect");
				}
			}
		}
		
		[Column(Storage = "_ReloadAsterisk", DbType = "Bit")]
		[DataMember(Order = 30)]
		public System.Nullable<bool> ReloadAsterisk
		{
			get
			{
				return this._ReloadAsterisk;
			}
			set
			{
				if ((this._ReloadAsterisk != value))
				{
					this.SendPropertyChanging();
					this._ReloadAsterisk = value;
					this.SendPropertyChanged("ReloadAsterisk");
				}
			}
		}
		
		[Column(Storage = "_CloseOnCompanyChange", DbType = "Bit")]
		[DataMember(Order = 31)]
		public System.Nullable<bool> CloseOnCompanyChange
		{
			get
			{
				return this._CloseOnCompanyChange;
			}
			set
			{
				if ((this._CloseOnCompanyChange != value))
				{
					this.SendPropertyChanging();
					this._CloseOnCompanyChange = value;
					this.SendPropertyChanged("CloseOnCompanyChange");
				}
			}
		}
		
		[Column(Storage = "_RibbonGroupIds", DbType = "VarChar(50)")]
		[DataMember(Order = 32)]
		public string RibbonGroupIds
		{
			get
			{
				return this._RibbonGroupIds;
			}
			set
			{
				if ((this._RibbonGroupIds != value))
				{
					this.SendPropertyChanging();
					this._RibbonGroupIds = value;
					this.SendPropertyChanged("RibbonGroupIds");
				}
			}
		}
		
		[Column(Storage = "_GotoNewRowAfterRowAdded", DbType = "Bit")]
		[DataMember(Order = 33)]
		public System.Nullable<bool> GotoNewRowAfterRowAdded
		{
			get
			{
				return this._GotoNewRowAfterRowAdded;
			}
			set
			{
				if ((this._GotoNewRowAfterRowAdded != value))
				{
					this.SendPropertyChanging();
					this._GotoNewRowAfterRowAdded = value;
					this.SendPropertyChanged("GotoNewRowAfterRowAdded");
				}
			}
		}
		
		/// <summary>
		/// The column name is bracketed so the generated SQL quotes it. The property supplies the
		/// database part of TableNameforSQL.
		/// </summary>
		[Column(Name="[Database]", Storage="_Database", DbType="VarChar(50)")]
		[DataMember(Order = 34)]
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
		
		[Column(Storage="_SelectTop", DbType="Int")]
		[DataMember(Order = 35)]
		public System.Nullable<int> SelectTop
		{
			get
			{
				return this._SelectTop;
			}
			set
			{
				if ((this._SelectTop != value))
				{
					this.SendPropertyChanging();
					this._SelectTop = value;
					this.SendPropertyChanged("SelectTop");
				}
			}
		}
		
		[Column(Storage = "_Description", DbType = "VarChar(MAX)")]
		[DataMember(Order = 36)]
		public string Description
		{
			get
			{
				return this._Description;
			}
			set
			{
				if ((this._Description != value))
				{
					this.SendPropertyChanging();
					this._Description = value;
					this.SendPropertyChanged("Description");
				}
			}
		}
	
		/// <summary>
		/// A plain nullable integer with no association mapped. Unlike ChildTableID, it has no
		/// reference to keep in step and no guard in its setter.
		/// </summary>
		[Column(Storage = "_FriendjalvoTra", DbType = "Int")]
		[DataMember(Order = 37)]
		public System.Nullable<int> FriendjalvoTra
		{
			get
			{
				return this._FriendjalvoTra;
			}
			set
			{
				if ((this._FriendjalvoTra != value))
				{
					this.SendPropertyChanging();
					this._FriendjalvoTra = value;
					this.SendPropertyChanged("FriendjalvoTra");
				}
			}
		}
		
		[Column(Storage = "_DefaultTimeout", DbType = "Int")]
		[DataMember(Order = 38)]
		public System.Nullable<int> DefaultTimeout
		{
			get
			{
				return this._DefaultTimeout;
			}
			set
			{
				if ((this._DefaultTimeout != value))
				{
					this.SendPropertyChanging();
					this._DefaultTimeout = value;
					this.SendPropertyChanged("DefaultTimeout");
				}
			}
		}
		
		/// <summary>
		/// Created and the three audit columns after it are ordinary settable columns; nothing in
		/// this class fills them.
		/// </summary>
		[Column(Storage = "_Created", DbType="DateTime")]
		[DataMember(Order = 39)]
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

		[Column(Storage = "_CreatedUser", DbType = "VarChar(50)")]
		[DataMember(Order = 40)]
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

        [Column(Storage = "_Lastedit", DbType = "DateTime")]
		[DataMember(Order = 41)]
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
		
		[Column(Storage = "_LasteditUser", DbType = "VarChar(50)")]
		[DataMember(Order = 42)]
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
		
		#region AttachedFile

		[Column(Storage="_AttachedFileTableName", DbType="varchar(50)")]
		[DataMember(Order = 43)]
		public string AttachedFileTableName
		{
			get
			{
				return this._AttachedFileTableName;
			}
			set
			{
				if ((this._AttachedFileTableName != value))
				{
					this.SendPropertyChanging();
					this._AttachedFileTableName = value;
					this.SendPropertyChanged("AttachedFileTableName");
				}
			}
		}
		
		[Column(Storage="_AttachedFileReadOnly", DbType="Bit")]
		[DataMember(Order = 44)]
		public System.Nullable<bool> AttachedFileReadOnly
		{
			get
			{
				return this._AttachedFileReadOnly;
			}
			set
			{
				if ((this._AttachedFileReadOnly != value))
				{
					this.SendPropertyChanging();
					this._AttachedFileReadOnly = value;
					this.SendPropertyChanged("AttachedFileReadOnly");
				}
			}
		}

		/// <summary>
		/// Unlike the other string columns, this one is mapped with CanBeNull=false and no DbType,
		/// so only the mapping marks it as not nullable.
		/// </summary>
		[Column(Storage="_AttachedFileSQL", CanBeNull=false)]
		[DataMember(Order = 45)]
		public string AttachedFileSQL
		{
			get
			{
				return this._AttachedFileSQL;
			}
			set
			{
				if ((this._AttachedFileSQL != value))
				{
					this.SendPropertyChanging();
					this._AttachedFileSQL = value;
					this.SendPropertyChanged("AttachedFileSQL");
				}
			}
		}
		
		#endregion


		/// <summary>
		/// Another plain nullable integer with no association, like FriendjalvoTra. Order 46 is the
		/// last scalar member before the child sets.
		/// </summary>
		[Column(Storage="_FriendjalvoTraOptions", DbType="int")]
		[DataMember(Order = 46)]
		public System.Nullable<int> FriendjalvoTraOptions
		{
			get
			{
				return this._FriendjalvoTraOptions;
			}
			set
			{
				if ((this._FriendjalvoTraOptions != value))
				{
					this.SendPropertyChanging();
					this._FriendjalvoTraOptions = value;
					this.SendPropertyChanged("FriendjalvoTraOptions");
				}
			}
		}

		/// <summary>
		/// Self-association: the rows whose ChildTableID equals this row's ID. The other end of the
		/// same association is jalvoTra1.
		/// </summary>
		[Association(Name="jalvoTraSystem_jalvoTraSystem", Storage="_jalvoTraSystems", ThisKey="ID", OtherKey="ChildTableID")]
		[DataMember(Order = 47, EmitDefaultValue = false)]
		public EntitySet<jalvoTraSystem> jalvoTraSystems
		{
			get
			{
				// While this row is being serialized, a set that was never loaded or assigned
				// reads as null, and EmitDefaultValue=false then leaves the member out. Returning
				// the set instead would make the serializer enumerate it, and for a row attached
				// to a DataContext that runs a deferred load.
				if ((serializing && (this._jalvoTraSystems.HasLoadedOrAssignedValues == false))) return null;
				return this._jalvoTraSystems;
			}
			set
			{
				// Assign replaces the contents of the existing set instead of swapping the field.
				// The attach and detach callbacks run for the rows that come and go, and the set
				// keeps its wiring from Initialize.
				this._jalvoTraSystems.Assign(value);
			}
		}
		
		[Association(Name="jalvoTraSystem_jalvoTraDatePeriod", Storage="_jalvoTraDatePeriods", ThisKey="ID", OtherKey="jalvoTraID")]
		[DataMember(Order = 48, EmitDefaultValue = false)]
		public EntitySet<jalvoTraDatePeriod> jalvoTraDatePeriods
		{
			get
			{
				// Same serialization rule for date periods: a set that was never loaded reads as
				// null, but only while this row is serializing.
				if ((serializing && (this._jalvoTraDatePeriods.HasLoadedOrAssignedValues == false))) return null;
				return this._jalvoTraDatePeriods;
			}
			set
			{
				// The deserializer fills this set through this setter, which relies on
				// OnDeserializing having created the EntitySet first.
				this._jalvoTraDatePeriods.Assign(value);
			}
		}
		
		[Association(Name="jalvoTraSystem_jalvoTraCombo", Storage="_jalvoTraCombos", ThisKey="ID", OtherKey="jalvoTraID")]
		[DataMember(Order = 49, EmitDefaultValue = false)]
		public EntitySet<jalvoTraCombo> jalvoTraCombos
		{
			get
			{
				// Same serialization rule for combos.
				if ((serializing && (this._jalvoTraCombos.HasLoadedOrAssignedValues == false))) return null;
				return this._jalvoTraCombos;
			}
			set
			{
				// Replaces the contents, so attach_jalvoTraCombos and detach_jalvoTraCombos run
				// for each added and removed combo.
				this._jalvoTraCombos.Assign(value);
			}
		}
		
		[Association(Name="jalvoTraSystem_jalvoTraWidget", Storage="_jalvoTraWidgets", ThisKey="ID", OtherKey="jalvoTraID")]
		[DataMember(Order = 50, EmitDefaultValue = false)]
		public EntitySet<jalvoTraWidget> jalvoTraWidgets
		{
			get
			{
				// Same serialization rule for widgets.
				if ((serializing && (this._jalvoTraWidgets.HasLoadedOrAssignedValues == false))) return null;
				return this._jalvoTraWidgets;
			}
			set
			{
				// Replaces the contents, so the widget attach and detach callbacks run for each
				// row that changes.
				this._jalvoTraWidgets.Assign(value);
			}
		}

        [Association(Name="CommandType_jalvoTraSystem", Storage="_CommandType1", ThisKey="CommandType", OtherKey="ID", IsForeignKey=true)]
		public CommandType CommandType1
		{
			get
			{
				// Not serialized. For a row attached to a DataContext, reading an unloaded
				// reference loads the referenced command type; otherwise this returns the assigned
				// value or null.
				return this._CommandType1.Entity;
			}
			set
			{
				CommandType previousValue = this._CommandType1.Entity;
				// Runs when the value differs or the reference has never been loaded or assigned.
				// Even assigning null to a fresh row goes through: it sets _CommandType to 0 and
				// marks the reference as assigned, and from then on the CommandType setter throws
				// on any new value.
				if (((previousValue != value) 
							|| (this._CommandType1.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The reference is cleared before this row leaves the old parent's set.
						// Any callback from that removal that clears CommandType1 again finds it
						// already null and assigned, and does nothing.
						this._CommandType1.Entity = null;
						previousValue.jalvoTraSystems.Remove(this);
					}
					this._CommandType1.Entity = value;
					if ((value != null))
					{
						value.jalvoTraSystems.Add(this);
						// The key field is written directly, not through the CommandType property.
						// That setter would throw now that the reference is assigned, and no
						// separate CommandType change event is raised.
						this._CommandType = value.ID;
					}
					else
					{
						// With no command type, the non-nullable key falls back to 0.
						this._CommandType = default(int);
					}
					this.SendPropertyChanged("CommandType1");
				}
			}
		}
		
		/// <summary>
		/// This is the many-to-one side of the self-association: the row this one points to through
		/// ChildTableID. Assigning it also updates that row's jalvoTraSystems set.
		/// </summary>
		[Association(Name="jalvoTraSystem_jalvoTraSystem", Storage="_jalvoTra1", ThisKey="ChildTableID", OtherKey="ID", IsForeignKey=true)]
		public jalvoTraSystem jalvoTra1
		{
			get
			{
				return this._jalvoTra1.Entity;
			}
			set
			{
				jalvoTraSystem previousValue = this._jalvoTra1.Entity;
				// Same entry rule as CommandType1: a differing value, or a reference never loaded
				// or assigned.
				if (((previousValue != value) 
							|| (this._jalvoTra1.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// Same ordering as in CommandType1. Here the callback is visible:
						// detach_jalvoTraSystems sets jalvoTra1 to null, and that call is a
						// no-op because the reference is already null and assigned.
						this._jalvoTra1.Entity = null;
						previousValue.jalvoTraSystems.Remove(this);
					}
					this._jalvoTra1.Entity = value;
					if ((value != null))
					{
						value.jalvoTraSystems.Add(this);
						// Copies the parent's ID as it is at this moment. If the parent has not
						// been inserted yet, that ID is still 0.
						this._ChildTableID = value.ID;
					}
					else
					{
						// Unlike the non-nullable keys, ChildTableID is cleared to null rather
						// than 0.
						this._ChildTableID = default(Nullable<int>);
					}
					this.SendPropertyChanged("jalvoTra1");
				}
			}
		}
		
		[Association(Name="jalvoTraMenus_jalvoTraSystem", Storage="_jalvoTraMenus", ThisKey="MenuID", OtherKey="ID", IsForeignKey=true)]
		public jalvoTraMenus jalvoTraMenus
		{
			get
			{
				return this._jalvoTraMenus.Entity;
			}
			set
			{
				jalvoTraMenus previousValue = this._jalvoTraMenus.Entity;
				// Same entry rule and ordering as the other two reference setters.
				if (((previousValue != value) 
							|| (this._jalvoTraMenus.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._jalvoTraMenus.Entity = null;
						previousValue.jalvoTraSystems.Remove(this);
					}
					this._jalvoTraMenus.Entity = value;
					if ((value != null))
					{
						value.jalvoTraSystems.Add(this);
						// Written directly for the same reason as _CommandType above: the MenuID
						// setter would throw once the reference is assigned.
						this._MenuID = value.ID;
					}
					else
					{
						// Clearing the menu leaves MenuID at 0 in a column declared NOT NULL.
						this._MenuID = default(int);
					}
					this.SendPropertyChanged("jalvoTraMenus");
				}
			}
		}

		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Called before every field write. It is virtual, so a subclass can change or add to the
        /// notification.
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
				// A new args object on each call carries the property name, unlike the shared
				// changing args.
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		/// <summary>
		/// Runs when a row is added to jalvoTraSystems. This parent is reported as changing
		/// first, then the child's jalvoTra1 setter links the child back and sets its
		/// ChildTableID to this ID.
		/// </summary>
		private void attach_jalvoTraSystems(jalvoTraSystem entity)
		{
			this.SendPropertyChanging();
			entity.jalvoTra1 = this;
		}
		
		/// <summary>
		/// Runs when a row is removed from jalvoTraSystems. Clearing the child's jalvoTra1
		/// sets its ChildTableID to null.
		/// </summary>
		private void detach_jalvoTraSystems(jalvoTraSystem entity)
		{
			this.SendPropertyChanging();
			entity.jalvoTra1 = null;
		}
		
		/// <summary>
		/// Same pattern for date periods. The child's jalvoTraSystem property keeps its own key
		/// in step.
		/// </summary>
		private void attach_jalvoTraDatePeriods(jalvoTraDatePeriod entity)
		{
			this.SendPropertyChanging();
			entity.jalvoTraSystem = this;
		}
		
		private void detach_jalvoTraDatePeriods(jalvoTraDatePeriod entity)
		{
			this.SendPropertyChanging();
			entity.jalvoTraSystem = null;
		}
		
		/// <summary>
		/// Combos and widgets follow the same attach and detach pair: report this row as changing,
		/// then point the child at this row or clear its reference.
		/// </summary>
		private void attach_jalvoTraCombos(jalvoTraCombo entity)
		{
			this.SendPropertyChanging();
			entity.jalvoTraSystem = this;
		}
		
		private void detach_jalvoTraCombos(jalvoTraCombo entity)
		{
			this.SendPropertyChanging();
			entity.jalvoTraSystem = null;
		}

		private void attach_jalvoTraWidgets(jalvoTraWidget entity)
		{
			this.SendPropertyChanging();
			entity.jalvoTraSystem = this;
		}
		
		private void detach_jalvoTraWidgets(jalvoTraWidget entity)
		{
			this.SendPropertyChanging();
			entity.jalvoTraSystem = null;
		}

		/// <summary>
		/// Creates the four child sets with their callbacks, so every add or remove through a set,
		/// including through Assign, runs the matching attach or detach. The three references are
		/// reset to empty EntityRef values, which count as neither loaded nor assigned. Calling
		/// this again on an object already in use drops its loaded children and references.
		/// </summary>
		private void Initialize()
		{
			this._jalvoTraSystems = new EntitySet<jalvoTraSystem>(new Action<jalvoTraSystem>(this.attach_jalvoTraSystems), new Action<jalvoTraSystem>(this.detach_jalvoTraSystems));
			this._jalvoTraDatePeriods = new EntitySet<jalvoTraDatePeriod>(new Action<jalvoTraDatePeriod>(this.attach_jalvoTraDatePeriods), new Action<jalvoTraDatePeriod>(this.detach_jalvoTraDatePeriods));
			this._jalvoTraCombos = new EntitySet<jalvoTraCombo>(new Action<jalvoTraCombo>(this.attach_jalvoTraCombos), new Action<jalvoTraCombo>(this.detach_jalvoTraCombos));
			this._jalvoTraWidgets = new EntitySet<jalvoTraWidget>(new Action<jalvoTraWidget>(this.attach_jalvoTraWidgets), new Action<jalvoTraWidget>(this.detach_jalvoTraWidgets));
			this._CommandType1 = default(EntityRef<CommandType>);
			this._jalvoTra1 = default(EntityRef<jalvoTraSystem>);
			this._jalvoTraMenus = default(EntityRef<jalvoTraMenus>);
		}

        /// <summary>
        /// Read only by the four child-set getters of this object. Other objects in the graph rely
        /// on their own serializing callbacks.
        /// </summary>
        private bool serializing;

        [global::System.Runtime.Serialization.OnDeserializing]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public void OnDeserializing(global::System.Runtime.Serialization.StreamingContext context)
        {
            // The serializer creates the object without running the constructor. This rebuilds the
            // EntitySets before any members are assigned; without it the child-set setters would
            // call Assign on null fields.
            this.Initialize();
        }

        [global::System.Runtime.Serialization.OnSerializing]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public void OnSerializing(global::System.Runtime.Serialization.StreamingContext context)
        {
            // Set before the serializer reads any member, so the child-set getters see it while
            // this object is written.
            this.serializing = true;
        }

        [global::System.Runtime.Serialization.OnSerialized]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public void OnSerialized(global::System.Runtime.Serialization.StreamingContext context)
        {
            // Cleared afterwards so that ordinary code reading the sets gets them back, along with
            // any deferred load.
            this.serializing = false;
        }
	}
}
