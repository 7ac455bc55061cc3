/*
 * Department with an ID and a Name, kept for WPF binding and recording its edits. A changed value
 * raises PropertyChanged and, unless the property is ObjectState, turns an Unchanged object
 * Modified.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using WpfControls.Layout;
using System.ComponentModel.DataAnnotations;

namespace Employees.Presentations;
public class Department : INotifyPropertyChanged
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

    private string name;
    public string Name
    {
        get => name;
        set
        {
            if (name == value)
                return;

            name = value;
            NotifyPropertyChanged(nameof(Name));
        }
    }

    /// <summary>
    /// Both setters return early on equal values, so only a real change reaches here. On the first
    /// change of an Unchanged object, the event fires and then ObjectState is set, and the skip
    /// list drops that setter's own notification.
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
