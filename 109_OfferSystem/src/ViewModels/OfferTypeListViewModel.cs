/*
 * Backs an editable grid of offer types. LoadData fetches them from the offer type service, and
 * edits are then made in place on the rows, with each row's ObjectState recording the kind of
 * change. SaveData later sends only the changed rows back, one at a time. New rows come from
 * HandleNewEvent and edits to existing rows from OpenOfferType, both through the offer type detail
 * dialog, so nothing reaches the service until SaveData runs. Load and save failures are shown
 * through the dialog handler, and changing the selected offer type publishes a
 * SelectionChangedEvent on the event aggregator.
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
    public class OfferTypeListViewModel : CommonListViewModel
    {
        readonly IOfferTypeService service = null;
        readonly IDialogHandler dialogHandler = null;
        readonly IOfferDialogs offerDialogs = null;

        OfferType selectedOfferType = null;

        /// <summary>
        /// Starts as an empty collection rather than null, so the grid and SaveData have something
        /// to work on before LoadData succeeds; a failed load leaves it as it is.
        /// </summary>
        ObservableCollection<OfferType> offerTypes = new ObservableCollection<OfferType>();
        List<OfferType> selectedOfferTypes = new List<OfferType>();

        public OfferTypeListViewModel(IConfiguration configuration,
            IEventAggregator eventAggregator,
            IOfferTypeService service,
            IDialogHandler dialogHandler,
            IOfferDialogs offerDialogs)
            : base(configuration, eventAggregator)
        {
            this.service = service;
            this.dialogHandler = dialogHandler;
            this.offerDialogs = offerDialogs;
        }

        //Collections
        public ObservableCollection<OfferType> OfferTypes
        {
            get
            {
                return offerTypes;
            }
            set
            {
                // Reference comparison: assigning the same instance does nothing. The row count is
                // refreshed only when the whole collection is replaced here, not when rows are
                // added to or removed from it.
                if (offerTypes == value)
                {
                    return;
                }

                offerTypes = value;
                SetRowCountText();
                NotifyOfPropertyChange(() => OfferTypes);
            }
        }

        public List<OfferType> SelectedOfferTypes
        {
            get
            {
                return selectedOfferTypes;
            }
            set
            {
                if (selectedOfferTypes == value)
                {
                    return;
                }

                selectedOfferTypes = value;
                SetRowCountText();
                NotifyOfPropertyChange(() => SelectedOfferTypes);
            }
        }

        //Selected Items
        public OfferType SelectedOfferType
        {
            get
            {
                return selectedOfferType;
            }
            set
            {
                if (selectedOfferType == value)
                {
                    return;
                }

                selectedOfferType = value;
                // The event carries the new value, which may be null, and the concrete view model
                // type, and it is published before the property change notification.
                EventAggregator.PublishOnCurrentThread(new SelectionChangedEvent(value, this.GetType()));
                NotifyOfPropertyChange(() => SelectedOfferType);
            }
        }

        public async override Task LoadData()
        {
            try
            {
                ShowBusyIndicator = true;

                var response = await service.GetOfferTypes();

                if (!response.Success)
                {
                    // Returning here leaves OfferTypes untouched, so the previously loaded rows
                    // stay in the grid; the finally block still clears the busy indicator.
                    dialogHandler.ShowErrors(Translation.GetTranslation("Load Offer Statuses"), response.Errors);
                    return;
                }

                // Setting the ObjectState so the UI looks better - When grouping the grid it shows new rows for now reason if we don't set the ObjectState
                response.Data
                    .ForEach(x => x.ObjectState = WpfControls.Layout.ObjectState.Unchanged);

                // Going through the setter replaces the instance, which refreshes the row count
                // and notifies the view.
                OfferTypes = new ObservableCollection<OfferType>(response.Data);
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
                // ToList takes a snapshot, so the loop can remove and add rows in OfferTypes
                // without breaking its own enumeration. For example, if five rows hold one Added
                // and one Deleted, only those two are sent.
                var changedRows = OfferTypes.Where(x => x.ObjectState != WpfControls.Layout.ObjectState.Unchanged).ToList();

                if (changedRows.Count == 0)
                {
                    // Having nothing to save counts as success; the busy indicator is never
                    // raised, though finally still sets it to false.
                    return true;
                }

                ShowBusyIndicator = true;

                var errors = new Dictionary<string, List<CommonDTO.ErrorDTO>>();

                // Each row is awaited before the next, and a failing row does not stop the others.
                foreach (var row in changedRows)
                {
                    ResponseDTO<OfferType> response;

                    if (row.ObjectState == WpfControls.Layout.ObjectState.Added)
                    {
                        response = await service.CreateOfferType(row);
                    }
                    else if (row.ObjectState == WpfControls.Layout.ObjectState.Deleted)
                    {
                        var deleted = await service.DeleteOfferType(row.Id);
                        // A delete returns no offer type, so success becomes a response without
                        // Data, and the success branch then only removes the row.
                        response = deleted.Success ? new ResponseDTO<OfferType>() { Success = true } : new ResponseDTO<OfferType>(deleted.Errors);
                    }
                    else
                    {
                        response = await service.UpdateOfferType(row);
                    }

                    // A failed row stays in OfferTypes with its ObjectState, so the next SaveData
                    // sends it again.
                    if (!response.Success)
                    {
                        // Keyed by "Id: Name"; new rows all have Id 0, so the errors of failing
                        // rows with the same id and name are combined.
                        var errorKey = $"{row.Id}: {row.Name}";
                        errors.AddErrors(errorKey, response.Errors);
                    }
                    else
                    {
                        // Remove the clicked row and add the new version
                        OfferTypes.Remove(row);

                        // The returned version of a created or updated row is marked Unchanged and
                        // appended, so the row moves to the end of the grid and the next save
                        // skips it.
                        if (response.Data != null)
                        {
                            response.Data.ObjectState = WpfControls.Layout.ObjectState.Unchanged;
                            OfferTypes.Add(response.Data);
                        }
                    }
                }

                if (errors.Count > 0)
                {
                    // Errors are shown together only after every row was tried; false means the
                    // save was incomplete, although rows that succeeded are already applied.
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
            // Id 0 with state Added sends this row to CreateOfferType on save.
            var newOfferType = new OfferType()
            {
                Id = 0,
                ObjectState = WpfControls.Layout.ObjectState.Added,
            };

            // Only an OK result with a non-null reply adds the dialog's returned Data; cancelling
            // discards the new row.
            var offerTypeResult = offerDialogs.ShowOfferTypeDetail(newOfferType, TelerikTheme, Translation.GetTranslation("New Type Status"));

            if (offerTypeResult == null || offerTypeResult.Response != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }

            OfferTypes.Add(offerTypeResult.Data);
        }

        public void OpenOfferType(OfferType value)
        {
            // Snapshot of the row taken before the dialog edits it in place, used to roll back if
            // the user does not confirm.
            var clonedOfferType = new OfferType();
            var objectState = value.ObjectState;

            WpfControls.ObjectManipulator.CopyProperties(value, clonedOfferType);

            var title = $"{Translation.GetTranslation("Edit Offer Type")}: {value.Id}";

            // Opening up the offer type detail
            var offerTypeResult = offerDialogs.ShowOfferTypeDetail(value, TelerikTheme, title);

            //Revert editing
            if (offerTypeResult == null || offerTypeResult.Response != System.Windows.Forms.DialogResult.OK)
            {
                // Copying the snapshot back and then restoring ObjectState returns the row to its
                // values and state from before the dialog; on OK the edits stay and SaveData picks
                // them up while the row's state is not Unchanged.
                WpfControls.ObjectManipulator.CopyProperties(clonedOfferType, value);
                value.ObjectState = objectState;
            }
        }
    }
}
