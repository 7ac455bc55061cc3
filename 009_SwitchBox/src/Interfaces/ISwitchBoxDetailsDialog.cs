/*
 * Contract for opening the extensions window of a switch box and returning its result.
 */
using SwitchBox.Presentation;
using WPFDialogs.DialogResults;

namespace SwitchBox.Interfaces
{
    public interface ISwitchBoxDetailsDialog
    {
        DialogResult<SwitchBoxModel> ShowSwitchBoxExtensionDialog(SwitchBoxModel value, string title, bool changeLeg);
    }
}
