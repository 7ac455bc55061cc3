/*
 * Shows one AppointmentStatus in a modal dialog and returns the user's choice. Show stores the
 * status, sets the layout and theme values, builds the window settings and the two commands, then
 * blocks in ShowDialog until Ok, Cancel or DisposeView closes the screen. Ok and Cancel each fill
 * the response field before closing. Show returns that field after the dialog ends, so any other
 * way of closing returns whatever the field held before, which is null on first use.
 */
using Caliburn.Micro;
using Leads.Presentation;
using System;
using Telerik.Windows.Controls;
using WpfControls.Commands;
using WpfControls;
using WPFDialogs;
using System.Windows.Input;
using WPFDialogs.DialogResults;


namespace Leads.ViewModels.Dialogs
{
    public class AppointmentStatusDetailViewModel : Screen
    {
        private readonly IEventAggregator eventHandler;
        private readonly IWindowManager windowManager;

        /// <summary>
        /// Written only by Ok and Cancel, and read by Show once ShowDialog returns.
        /// </summary>
        private WPFDialogs.DialogResults.DialogResult<AppointmentStatus> response = null;
        private bool showBusyIndicator;
        private AppointmentStatus selectedAppointmentStatus;
        private Theme telerikTheme = null;
        private string themeColor = WpfHelperMethods.GetLabelColor("");

        AppointmentStatusListViewModel listViewModel;

        public AppointmentStatusDetailViewModel(IEventAggregator eventAggregator, IWindowManager windowManager)
        {
            this.eventHandler = eventAggregator;
            eventHandler.Subscribe(this);
            this.windowManager = windowManager;

        }

        public WpfControls.Layout.ITranslateView TranslateView { get; set; }

        public bool ShowBusyIndicator
        {
            get
            {
                return showBusyIndicator;
            }
            set
            {
                if (showBusyIndicator == value)
                    return;

                showBusyIndicator = value;
                this.NotifyOfPropertyChange(() => ShowBusyIndicator);
            }
        }

        public virtual Theme TelerikTheme
        {
            get
            {
                return telerikTheme;
            }
            set
            {
                if (telerikTheme == value)
                    return;
                telerikTheme = value;
                // A null theme leaves ThemeColor as it was. Any other theme derives the color from
                // the theme's string form.
                if (value != null)
                {
                    ThemeColor = WpfHelperMethods.GetLabelColor(telerikTheme.ToString());
                }
                this.NotifyOfPropertyChange(() => TelerikTheme);
            }
        }

        public string ThemeColor
        {
            get
            {
                return themeColor;
            }
            set
            {
                if (themeColor == value)
                    return;

                themeColor = value;
                this.NotifyOfPropertyChange(() => ThemeColor);
            }
        }

        public AppointmentStatus SelectedAppointmentStatus
        {
            get
            {
                return selectedAppointmentStatus;
            }
            set
            {
                if (selectedAppointmentStatus == value)
                    return;

                selectedAppointmentStatus = value;
                this.NotifyOfPropertyChange(() => SelectedAppointmentStatus);
            }
        }

        public AppointmentStatusListViewModel ListViewModel
        {
			get
			{
                return listViewModel;
			}
            set
			{
                // Unlike the other properties, this setter raises no property change notification.
                if (listViewModel == value)
                    return;
                listViewModel = value;
			}
        }


        /// <summary>
        /// Default column width. Show widens it to 186 before displaying.
        /// </summary>
        int gridColumnOneWidth = 130;
        public int GridColumnOneWidth
        {
            get { return gridColumnOneWidth; }
            set
            {
                if (value != gridColumnOneWidth)
                {
                    gridColumnOneWidth = value;
                    this.NotifyOfPropertyChange(() => GridColumnOneWidth);
                }
            }
        }

        bool showButtons = false;
        public bool ShowButtons
        {
            get { return showButtons; }
            set
            {
                if (value != showButtons)
                {
                    showButtons = value;
                    this.NotifyOfPropertyChange(() => ShowButtons);
                }
            }
        }


        public void Ok()
        {
            // Passing true to TryClose also gives the window a true dialog result, while Cancel
            // closes without one.
            response = new WPFDialogs.DialogResults.DialogResult<AppointmentStatus>(System.Windows.Forms.DialogResult.OK, SelectedAppointmentStatus);
            TryClose(true);
        }

        public void Cancel()
        {
            response = new WPFDialogs.DialogResults.DialogResult<AppointmentStatus>(System.Windows.Forms.DialogResult.Cancel, SelectedAppointmentStatus);
            TryClose();
        }

        public void DisposeView()
		{
            // Clears the backing field directly, so no change notification is raised, and leaves
            // response untouched.
            selectedAppointmentStatus = null;
            TryClose();
        }



        public void TranslateNow()
        {
            // TranslateView is optional. Translation runs only when one has been assigned.
            if (TranslateView is null == false)
            {
                TranslateView.TranslateNow();
            }
        }

        SimpleDelegateCommand cancelCommand;
        public SimpleDelegateCommand CancelCommand
        {
            get
            {
                return cancelCommand;
            }
        }

        SimpleDelegateCommand okCommand;
        public SimpleDelegateCommand OkCommand
        {
            get
            {
                return okCommand;
            }
        }

        public DialogResult<AppointmentStatus> Show(AppointmentStatus value, Telerik.Windows.Controls.Theme telerikTheme, string title)
        {
            // Sets the field directly, without notification, because the view is bound later
            // inside ShowDialog and reads the value then.
            this.selectedAppointmentStatus = value;

            this.ShowButtons = true;
            this.GridColumnOneWidth = 186;

            this.TelerikTheme = telerikTheme;
            // Runs after the TelerikTheme setter, so it overrides any theme-specific color that
            // setter derived. ThemeColor ends as the empty-name label color on every call.
            this.ThemeColor = WpfHelperMethods.GetLabelColor("");

            // Caliburn.Micro's window manager copies each named entry of this settings object onto
            // the matching property of the created window.
            dynamic settings = new System.Dynamic.ExpandoObject();

            settings.WindowStyle = System.Windows.WindowStyle.ThreeDBorderWindow;
            settings.ShowInTaskbar = true;
            settings.Title = title;
            settings.WindowState = System.Windows.WindowState.Normal;
            settings.ResizeMode = System.Windows.ResizeMode.NoResize;
            settings.MinWidth = 300;
            settings.MaxWidth = 600;
            settings.MaxHeight = 750;


            // New commands are built on every Show call and before ShowDialog, because their
            // getters raise no notification and the view must find them already set when it binds.
            cancelCommand = new SimpleDelegateCommand(x => Cancel());
            cancelCommand.GestureKey = Key.Escape;

            okCommand = new SimpleDelegateCommand(x => Ok());
            // Ctrl+S triggers Ok, and Escape, set above, triggers Cancel.
            okCommand.GestureKey = Key.S;
            okCommand.GestureModifier = ModifierKeys.Control;

            // Blocks until the window closes. The null context selects the default view for this
            // view model.
            windowManager.ShowDialog(this, null, settings);

            return response;

        }
    }
}
