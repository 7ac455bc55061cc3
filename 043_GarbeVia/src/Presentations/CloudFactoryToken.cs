/*
 * Holds one distributor token as an editable grid row that keeps its own save state. Each property
 * setter ignores an equal value; otherwise it stores the value and calls NotifyPropertyChanged.
 * That method raises PropertyChanged and then, for any name outside its skip list, moves an
 * Unchanged row to Modified through the ObjectState setter. The ObjectState setter announces both
 * ObjectState and ObjectStateImage, so the icon column refreshes. Setters called while a fresh row
 * is being filled mark it too, so loading code that wants a clean row has to set ObjectState back
 * to Unchanged afterwards.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using WpfControls.Attributes;
using WpfControls.Layout;
using Telerik.Windows.Controls;

namespace GarbeVia.Presentations;

/// <summary>
/// Grid row for a distributor token that tracks its own edit state; any change to a visible
/// property flips an Unchanged row to Modified so the grid can collect pending saves.
/// </summary>
public class CloudFactoryToken : INotifyPropertyChanged
{
    private int id;
    private int wlOperatorId;
    private string token;
    private string refreshToken;
    private string partnerId;
    private DateTime expirationDate;
    private DateTime? tokenLastRefreshed;
    private DateTime created;
    private string createdUser;
    private DateTime lastEdit;
    private string lastEditUser;
    /// <summary>
    /// Starts as Unchanged, which is the only state NotifyPropertyChanged will move away from.
    /// </summary>
    private ObjectState objectState = ObjectState.Unchanged;

    [Display(AutoGenerateField = false)]
    public ObjectState ObjectState
    {
        get => objectState;
        set
        {
            // Assigning the current state raises nothing, so the grid sees no change that did not
            // happen.
            if (objectState == value)
                return;

            objectState = value;
            NotifyPropertyChanged();
            // ObjectStateImage has no setter of its own, so the state setter announces it here;
            // without this line the icon column would keep showing the old image.
            NotifyPropertyChanged(nameof(ObjectStateImage));
        }
    }

    /// <summary>
    /// Derived from ObjectState and has no setter, so it raises no change notice of its own;
    /// Unchanged yields null and shows no icon.
    /// </summary>
    [Display(Order = 1)]
    public string ObjectStateImage
    {
        get
        {
            // Pack URI into the WpfControls assembly's resources; each case appends one file name
            // to it.
            var imagePath = "pack://application:,,,/WpfControls;component/Images/";
            switch (ObjectState)
            {
                case ObjectState.Modified:
                    return imagePath + "Modified.png";
                case ObjectState.Added:
                    return imagePath + "Added.png";
                case ObjectState.Deleted:
                    return imagePath + "Deleted.png";
                default:
                    return null;
            }
        }
    }

    /// <summary>
    /// Order sets the column position after the state icon at 1; ReadOnly(true) stops the grid from
    /// editing the id, while Token, RefreshToken and PartnerId are marked editable.
    /// </summary>
    [Display(Order = 2)]
    [DisplayName("Id")]
    [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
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
    /// Hidden from the grid but not in the skip list, so changing the operator id still marks an
    /// Unchanged row Modified.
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

    [Display(Order = 3)]
    [DisplayName("Token")]
    [DisplayViewLength(UnitType = GridViewLengthUnitType.SizeToHeader)]
    [ReadOnly(false)]
    public string Token
    {
        get => token;
        set
        {
            // String == compares text by value, so equal text in another instance is no change;
            // any differing value, null included, marks the row.
            if (token == value)
                return;

            token = value;
            NotifyPropertyChanged();
        }
    }

    [Display(Order = 4)]
    [DisplayName("Refresh Token")]
    [DisplayViewLength(UnitType = GridViewLengthUnitType.SizeToHeader)]
    [ReadOnly(false)]
    public string RefreshToken
    {
        get => refreshToken;
        set
        {
            if (refreshToken == value)
                return;

            refreshToken = value;
            NotifyPropertyChanged();
        }
    }

    [Display(Order = 5)]
    [DisplayName("Partner Id")]
    [DisplayViewLength(UnitType = GridViewLengthUnitType.SizeToHeader)]
    [ReadOnly(false)]
    public string PartnerId
    {
        get => partnerId;
        set
        {
            if (partnerId == value)
                return;

            partnerId = value;
            NotifyPropertyChanged();
        }
    }

    [Display(Order = 6)]
    [DisplayName("Expiration Date")]
    [DisplayViewLength(UnitType = GridViewLengthUnitType.SizeToHeader)]
    [ReadOnly(true)]
    public DateTime ExpirationDate
    {
        get => expirationDate;
        set
        {
            if (expirationDate == value)
                return;

            expirationDate = value;
            NotifyPropertyChanged();
        }
    }

    [Display(Order = 7)]
    [DisplayName("Last Refreshed")]
    [DisplayViewLength(UnitType = GridViewLengthUnitType.SizeToHeader)]
    [ReadOnly(true)]
    public DateTime? TokenLastRefreshed
    {
        get => tokenLastRefreshed;
        set
        {
            // Lifted nullable comparison: null to null is no change, while null to a value or a
            // value to null is one.
            if (tokenLastRefreshed == value)
                return;

            tokenLastRefreshed = value;
            NotifyPropertyChanged();
        }
    }

    /// <summary>
    /// The audit columns carry no Display order, so they get no explicit position; their setters
    /// also go through NotifyPropertyChanged, so writing them marks an Unchanged row Modified.
    /// </summary>
    [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
    [DisplayName("Created")]
    [ReadOnly(true)]
    public DateTime Created
    {
        get => created; set
        {
            if (created == value)
                return;

            created = value;
            NotifyPropertyChanged();
        }
    }

    [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
    [DisplayName("CreatedUser")]
    [ReadOnly(true)]
    public string CreatedUser
    {
        get => createdUser; set
        {
            if (createdUser == value)
                return;

            createdUser = value;
            NotifyPropertyChanged();
        }
    }

    [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
    [DisplayName("LastEdit")]
    [ReadOnly(true)]
    public DateTime LastEdit
    {
        get => lastEdit; set
        {
            if (lastEdit == value)
                return;

            lastEdit = value;
            NotifyPropertyChanged();
        }
    }

    [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
    [DisplayName("LastEditUser")]
    [ReadOnly(true)]
    public string LastEditUser
    {
        get => lastEditUser; set
        {
            if (lastEditUser == value)
                return;

            lastEditUser = value;
            NotifyPropertyChanged();
        }
    }

    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// Example: setting Token on an Unchanged row raises Token, and the ObjectState setter then
    /// raises ObjectState and ObjectStateImage. A second edit raises only its own name, because the
    /// row is no longer Unchanged.
    /// </summary>
    public void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
    {
        // Raised before the state check, so listeners see the property change ahead of the state
        // change.
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

        // ObjectState has to stay in this list. Without it, assigning Unchanged would raise a
        // notice that at once flips the row back to Modified.
        List<string> skipStates = new() { "ObjectState", "IsExpanded", "ObjectStateImage" };
        // Only Unchanged moves to Modified; Added and Deleted rows keep their state, so a newly
        // added token being filled in still saves as an insert.
        if (!skipStates.Contains(propertyName) && ObjectState == ObjectState.Unchanged)
        {
            ObjectState = ObjectState.Modified;
        }
    }
}
