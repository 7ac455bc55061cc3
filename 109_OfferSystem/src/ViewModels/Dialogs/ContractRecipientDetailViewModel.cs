/*
 * Shows one ContractRecipient in a modal Caliburn.Micro window and returns a DialogResult that
 * records how the user left it. Show clears the previous response, stores the recipient, widens
 * the first grid column and applies the theme. It then builds the window settings and the
 * OK/Cancel commands and blocks in ShowDialog. Ok and Cancel each store a response before closing.
 * Closing any other way, including DisposeView, leaves the response null for Show to return.
 */
using Caliburn.Micro;
using OfferSystem.Presentations;
using System.Windows;
using System.Windows.Input;
using WpfControls.Commands;
using WpfControls.Converters;
using Telerik.Windows.Controls;
using WPFDialogs.DialogResults;
using WpfControls.Helper;
using Telerik.Windows.Data;
using System;
using WpfControls.Layout;

namespace OfferSystem.ViewModels.Dialogs
{
    public class ContractRecipientDetailViewModel: Screen
    {
        private readonly IEventAggregator eventHandler;
        private readonly IWindowManager windowManager;

        private DialogResult<ContractRecipient> response;

        public ContractRecipientDetailViewModel(IEventAggregator eventAggregator, IWindowManager windowManager)
        {
            eventHandler = eventAggregator;
            // Registers this instance with the aggregator as soon as it is constructed.
            eventHandler.Subscribe(this);
            this.windowManager = windowManager;
        }

        public ITranslateView TranslateView { get; set; }

        private bool showBusyIndicator;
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
                NotifyOfPropertyChange(() => ShowBusyIndicator);
            }
        }

        private Theme telerikTheme = null;

        public virtual Theme TelerikTheme
        {
            get { return telerikTheme; }
            set
            {
                if (telerikTheme == value)
                    return;
                telerikTheme = value;
                if (value != null)
                {
                    // A null theme keeps the previous ThemeColor instead of recalculating it.
                    ThemeColor = WpfControls.WpfHelperMethods.GetLabelColor(telerikTheme.ToString());
                }
                NotifyOfPropertyChange(() => TelerikTheme);
            }
        }

        private string themeColor = WpfControls.WpfHelperMethods.GetLabelColor("");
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
                NotifyOfPropertyChange(() => ThemeColor);
            }
        }

        private ContractRecipient selectedContractRecipient;
        public ContractRecipient SelectedContractRecipient 
        {
            get 
            { 
                return selectedContractRecipient; 
            }
            set 
            { 
                if (selectedContractRecipient == value) 
                    return;
                selectedContractRecipient = value;
                NotifyOfPropertyChange(() => SelectedContractRecipient);
            }
        }

        private ContractRecipientListViewModel listViewModel;
        /// <summary>
        /// The setter raises no change notification, so bindings do not refresh when this is
        /// reassigned.
        /// </summary>
        public ContractRecipientListViewModel ListViewModel
        {
            get
            {
                return listViewModel;
            }

            set
            {
                if (listViewModel == value)
                    return;

                listViewModel = value;
            }
        }
        
        /// <summary>
        /// The default is 130; Show raises it to 186 before the window opens.
        /// </summary>
        private int gridColumnOneWidth = 130;
        public int GridColumnOneWidth
        {
            get
            {
                return gridColumnOneWidth;
            }
            set
            {
                if (value == gridColumnOneWidth)
                    return;
                gridColumnOneWidth = value;
                NotifyOfPropertyChange(() => GridColumnOneWidth);
            }
        }

        private bool showButtons = false;
        public bool ShowButtons
        {
            get { return showButtons; }
            set
            {
                if (value == showButtons)
                    return;
                showButtons = value;
                NotifyOfPropertyChange(() => ShowButtons);
            }
        }
        
        public void Ok()
        {
            // TryClose(true) lets Caliburn report a true dialog result for the window, alongside
            // the stored OK response.
            response = new DialogResult<ContractRecipient>(System.Windows.Forms.DialogResult.OK, SelectedContractRecipient);
            TryClose(true);
        }

        public void Cancel()
        {
            // The current selection is still attached, so callers must check the result code
            // rather than whether a recipient is present.
            response = new DialogResult<ContractRecipient>(System.Windows.Forms.DialogResult.Cancel, SelectedContractRecipient);
            TryClose();
        }

        public void DisposeView()
        {
            // Clears the backing field without raising a notification and does not set a response.
            selectedContractRecipient = null;
            TryClose();
        }

        public void TranslateNow()
        {
            // TranslateView is optional, so this call does nothing when it is unset.
            if (TranslateView == null)
                return;

            TranslateView.TranslateNow();
        }

        private SimpleDelegateCommand cancelCommand;
        /// <summary>
        /// This stays null until Show creates it, so anything that reads it before Show gets null.
        /// </summary>
        public SimpleDelegateCommand CancelCommand
        {
            get
            {
                return cancelCommand;
            }
        }

        private SimpleDelegateCommand okCommand;
        public SimpleDelegateCommand OkCommand
        {
            get
            {
                return okCommand;
            }
        }

        public DialogResult<ContractRecipient> Show(ContractRecipient value, Theme telerikTheme, string title)
        {
            // The response is reset so that a repeated Show cannot return the result of an earlier
            // dialog.
            response = null;
            // The backing field is assigned directly here, so no change notification is raised for
            // SelectedContractRecipient.
            selectedContractRecipient = value;
            ShowButtons = true;
            GridColumnOneWidth = 186;
            
            TelerikTheme = telerikTheme;

            // This overrides the theme-based color set on the line above with the same value as
            // the field's initializer.
            ThemeColor = WpfControls.WpfHelperMethods.GetLabelColor("");

            // Caliburn's window manager copies each of these members onto the matching property of
            // the created window. The window is then fixed-size, 300 to 600 wide and at most 750
            // high.
            dynamic settings = new System.Dynamic.ExpandoObject();
            settings.WindowStyle = WindowStyle.ThreeDBorderWindow;
            settings.ShowInTaskbar = true;
            settings.Title = title;
            settings.WindowState = WindowState.Normal;
            settings.ResizeMode = ResizeMode.NoResize;
            settings.MinWidth = 300;
            settings.MaxWidth = 600;
            settings.MaxHeight = 750;
            
            cancelCommand = new SimpleDelegateCommand(x => Cancel());
            cancelCommand.GestureKey = Key.Escape;
            okCommand = new SimpleDelegateCommand(x => Ok());
            // Together with the modifier below, this makes Ctrl+S trigger Ok, while Escape
            // triggers Cancel.
            okCommand.GestureKey = Key.S;
            okCommand.GestureModifier = ModifierKeys.Control;

            // ShowDialog blocks until the window closes, so the response read next is whatever Ok
            // or Cancel stored, or null.
            windowManager.ShowDialog(this, null, settings);
            return response;
        }
    }
}
