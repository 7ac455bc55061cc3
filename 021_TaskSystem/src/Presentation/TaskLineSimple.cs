/*
 * Represents one task as a display row whose properties carry descriptive attributes: DisplayName
 * gives the caption, Display Order the position, ReadOnly(true) marks the property read-only, and
 * AutoGenerateField = false asks generators to skip it. Setters skip equal values and then call
 * NotifyPropertyChanged. That method does nothing while isMapping is true; afterwards it raises
 * PropertyChanged and promotes an Unchanged row to Modified unless the property is on its
 * exception list. AttachmentImage, ObjectStateImage and IsExpandableComments are computed getters
 * with no backing field.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using TaskService.Contracts.DTOs;
using WpfControls.Layout;

namespace TaskSystem.Presentation
{
    public class TaskLineSimple : INotifyPropertyChanged
    {
		private ObjectState objectState = ObjectState.Unchanged;
		/// <summary>
		/// This property is not generated as a field; ObjectStateImage turns the state into an icon
		/// path.
		/// </summary>
		[Display(AutoGenerateField = false)]
		public ObjectState ObjectState
		{
			get { return objectState; }
			set
			{
				if (objectState == value) return;
				objectState = value;
				NotifyPropertyChanged();
			}
		}

		[Display(Order = 1)]
		public string AttachmentImage
        {
			get
			{
				// This is a pack URI into the TaskSystem assembly's resources, and the getter
				// returns null when there is no attachment. It has no setter and raises no event
				// of its own; its value follows IsAttachment.
				if (IsAttachment)
				{
					return "pack://application:,,,/TaskSystem;component/Images/Clip.png";
				}
				return null;
			}
        }
		/// <summary>
		/// Maps ObjectState to an icon path; Unchanged and any other state fall through to null.
		/// </summary>
		[Display(Order = 2)]
		public string ObjectStateImage
		{
			get
			{
				string path = "pack://application:,,,/WpfControls;component/Images/";

				// Example: a Modified row yields the Modified.png path inside the WpfControls
				// assembly's Images folder.
				switch (ObjectState)
				{
					case ObjectState.Modified:
						return path + "Modified.png";
					case ObjectState.Added:
						return path + "Added.png";
					case ObjectState.Deleted:
						return path + "Deleted.png";
				}
				return null;
			}
		}

		private int id;
		/// <summary>
		/// ReadOnly(true) only describes the property; the setter still stores the value and
		/// notifies.
		/// </summary>
		[Display(Order = 2)]
		[WpfControls.Attributes.DisplayViewLength(Width = 65)]
		[DisplayName("Id")]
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
		private int company;
		/// <summary>
		/// Company holds the numeric id and is hidden, while CompanyName carries the visible text.
		/// </summary>
		[Display(AutoGenerateField = false)]
		[DisplayName("Company Id")]
		[ReadOnly(true)]
		public int Company
		{
			get { return company; }
			set
			{
				if (company == value) return;
				company = value;
				NotifyPropertyChanged();
			}
		}
		private string companyName;
		[Display(Order = 3)]
		[DisplayName("Company")]
		[WpfControls.Attributes.DisplayViewLength(Width = 300)]
		[ReadOnly(true)]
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
		private string name;
		[Display(Order = 4)]
		[DisplayName("Name")]
		[WpfControls.Attributes.DisplayViewLength(Width = 300)]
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
		private int employeeId;
		/// <summary>
		/// EmployeeID, PriorityID and StatusID are hidden ids; the matching text appears in
		/// EmployeeName, Priority and Status.
		/// </summary>
		[Display(AutoGenerateField = false)]
		[DisplayName("EmployeeId")]
		[ReadOnly(true)]
		public int EmployeeID
		{
			get { return employeeId; }
			set
			{
				if (employeeId == value) return;
				employeeId = value;
				NotifyPropertyChanged();
			}
		}
		private int priorityId;
		[Display(AutoGenerateField = false)]
		[DisplayName("PriorityId")]
		[ReadOnly(true)]
		public int PriorityID
		{
			get { return priorityId; }
			set
			{
				if (priorityId == value) return;
				priorityId = value;
				NotifyPropertyChanged();
			}
		}
		private string priority;
		[Display(Order = 5)]
		[DisplayName("Priority")]
		[WpfControls.Attributes.DisplayViewLength(Width = 100)]
		[ReadOnly(true)]
		public string Priority
		{
			get { return priority; }
			set
			{
				if (priority == value) return;
				priority = value;
				NotifyPropertyChanged();
			}
		}
		private int statusId;
		[Display(AutoGenerateField = false)]
		[DisplayName("StatusId")]
		[ReadOnly(true)]
		public int StatusID
		{
			get { return statusId; }
			set
			{
				if (statusId == value) return;
				statusId = value;
				NotifyPropertyChanged();
			}
		}
		private string status;
		[Display(Order = 6)]
		[DisplayName("Status")]
		[WpfControls.Attributes.DisplayViewLength(Width = 100)]
		[ReadOnly(true)]
		public string Status
		{
			get { return status; }
			set
			{
				if (status == value) return;
				status = value;
				NotifyPropertyChanged();
			}
		}
		private int taskGroupId;
		[DisplayName("Task Group Id")]
		[ReadOnly(true)]
		public int TaskGroupID
		{
			get { return taskGroupId; }
			set
			{
				if (taskGroupId == value) return;
				taskGroupId = value;
				NotifyPropertyChanged();
			}
		}
		private string taskGroup;
		[Display(Order = 7)]
		[DisplayName("Task Group")]
		[ReadOnly(true)]
		public string TaskGroup
		{
			get { return taskGroup; }
			set
			{
				if (taskGroup == value) return;
				taskGroup = value;
				NotifyPropertyChanged();
			}
		}
		private DateTime? reminderDate;
		[Display(Order = 8)]
		[DisplayName("Reminder Date")]
		[WpfControls.Attributes.DisplayViewLength(Width = 150)]
		[ReadOnly(true)]
		public DateTime? ReminderDate
		{
			get { return reminderDate; }
			set
			{
				if (reminderDate == value) return;
				reminderDate = value;
				NotifyPropertyChanged();
			}
		}
		private bool reminderDateEnabled;
		[DisplayName("Reminder Date Enabled")]
		[ReadOnly(true)]
		public bool ReminderDateEnabled
		{
			get { return reminderDateEnabled; }
			set
			{
				if (reminderDateEnabled == value) return;
				reminderDateEnabled = value;
				NotifyPropertyChanged();
			}
		}
		private string employeeName;
		[Display(Order = 9)]
		[DisplayName("Employee")]
		[WpfControls.Attributes.DisplayViewLength(Width = 300)]
		[ReadOnly(true)]
		public string EmployeeName
		{
			get { return employeeName; }
			set
			{
				if (employeeName == value) return;
				employeeName = value;
				NotifyPropertyChanged();
			}
		}
		/// <summary>
		/// Unlike TaskLine.IsNew, this is a plain bool, so it has no unset state.
		/// </summary>
		private bool isNew;
		[DisplayName("Is New")]
		[ReadOnly(true)]
		public bool IsNew
		{
			get { return isNew; }
			set
			{
				if (isNew == value) return;
				isNew = value;
				NotifyPropertyChanged();
			}
		}
		private string note;
		[Display(Order = 10)]
		[DisplayName("Note")]
		[WpfControls.Attributes.DisplayViewLength(Width = 150)]
		[ReadOnly(true)]
		public string Note
		{
			get { return note; }
			set
			{
				if (note == value) return;
				note = value;
				NotifyPropertyChanged();
			}
		}
		private bool isAttachment;
		[DisplayName("Has Attachment")]
		[ReadOnly(true)]
		public bool IsAttachment
		{
			get { return isAttachment; }
			set
			{
				if (isAttachment == value) return;
				isAttachment = value;
				NotifyPropertyChanged();
			}
		}
		private bool isFollowing;
		[DisplayName("Is Following")]
		[ReadOnly(true)]
		public bool IsFollowing
		{
			get { return isFollowing; }
			set
			{
				if (isFollowing == value) return;
				isFollowing = value;
				NotifyPropertyChanged();
			}
		}
		private DateTime? lastEdit;
		[WpfControls.Attributes.DisplayViewLength(Width = 150)]
		[DisplayName("Last Edit")]
		[ReadOnly(true)]
		public DateTime? LastEdit
        {
			get { return lastEdit; }
			set
			{
				if (lastEdit == value) return;
				lastEdit = value;
				NotifyPropertyChanged();
			}
		}
		private string lastEditUser;
		[WpfControls.Attributes.DisplayViewLength(Width = 150)]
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
		private DateTime? created;
		[WpfControls.Attributes.DisplayViewLength(Width = 150)]
		[Display(Order = 11)]
		[DisplayName("Created")]
		[ReadOnly(true)]
		public DateTime? Created
        {
			get { return created; }
			set
			{
				if (created == value) return;
				created = value;
				// Passing the name explicitly gives the same value that CallerMemberName would
				// supply.
				NotifyPropertyChanged("Created");
			}
		}
		private string createdUser;
		[WpfControls.Attributes.DisplayViewLength(Width = 150)]
		[DisplayName("Created user")]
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

		private int? tfsTaskId;
		[DisplayName("TFS Task")]
		[ReadOnly(true)]
		public int? TFSTaskId
		{
			get { return tfsTaskId; }
			set
			{
				if (tfsTaskId == value) return;
				tfsTaskId = value;
				NotifyPropertyChanged();
			}
		}

		/// <summary>
		/// IsExpanded is on the exception list, so expanding or collapsing a row raises the event
		/// but never marks the row Modified.
		/// </summary>
		private bool isExpanded;
		[Display(AutoGenerateField = false)]
		[ReadOnly(true)]
		public bool IsExpanded
		{
			get { return isExpanded; }
			set
			{
				if (isExpanded == value) return;
				isExpanded = value;
				NotifyPropertyChanged();
			}
		}
		[Display(AutoGenerateField = false)]
		public bool IsExpandableComments
		{
			get
			{
				// The getter always returns true, so every row reports expandable comments however
				// many Comments it holds.
				return true;
			}
		}
		/// <summary>
		/// The collection starts empty rather than null. Adding or removing items raises the
		/// collection's own change events and never passes through NotifyPropertyChanged, so
		/// ObjectState is unaffected; replacing the whole collection is also on the exception list.
		/// </summary>
		private ObservableCollection<TaskItem> comments = new ObservableCollection<TaskItem>();
		[Display(AutoGenerateField = false)]
		[ReadOnly(true)]
		public ObservableCollection<TaskItem> Comments
		{
			get { return comments; }
			set
			{
				if (comments == value) return;
				comments = value;
				NotifyPropertyChanged();
			}
		}

		/// <summary>
		/// IsCompanyTask is on the exception list as well, so flagging a row as a company task
		/// leaves its state as it was.
		/// </summary>
		private bool isCompanyTask = false;
		[Display(AutoGenerateField = false)]
		public bool IsCompanyTask
        {
			get
            {
				return isCompanyTask;
            }
			set
            {
				if (isCompanyTask == value) return;
				isCompanyTask = value;
				NotifyPropertyChanged();
            }
        }

		public event PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// While true, NotifyPropertyChanged returns at once: there is no PropertyChanged event and
		/// no Modified marking. It starts true, so setters called during construction or mapping
		/// leave the row Unchanged until something sets it to false.
		/// </summary>
		public bool isMapping = true;
		protected void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
		{
			// This check comes first, so during mapping neither the event nor the state promotion
			// happens.
			if (isMapping) return;
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}

			// Example: with isMapping false, setting Note on an Unchanged row raises Note, marks
			// the row Modified and raises ObjectState. Setting IsExpanded raises only IsExpanded.
			List<string> exceptProperties = new List<string>()
			{
				nameof(ObjectState),
				nameof(IsExpanded),
				nameof(ObjectStateImage),
				nameof(isMapping),
				nameof(Comments),
				nameof(IsExpanded),
				nameof(IsExpandableComments),
				nameof(IsCompanyTask)
			};

			// Only an Unchanged row is promoted; Added and Deleted rows keep their state, and a
			// row that is already Modified stays Modified.
			if (!exceptProperties.Contains(propertyName) && ObjectState == ObjectState.Unchanged)
			{
				ObjectState = ObjectState.Modified;
			}
		}
	}
}
