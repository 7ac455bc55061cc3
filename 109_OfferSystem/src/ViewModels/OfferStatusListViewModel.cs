/*
 * Backs an editable list of offer statuses. LoadData fetches all statuses and marks them
 * Unchanged. HandleNewEvent and OpenOfferStatus edit rows through a detail dialog and leave them
 * in the collection with an ObjectState. SaveData then sends each changed row to the service
 * according to that state: Added rows are created, Deleted rows are deleted and all others are
 * updated. Each successful row is replaced by the server's copy, while failed rows stay in the
 * list and are reported together in one dialog.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using CommonDTO;
using Events;
using Microsoft.Extensions.Configuration;
using OfferSystem.Interfaces;
using OfferSystem.Interfaces.Services;
using OfferSystem.Presentations;
using Translations;
using WPFDialogs.Interfaces;
using WpfControls;
using WpfControls.Layout;
using Caliburn.Micro;
using CommonDTO.Extensions;

namespace OfferSystem.ViewModels
{
    public class OfferStatusListViewModel : CommonListViewModel
    {
        private readonly IOfferStatusService service;
        private readonly IDialogHandler dialogHandler;
        private readonly IOfferDialogs offerDialogs;

        /// <summary>
        /// LoadData replaces this collection as a whole, which goes through the setter and
        /// refreshes the row count text.
        /// </summary>
        private ObservableCollection<OfferStatus> offerStatuses = new ObservableCollection<OfferStatus>();
        private OfferStatus selectedOfferStatus;
        private List<OfferStatus> selectedOfferStatuses = new List<OfferStatus>();

        public OfferStatusListViewModel(IConfiguration configuration,
            IEventAggregator eventAggregator,
            IOfferStatusService service,
            IDialogHandler dialogHandler,
            IOfferDialogs offerDialogs)
            : base(configuration, eventAggregator)
        {

            this.service = service;
            this.dialogHandler = dialogHandler;
            this.offerDialogs = offerDialogs;

        }


        public ObservableCollection<OfferStatus> OfferStatuses
        {
            get { return offerStatuses; }
            set { if (offerStatuses == value) { return; } offerStatuses = value; SetRowCountText(); NotifyOfPropertyChange(() => OfferStatuses); }
        }

        public List<OfferStatus> SelectedOfferStatuses
        {
            get { return selectedOfferStatuses; }
            set { if (selectedOfferStatuses == value) { return; } selectedOfferStatuses = value; SetRowCountText(); NotifyOfPropertyChange(() => SelectedOfferStatuses); }
        }

        public OfferStatus SelectedOfferStatus
        {
            get { return selectedOfferStatus; }
            set
            {
                if (selectedOfferStatus == value) { return; }
                selectedOfferStatus = value;
                // The event carries the new selection, which may be null, and this view model's
                // type, so listeners can tell which list changed.
                base.EventAggregator.PublishOnCurrentThread(new SelectionChangedEvent(value, GetType()));
                NotifyOfPropertyChange(() => SelectedOfferStatus);
            }
        }

        public async override Task LoadData()
        {
            try
            {
                ShowBusyIndicator = true;

                ResponseDTO<List<OfferStatus>> response = await service.GetOfferStatuses();

                if (!response.Success)
                {
                    // On failure OfferStatuses keeps its previous rows.
                    dialogHandler.ShowErrors(Translation.GetTranslation("Load Offer Statuses"), response.Errors);
                }
                else
                {
                    // Loaded rows start Unchanged, so SaveData skips them until they are added,
                    // edited or marked Deleted.
                    response.Data.ForEach(x => x.ObjectState = ObjectState.Unchanged);
                    OfferStatuses = new ObservableCollection<OfferStatus>(response.Data);
                }
            }
            finally
            {
                ShowBusyIndicator = false;

            }
        }

        public async override Task<bool> SaveData()
        {

            try
            {
                // Any state other than Unchanged counts as a change.
                var changedRows = OfferStatuses.Where(x => x.ObjectState != ObjectState.Unchanged).ToList();

                if (changedRows.Count == 0)
                {
                    // Returns before the busy indicator is set, so an empty save shows no
                    // indicator at all.
                    return true;
                }

                ShowBusyIndicator = true;

                Dictionary<string, List<ErrorDTO>> errors = new Dictionary<string, List<ErrorDTO>>();

                foreach (OfferStatus row in changedRows)
                {
                    ResponseDTO<OfferStatus> response = null;
                    if (row.ObjectState == ObjectState.Added)
                    {
                        response = await service.CreateOfferStatus(row);
                    }
                    else if (row.ObjectState == ObjectState.Deleted)
                    {
                        var deleted = await service.DeleteOfferStatus(row.Id);
                        // The delete call returns no OfferStatus, so its result is rewrapped as a
                        // ResponseDTO<OfferStatus>. On success no Data is assigned; on failure the
                        // wrapper carries the delete errors.
                        response = deleted.Success ? new ResponseDTO<OfferStatus>() { Success = true } : new ResponseDTO<OfferStatus>(deleted.Errors);
                    }
                    else
                    {
                        // Every state other than Added and Deleted goes to update.
                        response = await service.UpdateOfferStatus(row);
                    }

                    if (!response.Success)
                    {
                        // Key combines id and name, because every new row has id 0 and id alone
                        // could repeat; failures with the same id and name are still combined
                        // under one key.
                        string errorKey = string.Format("{0}: {1}", row.Id, row.Name);
                        errors.AddErrors(errorKey, response.Errors);
                    }
                    else
                    {
                        // changedRows is a separate list, so removing here is safe during the
                        // loop. The old row is dropped, and a returned row is appended at the end
                        // marked Unchanged. A delete assigns no Data, so a deleted row simply
                        // leaves the list.
                        OfferStatuses.Remove(row);

                        if (response.Data != null)
                        {
                            response.Data.ObjectState = ObjectState.Unchanged;
                            OfferStatuses.Add(response.Data);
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
        /// Id 0 with state Added makes SaveData call CreateOfferStatus for this row.
        /// </summary>
        public override void HandleNewEvent()
        {
            // On OK the row added to the list is response.Data, not this local object.
            OfferStatus offerStatus = new OfferStatus()
            {
                Id = 0,
                ObjectState = ObjectState.Added,               
            };

            var response = offerDialogs.ShowOfferStatusDetail(offerStatus, TelerikTheme, Translation.GetTranslation("New Offer Status"));

            // A null response, or any result other than OK, discards the new row without touching
            // the list.
            if (response == null || response.Response != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }

            OfferStatuses.Add(response.Data);
        }


        public void OpenOfferStatus(OfferStatus value)
        {
            // Snapshot of the row's properties and state, taken because the dialog edits value in
            // place.
            OfferStatus backuped = new OfferStatus();
            ObjectState backupState = value.ObjectState;

            ObjectManipulator.CopyProperties(value, backuped);

            string caption = string.Format("{0}: {1}", Translation.GetTranslation("Edit Offer Status"), value.Id);
            var response = offerDialogs.ShowOfferStatusDetail(value, TelerikTheme, caption);

            if (response == null || response.Response != System.Windows.Forms.DialogResult.OK)
            {
                // A cancelled edit copies the snapshot back and restores ObjectState explicitly,
                // so the row's save action stays as it was before the dialog. On OK the edited row
                // stays in the list as the dialog left it.
                ObjectManipulator.CopyProperties(backuped, value);
                value.ObjectState = backupState;
            }
        }
    }
}
