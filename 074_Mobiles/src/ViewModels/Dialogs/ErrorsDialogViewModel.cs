/*
 * Shows a modal window that lists error DTOs grouped by string key, and reports how the window was
 * closed. Show stores the errors, sets the response to Cancel, builds window settings and blocks
 * in the window manager's ShowDialog. Ok sets the response to OK and closes the screen, so Show
 * returns OK only if Ok ran before the window closed. The result always carries the ErrorsResult
 * created in the constructor.
 */
using Caliburn.Micro;
using System;
using System.Collections.Generic;
using Mobiles.Dialogs.DialogResults;
using System.Windows.Forms;
using Mobiles.Contracts.DTOs;
using System.Windows.Media.Imaging;
using System.Windows;
using Telerik.Windows.Controls;


namespace Mobiles.ViewModels.Dialogs
{
    public class ErrorsDialogViewModel : Caliburn.Micro.Screen
    {
        private readonly IWindowManager _windowManager;
        DialogResult _response;
        ErrorsResult _data;
        /// <summary>
        /// Base pack URI for image resources in the Mobiles assembly; Show appends the icon's file
        /// name to it.
        /// </summary>
        string _imagePath = $@"pack://application:,,,/Mobiles;component/Dialogs/Images/";
        public ErrorsDialogViewModel(IWindowManager windowManager)
        {
            _windowManager = windowManager;
            _data = new ErrorsResult();
            Title = Translations.Translation.GetTranslation("Error Messages");
        }

        public Telerik.Windows.Controls.Theme TelerikTheme
        {
            get { return StyleManager.ApplicationTheme; }
        }

        public string Title { get; set; }

        public Dictionary<string, List<ErrorDTO>> Errors { get; set; }



        public void Ok()
        {
            _response = DialogResult.OK;
            TryClose(true);
        }

        public DialogResult<ErrorsResult> Show(Dictionary<string, List<ErrorDTO>> errors, string title = null)
        {
            Errors = errors;
            // Cancel is the default, so closing the window any way other than Ok reports Cancel.
            _response = DialogResult.Cancel;
            dynamic settings = new System.Dynamic.ExpandoObject();
            settings.WindowStyle = WindowStyle.ThreeDBorderWindow;
            settings.ShowInTaskbar = true;
            // A non-null title argument overrides the translated default title.
            settings.Title = title ?? Title;
            settings.WindowState = WindowState.Normal;
            settings.ResizeMode = ResizeMode.NoResize;
            settings.Icon = new BitmapImage(new Uri(_imagePath + "Phone_16x.png"));
            settings.MinWidth = 300;
            _windowManager.ShowDialog(this, null, settings);

            // Runs only after the modal window has closed, when the response has its final value.
            return new DialogResult<ErrorsResult>(_response, _data);
        }
    }
}
