/*
 * Runs a modal dialog that accepts a mobile's export and collects an optional new porting date
 * and, for one network operator, a reason code. Show stores the mobile, loads the reason list for
 * that operator, and opens the window through the window manager. Ok validates the input and
 * closes the dialog with OK, and Cancel closes it with Cancel. Once the window closes, Show copies
 * the selected date and reason into the shared result object and returns it with the recorded
 * response. The date setter switches reason selection on or off as the date changes.
 */
using Caliburn.Micro;
using Mobiles.Contracts.DTOs;
using Mobiles.Contracts.Enums;
using Mobiles.Dialogs.DialogResults;
using Mobiles.Presentation;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Media.Imaging;
using Telerik.Windows.Controls;

namespace Mobiles.ViewModels.Dialogs
{
    internal class AcceptExportViewModel : Caliburn.Micro.Screen
    {
        public Telerik.Windows.Controls.Theme TelerikTheme
        {
            get
            {
                return StyleManager.ApplicationTheme;
            }
        }

        private string _imagePath = "pack://application:,,,/Mobiles;component/Dialogs/Images/";
        private readonly IMobileService mobileService;
        private readonly IWindowManager windowManager;
        private DialogResult _response;

        /// <summary>
        /// Result object created once in the constructor and filled by Show after the window
        /// closes, so repeated Show calls reuse and overwrite the same instance.
        /// </summary>
        private AcceptExportResult data;

        public AcceptExportViewModel(IWindowManager windowManager, IMobileService mobileService)
        {
            this.windowManager = windowManager;
            this.mobileService = mobileService;
            this.data = new AcceptExportResult();
            Title = "Accepter Eksport";
        }

        public string Title { get; set; }

        private DateTime? _selectedMoveDate;

        public DateTime? SelectedMoveDate
        {
            get { return _selectedMoveDate; }
            set
            {
                // Returning on an unchanged value skips the reason toggle and the change
                // notification.
                if (_selectedMoveDate == value) return;
                _selectedMoveDate = value;
                // Before Show has set the mobile, this field is null, so ChooseReason stays false
                // whatever date is set.
                if (value.HasValue && mobile != null && mobile.NetworkOperator == NetworkOperator.Nuuday)
                {
                    ChooseReason = true;
                }
                else
                {
                    ChooseReason = false;
                }

                NotifyOfPropertyChange(() => SelectedMoveDate);
            }
        }

        private List<PortingRejectDTO> moveReasons;
        public List<PortingRejectDTO> MoveReasons
        {
            get { return moveReasons; }
            set
            {
                moveReasons = value;
                NotifyOfPropertyChange(() => MoveReasons);
            }
        }

        private PortingRejectDTO selectedMoveReason;
        public PortingRejectDTO SelectedMoveReason
        {
            get { return selectedMoveReason; }
            set
            {
                selectedMoveReason = value;
                NotifyOfPropertyChange(() => SelectedMoveReason);
            }
        }

        private bool chooseReason;
        public bool ChooseReason
        {
            get { return chooseReason; }
            set
            {
                chooseReason = value;
                NotifyOfPropertyChange(() => ChooseReason);
            }
        }

        public void Clear()
        {
            // Resetting to null also turns ChooseReason off through the setter.
            SelectedMoveDate = default;
        }

        /// <summary>
        /// Uses the mobile field without a null check, so Show must have run first.
        /// </summary>
        public void Ok()
        {
            // The check compares against today's UTC date, so today passes and only earlier days
            // are rejected; a null date passes.
            if (SelectedMoveDate.HasValue && SelectedMoveDate.Value < DateTime.UtcNow.Date)
            {
                System.Windows.MessageBox.Show("Du kan ikke vælge en ældre dato!", Title, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }

            // A reason is required only when a date is chosen for the operator that uses the
            // reason list.
            if (mobile.NetworkOperator == NetworkOperator.Nuuday && SelectedMoveDate != null && SelectedMoveReason == null)
            {
                System.Windows.MessageBox.Show("Du skal vælge en flytnings årsag!", Title, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }

            _response = DialogResult.OK;

            TryClose(true);
        }

        public void Cancel()
        {
            _response = DialogResult.Cancel;
            TryClose(false);
        }

        /// <summary>
        /// On failure it shows a message and leaves MoveReasons unchanged; on success the list is
        /// bound for selection.
        /// </summary>
        private async Task<bool> LoadRejects()
        {
            var rejectCodes = await mobileService.GetRejectTypes(mobile.NetworkOperator);

            if (!rejectCodes.Success)
            {
                System.Windows.MessageBox.Show("Kunne ikke hente årsager.", Title, MessageBoxButton.OK);
                return false;
            }
            MoveReasons = rejectCodes.Data;

            return true;
        }

        Mobile mobile;
        public async Task<DialogResult<AcceptExportResult>> Show(Mobile mobile, string title = null)
        {
            this.mobile = mobile;
            if (mobile.NetworkOperator == NetworkOperator.Nuuday)
            {
                // If the reasons cannot be loaded, the window is never opened and the current
                // response is returned with the unfilled result.
                var loadRejects = await LoadRejects();
                if (!loadRejects)
                {
                    TryClose(true);
                    return new DialogResult<AcceptExportResult>(_response, data);
                }

            }

            // Cancel is the default response, so closing the window any way other than Ok reports
            // Cancel.
            _response = DialogResult.Cancel;
            // Caliburn applies each property of this object to the created window by name.
            dynamic settings = new ExpandoObject();
            settings.WindowStyle = WindowStyle.ThreeDBorderWindow;
            settings.ShowInTaskbar = true;
            settings.Title = title ?? Title;
            settings.WindowState = WindowState.Normal;
            settings.ResizeMode = ResizeMode.NoResize;
            settings.Icon = new BitmapImage(new Uri(_imagePath + "Phone_16x.png"));
            settings.MinWidth = 300;

            // ShowDialog is modal, so the lines below run only after the window has closed.
            var result = windowManager.ShowDialog(this, null, settings);
            // The date is copied whether the response is OK or Cancel, so callers should check the
            // response first.
            data.NewPortingDate = SelectedMoveDate;

            if (mobile.NetworkOperator == NetworkOperator.Nuuday && SelectedMoveReason != null)
            {
                data.MoveReason = SelectedMoveReason.Code;
            }


            return new DialogResult<AcceptExportResult>(_response, data);
        }

    }
}
