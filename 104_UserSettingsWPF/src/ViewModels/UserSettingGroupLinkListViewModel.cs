/*
 * Maintains an editable grid of links between user setting groups and setting keys, tracking each
 * row's ObjectState locally and sending changes to the link service only on save. LoadData fetches
 * links, groups and setting keys, then fills each link's display names from the two lookup lists.
 * The same lists feed the edit dialog and the name refresh after each edit, so they must be loaded
 * before links are edited. RowDoubleClick and HandleNewEvent change rows through a dialog.
 * SaveData sends every non-Unchanged row to the create, delete or update call that matches its
 * state, then swaps saved rows for the returned copies.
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
using System.Windows.Controls;
using UserSettingsWPF.Interfaces;
using UserSettingsWPF.Interfaces.Services;
using UserSettingsWPF.Presentations;
using WpfControls;
using WpfControls.Layout;
using CommonDTO.Extensions;

namespace UserSettingsWPF.ViewModels
{
    public class UserSettingGroupLinkListViewModel : CommonListViewModel
    {
        private readonly IUserSettingGroupLinkService linkService;
        private readonly WPFDialogs.Interfaces.IDialogHandler dialogHandler;
        private readonly IUserSettingDialogHandler settingDialogHandler;
        private readonly ISettingKeyService settingService;
        private readonly IUserSettingGroupService groupService;
        private UserSettingGroupLink selectedUserSettingGroupLink;
        /// <summary>
        /// Starts empty so bindings and SaveData have a collection before the first load; LoadData
        /// swaps in a new instance rather than refilling this one.
        /// </summary>
        private ObservableCollection<UserSettingGroupLink> userSettingGroupLinks = new ObservableCollection<UserSettingGroupLink>();
        private List<UserSettingGroupLink> selectedUserSettingGroupLinks = new List<UserSettingGroupLink>();
        /// <summary>
        /// Lookup lists that turn GroupId and SettingId into names. They keep their previous
        /// contents when their service calls fail.
        /// </summary>
        private List<UserSettingGroup> groups = new List<UserSettingGroup>();
        private List<SettingKey> settings = new List<SettingKey>();

        public UserSettingGroupLinkListViewModel(IConfiguration configuration,
            IEventAggregator eventAggregator,
            IUserSettingGroupLinkService linkService,
            WPFDialogs.Interfaces.IDialogHandler dialogHandler,
            IUserSettingDialogHandler settingDialogHandler,
            ISettingKeyService settingService,
            IUserSettingGroupService groupService) : base(configuration, eventAggregator)
        {
            this.linkService = linkService;
            this.dialogHandler = dialogHandler;
            this.settingDialogHandler = settingDialogHandler;
            this.settingService = settingService;
            this.groupService = groupService;
        }

        public ObservableCollection<UserSettingGroupLink> UserSettingGroupLinks
        {
            get
            {
                return userSettingGroupLinks;
            }
            set
            {
                if (userSettingGroupLinks == value)
                    return;

                userSettingGroupLinks = value;
                NotifyOfPropertyChange(() => UserSettingGroupLinks);
            }
        }

        public List<UserSettingGroupLink> SelectedUserSettingGroupLinks
        {
            get
            {
                return selectedUserSettingGroupLinks;
            }
            set
            {
                if (value == selectedUserSettingGroupLinks)
                    return;

                selectedUserSettingGroupLinks = value;
                NotifyOfPropertyChange(() => SelectedUserSettingGroupLinks);
            }
        }

        public UserSettingGroupLink SelectedUserSettingGroupLink
        {
            get
            {
                return selectedUserSettingGroupLink;
            }
            set
            {
                if (value == selectedUserSettingGroupLink)
                    return;

                selectedUserSettingGroupLink = value;
                // Subscribers receive the new row, which may be null, and this view model's type,
                // before the binding is told the property changed.
                EventAggregator.PublishOnCurrentThread(new SelectionChangedEvent(value, GetType()));
                NotifyOfPropertyChange(() => SelectedUserSettingGroupLink);
            }
        }

        public List<UserSettingGroup> Groups
        {
            get
            {
                return groups;
            }
            set
            {
                if (value == groups)
                    return;

                groups = value;
                NotifyOfPropertyChange(() => Groups);
            }
        }

        public List<SettingKey> Settings
        {
            get
            {
                return settings;
            }
            set
            {
                if (value == settings)
                    return;

                settings = value;
                NotifyOfPropertyChange(() => Settings);
            }
        }

        /// <summary>
        /// The awaits run one after another with ConfigureAwait(true), so the collection and
        /// properties are set on the captured context, which WPF binding needs when that is the UI
        /// thread.
        /// </summary>
        public override async Task LoadData()
        {
            try
            {
                StartTime = Environment.TickCount;
                ShowBusyIndicator = true;
                var response = await linkService.GetGroupLinks().ConfigureAwait(true);

                // A failed link fetch stops the load before groups and settings are requested and
                // leaves the previous rows in place; the finally block still runs.
                if (!response.Success)
                {
                    dialogHandler.ShowErrors("Load User Settings", response.Errors);
                    return;
                }

                var groupResponse = await groupService.GetGroups().ConfigureAwait(true);
                var settingResponse = await settingService.GetSettingKeys().ConfigureAwait(true);

                // Group or setting failures are not reported; the old lookup list stays, and
                // MapNames then yields null names for ids it cannot match.
                if (groupResponse.Success)
                    Groups = groupResponse.Data;

                if (settingResponse.Success)
                    Settings = settingResponse.Data;

                UserSettingGroupLinks = new ObservableCollection<UserSettingGroupLink>(response.Data);

                // Runs last because it needs the new rows and both lookup lists; it also marks
                // every row Unchanged, so a fresh load leaves nothing for SaveData to send.
                MapNames();
            }
            finally
            {
                // Runs on success, early return or exception, so the busy indicator is always
                // cleared and the elapsed tick count is shown.
                ShowBusyIndicator = false;
                EndTime = Environment.TickCount;
                ShowLoadedTime();
                IsFirstLoad = false;
            }
        }

        /// <summary>
        /// Returns true only when at least one row was modified and every service call succeeded.
        /// False means either nothing to save or at least one error shown in a dialog; an exception
        /// from a service call propagates after the busy indicator is cleared.
        /// </summary>
        public override async Task<bool> SaveData()
        {
            try
            {
                ShowBusyIndicator = true;
                // ToList takes a snapshot, which lets the loop remove and add rows in
                // UserSettingGroupLinks without altering the sequence being enumerated.
                var modified = UserSettingGroupLinks.Where(x => x.ObjectState != ObjectState.Unchanged).ToList();

                if (!modified.Any())
                    return false;

                var errors = new Dictionary<string, List<ErrorDTO>>();

                // Rows are saved one at a time, and a failing row does not stop the ones after it.
                foreach (var setting in modified)
                {
                    ResponseDTO<UserSettingGroupLink> response;
                    if (setting.ObjectState == ObjectState.Added)
                    {
                        response = await linkService.CreateGroupLink(setting).ConfigureAwait(true);
                    }
                    else if (setting.ObjectState == ObjectState.Deleted)
                    {
                        // Delete returns no link, so success is turned into a response carrying
                        // the local row, giving all three branches the same shape for the check
                        // below.
                        var deleted = await linkService.DeleteGroupLink(setting.Id).ConfigureAwait(true);
                        response = deleted.Success ? new ResponseDTO<UserSettingGroupLink>(setting) : new ResponseDTO<UserSettingGroupLink>(deleted.Errors);
                    }
                    else
                    {
                        response = await linkService.UpdateGroupLink(setting).ConfigureAwait(true);
                    }

                    if (!response.Success)
                    {
                        // Keyed by Id. New rows that share an unassigned Id have their errors
                        // combined.
                        var errorKey = $"{setting.Id}";
                        errors.AddErrors(errorKey, response.Errors);
                        // Failed rows stay in the grid with their state as it was, so the next
                        // SaveData sends them again.
                        continue;
                    }
                    else
                    {
                        // The local row is replaced by the returned object, which is appended at
                        // the end, so saved rows move to the bottom of the grid; deleted rows are
                        // only removed.
                        UserSettingGroupLinks.Remove(setting);

                        if (setting.ObjectState != ObjectState.Deleted)
                        {
                            // The returned copy takes its names from the local row and is marked
                            // Unchanged so it is not sent again.
                            response.Data.GroupName = setting.GroupName;
                            response.Data.SettingName = setting.SettingName;
                            response.Data.ObjectState = ObjectState.Unchanged;
                            UserSettingGroupLinks.Add(response.Data);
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

        /// <summary>
        /// Each id is matched by a linear search of its lookup list; an id with no match gives a
        /// null name.
        /// </summary>
        private void MapNames()
        {
            foreach (var link in UserSettingGroupLinks)
            {
                link.GroupName = Groups.Where(x => x.Id == link.GroupId).FirstOrDefault()?.Name;
                link.SettingName = Settings.Where(x => x.Id == link.SettingId).FirstOrDefault()?.Name;
                link.ObjectState = ObjectState.Unchanged;
            }
        }

        /// <summary>
        /// The dialog edits the row in place. Unless it returns OK, the property copy taken
        /// beforehand is copied back, ObjectState is restored from its saved value, and the names
        /// are recomputed from the restored ids.
        /// </summary>
        public void RowDoubleClick(UserSettingGroupLink configValue)
        {
            UserSettingGroupLink original = new UserSettingGroupLink();
            var originalState = configValue.ObjectState;
            ObjectManipulator.CopyProperties(configValue, original);
            var response = settingDialogHandler.ShowEditUserSettingGroupLink(configValue, Groups, Settings, $"Edit: {configValue.Id}", TelerikTheme);

            if (response == null || response.Response != System.Windows.Forms.DialogResult.OK)
            {
                ObjectManipulator.CopyProperties(original, configValue);
                configValue.ObjectState = originalState;
                configValue.GroupName = Groups.Where(x => x.Id == configValue.GroupId).FirstOrDefault()?.Name;
                configValue.SettingName = Settings.Where(x => x.Id == configValue.SettingId).FirstOrDefault()?.Name;
            }
        }

        /// <summary>
        /// The new row stays Added until SaveData creates it. Only a null response or Cancel
        /// discards it, so any other dialog result adds it.
        /// </summary>
        public override void HandleNewEvent()
        {
            UserSettingGroupLink newConfig = new UserSettingGroupLink();
            newConfig.ObjectState = ObjectState.Added;
            // If Groups or Settings is empty, the matching Id keeps its default value.
            newConfig.GroupId = Groups.Any() ? Groups.First().Id : newConfig.GroupId;
            newConfig.SettingId = Settings.Any() ? Settings.First().Id : newConfig.SettingId;

            var response = settingDialogHandler.ShowEditUserSettingGroupLink(newConfig, Groups, Settings, "New User Setting Group Link", TelerikTheme);
            if (response == null || response.Response == System.Windows.Forms.DialogResult.Cancel)
                return;

            // Names come from whichever ids the dialog left on the row.
            newConfig.GroupName = Groups.Where(x => x.Id == newConfig.GroupId).FirstOrDefault()?.Name;
            newConfig.SettingName = Settings.Where(x => x.Id == newConfig.SettingId).FirstOrDefault()?.Name;
            UserSettingGroupLinks.Add(newConfig);
        }

        /// <summary>
        /// Refreshes the selected row's group name from its current GroupId. It reads
        /// SelectedUserSettingGroupLink, so a row must be selected when it runs; with no selection
        /// the access throws.
        /// </summary>
        internal void GroupChanged(object sender, SelectionChangedEventArgs e)
        {
            SelectedUserSettingGroupLink.GroupName = Groups.Where(x => x.Id == SelectedUserSettingGroupLink.GroupId).FirstOrDefault()?.Name;
        }
        /// <summary>
        /// Same as GroupChanged, for the setting name and SettingId.
        /// </summary>
        internal void SettingChanged(object sender, SelectionChangedEventArgs e)
        {
            SelectedUserSettingGroupLink.SettingName = Settings.Where(x => x.Id == SelectedUserSettingGroupLink.SettingId).FirstOrDefault()?.Name;
        }
    }
}
