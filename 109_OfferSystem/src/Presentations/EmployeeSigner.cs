/*
 * Holds one employee-to-signer pairing (the employee, the signer's id, name and email address)
 * together with audit fields and an optional tombstone, as a bindable object for WPF views. Every
 * setter ignores a value equal to the current one; otherwise it stores the value and calls
 * NotifyPropertyChanged. That method raises PropertyChanged and then moves ObjectState from
 * Unchanged to Modified. The ObjectState setter in turn announces ObjectStateImage, so a bound
 * view can show a state icon. The Display, DisplayName and ReadOnly attributes give column order,
 * captions and editability to any grid that builds its columns from them.
 */
using WpfControls.Layout;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;
using WpfControls.Attributes;

namespace OfferSystem.Presentations
{
    public class EmployeeSigner : INotifyPropertyChanged
    {
        #region private members

        /// <summary>
        /// Starts as Unchanged, so the first real change to any other property switches it to
        /// Modified. Code that fills a fresh instance through the setters leaves it Modified unless
        /// it sets this back to Unchanged, or to Added, afterwards.
        /// </summary>
        private ObjectState objectState = ObjectState.Unchanged;
        private int id;
        private int wlOperatorId;
        private int employeeId;
        private string employeeName;
        private int signerEmployeeId;
        private string signerEmployeeName;
        private string signerEmployeeEmailAddress;

        #endregion

        
        #region public properties

        [Display(AutoGenerateField = false)]
        public ObjectState ObjectState
        {
            get => objectState;
            set
            {
                if (ObjectState == value) return;
                objectState = value;
                NotifyPropertyChanged(nameof(ObjectState));
                // ObjectStateImage has no setter and no field of its own, so it is announced here
                // whenever the state it is computed from changes.
                NotifyPropertyChanged(nameof(ObjectStateImage));
            }
        }

        [Display(Order = 1)]
        public string ObjectStateImage
        {
            get
            {
                var iconBaseUrl = "pack://application:,,,/WpfControls;component/Images/";
                // Builds a pack URI into the WpfControls assembly. Modified, Added and Deleted
                // each map to their own image; Unchanged and any other value return null.
                switch (ObjectState)
                {
                    case ObjectState.Modified:
                        return iconBaseUrl + "Modified.png";
                    case ObjectState.Added:
                        return iconBaseUrl + "Added.png";
                    case ObjectState.Deleted:
                        return iconBaseUrl + "Deleted.png";
                    default:
                        return null;
                }
            }
        }

[Display(Order = 2)]
[DisplayName("Id")]
[DisplayViewLength]
[ReadOnly(true)]
public int Id 
{ 
    get => id;
    set
    {
        // The same guard appears in every setter. Assigning the current value neither raises
        // PropertyChanged nor marks the object Modified.
        if (id == value) return;
        id = value;
        NotifyPropertyChanged(nameof(Id));
    }
}

[Display(AutoGenerateField = false)]
[ReadOnly(true)]
public int WLOperatorId 
{ 
    get => wlOperatorId;
    set
    {
        if (wlOperatorId == value) return;
        wlOperatorId = value;
        NotifyPropertyChanged(nameof(WLOperatorId));
    }
}

[DisplayName("Employee Id")]
[DisplayViewLength]
[ReadOnly(true)]
public int EmployeeId 
{ 
    get => employeeId;
    set
    {
        if (employeeId == value) return;
        employeeId = value;
        NotifyPropertyChanged(nameof(EmployeeId));
    }
}

[Display(Order = 3)]
[DisplayName("Employee")]
[DisplayViewLength]
[ReadOnly(false)]
public string EmployeeName 
{ 
    get => employeeName;
    set
    {
        if (employeeName == value) return;
        employeeName = value;
        NotifyPropertyChanged(nameof(EmployeeName));
    }
}

[DisplayName("Signer Employee Id")]
[DisplayViewLength]
[ReadOnly(true)]
public int SignerEmployeeId 
{ 
    get => signerEmployeeId;
    set
    {
        if (signerEmployeeId == value) return;
        signerEmployeeId = value;
        NotifyPropertyChanged(nameof(SignerEmployeeId));
    }
}

[Display(Order = 4)]
[DisplayName("Signer Employee")]
[DisplayViewLength]
[ReadOnly(false)]
public string SignerEmployeeName 
{ 
    get => signerEmployeeName;
    set
    {
        if (signerEmployeeName == value) return;
        signerEmployeeName = value;
        NotifyPropertyChanged(nameof(SignerEmployeeName));
    }
}

[DisplayName("Signer Employee Email Address")]
[DisplayViewLength]
[ReadOnly(false)]
public string SignerEmployeeEmailAddress 
{ 
    get => signerEmployeeEmailAddress;
    set
    {
        if (signerEmployeeEmailAddress == value) return;
        signerEmployeeEmailAddress = value;
        NotifyPropertyChanged(nameof(SignerEmployeeEmailAddress));
    }
}

private System.DateTime? tombStone;
[Display(Order = 5)]
[DisplayName("Tomb Stone")]
[DisplayViewLength]
[ReadOnly(false)]
public System.DateTime? TombStone 
{ 
    get => tombStone;
    set
    {
        // Nullable comparison: a null and a date are unequal, so both setting and clearing a date
        // notify. Assigning null when the value is already null does nothing.
        if (tombStone == value) return;
        tombStone = value;
        NotifyPropertyChanged(nameof(TombStone));
    }
}

private System.DateTime created;
[DisplayViewLength]
[DisplayName("Created")]
[ReadOnly(true)]
public System.DateTime Created 
{ 
    get => created;
    set
    {
        if (created == value) return;
        created = value;
        NotifyPropertyChanged(nameof(Created));
    }
}

private string createdUser;
[DisplayViewLength]
[DisplayName("CreatedUser")]
[ReadOnly(true)]
public string CreatedUser 
{ 
    get => createdUser;
    set
    {
        if (createdUser == value) return;
        createdUser = value;
        NotifyPropertyChanged(nameof(CreatedUser));
    }
}

private System.DateTime lastEdit;
[DisplayViewLength]
[DisplayName("LastEdit")]
[ReadOnly(true)]
public System.DateTime LastEdit 
{ 
    get => lastEdit;
    set
    {
        if (lastEdit == value) return;
        lastEdit = value;
        NotifyPropertyChanged(nameof(LastEdit));
    }
}

private string lastEditUser;
[DisplayViewLength]
[DisplayName("LastEditUser")]
[ReadOnly(true)]
public string LastEditUser 
{ 
    get => lastEditUser;
    set
    {
        if (lastEditUser == value) return;
        lastEditUser = value;
        NotifyPropertyChanged(nameof(LastEditUser));
    }
}

        #endregion

        #region INotifyPropertyChanged implementation

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the event first. The early return for the three excluded names stops recursion:
        /// setting ObjectState below calls back in with nameof(ObjectState) and leaves before the
        /// state check. Only Unchanged is promoted, so Added and Deleted objects keep their state.
        /// Because the method is public and accepts any name, an outside call with any other name
        /// also marks the object Modified.
        /// </summary>
        public void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            if (propertyName == nameof(ObjectState) || propertyName == "IsExpanded" || propertyName == nameof(ObjectStateImage) )
                return;
            if (ObjectState == ObjectState.Unchanged)
                ObjectState = ObjectState.Modified;
        }

        #endregion
    }
}
