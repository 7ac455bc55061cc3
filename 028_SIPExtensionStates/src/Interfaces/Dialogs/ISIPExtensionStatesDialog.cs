/*
 * Declares the two SIP extension state dialogs: a detail editor returning the edited state
 * synchronously, and a history viewer whose result arrives as a Task.
 */
using SIPExtensionStates.Presentation;
using System.Threading.Tasks;
using Telerik.Windows.Controls;
using WPFDialogs.DialogResults;

namespace SIPExtensionStates.Interfaces.Dialogs
{
    public interface ISIPExtensionStatesDialog
    {
        DialogResult<SIPExtensionState> ShowSIPExtensionStatesDetailDialog(SIPExtensionState value, int wlOperatorId, Theme telerikTheme, string title);
        Task<DialogResult> ShowSIPExtensionStatesViewHistoryDialog(SIPExtensionState sipExtensionState, Theme telerikTheme);
    }
}
