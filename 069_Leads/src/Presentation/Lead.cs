/*
 * Holds one lead as a bindable row for a Telerik grid. Attributes from DataAnnotations and the
 * WpfControls library decide which properties become columns, in what order, under which header,
 * and whether the grid lets the user edit them. Each setter ignores an equal value; otherwise it
 * stores the value and calls NotifyPropertyChanged, which raises PropertyChanged and then updates
 * ObjectState. ObjectState raises events for itself and for the computed ObjectStateImage, so the
 * state icon in the first column refreshes. The two hidden lists hold LeadField items, and each
 * item tracks its own state rather than the lead's.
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
	/// <summary>
	/// Grid row model for one lead. Every change to a tracked property raises PropertyChanged and
	/// marks the lead as Modified if it was Unchanged, so the grid can show which rows need saving.
	/// Added and Deleted are never overwritten by an edit.
	/// </summary>
	public class Lead : INotifyPropertyChanged
	{
		#region "public ObjectState ObjectState"
		/// <summary>
		/// Starts as Unchanged, so a new instance shows no icon until something changes it. Filling
		/// a fresh instance through its setters leaves it Modified. Assigning ObjectState after the
		/// other setters is what keeps a freshly loaded lead Unchanged.
		/// </summary>
		private ObjectState objectState = ObjectState.Unchanged;
		[Display(AutoGenerateField = false)]
		public ObjectState ObjectState
		{
			get { return objectState; }
			set
			{
				// Assigning the current state again, for example Modified over Modified, raises
				// nothing, so the grid does not redraw the icon.
				if (objectState == value) return;
				objectState = value;
				// Both names raised here are on the exempt list in NotifyPropertyChanged. Changing
				// the state therefore never re-enters this setter. Setting it back to Unchanged,
				// for example after a save, really stays Unchanged.
				NotifyPropertyChanged();
				NotifyPropertyChanged(nameof(ObjectStateImage));
			}
		}
		#endregion

		#region "public string ObjectStateImage"
		/// <summary>
		/// Computed column with no setter. The ObjectState setter raises PropertyChanged for this
		/// name so the grid reads it again, and NotifyPropertyChanged skips it when marking state.
		/// </summary>
		[Display(Order = 1)]
		public string ObjectStateImage
		{
			get
			{
				string path = "pack://application:,,,/WpfControls;component/Images/";
				switch (ObjectState)
				{
					case ObjectState.Modified: return path + "Modified.png";
					case ObjectState.Added: return path + "Added.png";
					case ObjectState.Deleted: return path + "Deleted.png";
					// Unchanged, and any enum value not listed above, gives null, which leaves the
					// cell without an image.
					default: return null;
				}
			}
		}
		#endregion

		#region "public int Id"
		private int id;
		/// <summary>
		/// ReadOnly(true) only tells the grid not to offer editing. Assigning Id from code still
		/// raises PropertyChanged and still marks an Unchanged lead as Modified.
		/// </summary>
		[Display(Order = 2)]
		[DisplayName("Id")]
		[DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
		[ReadOnly(true)]
		public int Id
		{
			get { return id; }
			set
			{
				// This guard pattern repeats in every setter below. An equal value returns before
				// any event, so re-assigning loaded data unchanged never marks the row.
				if (id == value) return;
				id = value;
				NotifyPropertyChanged();
			}
		}
		#endregion

		#region "public int WLOperatorId"  
		private int wlOperatorId;
		/// <summary>
		/// AutoGenerateField = false keeps this out of the generated columns, but a change to it
		/// still raises PropertyChanged and marks the lead like any visible property.
		/// </summary>
		[Display(AutoGenerateField = false)]
		[DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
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

		#region "public int ExternalId"
		private int externalId;
		[Display(Order = 3)]
		[DisplayName("External Id")]
		[DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
		[ReadOnly(true)]
		public int ExternalId
		{
			get { return externalId; }
			set
			{
				if (externalId == value) return;
				externalId = value;
				NotifyPropertyChanged();
			}
		}
		#endregion

		#region "public ExternalType ExternalType"
		/// <summary>
		/// Carries no Display attribute, so it gets no Order value. It still gets a header and is
		/// read-only in the grid.
		/// </summary>
		private ExternalType externalType;
		[DisplayName("External Type")]
		[DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
		[ReadOnly(true)]
		public ExternalType ExternalType
		{
			get { return externalType; }
			set
			{
				if (externalType == value) return;
				externalType = value;
				NotifyPropertyChanged();
			}
		}
		#endregion

		#region "public int CampaignId"
		private int campaignId;
		[DisplayName("Campaign Id")]
		[ReadOnly(true)]
		public int CampaignId
		{
			get { return campaignId; }
			set
			{
				if (campaignId == value) return;
				campaignId = value;
				NotifyPropertyChanged();
			}
		}
		#endregion

		#region "public bool IsActiveCustomer"
		private bool isActiveCustomer;
		[Display(Order = 4)]
		[DisplayName("Already Customer")]
		[ReadOnly(true)]
		public bool IsActiveCustomer
		{
			get { return isActiveCustomer; }
			set
			{
				if (isActiveCustomer == value) return;
				isActiveCustomer = value;
				NotifyPropertyChanged();
			}
		}
		#endregion

		#region "public string CampaignName"
		/// <summary>
		/// Backing field for CampaignName.
		/// </summary>
		private string campaigName;
		[Display(Order = 5)]
		[DisplayName("Campaign")]
		[ReadOnly(true)]
		public string CampaignName
		{
			get { return campaigName; }
			set
			{
				// String == compares contents ordinally, so assigning an equal string from another
				// instance does nothing. A null field set to "" counts as a change and marks the
				// lead.
				if (campaigName == value) return;
				campaigName = value;
				NotifyPropertyChanged();
			}
		}
		#endregion

		#region "public string CompanyName"
		private string companyName;
		[Display(Order = 6)]
		[DisplayName("Company")]
		[DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
		public string CompanyName
		{
			get { return companyName; }
			set
			{
				if (companyName == value) return;
				companyName = value;
				NotifyPropertyChanged();
			}
		}
		#endregion

		#region "public string StreetName"
		private string streetName;
		[Display(Order = 7)]
		[DisplayName("Street Name")]
		public string StreetName
		{
			get { return streetName; }
			set
			{
				if (streetName == value) return;
				streetName = value;
				NotifyPropertyChanged();
			}
		}
		#endregion

		#region "public string HouseNumber"
		private string houseNumber;
		[Display(Order = 8)]
		[DisplayName("House Number")]
		public string HouseNumber
		{
			get { return houseNumber; }
			set
			{
				if (houseNumber == value) return;
				houseNumber = value;
				NotifyPropertyChanged();
			}
		}
		#endregion

		#region "public string Letter"
		private string letter;
		[Display(Order = 9)]
		[DisplayName("Address Letter")]
		public string Letter
		{
			get { return letter; }
			set
			{
				if (letter == value) return;
				letter = value;
				NotifyPropertyChanged();
			}
		}
		#endregion

		#region "public string Floor"
		private string floor;
		[Display(Order = 10)]
		[DisplayName("Floor")]
		public string Floor
		{
			get { return floor; }
			set
			{
				if (floor == value) return;
				floor = value;
				NotifyPropertyChanged();
			}
		}
		#endregion

		#region "public string Door"
		private string door;
		[Display(Order = 11)]
		[DisplayName("Door")]
		public string Door
		{
			get { return door; }
			set
			{
				if (door == value) return;
				door = value;
				NotifyPropertyChanged();
			}
		}
		#endregion

		#region "public string ZipCode"
		private string zipCode;
		[Display(Order = 12)]
		[DisplayName("Zip Code")]
		public string ZipCode
		{
			get { return zipCode; }
			set
			{
				if (zipCode == value) return;
				zipCode = value;
				NotifyPropertyChanged();
			}
		}
		#endregion

		#region "public string City"
		private string city;
		[Display(Order = 13)]
		[DisplayName("City")]
		public string City
		{
			get { return city; }
			set
			{
				if (city == value) return;
				city = value;
				NotifyPropertyChanged();
			}
		}
		#endregion

		#region "public string CVR"
		private string cvr;
		[Display(Order = 14)]
		[DisplayName("CVR")]
		public string CVR
		{
			get { return cvr; }
			set
			{
				if (cvr == value) return;
				cvr = value;
				NotifyPropertyChanged();
			}
		}
		#endregion

		#region "public int BranchCode"
		private int branchCode;
		[Display(Order = 15)]
		[DisplayName("Branch Code")]
		public int BranchCode
		{
			get { return branchCode; }
			set
			{
				if (branchCode == value) return;
				branchCode = value;
				NotifyPropertyChanged();
			}
		}
		#endregion

		#region "public string BranchCodeName"
		private string branchCodeName;
		[Display(Order = 16)]
		[DisplayName("Branch")]
		public string BranchCodeName
		{
			get { return branchCodeName; }
			set
			{
				if (branchCodeName == value) return;
				branchCodeName = value;
				NotifyPropertyChanged();
			}
		}
		#endregion

		#region "public string CompanyForm"
		private string companyForm;
		[Display(Order = 17)]
		[DisplayName("Company Form")]
		public string CompanyForm
		{
			get { return companyForm; }
			set
			{
				if (companyForm == value) return;
				companyForm = value;
				NotifyPropertyChanged();
			}
		}
		#endregion

		#region "public string PhoneNumber"
		private string phoneNumber;
		[Display(Order = 18)]
		[DisplayName("Phone Number")]
		public string PhoneNumber
		{
			get { return phoneNumber; }
			set
			{
				if (phoneNumber == value) return;
				phoneNumber = value;
				NotifyPropertyChanged();
			}
		}
		#endregion

		#region "public string Email"
		private string email;
		[Display(Order = 19)]
		[DisplayName("Email")]
		public string Email
		{
			get { return email; }
			set
			{
				if (email == value) return;
				email = value;
				NotifyPropertyChanged();
			}
		}
		#endregion

		#region "public string ContactName"
		private string contactName;
		[Display(Order = 20)]
		[DisplayName("Contact Name")]
		public string ContactName
		{
			get { return contactName; }
			set
			{
				if (contactName == value) return;
				contactName = value;
				NotifyPropertyChanged();
			}
		}
		#endregion

		#region "public string WebSite"
		private string webSite;
		[Display(Order = 21)]
		[DisplayName("Website")]
		public string WebSite
		{
			get { return webSite; }
			set
			{
				if (webSite == value) return;
				webSite = value;
				NotifyPropertyChanged();
			}
		}
		#endregion

		#region "public string LeadStatus"
		private string leadStatus;
		[Display(Order = 22)]
		[DisplayName("Lead Status")]
		public string LeadStatus
		{
			get { return leadStatus; }
			set
			{
				if (leadStatus == value) return;
				leadStatus = value;
				NotifyPropertyChanged();
			}
		}
		#endregion

		#region "public string CompanyStatus"
		private string companyStatus;
		[Display(Order = 23)]
		[DisplayName("Company Status")]
		[ReadOnly(true)]
		public string CompanyStatus
		{
			get { return companyStatus; }
			set
			{
				if (companyStatus == value) return;
				companyStatus = value;
				NotifyPropertyChanged();
			}
		}
		#endregion

		#region "public bool Active"
		private bool active;
		[Display(Order = 24)]
		[DisplayName("Active")]
		[ReadOnly(true)]
		public bool Active
		{
			get { return active; }
			set
			{
				if (active == value) return;
				active = value;
				NotifyPropertyChanged();
			}
		}
		#endregion

		#region "public bool AdvertisingProtected"
		private bool advertisingProtected;
		[Display(Order = 25)]
		[DisplayName("Advertising Protected")]
		[DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.SizeToHeader)]
		[ReadOnly(true)]
		public bool AdvertisingProtected
		{
			get { return advertisingProtected; }
			set
			{
				if (advertisingProtected == value) return;
				advertisingProtected = value;
				NotifyPropertyChanged();
			}
		}
		#endregion

		#region "public int? EmployeeAmount"
		/// <summary>
		/// Nullable comparison: null against null is equal and returns early. A change from null to
		/// 0, or from 0 to null, counts as a change and marks the lead.
		/// </summary>
		private int? employeeAmount;
		[Display(Order = 26)]
		[DisplayName("Employee Amount")]
		[DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.SizeToHeader)]
		public int? EmployeeAmount
		{
			get { return employeeAmount; }
			set
			{
				// For example, setting 5 when the field holds null raises PropertyChanged for
				// EmployeeAmount and turns Unchanged into Modified.
				if (employeeAmount == value) return;
				employeeAmount = value;
				NotifyPropertyChanged();
			}
		}
		#endregion

		#region "public int ContactAttempts"
		private int contactAttempts;
		[Display(Order = 27)]
		[DisplayName("Contact Attempts")]
		[DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.SizeToHeader)]
		[ReadOnly(true)]
		public int ContactAttempts
		{
			get { return contactAttempts; }
			set
			{
				if (contactAttempts == value) return;
				contactAttempts = value;
				NotifyPropertyChanged();
			}
		}
		#endregion

		#region "public int ContactAttemptsInvalid"
		private int contactAttemptsInvalid;
		[Display(Order = 28)]
		[DisplayName("Contact Attempts Invalid")]
		[DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.SizeToHeader)]
		[ReadOnly(true)]
		public int ContactAttemptsInvalid
		{
			get { return contactAttemptsInvalid; }
			set
			{
				if (contactAttemptsInvalid == value) return;
				contactAttemptsInvalid = value;
				NotifyPropertyChanged();
			}
		}
		#endregion

		#region "public int CompanyId"
		private int companyId;
		[Display(Order = 29)]
		[DisplayName("Company Id")]
		[DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
		[ReadOnly(true)]
		public int CompanyId
		{
			get { return companyId; }
			set
			{
				if (companyId == value) return;
				companyId = value;
				NotifyPropertyChanged();
			}
		}
		#endregion

		#region "public DateTime ExternalLastUpdateTime"
		private DateTime externalLastUpdateTime;
		[DisplayName("External Last Updated")]
		[ReadOnly(true)]
		public DateTime ExternalLastUpdateTime
		{
			get { return externalLastUpdateTime; }
			set
			{
				// DateTime == compares only ticks and ignores Kind. The same ticks arriving as Utc
				// instead of Local count as equal and raise nothing.
				if (externalLastUpdateTime == value) return;
				externalLastUpdateTime = value;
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
		[DisplayName("Created User")]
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
		[DisplayName("Last Edit")]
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
		[DisplayName("Last Edit User")]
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

		#region "public List<LeadField> MasterFields"
		/// <summary>
		/// Hidden list of LeadField items.
		/// </summary>
		private List<LeadField> masterFields;
		[Display(AutoGenerateField = false)]
		public List<LeadField> MasterFields
		{
			get { return masterFields; }
			set
			{
				// Lists compare by reference here. Adding, removing or editing items in place
				// raises nothing on the lead. Assigning a new list, even one with the same items,
				// raises PropertyChanged and marks the lead.
				if (masterFields == value) return;
				masterFields = value;
				NotifyPropertyChanged();
			}
		}
		#endregion

		#region "public List<LeadField> ResultFields"
		private List<LeadField> resultFields;
		/// <summary>
		/// Lead never subscribes to the PropertyChanged events of the items in either list. An edit
		/// to an item's Value changes that item's ObjectState only, not the lead's.
		/// </summary>
		[Display(AutoGenerateField = false)]
		public List<LeadField> ResultFields
		{
			get { return resultFields; }
			set
			{
				if (resultFields == value) return;
				resultFields = value;
				NotifyPropertyChanged();
			}
		}
		#endregion

		#region "public void NotifyPropertyChanged"
		/// <summary>
		/// Public, so other code can raise an event for any name. Any name outside the exempt list,
		/// including one that is not a property, also marks an Unchanged lead as Modified.
		/// </summary>
		public void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
		{
			// The event goes out before the state is checked. Handlers of the property's own event
			// still see the old ObjectState. Trace for a first edit of City on an Unchanged lead:
			// City fires, then ObjectState, then ObjectStateImage. A second edit fires only City.
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

			// These names never mark the lead. Without ObjectState and ObjectStateImage here, the
			// ObjectState setter could not restore Unchanged, since its own events would set
			// Modified again. The list is built anew on every call, and Contains matches names
			// exactly and case-sensitively.
			List<string> properties = new List<string>() { nameof(ObjectState), "IsExpanded", nameof(ObjectStateImage) };
			if (!properties.Contains(propertyName))
			{
				// The state is read through the property and set through its setter, so the
				// ObjectState and ObjectStateImage events follow.
				if (ObjectState == ObjectState.Unchanged) ObjectState = ObjectState.Modified;
			}
		}
		/// <summary>
		/// Null while nothing is subscribed; the ?. above then skips raising, but state marking
		/// still runs.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;
		#endregion
	}
}
