/*
 * Asks the user for a month in a modal window and hands it back as a dialog result. Show trims the
 * given date to the first day of its month, opens the window, and after it closes returns the
 * response that Ok or Cancel recorded. Ok returns the chosen period, again trimmed to day one,
 * while Cancel returns no payload.
 */
#nullable enable
using Caliburn.Micro;
using System;
using System.Windows;
using Telerik.Windows.Controls;
using WPFDialogs.DialogResults;
using Reseller.Models;

namespace Reseller.ViewModels.Dialogs
{
    internal class InvoiceCompanyDialogViewModel : Screen
    {
        private readonly IWindowManager windowManager;
        private WPFDialogs.DialogResults.DialogResult<Models.InvoiceCompanyDialogResult> response;
        private DateTime period;

        public InvoiceCompanyDialogViewModel(IWindowManager windowManager)
        {
            this.windowManager = windowManager;
        }

        public DateTime Period
        {
            get { return period; }
            set { if (period == value) return;
                period = value;
                NotifyOfPropertyChange(() => Period);
            }
        }



        public void Ok()
        {
            // The day is reset to 1, so any date picked within a month yields the same period; for
            // example, the 17th and the 3rd both become the 1st.
            response = new(System.Windows.Forms.DialogResult.OK, new InvoiceCompanyDialogResult { Period=new DateTime(Period.Year,Period.Month,1)});
            TryClose(true);
        }
        public void Cancel()
        {
            // Cancel carries a null result, so callers must check the status before reading the
            // period.
            response = new(System.Windows.Forms.DialogResult.Cancel, null);
            TryClose(false);
        }

        public WPFDialogs.DialogResults.DialogResult<InvoiceCompanyDialogResult> Show(string title,DateTime period)
        {
            // Trimming here makes the view start on the first day of the month, whatever day was
            // passed in.
            Period = new DateTime(period.Year, period.Month, 1);
            dynamic settings = new System.Dynamic.ExpandoObject();
            settings.WindowStyle = System.Windows.WindowStyle.ThreeDBorderWindow;
            settings.ShowInTaskbar = true;
            settings.Title = title;
            settings.WindowState = System.Windows.WindowState.Normal;
            settings.ResizeMode = System.Windows.ResizeMode.NoResize;
            settings.MinWidth = 300;
            //Open dialog for ViewModels
            windowManager.ShowDialog(this,null,settings);
            return response;
        }
    }
}
