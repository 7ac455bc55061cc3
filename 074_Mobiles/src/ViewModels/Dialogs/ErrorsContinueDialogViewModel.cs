/*
 * Shows a modal dialog that lists error messages grouped by key and lets the user choose whether
 * to continue. Show fills in the text, the continue message and the error groups, then opens the
 * window through the window manager. When the dialog closes, Show wraps the recorded response and
 * flag in a DialogResult. Ok and Cancel, which the view calls, set those two fields before closing
 * the window.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Forms;
using Caliburn.Micro;
using Mobiles.Contracts.DTOs;
using Mobiles.Dialogs.DialogResults;
using Telerik.Windows.Controls;
using Screen = Caliburn.Micro.Screen;

namespace Mobiles.ViewModels.Dialogs
{
    class ErrorsContinueDialogViewModel : Screen
    {
        private readonly IWindowManager _windowManager;
        /// <summary>
        /// Response that Show reports. It is reset to Cancel on each Show call, so closing the
        /// window without Ok or Cancel reports Cancel.
        /// </summary>
        private DialogResult _response;
        /// <summary>
        /// Flag returned with the response: true after Ok, false after Cancel.
        /// </summary>
        private bool _data;
        private string _imagePath = @"pack://application:,,,/Mobiles;component/Dialogs/Images/";

        private string _text = "";
        private string _continueMessage = "";

        public ErrorsContinueDialogViewModel( IWindowManager windowManager)
        {
            _windowManager = windowManager;
            _data = false;
            Title = "Fejlbeskeder";
        }

        public Theme TelerikTheme => StyleManager.ApplicationTheme;

        public string Title { get; set; }
        public string Text
        {
            get { return _text; }
            set
            {
                if (_text == value) return;
                _text = value;
                NotifyOfPropertyChange(() => Text);
            }
        }

        public string ContinueMessage
        {
            get { return _continueMessage; }
            set
            {
                if (_continueMessage == value) return;
                _continueMessage = value;
                NotifyOfPropertyChange(() => ContinueMessage);
            }
        }

        public Dictionary<string, List<ErrorDTO>> Errors { get; set; }

        public void Ok()
        {
            _data = true;
            _response = System.Windows.Forms.DialogResult.Yes;
            TryClose(true);
        }

        public void Cancel()
        {
            _data = false;
            _response = System.Windows.Forms.DialogResult.No;

            TryClose(false);
        }

        public DialogResult<bool> Show(Dictionary<string, List<ErrorDTO>> errors, string title = null, string text = "", string continueMessage="")
        {
            // The backing fields are set directly, so no change notification is raised. The values
            // are already in place when the view is shown.
            _text = text;
            _continueMessage = continueMessage;

            Errors = errors;
            _response = System.Windows.Forms.DialogResult.Cancel;
            dynamic settings = new System.Dynamic.ExpandoObject();
            settings.WindowStyle = System.Windows.WindowStyle.ThreeDBorderWindow;
            settings.ShowInTaskbar = true;
            // The title argument only overrides the window caption; the Title property keeps its
            // value.
            settings.Title = title ?? Title; 
            settings.WindowState = System.Windows.WindowState.Normal;
            settings.ResizeMode = System.Windows.ResizeMode.NoResize;
            settings.Icon = new System.Windows.Media.Imaging.BitmapImage(new System.Uri(_imagePath + "Phone_16x.png"));
            settings.MinWidth = 300;
            // ShowDialog is modal, so the result below is built only after Ok, Cancel or a window
            // close.
            _windowManager.ShowDialog(this, null, settings);
            return new DialogResult<bool>(_response, _data);
        }
    }
}
