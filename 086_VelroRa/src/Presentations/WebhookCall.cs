/*
 * Holds one logged webhook call as a display-only grid row. It carries identifiers, call details
 * such as extension, channel, direction and state, and the outcome in RequestSuccess,
 * RequestStatusCode and RequestError. Every setter compares the new value with the stored one and,
 * only when they differ, stores it and calls NotifyPropertyChanged, which just raises
 * PropertyChanged. Nothing here records edits, so setting a property has no side effect beyond the
 * event. Every property is marked ReadOnly(true); column order comes from Display Order, with
 * WLOperatorId hidden and CompanyId given no Order.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;
using WpfControls.Layout;

namespace VelroRa.Presentations
{
    /// <summary>
    /// Has no ObjectState or ObjectStateImage, so there is no status icon column and no skip list.
    /// </summary>
    public class WebhookCall :  INotifyPropertyChanged
    {

		/// <summary>
		/// Stored as long, the only 64-bit field here. As in every setter, an equal value returns
		/// before any event is raised.
		/// </summary>
		private long id;
		[Display(Order = 1)]
        [DisplayName("Id")]
        [WpfControls.Attributes.DisplayViewLengthAttribute(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
		public long Id
		{
			get { return id; }
			set
			{
				if (this.id == value) return;
				this.id  = value;
				this.NotifyPropertyChanged();
			}
		}

		/// <summary>
		/// Hidden from generated columns by AutoGenerateField = false, but it still notifies on
		/// change.
		/// </summary>
		private int wlOperatorId;
		[Display(AutoGenerateField = false)]
        [ReadOnly(true)]
		public int WLOperatorId
		{
			get { return wlOperatorId; }
			set
			{
				if (this.wlOperatorId == value) return;
				this.wlOperatorId  = value;
				this.NotifyPropertyChanged();
			}
		}

		/// <summary>
		/// Has no Display attribute, so this column has no explicit Order among the numbered ones.
		/// </summary>
		private int companyId;
        [DisplayName("Company Id")]
        [WpfControls.Attributes.DisplayViewLengthAttribute(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
		public int CompanyId
		{
			get { return companyId; }
			set
			{
				if (this.companyId == value) return;
				this.companyId  = value;
				this.NotifyPropertyChanged();
			}
		}

		private int employeeId;
		[Display(Order = 2)]
        [DisplayName("Employee Id")]
        [WpfControls.Attributes.DisplayViewLengthAttribute(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
		public int EmployeeId
		{
			get { return employeeId; }
			set
			{
				if (this.employeeId == value) return;
				this.employeeId  = value;
				this.NotifyPropertyChanged();
			}
		}

		/// <summary>
		/// Extension, like the other string properties, is compared by content in the guard, so
		/// assigning an equal string from another source raises nothing.
		/// </summary>
		private string extension;
		[Display(Order = 3)]
        [DisplayName("Extension")]
        [WpfControls.Attributes.DisplayViewLengthAttribute(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
		public string Extension
		{
			get { return extension; }
			set
			{
				if (this.extension == value) return;
				this.extension  = value;
				this.NotifyPropertyChanged();
			}
		}

		private string type;
		[Display(Order = 4)]
        [DisplayName("Type")]
        [WpfControls.Attributes.DisplayViewLengthAttribute(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
		public string Type
		{
			get { return type; }
			set
			{
				if (this.type == value) return;
				this.type  = value;
				this.NotifyPropertyChanged();
			}
		}

		private string channelId;
		[Display(Order = 5)]
        [DisplayName("Channel Id")]
        [WpfControls.Attributes.DisplayViewLengthAttribute(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
		public string ChannelId
		{
			get { return channelId; }
			set
			{
				if (this.channelId == value) return;
				this.channelId  = value;
				this.NotifyPropertyChanged();
			}
		}

		private string direction;
		[Display(Order = 6)]
        [DisplayName("Direction")]
        [WpfControls.Attributes.DisplayViewLengthAttribute(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
		public string Direction
		{
			get { return direction; }
			set
			{
				if (this.direction == value) return;
				this.direction  = value;
				this.NotifyPropertyChanged();
			}
		}

		private string state;
		[Display(Order = 7)]
        [DisplayName("State")]
        [WpfControls.Attributes.DisplayViewLengthAttribute(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
		public string State
		{
			get { return state; }
			set
			{
				if (this.state == value) return;
				this.state  = value;
				this.NotifyPropertyChanged();
			}
		}

		private string number;
		[Display(Order = 8)]
        [DisplayName("Number")]
        [WpfControls.Attributes.DisplayViewLengthAttribute(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
		public string Number
		{
			get { return number; }
			set
			{
				if (this.number == value) return;
				this.number  = value;
				this.NotifyPropertyChanged();
			}
		}

		private string name;
		[Display(Order = 9)]
        [DisplayName("Name")]
        [WpfControls.Attributes.DisplayViewLengthAttribute(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
		public string Name
		{
			get { return name; }
			set
			{
				if (this.name == value) return;
				this.name  = value;
				this.NotifyPropertyChanged();
			}
		}

		private string externalNumber;
		[Display(Order = 10)]
        [DisplayName("External Number")]
        [WpfControls.Attributes.DisplayViewLengthAttribute(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
		public string ExternalNumber
		{
			get { return externalNumber; }
			set
			{
				if (this.externalNumber == value) return;
				this.externalNumber  = value;
				this.NotifyPropertyChanged();
			}
		}

		private string userEmail;
		[Display(Order = 11)]
        [DisplayName("User Email")]
        [WpfControls.Attributes.DisplayViewLengthAttribute(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
		public string UserEmail
		{
			get { return userEmail; }
			set
			{
				if (this.userEmail == value) return;
				this.userEmail  = value;
				this.NotifyPropertyChanged();
			}
		}

		/// <summary>
		/// A fresh instance holds false here, 0 in RequestStatusCode and null in RequestError until
		/// they are assigned.
		/// </summary>
		private bool requestSuccess;
		[Display(Order = 12)]
        [DisplayName("Request Success")]
        [WpfControls.Attributes.DisplayViewLengthAttribute(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
		public bool RequestSuccess
		{
			get { return requestSuccess; }
			set
			{
				if (this.requestSuccess == value) return;
				this.requestSuccess  = value;
				this.NotifyPropertyChanged();
			}
		}

		private int requestStatusCode;
		[Display(Order = 13)]
        [DisplayName("Request Status Code")]
        [WpfControls.Attributes.DisplayViewLengthAttribute(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
		public int RequestStatusCode
		{
			get { return requestStatusCode; }
			set
			{
				if (this.requestStatusCode == value) return;
				this.requestStatusCode  = value;
				this.NotifyPropertyChanged();
			}
		}

		/// <summary>
		/// An empty string and null count as different values in the guard, so switching between
		/// them raises an event.
		/// </summary>
		private string requestError;
		[Display(Order = 14)]
        [DisplayName("Request Error")]
        [WpfControls.Attributes.DisplayViewLengthAttribute(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
		public string RequestError
		{
			get { return requestError; }
			set
			{
				if (this.requestError == value) return;
				this.requestError  = value;
				this.NotifyPropertyChanged();
			}
		}

		/// <summary>
		/// DateTime equality compares ticks only, so assigning the same instant with a different
		/// DateTimeKind counts as no change and raises no event. The same applies to Received.
		/// </summary>
		private DateTime sent;
		[Display(Order = 15)]
        [DisplayName("Sent")]
        [WpfControls.Attributes.DisplayViewLengthAttribute(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
		public DateTime Sent
		{
			get { return sent; }
			set
			{
				if (this.sent == value) return;
				this.sent  = value;
				this.NotifyPropertyChanged();
			}
		}

		/// <summary>
		/// Not nullable, so a fresh instance holds DateTime.MinValue until it is set.
		/// </summary>
		private DateTime received;
		[Display(Order = 16)]
        [DisplayName("Received")]
        [WpfControls.Attributes.DisplayViewLengthAttribute(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
		public DateTime Received
		{
			get { return received; }
			set
			{
				if (this.received == value) return;
				this.received  = value;
				this.NotifyPropertyChanged();
			}
		}

		/// <summary>
		/// Nullable, unlike Sent and Received, so it can hold no time at all. For DateTime?, the
		/// guard treats two nulls as equal and null as different from any time.
		/// </summary>
		private DateTime? eventSentTime;
		[Display(Order = 15)]
        [DisplayName("Event Sent Time")]
        [WpfControls.Attributes.DisplayViewLengthAttribute(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
		public DateTime? EventSentTime
		{
			get { return eventSentTime; }
			set
			{
				if (this.eventSentTime == value) return;
				this.eventSentTime  = value;
				this.NotifyPropertyChanged();
			}
		}

		/// <summary>
		/// Raised once per real change, on whatever thread ran the setter. With no subscribers, the
		/// null-conditional call does nothing.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// CallerMemberName supplies the calling property's name; for example, the RequestError
		/// setter passes "RequestError". Pass a name explicitly when calling from outside a setter.
		/// </summary>
		public void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
		{
			this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
