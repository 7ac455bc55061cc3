/*
 * Holds one named field value of a lead as a bindable grid row. It tracks changes the same way
 * Lead does: a setter that stores a new value raises PropertyChanged, and for non-exempt names
 * turns Unchanged into Modified. ObjectState again raises its own event and the ObjectStateImage
 * event so the icon column updates. Only Value is marked editable for the grid; the other visible
 * columns are read-only, and LeadId and FieldType are hidden.
 */
using LeadSystem.Contracts.Enums;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Runtime.CompilerServices;
using WpfControls.Attributes;
using WpfControls.Layout;

namespace Leads.Presentation
{
	public class LeadField : INotifyPropertyChanged
	{
		/// <summary>
		/// Starts Unchanged. Assigning Name, Value or the other properties while loading a new item
		/// leaves it Modified unless ObjectState is set after them.
		/// </summary>
		private ObjectState objectState = ObjectState.Unchanged;
		[Display(AutoGenerateField = false)]
		public ObjectState ObjectState
		{
			get { return objectState; }
			set
			{
				// An equal state returns early, so no icon refresh is raised.
				if (objectState == value) return;
				objectState = value;
				// Both events carry exempt names, so this setter is not re-entered and Unchanged
				// can be restored.
				NotifyPropertyChanged();
				NotifyPropertyChanged(nameof(ObjectStateImage));
			}
		}

		#region "public string ObjectStateImage"
		[Display(Order = 1)]
		public string ObjectStateImage
		{
			get
			{
				// Same pack URI scheme as in Lead. Deleted, for example, yields
				// ".../WpfControls;component/Images/Deleted.png".
				string path = "pack://application:,,,/WpfControls;component/Images/";
				switch (ObjectState)
				{
					case ObjectState.Modified: return path + "Modified.png";
					case ObjectState.Added: return path + "Added.png";
					case ObjectState.Deleted: return path + "Deleted.png";
					// Unchanged and any unlisted state give null, meaning no icon.
					default: return null;
				}
			}
		}
		#endregion

		#region "public int Id"
		private int id;
		[Display(Order = 2)]
		[DisplayName("Id")]
		[DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
		[ReadOnly(true)]
		public int Id
		{
			get { return id; }
			set
			{
				if (id == value) return;
				id = value;
				NotifyPropertyChanged();
			}
		}
		#endregion

		#region "public int LeadId"
		private int leadId;
		/// <summary>
		/// Hidden from the grid, but a change still marks the item Modified.
		/// </summary>
		[Display(AutoGenerateField = false)]
		[ReadOnly(true)]
		public int LeadId
		{
			get { return leadId; }
			set
			{
				if (leadId == value) return;
				leadId = value;
				NotifyPropertyChanged();
			}
		}
		#endregion

		#region "public int FieldId"
		private int fieldId;
		[Display(Order = 3)]
		[DisplayName("Field Id")]
		[DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
		[ReadOnly(true)]
		public int FieldId
		{
			get { return fieldId; }
			set
			{
				if (fieldId == value) return;
				fieldId = value;
				NotifyPropertyChanged();
			}
		}
		#endregion

		#region "public FieldType FieldType"
		private FieldType fieldType;
		/// <summary>
		/// Hidden and read-only for the grid.
		/// </summary>
		[Display(AutoGenerateField = false)]
		[ReadOnly(true)]
		public FieldType FieldType
		{
			get { return fieldType; }
			set
			{
				if (fieldType == value) return;
				fieldType = value;
				NotifyPropertyChanged();
			}
		}
		#endregion

		#region "public string Name"
		private string name;
		[Display(Order = 4)]
		[DisplayName("Name")]
		[ReadOnly(true)]
		public string Name
		{
			get { return name; }
			set
			{
				if (name == value) return;
				name = value;
				NotifyPropertyChanged();
			}
		}
		#endregion

		#region "public string Value"
		/// <summary>
		/// Named valueText because inside a setter the name value refers to the implicit parameter,
		/// so a field called value would be shadowed there.
		/// </summary>
		private string valueText;
		[Display(Order = 5)]
		[DisplayName("Value")]
		[ReadOnly(false)]
		public string Value
		{
			get { return valueText; }
			set
			{
				// Ordinal string comparison; null and "" differ, so clearing a null cell to ""
				// marks the item.
				if (valueText == value) return;
				valueText = value;
				NotifyPropertyChanged();
			}
		}
		#endregion

		#region "public DateTime Created"
		private DateTime created;
		[DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
		[DisplayName("Created")]
		[ReadOnly(true)]
		public DateTime Created
		{
			get { return created; }
			set
			{
				if (created == value) return;
				created = value;
				NotifyPropertyChanged();
			}
		}
		#endregion

		#region "public string CreatedUser"
		private string createdUser;
		[DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
		[DisplayName("CreatedUser")]
		[ReadOnly(true)]
		public string CreatedUser
		{
			get { return createdUser; }
			set
			{
				if (createdUser == value) return;
				createdUser = value;
				NotifyPropertyChanged();
			}
		}
		#endregion

		#region "public DateTime LastEdit"
		private DateTime lastEdit;
		[DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
		[DisplayName("LastEdit")]
		[ReadOnly(true)]
		public DateTime LastEdit
		{
			get { return lastEdit; }
			set
			{
				if (lastEdit == value) return;
				lastEdit = value;
				NotifyPropertyChanged();
			}
		}
		#endregion

		#region "public string LastEditUser"
		private string lastEditUser;
		[DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
		[DisplayName("LastEditUser")]
		[ReadOnly(true)]
		public string LastEditUser
		{
			get { return lastEditUser; }
			set
			{
				if (lastEditUser == value) return;
				lastEditUser = value;
				NotifyPropertyChanged();
			}
		}
		#endregion

		#region "public void NotifyPropertyChanged"
		/// <summary>
		/// Same marking rule as in Lead: every name outside the exempt list moves Unchanged to
		/// Modified, and Added or Deleted stay as they are.
		/// </summary>
		public void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
		{
			// Raised before the state check, so handlers still see the previous ObjectState.
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

			// Exempt names, rebuilt on each call and matched exactly and case-sensitively.
			List<string> properties = new List<string>() { nameof(ObjectState), "IsExpanded", nameof(ObjectStateImage) };
			if (!properties.Contains(propertyName))
			{
				if (ObjectState == ObjectState.Unchanged) ObjectState = ObjectState.Modified;
			}
		}
		public event PropertyChangedEventHandler PropertyChanged;
		#endregion
	}
}
