/*
 * Lists sale price reference functions and keeps new rows and edits in memory, tracked by each
 * row's ObjectState, until SaveData sends every pending row as a create, delete or update.
 * LoadData fetches identity functions, reference tables and then the rows, and fills each row's
 * display names from the first two lists. MapRow and the two change handlers repeat that name
 * lookup whenever a row's ids may have changed. New and edited rows go through a detail dialog
 * that also gets both lookup lists. A search asked for before loading finishes is stored and run
 * once LoadData has placed the rows.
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
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Controls;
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
    /// <summary>
    /// Functions and SalePriceReferenceTables serve two roles: they are the lookup sources for the
    /// names shown on each row, and they are the choice lists passed to the detail dialog.
    /// </summary>
    public class SalePriceReferenceFunctionListViewModel: CommonListViewModel
    {
        private readonly ISalePriceReferenceFunctionService service;
        private readonly IDialogHandler dialogHandler;
        private readonly ISalePriceDialog dialog;
        private readonly IRoleClient roleClient;
        private readonly ISalePriceReferenceTableService referenceTableService;

        /// <summary>
        /// False from the start of each LoadData until the rows are in place, and it stays false if
        /// loading the rows fails. While it is false, HandleSearch only records the text.
        /// </summary>
        private bool isLoaded;
        /// <summary>
        /// Set by HandleSearch when a search arrives before loading is done. LoadData checks it and
        /// replays SearchText.
        /// </summary>
        private bool searchAfterLoad;

        private ObservableCollection<SalePriceReferenceFunction> salePriceReferenceFunctions = new ObservableCollection<SalePriceReferenceFunction>();
        public ObservableCollection<SalePriceReferenceFunction> SalePriceReferenceFunctions
        {
            get { return salePriceReferenceFunctions; }
            set
            {
                // Assigning the same collection instance again does nothing, so the counts and the
                // change notice fire only on a real swap.
                if (salePriceReferenceFunctions == value)
                    return;

                salePriceReferenceFunctions = value;
                // Counts are refreshed here only when the collection is replaced. Add and Remove
                // on the current collection do not pass through this setter.
                SetRowCountText();
                NotifyOfPropertyChange(() => SalePriceReferenceFunctions);
            }
        }

        private List<SalePriceReferenceFunction> selectedSalePriceReferenceFunctions = new List<SalePriceReferenceFunction>();
        public List<SalePriceReferenceFunction> SelectedSalePriceReferenceFunctions
        {
            get { return selectedSalePriceReferenceFunctions; }
            set
            {
                if (selectedSalePriceReferenceFunctions == value)
                    return;

                selectedSalePriceReferenceFunctions = value;
                SetRowCountText();
                NotifyOfPropertyChange(() => SelectedSalePriceReferenceFunctions);
            }
        }

        private SalePriceReferenceFunction selectedSalePriceReferenceFunction;
        public SalePriceReferenceFunction SelectedSalePriceReferenceFunction
        {
            get { return selectedSalePriceReferenceFunction; }
            set
            {
                // Assigning the same row again publishes nothing.
                if (selectedSalePriceReferenceFunction == value)
                    return;

                selectedSalePriceReferenceFunction = value;
                // Each real change is broadcast with the new row, which may be null, tagged with
                // this view model's type.
                EventAggregator.PublishOnCurrentThread(new SelectionChangedEvent(value, GetType()));
                NotifyOfPropertyChange(() => SelectedSalePriceReferenceFunction);
            }
        }

        private List<SalePriceReferenceTable> salePriceReferenceTables = new List<SalePriceReferenceTable>();
        public List<SalePriceReferenceTable> SalePriceReferenceTables
        {
            get { return salePriceReferenceTables; }
            set
            {
                if (salePriceReferenceTables == value)
                    return;

                salePriceReferenceTables = value;
                NotifyOfPropertyChange(() => SalePriceReferenceTables);
            }
        }

        private List<IdentityService.DTO.Function> functions = new List<IdentityService.DTO.Function>();
        public List<IdentityService.DTO.Function> Functions
        {
            get { return functions; }
            set
            {
                if (functions == value)
                    return;

                functions = value;
                NotifyOfPropertyChange(() => Functions);
            }
        }

        public SalePriceReferenceFunctionListViewModel(IConfiguration configuration,
                                        IEventAggregator eventAggregator,
                                        ISalePriceReferenceFunctionService service,
                                        IDialogHandler dialogHandler,
                                        ISalePriceDialog dialog,
                                        IRoleClient roleClient,
                                        ISalePriceReferenceTableService referenceTableService) : base(configuration, eventAggregator)
        {
            this.service = service;
            this.dialogHandler = dialogHandler;
            this.dialog = dialog;
            this.roleClient = roleClient;
            this.referenceTableService = referenceTableService;
        }

        #region Base Implementations
        public async override Task LoadData()
        {
            try
            {
                // The list is marked unloaded first, so searches that arrive during the awaits
                // below are deferred.
                isLoaded = false;
                ShowBusyIndicator = true;

                // Functions is taken as returned, with no success check. Both lookup lists are
                // fetched before the rows because the rows' names are resolved from them.
                Functions = await roleClient.GetFunctions();

                ResponseDTO<List<SalePriceReferenceTable>> referenceTablesResponse = await referenceTableService.GetSalePriceReferenceTables();
                // On failure the tables keep their earlier value, which is empty on a first load,
                // and loading goes on. Rows then get a null ReferenceName.
                if (referenceTablesResponse.Success)
                    SalePriceReferenceTables = referenceTablesResponse.Data;

                ResponseDTO<List<SalePriceReferenceFunction>> salePriceReferenceFunctionsReponse = await service.GetSalePriceReferenceFunctions();
                if (!salePriceReferenceFunctionsReponse.Success)
                {
                    dialogHandler.ShowErrors(Translation.GetTranslation("Load Sale Price References Functions"), salePriceReferenceFunctionsReponse.Errors);
                    // Returns with isLoaded still false, so the old rows stay shown and later
                    // searches keep being deferred. The finally block still hides the busy
                    // indicator.
                    return;
                }

                salePriceReferenceFunctionsReponse.Data.ForEach(reference =>
                {
                    // Takes the first match by id, or null when there is none. For example, a row
                    // with IdentityFunction 5 and no function with ID 5 gets a null
                    // IdentityFunctionName.
                    reference.IdentityFunctionName = Functions.Where(x => x.ID == reference.IdentityFunction).FirstOrDefault()?.Name;
                    reference.ReferenceName = SalePriceReferenceTables.Where(x => x.Id == reference.ReferenceId).FirstOrDefault()?.TableName;
                    // Loaded rows are marked Unchanged so SaveData does not resend them.
                    reference.ObjectState = ObjectState.Unchanged;
                });

                SalePriceReferenceFunctions =
                    new ObservableCollection<SalePriceReferenceFunction>(salePriceReferenceFunctionsReponse.Data);

                isLoaded = true;
                // Replays a search that was asked for during loading, now that isLoaded is true.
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
                // Every row not Unchanged is pending: Added, Deleted or edited. Rows loaded or
                // saved successfully are always reset to Unchanged, so they are never resent.
                List<SalePriceReferenceFunction> modifiedRows = SalePriceReferenceFunctions.Where(x => x.ObjectState != ObjectState.Unchanged).ToList();

                // With nothing pending, this reports success without calling the service or
                // showing the busy indicator.
                if (modifiedRows.Count == 0)
                {
                    return true;
                }

                ShowBusyIndicator = true;

                Dictionary<string, List<ErrorDTO>> errors = new Dictionary<string, List<ErrorDTO>>();

                // modifiedRows is a separate list, so removing and adding rows in the bound
                // collection inside this loop is allowed. Rows are sent one at a time in order,
                // and a failure does not stop the rows after it.
                foreach (SalePriceReferenceFunction row in modifiedRows)
                {
                    ResponseDTO<SalePriceReferenceFunction> response;

                    if (row.ObjectState == ObjectState.Added)
                    {
                        response = await service.CreateSalePriceReferenceFunction(row);
                    }
                    else if (row.ObjectState == ObjectState.Deleted)
                    {
                        ResponseDTO responseDelete = await service.DeleteSalePriceReferenceFunction(row.Id);
                        // Delete returns no row, so its result is wrapped into a typed response
                        // with null Data. On success the row is then only removed.
                        response = responseDelete.Success ? new ResponseDTO<SalePriceReferenceFunction>() { Success = true }
                                                        : new ResponseDTO<SalePriceReferenceFunction>(responseDelete.Errors);
                    }
                    else
                    {
                        // Any row that is neither Added nor Deleted is sent as an update.
                        response = await service.UpdateSalePriceReferenceFunction(row);
                    }

                    if (!response.Success)
                    {
                        // Errors are keyed by row Id. New rows all have Id 0, so the errors of
                        // failing new rows in one save are combined under that key.
                        string errorKey = string.Format("{0}", row.Id);
                        // Failed rows keep their state and stay in the list, so the next save
                        // tries them again.
                        errors.AddErrors(errorKey, response.Errors);
                    }
                    else
                    {
                        // The local row is replaced by the one the service returns, with its names
                        // resolved again and its state reset. The replacement goes to the end of
                        // the collection, so row order can change after a save.
                        SalePriceReferenceFunctions.Remove(row);

                        if (response.Data is not null)
                        {
                            response.Data.IdentityFunctionName = Functions.Where(x => x.ID == response.Data.IdentityFunction).FirstOrDefault()?.Name;
                            response.Data.ReferenceName = SalePriceReferenceTables.Where(x => x.Id == response.Data.ReferenceId).FirstOrDefault()?.TableName;
                            response.Data.ObjectState = ObjectState.Unchanged;
                            SalePriceReferenceFunctions.Add(response.Data);
                        }
                    }
                }

                if (errors.Count > 0)
                {
                    // All collected errors are shown together once every row has been tried, and
                    // false reports that the save did not fully succeed.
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
            // Id 0 with Added makes SaveData create this row. The same Id 0 is also the key under
            // which errors of several new rows are grouped.
            SalePriceReferenceFunction salePriceReferenceFunction = new() { Id = 0, ObjectState = ObjectState.Added };
            DialogResults.DialogResult<SalePriceReferenceFunction> response = dialog.ShowSalePriceReferenceFunctionDetail(salePriceReferenceFunction, SalePriceReferenceTables, Functions, TelerikTheme, Translation.GetTranslation("New Sale Price Reference Function"));
            // A null result, or any answer other than OK, discards the new row.
            if (response is null || response.Response != System.Windows.Forms.DialogResult.OK)
                return;

            // Names are resolved on the row the dialog returned, which is the row added to the
            // list.
            response.Data.IdentityFunctionName = Functions.Where(x => x.ID == response.Data.IdentityFunction).FirstOrDefault()?.Name;
            response.Data.ReferenceName = SalePriceReferenceTables.Where(x => x.Id == response.Data.ReferenceId).FirstOrDefault()?.TableName;

            SalePriceReferenceFunctions.Add(response.Data);
        }

        public void OpenSalePriceReferenceFunction(SalePriceReferenceFunction value)
        {
            // The dialog is given the row itself, so its data and ObjectState are saved first. On
            // cancel they are copied back onto the same row.
            SalePriceReferenceFunctionDTO backupDTO = new();
            ObjectState previousState = value.ObjectState;
            ObjectManipulator.CopyProperties(value.Data, backupDTO);

            string title = $"{Translation.GetTranslation("Edit Sale Price Reference Function")}: {value.Id}";

            DialogResults.DialogResult<SalePriceReferenceFunction>  response = dialog.ShowSalePriceReferenceFunctionDetail(value,
                                                                                                                            SalePriceReferenceTables,
                                                                                                                            Functions,
                                                                                                                            TelerikTheme,
                                                                                                                            title);

            if (response is null || response.Response != System.Windows.Forms.DialogResult.OK)
            {
                // Restores the fields from the backup, then resolves names for the restored ids
                // and puts back the earlier state. For example, an Added row stays Added.
                ObjectManipulator.CopyProperties(new SalePriceReferenceFunction(backupDTO), value);
                MapRow(value);
                value.ObjectState = previousState;
            }
            else
            {
                // On OK only the display names are refreshed from the returned row's ids.
                MapRow(response.Data);
            }
        }

        /// <summary>
        /// Uses the same first-match-or-null lookup as LoadData, applied to a single row.
        /// </summary>
        private void MapRow(SalePriceReferenceFunction row)
        {
            row.IdentityFunctionName = Functions.Where(x => x.ID == row.IdentityFunction).FirstOrDefault()?.Name;
            row.ReferenceName = SalePriceReferenceTables.Where(x => x.Id == row.ReferenceId).FirstOrDefault()?.TableName;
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

        internal void ReferenceChanged(object sender, SelectionChangedEventArgs e)
        {
            // Refreshes the selected row's reference name after its reference choice changes. With
            // no selected row there is nothing to update.
            if (SelectedSalePriceReferenceFunction is null)
                return;

            SelectedSalePriceReferenceFunction.ReferenceName = SalePriceReferenceTables.Where(x => x.Id == SelectedSalePriceReferenceFunction.ReferenceId).FirstOrDefault()?.TableName;
        }

        internal void IdentityFunctionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Same as ReferenceChanged, applied to the identity function name.
            if (SelectedSalePriceReferenceFunction is null)
                return;
            SelectedSalePriceReferenceFunction.IdentityFunctionName = Functions.Where(x => x.ID == SelectedSalePriceReferenceFunction.IdentityFunction).FirstOrDefault()?.Name;
        }

        public override void SetRowCountText()
        {
            // ActiveCountText counts the selected rows, and RowCountText counts all rows in the
            // list.
            ActiveCountText = SelectedSalePriceReferenceFunctions.Count.ToString();
            RowCountText = SalePriceReferenceFunctions.Count.ToString();
        }
        #endregion
    }
}
