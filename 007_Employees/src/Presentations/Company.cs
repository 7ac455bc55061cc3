/*
 * Company row for WPF binding that tracks its own edit state. Each setter stores the value and
 * calls NotifyPropertyChanged, which raises PropertyChanged and then moves ObjectState from
 * Unchanged to Modified. Display attributes hide ObjectState and the two ids from generated
 * layouts, and Name is shown first and read-only.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;
using WpfControls.Layout;
using System.Collections.Generic;
using Events.Employees;
using AutoMapper;


namespace Employees.Presentations;
public class Company : INotifyPropertyChanged
{
    private ObjectState objectState = ObjectState.Unchanged;

    [Display(AutoGenerateField = false)]
    public ObjectState ObjectState
    {
        get { return objectState; }
        set
        {
            if (objectState == value) return;
            objectState = value;
            NotifyPropertyChanged(nameof(ObjectState));
        }
    }

    private int id;
    [Display(AutoGenerateField = false)]
    public int ID
    {
        get => id;
        set
        {
            if (id == value)
                return;

            id = value;
            NotifyPropertyChanged(nameof(ID));
        }
    }

    private int wLOperatorID;
    [Display(AutoGenerateField = false)]
    public int WLOperatorID
    {
        get => wLOperatorID;
        set
        {
            if (wLOperatorID == value)
                return;

            wLOperatorID = value;
            NotifyPropertyChanged(nameof(WLOperatorID));
        }
    }

    private string name;
    [Display(Order = 1)]
    [ReadOnly(true)]
    public string Name
    {
        get => name;
        set
        {
            if (name == value)
                return;

            name = value;
            NotifyPropertyChanged(nameof(Name));
            // NameWithId is built from Name, so bindings on it are told to refresh too; for Name
            // "North" and ID 7 it reads "North : 7".
            NotifyPropertyChanged(nameof(NameWithId));
        }
    }

    public string NameWithId => $"{Name} : {ID}";

    /// <summary>
    /// The event is raised before the state check, so handlers of the first real edit still see
    /// Unchanged. Setting ObjectState to Modified re-enters this method with nameof(ObjectState),
    /// which the skip list ignores, so the nesting stops after one level. Filling a new object
    /// through its setters also marks it Modified.
    /// </summary>
    protected void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

        List<string> skipPropertyList = new List<string> { nameof(ObjectState), "ObjectStateImage" };

        if (!skipPropertyList.Contains(propertyName))
            if (ObjectState == ObjectState.Unchanged)
            {
                ObjectState = ObjectState.Modified;
            }
    }

    public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
}
