/*
 * Loads cancellation categories, user licenses and users, in that order, for the current operator
 * and company, then fills each license's employee and category names from the cached lists. Each
 * row is marked Unchanged so that later edits can be tracked through ObjectState. New and edited
 * rows are changed in memory through a detail dialog. SaveData later sends every changed row to
 * create, update or delete, and swaps each successful row for the copy the service returns. A
 * search that arrives before loading finishes is stored in SearchText and run again at the end of
 * LoadData.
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
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Windows.Forms;
using WPFDialogs.DialogResults;
using DialogResult = System.Windows.Forms.DialogResult;
using WPFDialogs.Interfaces;
using WpfControls;
using WpfControls.Layout;
using Caliburn.Micro;
using VelroRaSystem.Contracts.DTOs;
using Translations;
using EmployeeService.Contracts.DTOs;
using CommonDTO.Extensions;

namespace VelroRa.ViewModels
{
    public class UserLicenseListViewModel : CommonListViewModel
    {
        #region Init -----------------------------
        private readonly IUserLicenseService service;
        private readonly IDialogHandler dialogHandler;
        private readonly IVelroRaDialog dialogs;
        private readonly IUserService userService;
        private readonly ILicenseService licenseService;
        private readonly ITokenManager tokenManager;

        private UserLicense selectedUserLicense;
        /// <summary>
        /// isLoaded and searchAfterLoad work as a pair: while isLoaded is false, HandleSearch only
        /// sets searchAfterLoad, and LoadData runs the stored search once the rows are in place.
        /// </summary>
        private bool isLoaded = false;
        private bool searchAfterLoad = false;
        #endregion

        #region Parameters -----------------------------
        /// <summary>
        /// Only assigning a new collection runs this setter and refreshes the row count text; the
        /// Add and Remove calls made in SaveData and HandleNewEvent change the same instance
        /// without passing through it.
        /// </summary>
        private ObservableCollection<UserLicense> userLicenses = new();
        public ObservableCollection<UserLicense> UserLicenses
        {
            get { return userLicenses; }
            set
            {
                // The comparison is by reference, so assigning the same collection instance again
                // skips both the row count refresh and the change notification.
                if (userLicenses == value)
                    return;
                userLicenses = value;
                SetRowCountText();
                NotifyOfPropertyChange(() => UserLicenses);
            }
        }

        private List<UserLicense> selectedUserLicenses = new List<UserLicense>();
        public List<UserLicense> SelectedUserLicenses
        {
            get { return selectedUserLicenses; }
            set
            {
                if (selectedUserLicenses == value)
                    return;
                selectedUserLicenses = value;
                SetRowCountText();
                NotifyOfPropertyChange(() => SelectedUserLicenses);
            }
        }
        public UserLicense SelectedUserLicense
        {
            get { return selectedUserLicense; }
            set
            {
                if (selectedUserLicense == value)
                    return;
                selectedUserLicense = value;
                // The event carries the new value, which is null when the selection is cleared,
                // together with this view model's runtime type.
                EventAggregator.PublishOnCurrentThread(new SelectionChangedEvent(value, this.GetType()));
                NotifyOfPropertyChange(() => SelectedUserLicense);
            }
        }

        private List<User> users = new List<User>();
        public List<User> Users
        {
            get { return users; }
            set
            {
                if (users == value)
                    return;
                users = value;
                NotifyOfPropertyChange(() => Users);
            }
        }

        private List<CancellationCategoryDTO> cancellationCategories = new List<CancellationCategoryDTO>();
        public List<CancellationCategoryDTO> CancellationCategories
        {
            get { return cancellationCategories; }
            set
            {
                if (cancellationCategories == value)
                    return;
                cancellationCategories = value;
                NotifyOfPropertyChange(() => CancellationCategories);
            }
        }
        #endregion

        #region Constructor -----------------------------
        public UserLicenseListViewModel(IConfiguration configuration, IEventAggregator eventAggregator, IUserLicenseService service, IDialogHandler dialogHandler, IVelroRaDialog dialogs, IUserService userService, ILicenseService licenseService, ITokenManager tokenManager) : base(configuration, eventAggregator)
        {
            this.service = service;
            this.dialogHandler = dialogHandler;
            this.dialogs = dialogs;
            this.userService = userService;
            this.licenseService = licenseService;
            this.tokenManager = tokenManager;
        }
        #endregion

        #region IViewModel implementation -----------------------------
        public override async Task LoadData()
        {
            try
            {
                // Resetting isLoaded at the start means searches made during a reload are also
                // deferred.
                isLoaded = false;
                ShowBusyIndicator = true;

                //// Hämta kategorier först
                ResponseDTO<List<CancellationCategoryDTO>> categoriesResponse = await licenseService.GetCancellationCategories(WloperatorId);
                // Any failed call shows its errors and returns early, and the finally block still
                // hides the busy indicator; isLoaded stays false, so later searches keep being
                // queued.
                if (!categoriesResponse.Success)
                {
                    dialogHandler.ShowErrors(Translation.GetTranslation("Load Categories"), categoriesResponse.Errors);
                    return;
                }
                // The categories are stored before the licenses are fetched because the name
                // lookup below reads CancellationCategories.
                CancellationCategories = categoriesResponse.Data;

                //// Sen hämta user licenses
                ResponseDTO<List<UserLicense>> response = await service.GetUserLicenses(WloperatorId, CompanyId);
                if (!response.Success)
                {
                    dialogHandler.ShowErrors(Translation.GetTranslation("Load Customer Licenses"), response.Errors);
                    return;
                }

                // If loading the users fails, the licenses fetched above are dropped and the
                // UserLicenses already on screen are left as they were.
                ResponseDTO<List<User>> userResponse = await userService.GetUsers(WloperatorId, CompanyId);
                if (!userResponse.Success)
                {
                    dialogHandler.ShowErrors(Translation.GetTranslation("Load Users"), userResponse.Errors);
                    return;
                }
                Users = userResponse.Data;

                //// Sätt employeeName och categoryName
                response.Data.ForEach(license =>
                {
                    // The employee is matched on EmployeeId. A user with Firstname "A" and
                    // Lastname "B" gives "A B"; a license with no matching user gets an empty
                    // string.
                    User empl = Users.Where(x => x.EmployeeId == license.EmployeeId).FirstOrDefault();
                    license.EmployeeName = empl == null ? string.Empty : empl.Firstname + " " + empl.Lastname;

                    //// Hämta category label från den redan hämtade listan
                    CancellationCategoryDTO category = CancellationCategories
                        .Where(x => x.Id == license.CancellationCategoryId)
                        .FirstOrDefault();
                    // A license whose CancellationCategoryId matches no category gets a null name.
                    license.CancellationCategoryName = category?.Label;

                    // The row is marked Unchanged after its display names are set, so that
                    // SaveData, which skips Unchanged rows, has nothing to send for freshly loaded
                    // data.
                    license.ObjectState = ObjectState.Unchanged;
                });

                // A new collection is assigned rather than filled in place, so that the setter
                // refreshes the row count and notifies the view.
                UserLicenses = new ObservableCollection<UserLicense>(response.Data);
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
        /// Rows are saved one at a time in collection order, and one failure does not stop the
        /// rest. The method returns true when there was nothing to save or every call succeeded,
        /// and false after the collected errors are shown.
        /// </summary>
        public override async Task<bool> SaveData()
        {
            try
            {
                // ToList takes a snapshot, which is needed because the loop below removes rows
                // from UserLicenses and adds rows to it; enumerating the live collection while it
                // changes would throw.
                List<UserLicense> changedRows = UserLicenses.Where(x => x.ObjectState != ObjectState.Unchanged).ToList();
                if (changedRows.Count == 0)
                    return true;

                // The busy indicator is turned on only after the empty check, but the finally
                // block clears it on both paths.
                ShowBusyIndicator = true;
                Dictionary<string, List<ErrorDTO>> errors = new Dictionary<string, List<ErrorDTO>>();

                foreach (UserLicense row in changedRows)
                {
                    ResponseDTO<UserLicense> response;
                    // Added rows go to create, Deleted to delete, and any other non-Unchanged
                    // state goes to update. A delete is addressed only by operator, company and
                    // employee, not by the row's Id.
                    if (row.ObjectState == ObjectState.Added)
                        response = await service.CreateUserLicense(row.WLOperatorId, row.CompanyId, row.EmployeeId, row);
                    else if (row.ObjectState == ObjectState.Deleted)
                    {
                        ResponseDTO deleted = await service.DeleteUserLicense(row.WLOperatorId, row.CompanyId, row.EmployeeId);
                        // The plain delete result is wrapped in a generic response with no Data,
                        // so a successful delete removes the row below and nothing is added back.
                        response = deleted.Success ? new ResponseDTO<UserLicense>() { Success = true } : new ResponseDTO<UserLicense>(deleted.Errors);
                    }
                    else
                        response = await service.UpdateUserLicense(row.WLOperatorId, row.CompanyId, row.EmployeeId, row);

                    if (!response.Success)
                    {
                        // Errors are keyed by row Id. Failing new rows all have Id 0, so their
                        // errors are combined under that key.
                        string errorKey = $"{row.Id}";
                        errors.AddErrors(errorKey, response.Errors);
                    }
                    else
                    {
                        //// Om response innehåller ny data
                        UserLicenses.Remove(row);
                        // The row has already been removed at this point. When the service returns
                        // data, that copy is appended, so a saved row moves to the end of the
                        // list. A failed row stays in place with its state unchanged, so the next
                        // save tries it again.
                        if (response != null && response.Data != null)
                        {
                            // EmployeeName is copied from the local row, and the category name is
                            // looked up from the cached list as in LoadData.
                            response.Data.EmployeeName = row.EmployeeName;

                            //// Hämta category label från den redan hämtade listan
                            CancellationCategoryDTO category = CancellationCategories
                                .Where(x => x.Id == response.Data.CancellationCategoryId)
                                .FirstOrDefault();
                            response.Data.CancellationCategoryName = category?.Label;

                            // The returned copy is marked Unchanged so the next SaveData skips it.
                            response.Data.ObjectState = ObjectState.Unchanged;
                            UserLicenses.Add(response.Data);
                        }
                    }
                }

                if (errors.Count > 0)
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
        /// Builds an Added row with Id 0 for the current operator and company, with StartDate set
        /// to now. The row is added to the list only when the dialog returns OK, and it stays in
        /// memory until SaveData runs.
        /// </summary>
        public override void HandleNewEvent()
        {
            UserLicense row = new UserLicense
            {
                Id = 0,
                WLOperatorId = this.WloperatorId,
                CompanyId = CompanyId,
                StartDate = DateTime.Now,
                ObjectState = ObjectState.Added
            };

            DialogResult<UserLicense> response = dialogs.ShowUserLicenseDetail(row, Users, CancellationCategories, TelerikTheme, Translation.GetTranslation("New User License"));

            // A null result or any response other than OK discards the new row and leaves the list
            // unchanged.
            if (response == null || response.Response != DialogResult.OK)
                return;

            // The display names are filled from the cached users and categories, in the same way
            // as in LoadData.
            User empl = Users.Where(x => x.EmployeeId == response.Data.EmployeeId).FirstOrDefault();
            response.Data.EmployeeName = empl == null ? string.Empty : empl.Firstname + " " + empl.Lastname;
            CancellationCategoryDTO category = CancellationCategories.Where(x => x.Id == response.Data.CancellationCategoryId).FirstOrDefault();
            response.Data.CancellationCategoryName = category?.Label;
            UserLicenses.Add(response.Data);
        }

        /// <summary>
        /// The dialog edits the row in place, so a snapshot is taken first. On cancel the snapshot
        /// is copied back and the earlier ObjectState is restored explicitly, which keeps an Added
        /// row from being sent as an update.
        /// </summary>
        public void OpenUserLicense(UserLicense value)
        {
            UserLicense detail = new UserLicense();
            ObjectState objectState = value.ObjectState;
            ObjectManipulator.CopyProperties(value, detail);

            string title = Translation.GetTranslation("Edit User License") + ": " + value.EmployeeName;
            DialogResult<UserLicense> response = dialogs.ShowUserLicenseDetail(value, Users, CancellationCategories, TelerikTheme, title);

            if (response == null || response.Response != DialogResult.OK)
            {
                ObjectManipulator.CopyProperties(detail, value);
                value.ObjectState = objectState;
            }
            else
            {
                // On OK the dialog has already edited value in place, so only the derived display
                // names are refreshed here.
                var employee = Users.Where(x => x.EmployeeId == response.Data.EmployeeId).FirstOrDefault();
                value.EmployeeName = employee == null ? string.Empty : employee.Firstname + " " + employee.Lastname;
                CancellationCategoryDTO category = CancellationCategories.Where(x => x.Id == value.CancellationCategoryId).FirstOrDefault();
                value.CancellationCategoryName = category?.Label;
            }
        }

        /// <summary>
        /// Refreshes CancellationCategoryName for the selected license from its current
        /// CancellationCategoryId. It does nothing when no license is selected and does not read
        /// sender or e.
        /// </summary>
        internal void CancellationCategoryChanged(object sender, SelectionChangedEventArgs e)
        {
            //// Uppdatera CancellationCategoryName när category ändras
            if (SelectedUserLicense == null)
                return;

            //// Hämta den nya category label från den sparade listan
            CancellationCategoryDTO category = CancellationCategories
                .Where(x => x.Id == SelectedUserLicense.CancellationCategoryId)
                .FirstOrDefault();
            
            SelectedUserLicense.CancellationCategoryName = category?.Label;
        }

        /// <summary>
        /// Until loading completes, only the latest text is kept. For example, typing "a" and then
        /// "ab" during a load leads to a single search for "ab" when LoadData finishes.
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
