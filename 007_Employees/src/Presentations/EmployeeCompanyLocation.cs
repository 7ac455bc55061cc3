/*
 * Tracks one link between an employee and a company location for an editor, with ObjectState
 * recording whether it needs saving. Each setter stores its value and calls NotifyPropertyChanged.
 * That method raises PropertyChanged and then marks an Unchanged record Modified unless the
 * changed name is ObjectState.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using WpfControls.Layout;

namespace Employees.Presentations;

public class EmployeeCompanyLocation : INotifyPropertyChanged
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
            NotifyPropertyChanged("ObjectState");
        }
    }
    private int id;
    [ReadOnly(false)]
    [Display(AutoGenerateField = false)]
    public int ID
    {
        get { return this.id; }
        set
        {
            // Unlike ObjectState, the data setters have no equality check. Assigning even the same
            // value raises PropertyChanged and marks an Unchanged record Modified.
            this.id = value;
            NotifyPropertyChanged("ID");
        }
    }
    private int companyLocationId;
    [ReadOnly(false)]
    [Display(AutoGenerateField = false)]
    public int CompanyLocationId
    {
        get { return this.companyLocationId; }
        set
        {
            this.companyLocationId = value;
            NotifyPropertyChanged("CompanyLocationId");
        }
    }

    private int wlOperatorId;
    [ReadOnly(true)]
    [Display(AutoGenerateField = false)]
    public int WlOperatorId
    {
        get { return this.wlOperatorId; }
        set
        {
            // ReadOnly(true) here and on EmployeeId marks these fields as not editable in
            // generated editors. ID and CompanyLocationId are declared editable.
            this.wlOperatorId = value;
            NotifyPropertyChanged("WlOperatorId");
        }
    }

    private int employeeId;
    [ReadOnly(true)]
    [Display(AutoGenerateField = false)]
    public int EmployeeId
    {
        get { return this.employeeId; }
        set
        {
            this.employeeId = value;
            NotifyPropertyChanged("EmployeeId");
        }
    }

    private int company;
    [Display(AutoGenerateField = false)]
    public int Company
    {
        get { return this.company; }
        set
        {
            this.company = value;
            NotifyPropertyChanged("Company");
        }
    }

    private string location;
    [Display(AutoGenerateField = false)]
    public string Location
    {
        get { return this.location; }
        set
        {
            this.location = value;
            NotifyPropertyChanged("Location");
        }
    }

    private CompanyLocation companyLocation;
    [Display(AutoGenerateField = false)]
    public CompanyLocation CompanyLocation
    {
        get { return this.companyLocation; }
        set
        {
            // Stores the reference as given. Changes made inside the CompanyLocation object are
            // not announced here.
            this.companyLocation = value;
            NotifyPropertyChanged("CompanyLocation");
        }
    }


    public event PropertyChangedEventHandler PropertyChanged;
    /// <summary>
    /// A change to any property except ObjectState marks an Unchanged record as Modified. Added
    /// and Deleted are left as they are.
    /// </summary>
    protected void NotifyPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = "")
    {
        // Handlers run before the state check, so they see the state from before this change.
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

        List<string> ignoreedProps = new List<string>
        {
            nameof(ObjectState),
            "ObjectStateImage"
        };
        // For example, after loading, setting ObjectState to Unchanged raises ObjectState, which
        // is ignored, so the state stays Unchanged until the next data assignment.
        if (!ignoreedProps.Contains(propertyName) && ObjectState == ObjectState.Unchanged)
            ObjectState = ObjectState.Modified;
    }        
}
