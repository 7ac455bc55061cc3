/*
 * Holds one customer row for a grid-bound WPF view and tracks whether it has been edited since
 * loading. Each property setter ignores an equal value, stores a new one and calls
 * NotifyPropertyChanged. That method raises PropertyChanged and then promotes ObjectState from
 * Unchanged to Modified. A change to ObjectState raises a second notification so the status icon
 * from ObjectStateImage refreshes. The attributes on each property give the view its column order,
 * header text, width and editability.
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
    public class Customer : INotifyPropertyChanged
    {
        /// <summary>
        /// Starts as Unchanged, so the first real change to any tracked property after construction
        /// flips the row to Modified, including assignments made while filling the object, unless
        /// the caller resets ObjectState afterwards.
        /// </summary>
        private ObjectState objectState = ObjectState.Unchanged;
        
        [Display(AutoGenerateField = false)]
        public ObjectState ObjectState
        {
            get => objectState;
            set
            {
                // Returning early on an equal value keeps no-op assignments silent. Assigning
                // Unchanged here after loading clears the edit flag without the row re-marking
                // itself, since ObjectState is on the exempt list in NotifyPropertyChanged.
                if (objectState == value) return;
                objectState = value;
                NotifyPropertyChanged();
                // ObjectStateImage has no setter, so its change is announced here; both names are
                // exempt, so neither call alters the state again.
                NotifyPropertyChanged(nameof(ObjectStateImage));
            }
        }
        
        [Display(Order = 1)]
        public string ObjectStateImage
        {
            get
            {
                // Pack URI into the Images folder of the WpfControls assembly, where the state
                // picks the file: Modified gives .../Images/Modified.png.
                var fileName = "pack://application:,,,/WpfControls;component/Images/";
                switch (ObjectState)
                {
                    case ObjectState.Modified:
                        return fileName + "Modified.png";
                    case ObjectState.Added:
                        return fileName + "Added.png";
                    case ObjectState.Deleted:
                        return fileName + "Deleted.png";
                    // Unchanged, or any other value, yields null, so the column shows no icon.
                    default:
                        return null;
                }
            }
        }
        
        private int companyId;
        [Display(Order = 2)]
        [DisplayName("Company Id")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
        public int CompanyId
        {
            get => companyId;
            set { if (companyId == value) return; companyId = value; NotifyPropertyChanged(); }
        }

        private int wlOperatorId;
        /// <summary>
        /// Hidden from generated columns and read-only, yet still tracked: assigning a different id
        /// marks the row Modified like any other field.
        /// </summary>
        [Display(AutoGenerateField = false)]
        [ReadOnly(true)]
        public int WLOperatorId
        {
            get => wlOperatorId;
            set { if (wlOperatorId == value) return; wlOperatorId = value; NotifyPropertyChanged(); }
        }

        private string name;
        [Display(Order = 3)]
        [DisplayName("Name")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
        public string Name
        {
            get => name;
            set { if (name == value) return; name = value; NotifyPropertyChanged(); }
        }

        private string address;
        [Display(Order = 4)]
        [DisplayName("Address")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.SizeToHeader)]
        [ReadOnly(true)]
        public string Address
        {
            get => address;
            set { if (address == value) return; address = value; NotifyPropertyChanged(); }
        }

        private string postalCode;
        [Display(Order = 5)]
        [DisplayName("Postal Code")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
        public string PostalCode
        {
            get => postalCode;
            set { if (postalCode == value) return; postalCode = value; NotifyPropertyChanged(); }
        }

        private string city;
        [Display(Order = 6)]
        [DisplayName("City")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
        public string City
        {
            get => city;
            set { if (city == value) return; city = value; NotifyPropertyChanged(); }
        }

        private string webhookUrl;
        [DisplayName("Webhook Url")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.SizeToHeader)]
        [ReadOnly(true)]
        public string WebhookUrl
        {
            get => webhookUrl;
            set { if (webhookUrl == value) return; webhookUrl = value; NotifyPropertyChanged(); }
        }

        private System.DateTime? closed;
        /// <summary>
        /// The only property here marked ReadOnly(false), so the one column meant for user edits,
        /// shown as dd-MM-yyyy. The nullable comparison treats null as equal to null, so clearing
        /// an already empty date does nothing.
        /// </summary>
        [Display(Order = 7)]
        [DisplayName("Closed")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [WpfControls.Attributes.DisplayDataFormat("dd-MM-yyyy")]
        [ReadOnly(false)]
        public System.DateTime? Closed
        {
            get => closed;
            set { if (closed == value) return; closed = value; NotifyPropertyChanged(); }
        }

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
        /// CallerMemberName fills in the calling property's name. For example, when City changes on
        /// an Unchanged row, PropertyChanged fires for City, then ObjectState becomes Modified,
        /// which fires ObjectState and then ObjectStateImage.
        /// </summary>
        public void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            var observablePropertys = new List<string> { "ObjectState", "IsExpanded", "ObjectStateImage", "EmployeeName" };
            // Only Unchanged is promoted, so a row already Added or Deleted keeps that state when
            // edited.
            if (!observablePropertys.Contains(propertyName) && ObjectState == ObjectState.Unchanged)
            {
                // Re-entry through the ObjectState setter stops after one level because both names
                // it notifies are exempt.
                ObjectState = ObjectState.Modified;
            }
        }
    }
}
