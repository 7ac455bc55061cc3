/*
 * Holds one mapping row as plain fields behind properties that raise PropertyChanged only on a
 * real change, so assigning an equal value neither notifies nor marks the row. Every notification
 * goes through NotifyPropertyChanged, which also applies the state rule. The attributes steer grid
 * column generation: ids and numeric terms get no column, their name properties are shown, and the
 * audit fields are read-only.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;
using WpfControls.Layout;

namespace GarbeVia.Presentations;

/// <summary>
/// Grid row for a mapping between an own product and a distributor product. Like
/// CloudFactoryToken it tracks its own edit state: a change to any property turns an Unchanged
/// row into Modified, so callers reset the state after filling a row in.
/// Product and ReferenceName are display names looked up by the list view model.
/// </summary>
public class ProductCloudFactoryMapping : INotifyPropertyChanged
{
    private int id;
    private int wlOperatorId;
    private int productId;
    private string product;
    private string name;
    private string referenceId;
    private string referenceName;
    private int recursionTerm;
    private string recursionTermName;
    private int billingTerm;
    private string billingTermName;
    private DateTime created;
    private string createdUser;
    private DateTime lastEdit;
    private string lastEditUser;
    /// <summary>
    /// A new instance starts Unchanged, so in an object initializer the first other property set
    /// turns it Modified. An ObjectState assignment listed later overrides that, and so does one
    /// listed earlier as Added.
    /// </summary>
    private ObjectState objectState = ObjectState.Unchanged;

    [Display(AutoGenerateField = false)]
    public ObjectState ObjectState
    {
        get => objectState;
        set
        {
            if (objectState == value)
                return;

            objectState = value;
            // ObjectState notifies too, but it is excluded from the state rule, so resetting a row
            // to Unchanged does not flip it straight back to Modified.
            NotifyPropertyChanged();
        }
    }

    [DisplayName("Id")]
    [ReadOnly(true)]
    public int Id
    {
        get => id;
        set
        {
            if (id == value)
                return;

            id = value;
            NotifyPropertyChanged();
        }
    }

    /// <summary>
    /// No column is generated for this field, yet setting it still marks an Unchanged row Modified
    /// like any visible field.
    /// </summary>
    [Display(AutoGenerateField = false)]
    public int WLOperatorId
    {
        get => wlOperatorId;
        set
        {
            if (wlOperatorId == value)
                return;

            wlOperatorId = value;
            NotifyPropertyChanged();
        }
    }

    [Display(AutoGenerateField = false)]
    public int ProductId
    {
        // Changing the id does not update Product; the display name must be assigned separately.
        get => productId;
        set
        {
            if (productId == value)
                return;

            productId = value;
            NotifyPropertyChanged();
        }
    }

    [DisplayName("Product")]
    public string Product
    {
        get => product;
        set
        {
            // For strings, == compares content, so retyping the same text neither notifies nor
            // marks the row.
            if (product == value)
                return;

            product = value;
            NotifyPropertyChanged();
        }
    }

    [DisplayName("Name")]
    public string Name
    {
        get => name;
        set
        {
            if (name == value)
                return;

            name = value;
            NotifyPropertyChanged();
        }
    }

    [Display(AutoGenerateField = false)]
    public string ReferenceId
    {
        get => referenceId;
        set
        {
            if (referenceId == value)
                return;

            referenceId = value;
            NotifyPropertyChanged();
        }
    }

    [DisplayName("Reference")]
    public string ReferenceName
    {
        get => referenceName;
        set
        {
            if (referenceName == value)
                return;

            referenceName = value;
            NotifyPropertyChanged();
        }
    }

    /// <summary>
    /// RecursionTermName is not derived from this value here; both must be set.
    /// </summary>
    [Display(AutoGenerateField = false)]
    public int RecursionTerm
    {
        get => recursionTerm;
        set
        {
            if (recursionTerm == value)
                return;

            recursionTerm = value;
            NotifyPropertyChanged();
        }
    }

    [DisplayName("Recursion Term")]
    public string RecursionTermName
    {
        get => recursionTermName;
        set
        {
            if (recursionTermName == value)
                return;

            recursionTermName = value;
            NotifyPropertyChanged();
        }
    }

    [Display(AutoGenerateField = false)]
    public int BillingTerm
    {
        get => billingTerm;
        set
        {
            if (billingTerm == value)
                return;

            billingTerm = value;
            NotifyPropertyChanged();
        }
    }

    [DisplayName("Billing Term")]
    public string BillingTermName
    {
        get => billingTermName;
        set
        {
            if (billingTermName == value)
                return;

            billingTermName = value;
            NotifyPropertyChanged();
        }
    }

    /// <summary>
    /// The audit fields are read-only only in the grid, so code can still set them. Doing so on an
    /// Unchanged row marks it Modified, so fill them in before resetting the state.
    /// </summary>
    [DisplayName("Created")]
    [ReadOnly(true)]
    public DateTime Created
    {
        get => created;
        set
        {
            if (created == value)
                return;

            created = value;
            NotifyPropertyChanged();
        }
    }

    [DisplayName("CreatedUser")]
    [ReadOnly(true)]
    public string CreatedUser
    {
        get => createdUser;
        set
        {
            if (createdUser == value)
                return;

            createdUser = value;
            NotifyPropertyChanged();
        }
    }

    [DisplayName("LastEdit")]
    [ReadOnly(true)]
    public DateTime LastEdit
    {
        get => lastEdit;
        set
        {
            if (lastEdit == value)
                return;

            lastEdit = value;
            NotifyPropertyChanged();
        }
    }

    [DisplayName("LastEditUser")]
    [ReadOnly(true)]
    public string LastEditUser
    {
        get => lastEditUser;
        set
        {
            if (lastEditUser == value)
                return;

            lastEditUser = value;
            NotifyPropertyChanged();
        }
    }

    public event PropertyChangedEventHandler PropertyChanged;

    public void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
    {
        // Listeners hear the property change first; if the state then flips, a second
        // PropertyChanged for ObjectState follows.
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

        // Only Unchanged moves to Modified; Added and Deleted rows keep their state, so a new row
        // being filled in still saves as a create.
        List<string> skipStates = new() { "ObjectState" };
        // Example: a loaded row is reset to Unchanged, then Name is set to new text. Name
        // notifies, this check passes, and ObjectState becomes Modified and notifies. That nested
        // call sees the skipped name and stops, and a second edit leaves the row Modified.
        if (!skipStates.Contains(propertyName) && ObjectState == ObjectState.Unchanged)
        {
            ObjectState = ObjectState.Modified;
        }
    }
}
