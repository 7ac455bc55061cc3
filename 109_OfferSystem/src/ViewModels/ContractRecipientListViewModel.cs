/*
 * Keeps an editable list of contract recipients for the current WloperatorId, loaded from
 * IContractRecipientService and written back row by row. Each row's ObjectState is the shared
 * state: LoadData resets every row to Unchanged, HandleNewEvent adds rows as Added, and SaveData
 * uses the state to choose Create, Delete or Update and then swaps each saved row for the
 * service's result. New and existing rows are edited through IOfferDialogs, and a cancelled edit
 * is rolled back from a snapshot. Changes to the single selection are published through the event
 * aggregator.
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

public class ContractRecipientListViewModel : CommonListViewModel
{
    /// <summary>
    /// Backend for the initial load and for the create, update and delete calls that SaveData makes
    /// for each row.
    /// </summary>
    private readonly IContractRecipientService service;
    private readonly IDialogHandler dialogHandler;
    /// <summary>
    /// Opens the detail dialog that is used both for new rows and for editing existing ones.
    /// </summary>
    private readonly IOfferDialogs offerDialogs;

    private ContractRecipient? selectedContractRecipient;

    private ObservableCollection<ContractRecipient> contractRecipients = [];

    private List<ContractRecipient> selectedContractRecipients = [];

    /// <summary>
    /// Assigning a new collection refreshes the row count and notifies the view; Add and Remove on
    /// the current collection do not go through this setter.
    /// </summary>
    public ObservableCollection<ContractRecipient> ContractRecipients
    {
        get => contractRecipients;
        set
        {
            if (contractRecipients == value) return;
            contractRecipients = value;
            SetRowCountText();
            NotifyOfPropertyChange(() => ContractRecipients);
        }
    }

    /// <summary>
    /// Changes are detected by reference, so changing the current list in place raises no
    /// notification and does not call SetRowCountText.
    /// </summary>
    public List<ContractRecipient> SelectedContractRecipients
    {
        get => selectedContractRecipients;
        set
        {
            if (selectedContractRecipients == value) return;
            selectedContractRecipients = value;
            SetRowCountText();
            NotifyOfPropertyChange(() => SelectedContractRecipients);
        }
    }

    /// <summary>
    /// Publishes a SelectionChangedEvent with the new row, or null when the selection is cleared,
    /// and this view model's runtime type, before the property change notification; assigning the
    /// same instance again publishes nothing.
    /// </summary>
    public ContractRecipient? SelectedContractRecipient
    {
        get => selectedContractRecipient;
        set
        {
            if (selectedContractRecipient == value) return;
            selectedContractRecipient = value;
            EventAggregator.PublishOnCurrentThread(new SelectionChangedEvent(value, base.GetType()));
            NotifyOfPropertyChange(() => SelectedContractRecipient);
        }
    }

    public ContractRecipientListViewModel(IConfiguration configuration, IEventAggregator eventAggregator,
        IContractRecipientService service, IDialogHandler dialogHandler,
        IOfferDialogs offerDialogs) : base(configuration, eventAggregator)
    {
        this.service = service;
        this.dialogHandler = dialogHandler;
        this.offerDialogs = offerDialogs;
    }

    /// <summary>
    /// On failure the errors are shown and the current collection is left as it was; the busy
    /// indicator is cleared in finally even if the call throws.
    /// </summary>
    public override async Task LoadData()
    {
        try
        {
            ShowBusyIndicator = true;
            var response = await service.GetContractRecipients(WloperatorId);
            if (!response.Success)
            {
                dialogHandler.ShowErrors(Translation.GetTranslation("Load Contract Recipients"), response.Errors);
                return;
            }
            // Marking every loaded row Unchanged means that a SaveData call right after loading
            // finds nothing to send.
            response.Data.ForEach(x => x.ObjectState = ObjectState.Unchanged);
            ContractRecipients = new ObservableCollection<ContractRecipient>(response.Data);
        }
        finally
        {
            ShowBusyIndicator = false;
        }
    }

    /// <summary>
    /// Returns true when nothing changed or when every service call succeeded, and false after
    /// showing the errors if any call failed.
    /// </summary>
    public override async Task<bool> SaveData()
    {
        try
        {
            // ToList takes a snapshot because the loop removes and adds items in
            // ContractRecipients, which would break enumeration of a live query over it.
            var changedRows = ContractRecipients.Where(x => x.ObjectState != ObjectState.Unchanged).ToList();

            if (changedRows.Count == 0)
            {
                return true;
            }

            ShowBusyIndicator = true;
            var errors = new Dictionary<string, List<ErrorDTO>>();

            foreach (var row in changedRows)
            {
                ResponseDTO<ContractRecipient> response;

                if (row.ObjectState == ObjectState.Added)
                {
                    response = await service.CreateContractRecipient(row);
                }
                else if (row.ObjectState == ObjectState.Deleted)
                {
                    var deleted = await service.DeleteContractRecipient(row.WLOperatorId, row.Id);
                    // Delete returns no entity, so a success response with null Data is built; the
                    // row is then removed below and nothing replaces it.
                    response = deleted.Success ? new ResponseDTO<ContractRecipient> { Success = true } : new ResponseDTO<ContractRecipient>(deleted.Errors);
                }
                else
                {
                    response = await service.UpdateContractRecipient(row);
                }

                // A failed row stays in the list with its state unchanged, so the next SaveData
                // sends it again.
                if (!response.Success)
                {
                    // The key is "Id: Name"; failing rows with the same Id and Name, such as new
                    // rows with Id 0, have their errors combined.
                    var errorKey = $"{row.Id}: {row.Name}";
                    errors.AddErrors(errorKey, response.Errors);
                }
                else
                {
                    // The returned copy, marked Unchanged, replaces the row at the end of the
                    // collection. For example, with rows A (Added) and B (Deleted), where A
                    // succeeds and B fails: A's returned copy moves to the end, B stays with state
                    // Deleted, and the method returns false.
                    ContractRecipients.Remove(row);
                    if (response.Data != null)
                    {
                        response.Data.ObjectState = ObjectState.Unchanged;
                        ContractRecipients.Add(response.Data);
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
    /// Builds a blank row for the current operator, which is sent only by a later SaveData.
    /// </summary>
    public override void HandleNewEvent()
    {
        // Id 0 with state Added makes SaveData call Create for this row.
        var newContractRecipient = new ContractRecipient
        {
            Id = 0,
            WLOperatorId = WloperatorId,
            ObjectState = ObjectState.Added,
        };
        var returnValue = offerDialogs.ShowContractRecipientDetail(newContractRecipient, TelerikTheme, Translation.GetTranslation("New Contract Recipient"));
        if (returnValue == null || returnValue.Response != DialogResult.OK) return;
        // The dialog's Data is what gets added, and it need not be the instance that was passed
        // in.
        ContractRecipients.Add(returnValue.Data);
    }

    /// <summary>
    /// The dialog works on the given instance, so edits stay in place on OK. For any other result,
    /// the snapshot is copied back and the earlier ObjectState is reassigned after the copy.
    /// </summary>
    public void OpenContractRecipient(ContractRecipient value)
    {
        var originalValue = new ContractRecipient();
        var originalState = value.ObjectState;
        ObjectManipulator.CopyProperties(value, originalValue);
        var caption = $"{Translation.GetTranslation("Edit Contract Recipient")}: {value.Id}";
        var returnValue = offerDialogs.ShowContractRecipientDetail(value, TelerikTheme, caption);
        if (returnValue == null || returnValue.Response != DialogResult.OK)
        {
            ObjectManipulator.CopyProperties(originalValue, value);
            value.ObjectState = originalState;
        }
    }
}
