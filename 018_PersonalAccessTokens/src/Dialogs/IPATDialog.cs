using IdentityService.DTO;
using System.Threading.Tasks;
using WPFDialogs.DialogResults;

namespace PersonalAccessTokens.Dialogs
{
    /// <summary>
    /// Opens the token dialogs of the personal access token screen.
    /// </summary>
    public interface IPATDialog
    {
        /// <summary>
        /// A null token opens the dialog in create mode, a token opens it for editing. The result
        /// is null when the dialog was closed without a successful create or update.
        /// </summary>
        Task<DialogResult<PersonalAccessTokenDTO>> ShowCreateTokenDialog(PersonalAccessTokenDTO tokenDTO, int companyID, int wloperatorID, int employeeID);

        /// <summary>
        /// Asks for the new lifetime of a regenerated token; Data holds the number of days. The
        /// result is null when the dialog was closed without Ok.
        /// </summary>
        DialogResult<int> ShowRegenerateTokenDialog(PersonalAccessTokenDTO tokenDTO);
    }
}
