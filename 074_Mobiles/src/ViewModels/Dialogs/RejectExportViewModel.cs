/*
 * View model for a modal dialog where the user picks a porting reject code for a mobile. Show
 * stores the mobile and loads reject types for its network operator; if loading fails, it returns
 * a Cancel result without opening a window. Otherwise it shows itself modally through the window
 * manager, and Ok or Cancel records the response and closes it. Afterwards any selected code is
 * copied into the result data, which is returned together with the response.
 */
using Caliburn.Micro;
using Mobiles.Contracts.DTOs;
using Mobiles.Dialogs.DialogResults;
using Mobiles.Presentation;
using Serilog;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Threading.Tasks;
using System.Windows;

namespace Mobiles.ViewModels.Dialogs
{
    public class RejectExportViewModel : Screen
    {
        private readonly IMobileService mobileService;
        private readonly IWindowManager _windowManager;
        private string _imagePath = "pack://application:,,,/Mobiles;component/Dialogs/Images/";
        private System.Windows.Forms.DialogResult _response;

        /// <summary>
        /// Created once in the constructor, and the same instance is returned from every Show call.
        /// </summary>
        private RejectExportResult data;

        private List<PortingRejectDTO> rejectCodes;
        public List<PortingRejectDTO> RejectCodes
        {
            get
            {
                return rejectCodes;
            }
            set
            {
                rejectCodes = value;
                NotifyOfPropertyChange(() => RejectCodes);
            }
        }

        private PortingRejectDTO selectedRejectCode;

        public PortingRejectDTO SelectedRejectCode
        {
            get { return selectedRejectCode; }
            set { selectedRejectCode = value; NotifyOfPropertyChange(() => SelectedRejectCode); }
        }

        private Mobile mobile;

        /// <summary>
        /// Current theme
        /// </summary>
        public Telerik.Windows.Controls.Theme TelerikTheme => Telerik.Windows.Controls.StyleManager.ApplicationTheme;

        public RejectExportViewModel(IWindowManager windowManager, IMobileService mobileService)
        {
            _windowManager = windowManager;
            this.mobileService = mobileService;
            data = new RejectExportResult();
            Title = "Afvis Eksport";
        }

        public string Title { get; set; }

        public void Ok()
        {
            // While no code is selected the dialog stays open, so an OK response always comes with
            // a selection.
            if (SelectedRejectCode == null)
            {
                MessageBox.Show("Du skal vælge en afvisnings årsag", Title, MessageBoxButton.OK);
            }
            else
            {
                _response = System.Windows.Forms.DialogResult.OK;
                TryClose(true);
            }
        }

        public void Cancel()
        {
            _response = System.Windows.Forms.DialogResult.Cancel;
            TryClose(false);
        }

        private async Task<bool> LoadRejects()
        {
            // Needs the mobile field that Show sets before calling this method.
            var result = await mobileService.GetRejectTypes(mobile.NetworkOperator);
            if (!result.Success)
            {
                MessageBox.Show($"Kunne ikke hente afvisning årsager.", Title, MessageBoxButton.OK);
                return false;
            }

            RejectCodes = result.Data;

            return true;
        }

        /// <summary>
        /// Show dialog
        /// </summary>
        public async Task<DialogResult<RejectExportResult>> Show(Mobile mobile, string title = null)
        {
            this.mobile = mobile;
            // Reset to Cancel first, so closing the window any other way than Ok reports Cancel.
            _response = System.Windows.Forms.DialogResult.Cancel;
            var loadRejects = await LoadRejects();
            if (!loadRejects)
            {
                // Failure path: the window has not been shown yet, and the result carries the
                // Cancel response set above.
                TryClose(true);
                return new DialogResult<RejectExportResult>(_response, data);
            }

            dynamic settings = new ExpandoObject();
            settings.WindowStyle = System.Windows.WindowStyle.ThreeDBorderWindow;
            settings.ShowInTaskbar = true;
            // With no title passed in, this uses Title, and the next line appends a space and the
            // mobile number.
            settings.Title = title ?? Title;
            settings.Title += " " + mobile.MobileNumber;
            settings.WindowState = System.Windows.WindowState.Normal;
            settings.ResizeMode = System.Windows.ResizeMode.NoResize;
            settings.Icon = new System.Windows.Media.Imaging.BitmapImage(new Uri(_imagePath + "Phone_16x.png"));
            settings.MinWidth = 300;
            // Blocks until the window closes. The returned value is not used; the response set by
            // Ok or Cancel decides the result.
            var result = _windowManager.ShowDialog(this, null, settings);

            // This runs for either response, so a code selected before Cancel is still copied into
            // the data.
            if(SelectedRejectCode != null)
            {
                data.RejectCode = SelectedRejectCode.Code;
            }

            return new DialogResult<RejectExportResult>(_response, data);
        }
    }
}
