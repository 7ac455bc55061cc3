/*
 * Link between an employee and a followed company, kept as a WPF-bound object with every field but
 * Name hidden from generated layouts. Each setter calls NotifyPropertyChanged, which raises
 * PropertyChanged and turns an Unchanged object Modified for any property other than ObjectState
 * itself.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;
using WpfControls.Layout;
using System.Collections.Generic;
using Events.Employees;
using AutoMapper;

namespace Employees.Presentations;

public class CompanyFollowers : INotifyPropertyChanged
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
    public int Id
    {
        get => id;
        set
        {
            if (id == value)
                return;

            id = value;
            NotifyPropertyChanged(nameof(Id));
        }
    }

    private int employeeId;
    [Display(AutoGenerateField = false)]
    public int EmployeeID
    {
        get => employeeId;
        set
        {
            // There is no equality check here or in FollowedCompanyId, so assigning the current id
            // again still raises the event and marks an Unchanged object Modified.
            employeeId = value;
            NotifyPropertyChanged(nameof(EmployeeID));
        }
    }

    private int followedCompanyId;
    [Display(AutoGenerateField = false)]
    public int FollowedCompanyId
    {
        get => followedCompanyId;
        set
        {
            followedCompanyId = value;
            NotifyPropertyChanged(nameof(FollowedCompanyId));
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
        }
    }

    /// <summary>
    /// The event goes out first, and only then is the object marked Modified, and only if it was
    /// Unchanged, so any other state is left as it is. The nested ObjectState assignment calls back
    /// here with a skipped name, so it ends after one pass.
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
