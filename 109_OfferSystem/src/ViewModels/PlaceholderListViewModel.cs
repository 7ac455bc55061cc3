/*
 * Backs an editable grid of placeholders that is loaded from the placeholder service, edited in
 * place, and written back by SaveData. The kind of pending change on each row is tracked in its
 * ObjectState. HandleNewEvent and OpenPlaceholder go through the placeholder detail dialog and
 * only change the in-memory collection. SaveData then sends each changed row as a create, delete
 * or update call, gathers the failures and shows them together. Selecting a placeholder publishes
 * a SelectionChangedEvent so that other listeners on the event aggregator can follow the
 * selection.
 */
using Caliburn.Micro;
using CommonDTO;
using Events;
using Microsoft.Extensions.Configuration;
using OfferSystem.Contracts.Enums;
using OfferSystem.Interfaces;
using OfferSystem.Interfaces.Services;
using OfferSystem.Presentations;
using OfferSystem.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.Remoting.Messaging;
using System.Threading.Tasks;
using System.Windows;
using Telerik.Windows;
using Translations;
using WpfControls;
using WpfControls.Converters;
using WpfControls.Layout;
using WPFDialogs.Interfaces;
using CommonDTO.Extensions;

namespace OfferSystem.ViewModels
{
    public class PlaceholderListViewModel : CommonListViewModel
    {
        readonly IPlaceholderService service = null;
        readonly IDialogHandler dialogHandler = null;
        readonly IOfferDialogs offerDialogs = null;

        Placeholder selectedPlaceholder = null;

        /// <summary>
        /// Initialised empty so bindings and SaveData work before any load; a failed LoadData keeps
        /// whatever collection was here.
        /// </summary>
        ObservableCollection<Placeholder> placeholders = new ObservableCollection<Placeholder>();
        List<Placeholder> selectedPlaceholders = new List<Placeholder>();

        public PlaceholderListViewModel(IConfiguration configuration,
            IEventAggregator eventAggregator,
            IPlaceholderService service,
            IDialogHandler dialogHandler,
            IOfferDialogs offerDialogs)
            : base(configuration, eventAggregator)
        {
            this.service = service;
            this.dialogHandler = dialogHandler;
            this.offerDialogs = offerDialogs;
        }

        //Collections
        public ObservableCollection<Placeholder> Placeholders
        {
            get
            {
                return placeholders;
            }
            set
            {
                // Same instance means no work. Replacing the collection through this setter is the
                // only step that refreshes the row count; Add and Remove on the existing
                // collection bypass it.
                if (placeholders == value)
                {
                    return;
                }

                placeholders = value;
                SetRowCountText();
                NotifyOfPropertyChange(() => Placeholders);
            }
        }

        public List<Placeholder> SelectedPlaceholders
        {
            get
            {
                return selectedPlaceholders;
            }
            set
            {
                if (selectedPlaceholders == value)
                {
                    return;
                }

                selectedPlaceholders = value;
                SetRowCountText();
                NotifyOfPropertyChange(() => SelectedPlaceholders);
            }
        }

        //Selected Items
        public Placeholder SelectedPlaceholder
        {
            get
            {
                return selectedPlaceholder;
            }
            set
            {
                if (selectedPlaceholder == value)
                {
                    return;
                }

                selectedPlaceholder = value;
                // Published with the selected placeholder, which may be null, and this view
                // model's runtime type, before the view is notified.
                EventAggregator.PublishOnCurrentThread(new SelectionChangedEvent(value, this.GetType()));
                NotifyOfPropertyChange(() => SelectedPlaceholder);
            }
        }

        public async override Task LoadData()
        {
            try
            {
                ShowBusyIndicator = true;

                var response = await service.GetPlaceholders();

                if (!response.Success)
                {
                    // On failure nothing is replaced, so the grid keeps its old rows, and the
                    // finally block clears the busy indicator.
                    dialogHandler.ShowErrors(Translation.GetTranslation("Load Offer Statuses"), response.Errors);
                    return;
                }

                // Setting the ObjectState so the UI looks better - When grouping the grid it shows new rows for now reason if we don't set the ObjectState
                response.Data
                    .ForEach(x => x.ObjectState = WpfControls.Layout.ObjectState.Unchanged);

                // The setter swaps in the new collection, refreshes the row count and raises the
                // change notification.
                Placeholders = new ObservableCollection<Placeholder>(response.Data);
            }

            finally
            {
                ShowBusyIndicator = false;
            }
        }

        // Saving data
        public async override Task<bool> SaveData()
        {
            try
            {
                // The snapshot from ToList lets the loop below change Placeholders while
                // iterating. Rows still marked Unchanged, such as all rows right after LoadData,
                // are never sent.
                var changedRows = Placeholders.Where(x => x.ObjectState != WpfControls.Layout.ObjectState.Unchanged).ToList();

                if (changedRows.Count == 0)
                {
                    // An empty change set is reported as success without raising the busy
                    // indicator.
                    return true;
                }

                ShowBusyIndicator = true;

                var errors = new Dictionary<string, List<CommonDTO.ErrorDTO>>();

                // Sequential: each service call finishes before the next row starts, and every
                // changed row is attempted even after a failure.
                foreach (var row in changedRows)
                {
                    ResponseDTO<Placeholder> response;

                    if (row.ObjectState == WpfControls.Layout.ObjectState.Added)
                    {
                        response = await service.CreatePlaceholder(row);
                    }
                    else if (row.ObjectState == WpfControls.Layout.ObjectState.Deleted)
                    {
                        var deleted = await service.DeletePlaceholder(row.Id);
                        // DeletePlaceholder yields no placeholder, so a successful delete is
                        // turned into a Success response without Data.
                        response = deleted.Success ? new ResponseDTO<Placeholder>() { Success = true } : new ResponseDTO<Placeholder>(deleted.Errors);
                    }
                    else
                    {
                        response = await service.UpdatePlaceholder(row);
                    }

                    // A failed row keeps its ObjectState and stays in Placeholders, so it is
                    // retried by the next SaveData.
                    if (!response.Success)
                    {
                        // Keyed by "Id: Name"; failing rows with the same key, such as new rows
                        // with Id 0 and the same name, have their errors combined.
                        var errorKey = $"{row.Id}: {row.Name}";
                        errors.AddErrors(errorKey, response.Errors);
                    }
                    else
                    {
                        // Remove the clicked row and add the new version
                        Placeholders.Remove(row);

                        // Created and updated rows come back from the service and replace the
                        // local row at the end of the collection, marked Unchanged; a deleted row
                        // has no Data and simply disappears.
                        if (response.Data != null)
                        {
                            response.Data.ObjectState = WpfControls.Layout.ObjectState.Unchanged;
                            Placeholders.Add(response.Data);
                        }
                    }
                }

                if (errors.Count > 0)
                {
                    // Shown once for all failed rows; false tells the caller that at least one row
                    // failed, even though the others were already saved and replaced.
                    dialogHandler.ShowErrors(errors);

                    return false;
                }
                else
                {
                    return true;
                }

            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }

        //Methods
        public override void HandleNewEvent()
        {
            // Id 0 with state Added sends this row to CreatePlaceholder on save.
            var newPlaceholder = new Placeholder()
            {
                Id = 0,
                ObjectState = WpfControls.Layout.ObjectState.Added,
            };

            // The detail dialog fills the new placeholder; it is added only when the dialog
            // returns a result with OK, and it stays local until SaveData.
            var placeholderResult = offerDialogs.ShowPlaceholderDetail(newPlaceholder, TelerikTheme, Translation.GetTranslation("New Placeholder"));

            if (placeholderResult == null || placeholderResult.Response != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }

            Placeholders.Add(placeholderResult.Data);
        }

        public void OpenPlaceholder(Placeholder value)
        {
            // Holds a copy of the row's properties before the dialog edits the row itself, so a
            // cancel can undo the edits.
            var clonedPlaceholder = new Placeholder();
            var objectState = value.ObjectState;

            WpfControls.ObjectManipulator.CopyProperties(value, clonedPlaceholder);

            // Example: editing the placeholder with Id 7 gives the translated "Edit Placeholder"
            // text followed by ": 7".
            var title = $"{Translation.GetTranslation("Edit Placeholder")}: {value.Id}";

            // Opening up the placeholder detail
            var placeholderResult = offerDialogs.ShowPlaceholderDetail(value, TelerikTheme, title);

            //Revert editing
            if (placeholderResult == null || placeholderResult.Response != System.Windows.Forms.DialogResult.OK)
            {
                // On cancel or a null result, the saved properties are copied back and the old
                // ObjectState is restored, so an unchanged row is not sent by SaveData.
                WpfControls.ObjectManipulator.CopyProperties(clonedPlaceholder, value);
                value.ObjectState = objectState;
            }
        }
    }
}
