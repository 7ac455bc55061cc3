/*
 * Holds an employee's contact details as an editable row whose ObjectState records whether it
 * needs saving. Each setter skips an equal value, stores the new one and calls
 * NotifyPropertyChanged. That method raises PropertyChanged and then moves an Unchanged row to
 * Modified unless the changed name is ObjectState.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using WpfControls.Layout;

namespace Employees.Presentations;

public class EmployeeContact : INotifyPropertyChanged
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
            // The guard means setting the same state twice raises ObjectState only once.
            if (this.objectState == value)
                return;

            this.objectState = value;
            // Calls back into NotifyPropertyChanged. Since ObjectState is ignored there, resetting
            // the state to Unchanged is not overridden.
            NotifyPropertyChanged("ObjectState");
        }
    }

    /// <summary>
    /// Both identifiers are strings, so the setters compare them as ordinal strings, and null
    /// differs from an empty string.
    /// </summary>
    private string employeeId;
    public string EmployeeId
    {
        get { return this.employeeId; }
        set
        {
            // Assigning the current value returns at once, so reloading the same data leaves an
            // Unchanged row Unchanged.
            if (this.employeeId == value) return;
            this.employeeId = value;
            NotifyPropertyChanged("EmployeeId");
        }
    }
    
    private string id;
    public string Id
    {
        get { return this.id; }
        set
        {
            if (this.id == value) return;
            this.id = value;
            NotifyPropertyChanged("Id");
        }
    }

    private string extensionIP;
    public string ExtensionIP
    {
        get { return this.extensionIP; }
        set
        {
            if (this.extensionIP == value) return;
            this.extensionIP = value;
            NotifyPropertyChanged("ExtensionIP");
        }
    }

    private string address;
    public string Address
    {
        get { return this.address; }
        set
        {
            if (this.address == value) return;
            this.address = value;
            NotifyPropertyChanged("Address");

        }
    }

    private string postalCode;
    public string PostalCode
    {
        get { return this.postalCode; }
        set
        {
            if (this.postalCode == value) return;
            this.postalCode = value;
            NotifyPropertyChanged("PostalCode");

        }
    }

    private string city;
    public string City
    {
        get { return this.city; }
        set
        {
            if (this.city == value) return;
            this.city = value;
            NotifyPropertyChanged("City");

        }
    }

    private string phone;
    public string Phone
    {
        get { return this.phone; }
        set
        {
            if (this.phone == value) return;
            this.phone = value;
            NotifyPropertyChanged("Phone");

        }
    }

    private string privateMobile;
    public string PrivateMobile
    {
        get { return this.privateMobile; }
        set
        {
            if (this.privateMobile == value) return;
            this.privateMobile = value;
            NotifyPropertyChanged("PrivateMobile");

        }
    }

    private string privatePhone;
    public string PrivatePhone
    {
        get { return this.privatePhone; }
        set
        {
            if (this.privatePhone == value) return;
            this.privatePhone = value;
            NotifyPropertyChanged("PrivatePhone");

        }
    }
    public event PropertyChangedEventHandler PropertyChanged;
    /// <summary>
    /// Any change except to ObjectState moves Unchanged to Modified. Added and Deleted stay, so a
    /// new or removed contact is not turned into an update.
    /// </summary>
    protected void NotifyPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = "")
    {
        // Handlers see the state as it was before this change, because the state is updated
        // afterwards.
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

        List<string> ignoreedProps = new List<string>
        {
            nameof(ObjectState),
            "ObjectStateImage"
        };
        // For example, when an Unchanged row gets a new City, City is raised and the state becomes
        // Modified. The nested ObjectState notification is ignored, which ends the recursion.
        if (!ignoreedProps.Contains(propertyName) && ObjectState == ObjectState.Unchanged)
            ObjectState = ObjectState.Modified;
    }

}
