/*
 * Keeps an editable in-memory list of client secrets and sends pending edits to
 * IClientSecretService. LoadData replaces the list with fresh items marked Unchanged.
 * RowDoubleClick and HandleNewEvent change items through the edit dialog. SaveData then sends each
 * item whose ObjectState is not Unchanged as a create, delete or update call. ObjectState is the
 * shared state linking editing to saving. Selecting a single secret also publishes a
 * SelectionChangedEvent on the event aggregator.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Caliburn.Micro;
using Events;
using IdentityWPF.Presentations;
using IdentityWPF.Services.Interfaces;
using Microsoft.Extensions.Configuration;
using WpfControls;
using WpfControls.Layout;

namespace IdentityWPF.ViewModels
{
    public class IdentityClientSecretsViewModel : CommonListViewModel
    {
        private readonly IClientSecretService clientSecretService;
        private readonly IIdentityDialog identityDialog;
        /// <summary>
        /// Backing list for the grid: LoadData replaces it whole, while SaveData and HandleNewEvent
        /// change it in place.
        /// </summary>
        private ObservableCollection<ClientSecret> clientSecrets = new ObservableCollection<ClientSecret>();
        private ClientSecret selectedClientSecret;
        private List<ClientSecret> selectedClientSecrets = new List<ClientSecret>();


        public IdentityClientSecretsViewModel(IConfiguration configuration, IEventAggregator eventAggregator,
            IClientSecretService clientSecretService, IIdentityDialog identityDialog) : base(configuration,
            eventAggregator)
        {
            this.clientSecretService = clientSecretService;
            this.identityDialog = identityDialog;
        }

        public ObservableCollection<ClientSecret> ClientSecrets
        {
            get => clientSecrets;
            set
            {
                if (value == clientSecrets) return;
                clientSecrets = value;
                NotifyOfPropertyChange(() => ClientSecrets);
            }
        }

        public List<ClientSecret> SelectedClientSecrets
        {
            get => selectedClientSecrets;
            set
            {
                if (value == selectedClientSecrets) return;
                selectedClientSecrets = value;
                NotifyOfPropertyChange(() => SelectedClientSecrets);
            }
        }

        public ClientSecret SelectedClientSecret
        {
            get => selectedClientSecret;
            set
            {
                if (value == selectedClientSecret) return;
                selectedClientSecret = value;
                // The event is published before the property change notification and is tagged
                // with this view model's runtime type.
                EventAggregator.PublishOnCurrentThread(new SelectionChangedEvent(value, GetType()));
                NotifyOfPropertyChange(() => SelectedClientSecret);
            }
        }

        public override async Task LoadData()
        {
            try
            {
                ShowBusyIndicator = true;
                StartTime = Environment.TickCount;
                var response = await clientSecretService.GetClientSecrets();
                // Marking every loaded secret Unchanged means SaveData, which picks only
                // non-Unchanged items, sends nothing until the user edits something.
                response.ForEach(x=> x.ObjectState = ObjectState.Unchanged);
                ClientSecrets = new ObservableCollection<ClientSecret>(response);
            }
            finally
            {
                ShowBusyIndicator = false;
                EndTime = Environment.TickCount;
                ShowLoadedTime();
                IsFirstLoad = false;
            }
        }

        public override async Task<bool> SaveData()
        {
            // While a load or save shows the busy indicator this returns false, the same result as
            // having nothing to save.
            if (ShowBusyIndicator) return false;

            // ToList takes a snapshot because the loop below removes and adds items in
            // ClientSecrets, and enumerating that collection directly while changing it would
            // throw.
            var changes = ClientSecrets.Where(x => x.ObjectState != ObjectState.Unchanged).ToList();

            if (!changes.Any())
                return false;

            try
            {
                ShowBusyIndicator = true;
                
                foreach (var secrets in changes)
                {
                    // Stays null for deletes, which are only removed from the list below.
                    ClientSecret secret = null;
                    if (secrets.ObjectState == ObjectState.Added)
                        secret = await clientSecretService.CreateClientSecret(secrets);
                    else if (secrets.ObjectState == ObjectState.Deleted)
                    {
                        var response = await clientSecretService.DeleteClientSecret(secrets.Id);
                    }
                    else
                        secret = await clientSecretService.UpdateClientSecret(secrets);

                    // Each processed item is removed and, unless deleted, replaced by the
                    // service's returned object at the end of the list. For example, saving the
                    // edited second of three rows leaves it third.
                    ClientSecrets.Remove(secrets);
                    if (secrets.ObjectState != ObjectState.Deleted)
                    {
                        // Marking the service result Unchanged makes a second SaveData skip it.
                        secret.ObjectState = ObjectState.Unchanged;
                        ClientSecrets.Add(secret);
                    }
                }

                return true;
            }
            finally
            {
                // Service errors propagate to the caller after the busy flag is cleared, and items
                // handled before the failure stay replaced.
                ShowBusyIndicator = false;
            }
        }

        public void RowDoubleClick(ClientSecret value)
        {
            // The dialog edits value directly, so this snapshot and the saved ObjectState are the
            // only way to roll back.
            var copy = new ClientSecret();
            var objectstate = value.ObjectState;
            ObjectManipulator.CopyProperties(value, copy);


            var result = identityDialog.ShowEditClientSecret(value, $"Edit: {value.Id}");

            // Any outcome other than OK, including no result at all, copies the snapshot back and
            // restores the original ObjectState.
            if (result == null || result.Response != DialogResult.OK)
            {
                ObjectManipulator.CopyProperties(copy, value);
                value.ObjectState = objectstate;
            }
        }

        public override void HandleNewEvent()
        {
            var clientSecret = new ClientSecret();
            clientSecret.ObjectState = ObjectState.Added;
            clientSecret.ShowAllFunctions = true;
            var result = identityDialog.ShowEditClientSecret(clientSecret, $"Add new Client secret");
            // Only a null result or Cancel discards the new secret; any other response adds it as
            // Added, so the next SaveData creates it.
            if (result == null || result.Response == DialogResult.Cancel)
                return;
            ClientSecrets.Add(clientSecret);
        }
    }
}
