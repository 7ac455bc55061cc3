/*
 * Holds one phone connector row for a WPF grid, with its name, description, client credentials,
 * optional whitelabel number and platform key. Setters ignore equal values, store new ones and
 * call NotifyPropertyChanged. That method raises PropertyChanged and moves an Unchanged row to
 * Modified, which in turn refreshes the status icon. The attributes on each property give the grid
 * its column order, header text, width and editability.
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
    public class PhoneConnector : INotifyPropertyChanged
    {
        /// <summary>
        /// Unchanged at construction, so any later assignment of a new tracked value, including the
        /// initial fill, marks the row Modified unless the state is reset afterwards.
        /// </summary>
        private ObjectState objectState = ObjectState.Unchanged;
        
        [Display(AutoGenerateField = false)]
        public ObjectState ObjectState
        {
            get => objectState;
            set
            {
                // An equal assignment returns before any event is raised.
                if (objectState == value) return;
                objectState = value;
                NotifyPropertyChanged();
                // Raises the derived icon property right after the state. Both names are exempt,
                // so these calls end the chain.
                NotifyPropertyChanged(nameof(ObjectStateImage));
            }
        }
        
        [Display(Order = 1)]
        public string ObjectStateImage
        {
            get
            {
                // Icons come from the Images folder inside the WpfControls assembly; Added gives
                // .../Images/Added.png.
                var fileName = "pack://application:,,,/WpfControls;component/Images/";
                switch (ObjectState)
                {
                    case ObjectState.Modified:
                        return fileName + "Modified.png";
                    case ObjectState.Added:
                        return fileName + "Added.png";
                    case ObjectState.Deleted:
                        return fileName + "Deleted.png";
                    // No icon for Unchanged or any state not listed.
                    default:
                        return null;
                }
            }
        }
        
        private int id;
        /// <summary>
        /// Read-only id, the first data column after the status icon.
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

        private string name;
        /// <summary>
        /// Name and the fields that follow up to PlatformKey are editable in the view; each edit on
        /// an Unchanged row marks it Modified.
        /// </summary>
        [Display(Order = 3)]
        [DisplayName("Name")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [ReadOnly(false)]
        public string Name
        {
            get => name;
            set { if (name == value) return; name = value; NotifyPropertyChanged(); }
        }

        private string description;
        [Display(Order = 4)]
        [DisplayName("Description")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [ReadOnly(false)]
        public string Description
        {
            get => description;
            set { if (description == value) return; description = value; NotifyPropertyChanged(); }
        }

        private string clientId;
        [Display(Order = 5)]
        [DisplayName("Client Id")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [ReadOnly(false)]
        public string ClientId
        {
            get => clientId;
            set { if (clientId == value) return; clientId = value; NotifyPropertyChanged(); }
        }

        private string clientSecret;
        /// <summary>
        /// A plain string, editable and shown as a regular grid column like the other text fields.
        /// </summary>
        [Display(Order = 6)]
        [DisplayName("Client Secret")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [ReadOnly(false)]
        public string ClientSecret
        {
            get => clientSecret;
            set { if (clientSecret == value) return; clientSecret = value; NotifyPropertyChanged(); }
        }

        private int? whitelabelSpecific;
        /// <summary>
        /// Nullable number, where null means no specific whitelabel. The lifted comparison treats
        /// null to null as equal, and null to 5 as a change.
        /// </summary>
        [Display(Order = 7)]
        [DisplayName("Specific Whitelabel")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [ReadOnly(false)]
        public int? WhitelabelSpecific
        {
            get => whitelabelSpecific;
            set { if (whitelabelSpecific == value) return; whitelabelSpecific = value; NotifyPropertyChanged(); }
        }

        private string platformKey;
        /// <summary>
        /// Last ordered column; the audit properties below carry no Order.
        /// </summary>
        [Display(Order = 8)]
        [DisplayName("Platform Key")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [ReadOnly(false)]
        public string PlatformKey
        {
            get => platformKey;
            set { if (platformKey == value) return; platformKey = value; NotifyPropertyChanged(); }
        }

        private System.DateTime created;
        /// <summary>
        /// Read-only in the view, but setting a different value in code still marks the row
        /// Modified.
        /// </summary>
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
        /// For example, changing Name on an Unchanged row raises Name, then ObjectState, then
        /// ObjectStateImage, with the icon becoming Modified.png.
        /// </summary>
        public void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            // Exact, case-sensitive names that are exempt from promotion; the list is recreated on
            // each call.
            var observablePropertys = new List<string> { "ObjectState", "IsExpanded", "ObjectStateImage", "EmployeeName" };
            // Only Unchanged is promoted, so Added and Deleted rows keep their state when edited.
            if (!observablePropertys.Contains(propertyName) && ObjectState == ObjectState.Unchanged)
            {
                ObjectState = ObjectState.Modified;
            }
        }
    }
}
