using System.Collections.Generic;
using ReleaseNotesWPF.Presentations;
using Telerik.Windows.Controls;
using WPFDialogs.DialogResults;

namespace ReleaseNotesWPF.Interfaces
{
    /// <summary>
    /// Opens the detail dialogs of the software and webhook lists.
    /// </summary>
    public interface IReleaseDialogHandler
    {
        DialogResult<Software> ShowSoftwareDetailDialog(Software value, Theme TelerikTheme, string titel);

        DialogResult<ReleaseWebhook> ShowReleaseWebhookDetailDialog(ReleaseWebhook value, List<Software> softwares, Theme TelerikTheme, string titel);
    }
}
