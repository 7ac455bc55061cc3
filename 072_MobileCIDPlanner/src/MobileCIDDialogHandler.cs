/*
 * Opens the schedule edit dialog: each call builds a new MobileScheduleDetailViewModel around the
 * injected window manager and returns whatever that view model's Show reports once its modal
 * window closes.
 */
using MobileCIDPlanner.Interfaces;
using MobileCIDPlanner.Presentations;
using MobileCIDPlanner.ViewModels;
using WPFDialogs.DialogResults;
using Caliburn.Micro;
using Telerik.Windows.Controls;

namespace MobileCIDPlanner
{
    public class MobileCIDDialogHandler : IMobileCIDDialogHandler
    {
        private readonly IWindowManager windowManager;

        public MobileCIDDialogHandler(IWindowManager windowManager)
        {
            this.windowManager = windowManager;
        }

        public DialogResult<MobileSchedule> ShowEditMobileSchedule(MobileSchedule mobileSchedule, string title, Theme theme)
        {
            // A fresh instance per call, so no selection or stored response carries over from an
            // earlier dialog.
            MobileScheduleDetailViewModel viewModel = new MobileScheduleDetailViewModel(windowManager);
            return viewModel.Show(mobileSchedule, title, theme);
        }
    }
}
