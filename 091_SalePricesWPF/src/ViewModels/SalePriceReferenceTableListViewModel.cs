/*
 * Lists sale price reference tables and keeps new rows and edits in memory, tracked by each row's
 * ObjectState, until SaveData sends them to the service. LoadData replaces the whole collection
 * with the service's rows, each marked Unchanged. HandleNewEvent and OpenSalePriceReferenceTable
 * both go through a detail dialog; OpenSalePriceReferenceTable restores the row from a backup on
 * cancel. HandleSearch holds back searches until a load has placed the rows, and LoadData replays
 * them then.
 */
using ApiClients.IdentityAPI;
using Caliburn.Micro;
using CommonDTO;
using Events;
using Microsoft.Extensions.Configuration;
using SalePricesWPF.Interfaces;
using SalePricesWPF.Interfaces.Services;
using SalePricesWPF.Presentations;
using SalesPricesSystem.Contracts.DTOs;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Translations;
using WpfControls;
using WpfControls.Interfaces;
using WpfControls.Layout;
using WPFDialogs;
using DialogResults = WPFDialogs.DialogResults;
using WPFDialogs.Interfaces;
using CommonDTO.Extensions;

namespace SalePricesWPF.ViewModels
{
    public class SalePriceReferenceTableListViewModel: CommonListViewModel
    {
        private readonly ISalePriceReferenceTableService service;
        private readonly IDialogHandler dialogHandler;
        private readonly ISalePriceDialog dialog;

        /// <summary>
        /// False during each LoadData and after a failed one. While it is false, searches are only
        /// stored.
        /// </summary>
        private bool isLoaded;
        /// <summary>
        /// Set when a search was deferred, so LoadData knows to replay SearchText.
        /// </summary>
        private bool searchAfterLoad;

        private ObservableCollection<SalePriceReferenceTable> salePriceReferenceTables = new ObservableCollection<SalePriceReferenceTable>();
        public ObservableCollection<SalePriceReferenceTable> SalePriceReferenceTables
        {
            get { return salePriceReferenceTables; }
            set
            {
                // Assigning the same collection instance again skips the count refresh and the
                // notice.
                if (salePriceReferenceTables == value)
                    return;

                salePriceReferenceTables = value;
                // Counts follow only replacement of the collection, not Add or Remove on it.
                SetRowCountText();
                NotifyOfPropertyChange(() => SalePriceReferenceTables);
            }
        }

        private List<SalePriceReferenceTable> selectedSalePriceReferenceTables = new List<SalePriceReferenceTable>();
        public List<SalePriceReferenceTable> SelectedSalePriceReferenceTables
        {
            get { return selectedSalePriceReferenceTables; }
            set
            {
                if (selectedSalePriceReferenceTables == value)
                    return;

                selectedSalePriceReferenceTables = value;
                SetRowCountText();
                NotifyOfPropertyChange(() => SelectedSalePriceReferenceTables);
            }
        }


        private SalePriceReferenceTable selectedSalePriceReferenceTable;
        public SalePriceReferenceTable SelectedSalePriceReferenceTable
        {
            get { return selectedSalePriceReferenceTable; }
            set
            {
                if (selectedSalePriceReferenceTable == value)
                    return;

                selectedSalePriceReferenceTable = value;
                // Each real change is published with the new row, which may be null, tagged with
                // this view model's type.
                EventAggregator.PublishOnCurrentThread(new SelectionChangedEvent(value, GetType()));
                NotifyOfPropertyChange(() => SelectedSalePriceReferenceTable);
            }
        }

        public SalePriceReferenceTableListViewModel(IConfiguration configuration,
                                        IEventAggregator eventAggregator,
                                        ISalePriceReferenceTableService service,
                                        IDialogHandler dialogHandler,
                                        ISalePriceDialog dialog) : base(configuration, eventAggregator)
        {
            this.service = service;
            this.dialogHandler = dialogHandler;
            this.dialog = dialog;
        }

        #region Base Implementations
        public async override Task LoadData()
        {
            try
            {
                // The list is marked unloaded before the await, so searches arriving meanwhile are
                // deferred.
                isLoaded = false;
                ShowBusyIndicator = true;

                ResponseDTO<List<SalePriceReferenceTable>> salePriceReferenceTablesReponse = await service.GetSalePriceReferenceTables();
                if (!salePriceReferenceTablesReponse.Success)
                {
                    dialogHandler.ShowErrors(Translation.GetTranslation("Load Sale Price References"), salePriceReferenceTablesReponse.Errors);
                    // Returns with isLoaded still false and the earlier rows still shown. The
                    // finally block hides the busy indicator.
                    return;
                }

                salePriceReferenceTablesReponse.Data.ForEach(x =>
                {
                    // Loaded rows start as Unchanged, so SaveData sends none of them until they
                    // change.
                    x.ObjectState = ObjectState.Unchanged;
                });

                SalePriceReferenceTables =
                    new ObservableCollection<SalePriceReferenceTable>(salePriceReferenceTablesReponse.Data);

                isLoaded = true;
                if (searchAfterLoad)
                    HandleSearch(SearchText);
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
                // Any row that is not Unchanged is Added, Deleted or edited, and is sent to the
                // service.
                List<SalePriceReferenceTable> modifiedRows = SalePriceReferenceTables.Where(x => x.ObjectState != ObjectState.Unchanged).ToList();

                // With no pending rows, this succeeds at once without calling the service.
                if (modifiedRows.Count == 0)
                {
                    return true;
                }

                ShowBusyIndicator = true;

                Dictionary<string, List<ErrorDTO>> errors = new Dictionary<string, List<ErrorDTO>>();

                // Loops over a copy, since the bound collection is changed inside the loop. Each
                // row is awaited in turn, and one failure does not stop the rest.
                foreach (SalePriceReferenceTable row in modifiedRows)
                {
                    ResponseDTO<SalePriceReferenceTable> response;

                    if (row.ObjectState == ObjectState.Added)
                    {
                        response = await service.CreateSalePriceReferenceTable(row);
                    }
                    else if (row.ObjectState == ObjectState.Deleted)
                    {
                        ResponseDTO responseDelete = await service.DeleteSalePriceReferenceTable(row.Id);
                        // Delete returns no row, so its result is wrapped into a typed response
                        // with null Data, and a successful delete only removes the row.
                        response = responseDelete.Success ? new ResponseDTO<SalePriceReferenceTable>() { Success = true }
                            : new ResponseDTO<SalePriceReferenceTable>(responseDelete.Errors);
                    }
                    else
                    {
                        // Any row that is neither Added nor Deleted is sent as an update.
                        response = await service.UpdateSalePriceReferenceTable(row);
                    }

                    if (!response.Success)
                    {
                        // Keyed by Id, so several failing new rows, which all have Id 0, have
                        // their errors combined.
                        string errorKey = string.Format("{0}", row.Id);
                        // A failed row keeps its state and place in the list, so the next save
                        // retries it.
                        errors.AddErrors(errorKey, response.Errors);
                    }
                    else
                    {

                        // The service's returned row replaces the local one at the end of the
                        // collection, marked Unchanged.
                        SalePriceReferenceTables.Remove(row);

                        if (response.Data is not null)
                        {
                            response.Data.ObjectState = ObjectState.Unchanged;
                            SalePriceReferenceTables.Add(response.Data);
                        }
                    }
                }

                if (errors.Count > 0)
                {
                    // Errors from all rows are shown together after the loop, and false reports
                    // that the save did not fully succeed.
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

        public override void HandleNewEvent()
        {
            // Id 0 with Added makes SaveData send this row as a create.
            SalePriceReferenceTable salePriceReferenceTable = new() { Id = 0, ObjectState = ObjectState.Added };
            DialogResults.DialogResult<SalePriceReferenceTable> response = dialog.ShowSalePriceReferenceTableDetail(salePriceReferenceTable, TelerikTheme, Translation.GetTranslation("New Sale Price Reference"));
            // Cancel, a null result or any answer other than OK discards the new row.
            if (response is null || response.Response != System.Windows.Forms.DialogResult.OK)
                return;

            // The row the dialog returned is added as it is and stays Added until a save.
            SalePriceReferenceTables.Add(response.Data);
        }

        public void OpenSalePriceReferenceTable(SalePriceReferenceTable value)
        {
            // The dialog is given the row itself, so its data and ObjectState are saved first to
            // allow a rollback.
            SalePriceReferenceTableDTO backupDTO = new();
            ObjectState previousState = value.ObjectState;
            ObjectManipulator.CopyProperties(value.Data, backupDTO);

            // The title shows the row's TableDisplayName as it was before editing.
            string title = Translation.GetTranslation("Edit Sale Price Reference")
                + ": " + value.TableDisplayName;

            DialogResults.DialogResult<SalePriceReferenceTable>  response = dialog.ShowSalePriceReferenceTableDetail(value,
                                                                                                                            TelerikTheme,
                                                                                                                            title);

            if (response is null || response.Response != System.Windows.Forms.DialogResult.OK)
            {
                // On cancel the backed-up fields are copied onto the same row, and its earlier
                // state is restored. For example, an untouched Unchanged row stays Unchanged, so
                // it is not sent on save.
                ObjectManipulator.CopyProperties(new SalePriceReferenceTable(backupDTO), value);
                value.ObjectState = previousState;
            }
        }

        public override void HandleSearch(string text)
        {
            // Before loading finishes, the text is only stored, and LoadData runs the search
            // afterwards.
            if (!isLoaded)
            {
                searchAfterLoad = true;
                SearchText = text;
                return;
            }
            base.HandleSearch(text);
        }

        public override void SetRowCountText()
        {
            // ActiveCountText counts the selected rows, and RowCountText counts all rows in the
            // list.
            ActiveCountText = SelectedSalePriceReferenceTables.Count.ToString();
            RowCountText = SalePriceReferenceTables.Count.ToString();
        }
        #endregion
    }
}
