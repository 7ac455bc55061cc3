/*
 * Shows one sale price reference table in a modal window and reports whether the user confirmed or
 * cancelled. Show stores the table, sets layout and theme values, and builds the window settings
 * and the Ok and Cancel commands. It then waits in ShowDialog until the window closes and returns
 * the result that Ok or Cancel left in the response field. Ok and Cancel can be reached through
 * the view or through the commands' keyboard gestures. Most properties raise change notification
 * only when the value actually changes.
 */
using Caliburn.Micro;
using SalePricesWPF.Presentations;
using System;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Input;
using Telerik.Windows.Controls;
using WPFDialogs.DialogResults;
using WpfControls;
using WpfControls.Commands;
using WpfControls.Layout;

namespace SalePricesWPF.ViewModels.Dialogs
{
    public class SalePriceReferenceTableDetailViewModel : Screen
    {
        #region Fields

        private readonly IEventAggregator eventHandler;
        private readonly IWindowManager windowManager;
        /// <summary>
        /// Only Ok and Cancel set this, and Show returns it after the dialog closes, so closing the
        /// window any other way leaves it as whatever it held before.
        /// </summary>
        private DialogResult<SalePriceReferenceTable> response;
        private bool showBusyIndicator;
        /// <summary>
        /// Starts as the label colour for an empty theme name until a theme is assigned.
        /// </summary>
        private string themeColor = WpfHelperMethods.GetLabelColor("");
        private Theme telerikTheme;

        private SalePriceReferenceTable selectedSalePriceReferenceTable;
        private SalePriceReferenceTableListViewModel listViewModel;
        private int gridColumnOneWidth = 130;
        private bool showButtons;
        private SimpleDelegateCommand cancelCommand;
        private SimpleDelegateCommand okCommand;

        #endregion Fields

        #region Constructors

        public SalePriceReferenceTableDetailViewModel(IEventAggregator eventAggregator, IWindowManager windowManager)
        {
            eventHandler = eventAggregator;
            // Registers this instance with the event aggregator so it can receive published
            // events.
            eventHandler.Subscribe(this);
            this.windowManager = windowManager;
        }

        #endregion Constructors

        #region Properties

        public ITranslateView TranslateView { get; set; }

        public bool ShowBusyIndicator
        {
            get
            {
                return showBusyIndicator;
            }
            set
            {
                if (showBusyIndicator == value)
                {
                    return;
                }

                showBusyIndicator = value;
                NotifyOfPropertyChange(() => ShowBusyIndicator);
            }
        }

        public virtual Theme TelerikTheme
        {
            get { return telerikTheme; }
            set
            {
                if (telerikTheme == value)
                {
                    return;
                }

                telerikTheme = value;

                // A null theme keeps the previous ThemeColor rather than computing one from it.
                if (value != null)
                {
                    ThemeColor = WpfHelperMethods.GetLabelColor(telerikTheme.ToString());
                }

                NotifyOfPropertyChange(() => TelerikTheme);
            }
        }

        public string ThemeColor
        {
            get { return themeColor; }
            set
            {
                if (themeColor == value)
                {
                    return;
                }

                themeColor = value;
                NotifyOfPropertyChange(() => ThemeColor);
            }
        }

        public SalePriceReferenceTable SelectedSalePriceReferenceTable
        {
            get { return selectedSalePriceReferenceTable; }
            set
            {
                if (selectedSalePriceReferenceTable == value)
                {
                    return;
                }

                selectedSalePriceReferenceTable = value;
                NotifyOfPropertyChange(() => SelectedSalePriceReferenceTable);
            }
        }

        public SalePriceReferenceTableListViewModel ListViewModel
        {
            get { return listViewModel; }
            // No change notification here, unlike the other settable properties.
            set
            {
                if (listViewModel == value)
                {
                    return;
                }

                listViewModel = value;
            }
        }

        public int GridColumnOneWidth
        {
            get { return gridColumnOneWidth; }
            set
            {
                if (value == gridColumnOneWidth)
                {
                    return;
                }

                gridColumnOneWidth = value;
                NotifyOfPropertyChange(() => GridColumnOneWidth);
            }
        }

        public bool ShowButtons
        {
            get { return showButtons; }
            set
            {
                if (value == showButtons)
                {
                    return;
                }

                showButtons = value;
                NotifyOfPropertyChange(() => ShowButtons);
            }
        }

        #endregion Properties

        #region Methods
        
        public void Ok()
        {
            response = new DialogResult<SalePriceReferenceTable>(System.Windows.Forms.DialogResult.OK, SelectedSalePriceReferenceTable);
            // Passing true closes the screen with a positive dialog result; the selected table
            // reaches Show's caller inside response.
            this.TryClose(true);
        }

        public void Cancel()
        {
            // The current table is still attached, so the caller must check the OK or Cancel
            // status, not just whether a value is present.
            response = new DialogResult<SalePriceReferenceTable>(System.Windows.Forms.DialogResult.Cancel, SelectedSalePriceReferenceTable);
            TryClose();
        }

        public void DisposeView()
        {
            // Clears the field directly without notification and closes without setting response.
            selectedSalePriceReferenceTable = null;

            TryClose();
        }

        public void TranslateNow()
        {
            if (TranslateView == null)
            {
                return;
            }

            TranslateView.TranslateNow();
        }

        public DialogResult<SalePriceReferenceTable> Show(SalePriceReferenceTable value, Theme telerikTheme, string title)
        {
            // Assigned to the field, so no SelectedSalePriceReferenceTable change notification is
            // raised.
            this.selectedSalePriceReferenceTable = value;
            this.ShowButtons = true;
            this.GridColumnOneWidth = 186;
            this.TelerikTheme = telerikTheme;
            this.ThemeColor = WpfHelperMethods.GetLabelColor("");
			
			// The ExpandoObject lets the window manager apply these as window properties, giving a
			// non-resizable window between 300 and 600 units wide and at most 750 units tall.
			dynamic settings = new System.Dynamic.ExpandoObject();
			settings.WindowStyle = WindowStyle.ThreeDBorderWindow;
			settings.ShowInTaskbar = true;
			settings.Title = title;
			settings.WindowState = WindowState.Normal;
			settings.ResizeMode = ResizeMode.NoResize;
			settings.MinWidth = 300;
			settings.MaxWidth = 600;
			settings.MaxHeight = 750;			
			
			// Commands are recreated on every call, so CancelCommand and OkCommand return null
			// until Show has run; Escape maps to Cancel and Ctrl+S to Ok.
			this.cancelCommand = new SimpleDelegateCommand(x => this.Cancel());
            this.cancelCommand.GestureKey = Key.Escape;
            this.okCommand = new SimpleDelegateCommand(x => this.Ok());
            this.okCommand.GestureKey = Key.S;
            this.okCommand.GestureModifier = ModifierKeys.Control;
			
            // Execution waits here until the dialog closes, and only then is response read.
            this.windowManager.ShowDialog(this, null, settings);

            return response;
        }

        public SimpleDelegateCommand CancelCommand
        {
            get { return this.cancelCommand; }
        }

        public SimpleDelegateCommand OkCommand
        {
            get { return this.okCommand; }
        }

        #endregion Methods
    }
}
