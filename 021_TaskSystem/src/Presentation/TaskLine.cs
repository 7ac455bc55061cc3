/*
 * Holds one editable task as a bindable record that tracks whether it has been changed. Each
 * notifying setter returns early on an equal value; otherwise it stores the value and calls
 * NotifyPropertyChanged, which raises PropertyChanged and promotes an Unchanged record to
 * Modified. The auto-properties from TFSTaskId to LastEditUser raise no event and never change
 * ObjectState.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using WpfControls.Layout;

namespace TaskSystem.Presentation
{
    public class TaskLine : INotifyPropertyChanged
    {
		/// <summary>
		/// Starts as Unchanged, so a fresh instance counts as unchanged until a setter is called
		/// with a different value.
		/// </summary>
		private ObjectState objectState = ObjectState.Unchanged;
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

		private int id;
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
		private int wlOperatorId;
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
		private int company;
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
		private string name;
		public string Name
		{
			get { return name; }
			set
			{
				// Strings are compared by value here, so assigning equal text again neither raises
				// the event nor marks the record Modified.
				if (name == value) return;
				name = value;
				NotifyPropertyChanged();
			}
		}
		private string description;
		public string Description
		{
			get { return description; }
			set
			{
				if (description == value) return;
				description = value;
				NotifyPropertyChanged();
			}
		}
		private string descriptionText;
		public string DescriptionText
		{
			get { return descriptionText; }
			set
			{
				if (descriptionText == value) return;
				descriptionText = value;
				NotifyPropertyChanged();
			}
		}
		private int employeeId;
		public int EmployeeId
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
		public int PriorityId
		{
			get { return priorityId; }
			set
			{
				if (priorityId == value) return;
				priorityId = value;
				NotifyPropertyChanged();
			}
		}
		private int statusId;
		public int StatusId
		{
			get { return statusId; }
			set
			{
				if (statusId == value) return;
				statusId = value;
				NotifyPropertyChanged();
			}
		}
		private int taskGroupId;
		public int TaskGroupId
		{
			get { return taskGroupId; }
			set
			{
				if (taskGroupId == value) return;
				taskGroupId = value;
				NotifyPropertyChanged();
			}
		}
		private DateTime? reminderDate;
		public DateTime? ReminderDate
		{
			get { return reminderDate; }
			set
			{
				// The comparison is lifted over nullable: null equals null, and null differs from
				// any date, so both clearing a reminder and setting one count as changes.
				if (reminderDate == value) return;
				reminderDate = value;
				NotifyPropertyChanged();
			}
		}
		private bool reminderDateEnabled;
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
		private bool? isNew;
		/// <summary>
		/// This is three-valued: null is kept distinct from false, and moving between the two
		/// counts as a change.
		/// </summary>
		public bool? IsNew
		{
			get { return isNew; }
			set
			{
				if (isNew == value) return;
				isNew = value;
				NotifyPropertyChanged();
			}
		}
		private string solution;
		public string Solution
		{
			get { return solution; }
			set
			{
				if (solution == value) return;
				solution = value;
				NotifyPropertyChanged();
			}
		}
		private string emailFrom;
		public string EmailFrom
		{
			get { return emailFrom; }
			set
			{
				if (emailFrom == value) return;
				emailFrom = value;
				NotifyPropertyChanged();
			}
		}
		private string emailSentTo;
		public string EmailSentTo
		{
			get { return emailSentTo; }
			set
			{
				if (emailSentTo == value) return;
				emailSentTo = value;
				NotifyPropertyChanged();
			}
		}
		private int? originalTaskId;
		public int? OriginalTaskId
		{
			get { return originalTaskId; }
			set
			{
				if (originalTaskId == value) return;
				originalTaskId = value;
				NotifyPropertyChanged();
			}
		}
		private string note;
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
		private bool hasAttachment;
		public bool HasAttachment
        {
			get { return hasAttachment; }
			set
			{
				if (hasAttachment == value) return;
				hasAttachment = value;
				NotifyPropertyChanged();
			}
		}
		private bool isFollowing;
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
		/// <summary>
		/// These plain auto-properties bypass NotifyPropertyChanged, so assigning them never marks
		/// the record Modified.
		/// </summary>
		public int? TFSTaskId { get; set; }
		public DateTime? Created { get; set; }
		public string CreatedUser { get; set; }
		public DateTime? LastEdit { get; set; }
		public string LastEditUser { get; set; }

		public event PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// Raises PropertyChanged and then moves the state from Unchanged to Modified; an Added
		/// or Deleted state is left as it is.
		/// </summary>
		protected void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
		{
			if (PropertyChanged != null)
			{
				// The event is raised before the state changes, so a handler for, say, Name still
				// sees the old ObjectState. For an Unchanged record, a second PropertyChanged for
				// ObjectState follows.
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}

			// ObjectState is on this list so that assigning it directly, including setting it back
			// to Unchanged, does not immediately bounce to Modified.
			List<string> exceptProperties = new List<string>()
			{
				nameof(ObjectState),
				"IsExpanded",
				"ObjectStateImage"
			};

			// Only an Unchanged record is promoted, so each later edit leaves the state
			// unchanged.
			if (!exceptProperties.Contains(propertyName) && ObjectState == ObjectState.Unchanged)
			{
				// Example: setting Name from "A" to "B" on an Unchanged record raises Name, then
				// this assignment raises ObjectState. The nested call finds ObjectState on the
				// list and stops there.
				ObjectState = ObjectState.Modified;
			}
		}
	}
}
