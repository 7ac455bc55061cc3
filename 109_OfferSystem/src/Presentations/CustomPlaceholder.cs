/*
 * Bindable row model for a custom placeholder with a name, value and description, plus audit
 * fields, that records whether it has been edited. Each setter ignores equal values, stores the
 * new one and calls NotifyPropertyChanged. That method raises the event and then turns an
 * Unchanged object into Modified unless the changed name is one of the state properties. Setting
 * ObjectState also announces ObjectStateImage so the status icon path is re-read.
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

public class CustomPlaceholder : INotifyPropertyChanged
{
    #region Properties

    /// <summary>
    /// Default state for a new instance; nothing in this class sets Added or Deleted, so those come
    /// from outside.
    /// </summary>
    private ObjectState objectState = ObjectState.Unchanged;
    [Display(AutoGenerateField = false)]
    public ObjectState ObjectState
    {
        get => objectState;
        set
        {
            if (objectState == value) return;
            objectState = value;
            NotifyPropertyChanged("ObjectState");
            // Announced because ObjectStateImage is computed from ObjectState and has no setter.
            // Both names are excluded from edit tracking, so this does not loop back.
            NotifyPropertyChanged("ObjectStateImage");
        }
    }

    [Display(Order = 1)]
    public string ObjectStateImage
    {
        get
        {
            string prefix = "pack://application:,,,/WpfControls;component/Images/";

            // Maps Modified, Added and Deleted to image files under the WpfControls pack URI;
            // Unchanged and any other value give null.
            switch (ObjectState)
            {
                case ObjectState.Modified:
                    return prefix + "Modified.png";
                case ObjectState.Added:
                    return prefix + "Added.png";
                case ObjectState.Deleted:
                    return prefix + "Deleted.png";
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
            if (id == value) return;
            id = value;
            NotifyPropertyChanged("Id");
        }
    }
    private int id;

    [Display(AutoGenerateField = false)]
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

    /// <summary>
    /// Value and Description use SizeToHeader width instead of Auto.
    /// </summary>
    [Display(Order = 4)]
    [DisplayName("Value")]
    [DisplayViewLength(UnitType = GridViewLengthUnitType.SizeToHeader)]
    [ReadOnly(false)]
    public string Value
    {
        // Backed by placeholderValue; inside the setter the name value always means the incoming
        // argument.
        get => placeholderValue;
        set
        {
            // Equal values return early, so writing the same text does not raise PropertyChanged
            // or flip the state to Modified.
            if (placeholderValue == value) return;
            placeholderValue = value;
            NotifyPropertyChanged("Value");
        }
    }
    private string placeholderValue;

    [Display(Order = 5)]
    [DisplayName("Description")]
    [DisplayViewLength(UnitType = GridViewLengthUnitType.SizeToHeader)]
    [ReadOnly(false)]
    public string Description
    {
        get => description;
        set
        {
            if (description == value) return;
            description = value;
            NotifyPropertyChanged("Description");
        }
    }
    private string description;

    /// <summary>
    /// Audit fields are read-only in the view, but assigning a different value still marks an
    /// Unchanged row Modified.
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
    /// Example: changing Description on an Unchanged placeholder raises "Description", then sets
    /// ObjectState to Modified, which raises "ObjectState" and "ObjectStateImage". Those two are in
    /// the exclude list, so the chain stops there. Rows already Modified, Added or Deleted keep
    /// their state.
    /// </summary>
    public void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
    {
        if (PropertyChanged != null)
        {
            PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        // Names whose changes are not edits; the list is rebuilt on each call.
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
