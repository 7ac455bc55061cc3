/*
 * Maintains an editable list of user setting groups, tracking each row's ObjectState locally and
 * sending changes to the group service only on save. LoadData replaces the list with the service's
 * groups, all marked Unchanged. RowDoubleClick and HandleNewEvent change rows through a dialog.
 * SaveData sends each non-Unchanged row to the create, delete or update call matching its state
 * and replaces saved rows with the returned objects.
 */
using Caliburn.Micro;
using CommonDTO;
using Events;
using Microsoft.Extensions.Configuration;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using UserSettingsWPF.Interfaces;
using UserSettingsWPF.Interfaces.Services;
using UserSettingsWPF.Presentations;
using WpfControls;
using WpfControls.Layout;
using CommonDTO.Extensions;

namespace UserSettingsWPF.ViewModels
{
    public class UserSettingGroupListViewModel : CommonListViewModel
    {
        private readonly IUserSettingGroupService settingService;
        private readonly WPFDialogs.Interfaces.IDialogHandler dialogHandler;
        private readonly IUserSettingDialogHandler settingDialogHandler;
        private UserSettingGroup selectedUserSettingGroup;
        /// <summary>
        /// Starts empty so bindings and SaveData have a collection before the first load; LoadData
        /// swaps in a new instance.
        /// </summary>
        private ObservableCollection<UserSettingGroup> userSettingGroups = new ObservableCollection<UserSettingGroup>();
        private List<UserSettingGroup> selectedUserSettingGroups = new List<UserSettingGroup>();

        public UserSettingGroupListViewModel(IConfiguration configuration,
            IEventAggregator eventAggregator,
            IUserSettingGroupService settingService, 
            WPFDialogs.Interfaces.IDialogHandler dialogHandler,
            IUserSettingDialogHandler settingDialogHandler) : base(configuration, eventAggregator)
        {
            this.settingService = settingService;
            this.dialogHandler = dialogHandler;
            this.settingDialogHandler = settingDialogHandler;
        }

        public ObservableCollection<UserSettingGroup> UserSettingGroups
        {
            get
            {
                return userSettingGroups;
            }
            set
            {
                if (userSettingGroups == value)
                    return;

                userSettingGroups = value;
                NotifyOfPropertyChange(() => UserSettingGroups);
            }
        }

        public List<UserSettingGroup> SelectedUserSettingGroups
        {
            get
            {
                return selectedUserSettingGroups;
            }
            set
            {
                if (value == selectedUserSettingGroups)
                    return;

                selectedUserSettingGroups = value;
                NotifyOfPropertyChange(() => SelectedUserSettingGroups);
            }
        }

        public UserSettingGroup SelectedUserSettingGroup
        {
            get
            {
                return selectedUserSettingGroup;
            }
            set
            {
                if (value == selectedUserSettingGroup)
                    return;

                selectedUserSettingGroup = value;
                // Subscribers receive the new group, which may be null, and this view model's
                // type, before the binding is notified.
                EventAggregator.PublishOnCurrentThread(new SelectionChangedEvent(value, GetType()));
                NotifyOfPropertyChange(() => SelectedUserSettingGroup);
            }
        }

        /// <summary>
        /// ConfigureAwait(true) resumes on the captured context, so the list and its change
        /// notification are set on the calling thread.
        /// </summary>
        public override async Task LoadData()
        {
            try
            {
                StartTime = Environment.TickCount;
                ShowBusyIndicator = true;
                var response = await settingService.GetGroups().ConfigureAwait(true);

                // On failure the errors are shown, the previous list stays, and the finally block
                // still records the time and clears IsFirstLoad.
                if (!response.Success)
                {
                    dialogHandler.ShowErrors("Load User Settings", response.Errors);
                    return;
                }

                // Every row is marked Unchanged before binding, so a fresh load gives SaveData
                // nothing to send.
                response.Data.ForEach(x => x.ObjectState = ObjectState.Unchanged);
                UserSettingGroups = new ObservableCollection<UserSettingGroup>(response.Data);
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
        /// Returns true only if at least one row was modified and every call succeeded; an
        /// exception from a service call propagates after the busy indicator is cleared.
        /// </summary>
        public override async Task<bool> SaveData()
        {
            try
            {
                ShowBusyIndicator = true;
                // The snapshot lets the loop remove and add rows in UserSettingGroups without
                // altering the sequence being enumerated.
                var modified = UserSettingGroups.Where(x => x.ObjectState != ObjectState.Unchanged).ToList();

                if (!modified.Any())
                    return false;

                var errors = new Dictionary<string, List<ErrorDTO>>();

                foreach (var setting in modified)
                {
                    ResponseDTO<UserSettingGroup> response;
                    if (setting.ObjectState == ObjectState.Added)
                    {
                        response = await settingService.CreateGroup(setting).ConfigureAwait(true);
                    }
                    else if (setting.ObjectState == ObjectState.Deleted)
                    {
                        var deleted = await settingService.DeleteGroup(setting.Id).ConfigureAwait(true);
                        // Delete returns no group, so success is turned into a response carrying
                        // the local row, matching the other two branches.
                        response = deleted.Success ? new ResponseDTO<UserSettingGroup>(setting) : new ResponseDTO<UserSettingGroup>(deleted.Errors);
                    }
                    else
                    {
                        response = await settingService.UpdateGroup(setting).ConfigureAwait(true);
                    }

                    if (!response.Success)
                    {
                        // Keyed by name and Id. Failing rows with the same pair, such as unsaved
                        // new rows, have their errors combined.
                        var errorKey = $"{setting.Name} - {setting.Id}";
                        errors.AddErrors(errorKey, response.Errors);
                        // The failed row stays in the list with its state as it was, so the next
                        // save sends it again.
                        continue;
                    }
                    else
                    {
                        // The returned object replaces the local row at the end of the list;
                        // deleted rows are only removed.
                        UserSettingGroups.Remove(setting);

                        if (setting.ObjectState != ObjectState.Deleted)
                        {
                            response.Data.ObjectState = ObjectState.Unchanged;
                            UserSettingGroups.Add(response.Data);
                        }
                    }
                }

                if (errors.Any())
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

        public void RowDoubleClick(UserSettingGroup configValue)
        {
            UserSettingGroup original = new UserSettingGroup();
            var originalState = configValue.ObjectState;
            ObjectManipulator.CopyProperties(configValue, original);
            var response = settingDialogHandler.ShowEditUserSettingGroup(configValue, $"Edit: {configValue.Id}", TelerikTheme);

            // A null response or any result other than OK restores the copy taken before the
            // dialog, and ObjectState is set back from its saved value.
            if (response == null || response.Response != System.Windows.Forms.DialogResult.OK)
            {
                ObjectManipulator.CopyProperties(original, configValue);
                configValue.ObjectState = originalState;
            }
        }

        /// <summary>
        /// Only a null response or Cancel discards the new group; any other dialog result adds it,
        /// still marked Added, for SaveData to create.
        /// </summary>
        public override void HandleNewEvent()
        {
            UserSettingGroup newConfig = new UserSettingGroup();
            newConfig.ObjectState = ObjectState.Added;
            var response = settingDialogHandler.ShowEditUserSettingGroup(newConfig, "New User Setting", TelerikTheme);

            if (response == null || response.Response == System.Windows.Forms.DialogResult.Cancel)
                return;

            UserSettingGroups.Add(newConfig);
        }
    }
}
