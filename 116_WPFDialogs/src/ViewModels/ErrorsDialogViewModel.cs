/*
 * Shows a modal list of errors grouped under message keys and reports whether the user confirmed
 * it. Show stores the map, presets the outcome to Cancel, builds the window settings, and
 * translates every error message and the error-code label in place. It then blocks in the window
 * manager until the dialog closes; only Ok switches the outcome to OK before closing.
 */
using Caliburn.Micro;
using System.Collections.Generic;
using System.Dynamic;
using System.Windows;
using Telerik.Windows.Controls;
using Translations;
using WPFDialogs.DialogResults;
using WPFDialogs.Images;
using WPFDialogs.Presentation;

namespace WPFDialogs.ViewModels
{
    public class ErrorsDialogViewModel : Screen
    {
        private readonly IWindowManager windowManager;
        /// <summary>
        /// Outcome returned by Show; it stays Cancel unless Ok runs before the window closes.
        /// </summary>
        System.Windows.Forms.DialogResult response;
        /// <summary>
        /// Created once in the constructor and returned as the result's payload from Show.
        /// </summary>
        private ErrorsResult _data;

        public Theme TelerikTheme
        {
            // Read from the application-wide Telerik setting on each access instead of being
            // stored.
            get { return Telerik.Windows.Controls.StyleManager.ApplicationTheme; }
        }

        public string Title { get; set; }

        private string errorCodeText;

        public string ErrorCodeText
        {
            get { return errorCodeText; }
            set
            {
                // Skips the change notification when the text is unchanged.
                if (errorCodeText == value) return;
                errorCodeText = value;NotifyOfPropertyChange(() => ErrorCodeText);
            }
        }

        public Dictionary<string, List<Presentation.Error>> Errors { get; set; }

        public ErrorsDialogViewModel(IWindowManager windowManager)
        {
            this.windowManager = windowManager;
            _data = new ErrorsResult();
        }

        public void Ok()
        {
            response = System.Windows.Forms.DialogResult.OK;
            TryClose(true);
        }

        private void Translate()
        {
            foreach(var item in Errors)
            {
                foreach(var error in item.Value)
                {
                    error.Message = Translation.GetTranslation(error.Message);
                }
            }
            ErrorCodeText = Translation.GetTranslation("Error Code");
        }

        public DialogResult<ErrorsResult> Show(Dictionary<string, List<Presentation.Error>> errors, string title = null)
        {
            
            this.Errors = errors;
            response = System.Windows.Forms.DialogResult.Cancel;

            dynamic settings = new ExpandoObject();
            settings.WindowStyle = System.Windows.WindowStyle.ThreeDBorderWindow;
            settings.ShowInTaskbar = true;
            settings.Title = title == null ? Translation.GetTranslation("Error List") : title;
            settings.WindowState = System.Windows.WindowState.Normal;
            settings.ResizeMode = ResizeMode.NoResize;
            settings.MinWidth = 300;

            // The icon is set only when one is found; otherwise the window keeps its default.
            var icon = WPFDialogs.Images.DialogIcons.GetIcon(DialogImage.StatusCriticalError);
            if (icon != null)
                settings.Icon = icon;

            // Runs before ShowDialog so the view shows translated text; it overwrites Message on
            // the caller's Error objects.
            Translate();

            // Blocks until the dialog closes, so the response read below holds the final outcome.
            windowManager.ShowDialog(this, null, settings);

            return new DialogResult<ErrorsResult>(response, _data);
        }
    }
}
