/*
 * Bindable editing models for a phone automation and its actions. Each setter ignores equal
 * values; otherwise it routes through NotifyPropertyChanged, which raises the property's event
 * plus one for the computed status icon and turns an Unchanged object into Modified.
 * PhoneAutomation carries the automation's columns, some editable through ReadOnly(false), plus
 * lists of actions, extensions and selectable employees. PhoneAutomationAction follows the same
 * pattern for one action row. The two classes share no state, so a change on an action does not
 * mark its parent automation Modified.
 */
using EmployeeService.Contracts.DTOs;
using PhoneActionsHandler.Contracts.Enums;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using WpfControls.Layout;

namespace PhoneActionAutomations.Presentations
{
    public class PhoneAutomation : INotifyPropertyChanged
    {
        private ObjectState objectState = ObjectState.Unchanged;
        /// <summary>
        /// Hidden from the generated columns; the grid shows it only through ObjectStateImage.
        /// </summary>
        [Display(AutoGenerateField = false)]
        public ObjectState ObjectState { get => objectState; set { if (objectState == value) return; objectState = value; NotifyPropertyChanged(nameof(ObjectState)); } }
        /// <summary>
        /// Computed on each read with no backing field; it refreshes only because
        /// NotifyPropertyChanged raises its name after every other change.
        /// </summary>
        [Display(Order = 1)]
        public string ObjectStateImage {
            get
            {
                // Icons come from the WpfControls assembly; Unchanged and any unlisted state give
                // null, so no icon is drawn.
                string basePath = "pack://application:,,,/WpfControls;component/Images/";
                switch (ObjectState)
                {
                    case ObjectState.Modified: return basePath + "Modified.png";
                    case ObjectState.Added: return basePath + "Added.png";
                    case ObjectState.Deleted: return basePath + "Deleted.png";
                    default:
                        return null;
                }
            }
        }

        private int id;
        [DisplayName("Id")]
        [Display(Order = 2)]
        [ReadOnly(true)]
        public int Id { get => id; set { if (id == value) return; id = value; NotifyPropertyChanged(nameof(Id)); } }

        private int companyId;
        [Display(AutoGenerateField = false)]
        public int CompanyId { get => companyId; set { if (companyId == value) return; companyId = value; NotifyPropertyChanged(nameof(CompanyId)); } }

        private int employeeId;
        [Display(AutoGenerateField = false)]
        public int EmployeeId { get => employeeId; set { if (employeeId == value) return; employeeId = value; NotifyPropertyChanged(nameof(EmployeeId)); } }

        private string employeeName;
        /// <summary>
        /// ReadOnly(false) lets the grid edit this column, while Id and the audit columns stay
        /// ReadOnly(true).
        /// </summary>
        [Display(Order = 3)]
        [DisplayName("Employee")]
        [ReadOnly(false)]
        public string EmployeeName { get => employeeName; set { if (employeeName == value) return; employeeName = value; NotifyPropertyChanged(nameof(EmployeeName)); } }

        private string name;
        [Display(Order = 4)]
        [DisplayName("Name")]
        [ReadOnly(false)]
        public string Name { get => name; set { if (name == value) return; name = value; NotifyPropertyChanged(nameof(Name)); } }

        /// <summary>
        /// The enum is hidden and CallDirectionName is the shown column. They are separate fields,
        /// so setting one never updates the other; whoever assigns them keeps them in step.
        /// </summary>
        private CallDirection callDirection;
        [Display(AutoGenerateField = false)]
        public CallDirection CallDirection { get => callDirection; set { if (callDirection == value) return; callDirection = value; NotifyPropertyChanged(nameof(CallDirection)); } }

        private string callDirectionName;
        [Display(Order = 5)]
        [DisplayName("Call Direction")]
        [ReadOnly(false)]
        public string CallDirectionName { get => callDirectionName; set { if (callDirectionName == value) return; callDirectionName = value; NotifyPropertyChanged(nameof(CallDirectionName)); } }

        /// <summary>
        /// As with CallDirection, the hidden enum and the shown StartTypeName are stored
        /// independently.
        /// </summary>
        private StartType startType;
        [Display(AutoGenerateField = false)]
        public StartType StartType { get => startType; set { if (startType == value) return; startType = value; NotifyPropertyChanged(nameof(StartType)); } }

        private string startTypeName;
        [Display(Order = 6)]
        [DisplayName("Start")]
        [ReadOnly(false)]
        public string StartTypeName { get => startTypeName; set { if (startTypeName == value) return; startTypeName = value; NotifyPropertyChanged(nameof(StartTypeName)); } }

        private bool enabled;
        [Display(Order = 7)]
        [DisplayName("Enabled")]
        [ReadOnly(false)]
        public bool Enabled { get => enabled; set { if (enabled == value) return; enabled = value; NotifyPropertyChanged(nameof(Enabled)); } }

        /// <summary>
        /// Unlike the columns above, this and the other audit properties carry no Display Order,
        /// only a caption and ReadOnly(true).
        /// </summary>
        private DateTime created;
        [DisplayName("Created")]
        [ReadOnly(true)]
        public DateTime Created { get => created; set { if (created == value) return; created = value; NotifyPropertyChanged(nameof(Created)); } }

        private string createdUser;
        [DisplayName("Created User")]
        [ReadOnly(true)]
        public string CreatedUser { get => createdUser; set { if (createdUser == value) return; createdUser = value; NotifyPropertyChanged(nameof(CreatedUser)); } }

        private DateTime lastEdit;
        [DisplayName("Last Edit")]
        [ReadOnly(true)]
        public DateTime LastEdit { get => lastEdit; set { if (lastEdit == value) return; lastEdit = value; NotifyPropertyChanged(nameof(LastEdit)); } }

        private string lastEditUser;
        [DisplayName("Last Edit User")]
        [ReadOnly(true)]
        public string LastEditUser { get => lastEditUser; set { if (lastEditUser == value) return; lastEditUser = value; NotifyPropertyChanged(nameof(LastEditUser)); } }

        /// <summary>
        /// Employees is in the skip list, so assigning a new employee list raises its event but
        /// never marks the automation Modified.
        /// </summary>
        private List<EmployeeSimpleDTO> employees;
        [Display(AutoGenerateField = false)]
        public List<EmployeeSimpleDTO> Employees { get => employees; set { if (employees == value) return; employees = value; NotifyPropertyChanged(nameof(Employees)); } }

        /// <summary>
        /// Actions and Extensions are not skipped, so assigning a different list marks the
        /// automation Modified. Adding or removing items in the existing list raises nothing,
        /// because List&lt;T&gt; sends no notifications and the setter only compares references.
        /// </summary>
        private List<PhoneAutomationAction> actions;
        [Display(AutoGenerateField = false)]
        public List<PhoneAutomationAction> Actions { get => actions; set { if (actions == value) return; actions = value; NotifyPropertyChanged(nameof(Actions)); } }

        private List<PhoneAutomationExtension> extensions;
        [Display(AutoGenerateField = false)]
        public List<PhoneAutomationExtension> Extensions { get => extensions; set { if (extensions == value) return; extensions = value; NotifyPropertyChanged(nameof(Extensions)); } }

        /// <summary>
        /// Setting Name on an Unchanged automation raises ObjectStateImage, Name, ObjectStateImage
        /// and ObjectState, then stops because ObjectState is in the skip list.
        /// </summary>
        protected void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            // The nested call raises only the icon event: inside it the name equals
            // ObjectStateImage, so it neither recurses nor changes state.
            if (propertyName != nameof(ObjectStateImage)) 
            { NotifyPropertyChanged(nameof(ObjectStateImage)); }

            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

            var skippedProperties = new List<string>
            {
                nameof(ObjectState),
                "IsExpanded",
                nameof(ObjectStateImage),
                nameof(Employees)
            };

            // Added and Deleted objects keep their state; only Unchanged becomes Modified, and
            // that assignment re-enters this method once more.
            if (!skippedProperties.Contains(propertyName) && ObjectState == ObjectState.Unchanged)
            { ObjectState = ObjectState.Modified; }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }

    /// <summary>
    /// One action of an automation as a grid row. Its visible columns are all ReadOnly(true), so
    /// edits come from code rather than the grid.
    /// </summary>
    public class PhoneAutomationAction : INotifyPropertyChanged
    {
        private ObjectState objectState = ObjectState.Unchanged;
        [Display(AutoGenerateField = false)]
        public ObjectState ObjectState { get => objectState; set { if (objectState == value) return; objectState = value; NotifyPropertyChanged(nameof(ObjectState)); } }
        [Display(Order = 1)]
        public string ObjectStateImage {
            get
            {
                string basePath = "pack://application:,,,/WpfControls;component/Images/";
                switch (ObjectState)
                {
                    case ObjectState.Modified: return basePath + "Modified.png";
                    case ObjectState.Added: return basePath + "Added.png";
                    case ObjectState.Deleted: return basePath + "Deleted.png";
                    default:
                        return null;
                }
            }
        }

        private int id;
        [DisplayName("Id")]
        [Display(Order = 2)]
        [ReadOnly(true)]
        public int Id { get => id; set { if (id == value) return; id = value; NotifyPropertyChanged(nameof(Id)); } }

        private int phoneAutomationId;
        [Display(AutoGenerateField = false)]
        public int PhoneAutomationId { get => phoneAutomationId; set { if (phoneAutomationId == value) return; phoneAutomationId = value; NotifyPropertyChanged(nameof(PhoneAutomationId)); } }

        private ActionType actionType;
        [Display(Order = 3)]
        [DisplayName("Action")]
        [ReadOnly(true)]
        public ActionType ActionType { get => actionType; set { if (actionType == value) return; actionType = value; NotifyPropertyChanged(nameof(ActionType)); } }

        /// <summary>
        /// The field is named actionValue so it stays distinct from the setter's implicit value
        /// parameter.
        /// </summary>
        private string actionValue;
        [Display(Order = 4)]
        [DisplayName("Value")]
        [ReadOnly(true)]
        public string Value { get => actionValue; set { if (actionValue == value) return; actionValue = value; NotifyPropertyChanged(nameof(Value)); } }

        private DateTime created;
        [DisplayName("Created")]
        [ReadOnly(true)]
        public DateTime Created { get => created; set { if (created == value) return; created = value; NotifyPropertyChanged(nameof(Created)); } }

        private string createdUser;
        [DisplayName("Created User")]
        [ReadOnly(true)]
        public string CreatedUser { get => createdUser; set { if (createdUser == value) return; createdUser = value; NotifyPropertyChanged(nameof(CreatedUser)); } }

        private DateTime lastEdit;
        [DisplayName("Last Edit")]
        [ReadOnly(true)]
        public DateTime LastEdit { get => lastEdit; set { if (lastEdit == value) return; lastEdit = value; NotifyPropertyChanged(nameof(LastEdit)); } }

        private string lastEditUser;
        [DisplayName("Last Edit User")]
        [ReadOnly(true)]
        public string LastEditUser { get => lastEditUser; set { if (lastEditUser == value) return; lastEditUser = value; NotifyPropertyChanged(nameof(LastEditUser)); } }

        /// <summary>
        /// Same event order as PhoneAutomation: an icon event, then the property, then an Unchanged
        /// action switches to Modified.
        /// </summary>
        protected void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            if (propertyName != nameof(ObjectStateImage)) 
            { NotifyPropertyChanged(nameof(ObjectStateImage)); }

            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

            var skippedProperties = new List<string>
            {
                nameof(ObjectState),
                "IsExpanded",
                nameof(ObjectStateImage),
                "Employees"
            };

            // This affects only this action's own state; nothing here reaches the owning
            // PhoneAutomation.
            if (!skippedProperties.Contains(propertyName) && ObjectState == ObjectState.Unchanged)
            { ObjectState = ObjectState.Modified; }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
