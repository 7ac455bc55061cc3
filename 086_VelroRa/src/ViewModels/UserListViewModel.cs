/*
 * Lists the users of the current operator and company and runs each user action directly against
 * IUserService, changing the observable collection only after the call succeeds. Creating a user
 * picks an employee, from the employee client's simple list, in a dialog. Closing, opening and
 * deleting first ask for a Yes/No/Cancel confirmation, and a password change collects the new
 * password in a dialog. Closing and opening both call SetClosedUser: closing sends the current UTC
 * time, and opening sends a default value to clear it. Loading and deferred search use the same
 * isLoaded and searchAfterLoad flags as the license list, and the action methods all work on
 * SelectedUser.
 */
using Authentication;
using AutoMapper;
using CommonDTO;
using Events;
using Microsoft.Extensions.Configuration;
using VelroRa.Interfaces;
using VelroRa.Interfaces.Services;
using VelroRa.Presentations;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Forms;
using WPFDialogs.DialogResults;
using WPFDialogs.Interfaces;
using WpfControls;
using WpfControls.Layout;
using Caliburn.Micro;
using VelroRaSystem.Contracts.DTOs;
using Translations;
using EmployeeService.Contracts.DTOs;
using MessageBox = System.Windows.Forms.MessageBox;
using DialogResult = System.Windows.Forms.DialogResult;
using ApiClients.EmployeeAPI;

namespace VelroRa.ViewModels
{
    public class UserListViewModel : CommonListViewModel
    {
        #region Init -----------------------------
        private readonly IUserService service;
        private readonly IDialogHandler dialogHandler;
        private readonly ITokenManager tokenManager;
        private readonly IEmployeeClient employeeClient;
        private readonly IVelroRaDialog dialogs;

        private User selectedUser;

        /// <summary>
        /// While isLoaded is false, HandleSearch only stores the text and sets searchAfterLoad, and
        /// LoadData replays that search after the rows are in place.
        /// </summary>
        private bool isLoaded = false;
        private bool searchAfterLoad = false;
        #endregion

        #region Parameters -----------------------------
        /// <summary>
        /// The row count text is refreshed only when a new collection is assigned; Users.Add and
        /// Users.Remove in the action methods do not run this setter.
        /// </summary>
        private ObservableCollection<User> users = new();
        public ObservableCollection<User> Users
        {
            get
            {
                return users;
            }
            set
            {
                // The comparison is by reference, so assigning the same instance again does
                // nothing.
                if (users == value)
                    return;
                users = value;
                SetRowCountText();
                NotifyOfPropertyChange(() => Users);
            }
        }

        private List<User> selectedUsers = new List<User>();
        public List<User> SelectedUsers
        {
            get
            {
                return selectedUsers;
            }
            set
            {
                if (selectedUsers == value)
                    return;
                selectedUsers = value;
                SetRowCountText();
                NotifyOfPropertyChange(() => SelectedUsers);
            }
        }
        public User SelectedUser
        {
            get
            {
                return selectedUser;
            }
            set
            {
                if (selectedUser == value)
                    return;
                selectedUser = value;
                // The event carries the new value, null when the selection is cleared, and this
                // view model's runtime type.
                EventAggregator.PublishOnCurrentThread(new SelectionChangedEvent(value, this.GetType()));
                NotifyOfPropertyChange(() => SelectedUser);
            }
        }
        #endregion

        #region Constructor -----------------------------
        public UserListViewModel(IConfiguration configuration, IEventAggregator eventAggregator, IUserService service, IDialogHandler dialogHandler, ITokenManager tokenManager, IEmployeeClient employeeClient, IVelroRaDialog dialogs) : base(configuration, eventAggregator)
        {
            this.service = service;
            this.dialogHandler = dialogHandler;
            this.tokenManager = tokenManager;
            this.employeeClient = employeeClient;
            this.dialogs = dialogs;
        }
        #endregion

        #region IViewModel implementation -----------------------------
        public override async Task LoadData()
        {
            try
            {
                isLoaded = false;
                ShowBusyIndicator = true;
                // The list is emptied before the fetch, so the grid is blank while loading and
                // stays empty if the call fails.
                Users = new ObservableCollection<User>();

                ResponseDTO<List<User>> response = await service.GetUsers(WloperatorId, CompanyId);
                if (!response.Success)
                {
                    dialogHandler.ShowErrors(Translation.GetTranslation("Load Users"), response.Errors);
                    return;
                }

                // Every loaded user is marked Unchanged.
                response.Data.ForEach(User =>
                {
                    User.ObjectState = ObjectState.Unchanged;
                });

                Users = new ObservableCollection<User>(response.Data);
                isLoaded = true;

                if (searchAfterLoad)                                        // Om sökning har anropats innan LoadData är helt klar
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
        /// CreateUser is async void, so HandleNewEvent returns once the first await inside it
        /// starts, before the user has been created.
        /// </summary>
        public override void HandleNewEvent() => CreateUser();

        public async void CreateUser()
        {
            try
            {
                // The busy indicator stays on while the employee list loads and also while the
                // dialog is open, because the dialog is shown inside the same try block.
                ShowBusyIndicator = true;
                List<EmployeeSimpleDTO> employees = await employeeClient.GetEmployeesSimple(CompanyId, false);

                WPFDialogs.DialogResults.DialogResult<Models.CreateUser> dialog = dialogs.ShowCreateUserEmployee(employees, TelerikTheme, Translation.GetTranslation("Create new User"));
                // A cancelled or closed dialog, or one with no data, ends here, and finally turns
                // the busy indicator off.
                if (dialog == null || dialog.Response != System.Windows.Forms.DialogResult.OK || dialog.Data == null)
                    return;

                // Only the chosen EmployeeId is sent with the operator and company; the user
                // returned by the service is marked Unchanged and appended.
                ResponseDTO<User> response = await service.CreateUser(this.WloperatorId, this.CompanyId, dialog.Data.EmployeeId);
                if (!response.Success)
                {
                    dialogHandler.ShowErrors(Translation.GetTranslation("Create new User"), response.Errors);
                    return;
                }

                response.Data.ObjectState = ObjectState.Unchanged;
                Users.Add(response.Data);
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }

        /// <summary>
        /// Sends only the selected user's identifying ids. On success the selected row is removed
        /// and the service's copy is appended at the end of the list.
        /// </summary>
        public async void UpdateUser()
        {
            if (SelectedUser == null) return;
            try
            {
                ShowBusyIndicator = true;

                ResponseDTO<User> response = await service.UpdateUser(this.SelectedUser.WLOperatorId, this.SelectedUser.CompanyId, this.SelectedUser.EmployeeId);
                if (!response.Success)
                {
                    dialogHandler.ShowErrors(Translation.GetTranslation("Update User"), response.Errors);
                    return;
                }

                Users.Remove(SelectedUser);
                response.Data.ObjectState = ObjectState.Unchanged;
                Users.Add(response.Data);
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }

        public async void CloseUser()
        {
            if (SelectedUser == null) return;

            // Only Yes continues; No and Cancel both return before any service call.
            var confirmResult = System.Windows.Forms.MessageBox.Show(
                Translation.GetTranslation("Are you sure you want to close User?"),
                Translation.GetTranslation("Close User"),
                System.Windows.Forms.MessageBoxButtons.YesNoCancel,
                System.Windows.Forms.MessageBoxIcon.Question);

            if (!(confirmResult == DialogResult.Yes))
            {
                return;
            }

            try
            {
                ShowBusyIndicator = true;

                // The same UTC value is sent and then stored on the local row, so the row matches
                // what was sent without a reload.
                DateTime closeDate = DateTime.UtcNow;
                ResponseDTO<User> response = await service.SetClosedUser(SelectedUser.WLOperatorId, SelectedUser.CompanyId, SelectedUser.EmployeeId, closeDate);

                if (!response.Success)
                {
                    dialogHandler.ShowErrors(Translation.GetTranslation("Close User"), response.Errors);
                    return;
                }

                // The selected row is updated in place; the response's data is not used.
                SelectedUser.Closed = closeDate;
                SelectedUser.ObjectState = ObjectState.Unchanged;
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }

        public async void OpenUser()
        {
            if (SelectedUser == null) return;

            var confirmResult = System.Windows.Forms.MessageBox.Show(
                Translation.GetTranslation("Are you sure you want to open User?"),
                Translation.GetTranslation("Open User"),
                System.Windows.Forms.MessageBoxButtons.YesNoCancel,
                System.Windows.Forms.MessageBoxIcon.Question);

            if (!(confirmResult == DialogResult.Yes))
            {
                return;
            }

            try
            {
                ShowBusyIndicator = true;

                // The close date is passed as default to reopen the user, and on success Closed is
                // cleared to null on the local row.
                ResponseDTO<User> response = await service.SetClosedUser(SelectedUser.WLOperatorId, SelectedUser.CompanyId, SelectedUser.EmployeeId, default);

                if (!response.Success)
                {
                    dialogHandler.ShowErrors(Translation.GetTranslation("Open User"), response.Errors);
                    return;
                }

                SelectedUser.Closed = default(DateTime?);
                SelectedUser.ObjectState = ObjectState.Unchanged;
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }

        /// <summary>
        /// The row is removed from the list only after the service confirms the delete, and
        /// failures leave it in place.
        /// </summary>
        public async void DeleteUser()
        {
            if (SelectedUser == null) return;

            var confirmResult = System.Windows.Forms.MessageBox.Show(
                Translation.GetTranslation("Are you sure you want to delete User?"),
                Translation.GetTranslation("Delete User"),
                System.Windows.Forms.MessageBoxButtons.YesNoCancel,
                System.Windows.Forms.MessageBoxIcon.Question);

            if (!(confirmResult == DialogResult.Yes))
            {
                return;
            }

            try
            {
                ShowBusyIndicator = true;

                ResponseDTO response = await service.DeleteUser(SelectedUser.WLOperatorId, SelectedUser.CompanyId, SelectedUser.EmployeeId);

                if (!response.Success)
                {
                    dialogHandler.ShowErrors(Translation.GetTranslation("Delete User"), response.Errors);
                    return;
                }

                Users.Remove(SelectedUser);
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }

        /// <summary>
        /// A cancelled dialog or an empty password returns before the busy indicator is set. The
        /// operator, company and employee ids go both as call arguments and inside the request,
        /// with HasPassword set to true.
        /// </summary>
        public async void ChangeUserPassword()
        {
            if (SelectedUser == null) return;

            string title = Translation.GetTranslation("Change password for") + ": " + SelectedUser.Firstname + " " + SelectedUser.Lastname;

            WPFDialogs.DialogResults.DialogResult<string> dialog = dialogs.ShowUserChangePassword(TelerikTheme, title);
            if (dialog == null || dialog.Response != System.Windows.Forms.DialogResult.OK || string.IsNullOrEmpty(dialog.Data))
            {
                return;
            }

            try
            {
                ShowBusyIndicator = true;

                UserSetPasswordDTO request = new()
                {
                    WLOperatorId = SelectedUser.WLOperatorId,
                    CompanyId = SelectedUser.CompanyId,
                    EmployeeId = SelectedUser.EmployeeId,
                    HasPassword = true,
                    Password = dialog.Data
                };
                ResponseDTO response = await service.SetUserPassword(SelectedUser.WLOperatorId, SelectedUser.CompanyId, SelectedUser.EmployeeId,
                    request);

                if (!response.Success)
                {
                    // Errors are shown under the same title as the dialog, and success shows an
                    // information box.
                    dialogHandler.ShowErrors(title, response.Errors);
                    return;
                }

                System.Windows.Forms.MessageBox.Show(
                    Translation.GetTranslation("Password has been changed"),
                    title,
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Information);
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }

        /// <summary>
        /// Until LoadData completes, only the latest text is kept, and it is searched once when
        /// loading finishes.
        /// </summary>
        public override void HandleSearch(string text)
        {
            if (isLoaded == false)                                          // Om LoadData inte är klar, lägg sökningen på kö till efter LoadData()
            {
                searchAfterLoad = true;
                SearchText = text;
            }
            else
                base.HandleSearch(text);
        }
        #endregion
    }
}
