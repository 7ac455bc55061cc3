/*
 * A bindable row model for a contract recipient that raises PropertyChanged for each real change
 * and tracks its own edit state. Every setter skips equal values, stores the new one and calls
 * NotifyPropertyChanged. After raising the event, NotifyPropertyChanged moves an Unchanged object
 * to Modified unless the property is one of the state properties. Changing ObjectState also
 * announces ObjectStateImage, so a bound view re-reads the status icon path.
 */
using System.Collections.Generic;
using System;
using System.ComponentModel.DataAnnotations;
using WpfControls.Attributes;
using WpfControls.Layout;
using Telerik.Windows.Controls;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using CommonDTO;
using System.Linq;
namespace OfferSystem.Presentations;

public class ContractRecipient : INotifyPropertyChanged
{
    #region Properties

    private ObjectState objectState = ObjectState.Unchanged;
    [Display(AutoGenerateField = false)]
    public ObjectState ObjectState
    {
        get => objectState;
        set
        {
            if (objectState == value) return;
            objectState = value;
            // Both names raised here are in the exclude list of NotifyPropertyChanged, so
            // announcing the state change never re-enters the Unchanged-to-Modified step.
            NotifyPropertyChanged("ObjectState");
            // ObjectStateImage has no setter of its own, so it is announced here whenever the
            // state it is computed from changes.
            NotifyPropertyChanged("ObjectStateImage");
        }
    }

    [Display(Order = 1)]
    public string ObjectStateImage
    {
        get
        {
            // Pack URI into the WpfControls assembly's image resources; each state appends its own
            // file name.
            string prefix = "pack://application:,,,/WpfControls;component/Images/";

            switch (ObjectState)
            {
                case ObjectState.Modified:
                    return prefix + "Modified.png";
                case ObjectState.Added:
                    return prefix + "Added.png";
                case ObjectState.Deleted:
                    return prefix + "Deleted.png";
                // Unchanged, and any other state value, yields null, meaning no image path.
                default:
                    return null;
            }
        }
    }

    [Display(Order = 2)]
    [DisplayName("Id")]
    [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]    
    [ReadOnly(true)]
    public int Id
    {
        get => id;
        set
        {
            // Equal values return early, so assigning the same Id does not raise PropertyChanged
            // or mark the row Modified.
            if (id == value) return;
            id = value;
            NotifyPropertyChanged("Id");
        }
    }
    private int id;

    [Display(AutoGenerateField = false)]
    [ReadOnly(true)]
    public int WLOperatorId
    {
        get => wlOperatorId;
        set
        {
            if (wlOperatorId == value) return;
            wlOperatorId = value;
            NotifyPropertyChanged("WLOperatorId");
        }
    }
    private int wlOperatorId;

    [Display(Order = 3)]
    [DisplayName("Name")]
    [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
    [ReadOnly(false)]
    public string Name
    {
        get => name;
        set
        {
            if (name == value) return;
            name = value;
            NotifyPropertyChanged("Name");
        }
    }
    private string name;

    [Display(Order = 4)]
    [DisplayName("Email Address")]
    [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
    [ReadOnly(false)]
    public string EmailAddress
    {
        get => emailAddress;
        set
        {
            if (emailAddress == value) return;
            emailAddress = value;
            NotifyPropertyChanged("EmailAddress");
        }
    }
    private string emailAddress;

    [Display(Order = 5)]
    [DisplayName("Tomb Stone")]
    [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
    [ReadOnly(false)]
    public DateTime? TombStone
    {
        get => tombStone;
        set
        {
            // Nullable comparison: null equals null, so clearing an already empty TombStone is a
            // no-op.
            if (tombStone == value) return;
            tombStone = value;
            NotifyPropertyChanged("TombStone");
        }
    }
    private DateTime? tombStone;

    /// <summary>
    /// Created and the audit fields below have no Display order and are read-only in the view, yet
    /// setting them on an Unchanged row still marks it Modified like any other property.
    /// </summary>
    [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
    [DisplayName("Created")]
    [ReadOnly(true)]
    public DateTime Created
    {
        get => created;
        set
        {
            if (created == value) return;
            created = value;
            NotifyPropertyChanged("Created");
        }
    }
    private DateTime created;

    [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
    [DisplayName("CreatedUser")]
    [ReadOnly(true)]
    public string CreatedUser
    {
        get => createdUser;
        set
        {
            if (createdUser == value) return;
            createdUser = value;
            NotifyPropertyChanged("CreatedUser");
        }
    }
    private string createdUser;

    [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
    [DisplayName("LastEdit")]
    [ReadOnly(true)]
    public DateTime LastEdit
    {
        get => lastEdit;
        set
        {
            if (lastEdit == value) return;
            lastEdit = value;
            NotifyPropertyChanged("LastEdit");
        }
    }
    private DateTime lastEdit;

    [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
    [DisplayName("LastEditUser")]
    [ReadOnly(true)]
    public string LastEditUser
    {
        get => lastEditUser;
        set
        {
            if (lastEditUser == value) return;
            lastEditUser = value;
            NotifyPropertyChanged("LastEditUser");
        }
    }
    private string lastEditUser;

    #endregion Properties

    #region Implement INotifyPropertyChanged

    /// <summary>
    /// Example: setting Name on an Unchanged row raises "Name", then sets ObjectState to Modified,
    /// which raises "ObjectState" and "ObjectStateImage". Rows already Added or Deleted keep their
    /// state. Filling a fresh instance through its setters leaves it Modified unless ObjectState is
    /// reset afterwards.
    /// </summary>
    public void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
    {
        if (PropertyChanged != null)
        {
            PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        // Property names whose changes do not count as edits; a new list is built on every call.
        List<string> excludePropertys = new List<string>()
        {
            "ObjectState",
            "IsExpanded",
            "ObjectStateImage"
        };

        if (!excludePropertys.Contains(propertyName) && this.ObjectState == ObjectState.Unchanged)
        {
            this.ObjectState = ObjectState.Modified;
        }
    }
    public event PropertyChangedEventHandler PropertyChanged;

    #endregion Implement INotifyPropertyChanged
}
