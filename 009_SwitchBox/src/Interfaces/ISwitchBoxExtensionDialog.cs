/*
 * Contract for opening a single extension's details window and returning its dialog result.
 */
using SwitchBox.Presentation;
using WPFDialogs.DialogResults;

namespace SwitchBox.Interfaces
{
    public interface ISwitchBoxExtensionDialog
    {
        DialogResult<SwitchBoxExtensionModel> ShowSwitchBoxExtensionDetailsDialog(SwitchBoxExtensionModel value, string title);
    }
}
