/*
 * Holds one SIP extension record as a bindable grid row. Each column value sits in a private field
 * and is reached through a property whose attributes give its header, visibility, edit permission
 * and, for twelve of them, column order. Every setter runs the same sequence: compare with the
 * stored value, return if equal, store, then call NotifyPropertyChanged. NotifyPropertyChanged
 * raises PropertyChanged and moves an Unchanged record to Modified through the shared
 * _objectState. A change of ObjectState raises a second event for the computed ObjectStateImage,
 * so the icon column follows the state.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;
using WpfControls.Attributes;
using WpfControls.Layout;
using Telerik.Windows.Controls;

namespace SIPExtensionSystem.Presentation
{
	/// <summary>
	/// Five lookups come as pairs: a hidden, read-only key (EmployeeId, MobileNumberId, StateId,
	/// AccountNumber, PhoneType) and a shown text column (EmployeeName, MobileNumberName,
	/// StateName, AccountNumberName, PhoneTypeName). The two members of a pair are separate fields
	/// and no setter updates its partner. Code that changes a lookup must therefore set both, and
	/// each assignment counts as its own change.
	/// </summary>
	public class SIPExtension : INotifyPropertyChanged
	{
		/// <summary>
		/// Backing fields start at the CLR defaults: 0 for id, company, line and callLimit, false
		/// for validationError, and null for every nullable and string field. They are assigned
		/// only inside their matching setters, so every write passes through the change check and
		/// the notification.
		/// </summary>
		int id;
		int company;
		System.DateTime? startDate;
		/// <summary>
		/// The @ prefix only marks a verbatim identifier. The field is named extension, and the
		/// Extension property reads and writes it.
		/// </summary>
		string @extension;
		string name;
		string password;
		string host;
		string emailAddress;
		int? employeeId;
		string employeeName;
		int? mobileNumberId;
		string mobileNumberName;
		string busyExtension;
		string dndExtension;
		string unavailExtension;
		int? stateId;
		string stateName;
		bool? ringDual;
		string cid;
		string namedCallGroup;
		string namedPickupGroup;
		int? accountNumber;
		string accountNumberName;
		bool? night;
		string phoneType;
		string phoneTypeName;
		string ipNumber;
		int line;
		bool? voiceMail;
		int? timeOut;
		bool? noShow;
		System.DateTime? closed;
		int? lcrEntry;
		bool? trunk;
		bool? hiddenNumber;
		bool? useTCP;
		int? port;
		int? enableRazor;
		string lastContact;
		bool? overwriteTrunkPAIWithCALLERID;
		bool? enableVPN;
		bool? srtp;
		int callLimit;
		string ipNumberFull;
		System.DateTime? invoiceDate;
		System.DateTime? costClosedDate;
		bool? useProxy;
		System.DateTime? invoiceClosedDate;
		string dectHandsetid;
		int? handsetRegistrationStart;
		System.DateTime? created;
		string createdUser;
		System.DateTime? lastEdit;
		string lastEditUser;
		bool validationError;

		#region State

		/// <summary>
		/// Hidden from generated columns. The grid shows the state through ObjectStateImage
		/// instead.
		/// </summary>
		[Display(AutoGenerateField = false)]
		public ObjectState ObjectState
		{
			get => _objectState;
			set
			{
				// Assigning the current state again returns here with no events. Without this
				// check, every repeated assignment would raise both notifications below.
				if (_objectState == value)
					return;
				_objectState = value;
				// The field is stored before notifying, so handlers that read ObjectState or
				// ObjectStateImage see the new value. NotifyPropertyChanged exempts both names, so
				// these calls never change the state again and cannot recurse.
				NotifyPropertyChanged();
				// ObjectStateImage is computed and has no setter, so this explicit call is the
				// only signal that its value moved. Without it, a bound icon would keep showing
				// the old state. Example: moving from Unchanged to Deleted raises ObjectState,
				// then ObjectStateImage, whose getter now returns the Deleted image path.
				NotifyPropertyChanged(nameof(ObjectStateImage));
			}
		}

		/// <summary>
		/// This is the first grid column. It gives a pack URI to an image in the WpfControls
		/// assembly for the Modified, Added and Deleted states. For Unchanged and any other value it
		/// returns null, which leaves the cell with no image.
		/// </summary>
		[Display(Order = 1)]
		public string ObjectStateImage => ObjectState switch
		{
			ObjectState.Modified => $"pack://application:,,,/WpfControls;component/Images/{"Modified"}.png",
			ObjectState.Added => $"pack://application:,,,/WpfControls;component/Images/{"Added"}.png",
			ObjectState.Deleted => $"pack://application:,,,/WpfControls;component/Images/{"Deleted"}.png",
			_ => null,
		};

		#endregion State

		#region Notify property changed

		/// <summary>
		/// Records start as Unchanged. The first field change made through a setter moves a record
		/// to Modified.
		/// </summary>
		ObjectState _objectState = ObjectState.Unchanged;

		[DisplayName("Id")]
		[DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
		[ReadOnly(true)]
		public int Id
		{
			get => id;
			set
			{
				if (id == value) return;
				id = value;
				NotifyPropertyChanged();
			}
		}
		/// <summary>
		/// Hidden and read-only for the grid, yet the setter is public and runs the same sequence.
		/// Changing Company on an Unchanged record therefore makes it Modified.
		/// </summary>
		[Display(AutoGenerateField = false)]
		[ReadOnly(true)]
		public int Company
		{
			get => company;
			set
			{
				if (company == value) return;
				company = value;
				NotifyPropertyChanged();
			}
		}
		[DisplayName("StartDate")]
		[DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
		public System.DateTime? StartDate
		{
			get => startDate;
			set
			{
				// Nullable DateTime equality: two nulls are equal, and null and a date differ. Two
				// dates compare by ticks only, so values with the same ticks but a different
				// DateTimeKind count as equal and raise nothing.
				if (startDate == value) return;
				startDate = value;
				NotifyPropertyChanged();
			}
		}
		/// <summary>
		/// Display orders run from 1 to 12 without gaps: ObjectStateImage, Extension, Name,
		/// EmailAddress, PhoneTypeName, Night, IPNumber, StateName, LCREntry, Closed, EmployeeName,
		/// DectHandsetId. A new ordered column has to pick its number with these in mind.
		/// </summary>
		[Display(Order = 2)]
		[DisplayName("Extension")]
		[DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
		public string Extension
		{
			get => @extension;
			set
			{
				// String == compares ordinally and case-sensitively. Changing "101" to " 101", or
				// null to an empty string, counts as a change and can mark the record Modified.
				if (@extension == value) return;
				@extension = value;
				NotifyPropertyChanged();
			}
		}
		[Display(Order = 3)]
		[DisplayName("Name")]
		[DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
		public string Name
		{
			get => name;
			set
			{
				// Trace for an Unchanged record: setting Name from "Desk" to "Reception" stores
				// the value and raises PropertyChanged for Name. It then raises ObjectState and
				// ObjectStateImage as the state moves to Modified. Setting "Reception" again
				// returns here with no events.
				if (name == value) return;
				name = value;
				NotifyPropertyChanged();
			}
		}
		[DisplayName("Password")]
		[DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
		public string Password
		{
			get => password;
			set
			{
				if (password == value) return;
				password = value;
				NotifyPropertyChanged();
			}
		}
		[DisplayName("Host")]
		[DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
		public string Host
		{
			get => host;
			set
			{
				if (host == value) return;
				host = value;
				NotifyPropertyChanged();
			}
		}
		[Display(Order = 4)]
		[DisplayName("EmailAddress")]
		[DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
		public string EmailAddress
		{
			get => emailAddress;
			set
			{
				if (emailAddress == value) return;
				emailAddress = value;
				NotifyPropertyChanged();
			}
		}
		/// <summary>
		/// This is the hidden key half of the employee pair. Changing it does not touch
		/// EmployeeName, so the shown text keeps its old value until EmployeeName is set too.
		/// </summary>
		[Display(AutoGenerateField = false)]
		[ReadOnly(true)]
		public int? EmployeeId
		{
			get => employeeId;
			set
			{
				if (employeeId == value) return;
				employeeId = value;
				NotifyPropertyChanged();
			}
		}
		[Display(Order = 11)]
		[DisplayName("Employee")]
		[DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
		public string EmployeeName
		{
			get => employeeName;
			set
			{
				if (employeeName == value) return;
				employeeName = value;
				NotifyPropertyChanged();
			}
		}
		[Display(AutoGenerateField = false)]
		[ReadOnly(true)]
		public int? MobileNumberId
		{
			get => mobileNumberId;
			set
			{
				if (mobileNumberId == value) return;
				mobileNumberId = value;
				NotifyPropertyChanged();
			}
		}
		[DisplayName("MobilenumbersID")]
		[DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
		public string MobileNumberName
		{
			get => mobileNumberName;
			set
			{
				if (mobileNumberName == value) return;
				mobileNumberName = value;
				NotifyPropertyChanged();
			}
		}
		[DisplayName("BusyExtension")]
		[DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
		public string BusyExtension
		{
			get => busyExtension;
			set
			{
				if (busyExtension == value) return;
				busyExtension = value;
				NotifyPropertyChanged();
			}
		}
		[DisplayName("DNDExtension")]
		[DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
		public string DNDExtension
		{
			get => dndExtension;
			set
			{
				if (dndExtension == value) return;
				dndExtension = value;
				NotifyPropertyChanged();
			}
		}
		[DisplayName("UnavailExtension")]
		[DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
		public string UnavailExtension
		{
			get => unavailExtension;
			set
			{
				if (unavailExtension == value) return;
				unavailExtension = value;
				NotifyPropertyChanged();
			}
		}
		[Display(AutoGenerateField = false)]
		[ReadOnly(true)]
		public int? StateId
		{
			get => stateId;
			set
			{
				if (stateId == value) return;
				stateId = value;
				NotifyPropertyChanged();
			}
		}
		[Display(Order = 8)]
		[DisplayName("StateID")]
		[DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
		public string StateName
		{
			get => stateName;
			set
			{
				if (stateName == value) return;
				stateName = value;
				NotifyPropertyChanged();
			}
		}
		[DisplayName("RingDual")]
		[DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
		public bool? RingDual
		{
			get => ringDual;
			set
			{
				// With bool?, null and false are different values. Replacing null with false is
				// therefore a real change that notifies and can mark the record Modified.
				if (ringDual == value) return;
				ringDual = value;
				NotifyPropertyChanged();
			}
		}
		[DisplayName("CID")]
		[DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
		public string CID
		{
			get => cid;
			set
			{
				if (cid == value) return;
				cid = value;
				NotifyPropertyChanged();
			}
		}
		[DisplayName("NamedCallGroup")]
		[DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
		public string NamedCallGroup
		{
			get => namedCallGroup;
			set
			{
				if (namedCallGroup == value) return;
				namedCallGroup = value;
				NotifyPropertyChanged();
			}
		}
		[DisplayName("NamedPickupGroup")]
		[DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
		public string NamedPickupGroup
		{
			get => namedPickupGroup;
			set
			{
				if (namedPickupGroup == value) return;
				namedPickupGroup = value;
				NotifyPropertyChanged();
			}
		}
		[Display(AutoGenerateField = false)]
		[ReadOnly(true)]
		public int? AccountNumber
		{
			get => accountNumber;
			set
			{
				if (accountNumber == value) return;
				accountNumber = value;
				NotifyPropertyChanged();
			}
		}
		[DisplayName("Accountnumber")]
		[DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
		public string AccountNumberName
		{
			get => accountNumberName;
			set
			{
				if (accountNumberName == value) return;
				accountNumberName = value;
				NotifyPropertyChanged();
			}
		}
		[Display(Order = 6)]
		[DisplayName("Nat")]
		[DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
		public bool? Night
		{
			get => night;
			set
			{
				if (night == value) return;
				night = value;
				NotifyPropertyChanged();
			}
		}
		/// <summary>
		/// PhoneType is the hidden key, and PhoneTypeName is the shown column at order 5. Unlike
		/// the other hidden keys, this one is a string, so its check uses ordinal string equality.
		/// </summary>
		[Display(AutoGenerateField = false)]
		[ReadOnly(true)]
		public string PhoneType
		{
			get => phoneType;
			set
			{
				if (phoneType == value) return;
				phoneType = value;
				NotifyPropertyChanged();
			}
		} 
		[Display(Order = 5)]
		[DisplayName("PhoneType")]
		[DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
		public string PhoneTypeName
		{
			get => phoneTypeName;
			set
			{
				if (phoneTypeName == value) return;
				phoneTypeName = value;
				NotifyPropertyChanged();
			}
		}
		[Display(Order = 7)]
		[DisplayName("IPNumber")]
		[DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
		public string IPNumber
		{
			get => ipNumber;
			set
			{
				if (ipNumber == value) return;
				ipNumber = value;
				NotifyPropertyChanged();
			}
		}
		/// <summary>
		/// Line is a plain int: it starts at 0 and cannot hold null, unlike nullable numeric
		/// columns such as TimeOut and Port.
		/// </summary>
		[DisplayName("Line")]
		[DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
		public int Line
		{
			get => line;
			set
			{
				if (line == value) return;
				line = value;
				NotifyPropertyChanged();
			}
		}
		[DisplayName("VoiceMail")]
		[DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
		public bool? VoiceMail
		{
			get => voiceMail;
			set
			{
				if (voiceMail == value) return;
				voiceMail = value;
				NotifyPropertyChanged();
			}
		}
		[DisplayName("TimeOut")]
		[DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
		public int? TimeOut
		{
			get => timeOut;
			set
			{
				if (timeOut == value) return;
				timeOut = value;
				NotifyPropertyChanged();
			}
		}
		[DisplayName("NoShow")]
		[DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
		public bool? NoShow
		{
			get => noShow;
			set
			{
				if (noShow == value) return;
				noShow = value;
				NotifyPropertyChanged();
			}
		}
		[Display(Order = 10)]
		[DisplayName("Closed")]
		[DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
		public System.DateTime? Closed
		{
			get => closed;
			set
			{
				if (closed == value) return;
				closed = value;
				NotifyPropertyChanged();
			}
		}
		[Display(Order = 9)]
		[DisplayName("LCREntry")]
		[DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
		public int? LCREntry
		{
			get => lcrEntry;
			set
			{
				if (lcrEntry == value) return;
				lcrEntry = value;
				NotifyPropertyChanged();
			}
		}
		[DisplayName("Trunk")]
		[DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
		public bool? Trunk
		{
			get => trunk;
			set
			{
				if (trunk == value) return;
				trunk = value;
				NotifyPropertyChanged();
			}
		}
		[DisplayName("HiddenNumber")]
		[DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
		public bool? HiddenNumber
		{
			get => hiddenNumber;
			set
			{
				if (hiddenNumber == value) return;
				hiddenNumber = value;
				NotifyPropertyChanged();
			}
		}
		[DisplayName("UseTCP")]
		[DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
		public bool? UseTCP
		{
			get => useTCP;
			set
			{
				if (useTCP == value) return;
				useTCP = value;
				NotifyPropertyChanged();
			}
		}
		/// <summary>
		/// The setter takes any int or null, and no range is checked here. A negative or very large
		/// value is stored and notified like any other.
		/// </summary>
		[DisplayName("Port")]
		[DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
		public int? Port
		{
			get => port;
			set
			{
				if (port == value) return;
				port = value;
				NotifyPropertyChanged();
			}
		}
		[DisplayName("EnableRazor")]
		[DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
		public int? EnableRazor
		{
			get => enableRazor;
			set
			{
				if (enableRazor == value) return;
				enableRazor = value;
				NotifyPropertyChanged();
			}
		}
		[DisplayName("LastContact")]
		[DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
		public string LastContact
		{
			get => lastContact;
			set
			{
				if (lastContact == value) return;
				lastContact = value;
				NotifyPropertyChanged();
			}
		}
		[DisplayName("OverwriteTrunkPaiWithCALLERID")]
		[DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
		public bool? OverwriteTrunkPAIWithCALLERID
		{
			get => overwriteTrunkPAIWithCALLERID;
			set
			{
				if (overwriteTrunkPAIWithCALLERID == value) return;
				overwriteTrunkPAIWithCALLERID = value;
				NotifyPropertyChanged();
			}
		}
		[DisplayName("EnableVPN")]
		[DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
		public bool? EnableVPN
		{
			get => enableVPN;
			set
			{
				if (enableVPN == value) return;
				enableVPN = value;
				NotifyPropertyChanged();
			}
		}
		[DisplayName("SRTP")]
		[DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
		public bool? SRTP
		{
			get => srtp;
			set
			{
				if (srtp == value) return;
				srtp = value;
				NotifyPropertyChanged();
			}
		}
		/// <summary>
		/// Like Line, CallLimit is non-nullable and starts at 0 on a new record.
		/// </summary>
		[DisplayName("CallLimit")]
		[DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
		public int CallLimit
		{
			get => callLimit;
			set
			{
				if (callLimit == value) return;
				callLimit = value;
				NotifyPropertyChanged();
			}
		}
		[DisplayName("IPNumberFull")]
		[DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
		public string IPNumberFull
		{
			get => ipNumberFull;
			set
			{
				if (ipNumberFull == value) return;
				ipNumberFull = value;
				NotifyPropertyChanged();
			}
		}
		[DisplayName("InvoiceDate")]
		[DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
		public System.DateTime? InvoiceDate
		{
			get => invoiceDate;
			set
			{
				if (invoiceDate == value) return;
				invoiceDate = value;
				NotifyPropertyChanged();
			}
		}
		[DisplayName("CostClosedDate")]
		[DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
		public System.DateTime? CostClosedDate
		{
			get => costClosedDate;
			set
			{
				if (costClosedDate == value) return;
				costClosedDate = value;
				NotifyPropertyChanged();
			}
		}
		[DisplayName("UseProxy")]
		[DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
		public bool? UseProxy
		{
			get => useProxy;
			set
			{
				if (useProxy == value) return;
				useProxy = value;
				NotifyPropertyChanged();
			}
		}
		[DisplayName("InvoiceClosedDate")]
		[DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
		public System.DateTime? InvoiceClosedDate
		{
			get => invoiceClosedDate;
			set
			{
				if (invoiceClosedDate == value) return;
				invoiceClosedDate = value;
				NotifyPropertyChanged();
			}
		}
		[Display(Order = 12)]
		[DisplayName("DectHandsetId")]
		[DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
		public string DectHandsetId
		{
			get => dectHandsetid;
			set
			{
				if (dectHandsetid == value) return;
				dectHandsetid = value;
				NotifyPropertyChanged();
			}
		}
		[DisplayName("HandsetRegistrationStart")]
		[DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
		public int? HandsetRegistrationStart
		{
			get => handsetRegistrationStart;
			set
			{
				if (handsetRegistrationStart == value) return;
				handsetRegistrationStart = value;
				NotifyPropertyChanged();
			}
		}
		/// <summary>
		/// ReadOnly(true) is only metadata for the UI; the public setter still runs the normal
		/// sequence. Assigning Created on an Unchanged record therefore marks it Modified, and the
		/// same holds for CreatedUser, LastEdit and LastEditUser.
		/// </summary>
		[DisplayName("Created")]
		[DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
		[ReadOnly(true)]
		public System.DateTime? Created
		{
			get => created;
			set
			{
				if (created == value) return;
				created = value;
				NotifyPropertyChanged();
			}
		}
		[DisplayName("CreatedUser")]
		[DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
		[ReadOnly(true)]
		public string CreatedUser
		{
			get => createdUser;
			set
			{
				if (createdUser == value) return;
				createdUser = value;
				NotifyPropertyChanged();
			}
		}
		[DisplayName("LastEdit")]
		[DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
		[ReadOnly(true)]
		public System.DateTime? LastEdit
		{
			get => lastEdit;
			set
			{
				if (lastEdit == value) return;
				lastEdit = value;
				NotifyPropertyChanged();
			}
		}
		[DisplayName("LastEditUser")]
		[DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
		[ReadOnly(true)]
		public string LastEditUser
		{
			get => lastEditUser;
			set
			{
				if (lastEditUser == value) return;
				lastEditUser = value;
				NotifyPropertyChanged();
			}
		}

		/// <summary>
		/// Hidden and read-only, but absent from the exempt list in NotifyPropertyChanged. Setting
		/// or clearing a validation error on an Unchanged record therefore moves it to Modified.
		/// </summary>
		[Display(AutoGenerateField = false)]
		[ReadOnly(true)]
		public bool ValidationError
		{
			get => validationError;
			set
			{
				if (validationError == value) return;
				validationError = value;
				NotifyPropertyChanged();
			}
		}

		/// <summary>
		/// Every setter in this class calls this after storing a new value. It raises
		/// PropertyChanged first and then, if the record is still Unchanged, moves it to Modified.
		/// Setting a field to the value it already holds returns early in its setter and never gets
		/// here, so a no-op assignment leaves the record unmodified.
		/// </summary>
		public void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
		{
			// Raised before the state check, so handlers of this first event still see the old
			// state. With no subscribers, the null-conditional call does nothing.
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

			// The names in this list are exempt so that changing the state itself cannot mark the
			// record as modified. ObjectState is exempt because NotifyPropertyChanged runs inside
			// its own setter. Only records in Unchanged move to Modified, so an Added or Deleted
			// record keeps its state when a field is edited. Because this test runs on every field
			// change, a record filled in through these setters right after creation becomes
			// Modified unless ObjectState is set back to Unchanged afterwards.
			if (!new List<string>(new[] { "ObjectState", "IsExpanded", "ObjectStateImage" }).Contains(propertyName) && ObjectState == ObjectState.Unchanged)
			{
				// This goes through the ObjectState setter, which raises ObjectState and
				// ObjectStateImage after the field's own event. Both names are exempt, so the
				// chain stops there. Calling NotifyPropertyChanged directly with any other name
				// still marks an Unchanged record Modified, even when no field changed.
				ObjectState = ObjectState.Modified;
			}
		}



		/// <summary>
		/// Handlers run synchronously, in subscription order, on the thread that called the setter.
		/// They run once for each real field change, plus twice more whenever ObjectState changes.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		#endregion Notify property changed
	}
}
