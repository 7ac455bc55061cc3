/*
 * Declares the three dialogs of the SIP extension screens, each styled by the Telerik theme passed
 * in. The history dialog is awaited and returns a plain result. Group update and detail return the
 * edited extensions in a typed result. The caller supplies the lookup lists for states, companies,
 * employees, mobiles and phone types.
 */
using elbeLix;
using SIPExtensionSystem.Presentation;
using System.Collections.Generic;
using System.Threading.Tasks;
using Telerik.Windows.Controls;
using WPFDialogs.DialogResults;

namespace SIPExtensionSystem.Interfaces.Dialogs
{
    /// <summary>
    /// Opens the extension history, group update and detail dialogs; implemented by
    /// SIPExtensionSystemDialog.
    /// </summary>
    public interface ISIPExtensionSystemDialog
    {
        Task<DialogResult> ShowSIPExtensionViewHistoryDialog(SIPExtension sipExtension, Theme telerikTheme);
        DialogResult<List<SIPExtension>> ShowSIPExtensionGroupUpdateDialog(List<SIPExtension> sipExtensions, List<KeyValuePair<int?, string>> sipExtensionStates, List<Company> companies, int companyId, int wlOperator, Theme telerikTheme);
        DialogResult<SIPExtension> ShowSIPExtensionDetailDialog(SIPExtension value, List<KeyValuePair<int?, string>> sipExtensionStates, List<Company> companies, List<KeyValuePair<int?, string>> employees, List<KeyValuePair<int?, string>> mobiles, List<KeyValuePair<string, string>> phoneTypes, Theme telerikTheme, string titel);
    }
}
