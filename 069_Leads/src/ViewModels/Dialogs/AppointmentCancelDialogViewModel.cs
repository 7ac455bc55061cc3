/*
 * Shows a modal dialog that collects a free-text note and hands it back to the caller with an OK
 * or Cancel result. Show sets the layout flags and theme colour, builds the window settings,
 * creates the Escape and Ctrl+S commands, and then blocks in ShowDialog. While the dialog is open,
 * Ok or Cancel stores the outcome in the shared response field and closes the window. Show then
 * returns that field, which is still null if the window was closed without either method running.
 */
using Caliburn.Micro;
using System;
using System.Dynamic;
using System.Windows;
using System.Windows.Input;
using System.ComponentModel.DataAnnotations;
using WpfControls.Layout;
using WpfControls.Commands;
using WpfControls;
using DialogResult = System.Windows.Forms.DialogResult;
using WPFDialogs.DialogResults;
using Telerik.Windows.Controls;


namespace Leads.ViewModels.Dialogs
{
    internal class AppointmentCancelDialogViewModel : Screen
    {
        private readonly IEventAggregator eventHandler;
         private readonly IWindowManager windowManager;
        public AppointmentCancelDialogViewModel(IEventAggregator eventAggregator, IWindowManager windowManager)
        {
            eventHandler = eventAggregator;
            eventHandler.Subscribe(this);
            this.windowManager = windowManager;
        }

          public ITranslateView TranslateView { get; set; }
        /// <summary>
        /// Written only by Ok or Cancel and read by Show once ShowDialog returns.
        /// </summary>
        private DialogResult<string> response;

 #region Properties
         private bool showBusyIndicator;
         public bool ShowBusyIndicator
        {
            get => showBusyIndicator;
            set
            {
                if (showBusyIndicator == value) return;
                showBusyIndicator = value;
                NotifyOfPropertyChange(() => ShowBusyIndicator);
            }
        }


 
        private Theme telerikTheme = null;
        public virtual Theme TelerikTheme
        {
            get => telerikTheme;
            set
            {
                if (telerikTheme == value) return;
                telerikTheme = value;
                // A null theme leaves ThemeColor as it was, so the colour is only recalculated
                // from a real theme's name.
                if (value != null)
                {
                    ThemeColor = WpfHelperMethods.GetLabelColor(telerikTheme.ToString());
                }
                NotifyOfPropertyChange(() => TelerikTheme);
            }
        }

        /// <summary>
        /// Starts with the colour that the helper gives for an empty theme name, so ThemeColor has
        /// a value before any theme is assigned.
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

         private int gridColumnOneWidth = 130;
        public int GridColumnOneWidth
        {
            get => gridColumnOneWidth;
            set
            {
                if (value == gridColumnOneWidth) return;
                gridColumnOneWidth = value;
                NotifyOfPropertyChange(() => GridColumnOneWidth);
            }
        }

         private bool showButtons = false;
        public bool ShowButtons
        {
            get => showButtons;
            set
            {
                if (value == showButtons) return;
                showButtons = value;
                NotifyOfPropertyChange(() => ShowButtons);
            }
        }

        #endregion


        #region Fields

        private string note;

        private SimpleDelegateCommand cancelCommand;
        private SimpleDelegateCommand okCommand;
        #endregion




        #region Properties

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
        #endregion
         #region Methods

        public void Ok()
        {
            // Captures the current Note text as the payload, and TryClose(true) gives the modal
            // window a true dialog result.
            response = new DialogResult<string>(DialogResult.OK, Note);
            TryClose(true);
        }

        public void Cancel()
        {
            // A cancel carries a null payload, so callers must check the result code before
            // reading the note.
            response = new DialogResult<string>(DialogResult.Cancel, null);
            TryClose();
        }

        /// <summary>
        /// Closes the window without setting response, so Show returns whatever value the field
        /// already held.
        /// </summary>
        public void DisposeView()
        {
            TryClose();
        }

        public void TranslateNow()
        {
            // Does nothing when no TranslateView has been assigned.
            TranslateView?.TranslateNow();
        }


        #endregion

        #region Commands

        /// <summary>
        /// Both command properties stay null until Show has run.
        /// </summary>
        public SimpleDelegateCommand CancelCommand => cancelCommand;
        public SimpleDelegateCommand OkCommand => okCommand;

        public DialogResult<string> Show(Theme telerikTheme, string title)
        {
            // Show overrides the defaults, widening the first column from 130 to 186 and showing
            // the buttons.
            ShowButtons = true;
            GridColumnOneWidth = 186;
            TelerikTheme = telerikTheme;
            // Runs after the TelerikTheme setter, so any colour derived from the theme is replaced
            // by the empty-name colour.
            ThemeColor = WpfHelperMethods.GetLabelColor("");

            // The window manager copies each of these dynamic members onto the created window.
            dynamic settings = new ExpandoObject();
            settings.WindowStyle = WindowStyle.ThreeDBorderWindow;
            settings.ShowInTaskbar = true;
            settings.Title = title;
            settings.WindowState = WindowState.Normal;
            settings.ResizeMode = ResizeMode.NoResize;
            settings.MinWidth = 300;
            settings.MaxWidth = 600;
            settings.MaxHeight = 750;
           

            // The commands are created before ShowDialog, so Escape maps to Cancel and Ctrl+S maps
            // to Ok while the dialog is open.
            cancelCommand = new SimpleDelegateCommand(x =>  Cancel());
            cancelCommand.GestureKey = Key.Escape;
            okCommand = new SimpleDelegateCommand(x => Ok());
            okCommand.GestureKey = Key.S;
            okCommand.GestureModifier = ModifierKeys.Control;
             // Blocks until the window closes, which is why response can be read on the next line.
             windowManager.ShowDialog(this, null, settings);
            return response;
        }

        #endregion
     }
}
