/*
 * Edits one SignerText in a modal Caliburn.Micro dialog and hands the outcome back as a
 * DialogResult. Show seeds a cancel result, sets layout and theme properties, builds the Ok and
 * Cancel commands with their key gestures, then blocks in windowManager.ShowDialog. Ok and Cancel
 * overwrite the shared response field before closing, and Show returns whatever that field holds
 * once the window is gone. Setters ignore unchanged values and otherwise mostly raise change
 * notifications for the bound view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OfferSystem.Contracts.Enums;
using OfferSystem.ViewModels.Dialogs;
using Caliburn.Micro;
using OfferSystem.Presentations;
using Telerik.Windows.Controls;
using WPFDialogs.DialogResults;
using DialogResult = System.Windows.Forms.DialogResult;
using WpfControls;
using System.Windows.Forms;
using System.Windows.Controls;
using System.Windows.Input;
using WpfControls.Layout;
using WpfControls.Commands;

namespace OfferSystem.ViewModels.Dialogs
{
    public class SignerTextDetailViewModel : Caliburn.Micro.Screen
    {
        private readonly IEventAggregator eventHandler;
        private readonly IWindowManager windowManager;
        private DialogResult<SignerText> response;
        private bool showBusyIndicator;

        private SignerText selectedSignerText;
        private SignerTextListViewModel listViewModel;

        private SimpleDelegateCommand cancelCommand;
        private SimpleDelegateCommand okCommand;

        Theme telerikTheme = null;
        string themeColor = WpfHelperMethods.GetLabelColor("");

        private int gridColumnOneWidth = 130;

        private bool showButtons = false;

        public SignerTextDetailViewModel(IEventAggregator eventAggregator, IWindowManager windowManager)
        {
            eventHandler = eventAggregator;
            eventHandler.Subscribe(this);
            this.windowManager = windowManager;
        }

        public ITranslateView TranslateView { get; set; }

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

        public virtual Theme TelerikTheme
        {
            get => telerikTheme;
            set
            {
                if (telerikTheme == value) return;
                telerikTheme = value;
                if (value != null)
                {
                    // The label colour is looked up from the theme's name; assigning null keeps
                    // the previous ThemeColor.
                    ThemeColor = WpfHelperMethods.GetLabelColor(telerikTheme.ToString());
                }

                NotifyOfPropertyChange(() => TelerikTheme);
            }
        }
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


        public SignerText SelectedSignerText
        {
            get => selectedSignerText;
            set
            {
                if (selectedSignerText == value)
                {
                    return;
                }
                selectedSignerText = value;
                NotifyOfPropertyChange(() => SelectedSignerText);
            }
        }

        public SignerTextListViewModel ListViewModel
        {
            get => listViewModel;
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
            get => gridColumnOneWidth;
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
            get => showButtons;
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

        /// <summary>
        /// A new list is built on every read, one entry per SignerType member in declaration order.
        /// </summary>
        public List<SignerType> SignerTypes => Enum.GetValues(typeof(SignerType))
            .Cast<SignerType>()
            .ToList();

        public void Ok()
        {
            // TryClose(true) closes the window as accepted, which lets the blocked ShowDialog in
            // Show return this response.
            response = new DialogResult<SignerText>(DialogResult.OK, SelectedSignerText);
            TryClose(true);
        }

        public void Cancel()
        {
            // The result still carries SelectedSignerText, so callers must check the DialogResult
            // value rather than whether an object came back.
            response = new DialogResult<SignerText>(DialogResult.Cancel, SelectedSignerText);
            TryClose();
        }

        public void DisposeView()
        {
            // Only the backing field is cleared, with no notification, and response is left alone,
            // so Show returns the cancel result it seeded, still holding the object originally
            // passed in.
            selectedSignerText = null;
            TryClose();
        }

        public void TranslateNow()
        {
            // With no translation view attached the call does nothing.
            if (TranslateView == null)
            {
                return;
            }

            TranslateView.TranslateNow();
        }

        /// <summary>
        /// Both command properties are null until Show creates the commands.
        /// </summary>
        public SimpleDelegateCommand CancelCommand => cancelCommand;

        public SimpleDelegateCommand OkCommand => okCommand;

        /// <summary>
        /// Blocks until the window closes and returns whatever Ok or Cancel stored. Closing the
        /// window any other way returns a cancel result.
        /// </summary>
        public DialogResult<SignerText> Show(SignerText value, Theme telerikTheme, string title)
        {
            // Seeding a cancel result means any close that bypasses Ok and Cancel, such as the
            // title bar or DisposeView, reports Cancel with the original value.
            response = new DialogResult<SignerText>(DialogResult.Cancel, value);
            // The field is set directly, so no SelectedSignerText change notification is raised
            // here.
            selectedSignerText = value;
            ShowButtons = true;

            // Widens the first grid column from its default of 130 to 186 for this dialog's
            // layout.
            GridColumnOneWidth = 186;
            TelerikTheme = telerikTheme;
            // This replaces the colour the TelerikTheme setter just derived from the theme with
            // the colour for an empty theme name.
            ThemeColor = WpfHelperMethods.GetLabelColor("");
            // Caliburn.Micro's window manager copies each member of this object onto the created
            // Window's property of the same name.
            dynamic settings = new System.Dynamic.ExpandoObject();
            settings.WindowStyle = System.Windows.WindowStyle.ThreeDBorderWindow;
            settings.ShowInTaskbar = true;
            settings.Title = title;
            settings.WindowState = System.Windows.WindowState.Normal;
            settings.ResizeMode = System.Windows.ResizeMode.NoResize;
            settings.MinWidth = 300;
            settings.MaxWidth = 600;
            settings.MaxHeight = 750;



            // Commands are rebuilt on every Show, so a reused instance gets fresh ones; Escape
            // triggers Cancel and Ctrl+S triggers Ok.
            cancelCommand = new SimpleDelegateCommand(x => Cancel());
            cancelCommand.GestureKey = Key.Escape;

            okCommand = new SimpleDelegateCommand(x => Ok());
            okCommand.GestureKey = Key.S;
            okCommand.GestureModifier = ModifierKeys.Control;


            // Blocks until the dialog window closes.
            windowManager.ShowDialog(this, null, settings);

            return response;
        }

    }
}
