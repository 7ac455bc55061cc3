/*
 * Runs a WPF dialog for creating a new personal access token or editing an existing one. Show
 * loads the functions available to EmployeeID and the company's employees, switches into edit mode
 * when given a token, then opens the window through the window manager and returns the result
 * field. The user moves functions between AvailableFunctions and AddedFunctions with AddFunction
 * and RemoveFunction. Ok then either generates a new token from the selected employee and the
 * added functions, or reconciles the claims and updates the existing token. Failed client
 * responses go through HandleAndShowErrors to the dialog handler.
 */
using ApiClients.EmployeeAPI;
using ApiClients.IdentityAPI;
using Caliburn.Micro;
using EmployeeService.Contracts.DTOs;
using IdentityService.DTO;
using Microsoft.Extensions.Configuration;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using WPFDialogs.DialogResults;
using WPFDialogs.Interfaces;
using IEmployeeClient = ApiClients.EmployeeAPI.IEmployeeClient;

namespace PersonalAccessTokens.ViewModels.Dialogs
{
    public class CreateTokenDialogViewModel : Screen
    {
        /// <summary>
        /// These IDs are fixed at construction. CompanyID and WLOperatorID are stamped onto new
        /// tokens, CompanyID also scopes the employee lookup, and EmployeeID decides which
        /// functions LoadData offers.
        /// </summary>
        private readonly int CompanyID;
        private readonly int WLOperatorID;
        private readonly int EmployeeID;

        /// <summary>
        /// Assigned only after a successful create or update, so Cancel or a failed save leaves it
        /// null on a fresh instance.
        /// </summary>
        private DialogResult<PersonalAccessTokenDTO> result;
        private readonly IRoleClient roleClient;
        private readonly IPATClient patClient;
        private readonly IEmployeeClient employeeClient;
        private readonly IWindowManager windowManager;
        private readonly IDialogHandler dialogHandler;
        private PersonalAccessTokenDTO token;
        private EmployeeSimpleDTO selectedEmployee;
        private List<EmployeeSimpleDTO> employees;
        private List<FunctionDTO> availableFunctions;
        private ObservableCollection<FunctionDTO> addedFunctions;
        private FunctionDTO selectedAddedFunction;


        public CreateTokenDialogViewModel(int companyID, int wloperatorID, int employeeID, IRoleClient roleClient, IPATClient patClient, IEmployeeClient employeeClient, IWindowManager windowManager, IDialogHandler dialogHandler)
        {
            this.CompanyID = companyID;
            this.WLOperatorID = wloperatorID;
            this.EmployeeID = employeeID;
            this.roleClient = roleClient;
            this.patClient = patClient;
            this.employeeClient = employeeClient;
            this.windowManager = windowManager;
            this.dialogHandler = dialogHandler;
            // Token and AddedFunctions start non-null so the view can bind at once and Show can
            // add existing claims without a null check.
            this.Token = new PersonalAccessTokenDTO();
            this.AddedFunctions = new ObservableCollection<FunctionDTO>();
        }

        /// <summary>
        /// Requires SelectedEmployee to be non-null, which Ok checks before calling GenerateToken.
        /// The claim list is rebuilt from AddedFunctions, replacing whatever it held, and ID.Value
        /// throws for a function without an ID.
        /// </summary>
        public void SetTokenStandardValues()
        {
            this.Token.TokenID = Guid.NewGuid();
            this.Token.EmployeeID = this.SelectedEmployee.Id;
            this.Token.CompanyID = this.CompanyID;
            this.Token.WLOperatorID = this.WLOperatorID;

            this.Token.Claims = AddedFunctions.Select(x => new PersonalAccessTokenClaimDTO() { RoleFunction = x.ID.Value }).ToList();
        }

        /// <summary>
        /// Returns the token string on success. On failure it shows the errors and returns null,
        /// which Ok treats as "stay open".
        /// </summary>
        public async Task<string> GenerateToken()
        {
            this.SetTokenStandardValues();
            ResponseDTO<string> createRes = await this.patClient.CreateToken(this.Token);
            if (createRes.Success)
                return createRes.Data;
            else
            {
                this.HandleAndShowErrors(createRes.Errors, "Could not create token");
                return null;
            }
        }

        /// <summary>
        /// Reconciles the existing claims in place, so claims that survive keep their IDs and new
        /// ones are sent with ID 0. Example: claims {3,5} and added functions {5,7} give a new
        /// claim 7, claim 3 is removed, and the result is {5,7}.
        /// </summary>
        public void AddOrRemoveClaims()
        {
            Token.Claims.AddRange(AddedFunctions.Where(x => !Token.Claims.Select(@as => @as.RoleFunction).ToList().Contains(x.ID.Value)).Select(x => new PersonalAccessTokenClaimDTO() { ID = 0, PersonalAccessTokenID = token.ID, RoleFunction = x.ID.Value }));
            Token.Claims.RemoveAll(x => !AddedFunctions.Select(e => e.ID).ToList().Contains(x.RoleFunction));
        }

        /// <summary>
        /// On success it shows a message, records an OK result carrying Token and closes the
        /// window. On failure the dialog stays open so the user can adjust and retry.
        /// </summary>
        public async Task UpdateToken()
        {
            this.AddOrRemoveClaims();
            ResponseDTO<PersonalAccessTokenDTO> updateRes = await this.patClient.UpdateToken(Token);
            if (updateRes.Success)
            {
                System.Windows.MessageBox.Show("Token successfully updated!");
                result = new DialogResult<PersonalAccessTokenDTO>(System.Windows.Forms.DialogResult.OK, Token);
                this.TryClose(true);
            }
            else
            {
                this.HandleAndShowErrors(updateRes.Errors, "Token could not be updated");
            }
        }

        /// <summary>
        /// Chooses between creating and updating by the Editing flag that Show sets. In create mode
        /// nothing is sent until an employee is selected.
        /// </summary>
        public async void Ok()
        {
            if (!Editing)
            {
                if (this.SelectedEmployee is null)
                {
                    System.Windows.MessageBox.Show("Please select an employee");
                    return;
                }
                string tokenString = await GenerateToken();
                if (!string.IsNullOrEmpty(tokenString))
                {
                    MessageBoxResult messageBoxResult = System.Windows.MessageBox.Show(
                        string.Format("Token successfully created: \n\n{0} \n\nClick Ok to automatically copy token to clipboard \n\nOBS: Make sure you save token, it will not be displayed again", tokenString), "Success", MessageBoxButton.OK
                    );

                    // The clipboard is written only when the message box returns OK.
                    if (messageBoxResult == MessageBoxResult.OK)
                    {
                        Clipboard.SetText(tokenString);
                    }


                    // Result is recorded before closing so that Show can hand it back to the
                    // caller.
                    result = new DialogResult<PersonalAccessTokenDTO>(System.Windows.Forms.DialogResult.OK, Token);
                    this.TryClose();
                }
            }
            else
            {
                await UpdateToken();
            }
        }

        public void Cancel()
        {
            // Closes without touching result, so the caller gets no OK result from a cancel.
            this.TryClose(true);
        }

        /// <summary>
        /// Expects the view to pass a RadAutoCompleteBox. The chosen function is moved by ID from
        /// AvailableFunctions to AddedFunctions and the box is cleared for the next pick.
        /// AvailableFunctions is a plain List, so the explicit notifications are what make the view
        /// refresh.
        /// </summary>
        public void AddFunction(FrameworkElement element)
        {
            RadAutoCompleteBox comboBox = element as RadAutoCompleteBox;
            if (comboBox.SelectedItem is null)
                return;

            int? selectedItemID = ((FunctionDTO)comboBox.SelectedItem).ID;

            AddedFunctions.Add(AvailableFunctions.FirstOrDefault(x => x.ID == selectedItemID));
            AvailableFunctions.Remove(AvailableFunctions.First(x => x.ID == selectedItemID));
            comboBox.SelectedItem = null;

            NotifyOfPropertyChange(() => AddedFunctions);

            NotifyOfPropertyChange(() => AvailableFunctions);
        }

        /// <summary>
        /// Reverse of AddFunction for the ListBox of added functions. The function returned to
        /// AvailableFunctions is re-sorted so it reappears in ID order.
        /// </summary>
        public void RemoveFunction(FrameworkElement element)
        {
            ListBox listbox = element as ListBox;
            if (listbox.SelectedItem is null)
                return;

            int? selectedItemID = ((FunctionDTO)listbox.SelectedItem).ID;

            AvailableFunctions.Add(AddedFunctions.FirstOrDefault(x => x.ID == selectedItemID));
            SortFunctionsByID();
            AddedFunctions.Remove(AddedFunctions.First(x => x.ID == selectedItemID));
            listbox.SelectedItem = null;

            NotifyOfPropertyChange(() => AddedFunctions);
            NotifyOfPropertyChange(() => AvailableFunctions);
        }

        /// <summary>
        /// Replaces the list rather than sorting it in place, so the setter raises a change
        /// notification. OrderBy puts null IDs first.
        /// </summary>
        public void SortFunctionsByID()
        {
            AvailableFunctions = AvailableFunctions.OrderBy(x => x.ID).ToList();
        }

        #region Properties
        public PersonalAccessTokenDTO Token
        {
            get => token;
            set
            {
                token = value;
                NotifyOfPropertyChange(() => Token);
            }
        }
        public EmployeeSimpleDTO SelectedEmployee
        {
            get => selectedEmployee;
            set { selectedEmployee = value; NotifyOfPropertyChange(() => SelectedEmployee); }
        }
        public List<EmployeeSimpleDTO> Employees
        {
            get => employees;
            set
            {
                employees = value;
                NotifyOfPropertyChange(() => Employees);
            }
        }
        public ObservableCollection<FunctionDTO> AddedFunctions
        {
            get => addedFunctions;
            set
            {
                addedFunctions = value;
                NotifyOfPropertyChange(() => AddedFunctions);
            }
        }
        public FunctionDTO SelectedAddedFunction
        {
            get => selectedAddedFunction;
            set { selectedAddedFunction = value; NotifyOfPropertyChange(() => SelectedAddedFunction); }
        }
        public List<FunctionDTO> AvailableFunctions
        {
            get => availableFunctions;
            set
            {
                availableFunctions = value;
                NotifyOfPropertyChange(() => AvailableFunctions);
            }
        }
        /// <summary>
        /// Recomputed from UTC now on every read, so the expiration range runs from tomorrow to one
        /// year ahead. Show uses FirstSelectableDate as the default expiration for new tokens.
        /// </summary>
        public DateTime FirstSelectableDate { get => DateTime.UtcNow.AddDays(1); }
        public DateTime LastSelectableDate { get => DateTime.UtcNow.AddYears(1); }
        public bool Editing { get; set; }
        /// <summary>
        /// Inverse of Editing, exposed for bindings that need the create-mode state.
        /// </summary>
        public bool Creating { get => !Editing; }
        #endregion
        #region Helpers
        /// <summary>
        /// Puts every error under the single message key, with each error code converted to a
        /// string, and passes the map to the dialog handler.
        /// </summary>
        public void HandleAndShowErrors(List<ErrorDTO> errors, string message)
        {
            Dictionary<string, List<WPFDialogs.Presentation.Error>> errorMap = new Dictionary<string, List<WPFDialogs.Presentation.Error>>();
            List<WPFDialogs.Presentation.Error> errorList = new List<WPFDialogs.Presentation.Error>();
            foreach (ErrorDTO e in errors)
                errorList.Add(new WPFDialogs.Presentation.Error(e.Code.ToString(), e.Message));

            errorMap.Add(message, errorList);
            this.dialogHandler.ShowErrors(errorMap, null);
        }
        /// <summary>
        /// Must finish before Show's edit setup, which matches existing claims against
        /// AvailableFunctions and Employees. Functions are mapped to the local FunctionDTO and
        /// sorted by ID.
        /// </summary>
        public async Task LoadData()
        {
            List<IdentityService.DTO.Function> functionResponse = await roleClient.GetFunctionsByUser(EmployeeID);
            this.AvailableFunctions = functionResponse.Select(x => new FunctionDTO() { ID = x.ID, Name = x.Name }).ToList();
            this.SortFunctionsByID();

            Employees = await employeeClient.GetEmployeesSimple(CompanyID, false);
        }

        /// <summary>
        /// A null tokenDTO means create mode with a default expiration. Otherwise the given token
        /// is edited directly and its claims are moved into AddedFunctions.
        /// </summary>
        public async Task<DialogResult<PersonalAccessTokenDTO>> Show(PersonalAccessTokenDTO tokenDTO)
        {
            await this.LoadData();

            if (tokenDTO != null)
            {
                Editing = true;
                Token = tokenDTO;
                // Stays null if the token's employee is not in the company's simple employee list.
                SelectedEmployee = Employees.FirstOrDefault(x => x.Id == tokenDTO.EmployeeID);

                foreach (PersonalAccessTokenClaimDTO claim in tokenDTO.Claims)
                {
                    // Claims whose function is not available to this employee still appear as a
                    // bare FunctionDTO carrying only the ID, so AddOrRemoveClaims keeps them. For
                    // example, claim 9 that is missing from the list shows as "9 : ". Removing
                    // that missing item then does nothing.
                    AddedFunctions.Add(AvailableFunctions.FirstOrDefault(x => x.ID == claim.RoleFunction) ?? new FunctionDTO() { ID = claim.RoleFunction });
                    AvailableFunctions.Remove(AvailableFunctions.FirstOrDefault(x => x.ID == claim.RoleFunction));
                }
                NotifyOfPropertyChange(() => AddedFunctions);
                NotifyOfPropertyChange(() => AvailableFunctions);
            }
            else
            {
                Editing = false;
                Token.ExpirationDate = FirstSelectableDate;
            }


            // Caliburn's window manager applies these expando properties to the window by name.
            // The title reads "Create token" in both modes.
            dynamic settings = new System.Dynamic.ExpandoObject();
            settings.WindowStyle = System.Windows.WindowStyle.ThreeDBorderWindow;
            settings.ShowInTaskbar = true;
            settings.WindowState = System.Windows.WindowState.Normal;
            settings.ResizeMode = System.Windows.ResizeMode.NoResize;
            settings.MinWidth = 300;
            settings.Title = "Create token";

            windowManager.ShowDialog(this, null, settings);
            return result;
        }

        #endregion
    }

    /// <summary>
    /// Local view-side shape of a function. DisplayName joins ID and name, so ID 4 with Name "Read"
    /// shows as "4 : Read".
    /// </summary>
    public class FunctionDTO
    {
        public int? ID { get; set; }
        public string Name { get; set; }

        public string DisplayName
        {
            get { return $"{ID} : {Name}"; }
        }
    }
}
