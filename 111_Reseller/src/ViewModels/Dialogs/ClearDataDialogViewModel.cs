/*
 * Asks the user for a month in a modal window and returns it as a DialogResult. Show sets the
 * month to the current UTC month, opens the window through the window manager and waits until it
 * closes. Ok or Cancel, bound to the view, stores the response that Show then returns.
 */
using Caliburn.Micro;
using Reseller.Models;
using System;
using WPFDialogs.DialogResults;

namespace Reseller.ViewModels.Dialogs
{
    public class ClearDataDialogViewModel : Screen
    {
        private readonly IWindowManager windowManager;
        private DialogResult<ClearDataDialogResult> response;
        private DateTime period;

        public ClearDataDialogViewModel(IWindowManager windowManager)
        {
            this.windowManager = windowManager;
        }

        public DateTime Period
        {
            get => period;
            set
            {
                if (period == value) return;
                period = value;
                NotifyOfPropertyChange(() => Period);
            }
        }

        public void Ok()
        {
            // The chosen date is cut to day 1 of its month, so a Period on day 17 becomes day 1 of
            // that same month with no time part.
            response = new DialogResult<ClearDataDialogResult>(System.Windows.Forms.DialogResult.OK, new ClearDataDialogResult { Period = new DateTime(Period.Year, Period.Month, 1) });
            TryClose(true);
        }

        public void Cancel()
        {
            response = new DialogResult<ClearDataDialogResult>(System.Windows.Forms.DialogResult.Cancel, null);
            TryClose(false);
        }

        public DialogResult<ClearDataDialogResult> Show(string title)
        {
            // The default is reset on every call, so a reused instance starts on the current month
            // rather than the last choice.
            Period = new DateTime(DateTime.UtcNow.Year, DateTime.UtcNow.Month, 1);
            dynamic settings = new System.Dynamic.ExpandoObject();
            settings.WindowStyle = System.Windows.WindowStyle.ThreeDBorderWindow;
            settings.ShowInTaskbar = true;
            settings.Title = title;
            settings.WindowState = System.Windows.WindowState.Normal;
            settings.ResizeMode = System.Windows.ResizeMode.NoResize;
            settings.MinWidth = 300;

            windowManager.ShowDialog(this, null, settings);

            // Holds what Ok or Cancel last stored, or null if the window closed without either
            // running.
            return response;
        }
    }
}
