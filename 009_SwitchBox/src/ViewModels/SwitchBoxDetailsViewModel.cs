/*
 * Edits one switch box in a modal window and reports whether the user accepted or cancelled. Show
 * stores the model and the leg-change flag, builds the window settings and commands, opens the
 * window through the Caliburn window manager, and returns the result set by Ok or Cancel. The
 * bound properties read and write straight through to the selected model. Ok and ShowDetails both
 * run the same validation first and show errors through the dialog handler instead of going on.
 */
using Caliburn.Micro;
using CommonDTO;
using Events;
using SwitchBox.Command;
using SwitchBox.Interfaces;
using SwitchBox.Presentation;
using SwitchBox.Utility.ViewFieldValidator.Rules;
using System.Linq;
using System.Collections.Generic;
using System.Dynamic;
using System.Windows.Input;
using System.Windows;
using WPFDialogs.DialogResults;
using DialogResult = System.Windows.Forms.DialogResult;
using WPFDialogs.Interfaces;
using static Translations.Translation;
using SwitchBox.Utility.ViewFieldValidator;

namespace SwitchBox.ViewModels
{
    public class SwitchBoxDetailsViewModel : Screen
    {
        private readonly ISwitchBoxService _service;
        private readonly IEventAggregator _eventHandler;
        private readonly IWindowManager _windowManager;
        /// <summary>
        /// Set only by Ok and Cancel; Show returns whatever it holds once the modal window closes.
        /// </summary>
        private DialogResult<SwitchBoxModel> response;
        private readonly ISwitchBoxDetailsDialog _detailsDialog;
        private readonly IDialogHandler dialogHandler;
        private string title;
        /// <summary>
        /// Taken from Show's changeActive argument and passed on unchanged to the extension dialog.
        /// </summary>
        private bool canChangeLeg;
        private SwitchBoxModel _selectedSwitchBox;
        private readonly List<string> PropertiesNeedValidation = new List<string>() { "Name", "FailExtension", "Extension" };

        public SwitchBoxDetailsViewModel(ISwitchBoxService service, IEventAggregator eventHandler, IWindowManager windowManager, ISwitchBoxDetailsDialog detailsDialog, IDialogHandler dialogHandler)
        {
            _service = service;
            _eventHandler = eventHandler;
            _windowManager = windowManager;
            _detailsDialog = detailsDialog;
            this.dialogHandler = dialogHandler;
        }

        /// <summary>
        /// Must be set before any of the bound properties below are read, since their getters
        /// dereference it and would throw on null; Show assigns it before opening the window.
        /// </summary>
        public SwitchBoxModel SelectedSwitchBox
        {
            get
            {
                return _selectedSwitchBox;
            }
            set
            {
                _selectedSwitchBox = value;
                NotifyOfPropertyChange(() => SelectedSwitchBox);
            }
        }

        /// <summary>
        /// Edits go straight into the selected model, so the caller's object is changed even if the
        /// dialog is then cancelled.
        /// </summary>
        [Validate(typeof(NotNulllOrEmptyRule))]
        public string Name
        {
            get
            {
                return SelectedSwitchBox.Name;
            }
            set
            {
                SelectedSwitchBox.Name = value;
                NotifyOfPropertyChange(() => Name);
            }
        }

        public string Comment
        {
            get
            {
                return SelectedSwitchBox.Comment;
            }
            set
            {
                SelectedSwitchBox.Comment = value;
                NotifyOfPropertyChange(() => Comment);
            }
        }

        [Validate(typeof(IsNumericRule))]
        public string FailExtension
        {
            get
            {
                return SelectedSwitchBox.FailExtension;
            }
            set
            {
                SelectedSwitchBox.FailExtension = value;
                NotifyOfPropertyChange(() => FailExtension);
            }
        }

        [Validate(typeof(IsNumericRule))]
        public string Extension
        {
            get
            {
                return SelectedSwitchBox.Extension;
            }
            set
            {
                SelectedSwitchBox.Extension = value;
                NotifyOfPropertyChange(() => Extension);
            }
        }

        private string _validationMessage = string.Empty;

        /// <summary>
        /// Returns the dialog result holding the same model instance that was passed in, with any
        /// edits already applied to it.
        /// </summary>
        public DialogResult<SwitchBoxModel> Show(SwitchBoxModel switchBoxModel, string title, bool changeActive)
        {
            canChangeLeg = changeActive;
            this.title = title;
            SelectedSwitchBox = switchBoxModel;

            // An ExpandoObject lets the window manager apply these entries as properties of the
            // created window; the width is bounded to between 300 and 600 and the height capped at
            // 750.
            dynamic settings = new ExpandoObject();
            settings.WindowStyle = WindowStyle.ThreeDBorderWindow;
            settings.ShowInTaskbar = true;
            settings.Title = title;
            settings.WindowState = WindowState.Normal;
            settings.ResizeMode = ResizeMode.NoResize;
            settings.MinWidth = 300;
            settings.MaxWidth = 600;
            settings.MaxHeight = 750;


            // Built on every Show call, before the window opens, so the view binds to live
            // commands; before the first Show the command properties are null.
            cancelCommand = new SimpleDelegateCommand(x => Cancel());
            cancelCommand.GestureKey = Key.Escape;
            okCommand = new SimpleDelegateCommand(x => Ok());
            okCommand.GestureKey = Key.S;
            okCommand.GestureModifier = ModifierKeys.Control;
            extensionCommand = new SimpleDelegateCommand(x => ShowDetails());
            extensionCommand.GestureKey = Key.S;
            extensionCommand.GestureModifier = ModifierKeys.Control;

            // ShowDialog blocks until the window closes, so the following return sees the response
            // written by Ok or Cancel.
            _windowManager.ShowDialog(this, null, settings);

            return response;
        }

        private SimpleDelegateCommand cancelCommand;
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

        private SimpleDelegateCommand extensionCommand;
        public SimpleDelegateCommand ExtensionCommand
        {
            get
            {
                return extensionCommand;
            }
        }

        /// <summary>
        /// On a validation failure the window stays open and response is untouched; only a clean
        /// pass stores an OK result and closes with a true dialog result.
        /// </summary>
        public void Ok()
        {
            var errors = ValidateProperties();

            if (errors.Any()) //Show validation message.
            {
                dialogHandler.ShowErrors(this.title, errors);
                _validationMessage = string.Empty;
            }
            else
            {
                response = new DialogResult<SwitchBoxModel>(DialogResult.OK, SelectedSwitchBox);

                TryClose(true);
            }
        }

        /// <summary>
        /// Needs no validation, since the cancelled result still carries the model as it stands.
        /// </summary>
        public void Cancel()
        {
            response = new DialogResult<SwitchBoxModel>(DialogResult.Cancel, SelectedSwitchBox);

            TryClose();
        }

        /// <summary>
        /// Opens the extension editor for the same model only when validation passes, so that
        /// dialog never receives a model whose fields fail their rules.
        /// </summary>
        public void ShowDetails()
        {
            var errors = ValidateProperties();

            if (errors.Any()) //Show validation message.
            {
                dialogHandler.ShowErrors(this.title, errors);
                _validationMessage = string.Empty;
            }
            else
                _detailsDialog.ShowSwitchBoxExtensionDialog(SelectedSwitchBox, GetTranslation("Edit SwitchBox Extensions"), canChangeLeg);
        }

        /// <summary>
        /// Wraps the validator's single flag-and-message result in a list, giving an empty list
        /// when valid or one error when not, so callers can test with Any.
        /// </summary>
        private List<ErrorDTO> ValidateProperties()
        {
            var errors = new List<ErrorDTO>();

            (bool isValid, string errorMessage) = Validator.Validate(this);

            _validationMessage = errorMessage;

            if (isValid)
                return errors;
            else
            {
                // The whole validator message becomes one error entry, even if it describes
                // several failing fields.
                errors.Add(new ErrorDTO(0, _validationMessage));

                return errors;
            }
        }
    }
}
