/*
 * Holds one entry of a field's change history as a grid row: the property, the action, the old and
 * new value, when the change happened and who made it. Unlike Lead and LeadField it has no
 * ObjectState, and its NotifyPropertyChanged only raises PropertyChanged, so assigning values
 * never marks anything. Every property is marked read-only for the grid, and the operator, lead
 * and field ids are hidden columns.
 */
using LeadSystem.Contracts.Enums;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;
using WpfControls.Attributes;

namespace Leads.Presentation
{
	public class LeadFieldHistory : INotifyPropertyChanged
	{
		#region "public int Id"
		/// <summary>
		/// Each setter below skips equal values and otherwise raises PropertyChanged with its own
		/// name.
		/// </summary>
		private int id;
		[Display(Order = 1)]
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

		#region "public int WLOperatorId"  
		private int wlOperatorId;
		/// <summary>
		/// Hidden and read-only; it appears only to code reading the object.
		/// </summary>
		[Display(AutoGenerateField = false)]
		[ReadOnly(true)]
		public int WLOperatorId
		{
			get { return wlOperatorId; }
			set
			{
				if (wlOperatorId == value) return;
				wlOperatorId = value;
				NotifyPropertyChanged();
			}
		}
		#endregion

		#region "public int LeadId"
		private int leadId;
		/// <summary>
		/// Carries a DisplayName and a width setting even though AutoGenerateField = false keeps it
		/// out of the generated columns.
		/// </summary>
		[Display(AutoGenerateField = false)]
		[DisplayName("Lead Id")]
		[DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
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
		[Display(AutoGenerateField = false)]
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

		#region "public string Property"
		private string property;
		[Display(Order = 2)]
		[DisplayName("Property")]
		[DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
		[ReadOnly(true)]
		public string Property
		{
			get { return property; }
			set
			{
				if (property == value) return;
				property = value;
				NotifyPropertyChanged();
			}
		}
		#endregion

		#region "public ActionType Action"
		/// <summary>
		/// The ActionType enum comes from LeadSystem.Contracts.Enums; enum values compare by value
		/// in the guard.
		/// </summary>
		private ActionType action;
		[Display(Order = 3)]
		[DisplayName("Action")]
		[DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
		[ReadOnly(true)]
		public ActionType Action
		{
			get { return action; }
			set
			{
				if (action == value) return;
				action = value;
				NotifyPropertyChanged();
			}
		}
		#endregion

		#region "public string OldValue"
		private string oldValue;
		[Display(Order = 4)]
		[DisplayName("Old Value")]
		[ReadOnly(true)]
		public string OldValue
		{
			get { return oldValue; }
			set
			{
				// Ordinal string comparison; null and "" count as different values.
				if (oldValue == value) return;
				oldValue = value;
				NotifyPropertyChanged();
			}
		}
		#endregion

		#region "public string NewValue"
		private string newValue;
		[Display(Order = 5)]
		[DisplayName("New Value")]
		[ReadOnly(true)]
		public string NewValue
		{
			get { return newValue; }
			set
			{
				if (newValue == value) return;
				newValue = value;
				NotifyPropertyChanged();
			}
		}
		#endregion

		#region "public DateTime Changed"
		private DateTime changed;
		[Display(Order = 6)]
		[DisplayName("Changed")]
		[ReadOnly(true)]
		public DateTime Changed
		{
			get { return changed; }
			set
			{
				// DateTime == compares ticks only, so the same ticks with a different Kind raise
				// nothing.
				if (changed == value) return;
				changed = value;
				NotifyPropertyChanged();
			}
		}
		#endregion

		#region "public string ChangedBy"
		private string changedBy;
		[Display(Order = 7)]
		[DisplayName("Changed By")]
		[ReadOnly(true)]
		public string ChangedBy
		{
			get { return changedBy; }
			set
			{
				if (changedBy == value) return;
				changedBy = value;
				NotifyPropertyChanged();
			}
		}
		#endregion

		#region "public void NotifyPropertyChanged"
		/// <summary>
		/// Only raises the event; there is no exempt list and no state to change here.
		/// </summary>
		public void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
		{
			// Does nothing while no handler is subscribed.
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
		public event PropertyChangedEventHandler PropertyChanged;
		#endregion
	}
}
