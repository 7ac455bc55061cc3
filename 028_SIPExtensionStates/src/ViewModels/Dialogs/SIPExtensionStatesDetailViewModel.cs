/*
 * A modal dialog view model that shows one SIPExtensionState and hands it back to the caller
 * inside a DialogResult. Show fills the bound properties, builds the window settings and the two
 * keyboard commands, then blocks in the window manager's ShowDialog call. While the dialog is
 * open, Ok or Cancel stores the response field and closes the screen, and Show returns that field
 * once ShowDialog comes back. Each property setter returns early on an equal value and otherwise
 * raises a change notification, so the view refreshes only on real changes.
 */
using Caliburn.Micro;
using SIPExtensionStates.Models;
using SIPExtensionStates.Presentation;
using System.Dynamic;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using WPFDialogs.DialogResults;
using Telerik.Windows.Controls;
using WpfControls;
using WpfControls.Layout;
using WpfControls.Commands;
using Events;
using System;

namespace SIPExtensionStates.ViewModels.Dialogs
{
    public class SIPExtensionStatesDetailViewModel : Screen
    {
        /*--------------------------------------------------------------------------------------*/
        public SIPExtensionStatesDetailViewModel(IEventAggregator eventAggregator, IWindowManager windowManager)
        {
            eventHandler = eventAggregator;
            // Registers this instance with the aggregator so it can receive events published
            // through it.
            eventHandler.Subscribe(this);
            this.windowManager = windowManager;
        }
        /*--------------------------------------------------------------------------------------*/
        public ITranslateView TranslateView { get; set; }
        /*--------------------------------------------------------------------------------------*/
        public bool ShowBusyIndicator
        {
            get => showBusyIndicator;
            set
            {
                // The equality guard keeps the busy indicator from raising a notification when the
                // value has not changed.
                if (showBusyIndicator == value) return;
                showBusyIndicator = value;
                NotifyOfPropertyChange(() => ShowBusyIndicator);
            }
        }
        /*--------------------------------------------------------------------------------------*/
        public virtual Theme TelerikTheme
        {
            get { return telerikTheme; }
            set
            {
                if (telerikTheme == value) return;
                telerikTheme = value;
                // A null theme leaves ThemeColor at its previous value; only a non-null theme
                // derives a new label color from the theme's string form.
                if (value != null)
                {
                    ThemeColor = WpfHelperMethods.GetLabelColor(telerikTheme.ToString());
                }
                NotifyOfPropertyChange(() => TelerikTheme);
            }
        }
        /*--------------------------------------------------------------------------------------*/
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
        /*--------------------------------------------------------------------------------------*/
        public bool ShowForceWLInvoice
        {
            get => showForceWLInvoice;
            set
            {
                if (showForceWLInvoice == value) return;
                showForceWLInvoice = value;
                NotifyOfPropertyChange(() => ShowForceWLInvoice);
            }
        }
        /*--------------------------------------------------------------------------------------*/
        public SIPExtensionState SelectedSIPExtensionState
        {
            get => selectedSIPExtensionState;
            set
            {
                if (selectedSIPExtensionState == value) return;
                selectedSIPExtensionState = value;
                NotifyOfPropertyChange(() => SelectedSIPExtensionState);
            }
        }
        /*--------------------------------------------------------------------------------------*/
        public bool ShowButtons
        {
            get { return showButtons; }
            set
            {
                if (value == showButtons) return;
                showButtons = value;
                NotifyOfPropertyChange(() => ShowButtons);
            }
        }
        /*--------------------------------------------------------------------------------------*/
        public void Ok()
        {
            // The response is written before closing, because closing ends the ShowDialog call in
            // Show, which then returns this field. TryClose(true) closes the dialog with a true
            // result.
            response = new DialogResult<SIPExtensionState>(System.Windows.Forms.DialogResult.OK, SelectedSIPExtensionState);
            TryClose(true);
        }
        /*--------------------------------------------------------------------------------------*/
        public void Cancel()
        {
            // Cancel still carries the current selection, so the caller gets the state together
            // with the Cancel code. TryClose is called without a result value.
            response = new DialogResult<SIPExtensionState>(System.Windows.Forms.DialogResult.Cancel, SelectedSIPExtensionState);
            TryClose();
        }
        /*--------------------------------------------------------------------------------------*/
        public void DisposeView()
        {
            // Writing the backing field bypasses the setter, so no change notification is raised.
            // The response field is not set here, so Show returns whatever it already holds: null
            // on a first showing, or the result of an earlier Ok or Cancel if this instance is
            // reused.
            selectedSIPExtensionState = null;
            TryClose();
        }
        /*--------------------------------------------------------------------------------------*/
        public void TranslateNow()
        {
            TranslateView?.TranslateNow();
        }
        /*--------------------------------------------------------------------------------------*/
        public SimpleDelegateCommand CancelCommand
        {
            get { return cancelCommand; }
        }
        /*--------------------------------------------------------------------------------------*/
        public SimpleDelegateCommand OkCommand
        {
            get { return okCommand; }
        }
        /*--------------------------------------------------------------------------------------*/
        public DialogResult<SIPExtensionState> Show(SIPExtensionState value, int wlOperatorId, Theme telerikTheme,
            string title)
        {
            SelectedSIPExtensionState = value;
            ShowButtons = true;
            // Only operator id 1 shows the forced invoice option; any other id, including 0 or a
            // negative value, hides it.
            ShowForceWLInvoice = wlOperatorId == 1;
            TelerikTheme = telerikTheme;
            ThemeColor = WpfHelperMethods.GetLabelColor("");
            // Caliburn's window manager takes these settings as name and value pairs and applies
            // each one to the window property of the same name. For example, Title becomes the
            // window caption and ResizeMode.NoResize fixes the window size.
            dynamic settings = new ExpandoObject();
            settings.WindowStyle = WindowStyle.ThreeDBorderWindow;
            settings.ShowInTaskbar = true;
            settings.Title = title;
            settings.WindowState = WindowState.Normal;
            settings.ResizeMode = ResizeMode.NoResize;
            settings.MinWidth = 300;
            settings.MaxWidth = 600;
            settings.MaxHeight = 750;

            // Both commands are rebuilt on every call and are assigned before ShowDialog creates
            // the view, so the view binds to the new instances even though the command properties
            // raise no notification. Escape runs Cancel and Ctrl+S runs Ok.
            cancelCommand = new SimpleDelegateCommand((x) => Cancel())
            {
                GestureKey = Key.Escape
            };
            okCommand = new SimpleDelegateCommand((x) => Ok())
            {
                GestureKey = Key.S,
                GestureModifier = ModifierKeys.Control
            };
            // This call blocks until the dialog closes through Ok, Cancel or DisposeView.
            windowManager.ShowDialog(this, null, settings);
            return response;
        }
        /*--------------------------------------------------------------------------------------*/
        SIPExtensionState selectedSIPExtensionState;
        SimpleDelegateCommand cancelCommand;
        SimpleDelegateCommand okCommand;
        readonly IEventAggregator eventHandler;
        readonly IWindowManager windowManager;
        /// <summary>
        /// The response field is set only by Ok and Cancel and is read by Show after the dialog
        /// closes.
        /// </summary>
        DialogResult<SIPExtensionState> response;
        bool showBusyIndicator;
        bool showForceWLInvoice;
        Theme telerikTheme = null;
        /// <summary>
        /// Starts as the label color for an empty theme name, which Show assigns again on every
        /// call.
        /// </summary>
        string themeColor = WpfHelperMethods.GetLabelColor("");
        bool showButtons = false;
        /*--------------------------------------------------------------------------------------*/
    }
}
