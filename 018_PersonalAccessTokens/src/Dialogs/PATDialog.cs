/*
 * Opens the personal access token dialogs. It keeps the role, token and employee clients, the
 * window manager and the dialog handler from its constructor, passes them into a fresh view model
 * on each call and returns that view model's result.
 */
using ApiClients.IdentityAPI;
using Caliburn.Micro;
using IdentityService.DTO;
using PersonalAccessTokens.ViewModels.Dialogs;
using System.Threading.Tasks;
using WPFDialogs.DialogResults;
using WPFDialogs.Interfaces;
using IEmployeeClient = ApiClients.EmployeeAPI.IEmployeeClient;

namespace PersonalAccessTokens.Dialogs
{
    /// <summary>
    /// Builds a new dialog view model for every call, so no state carries over between dialogs.
    /// </summary>
    public class PATDialog : IPATDialog
    {
        private readonly IRoleClient roleClient;
        private readonly IPATClient patClient;
        private readonly IEmployeeClient employeeClient;
        private readonly IWindowManager windowManager;
        private readonly IDialogHandler dialogHandler;

        public PATDialog(IRoleClient roleClient, IPATClient patClient, IEmployeeClient employeeClient, IWindowManager windowManager, IDialogHandler dialogHandler)
        {
            this.roleClient = roleClient;
            this.patClient = patClient;
            this.employeeClient = employeeClient;
            this.windowManager = windowManager;
            this.dialogHandler = dialogHandler;
        }

        /// <summary>
        /// Awaits the create dialog, which gets the company, operator and employee IDs and every
        /// client; the given tokenDTO is passed to Show.
        /// </summary>
        public async Task<DialogResult<PersonalAccessTokenDTO>> ShowCreateTokenDialog(PersonalAccessTokenDTO tokenDTO, int companyID, int wloperatorID, int employeeID)
        {
            var dialog = new CreateTokenDialogViewModel(companyID, wloperatorID, employeeID, roleClient, patClient, employeeClient, windowManager, dialogHandler);

            return await dialog.Show(tokenDTO);
        }

        /// <summary>
        /// Synchronous, and the regenerate view model gets only the window manager, so the other
        /// clients are not used on this path.
        /// </summary>
        public DialogResult<int> ShowRegenerateTokenDialog(PersonalAccessTokenDTO tokenDTO)
        {
            var dialog = new RegenerateTokenDialogViewModel(windowManager);

            return dialog.Show(tokenDTO);
        }
    }
}
