/*
 * Drives a list screen of set variables for the current company, keeping every row's edit state
 * locally and pushing changes to the set-variable API. LoadData fetches DTOs, maps them to models
 * and marks them Unchanged. The edit handlers then mark rows Modified, and new rows start as
 * Added. SaveData sends Modified rows, then Added rows, one call each, shows any failures grouped
 * by name and reloads only when nothing failed. Deletion marks rows Deleted and drops each from
 * the list only after the API accepts it, so ObjectState is the contract between the edit handlers
 * and the save and delete passes.
 */
using ApiClients.SetVariableServiceAPI;
using AutoMapper;
using CommonDTO;
using Microsoft.Extensions.Configuration;
using SetVariables.Interfaces;
using SetVariables.Presentations;
using SetVariablesService.Contracts.DTOs;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Caliburn.Micro;
using WPFDialogs.Interfaces;
using WPFDialogs.Presentation;
using Translations;
using WPFDialogs;
using WpfControls.Layout;
using WpfControls;
using CommonDTO.Extensions;
using ObjectState = WpfControls.Layout.ObjectState;

namespace SetVariables.ViewModels
{
    public class SetVariableListViewModel : CommonListViewModel
    {
        #region Properties
        ObservableCollection<SetVariableModel> setVariables = new ObservableCollection<SetVariableModel>();
        public ObservableCollection<SetVariableModel> SetVariables
        {
            get { return setVariables; }
            set
            {
                // Uses a reference comparison, so LoadData assigning a fresh collection always
                // raises the change notification.
                if (setVariables != value)
                {
                    setVariables = value;
                    NotifyOfPropertyChange(() => SetVariables);
                }
            }
        }

        List<SetVariableModel> selectedSetVariables;
        public List<SetVariableModel> SelectedSetVariables
        {
            get { return selectedSetVariables; }
            set
            {
                // Assigning the same list instance is ignored, so the row count text only
                // refreshes when a new list is assigned.
                if (selectedSetVariables != value)
                {
                    selectedSetVariables = value;
                    SetRowCountText();
                    NotifyOfPropertyChange(() => SelectedSetVariables);
                }
            }
        }

        string loadingText;
        public string LoadingText
        {
            get { return loadingText; }
            set
            {
                if (loadingText == value)
                    return;

                loadingText = value;
                NotifyOfPropertyChange(() => LoadingText);
            }
        }

        #endregion

        private readonly ISetVariableAPIClient setVariableAPI;
        private readonly IDialogHandler dialogHandler;
        private readonly IMapper mapper;
        private readonly ISetVariableDialog setVariableDialog;

        public SetVariableListViewModel(IConfiguration configuration, IEventAggregator eventAggregator, ISetVariableAPIClient setVariableAPI, IDialogHandler dialogHandler, ISetVariableDialog setVariableDialog, IMapper mapper)
            : base(configuration, eventAggregator)
        {
            this.mapper = mapper;
            this.setVariableAPI = setVariableAPI;
            this.dialogHandler = dialogHandler;
            this.setVariableDialog = setVariableDialog;
        }

        public override async Task LoadData()
        {
            ShowBusyIndicator = true;

            // Reloading discards every pending local state, because each fetched row is reset to
            // Unchanged before the collection is replaced.
            var response = await setVariableAPI.GetSetVariables(CompanyId);
            var content = mapper.Map<List<SetVariableModel>>(response.Data);

            content.ForEach(x => x.ObjectState = ObjectState.Unchanged);
            SetVariables = new ObservableCollection<SetVariableModel>(content);
            ShowBusyIndicator = false;
        }

        public override async Task<bool> SaveData()
        {
            try
            {
                LoadingText = Translation.GetTranslation("Saving") + "...";
                ShowBusyIndicator = true;

                // Updates run before creates, and both passes finish before any failures are
                // shown, so one failing row does not stop the others.
                var error = await UpdateRows();
                var cresponse = await CreateRows();
                error.AddRange(cresponse);

                // On failure the view is not reloaded: rows keep their Modified or Added state, so
                // the next save sends them again, including rows that already succeeded in this
                // pass.
                if (error.Any())
                {
                    Dictionary<string, List<Error>> errors = new Dictionary<string, List<Error>>();

                    foreach (var e in error)
                    {
                        // Errors are keyed by variable name, so failing rows with the same name
                        // have their errors combined.
                        string errorKey = e.Data.Name;
                        List<Error> rowErrors = e.Errors.Select(x => new Error(x.ErrorCode.ToString(), x.Message)).ToList();
                        errors.AddErrors(errorKey, rowErrors);
                    }

                    dialogHandler.ShowErrors(errors, "error");
                    // Returns true even when rows failed; false is only returned when an exception
                    // escapes the API calls or the mapping.
                    return true;
                }
                else
                    await LoadData();
            }
            catch
            {
                return false;
            }
            finally
            {
                // Runs on every exit path, including the early return after showing errors, so the
                // busy indicator never stays on after a save.
                ShowBusyIndicator = false;
            }

            return true;
        }

        private async Task<List<ResponseDTO<SetVariableDTO>>> UpdateRows()
        {
            List<ResponseDTO<SetVariableDTO>> errors = new List<ResponseDTO<SetVariableDTO>>();
            // The filter is copied with ToList, and each row is sent in its own awaited call.
            // Success does not change the row's state here; only the LoadData reload in SaveData
            // resets it.
            List<SetVariableModel> rows = SetVariables.Where(x => x.ObjectState == ObjectState.Modified).ToList();

            if (rows.Count <= 0)
                return errors;

            foreach (var row in rows)
            {
                SetVariableDTO setvar = mapper.Map<SetVariableDTO>(row);

                var response = await setVariableAPI.UpdateSetVariable(setvar);

                if (!response.Success)
                {
                    // The sent DTO is put into the response so SaveData can key the error by the
                    // row's Name.
                    response.Data = setvar;
                    errors.Add(response);
                }
            }

            return errors;
        }

        private async Task<List<ResponseDTO<SetVariableDTO>>> CreateRows()
        {
            List<ResponseDTO<SetVariableDTO>> errors = new List<ResponseDTO<SetVariableDTO>>();
            // Same pattern as UpdateRows, but only for rows still in the Added state.
            List<SetVariableModel> rows = SetVariables.Where(x => x.ObjectState == ObjectState.Added).ToList();

            if (rows.Count <= 0)
                return errors;

            foreach (var row in rows)
            {
                SetVariableDTO setvar = mapper.Map<SetVariableDTO>(row);

                var response = await setVariableAPI.CreateSetVariable(setvar);

                if (!response.Success)
                {
                    response.Data = setvar;
                    errors.Add(response);
                }
            }

            return errors;
        }

        public async Task DeleteRows()
        {
            List<ResponseDTO<SetVariableDTO>> errors = new List<ResponseDTO<SetVariableDTO>>();
            // ToList copies the matching rows first, so removing a row from SetVariables inside
            // the loop does not disturb the enumeration.
            List<SetVariableModel> rows = SetVariables.Where(x => x.ObjectState == ObjectState.Deleted).ToList();

            if (rows.Count <= 0)
                return;

            foreach (var row in rows)
            {
                SetVariableDTO setvar = mapper.Map<SetVariableDTO>(row);

                // Deletes by the row's own CompanyId and Id, not the view model's CompanyId; the
                // mapped DTO is used only for error reporting.
                var response = await setVariableAPI.DeleteSetVariable(row.CompanyId, row.Id);

                if (!response.Success)
                {
                    // A failed row stays in the collection, still marked Deleted, so any later
                    // call to DeleteRows retries it.
                    errors.Add(new ResponseDTO<SetVariableDTO>(response.Errors) { Data = setvar });
                }
                else
                    SetVariables.Remove(row);
            }

            if (errors.Any())
            {
                Dictionary<string, List<Error>> error = new Dictionary<string, List<Error>>();

                foreach (var e in errors)
                {
                    // Unlike SaveData, the messages here are passed through Translation before
                    // they are shown.
                    error.AddErrors(e.Data.Name, e.Errors.Select(x => new Error(x.ErrorCode.ToString(), Translation.GetTranslation(x.Message))).ToList());
                }

                dialogHandler.ShowErrors(error, "error");
            }
        }

        public async Task DeleteRow()
        {
            if (SelectedSetVariables == null)
                return;

            // A null translation becomes an empty string, so MessageBox always gets non-null text.
            bool sure = MessageBox.Show(Translation.GetTranslation("Are you sure, you want to delete this?")??"", Translation.GetTranslation("Setvariable"), MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.OK;

            if (sure)
            {
                foreach (var row in SelectedSetVariables)
                {
                    row.ObjectState = ObjectState.Deleted;
                }
            }

            // Runs even when the user cancels; it then acts only on rows that were already in the
            // Deleted state.
            await DeleteRows();
        }

        public void HandleDetailChanged(int selectedId, string column, string value)
        {
            // Only the first row with the given Id is changed; an unknown Id leaves everything
            // unchanged.
            var selectedSetVariable = SetVariables.Where(x => x.Id == selectedId).FirstOrDefault();

            if (selectedSetVariable == null)
                return;

            // The column name picks the property to write, by reflection through
            // ObjectManipulator; a row that is not New is then marked Changed even if the value
            // matches.
            ObjectManipulator.SetPropertyValue(selectedSetVariable, column, value);

            // An Added row keeps its state so that SaveData creates it rather than trying to
            // update a row the API does not have yet.
            if (selectedSetVariable.ObjectState != ObjectState.Added)
                selectedSetVariable.ObjectState = ObjectState.Modified;
        }

        public async void RowDoubleClick(SetVariableModel configValue)
        {
            // A snapshot of the values and the state is taken because the dialog edits the row in
            // place.
            SetVariableModel oldValues = new SetVariableModel();
            ObjectState oldState = configValue.ObjectState;
            ObjectManipulator.CopyProperties(configValue, oldValues);

            var response = await setVariableDialog.ShowEditSetVariable(configValue, $"Edit: {configValue.Id}", TelerikTheme);

            // Only an explicit OK keeps the edits; a null response or any other result restores
            // the snapshot.
            if (response != null && response.Response == System.Windows.Forms.DialogResult.OK)
                return;

            ObjectManipulator.CopyProperties(oldValues, configValue); //Restore on cancel
            configValue.ObjectState = oldState;
        }

        public override async void HandleNewEvent() //This must be an async void for CM to work...
        {
            SetVariableModel newConfig = new SetVariableModel();
            newConfig.ObjectState = ObjectState.Added;
            newConfig.CompanyId = CompanyId;
            // The new Extension is the larger of one past the highest existing Extension and the
            // configured start number. For example, with existing values up to 150 and a start
            // number of 200, max(151, 200) gives 200. With an empty list and no start number it is
            // 0.
            newConfig.Extension = Math.Max(setVariables.Count > 0 ? setVariables.Max(x => x.Extension) + 1 : 0,  ProgramDefinition.ExtensionStartNo.HasValue ? (decimal)ProgramDefinition.ExtensionStartNo.Value : 0);

            // Only an exact match is replaced, so a computed 3001 passes unchanged.
            if (newConfig.Extension == 3000)
                newConfig.Extension = 29100;

            string title = Translation.GetTranslation("NewSetVariable");

            var response = await setVariableDialog.ShowEditSetVariable(newConfig, title, TelerikTheme);

            // Unlike RowDoubleClick, any result other than Cancel, not only OK, adds the row; a
            // cancelled new row is simply discarded.
            if (response == null || response.Response == System.Windows.Forms.DialogResult.Cancel)
                return;

            // Adding the row puts it into the Added state in the list, so SaveData creates it
            // through the API.
            SetVariables.Add(newConfig);
        }

        public ITranslateView TranslateInfoPanel { get; set; }

        public override void Translate()
        {
            base.Translate();

            // The info panel is optional, so it is only translated when a view has assigned one.
            if (TranslateInfoPanel != null)
            {
                TranslateInfoPanel.TranslateNow();
            }
        }

        public void ShowHistory()
        {
            if (selectedSetVariables == null)
                return;

            // With several rows selected, only the first row's history is shown.
            setVariableDialog.ShowSetVariableHistory(CompanyId, selectedSetVariables.First().Id, Translation.GetTranslation("SetVariableHistory"));
        }
    }
}
