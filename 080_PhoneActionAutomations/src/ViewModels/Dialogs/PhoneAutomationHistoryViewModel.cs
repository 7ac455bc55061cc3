/*
 * Shows, as a dialog, the history records of a single phone automation. Show stores the
 * automation, builds the window settings, awaits LoadData to fetch the records, and only then
 * opens the window through the window manager. LoadData reads the company, employee and automation
 * ids from the stored automation, so it relies on Show having set it first. The returned result is
 * Cancel however the window is closed.
 */
using Caliburn.Micro;
using CommonDTO;
using Microsoft.Extensions.Configuration;
using PhoneActionAutomations.Interfaces.Services;
using PhoneActionAutomations.Presentations;
using Telerik.Windows.Controls;
using WpfControls;
using WPFDialogs.DialogResults;
using WPFDialogs.Interfaces;
using System.Collections.ObjectModel;
using System.Dynamic;
using System.Threading.Tasks;
using System.Windows;

namespace PhoneActionAutomations.ViewModels.Dialogs
{
    public class PhoneAutomationHistoryViewModel : CommonListViewModel
    {
        private readonly IWindowManager windowManager;
        private readonly IPhoneAutomationHistoryService service;
        private readonly IDialogHandler dialogHandler;

        private ObservableCollection<PhoneAutomationHistory> history = new();
        private PhoneAutomationHistory selectedHistory;
        /// <summary>
        /// Assigned only in Show; LoadData dereferences it, so calling LoadData on an instance that
        /// has not been shown throws a NullReferenceException.
        /// </summary>
        private PhoneAutomation phoneAutomation;

        #region Properties

        public ObservableCollection<PhoneAutomationHistory> History
        {
            get => history;
            set
            {
                if (history == value) return;
                history = value;
                NotifyOfPropertyChange(() => History);
            }
        }

        public PhoneAutomationHistory SelectedHistory
        {
            get => selectedHistory;
            set
            {
                if (selectedHistory == value) return;
                selectedHistory = value;
                NotifyOfPropertyChange(() => SelectedHistory);
            }
        }
        #endregion

        #region Constructor
        public PhoneAutomationHistoryViewModel(IConfiguration configuration, IEventAggregator eventAggregator, IWindowManager windowManager, IPhoneAutomationHistoryService service, IDialogHandler dialogHandler) : base(configuration, eventAggregator)
        {
            this.windowManager = windowManager;
            this.service = service;
            this.dialogHandler = dialogHandler;
        }
        #endregion

        public override async Task LoadData()
        {
            try
            {
                ShowBusyIndicator = true;
                var response = await service.GetPhoneAutomationHistories(phoneAutomation.CompanyId, phoneAutomation.EmployeeId, phoneAutomation.Id);
                if (!response.Success)
                {
                    dialogHandler.ShowErrors(Translations.Translation.GetTranslation("Load History"), response.Errors);
                    return;
                }

                // The collection is replaced rather than refilled, so the History setter raises
                // one change notification; on a failed response the previous History is kept.
                History = new ObservableCollection<PhoneAutomationHistory>(response.Data);
            }
            finally
            {
                // Runs on the early error return and on exceptions too, so the busy indicator
                // never stays on.
                ShowBusyIndicator = false;
            }
        }

        #region Show
        public async Task<DialogResult> Show(PhoneAutomation phoneAutomation, Theme telerikTheme, string title = null)
        {
            dynamic settings = new ExpandoObject();
            settings.WindowStyle = WindowStyle.ThreeDBorderWindow;
            settings.ShowInTaskbar = true;
            settings.WindowState = WindowState.Normal;
            settings.ResizeMode = ResizeMode.NoResize;
            settings.MinWidth = 300;
            // The title carries the automation id, for example "Phone Automation : 42" with the
            // translated label in front.
            settings.Title = $"{Translations.Translation.GetTranslation("Phone Automation")} : {phoneAutomation.Id}";
            TelerikTheme = telerikTheme;
            this.phoneAutomation = phoneAutomation;
            // Loading is awaited before the window opens, so the grid is already filled when it
            // appears.
            await LoadData();
            windowManager.ShowDialog(this, null, settings);

            // A fixed Cancel result, whatever happens inside the dialog.
            return new DialogResult(System.Windows.Forms.DialogResult.Cancel);
        }
        #endregion
    }
}
