/*
 * Shows a list of updated mobile items in a modal dialog with the Telerik theme and reports
 * whether the user confirmed it. A caller runs Show, which copies the items into the bound Mobiles
 * collection, builds the window settings and opens the dialog through the Caliburn.Micro window
 * manager. The Ok and Cancel actions store the answer in a shared field and close the screen, and
 * Show then returns that field.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Dynamic;
using System.Windows;
using System.Windows.Media.Imaging;
using Caliburn.Micro;
using Mobiles.Presentation;
using Telerik.Windows.Controls;
using DialogResult = System.Windows.Forms.DialogResult;
using DialogResultFromForms = System.Windows.Forms.DialogResult;

namespace Mobiles.ViewModels.Dialogs {
    public class MobilesUpdatedViewModel : Screen {
        private readonly IWindowManager _windowManager;
        private DialogResultFromForms _response;
        private string _imagePath = "pack://application:,,,/Mobiles;component/Dialogs/Images/";
        private ObservableCollection<MobileUpdatedItem> mobiles = new ObservableCollection<MobileUpdatedItem>();

        public MobilesUpdatedViewModel(IWindowManager windowManager) {
            _windowManager = windowManager;
        }

        public Theme TelerikTheme {
            get { return StyleManager.ApplicationTheme; }
        }

        public ObservableCollection<MobileUpdatedItem> Mobiles {
            get { return mobiles; }
            set {
                // Assigning the same collection instance raises no change notification.
                if (mobiles == value) {
                    return;
                }
                mobiles = value;
                NotifyOfPropertyChange(() => Mobiles);
            }
        }

        public void Ok() {
            _response = DialogResult.OK;
            TryClose(true);
        }

        public void Cancel() {
            _response = DialogResult.Cancel;
            TryClose(false);
        }

        public DialogResultFromForms Show(string title, List<MobileUpdatedItem> mobiles) {
            Mobiles = new ObservableCollection<MobileUpdatedItem>(mobiles);

            // Defaults to Cancel, so closing the window without Ok, such as from its title bar,
            // still reports Cancel.
            _response = DialogResult.Cancel;
            dynamic settings = new ExpandoObject();
            settings.WindowStyle = WindowStyle.ThreeDBorderWindow;
            settings.ShowInTaskbar = true;
            settings.Title = title;
            settings.WindowState = WindowState.Normal;
            settings.ResizeMode = ResizeMode.NoResize;
            settings.Icon = new BitmapImage(new Uri(_imagePath + "Phone_16x.png"));
            // ShowDialog blocks until the window closes, so _response holds the user's choice when
            // it is returned.
            _windowManager.ShowDialog(this, null, settings);
            return _response;
        }
    }
}
