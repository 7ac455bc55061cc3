/*
 * A Caliburn.Micro screen that runs the reschedule dialog as one blocking call. Show copies the
 * given range and theme into the bound properties, builds the window settings, creates the Cancel
 * (Escape) and OK (Ctrl+S) commands, and then opens the window through the window manager. Ok and
 * Cancel each store a DialogResult in response and close the window, and Show returns that field
 * once the window has closed. If the window closes any other way, response keeps its earlier
 * value: null on the first Show, or the previous result on a later call.
 */
using Caliburn.Micro;
using System;
using System.Dynamic;
using System.Windows;
using System.Windows.Input;
using WpfControls.Commands;
using WpfControls;
using Leads.Models;
using DialogResult = System.Windows.Forms.DialogResult;
using WPFDialogs.DialogResults;
using Telerik.Windows.Controls;

namespace Leads.ViewModels.Dialogs
{
    /// <summary>
    /// Modal dialog for moving a lead appointment to a new time range with a note. Show blocks
    /// until the window closes and returns the new range with OK or Cancel.
    /// </summary>
    internal class AppointmentRescheduleDialogViewModel : Screen
    {
        private readonly IEventAggregator eventHandler;
        private readonly IWindowManager windowManager;
        private DialogResult<AppointmentReschedule> response;

        public AppointmentRescheduleDialogViewModel(IEventAggregator eventAggregator, IWindowManager windowManager)
        {
            eventHandler = eventAggregator;
            eventHandler.Subscribe(this);
            this.windowManager = windowManager;
        }

        private Theme telerikTheme = null;
        public virtual Theme TelerikTheme
        {
            get => telerikTheme;
            // A non-null theme recomputes ThemeColor from the theme's ToString name; setting null
            // leaves the last color in place.
            set
            {
                if (telerikTheme == value) return;
                telerikTheme = value;
                if (value != null)
                {
                    ThemeColor = WpfHelperMethods.GetLabelColor(telerikTheme.ToString());
                }
                NotifyOfPropertyChange(() => TelerikTheme);
            }
        }

        /// <summary>
        /// Starts as the label color GetLabelColor gives before any theme is known, and stays so
        /// until a non-null theme is set.
        /// </summary>
        private string themeColor = WpfHelperMethods.GetLabelColor("");
        public string ThemeColor
        {
            get => themeColor;
            set
            {
                if (themeColor == value) return;
                themeColor = value;
                NotifyOfPropertyChange(() => ThemeColor);
            }
        }

        private DateTime startTime;
        public DateTime StartTime
        {
            get => startTime;
            set
            {
                if (startTime == value) return;
                startTime = value;
                NotifyOfPropertyChange(() => StartTime);
            }
        }

        private DateTime endTime;
        public DateTime EndTime
        {
            get => endTime;
            set
            {
                if (endTime == value) return;
                endTime = value;
                NotifyOfPropertyChange(() => EndTime);
            }
        }

        private string note;
        public string Note
        {
            get => note;
            set
            {
                if (note == value) return;
                note = value;
                NotifyOfPropertyChange(() => Note);
            }
        }

        private SimpleDelegateCommand cancelCommand;
        private SimpleDelegateCommand okCommand;
        /// <summary>
        /// These raise no change notification, so Show has to create the commands before ShowDialog
        /// for the view to get them.
        /// </summary>
        public SimpleDelegateCommand CancelCommand => cancelCommand;
        public SimpleDelegateCommand OkCommand => okCommand;

        public void Ok()
        {
            // Takes the current bound values as they are; nothing here checks that EndTime falls
            // after StartTime.
            response = new DialogResult<AppointmentReschedule>(DialogResult.OK, new AppointmentReschedule { StartTime = StartTime, EndTime = EndTime, Note = Note });
            TryClose(true);
        }

        public void Cancel()
        {
            // Cancel carries a null value, so callers test the result code before reading the
            // value.
            response = new DialogResult<AppointmentReschedule>(DialogResult.Cancel, null);
            TryClose();
        }

        public DialogResult<AppointmentReschedule> Show(DateTime startTime, DateTime endTime, Theme telerikTheme, string title)
        {
            StartTime = startTime;
            EndTime = endTime;
            TelerikTheme = telerikTheme;

            dynamic settings = new ExpandoObject();
            settings.WindowStyle = WindowStyle.ThreeDBorderWindow;
            settings.ShowInTaskbar = true;
            settings.Title = title;
            settings.WindowState = WindowState.Normal;
            settings.ResizeMode = ResizeMode.NoResize;
            // The window is not resizable, its width stays between 300 and 600, and its height is
            // at most 750.
            settings.MinWidth = 300;
            settings.MaxWidth = 600;
            settings.MaxHeight = 750;

            cancelCommand = new SimpleDelegateCommand(x => Cancel());
            cancelCommand.GestureKey = Key.Escape;
            okCommand = new SimpleDelegateCommand(x => Ok());
            okCommand.GestureKey = Key.S;
            okCommand.GestureModifier = ModifierKeys.Control;
            // ShowDialog blocks until the window closes, so the next line returns the response
            // that Ok or Cancel stored.
            windowManager.ShowDialog(this, null, settings);
            return response;
        }
    }
}
