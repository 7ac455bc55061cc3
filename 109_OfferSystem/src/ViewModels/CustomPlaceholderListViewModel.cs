/*
 * Keeps an editable list of custom placeholders for the current WloperatorId, loaded from
 * ICustomPlaceholderService and saved one row at a time. ObjectState on each row drives the flow:
 * loaded rows become Unchanged, rows from HandleNewEvent start as Added, and SaveData picks
 * Create, Delete or Update from the state before replacing each saved row with what the service
 * returns. Detail editing goes through IOfferDialogs, and a cancelled edit is undone from a
 * snapshot. Selecting a single placeholder publishes a SelectionChangedEvent.
 */
using Caliburn.Micro;
using CommonDTO;
using Events;
using Microsoft.Extensions.Configuration;
using OfferSystem.Interfaces;
using OfferSystem.Interfaces.Services;
using OfferSystem.Presentations;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Translations;
using WPFDialogs.Interfaces;
using WpfControls;
using WpfControls.Layout;
using CommonDTO.Extensions;

namespace OfferSystem.ViewModels;

public class CustomPlaceholderListViewModel : CommonListViewModel
{
    /// <summary>
    /// Backend for the initial load and for the per-row create, update and delete calls made in
    /// SaveData.
    /// </summary>
    private readonly ICustomPlaceholderService service;
    private readonly IDialogHandler dialogHandler;
    /// <summary>
    /// Shows the placeholder detail dialog for both new and existing rows.
    /// </summary>
    private readonly IOfferDialogs offerDialogs;

    private CustomPlaceholder? selectedPlaceholder;

    private ObservableCollection<CustomPlaceholder> customPlaceholders = [];

    private List<CustomPlaceholder> selectedCustomPlaceholders = [];

    /// <summary>
    /// Only assigning a new collection runs this setter; Add and Remove on the existing collection
    /// bypass it and do not refresh the row count.
    /// </summary>
    public ObservableCollection<CustomPlaceholder> CustomPlaceholders
    {
        get => customPlaceholders;
        set
        {
            if (customPlaceholders == value) return;
            customPlaceholders = value;
            SetRowCountText();
            NotifyOfPropertyChange(() => CustomPlaceholders);
        }
    }

    /// <summary>
    /// Equality is by reference, so changing the current list in place neither notifies nor calls
    /// SetRowCountText.
    /// </summary>
    public List<CustomPlaceholder> SelectedCustomPlaceholders
    {
        get => selectedCustomPlaceholders;
        set
        {
            if (selectedCustomPlaceholders == value) return;
            selectedCustomPlaceholders = value;
            SetRowCountText();
            NotifyOfPropertyChange(() => SelectedCustomPlaceholders);
        }
    }

    /// <summary>
    /// The event carries the new placeholder, or null when cleared, and this view model's runtime
    /// type, and it is published before the property change notification; assigning the same
    /// instance again does nothing.
    /// </summary>
    public CustomPlaceholder? SelectedPlaceholder
    {
        get => selectedPlaceholder;
        set
        {
            if (selectedPlaceholder == value) return;
            selectedPlaceholder = value;
            EventAggregator.PublishOnCurrentThread(new SelectionChangedEvent(value, base.GetType()));
            NotifyOfPropertyChange(() => SelectedPlaceholder);
        }
    }

    public CustomPlaceholderListViewModel(IConfiguration configuration, IEventAggregator eventAggregator,
        ICustomPlaceholderService service, IDialogHandler dialogHandler,
        IOfferDialogs offerDialogs) : base(configuration, eventAggregator)
    {
        this.service = service;
        this.dialogHandler = dialogHandler;
        this.offerDialogs = offerDialogs;
    }

    /// <summary>
    /// If the service reports failure, its errors are shown and the existing collection is kept;
    /// finally clears the busy indicator even on an exception.
    /// </summary>
    public override async Task LoadData()
    {
        try
        {
            ShowBusyIndicator = true;
            var response = await service.GetCustomPlaceholders(WloperatorId);
            if (!response.Success)
            {
                dialogHandler.ShowErrors(Translation.GetTranslation("Load Offer Statuses"), response.Errors);
                return;
            }
            // Every loaded row starts as Unchanged, so saving straight after a load sends nothing.
            response.Data.ForEach(x => x.ObjectState = ObjectState.Unchanged);
            CustomPlaceholders = new ObservableCollection<CustomPlaceholder>(response.Data);
        }
        finally
        {
            ShowBusyIndicator = false;
        }
    }

    /// <summary>
    /// Returns true when nothing changed or every call succeeded, and false once any row fails,
    /// after its errors are shown.
    /// </summary>
    public override async Task<bool> SaveData()
    {
        try
        {
            // The snapshot from ToList is needed because the loop removes and adds items in
            // CustomPlaceholders while iterating.
            var changedRows = CustomPlaceholders.Where(x => x.ObjectState != ObjectState.Unchanged).ToList();

            if (changedRows.Count == 0)
            {
                return true;
            }

            ShowBusyIndicator = true;
            var errors = new Dictionary<string, List<ErrorDTO>>();

            foreach (var row in changedRows)
            {
                ResponseDTO<CustomPlaceholder> response;

                if (row.ObjectState == ObjectState.Added)
                {
                    response = await service.CreateCustomPlaceholder(row);
                }
                else if (row.ObjectState == ObjectState.Deleted)
                {
                    var deleted = await service.DeleteCustomPlaceholder(row.WLOperatorId, row.Id);
                    // Delete carries no entity, so success becomes a response with null Data; the
                    // row is then only removed and nothing is added back.
                    response = deleted.Success ? new ResponseDTO<CustomPlaceholder> { Success = true } : new ResponseDTO<CustomPlaceholder>(deleted.Errors);
                }
                else
                {
                    response = await service.UpdateCustomPlaceholder(row);
                }

                // A failed row keeps its place and its state, so it is sent again on the next
                // save.
                if (!response.Success)
                {
                    // The key is "Id: Name"; failing rows with the same Id and Name, such as new
                    // rows with Id 0, have their errors combined.
                    var errorKey = $"{row.Id}: {row.Name}";
                    errors.AddErrors(errorKey, response.Errors);
                }
                else
                {
                    // The service's returned copy, set to Unchanged, is appended, so a saved row
                    // moves to the end. For example, an Updated row P that succeeds is removed and
                    // its returned copy is added last; if its call failed instead, P would stay
                    // where it was with its state.
                    CustomPlaceholders.Remove(row);
                    if (response.Data != null)
                    {
                        response.Data.ObjectState = ObjectState.Unchanged;
                        CustomPlaceholders.Add(response.Data);
                    }
                }
            }

            if (errors.Count > 0)
            {
                dialogHandler.ShowErrors(errors);
                return false;
            }

            return true;
        }
        finally
        {
            ShowBusyIndicator = false;
        }
    }


    /// <summary>
    /// Creates a blank row for the current operator and adds it only if the dialog returns OK; the
    /// service is not called until SaveData.
    /// </summary>
    public override void HandleNewEvent()
    {
        // Id 0 with state Added makes SaveData call Create for this row.
        var newCustomPlaceholder = new CustomPlaceholder
        {
            Id = 0,
            WLOperatorId = WloperatorId,
            ObjectState = ObjectState.Added,
        };
        var returnValue = offerDialogs.ShowCustomPlaceholderDetail(newCustomPlaceholder, TelerikTheme, Translation.GetTranslation("New Custom Placeholder"));
        if (returnValue == null || returnValue.Response != DialogResult.OK) return;
        // Adds the dialog's returned Data, which may be a different instance from the one passed
        // in.
        CustomPlaceholders.Add(returnValue.Data);
    }

    /// <summary>
    /// The dialog edits the passed instance, so changes stay in place on OK. For any other result,
    /// the snapshot taken first is copied back and the previous ObjectState is assigned again.
    /// </summary>
    public void OpenCustomPlaceholder(CustomPlaceholder value)
    {
        var originalValue = new CustomPlaceholder();
        var originalState = value.ObjectState;
        ObjectManipulator.CopyProperties(value, originalValue);
        var caption = $"{Translation.GetTranslation("Edit Custom Placeholder")}: {value.Id}";
        var returnValue = offerDialogs.ShowCustomPlaceholderDetail(value, TelerikTheme, caption);
        if (returnValue == null || returnValue.Response != DialogResult.OK)
        {
            ObjectManipulator.CopyProperties(originalValue, value);
            value.ObjectState = originalState;
        }
    }
}
