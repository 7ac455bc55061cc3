/*
 * Holds a summary row about an employee for display in a grid, with the same change tracking as
 * the other models. Each setter skips an equal value, then NotifyPropertyChanged raises
 * PropertyChanged and moves an Unchanged row to Modified unless the name is ObjectState.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using WpfControls.Attributes;
using WpfControls.Layout;

namespace Employees.Presentations;

public class EmployeeInformation : INotifyPropertyChanged
{
    private ObjectState objectState = ObjectState.Unchanged;
    [Display(AutoGenerateField = false)]
    public ObjectState ObjectState
    {
        get
        {
            return this.objectState;
        }
        set
        {
            if (this.objectState == value)
                return;

            this.objectState = value;
            // Announcing ObjectState re-enters NotifyPropertyChanged, where it is ignored, so
            // setting Unchanged after loading keeps the row Unchanged.
            NotifyPropertyChanged("ObjectState");
        }
    }

    private int employeeId;
    /// <summary>
    /// ReadOnly(true) on each data property marks it as not editable in generated editors. The
    /// values can still be set from code and are still tracked.
    /// </summary>
    [ReadOnly(true)]
    public int EmployeeId
    {
        get { return this.employeeId; }
        set
        {
            if (this.employeeId == value) return;
            this.employeeId = value;
            NotifyPropertyChanged("EmployeeId");

        }
    }

    private string username;
    [ReadOnly(true)]
    [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Star)]
    public string Username
    {
        get { return this.username; }
        set
        {
            if (this.username == value) return;
            this.username = value;
            NotifyPropertyChanged("Username");

        }
    }

    private string wlName;
    [ReadOnly(true)]
    [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Star)]
    public string WLName
    {
        get { return this.wlName; }
        set
        {
            if (this.wlName == value) return;
            this.wlName = value;
            NotifyPropertyChanged("WLName");

        }
    }

    private string accessLevel;
    [ReadOnly(true)]
    public string AccessLevel
    {
        get { return this.accessLevel; }
        set
        {
            if (this.accessLevel == value) return;
            this.accessLevel = value;
            NotifyPropertyChanged("AccessLevel");

        }
    }

    /// <summary>
    /// The closed value is kept as text, unlike the DateTime? Closed on Employee, so no date
    /// conversion happens here.
    /// </summary>
    private string closed;
    [ReadOnly(true)]

    public string CLosed
    {
        get { return this.closed; }
        set
        {
            if (this.closed == value) return;
            this.closed = value;
            NotifyPropertyChanged("CLosed");

        }
    }


    public event PropertyChangedEventHandler PropertyChanged;
    protected void NotifyPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = "")
    {
        // Raised before the state check, so handlers still see the earlier state.
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

        List<string> ignoreedProps = new List<string>
        {
            nameof(ObjectState),
            "ObjectStateImage"
        };
        // The same rule as the other models: only the first change from Unchanged has any effect
        // on the state.
        if (!ignoreedProps.Contains(propertyName) && ObjectState == ObjectState.Unchanged)
            ObjectState = ObjectState.Modified;
    }
}
