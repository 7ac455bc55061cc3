/*
 * Holds one row with employee, start and close dates and cancellation fields, shaped for a grid
 * whose columns come from the property attributes. Setters skip equal values and otherwise call
 * NotifyPropertyChanged, which raises PropertyChanged and flips ObjectState from Unchanged to
 * Modified, except for names in its skip list. EmployeeName is one of those names, so it can be
 * filled in for display without the row counting as edited. Assigning ObjectState re-notifies
 * ObjectStateImage so the status icon column refreshes; set it back to Unchanged after loading,
 * because populating through the setters marks the row Modified.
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
    /// Tracking lives in NotifyPropertyChanged, so a new property takes part just by calling that
    /// method from its setter.
    /// </summary>
    public class UserLicense :  INotifyPropertyChanged
    {
        /// <summary>
        /// Defaults to Unchanged. Only the move from Unchanged to Modified is automatic, so Added
        /// or Deleted, once assigned through ObjectState, are kept through later edits.
        /// </summary>
        private ObjectState objectState = ObjectState.Unchanged;

        [Display(AutoGenerateField = false)]
        public ObjectState ObjectState
        {
            get => this.objectState;
            set
            {
                // Without this guard, re-assigning the same state would raise both notifications
                // again.
                if (this.objectState == value) return;
                this.objectState = value;
                this.NotifyPropertyChanged(nameof(this.ObjectState));
                this.NotifyPropertyChanged(nameof(this.ObjectStateImage));
            }
        }
 
        /// <summary>
        /// Unchanged falls to the default branch and returns null. Modified, Added and Deleted each
        /// append their own file name to the shared pack URI base; for example, Modified gives the
        /// base plus Modified.png.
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
 
 
		private int id;
		[Display(Order = 2)]
        [DisplayName("Id")]
        [WpfControls.Attributes.DisplayViewLengthAttribute(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
		public int Id
		{
			get { return id; }
			set
			{
				// Equal values return early, so no event is raised and the row is not marked
				// Modified; every setter below works the same way.
				if (this.id == value) return;
				this.id  = value;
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
		/// Listed in the skip list in NotifyPropertyChanged, so changing it raises PropertyChanged
		/// but leaves ObjectState as it is, unlike EmployeeId.
		/// </summary>
		private string employeeName;
		[Display(Order = 3)]
        [DisplayName("Employee")]
        [WpfControls.Attributes.DisplayViewLengthAttribute(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
		public string EmployeeName
		{
			get { return employeeName; }
			set
			{
				if (this.employeeName == value) return;
				this.employeeName  = value;
				this.NotifyPropertyChanged();
			}
		}

		/// <summary>
		/// StartDate, CloseDate, CancellationCategoryName and CancellationReason are the only
		/// properties here marked ReadOnly(false). StartDate is not nullable, so a fresh instance
		/// holds DateTime.MinValue until it is set.
		/// </summary>
		private DateTime startDate;
		[Display(Order = 4)]
        [DisplayName("Start Date")]
		[WpfControls.Attributes.DisplayDataFormat("dd-MM-yyyy")]
        [WpfControls.Attributes.DisplayViewLengthAttribute(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        [ReadOnly(false)]
		public DateTime StartDate
		{
			get { return startDate; }
			set
			{
				if (this.startDate == value) return;
				this.startDate  = value;
				this.NotifyPropertyChanged();
			}
		}

		/// <summary>
		/// Nullable, so it can be cleared to null. Its width uses SizeToHeader rather than Auto,
		/// unlike every other sized column here.
		/// </summary>
		private DateTime? closeDate;
		[Display(Order = 5)]
        [DisplayName("Close Date")]
		[WpfControls.Attributes.DisplayDataFormat("dd-MM-yyyy")]
        [WpfControls.Attributes.DisplayViewLengthAttribute(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.SizeToHeader)]
        [ReadOnly(false)]
		public DateTime? CloseDate
		{
			get { return closeDate; }
			set
			{
				if (this.closeDate == value) return;
				this.closeDate  = value;
				this.NotifyPropertyChanged();
			}
		}

		/// <summary>
		/// Read-only with no Display Order, next to the editable CancellationCategoryName; setting
		/// one of the two does not change the other.
		/// </summary>
		private string cancellationCategoryId;
        [DisplayName("Cancellation Category Id")]
        [WpfControls.Attributes.DisplayViewLengthAttribute(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
		public string CancellationCategoryId
		{
			get { return cancellationCategoryId; }
			set
			{
				if (this.cancellationCategoryId == value) return;
				this.cancellationCategoryId  = value;
				this.NotifyPropertyChanged();
			}
		}

		private string cancellationCategoryName;
		[Display(Order = 6)]
        [DisplayName("Cancellation Category")]
        [WpfControls.Attributes.DisplayViewLengthAttribute(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        [ReadOnly(false)]
		public string CancellationCategoryName
		{
			get { return cancellationCategoryName; }
			set
			{
				if (this.cancellationCategoryName == value) return;
				this.cancellationCategoryName  = value;
				this.NotifyPropertyChanged();
			}
		}

		private string cancellationReason;
		[Display(Order = 7)]
        [DisplayName("Cancellation Reason")]
        [WpfControls.Attributes.DisplayViewLengthAttribute(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        [ReadOnly(false)]
		public string CancellationReason
		{
			get { return cancellationReason; }
			set
			{
				if (this.cancellationReason == value) return;
				this.cancellationReason  = value;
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

		public event PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// CallerMemberName supplies the setter's property name, for example "CloseDate".
		/// PropertyChanged fires first. Then, if the name is not skipped and the row is Unchanged,
		/// ObjectState becomes Modified; its setter calls back here twice with skipped names, so
		/// the recursion stops after one level.
		/// </summary>
		public void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
		{
			this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
			
			// Names are compared exactly and case-sensitively, and the list is built anew on each
			// call.
			List<string> skippedProperties = new List<string>() {nameof(ObjectState), "IsExpanded", "ObjectStateImage", "EmployeeName"};
			if (!skippedProperties.Contains(propertyName) && this.ObjectState == ObjectState.Unchanged)
			{
				this.ObjectState = ObjectState.Modified;
			}
		}
	}
}
