/*
 * Contract for opening a switch box detail window and returning its dialog result.
 */
using SwitchBox.Presentation;
using WPFDialogs.DialogResults;

namespace SwitchBox.Interfaces
{
    public interface ISwitchBoxDialog
    {
        DialogResult<SwitchBoxModel> ShowSwitchBoxDetailDialog(SwitchBoxModel value, string title, bool changeActive);
    }
}
