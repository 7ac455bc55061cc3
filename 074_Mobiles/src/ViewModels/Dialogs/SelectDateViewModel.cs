/*
 * Runs a modal date-picker dialog with an optional prompt text and returns the chosen date
 * together with whether the user confirmed. Show applies the caller's title, text and starting
 * date, opens the window through the window manager, and copies SelectedDate into the result after
 * it closes. Ok and Cancel set the response before closing.
 */
using Caliburn.Micro;
using Mobiles.Dialogs.DialogResults;
using System;
using System.Windows.Media.Imaging;
using Telerik.Windows.Controls;

namespace Mobiles.ViewModels.Dialogs
{
    public class SelectDateViewModel : Screen
    {
        private readonly IWindowManager _windowManager;
        private System.Windows.Forms.DialogResult _responce;
        private SelectDateResult _data;
        private string _imagePath = $"pack://application:,,,/Mobiles;component/Dialogs/Images/";
        public SelectDateViewModel(IWindowManager windowManager)
        {
            _windowManager = windowManager;
            _data = new SelectDateResult();
            Title = "Select date";
        }

        public Theme TelerikTheme => StyleManager.ApplicationTheme;

        public string Title { get; set; }

        private string _text = "";
        public string Text
        {
            get => _text;
            set
            {
                if (_text == value) return;
                _text = value;
                NotifyOfPropertyChange(() => Text);
            }
        }

        /// <summary>
        /// Starts at the current UTC date with no time part, and is used when Show is given no
        /// date.
        /// </summary>
        private DateTime _selectedDate = DateTime.UtcNow.Date;
        public DateTime SelectedDate
        {
            get => _selectedDate;
            set
            {
                if (_selectedDate == value) return;
                _selectedDate = value;
                NotifyOfPropertyChange(() => SelectedDate);
            }
        }

        public void Ok()
        {
            _responce = System.Windows.Forms.DialogResult.OK;
            TryClose(true);
        }

        public void Cancel()
        {
            _responce = System.Windows.Forms.DialogResult.Cancel;
            TryClose(false);
        }

        public DialogResult<SelectDateResult> Show(string title = null, string text = null, DateTime? selectedDate = null)
        {
            // A null text or date leaves the current value as it is, so reusing this instance
            // keeps the previous call's values.
            if (text != null)
            {
                Text = text;
            }

            if (selectedDate != null)
            {
                SelectedDate = selectedDate.Value;
            }

            // Defaulting to Cancel means that closing the window without pressing Ok reports
            // Cancel.
            _responce = System.Windows.Forms.DialogResult.Cancel;
            dynamic window = new System.Dynamic.ExpandoObject();
            window.MinWidth = 200;
            window.WindowStyle = System.Windows.WindowStyle.ThreeDBorderWindow;
            window.ShowInTaskbar = true;
            window.Title = title == null ? Title : title;
            window.WindowState = System.Windows.WindowState.Normal;
            window.ResizeMode = System.Windows.ResizeMode.NoResize;
            window.Icon = new BitmapImage(new Uri(_imagePath + "Phone_16x.png"));
            var res = _windowManager.ShowDialog(this, null, window);
            // Filled even after Cancel, so the caller decides from the response whether to use the
            // date.
            _data.SelectedDate = SelectedDate;
            return new DialogResult<SelectDateResult>(_responce, _data);
        }
    }
}
