using MobileCIDPlanner.Presentations;
using Telerik.Windows.Controls;
using WPFDialogs.DialogResults;

namespace MobileCIDPlanner.Interfaces
{
    /// <summary>
    /// Opens the modal editor for one schedule.
    /// </summary>
    public interface IMobileCIDDialogHandler
    {
        /// <summary>
        /// Edits the given schedule in place; null when the window closes without Ok or Cancel.
        /// </summary>
        DialogResult<MobileSchedule> ShowEditMobileSchedule(MobileSchedule mobileSchedule, string title, Theme theme);
    }
}
