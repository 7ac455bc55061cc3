/*
 * Opens the modal detail dialogs for a software entry and for a release webhook. Each call builds
 * a fresh view model that shares the injected event aggregator and window manager, then returns
 * the dialog result from that view model's Show.
 */
using Caliburn.Micro;
using System.Collections.Generic;
using System.Text.Json;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using ReleaseNotesWPF.Interfaces;
using ReleaseNotesWPF.Presentations;
using ReleaseNotesWPF.ViewModels.Dialogs;
using WPFDialogs.DialogResults;

namespace ReleaseNotesWPF
{
    public class ReleaseDialogHandler : IReleaseDialogHandler
    {
        private readonly IEventAggregator eventAggregator;
        private readonly IWindowManager windowManager;

        public ReleaseDialogHandler(IEventAggregator eventAggregator, IWindowManager windowManager)
        {
            this.eventAggregator = eventAggregator;
            this.windowManager = windowManager;
        }

        public DialogResult<Software> ShowSoftwareDetailDialog(Software value, Theme TelerikTheme, string titel)
        {
            // A new view model is made on every call, so no state from an earlier dialog carries
            // over.
            SoftwareListDetailViewModel vm = new SoftwareListDetailViewModel(eventAggregator, windowManager);

            DialogResult<Software> result = vm.Show(value, TelerikTheme, titel);

            return result;
        }
        public DialogResult<ReleaseWebhook> ShowReleaseWebhookDetailDialog(ReleaseWebhook value, List<Software> softwares, Theme TelerikTheme,
            string titel)
        {
            // The software list is passed through to the dialog along with the webhook being
            // edited.
            ReleaseWebhookListDetailViewModel vm = new ReleaseWebhookListDetailViewModel(eventAggregator, windowManager);

            DialogResult<ReleaseWebhook> result = vm.Show(value, softwares, TelerikTheme, titel);

            return result;
        }
    }
}
