/*
 * Lists the function assignments of the client secret named by the "ClientSecret" filter and
 * collects edits to them so they can be saved in one batch. LoadData reads that filter into
 * selectedClientSecretId and fetches the client secret and function lookup lists once. It then
 * loads the assignments and fills their display names from those lookups. New rows start as Added,
 * and SaveData sends every row whose ObjectState is not Unchanged to the service according to that
 * state. Each saved row is then replaced by the copy the service returns. The lookups must be
 * filled before any name mapping, or the names come out null.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Controls;
using Microsoft.Extensions.Configuration;
using System.Collections.ObjectModel;
using System.Linq;
using Caliburn.Micro;
using IdentityWPF.Presentations;
using System;
using System.Windows.Forms;
using IdentityService.DTO;
using IdentityWPF.Services.Interfaces;
using WpfControls.Layout;
using System.Windows;
using Events;
using WpfControls;

namespace IdentityWPF.ViewModels
{
    /// <summary>
    /// Filters, ShowBusyIndicator, StartTime, EndTime, IsFirstLoad and EventAggregator come from
    /// CommonListViewModel; LoadData, SaveData and HandleNewEvent override its hooks.
    /// </summary>
    public class IdentityClientSecretFunctionListViewModel : CommonListViewModel
    {
        private ObservableCollection<Presentations.ClientSecretFunction> clientSecretFunctions = new ObservableCollection<Presentations.ClientSecretFunction>();
        private List<Presentations.ClientSecretFunction> selectedClientSecretFunctions = new List<Presentations.ClientSecretFunction>();
        private List<ClientSecretSimpleDTO> clientSecrets = new List<ClientSecretSimpleDTO>();
        private List<Function> functions = new List<Function>();
        private Presentations.ClientSecretFunction selectedClientSecretFunction;
        /// <summary>
        /// Only UpdateFilters sets this. A value of 0 means no secret is chosen, and LoadData then
        /// leaves the current rows as they are.
        /// </summary>
        private int selectedClientSecretId;

        private readonly IClientSecretFunctionService secretFunctionService;
        private readonly IClientSecretService clientSecretService;
        private readonly IFunctionService functionService;
        private readonly IIdentityDialog identityDialog;

        public IdentityClientSecretFunctionListViewModel(IConfiguration configuration, IEventAggregator eventAggregator, IClientSecretFunctionService secretFunctionService,
            IClientSecretService clientSecretService, IFunctionService functionService, IIdentityDialog identityDialog)
            : base(configuration, eventAggregator)
        {
            this.secretFunctionService = secretFunctionService;
            this.clientSecretService = clientSecretService;
            this.functionService = functionService;
            this.identityDialog = identityDialog;
        }

        #region Public Properties

        public ObservableCollection<Presentations.ClientSecretFunction> ClientSecretFunctions
        {
            get => clientSecretFunctions;
            set
            {
                if (clientSecretFunctions == value) return;
                clientSecretFunctions = value;
                NotifyOfPropertyChange(() => ClientSecretFunctions);
            }
        }

        public List<Presentations.ClientSecretFunction> SelectedClientSecretFunctions
        {
            get => selectedClientSecretFunctions;
            set
            {
                if (value == selectedClientSecretFunctions) return;
                selectedClientSecretFunctions = value;
                NotifyOfPropertyChange(() => SelectedClientSecretFunctions);
            }
        }

        public Presentations.ClientSecretFunction SelectedClientSecretFunction
        {
            get => selectedClientSecretFunction;
            set
            {
                if (value == selectedClientSecretFunction) return;
                selectedClientSecretFunction = value;
                // The event carries this view model's type so listeners can tell where the
                // selection came from. It is published on the caller's thread, before the
                // property-change notice.
                EventAggregator.PublishOnCurrentThread(new SelectionChangedEvent(value, GetType()));
                NotifyOfPropertyChange(() => SelectedClientSecretFunction);
            }
        }

        public List<ClientSecretSimpleDTO> ClientSecrets
        {
            get => clientSecrets;
            set
            {
                if (clientSecrets == value) return;
                clientSecrets = value;
                NotifyOfPropertyChange(() => ClientSecrets);
            }
        }

        public List<Function> Functions
        {
            get => functions;
            set
            {
                if (functions == value) return;
                functions = value;
                NotifyOfPropertyChange(() => Functions);
            }
        }
        #endregion

        /// <summary>
        /// Handler for the client secret picker. It refreshes the cached name of the selected row
        /// by id, giving null when no secret has that id. It expects a row to be selected, because
        /// SelectedClientSecretFunction is dereferenced without a check.
        /// </summary>
        public void ClientSecretSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SelectedClientSecretFunction.ClientSecretName = ClientSecrets.Where(x => x.Id == SelectedClientSecretFunction.ClientSecretId).FirstOrDefault()?.Name;
        }

        public override async Task LoadData()
        {
            try
            {
                ShowBusyIndicator = true;
                // The start tick is taken inside the try so that the finally block reports the
                // elapsed time even if a fetch throws.
                StartTime = Environment.TickCount;
                UpdateFilters();

                // The lookups are fetched only while they are empty, so later loads reuse them. An
                // empty reply from the server leads to another fetch on the next load.
                if (!ClientSecrets.Any())
                {
                    ClientSecrets = await clientSecretService.GetClientSecretsSimple();
                }
                if (!Functions.Any())
                {
                    Functions = await functionService.GetFunctions();
                }

                // With no secret chosen (id 0, or a filter that cannot be parsed), the grid keeps
                // whatever rows it already had.
                if (selectedClientSecretId > 0)
                {
                    var response = await secretFunctionService.GetClientSecretFunctions(selectedClientSecretId);
                    // Freshly loaded rows are marked Unchanged so that SaveData skips them until
                    // they are edited.
                    response.ForEach(x => x.ObjectState = ObjectState.Unchanged);
                    ClientSecretFunctions = new ObservableCollection<Presentations.ClientSecretFunction>(response);
                    MapFunctions();
                }
            }
            finally
            {
                ShowBusyIndicator = false;
                EndTime = Environment.TickCount;
                ShowLoadedTime();
                IsFirstLoad = false;
            }
        }

        /// <summary>
        /// Fills each row's secret and function names by id lookup, giving null when an id is not
        /// found. It also resets every row to Unchanged, so running it over rows with pending edits
        /// would drop them from the next save.
        /// </summary>
        private void MapFunctions()
        {
            foreach (var function in ClientSecretFunctions)
            {
                function.ClientSecretName = ClientSecrets.Where(x => x.Id == function.ClientSecretId).FirstOrDefault()?.Name;
                function.FunctionName = Functions.Where(x => x.ID == function.FunctionId).FirstOrDefault()?.Name;
                function.ObjectState = ObjectState.Unchanged;
            }
        }


        /// <summary>
        /// Only the "ClientSecret" key matters. Its first value is parsed as an int: ["12"] gives
        /// 12, while an empty value list or "abc" gives 0. If the key is absent, the previous id
        /// stays.
        /// </summary>
        private void UpdateFilters()
        {
            foreach (var filter in Filters)
            {
                if (filter.Key == "ClientSecret")
                {
                    if (filter.Value.Any() && int.TryParse(filter.Value.First(), out var id))
                        selectedClientSecretId = id;
                    else
                        selectedClientSecretId = 0;
                }

            }
        }

        public override async Task<bool> SaveData()
        {
            // Returns false while busy or when nothing changed. It returns true once every change
            // has been sent.
            if (ShowBusyIndicator) return false;
            // ToList takes a snapshot because the loop below removes rows from
            // ClientSecretFunctions and adds rows to it.
            var changes = ClientSecretFunctions.Where(x => x.ObjectState != ObjectState.Unchanged).ToList();
            if (!changes.Any()) return false;

            try
            {
                ShowBusyIndicator = true;

                foreach (var secrets in changes)
                {
                    Presentations.ClientSecretFunction secret = null;
                    // Added and Deleted rows get their own calls. Any other state that is not
                    // Unchanged is sent as an update.
                    if (secrets.ObjectState == ObjectState.Added)
                    {
                        var response = await secretFunctionService.CreateClientSecretFunction(secrets);
                        secret = response;
                    }
                    else if (secrets.ObjectState == ObjectState.Deleted)
                    {
                        var response = await secretFunctionService.DeleteClientSecretFunction(secrets.Id);
                    }
                    else
                    {
                        var response = await secretFunctionService.UpdateClientSecretFunction(secrets);
                        secret = response;
                    }


                    // The local row is dropped and, unless it was deleted, replaced by the
                    // service's reply. Its names are refilled here by id. Add appends, so saved
                    // rows move to the end of the grid.
                    ClientSecretFunctions.Remove(secrets);
                    if (secrets.ObjectState != ObjectState.Deleted)
                    {
                        secret.ClientSecretName = ClientSecrets.Where(x => x.Id == secret.ClientSecretId).FirstOrDefault()?.Name;
                        secret.FunctionName = Functions.Where(x => x.ID == secret.FunctionId).FirstOrDefault()?.Name;
                        secret.ObjectState = ObjectState.Unchanged;
                        ClientSecretFunctions.Add(secret);
                    }
                }
                // If a service call throws, the exception leaves the loop. Rows handled before it
                // stay replaced, and the remaining rows keep their states for the next save.
                return true;
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }

        /// <summary>
        /// Edits the row in place through the dialog. Beforehand it keeps a copy made with
        /// CopyProperties, plus the current ObjectState. On OK, only the names are refreshed by id.
        /// On cancel or a null dialog result, the copy and the stored state are written back so the
        /// row looks as it did before.
        /// </summary>
        public void RowDoubleClick(Presentations.ClientSecretFunction value)
        {

            var oldObject = new Presentations.ClientSecretFunction();
            var oldState = value.ObjectState;
            value.CopyProperties(oldObject);
            var dialog = identityDialog.ShowEditClientSecretFunction(value, $"Edit: {value.Id}", Functions, ClientSecrets);
            if (dialog != null && dialog.Response == DialogResult.OK)
            {
                value.ClientSecretName = ClientSecrets.Where(x => x.Id == value.ClientSecretId).FirstOrDefault()?.Name;
                value.FunctionName = Functions.Where(x => x.ID == value.FunctionId).FirstOrDefault()?.Name;
            }
            else
            {
                oldObject.CopyProperties(value);
                value.ObjectState = oldState;
            }

        }

        public override void HandleNewEvent()
        {
            // The new row starts as Added so that SaveData creates it. A null dialog result counts
            // as cancel, and the row is then never added to the grid.
            var newConfig = new Presentations.ClientSecretFunction { ObjectState = ObjectState.Added };
            var dialog = identityDialog.ShowEditClientSecretFunction(newConfig, $"Add new Client secret Function", Functions, ClientSecrets);
            if (dialog == null || dialog.Response == DialogResult.Cancel) return;
            newConfig.ClientSecretName = ClientSecrets.Where(x => x.Id == newConfig.ClientSecretId).FirstOrDefault()?.Name;
            newConfig.FunctionName = Functions.Where(x => x.ID == newConfig.FunctionId).FirstOrDefault()?.Name;

            ClientSecretFunctions.Add(newConfig);
        }


    }
}
