/*
 * Represents one user row for a grid whose columns are described by the attributes on each
 * property, and records whether that row has been edited. Each setter drops a value equal to the
 * stored one; otherwise it stores the value and calls NotifyPropertyChanged, which raises
 * PropertyChanged and then moves ObjectState from Unchanged to Modified. A change of ObjectState
 * re-notifies both ObjectState and ObjectStateImage, so a bound status icon follows it. Because
 * tracking runs inside the setters, filling a new instance through them leaves it Modified unless
 * ObjectState is set back to Unchanged afterwards.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;
using WpfControls.Layout;

namespace VelroRa.Presentations
{
    /// <summary>
    /// The change tracking sits in NotifyPropertyChanged rather than in each setter, so a new
    /// property joins it simply by calling that method from its setter.
    /// </summary>
    public class User :  INotifyPropertyChanged
    {
        /// <summary>
        /// Starts as Unchanged. The automatic move only goes from Unchanged to Modified, so Added
        /// or Deleted, once assigned through ObjectState, survive later edits.
        /// </summary>
        private ObjectState objectState = ObjectState.Unchanged;

        /// <summary>
        /// Hidden from generated columns. Both names this setter notifies are in the skip list, so
        /// these nested calls never re-enter this setter.
        /// </summary>
        [Display(AutoGenerateField = false)]
        public ObjectState ObjectState
        {
            get => this.objectState;
            set
            {
                if (this.objectState == value) return;
                this.objectState = value;
                this.NotifyPropertyChanged(nameof(this.ObjectState));
                this.NotifyPropertyChanged(nameof(this.ObjectStateImage));
            }
        }
 
        /// <summary>
        /// Builds a pack URI into the WpfControls assembly's Images folder; for example, Deleted
        /// gives the base path plus Deleted.png. Unchanged, or any other state, gives null, which
        /// leaves the column with no image source.
        /// </summary>
        [Display(Order = 1)]
        public string ObjectStateImage
        {
            get
            {
                string imageString = @"pack://application:,,,/WpfControls;component/Images/";
                switch (ObjectState)
                {
                    case ObjectState.Modified:
                        return imageString + @"Modified.png";
                    case ObjectState.Added:
                        return imageString + @"Added.png";
                    case ObjectState.Deleted:
                        return imageString + @"Deleted.png";
                    default:
                        return null;
                }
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
				// Every setter follows the same pattern: an equal value returns early, so no event
				// fires and ObjectState is untouched. Strings compare by content, and null equals
				// null.
				if (this.employeeId == value) return;
				this.employeeId  = value;
				this.NotifyPropertyChanged();
			}
		}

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
		/// Has no Display attribute, so unlike EmployeeId this column gets no explicit Order.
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

		private string userId;
        [DisplayName("User Id")]
        [WpfControls.Attributes.DisplayViewLengthAttribute(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
		public string UserId
		{
			get { return userId; }
			set
			{
				if (this.userId == value) return;
				this.userId  = value;
				this.NotifyPropertyChanged();
			}
		}

		private string firstname;
		[Display(Order = 4)]
        [DisplayName("Firstname")]
        [WpfControls.Attributes.DisplayViewLengthAttribute(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
		public string Firstname
		{
			get { return firstname; }
			set
			{
				if (this.firstname == value) return;
				this.firstname  = value;
				this.NotifyPropertyChanged();
			}
		}

		private string lastname;
		[Display(Order = 5)]
        [DisplayName("Lastname")]
        [WpfControls.Attributes.DisplayViewLengthAttribute(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
		public string Lastname
		{
			get { return lastname; }
			set
			{
				if (this.lastname == value) return;
				this.lastname  = value;
				this.NotifyPropertyChanged();
			}
		}

		private string email;
		[Display(Order = 6)]
        [DisplayName("Email Address")]
        [WpfControls.Attributes.DisplayViewLengthAttribute(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
		public string Email
		{
			get { return email; }
			set
			{
				if (this.email == value) return;
				this.email  = value;
				this.NotifyPropertyChanged();
			}
		}

		private bool hasPassword;
		[Display(Order = 7)]
        [DisplayName("Has Password")]
        [WpfControls.Attributes.DisplayViewLengthAttribute(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
		public bool HasPassword
		{
			get { return hasPassword; }
			set
			{
				if (this.hasPassword == value) return;
				this.hasPassword  = value;
				this.NotifyPropertyChanged();
			}
		}

		/// <summary>
		/// The only property here marked ReadOnly(false). It is nullable, so it can be cleared, and
		/// DisplayDataFormat shows it as a two-digit day, two-digit month and four-digit year.
		/// </summary>
		private DateTime? closed;
		[Display(Order = 8)]
        [DisplayName("Closed")]
        [WpfControls.Attributes.DisplayViewLengthAttribute(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
		[WpfControls.Attributes.DisplayDataFormat("dd-MM-yyyy")]
        [ReadOnly(false)]
		public DateTime? Closed
		{
			get { return closed; }
			set
			{
				if (this.closed == value) return;
				this.closed  = value;
				this.NotifyPropertyChanged();
			}
		}

		private DateTime created;
		[DisplayName("Created")]
        [WpfControls.Attributes.DisplayViewLengthAttribute(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
		public DateTime Created
		{
			get { return created; }
			set
			{
				if (this.created == value) return;
				this.created  = value;
				this.NotifyPropertyChanged();
			}
		}

		private string createdUser;
		[DisplayName("CreatedUser")]
        [WpfControls.Attributes.DisplayViewLengthAttribute(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
		public string CreatedUser
		{
			get { return createdUser; }
			set
			{
				if (this.createdUser == value) return;
				this.createdUser  = value;
				this.NotifyPropertyChanged();
			}
		}

		private DateTime lastEdit;
		[DisplayName("LastEdit")]
        [WpfControls.Attributes.DisplayViewLengthAttribute(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
		public DateTime LastEdit
		{
			get { return lastEdit; }
			set
			{
				if (this.lastEdit == value) return;
				this.lastEdit  = value;
				this.NotifyPropertyChanged();
			}
		}

		private string lastEditUser;
		[DisplayName("LastEditUser")]
        [WpfControls.Attributes.DisplayViewLengthAttribute(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
		public string LastEditUser
		{
			get { return lastEditUser; }
			set
			{
				if (this.lastEditUser == value) return;
				this.lastEditUser  = value;
				this.NotifyPropertyChanged();
			}
		}

		/// <summary>
		/// Computed, with no setter, and never notified under its own name. A null part becomes
		/// empty text; for example, Firstname "Ann" with Lastname null gives "Ann " with a trailing
		/// space.
		/// </summary>
		[Display(AutoGenerateField = false)]
		public string Name => $"{Firstname} {Lastname}";

		public event PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// CallerMemberName fills in the calling property; for example, the Email setter passes
		/// "Email". The event is raised before the state check, so listeners see the property
		/// change before any ObjectState change.
		/// </summary>
		public void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
		{
			this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
			
			// Names that never mark the row as edited. ObjectState and ObjectStateImage must stay
			// listed, since setting ObjectState calls back here with them. Matching is exact and
			// case-sensitive, and the list is rebuilt on each call.
			List<string> skippedProperties = new List<string>() {nameof(ObjectState), "IsExpanded", "ObjectStateImage", "EmployeeName"};
			if (!skippedProperties.Contains(propertyName) && this.ObjectState == ObjectState.Unchanged)
			{
				this.ObjectState = ObjectState.Modified;
			}
		}
	}
}
