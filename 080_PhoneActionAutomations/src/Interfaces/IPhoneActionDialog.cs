/*
 * Declares one awaitable dialog that shows a phone automation's change history, styled with the
 * given Telerik theme; the title may be left out.
 */
using PhoneActionAutomations.Presentations;
using System.Threading.Tasks;
using Telerik.Windows.Controls;
using WPFDialogs.DialogResults;

namespace PhoneActionAutomations.Interfaces
{
    /// <summary>
    /// Opens the phone automation dialogs.
    /// </summary>
    public interface IPhoneActionDialog
    {
        Task<DialogResult> ShowPhoneAutomationHistory(PhoneAutomation phoneAutomation, Theme telerikTheme, string title = null);
    }
}
