/*
 * Represents one custom field as an editable, bindable row: an external id, a name, a visibility
 * flag, created and last-edit audit values, and an edit state shown as an icon. Setters skip equal
 * values and otherwise go through NotifyPropertyChanged. That method raises PropertyChanged and
 * then, unless the name belongs to the state itself, moves an Unchanged row to Modified via the
 * ObjectState setter. That setter announces ObjectState and ObjectStateImage together, so the icon
 * follows the state.
 */
using System.ComponentModel;
namespace Leads.Presentation
{
    /// <summary>
    /// Editable custom-field row with the same edit-state tracking as Consultant: any tracked
    /// change turns Unchanged into Modified, while Added and Deleted are kept.
    /// </summary>
    public class Field : INotifyPropertyChanged
    {
        private int id;
        private int wlOperatorId;
        private int externalId;
        private string name;
        private bool visible;
        private System.DateTime created;
        private string createdUser;
        private System.DateTime lastEdit;
        private string lastEditUser;

        /// <summary>
        /// Starts Unchanged, so populating the row through its setters marks it Modified straight
        /// away; reset ObjectState after loading if the row should look untouched.
        /// </summary>
        private WpfControls.Layout.ObjectState objectState = WpfControls.Layout.ObjectState.Unchanged;
        /// <summary>
        /// Kept out of generated columns; the state reaches the view as the icon from
        /// ObjectStateImage.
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
                // Both names sit in the exclusion list of NotifyPropertyChanged, so announcing
                // them does not trigger another promotion.
                NotifyPropertyChanged("ObjectState");
                NotifyPropertyChanged("ObjectStateImage");
            }
        }

        /// <summary>
        /// Pack URI of the state icon in WpfControls, e.g. Deleted gives ".../Images/Deleted.png";
        /// Unchanged returns null so the cell stays empty.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Order = 1)]
        public string ObjectStateImage
        {
            get
            {
                // Each returned value is this prefix plus a file name; for example, Modified gives
                // the prefix followed by "Modified.png".
                string uri = "pack://application:,,,/WpfControls;component/Images/";
                // PropertyChanged is raised for this name whenever ObjectState changes, so bindings
                // refresh together with the state.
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
        /// Id has no Display attribute here, unlike in Consultant, where it is ordered right after
        /// the icon. In this class ExternalId takes Order 2.
        /// </summary>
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
        /// Every data property in this class, ExternalId included, carries ReadOnly(true); none is
        /// flagged as editable.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Order = 2)]
        [DisplayName("External Id")]
        [WpfControls.Attributes.DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
        public int ExternalId
        {
            get { return externalId; }
            set
            {
                if (externalId == value)
                    return;
                externalId = value;
                NotifyPropertyChanged("ExternalId");
            }
        }

        [System.ComponentModel.DataAnnotations.Display(Order = 3)]
        [DisplayName("Name")]
        [WpfControls.Attributes.DisplayViewLength]
        [ReadOnly(true)]
        public string Name
        {
            get { return name; }
            set
            {
                if (name == value)
                    return;
                name = value;
                NotifyPropertyChanged("Name");
            }
        }

        /// <summary>
        /// Visible is a bool, so the guard is a plain value comparison. Toggling it twice from an
        /// Unchanged row leaves the row Modified, not Unchanged, because nothing resets the state.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Order = 4)]
        [DisplayName("Visible")]
        [WpfControls.Attributes.DisplayViewLength]
        [ReadOnly(true)]
        public bool Visible
        {
            get { return visible; }
            set
            {
                if (visible == value)
                    return;
                visible = value;
                NotifyPropertyChanged("Visible");
            }
        }

        /// <summary>
        /// The audit properties have no Display order. Writing them also marks an Unchanged row
        /// Modified, because their names are outside the exclusion list.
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
        /// Trace: on an Unchanged row, setting Name raises "Name", then sets ObjectState to
        /// Modified, which raises "ObjectState" and "ObjectStateImage". Those names match the list,
        /// so no further state change happens. Once the row is Modified, later edits only raise
        /// their own event.
        /// </summary>
        public void NotifyPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = "")
        {
            // Subscribers hear the property change before the state moves, so during that callback
            // ObjectState is still Unchanged.
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            // Names in this list are treated as state notifications; any other name counts as a
            // data edit. The list is rebuilt on each call and matched exactly.
            System.Collections.Generic.List<string> items = new System.Collections.Generic.List<string> { "ObjectState", "IsExpanded", "ObjectStateImage" };
            // Only Unchanged becomes Modified, so Added and Deleted rows keep their state through
            // later edits.
            if (!items.Contains(propertyName) && this.ObjectState == WpfControls.Layout.ObjectState.Unchanged)
            {
                this.ObjectState = WpfControls.Layout.ObjectState.Modified;
            }
        }
        /// <summary>
        /// Raised once per real change, and also for ObjectState and ObjectStateImage on the first
        /// edit of an Unchanged row.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

    }
}
