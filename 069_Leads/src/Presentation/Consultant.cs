/*
 * Represents one consultant as an editable, bindable row: an email address, an employee id and
 * name, created and last-edit audit values, and an edit state with a matching icon. Every setter
 * skips equal values and otherwise calls NotifyPropertyChanged. That method raises PropertyChanged
 * and then, for any name outside its short exclusion list, promotes the row from Unchanged to
 * Modified. The promotion goes through the ObjectState setter, which announces both ObjectState
 * and ObjectStateImage so a bound icon refreshes together with the state. Added and Deleted are
 * only ever set by callers, never by this class.
 */
using System.ComponentModel;
namespace Leads.Presentation
{
    /// <summary>
    /// Editable consultant row that tracks its own edit state: Unchanged until any tracked
    /// property changes, then Modified. Added and Deleted are set from outside and kept.
    /// </summary>
    public class Consultant : INotifyPropertyChanged
    {
        private int id;
        private int wlOperatorId;
        private string emailAddress;
        private int employeeId;
        private string employeeName;
        private System.DateTime created;
        private string createdUser;
        private System.DateTime lastEdit;
        private string lastEditUser;

        /// <summary>
        /// Rows start Unchanged, so filling a new instance through the setters switches it to
        /// Modified at once; reset ObjectState afterwards if a freshly loaded row must look
        /// untouched.
        /// </summary>
        private WpfControls.Layout.ObjectState objectState = WpfControls.Layout.ObjectState.Unchanged;
        /// <summary>
        /// The state itself is hidden from generated columns; it is shown through ObjectStateImage
        /// instead.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = false)]
        public WpfControls.Layout.ObjectState ObjectState
        {
            get { return this.objectState; }
            set
            {
                if (this.objectState == value)
                    return;
                this.objectState = value;
                // Both names are in NotifyPropertyChanged's exclusion list. These two calls
                // therefore raise events but never re-enter the promotion, which would otherwise
                // loop.
                NotifyPropertyChanged("ObjectState");
                // ObjectStateImage has no setter. Without this second call, a binding to the icon
                // would keep showing the previous image after the state changes.
                NotifyPropertyChanged("ObjectStateImage");
            }
        }

        /// <summary>
        /// Returns a pack URI into the WpfControls assembly for Modified, Added or Deleted, e.g.
        /// Added gives ".../Images/Added.png". Unchanged and any other state give null, so no icon
        /// is drawn.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Order = 1)]
        public string ObjectStateImage
        {
            get
            {
                string uri = "pack://application:,,,/WpfControls;component/Images/";
                // This getter raises no event of its own; the ObjectState setter announces the
                // change so a binding to it re-reads the new image.
                switch (this.ObjectState)
                {
                    case WpfControls.Layout.ObjectState.Modified:
                        return uri + "Modified.png";
                    case WpfControls.Layout.ObjectState.Added:
                        return uri + "Added.png";
                    case WpfControls.Layout.ObjectState.Deleted:
                        return uri + "Deleted.png";
                    default:
                        return null;
                }
            }
        }

        /// <summary>
        /// Order 2 places Id right after the state icon, which has Order 1.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Order = 2)]
        [DisplayName("Id")]
        [WpfControls.Attributes.DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
        public int Id
        {
            get { return id; }
            set
            {
                if (id == value)
                    return;
                id = value;
                NotifyPropertyChanged("Id");
            }
        }

        [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = false)]
        [ReadOnly(true)]
        public int WLOperatorId
        {
            get { return wlOperatorId; }
            set
            {
                if (wlOperatorId == value)
                    return;
                wlOperatorId = value;
                NotifyPropertyChanged("WLOperatorId");
            }
        }

        /// <summary>
        /// EmailAddress is the only property here marked ReadOnly(false); every other data property
        /// is flagged read-only. A change arriving through this setter marks an Unchanged row
        /// Modified.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Order = 3)]
        [DisplayName("Email Address")]
        [WpfControls.Attributes.DisplayViewLength]
        [ReadOnly(false)]
        public string EmailAddress
        {
            get { return emailAddress; }
            set
            {
                if (emailAddress == value)
                    return;
                emailAddress = value;
                NotifyPropertyChanged("EmailAddress");
            }
        }

        /// <summary>
        /// EmployeeId has no Display attribute, so it gets no explicit order, unlike EmployeeName,
        /// which carries Order 4.
        /// </summary>
        [DisplayName("Employee Id")]
        [WpfControls.Attributes.DisplayViewLength]
        [ReadOnly(true)]
        public int EmployeeId
        {
            get { return employeeId; }
            set
            {
                if (employeeId == value)
                    return;
                employeeId = value;
                NotifyPropertyChanged("EmployeeId");
            }
        }

        [System.ComponentModel.DataAnnotations.Display(Order = 4)]
        [DisplayName("Employee")]
        [WpfControls.Attributes.DisplayViewLength]
        [ReadOnly(true)]
        public string EmployeeName
        {
            get { return employeeName; }
            set
            {
                if (employeeName == value)
                    return;
                employeeName = value;
                NotifyPropertyChanged("EmployeeName");
            }
        }

        /// <summary>
        /// Created, CreatedUser, LastEdit and LastEditUser carry no Display order. Setting them
        /// still counts as an edit, so writing audit values onto an Unchanged row marks it Modified
        /// as well.
        /// </summary>
        [WpfControls.Attributes.DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        [DisplayName("Created")]
        [ReadOnly(true)]
        public System.DateTime Created
        {
            get { return created; }
            set
            {
                if (created == value)
                    return;
                created = value;
                NotifyPropertyChanged("Created");
            }
        }

        [WpfControls.Attributes.DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        [DisplayName("CreatedUser")]
        [ReadOnly(true)]
        public string CreatedUser
        {
            get { return createdUser; }
            set
            {
                if (createdUser == value)
                    return;
                createdUser = value;
                NotifyPropertyChanged("CreatedUser");
            }
        }

        [WpfControls.Attributes.DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        [DisplayName("LastEdit")]
        [ReadOnly(true)]
        public System.DateTime LastEdit
        {
            get { return lastEdit; }
            set
            {
                if (lastEdit == value)
                    return;
                lastEdit = value;
                NotifyPropertyChanged("LastEdit");
            }
        }

        [WpfControls.Attributes.DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        [DisplayName("LastEditUser")]
        [ReadOnly(true)]
        public string LastEditUser
        {
            get { return lastEditUser; }
            set
            {
                if (lastEditUser == value)
                    return;
                lastEditUser = value;
                NotifyPropertyChanged("LastEditUser");
            }
        }


        /// <summary>
        /// Trace: on an Unchanged row, setting EmailAddress raises "EmailAddress", finds that name
        /// outside the list and sets ObjectState to Modified. That setter raises "ObjectState" and
        /// "ObjectStateImage", both in the list, so recursion stops after one level. A second edit
        /// finds the row already Modified and changes nothing further.
        /// </summary>
        public void NotifyPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = "")
        {
            // The event is raised before the state check, so a handler reacting to the property
            // change still sees the old ObjectState.
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            // The list is rebuilt on every call. The match is exact and case-sensitive, so any
            // other name counts as a data change.
            System.Collections.Generic.List<string> items = new System.Collections.Generic.List<string> { "ObjectState", "IsExpanded", "ObjectStateImage" };
            // Only Unchanged is promoted, so an Added or Deleted row keeps that state when a
            // property is edited afterwards.
            if (!items.Contains(propertyName) && this.ObjectState == WpfControls.Layout.ObjectState.Unchanged)
            {
                this.ObjectState = WpfControls.Layout.ObjectState.Modified;
            }
        }
        /// <summary>
        /// Raised for the changed property and, on the first edit of an Unchanged row, again for
        /// ObjectState and ObjectStateImage.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

    }
}
