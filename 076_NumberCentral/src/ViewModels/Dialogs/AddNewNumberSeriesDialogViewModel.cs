/*
 * A modal dialog that collects a new number range (from, to, range holder id and network operator)
 * and hands it back to the caller. The caller calls Show, which sets layout and theme values,
 * builds the OK and Cancel commands with their keyboard gestures, and blocks on the window manager
 * until the window closes. Ok and Cancel each store a DialogResult in the response field and close
 * the window, and Show returns that field. Closing by any other route leaves response as it was,
 * which is null on a first call. The bound properties raise change notification only when the
 * value actually changes.
 */
using Caliburn.Micro;
using NumberCentral.Contracts.Enums;
using NumberCentral.Dialogs.DialogResults;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Input;
using Telerik.Windows.Controls;
using WpfControls;
using WpfControls.Commands;
using WpfControls.Layout;

namespace NumberCentral.ViewModels.Dialogs
{
    public class AddNewNumberSeriesDialogViewModel : Caliburn.Micro.Screen
    {
        /// <summary>
        /// Subscribed to in the constructor, so the aggregator can deliver published messages to
        /// this instance.
        /// </summary>
        readonly IEventAggregator eventHandler;
        readonly IWindowManager windowManager;

        string title;
        /// <summary>
        /// Written only by Ok and Cancel, and read by Show once the dialog has closed.
        /// </summary>
        DialogResult<NewNumberSerie> response;

        bool showBusyIndicator;
        int rangeFrom;
        int rangeTo;
        string rangeHolderCPSID;

        public WpfControls.Layout.ITranslateView TranslateView { get; set; }

        public bool ShowBusyIndicator
        {
            get { return showBusyIndicator; }
            set
            {
                if (showBusyIndicator == value) return;
                showBusyIndicator = value;
                NotifyOfPropertyChange(() => ShowBusyIndicator);
            }
        }
        Theme telerikTheme = null;
        public virtual Theme TelerikTheme
        {
            get { return telerikTheme; }
            set
            {
                if (telerikTheme == value) return;
                telerikTheme = value;
                // A null theme clears the theme but leaves ThemeColor at its previous value.
                if (value != null)
                {
                    ThemeColor = WpfHelperMethods.GetLabelColor(telerikTheme.ToString());
                }
                NotifyOfPropertyChange(() => TelerikTheme);
            }
        }
        /// <summary>
        /// Starts as the label color for an empty theme name, the same default Show assigns again.
        /// </summary>
        private string themeColor = WpfHelperMethods.GetLabelColor("");
        public string ThemeColor
        {
            get { return themeColor; }
            set
            {
                if (themeColor == value) return;

                themeColor = value;

                NotifyOfPropertyChange(() => ThemeColor);
            }
        }
        public int RangeFrom
        {
            get { return rangeFrom; }
            set
            {

                if (rangeFrom == value)
                    return;

                rangeFrom = value;

                NotifyOfPropertyChange(() => RangeFrom);
            }
        }
        public int RangeTo
        {
            get { return rangeTo; }
            set
            {

                if (rangeTo == value)
                    return;

                rangeTo = value;

                NotifyOfPropertyChange(() => RangeTo);
            }
        }
        public string RangeHolderCPSID
        {
            get { return rangeHolderCPSID; }
            set
            {
                if (rangeHolderCPSID == value)
                    return;

                rangeHolderCPSID = value;

                NotifyOfPropertyChange(() => RangeHolderCPSID);
            }
        }

        /// <summary>
        /// Builds a new list on every read, with all NetworkOperator values in declaration order,
        /// to fill the operator selector.
        /// </summary>
        public List<NetworkOperator> NetworkOperators => Enum.GetValues(typeof(NetworkOperator))
                                            .Cast<NetworkOperator>()
                                            .ToList();

        /// <summary>
        /// Preselected so that Ok returns an operator even if the user never changes the selection.
        /// </summary>
        private NetworkOperator selectedNetworkOperator = NetworkOperator.TELIA;
        public NetworkOperator SelectedNetworkOperator
        {
            get { return selectedNetworkOperator; }
            set
            {
                if (selectedNetworkOperator == value)
                    return;

                selectedNetworkOperator = value;

                NotifyOfPropertyChange(() => SelectedNetworkOperator);
            }
        }

        /// <summary>
        /// Default of 130; Show raises it to 186 before the window opens.
        /// </summary>
        private int gridColumnOneWidth = 130;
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
        /// <summary>
        /// Stays false until Show turns the buttons on.
        /// </summary>
        bool showButtons = false;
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
        #region Constructors

        public AddNewNumberSeriesDialogViewModel(IEventAggregator eventAggregator, IWindowManager windowManager)
        {
            this.eventHandler = eventAggregator;
            eventHandler.Subscribe(this);
            this.windowManager = windowManager;
        }

        #endregion //Constructors

        #region Functionality

        #region Services

        #endregion //Services

        #region Commands

        #region OkCommand

        public void Ok()
        {

            // Copies the bound values as they stand when OK is pressed.
            var returnModel = new NewNumberSerie()
            {
                RangeFrom = RangeFrom,
                RangeTo = RangeTo,
                NetworkOperator = SelectedNetworkOperator,
                RangeHolderCPSId = RangeHolderCPSID
            };

            // Stored before closing because Show reads response only after ShowDialog returns.
            response = new DialogResult<NewNumberSerie>(DialogResult.OK, returnModel);
            TryClose(true);
        }

        #endregion //OkCommand

        #region CancelCommand

        public void Cancel()
        {

            // A cancelled result carries no model, so callers must check the DialogResult before
            // using the value.
            response = new DialogResult<NewNumberSerie>(DialogResult.Cancel, null);
            TryClose(null);
        }

        #endregion //CancelCommand

        #region DisposeView

        /// <summary>
        /// Closes without touching response, so Show returns whatever result was stored before.
        /// </summary>
        public void DisposeView()
        {
            TryClose(null);
        }

        #endregion //DisposeView

        #region TranslateNow

        public void TranslateNow()
        {
            // Does nothing when no TranslateView has been assigned.
            TranslateView?.TranslateNow();
        }

        #endregion //TranslateNow

        #region CancelCommand

        /// <summary>
        /// Null until Show creates it, so anything reading these commands before Show gets null.
        /// </summary>
        SimpleDelegateCommand cancelCommand;
        public SimpleDelegateCommand CancelCommand
        {
            get { return cancelCommand; }
        }

        #endregion //CancelCommand

        #region OkCommand

        SimpleDelegateCommand okCommand;
        public SimpleDelegateCommand OkCommand
        {
            get { return okCommand; }
        }

        #endregion //OkCommand


        #endregion //Commands

        #region Helpers

        #endregion //Helpers

        /// <summary>
        /// Blocking entry point: returns only after the window closes, with the result set by Ok or
        /// Cancel.
        /// </summary>
        public DialogResult<NewNumberSerie> Show(Theme telerikTheme, string title)
        {
            this.title = title;
            ShowButtons = true;
            GridColumnOneWidth = 186;
            TelerikTheme = telerikTheme;
            // Runs after the theme assignment and overwrites the color the TelerikTheme setter
            // derived, so this call ends with the default label color.
            ThemeColor = WpfControls.WpfHelperMethods.GetLabelColor("");

            // An ExpandoObject is also a string-to-object dictionary, so each member set below is
            // handed to the window manager as a window property setting by name.
            dynamic settings = new ExpandoObject();
            settings.WindowStyle = System.Windows.WindowStyle.ThreeDBorderWindow;
            settings.ShowInTaskbar = true;
            settings.Title = title;
            settings.WindowState = System.Windows.WindowState.Normal;
            settings.ResizeMode = System.Windows.ResizeMode.NoResize;
            settings.MinWidth = 300;
            settings.MaxWidth = 600;
            settings.MaxHeight = 750;

            // The commands are recreated on each Show: Escape runs Cancel, and Ctrl+S runs Ok.
            cancelCommand = new SimpleDelegateCommand(x => Cancel());
            cancelCommand.GestureKey = Key.Escape;

            okCommand = new SimpleDelegateCommand(x => Ok());
            okCommand.GestureKey = Key.S;
            okCommand.GestureModifier = ModifierKeys.Control;

            // Blocks until the window is closed through Ok, Cancel, DisposeView or the window
            // frame.
            windowManager.ShowDialog(this, null, settings);

            return response;
        }

        #endregion //Functionality
    }
}
