using IdentityService.DTO;
using IdentityWPF.Presentations;
using System.Collections.Generic;
using WPFDialogs.DialogResults;

namespace IdentityWPF.Services.Interfaces
{
    /// <summary>
    /// Opens the identity dialogs; the edit dialogs return how the user closed them.
    /// </summary>
    public interface IIdentityDialog
    {
        void ShowScheduleReset();
        DialogResult ShowEditClientSecret(ClientSecret value, string title);
        DialogResult ShowEditClientSecretFunction(ClientSecretFunction value, string title, List<Function> functions, List<ClientSecretSimpleDTO> secrets);
    }
}
