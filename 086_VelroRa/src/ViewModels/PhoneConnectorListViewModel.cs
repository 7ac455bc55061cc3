/*
 * Keeps an editable list of phone connectors, fetched in one call and tracked per row through
 * ObjectState. New rows come from a detail dialog marked Added, and existing rows are edited in
 * place through the same dialog. Edits stay local until SaveData sends each changed row to the
 * create, delete or update service call. OpenPhoneConnector snapshots a row before the dialog
 * edits it and restores the snapshot on cancel. As with the other list views, a search arriving
 * before loading finishes is stored and replayed after the load.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Caliburn.Micro;
using CommonDTO;
using Events;
using Microsoft.Extensions.Configuration;
using VelroRa.Interfaces;
using VelroRa.Interfaces.Services;
using Translations;
using Presentations = VelroRa.Presentations;
using WpfControls;
using WpfControls.Layout;
using WPFDialogs.Interfaces;
using CommonDTO.Extensions;

namespace VelroRa.ViewModels
{
    public class PhoneConnectorListViewModel : CommonListViewModel
    {
        private readonly IPhoneConnectorService service;
        private readonly IDialogHandler dialogHandler;
        private readonly IVelroRaDialog dialogs;
        private Presentations.PhoneConnector selectedPhoneConnector;
        /// <summary>
        /// Becomes true only after a successful load. HandleSearch checks it to decide whether to
        /// run the search or defer it.
        /// </summary>
        private bool isLoaded = false;
        /// <summary>
        /// Once set during a load, nothing in this class resets it, so every later successful load
        /// replays SearchText.
        /// </summary>
        private bool searchAfterLoad = false;
        private ObservableCollection<Presentations.PhoneConnector> phoneConnectors = new ObservableCollection<Presentations.PhoneConnector>();
        private List<Presentations.PhoneConnector> selectedPhoneConnectors = new List<Presentations.PhoneConnector>();

        public PhoneConnectorListViewModel(IConfiguration configuration, IEventAggregator eventAggregator, IPhoneConnectorService service, IDialogHandler dialogHandler, IVelroRaDialog dialogs)
            : base(configuration, eventAggregator)
        {
            this.service = service;
            this.dialogHandler = dialogHandler;
            this.dialogs = dialogs;
        }

        public ObservableCollection<Presentations.PhoneConnector> PhoneConnectors
        {
            get { return phoneConnectors; }
            set
            {
                if (phoneConnectors == value)
                    return;

                phoneConnectors = value;
                SetRowCountText();
                NotifyOfPropertyChange(() => PhoneConnectors);
            }
        }

        public List<Presentations.PhoneConnector> SelectedPhoneConnectors
        {
            get { return selectedPhoneConnectors; }
            set
            {
                if (selectedPhoneConnectors == value)
                    return;

                selectedPhoneConnectors = value;
                SetRowCountText();
                NotifyOfPropertyChange(() => SelectedPhoneConnectors);
            }
        }

        public Presentations.PhoneConnector SelectedPhoneConnector
        {
            get { return selectedPhoneConnector; }
            set
            {
                if (selectedPhoneConnector == value)
                    return;

                selectedPhoneConnector = value;
                EventAggregator.PublishOnCurrentThread(new SelectionChangedEvent(value, GetType()));
                NotifyOfPropertyChange(() => SelectedPhoneConnector);
            }
        }
        public override async Task LoadData()
        {
            try
            {
                // Cleared first so searches typed during the fetch are deferred. A failed load
                // leaves it false.
                isLoaded = false;
                ShowBusyIndicator = true;
                var response = await service.GetPhoneConnectors();
                if (!response.Success)
                {
                    dialogHandler.ShowErrors(Translation.GetTranslation("Load Customer Licenses"), response.Errors);
                    return;
                }

                // Marking every fetched row Unchanged gives SaveData a clean baseline, so only
                // later edits count as changes.
                response.Data.ForEach(license =>
                {
                    license.ObjectState = ObjectState.Unchanged;
                });

                // Replacing the whole collection goes through the setter, which refreshes the row
                // count text.
                PhoneConnectors = new ObservableCollection<Presentations.PhoneConnector>(response.Data);

                isLoaded = true;

                if (searchAfterLoad)
                {
                    HandleSearch(SearchText);
                }
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }
        /// <summary>
        /// Sends each non-Unchanged row to create, delete or update according to its state, and
        /// collects failures keyed by row Id. Returns true when nothing changed or every call
        /// succeeded.
        /// </summary>
        public override async Task<bool> SaveData()
        {
            try
            {
                // ToList takes a snapshot because the loop removes and adds rows in
                // PhoneConnectors. Enumerating the live collection while it changes would throw.
                var changedRows = PhoneConnectors.Where(x => x.ObjectState != ObjectState.Unchanged).ToList();

                // Returns before the busy indicator is turned on. The finally block still runs and
                // sets it false.
                if (changedRows.Count == 0)
                {
                    return true;
                }


                ShowBusyIndicator = true;
                var errors = new Dictionary<string, List<ErrorDTO>>();

                foreach (var row in changedRows)
                {
                    ResponseDTO<Presentations.PhoneConnector> response;
                    if (row.ObjectState == ObjectState.Added)
                    {
                        response = await service.CreatePhoneConnector(row);
                    }
                    else if (row.ObjectState == ObjectState.Deleted)
                    {
                        var deleted = await service.DeletePhoneConnector(row.Id);
                        // Delete returns a different response type, so it is converted into the
                        // shared shape. A successful delete carries no Data, so the row is only
                        // removed below.
                        response = deleted.Success ? new ResponseDTO<Presentations.PhoneConnector> { Success = true } : new ResponseDTO<Presentations.PhoneConnector>(deleted.Errors);
                    }
                    else
                    {
                        response = await service.UpdatePhoneConnector(row);
                    }

                    if (!response.Success)
                    {
                        // The Id is the dictionary key. Several failing new rows all have Id 0, so
                        // their errors are combined under that key.
                        var errorKey = $"{row.Id}";
                        errors.AddErrors(errorKey, response.Errors);
                    }
                    else
                    {
                        // The edited row is swapped for the service's returned copy marked Unchanged,
                        // which is appended at the end of the list.
                        PhoneConnectors.Remove(row);
                        if (response.Data != null)
                        {
                            response.Data.ObjectState = ObjectState.Unchanged;
                            PhoneConnectors.Add(response.Data);
                        }
                    }
                }

                // Failed rows keep their place and their ObjectState, so a later SaveData call
                // sends them again.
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
        /// A new connector starts with Id 0 and state Added. It is added to the list only when the
        /// dialog returns OK, and it is saved later by SaveData.
        /// </summary>
        public override void HandleNewEvent()
        {
            var phoneConnector = new Presentations.PhoneConnector()
            {
                Id = 0,
                ObjectState = ObjectState.Added
            };
            var dialogResult = dialogs.ShowPhoneConnectorDetail(phoneConnector, TelerikTheme, Translation.GetTranslation("New Phone Connector"));
            // A null result or anything other than OK drops the new row, and nothing is added.
            if (dialogResult == null || dialogResult.Response != System.Windows.Forms.DialogResult.OK) return;

            PhoneConnectors.Add(dialogResult.Data);
        }

        public void OpenPhoneConnector(Presentations.PhoneConnector value)
        {
            // The dialog edits the row directly, so its properties and state are copied first to
            // allow restoring them on cancel.
            var oldValue = new Presentations.PhoneConnector();
            var oldState = value.ObjectState;
            ObjectManipulator.CopyProperties(value, oldValue);
            var title = $"{Translation.GetTranslation("Edit Phone Connector")}: {value.Id}";
            var dialogResult = dialogs.ShowPhoneConnectorDetail(value, TelerikTheme, title);
            if (dialogResult == null || dialogResult.Response != System.Windows.Forms.DialogResult.OK)
            {
                // On cancel or a null result, the snapshot is copied back and ObjectState is set
                // explicitly, so an unsaved edit does not reach SaveData. On OK the edits stay on
                // the row.
                ObjectManipulator.CopyProperties(oldValue, value);
                value.ObjectState = oldState;
            }
        }
        
        public override void HandleSearch(string text)
        {
            // Before the first successful load, the text is only stored and LoadData replays it.
            if (!isLoaded)
            {
                searchAfterLoad = true;
                SearchText = text;
            }
            else
                base.HandleSearch(text);
        }
    }
}
