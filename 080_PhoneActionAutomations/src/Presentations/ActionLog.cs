/*
 * Holds one executed phone automation action as a bindable WPF grid row. Each property setter
 * returns early when the value is unchanged; otherwise it calls NotifyPropertyChanged. That method
 * raises change events for the property and for the computed status icon, and moves an Unchanged
 * row to Modified. The Display attributes decide which properties become grid columns and in what
 * order, while ObjectState itself stays hidden and shows only through the icon.
 */
using PhoneActionsHandler.Contracts.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;
using WpfControls.Layout;
using WpfControls.Attributes;

namespace PhoneActionAutomations.Presentations
{
    public class ActionLog : INotifyPropertyChanged
    {
        private ObjectState objectState = ObjectState.Unchanged;
        [Display(AutoGenerateField = false)]
        public ObjectState ObjectState { get => objectState; set { if (objectState == value) return; objectState = value; NotifyPropertyChanged(nameof(ObjectState)); } }
        /// <summary>
        /// Has no backing field and is never assigned, so the grid refreshes it only because
        /// NotifyPropertyChanged raises its name on every other property change.
        /// </summary>
        [Display(Order = 1)]
        public string ObjectStateImage {
            get
            {
                // Pack URI into the Images folder of the WpfControls assembly; Unchanged and any
                // state not listed below return null, so the column shows no icon.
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
        [Display(Order = 3)]
        [DisplayName("Employee")]
        [ReadOnly(true)]
        public string EmployeeName { get => employeeName; set { if (employeeName == value) return; employeeName = value; NotifyPropertyChanged(nameof(EmployeeName)); } }

        private int phoneAutomationId;
        [Display(AutoGenerateField = false)]
        public int PhoneAutomationId { get => phoneAutomationId; set { if (phoneAutomationId == value) return; phoneAutomationId = value; NotifyPropertyChanged(nameof(PhoneAutomationId)); } }

        private string phoneAutomationName;
        [Display(Order = 4)]
        [DisplayName("Phone Automation")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
        public string PhoneAutomationName { get => phoneAutomationName; set { if (phoneAutomationName == value) return; phoneAutomationName = value; NotifyPropertyChanged(nameof(PhoneAutomationName)); } }

        private string uniqueId;
        [Display(Order = 5)]
        [DisplayName("Phone Automation")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        public string UniqueId { get => uniqueId; set { if (uniqueId == value) return; uniqueId = value; NotifyPropertyChanged(nameof(UniqueId)); } }

        private ActionType actionType;
        [Display(Order = 6)]
        [DisplayName("Action")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        public ActionType ActionType { get => actionType; set { if (actionType == value) return; actionType = value; NotifyPropertyChanged(nameof(ActionType)); } }

        private decimal extension;
        [Display(Order = 7)]
        [DisplayName("Extension")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        public decimal Extension { get => extension; set { if (extension == value) return; extension = value; NotifyPropertyChanged(nameof(Extension)); } }

        private DateTime created;
        [Display(Order = 8)]
        [DisplayName("Executed")]
        [ReadOnly(true)]
        public DateTime Created { get => created; set { if (created == value) return; created = value; NotifyPropertyChanged(nameof(Created)); } }

        /// <summary>
        /// Setting Id from 0 to 5 on an Unchanged row raises ObjectStateImage, Id,
        /// ObjectStateImage, ObjectState in that order, and leaves the row Modified.
        /// </summary>
        protected void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            // The nested call raises only the icon event, because inside it the name matches
            // ObjectStateImage and the skip list blocks a state change. This first icon event
            // fires before ObjectState may switch, so the second one below carries the new icon.
            if (propertyName != nameof(ObjectStateImage))
            { NotifyPropertyChanged(nameof(ObjectStateImage)); }

            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

            var skippedProperties = new List<string>
            {
                nameof(ObjectState),
                "IsExpanded",
                nameof(ObjectStateImage)
            };

            // Only Unchanged moves to Modified, so Added and Deleted rows keep their state. Values
            // filled in through setters after construction also mark the row Modified. The
            // assignment re-enters this method with ObjectState, which is skipped, so the
            // recursion stops there.
            if (!skippedProperties.Contains(propertyName) && ObjectState == ObjectState.Unchanged)
            { ObjectState = ObjectState.Modified; }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
