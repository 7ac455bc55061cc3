using Caliburn.Micro;
using CommonDTO;
using Events;
using Microsoft.Extensions.Configuration;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using UserSettings = UserSettingsWPF.Presentations;
using UserSettingsWPF.Interfaces;
using UserSettingsWPF.Interfaces.Services;
using UserSettingsWPF.Presentations;
using WPFDialogs;
using WPFDialogs.DialogResults;
using WPFDialogs.Interfaces;
using WpfControls;
using WpfControls.Layout;
using CommonDTO.Extensions;

namespace UserSettingsWPF.ViewModels
{
    /// <summary>
    /// CommonDataWPF interpretation of a list view model. Uses WPF telerik controls
    /// and (irregular) communication between other modules in the application via the Caliburn.Micro eventAggregator
    /// </summary>
    public class SettingKeyListViewModel : CommonListViewModel
    {
        private readonly ISettingKeyService settingService;
        private readonly IDialogHandler dialogHandler;
        private readonly IUserSettingDialogHandler settingDialogHandler;

        public SettingKeyListViewModel(IConfiguration configuration, IEventAggregator eventAggregator,
            ISettingKeyService settingService, IDialogHandler dialogHandler, IUserSettingDialogHandler settingDialogHandler) : base(configuration, eventAggregator)
        {
            this.settingService = settingService;
            this.dialogHandler = dialogHandler;
            this.settingDialogHandler = settingDialogHandler;
        }

        /// <summary>
        /// The collection of setting keys cached client side 
        /// </summary>
        private ObservableCollection<UserSettings.SettingKey> settingKeys = new ();
        public ObservableCollection<UserSettings.SettingKey> SettingKeys
        {
            get => settingKeys;
            set
            {
                if (settingKeys == value) return;
                settingKeys = value;
                NotifyOfPropertyChange(() => SettingKeys);
            }

        }

        /// <summary>
        /// If any rows are selected in the Telerik Grid they get added to this IEnumerable.
        /// Most Telerik controls require an IEnumerable, so I have found it easier to create a wrapper property
        /// </summary>
        private List<UserSettings.SettingKey> selectedSettingKeys = new ();
        public List<UserSettings.SettingKey> SelectedSettingKeys
        {
            get => selectedSettingKeys;
            set
            {
                if (value == selectedSettingKeys) return;
                selectedSettingKeys = value;
                NotifyOfPropertyChange(() => SelectedSettingKeys);
            }
        }

        /// <summary>
        /// The single most selected setting key in the SelectedSettingKeys Collection
        /// Used when the user must make a single selection of a row before performing an action (e.g. Edit, Delete)
        /// </summary>
        private UserSettings.SettingKey selectedSettingKey;
        public UserSettings.SettingKey SelectedSettingKey
        {
            get => selectedSettingKey;
            set
            {
                if (value == selectedSettingKey) return;
                selectedSettingKey = value;
                // Other modules learn of the new single selection through the event aggregator
                // before the view is notified.
                EventAggregator.PublishOnCurrentThread(new SelectionChangedEvent(value, GetType()));
                NotifyOfPropertyChange(() => SelectedSettingKey);
            }
        }

        /// <summary>
        /// This method shows the wait indicator, sets the page to normal layout, updates front end data, and then
        /// allows user to interact with the screen.
        /// </summary>
        /// <returns></returns>
        public override async Task LoadData()
        {
            try
            {
                StartTime = Environment.TickCount;
                ShowBusyIndicator = true;
                ResponseDTO<List<UserSettings.SettingKey>> response = await settingService.GetSettingKeys();
                if (!response.Success)
                {
                    dialogHandler.ShowErrors("Load Setting Keys", response.Errors);
                    return;
                }

                // Loaded keys start unmodified, so SaveData only sends what the user changes after
                // this load.
                response.Data.ForEach(x => x.ObjectState = ObjectState.Unchanged);
                SettingKeys = new ObservableCollection<UserSettings.SettingKey>(response.Data);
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
        /// This method performs four actions:
        /// 1) Get all modified setting keys
        /// 2) if none, return
        /// 3) if there are modified keys, get then and send them via service to repository to background data source for storage
        /// 4) update the front end collection to reflect the update if successful. If not successful, show the errors returned
        /// Every entity has an object state. On the front end, this state is altered as an entity is altered on the front end.
        /// Based on the objects state, one of three dbOperations can occur.
        /// </summary>
        /// <returns>return if successful</returns>
        public override async Task<bool> SaveData()
        {
            try
            {
                ShowBusyIndicator = true;
                // Only keys whose state is Added, Deleted or changed are sent; untouched keys never
                // reach the service.
                List<UserSettings.SettingKey> modified = SettingKeys.Where(x => x.ObjectState != ObjectState.Unchanged).ToList();
                // With nothing to save this returns false, the same value as a failed save, so
                // callers can't tell the two apart.
                if (!modified.Any()) return false;

                Dictionary<string, List<ErrorDTO>> errors = new Dictionary<string, List<ErrorDTO>>();
                // Keys are saved one at a time; a failure on one key is recorded and the loop goes
                // on, so earlier successes stay saved even when the method returns false.
                foreach (SettingKey setting in modified)
                {
                    ResponseDTO<SettingKey> response;
                    if (setting.ObjectState == ObjectState.Added)
                        response = await settingService.CreateSettingKey(setting);
                    else if (setting.ObjectState == ObjectState.Deleted)
                    {
                        ResponseDTO deleted = await settingService.DeleteSettingKey(setting.Id);
                        // Delete returns no entity, so a successful delete is wrapped around the
                        // local key so that it follows the same path as create and update.
                        response = deleted.Success
                            ? new ResponseDTO<SettingKey>(setting)
                            : new ResponseDTO<SettingKey>(deleted.Errors);
                    }
                    else response = await settingService.UpdateSettingKey(setting);

                    if (!response.Success)
                    {
                        // The key includes the Id because names may repeat; failures with the same
                        // name and Id, such as new keys with Id 0, are combined.
                        string errorKey = $"{setting.Name} - {setting.Id}";
                        errors.AddErrors(errorKey, response.Errors);
                        continue;
                    }

                    // The local copy is swapped for the one the service returns, which may carry
                    // values set by the store such as a new Id. A deleted key is only removed.
                    SettingKeys.Remove(setting);
                    if (setting.ObjectState != ObjectState.Deleted)
                    {
                        // The returned key is marked unmodified so the next save does not send it
                        // again.
                        response.Data.ObjectState = ObjectState.Unchanged;
                        SettingKeys.Add(response.Data);
                    }
                    
                }

                // True only when every modified key was saved; failed keys keep their state and
                // stay in the list for another try.
                if (!errors.Any()) return true;
                dialogHandler.ShowErrors(errors);
                return false;
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }

        /// <summary>
        /// call this method to edit a given row in the client Telerik Row
        /// </summary>
        /// <param name="configValue">the setting key being edited</param>
        public void RowDoubleClick(SettingKey configValue)
        {
            // The dialog edits the row in place, so a snapshot is taken first and restored unless
            // the user confirms with OK.
            SettingKey clone = new SettingKey();
            ObjectState cloneObjectState = configValue.ObjectState;
            ObjectManipulator.CopyProperties(configValue, clone);
            DialogResult<SettingKey> result = settingDialogHandler.ShowEditSettingKey(configValue, $"Edit: {configValue.Id}", TelerikTheme);
            if (result != null && result.Response == System.Windows.Forms.DialogResult.OK)
            {
                return;
            }

            ObjectManipulator.CopyProperties(clone, configValue);
            // State is restored apart from the copy in case the edit changed ObjectState.
            configValue.ObjectState = cloneObjectState;
        }

        /// <summary>
        /// We have to allow clients to initiate the new event. Once the event is fired, this method is called from the event system
        /// then it shows the edit record window. Unless the user cancels, the new setting key is added
        /// to the SettingKeys client cache
        /// </summary>
        public override void HandleNewEvent()
        {
            // The key is added to the list only after the dialog is confirmed; a closed dialog
            // with no result counts as cancel.
            SettingKey setting = new SettingKey {ObjectState = ObjectState.Added};
             DialogResult<SettingKey> response = settingDialogHandler.ShowEditSettingKey(setting, "New User Setting", TelerikTheme);
            if (response == null || response.Response == System.Windows.Forms.DialogResult.Cancel) return;
            SettingKeys.Add(setting);
        }
    }
}
