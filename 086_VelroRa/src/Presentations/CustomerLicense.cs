/*
 * Holds one license row for a company, bound to a WPF grid, and records whether it was edited
 * after loading. Every setter drops equal values, stores the new value and calls
 * NotifyPropertyChanged. That method raises PropertyChanged and then moves an Unchanged row to
 * Modified. The ObjectState setter announces both itself and ObjectStateImage so the status icon
 * column follows the state. The attributes decide which columns appear, in which order and under
 * which header. They also make the trial flag, the start and close dates and the cancellation
 * category name and reason the only user-editable fields.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using WpfControls.Attributes;
using WpfControls.Layout;
using Telerik.Windows.Controls;
using System.ComponentModel.DataAnnotations;

namespace VelroRa.Presentations
{
    public class CustomerLicense : INotifyPropertyChanged
    {
        /// <summary>
        /// Every instance begins Unchanged; the first tracked assignment with a new value, even one
        /// made while populating the object, turns it Modified unless ObjectState is set back
        /// afterwards.
        /// </summary>
        private ObjectState objectState = ObjectState.Unchanged;
        
        [Display(AutoGenerateField = false)]
        public ObjectState ObjectState
        {
            get => objectState;
            set
            {
                // Without this guard, re-assigning the current state would still raise two
                // notifications.
                if (objectState == value) return;
                objectState = value;
                NotifyPropertyChanged();
                // ObjectStateImage is computed from ObjectState, so its change must be raised
                // explicitly. Both names are exempt in NotifyPropertyChanged, which stops the
                // calls from changing the state again.
                NotifyPropertyChanged(nameof(ObjectStateImage));
            }
        }
        
        [Display(Order = 1)]
        public string ObjectStateImage
        {
            get
            {
                // Base pack URI for icons embedded in the WpfControls assembly; a file name chosen
                // by the state is appended.
                var fileName = "pack://application:,,,/WpfControls;component/Images/";
                switch (ObjectState)
                {
                    case ObjectState.Modified:
                        return fileName + "Modified.png";
                    case ObjectState.Added:
                        return fileName + "Added.png";
                    case ObjectState.Deleted:
                        return fileName + "Deleted.png";
                    // Unchanged and any unlisted state give null, leaving the status cell blank.
                    default:
                        return null;
                }
            }
        }
        
        private int id;
        /// <summary>
        /// Read-only key column placed right after the status icon.
        /// </summary>
        [Display(Order = 2)]
        [DisplayName("Id")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
        public int Id
        {
            get => id;
            set { if (id == value) return; id = value; NotifyPropertyChanged(); }
        }

        private int wlOperatorId;
        /// <summary>
        /// Kept out of generated columns; changing it still marks the row Modified.
        /// </summary>
        [Display(AutoGenerateField = false)]
        [ReadOnly(true)]
        public int WLOperatorId
        {
            get => wlOperatorId;
            set { if (wlOperatorId == value) return; wlOperatorId = value; NotifyPropertyChanged(); }
        }

        private int companyId;
        /// <summary>
        /// Unlike WLOperatorId it is not marked AutoGenerateField = false, and it carries no Order
        /// value.
        /// </summary>
        [DisplayName("Company Id")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
        public int CompanyId
        {
            get => companyId;
            set { if (companyId == value) return; companyId = value; NotifyPropertyChanged(); }
        }

        private string companyName;
        [Display(Order = 3)]
        [DisplayName("Company")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
        public string CompanyName
        {
            get => companyName;
            set { if (companyName == value) return; companyName = value; NotifyPropertyChanged(); }
        }

        private bool isTrial;
        /// <summary>
        /// Editable flag. Toggling it and toggling back leaves the row Modified, because nothing
        /// returns the state to Unchanged when a value is restored.
        /// </summary>
        [Display(Order = 4)]
        [DisplayName("Trial License")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [ReadOnly(false)]
        public bool IsTrial
        {
            get => isTrial;
            set { if (isTrial == value) return; isTrial = value; NotifyPropertyChanged(); }
        }

        private System.DateTime startDate;
        /// <summary>
        /// Non-nullable, so it always holds a date; the default DateTime is a real value, and
        /// assigning it over a different date counts as a change.
        /// </summary>
        [Display(Order = 5)]
        [DisplayName("Start Date")]
        [WpfControls.Attributes.DisplayDataFormat("dd-MM-yyyy")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [ReadOnly(false)]
        public System.DateTime StartDate
        {
            get => startDate;
            set { if (startDate == value) return; startDate = value; NotifyPropertyChanged(); }
        }

        private System.DateTime? closeDate;
        /// <summary>
        /// Nullable; null means no close date. Two nulls compare equal, so clearing an empty date
        /// raises nothing.
        /// </summary>
        [Display(Order = 6)]
        [DisplayName("Close Date")]
        [WpfControls.Attributes.DisplayDataFormat("dd-MM-yyyy")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.SizeToHeader)]
        [ReadOnly(false)]
        public System.DateTime? CloseDate
        {
            get => closeDate;
            set { if (closeDate == value) return; closeDate = value; NotifyPropertyChanged(); }
        }

        private string cancellationCategoryId;
        /// <summary>
        /// Read-only, while CancellationCategoryName below is editable. This class does not keep
        /// the two in step, so editing the name leaves the id as it was.
        /// </summary>
        [DisplayName("Cancellation Category Id")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
        public string CancellationCategoryId
        {
            get => cancellationCategoryId;
            set { if (cancellationCategoryId == value) return; cancellationCategoryId = value; NotifyPropertyChanged(); }
        }

        private string cancellationCategoryName;
        [Display(Order = 7)]
        [DisplayName("Cancellation Category")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [ReadOnly(false)]
        public string CancellationCategoryName
        {
            get => cancellationCategoryName;
            set { if (cancellationCategoryName == value) return; cancellationCategoryName = value; NotifyPropertyChanged(); }
        }

        private string cancellationReason;
        /// <summary>
        /// Free-text and editable; an edit marks the row Modified even when the close date is
        /// empty.
        /// </summary>
        [Display(Order = 8)]
        [DisplayName("Cancellation Reason")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [ReadOnly(false)]
        public string CancellationReason
        {
            get => cancellationReason;
            set { if (cancellationReason == value) return; cancellationReason = value; NotifyPropertyChanged(); }
        }

        /// <summary>
        /// The audit fields from here on are read-only in the view, but assigning them in code
        /// still counts as a tracked change.
        /// </summary>
        private System.DateTime created;
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [DisplayName("Created")]
        [ReadOnly(true)]
        public System.DateTime Created
        {
            get => created;
            set { if (created == value) return; created = value; NotifyPropertyChanged(); }
        }

        private string createdUser;
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [DisplayName("CreatedUser")]
        [ReadOnly(true)]
        public string CreatedUser
        {
            get => createdUser;
            set { if (createdUser == value) return; createdUser = value; NotifyPropertyChanged(); }
        }

        private System.DateTime lastEdit;
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [DisplayName("LastEdit")]
        [ReadOnly(true)]
        public System.DateTime LastEdit
        {
            get => lastEdit;
            set { if (lastEdit == value) return; lastEdit = value; NotifyPropertyChanged(); }
        }

        private string lastEditUser;
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [DisplayName("LastEditUser")]
        [ReadOnly(true)]
        public string LastEditUser
        {
            get => lastEditUser;
            set { if (lastEditUser == value) return; lastEditUser = value; NotifyPropertyChanged(); }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Runs for every tracked setter. Event listeners see the property's own change before the
        /// state change that follows it.
        /// </summary>
        public void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            // Names that never promote the state. The list is rebuilt on every call; only exact,
            // case-sensitive matches are exempt.
            var observablePropertys = new List<string> { "ObjectState", "IsExpanded", "ObjectStateImage", "EmployeeName" };
            // An Added or Deleted row is not overwritten, so editing a newly added license keeps
            // it Added.
            if (!observablePropertys.Contains(propertyName) && ObjectState == ObjectState.Unchanged)
            {
                ObjectState = ObjectState.Modified;
            }
        }
    }
}
