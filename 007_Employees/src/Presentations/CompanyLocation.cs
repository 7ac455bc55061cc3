/*
 * Company location entry kept as a WPF-bound object that records edits in ObjectState. Setters
 * store the value and call NotifyPropertyChanged, which raises PropertyChanged and turns an
 * Unchanged object Modified. Changes to ObjectState are excluded, so they never mark themselves.
 * The object also holds an EmployeeWizardViewModel reference and an optional ParentId.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;
using WpfControls.Layout;
using Employees.ViewModels.Dialogs;

namespace Employees.Presentations;

public class CompanyLocation : INotifyPropertyChanged
{
    private ObjectState objectState = ObjectState.Unchanged;

    [Display(AutoGenerateField = false)]
    public ObjectState ObjectState
    {
        get => objectState;
        set
        {
            if (objectState == value) return;
            objectState = value;
            NotifyPropertyChanged(nameof(ObjectState));
        }
    }

    private int id;
    [Display(AutoGenerateField = false)]
    [ReadOnly(false)]
    public int ID
    {
        get => id;
        set
        {
            // The ID, Company, Location and ParentId setters have no equality guard, so
            // re-assigning the current value still fires the event and marks the object Modified.
            id = value;
            NotifyPropertyChanged(nameof(ID));
        }
    }

    private int company;
    [Display(AutoGenerateField = false)]
    [ReadOnly(true)]
    public int Company
    {
        get => company;
        set
        {
            company = value;
            NotifyPropertyChanged(nameof(Company));
        }
    }

    private string location;
    [Display(AutoGenerateField = false)]
    public string Location
    {
        get => location;
        set
        {
            location = value;
            NotifyPropertyChanged(nameof(Location));
        }
    }

    /// <summary>
    /// Only ViewModel and ObjectState skip equal values. Assigning a different view model still
    /// counts as an edit and marks the object Modified.
    /// </summary>
    EmployeeWizardViewModel viewModel;
    [Display(AutoGenerateField = false)]
    [ReadOnly(true)]
    public EmployeeWizardViewModel ViewModel
    {
        get => viewModel;
        set
        {
            if (viewModel == value)
                return;

            viewModel = value;
            NotifyPropertyChanged(nameof(ViewModel));
        }
    }

    /// <summary>
    /// Null means no parent id is set.
    /// </summary>
    private int? parentId;
    [Display(AutoGenerateField = false)]
    public int? ParentId
    {
        get => parentId;
        set
        {
            parentId = value;
            NotifyPropertyChanged(nameof(ParentId));
        }
    }

    /// <summary>
    /// Runs for every setter. The skip list keeps the ObjectState setter's own notification from
    /// running the Unchanged check again.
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
