/*
 * Bindable row model for an employee-company access record that tracks its own edit state. Each
 * property setter ignores an equal value; otherwise it stores the value and calls
 * NotifyPropertyChanged. NotifyPropertyChanged raises PropertyChanged and turns an Unchanged
 * record into Modified. ObjectStateImage maps the current state to an image URI, and the
 * DataAnnotations attributes decide which properties become visible, read-only or ordered columns.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Telerik.Windows.Controls;
using WpfControls.Attributes;
using WpfControls.Layout;

namespace EmployeeCompanyAccess.Presentation;

public class EmployeeCompany: INotifyPropertyChanged
{
    private int id;
    private int company;
    private int employeeCompanyId;
    private string employeeCompanyName;
    private int employeeId;
    private string employeeName;
    private DateTime? created;
    private string createdUser;
    private DateTime? lastEdit;
    private string lastEditUser;
    private bool? hasNoAccess;

    [Display(AutoGenerateField = false)]
    public ObjectState ObjectState
    {
        get
        {
            return objectState;
        }
        set
        {
            // The guard also keeps repeated edits on a Modified record from raising the
            // notifications again.
            if (objectState == value)
            {
                return;
            }
            objectState = value;
            NotifyPropertyChanged();
            NotifyPropertyChanged(nameof(ObjectStateImage));
        }
    }
    [Display(Order = 1)]
    public string ObjectStateImage
    {
        get
        {
            // Pack URI pointing at image resources in the WpfControls assembly.
            string baseUri = @"pack://application:,,,/WpfControls;component/Images/";

            switch (ObjectState)
            {
                case ObjectState.Modified:
                    return baseUri + "Modified.png";

                case ObjectState.Added:
                    return baseUri + "Added.png";

                case ObjectState.Deleted:
                    return baseUri + "Deleted.png";

                // Unchanged, and any other unlisted state, yields null, so no image is shown.
                default:
                    return null;
            }
        }
    }

    [DisplayName("Id")]
    [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
    [ReadOnly(true)]
    public int Id
    {
        get { return id; }
        set
        {
            if (id == value)
            {
                return;
            }

            id = value;
            NotifyPropertyChanged();
        }
    }
    /// <summary>
    /// The numeric keys Company, EmployeeCompanyId and EmployeeId are hidden, and the readable
    /// names are shown instead.
    /// </summary>
    [Display(AutoGenerateField = false)]
    [ReadOnly(true)]
    public int Company
    {
        get { return company; }
        set
        {
            if (company == value)
            {
                return;
            }

            company = value;
            NotifyPropertyChanged();
        }
    }
    [Display(AutoGenerateField = false)]
    [ReadOnly(true)]
    public int EmployeeCompanyId
    {
        get { return employeeCompanyId; }
        set
        {
            if (employeeCompanyId == value)
            {
                return;
            }

            employeeCompanyId = value;
            NotifyPropertyChanged();
        }
    }
    /// <summary>
    /// The shown Order values place the state image first, this name second and the employee name
    /// third.
    /// </summary>
    [Display(Order =2)]
    [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
    [DisplayName("Employee Company")]
    public string EmployeeCompanyName
    {
        get { return employeeCompanyName; }
        set
        {
            if (employeeCompanyName == value)
            {
                return;
            }

            employeeCompanyName = value;
            NotifyPropertyChanged();
        }
    }
    [Display(AutoGenerateField = false)]
    [ReadOnly(true)]
    public int EmployeeId
    {
        get { return employeeId; }
        set
        {
            if (employeeId == value)
            {
                return;
            }

            employeeId = value;
            NotifyPropertyChanged();
        }
    }
    [Display(Order = 3)]
    [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
    [DisplayName("Employee")]
    public string EmployeeName
    {
        get { return employeeName; }
        set
        {
            if (employeeName == value)
            {
                return;
            }

            employeeName = value;
            NotifyPropertyChanged();
        }
    }
    /// <summary>
    /// The audit fields are marked read-only; the nullable comparison in the setter treats two
    /// nulls as equal.
    /// </summary>
    [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
    [DisplayName("Created")]
    [ReadOnly(true)]
    public DateTime? Created
    {
        get { return created; }
        set
        {
            if (created == value)
            {
                return;
            }

            created = value;
            NotifyPropertyChanged();
        }
    }
    [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
    [DisplayName("CreatedUser")]
    [ReadOnly(true)]
    public string CreatedUser
    {
        get { return createdUser; }
        set
        {
            if (createdUser == value)
            {
                return;
            }

            createdUser = value;
            NotifyPropertyChanged();
        }
    }
    [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
    [DisplayName("LastEdit")]
    [ReadOnly(true)]
    public DateTime? LastEdit
    {
        get { return lastEdit; }
        set
        {
            if (lastEdit == value)
            {
                return;
            }

            lastEdit = value;
            NotifyPropertyChanged();
        }
    }
    [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
    [DisplayName("LastEditUser")]
    [ReadOnly(true)]
    public string LastEditUser
    {
        get { return lastEditUser; }
        set
        {
            if (lastEditUser == value)
            {
                return;
            }

            lastEditUser = value;
            NotifyPropertyChanged();
        }
    }
    [Display(AutoGenerateField = false)]
    public bool? HasNoAccess
    {
        get { return hasNoAccess; }
        set
        {
            if (hasNoAccess == value)
            {
                return;
            }

            hasNoAccess = value;
            NotifyPropertyChanged();
        }
    }

    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// Starts as Unchanged, so assigning properties after construction, for example in an object
    /// initializer, leaves the instance Modified unless ObjectState is set back afterwards.
    /// </summary>
    private ObjectState objectState = ObjectState.Unchanged;

    /// <summary>
    /// CallerMemberName fills in the calling property's name, so setters call this without an
    /// argument.
    /// </summary>
    public void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

        // Changes to these names are never treated as edits. Example: setting EmployeeName on an
        // Unchanged record raises EmployeeName, then ObjectState and ObjectStateImage, and leaves
        // the record Modified; on an Added or Deleted record the state stays as it is.
        var ignorePropertyNames = new List<string> { nameof(ObjectState), "IsExpanded", "ObjectStateImage" };

        if (!ignorePropertyNames.Contains(propertyName)
            && ObjectState == ObjectState.Unchanged)
        {
            // This assignment re-enters NotifyPropertyChanged for ObjectState, and the ignore list
            // stops that call from changing the state again.
            ObjectState = ObjectState.Modified;
        }
    }
}
