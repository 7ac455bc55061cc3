/*
 * Shows client-to-service allowance rows in an editable list whose last entry is a blank Added row
 * for typing a new one; changes are saved when a SaveEvent arrives. Reading
 * ClientServiceAllowances for the first time starts the load. The load fetches the client secrets
 * and the allowances, sorts the allowances by secret, appends the blank row and fills each row's
 * secret name. Saving runs create, delete and update over the shared clientServiceAllowances
 * collection. A RefreshEvent clears and reloads the list, and a ShowGroupPanelEvent toggles
 * grouping. Every change of UpdatingData is also published as a BusyStateChangedEvent.
 */
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Events;
using Caliburn.Micro;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using IdentityWPF.Presentation;
using IdentityWPF.Services.Interfaces;
using WpfControls.Layout;
using IdentityWPF.Presentations;
using IdentityWPF.Repositories.Interfaces;
using Telerik.Windows.Controls;

namespace IdentityWPF.ViewModels
{
    /// <summary>
    /// The constructor subscribes this instance to the aggregator, which is how the three Handle
    /// methods receive events.
    /// </summary>
    public class IdentityClientSecretListViewModel : Screen, IHandle<SaveEvent>,IHandle<ShowGroupPanelEvent>, IHandle<RefreshEvent>
    {
        private bool showGroupPanel;
        private bool updatingData = false;
        private readonly IClientServiceAllowanceService converter;
        private readonly IEventAggregator eventHandler;
        /// <summary>
        /// Stays null until the first load sets it; Handle(SaveEvent) checks this before saving
        /// anything.
        /// </summary>
        private ObservableCollection<ClientServiceAllowance> clientServiceAllowances;
        private readonly IClientSecretAllowanceRepository repository;
        private readonly IClientSecretService clientSecretService;
        List<ClientSecret> clientSecrets = new List<ClientSecret>();

        public IdentityClientSecretListViewModel(IClientServiceAllowanceService converter, IEventAggregator eventAggregator, IClientSecretAllowanceRepository repository, IClientSecretService clientSecretService)
        {
            this.repository = repository;
            this.clientSecretService = clientSecretService;
            this.converter = converter;
            eventHandler = eventAggregator;
            eventHandler.Subscribe(this);
        }

        public ObservableCollection<ClientServiceAllowance> ClientServiceAllowances
        {
            get
            {
                // The load is started without awaiting it and runs synchronously only up to its
                // first await. This getter therefore returns null the first time, and the notice
                // raised later in GetIdentityClientSecret supplies the rows.
                if (clientServiceAllowances == null)
                {
                    GetIdentityClientSecret();
                }
                return clientServiceAllowances;
            }
            set
            {
                if (clientServiceAllowances == value) return;
                clientServiceAllowances = value;

                // Assigning null stores it without raising a change notice.
                if (clientServiceAllowances != null)
                    NotifyOfPropertyChange(() => ClientServiceAllowances);
            }
        }

        public bool UpdatingData
        {
            get => updatingData;
            set
            {
                if (updatingData == value) return;
                updatingData = value;
                NotifyOfPropertyChange(() => UpdatingData);
                // Each flip is broadcast so that other components can follow the busy state. The
                // create, delete and update steps each turn the flag on and then off again.
                eventHandler.PublishOnUIThreadAsync(new BusyStateChangedEvent(updatingData));
            }
        }

        public bool ShowGroupPanel
        {
            get => showGroupPanel;
            set
            {
                if (showGroupPanel == value) return;
                showGroupPanel = value;
                NotifyOfPropertyChange(() => ShowGroupPanel);
            }
        }

        public List<ClientSecret> ClientSecrets
        {
            get => clientSecrets;
            set
            {
                if (value == clientSecrets) return;
                clientSecrets = value;
                NotifyOfPropertyChange(() => ClientSecrets);
            }
        }

        #region Get data

        /// <summary>
        /// ClientSecrets is fetched first because MapItems matches rows against it. The collection
        /// is then rebuilt from scratch, sorted by ClientSecret, with one blank Added row appended
        /// for new input.
        /// </summary>
        private async Task GetIdentityClientSecret()
        {
            try
            {
                UpdatingData = true;
                ClientSecrets = await clientSecretService.GetClientSecrets();
                var data = await converter.GetItems();
                // The field is set directly rather than through the property, so the single notice
                // below fires only after the blank row has been added.
                clientServiceAllowances = new ObservableCollection<ClientServiceAllowance>(data.OrderBy(x => x.ClientSecret));
                var csa = new ClientServiceAllowance { ObjectState = ObjectState.Added };
                clientServiceAllowances.Add(csa);
                NotifyOfPropertyChange(() => ClientServiceAllowances);
                MapItems();
            }
            finally
            {
                UpdatingData = false;
            }
        }
        #endregion

        public async void Handle(SaveEvent e)
        {
            // A null ViewModelType means the save is meant for every view model; a save aimed at
            // any other type is ignored.
            if (e.ViewModelType != null && e.ViewModelType != GetType()) return;
            // Before the first load has finished there are no rows to save.
            if (clientServiceAllowances == null) return;
            // One after the other, the deletes before the update, whose reload replaces the rows
            // the others read; MapItems runs once all are done.
            await HandleCreateClient();
            await HandleDeleteClient();
            await HandleUpdateClient();
            MapItems();
        }

        #region CRUD
        /// <summary>
        /// Only the first row marked Added is considered, so at most one new row is created per
        /// save.
        /// </summary>
        private async Task HandleCreateClient()
        {
            try
            {
                UpdatingData = true;
                var CreatedClientSecrets =
                    clientServiceAllowances.Where(c => c.ObjectState == ObjectState.Added).FirstOrDefault();

                if (CreatedClientSecrets != null)
                {

                    // The XOR is true when exactly one of the two fields is blank, for example a
                    // secret with no service. The user is then warned and nothing is created, and
                    // the finally block still clears the busy flag.
                    if (string.IsNullOrWhiteSpace(CreatedClientSecrets.ClientSecret) ^
                        string.IsNullOrWhiteSpace(CreatedClientSecrets.Service))
                    {
                        MessageBox.Show("ClientSecret og Service skal have en værdi", "Kan ikke tilføje ny IdentityClientSecret", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        return;
                    }

                    // Both fields blank is the untouched entry row, which is skipped quietly.
                    if (string.IsNullOrWhiteSpace(CreatedClientSecrets.ClientSecret) &&
                        string.IsNullOrWhiteSpace(CreatedClientSecrets.Service))
                    {
                        return;
                    }

                    var CreatedClientsRespons = await converter.CreateItems(CreatedClientSecrets);

                    // On a null reply, nothing in the list changes and the row keeps its Added
                    // state.
                    if (CreatedClientsRespons != null)
                    {


                        CreatedClientsRespons.ObjectState = ObjectState.Unchanged;
                        // The entry row is found by ID 0 and swapped for the saved row, followed
                        // by a new empty row, so the list still ends with a blank row.
                        clientServiceAllowances.Remove(
                            clientServiceAllowances.Where(c => c.ID == 0).FirstOrDefault());
                        clientServiceAllowances.Add(CreatedClientsRespons);
                        clientServiceAllowances.Add(new ClientServiceAllowance());
                    }
                }
            }
            finally
            {
                UpdatingData = false;
            }

        }

        /// <summary>
        /// Sends all Modified rows in a single call. The reply objects are marked Unchanged, but
        /// the reload after them replaces every row with fresh server data.
        /// </summary>
        private async Task HandleUpdateClient()
        {
            try
            {
                UpdatingData = true;
                var UpdatedClientSecrets =
                    clientServiceAllowances.Where(c => c.ObjectState == ObjectState.Modified).ToList();

                var UpdatedClientsRespons = new List<ClientServiceAllowance>();

                if (UpdatedClientSecrets.Any())
                {
                    UpdatedClientsRespons = await converter.UpdateItems(UpdatedClientSecrets);

                    if (UpdatedClientsRespons.Any())
                    {
                        foreach (var csa in UpdatedClientsRespons)
                        {
                            csa.ObjectState = ObjectState.Unchanged;
                        }
                    }

                    // The reload sets and clears UpdatingData itself before the finally below
                    // clears it again.
                    await GetIdentityClientSecret();
                }
            }
            finally
            {
                UpdatingData = false;
            }
        }

        /// <summary>
        /// Deletes one row per repository call and removes each row from the list after its call
        /// returns. If a call throws, the rows not yet handled keep their Deleted state.
        /// </summary>
        private async Task HandleDeleteClient()
        {
            try
            {
                UpdatingData = true;
                // ToList is needed because removing from the collection while still enumerating
                // the query over it would throw.
                var DeletedClientSecrets =
                    clientServiceAllowances.Where(c => c.ObjectState == ObjectState.Deleted).ToList();
                if (DeletedClientSecrets.Any())
                {
                    foreach (var csa in DeletedClientSecrets)
                    {
                        await repository.DeleteClientService(csa.ID);
                        clientServiceAllowances.Remove(csa);
                    }
                }
            }
            finally
            {
                UpdatingData = false;
            }
        }
        #endregion

        public void Handle(ShowGroupPanelEvent e)
        {
            // Each event flips the panel, so two events bring it back to its earlier state.
            ShowGroupPanel = !ShowGroupPanel;
        }

        #region Refresh
        public async void Handle(RefreshEvent e)
        {
            await RefreshIdentityClients();
        }

        private async Task RefreshIdentityClients()
        {
            // Clearing first empties the grid while the reload runs. Before the first load there
            // is nothing to clear, so the null check skips it.
            clientServiceAllowances?.Clear();
            await GetIdentityClientSecret();
        }
        #endregion

        /// <summary>
        /// Matches each row's stored secret value against ClientSecrets to fill its display name,
        /// giving null when nothing matches. It then marks every row Unchanged.
        /// </summary>
        private void MapItems()
        {
            foreach (var item in ClientServiceAllowances)
            {
                item.ClientSecretName = ClientSecrets.Where(x => x.Secret == item.ClientSecret).FirstOrDefault()?.Name;
                item.ObjectState = ObjectState.Unchanged;
            }
        }

        /// <summary>
        /// Handles a pick in a row's secret combo box, whose DataContext is that row. The chosen
        /// ClientSecret's Secret and Name are copied onto the row. A sender, selection or context
        /// of any other type is ignored.
        /// </summary>
        internal void ClientSecretSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!(sender is RadComboBox rad)) return;

            if (!(rad.SelectedItem is ClientSecret cs)) { return; }
            if (!(rad.DataContext is ClientServiceAllowance csa)) return;
            csa.ClientSecret = cs.Secret;
            csa.ClientSecretName = cs.Name;
        }
    }
}
