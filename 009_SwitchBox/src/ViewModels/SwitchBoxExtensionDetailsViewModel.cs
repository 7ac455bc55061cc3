/*
 * Edits one SwitchBoxExtensionModel in a modal dialog and hands the outcome back to the caller.
 * Show stores the model, builds the window settings and both commands, then waits in ShowDialog
 * until the window closes, and returns whatever Ok or Cancel put in the response field. Name,
 * Comment, IsFailOverLeg, GoToExtension and Number read and write straight through to the stored
 * model, so edits reach it even when the dialog ends with Cancel. Ok validates first and keeps the
 * window open when validation fails.
 */
using Caliburn.Micro;
using SwitchBox.Presentation;
using System.Windows;
using System.Windows.Input;
using WPFDialogs.DialogResults;
using System.Dynamic;
using System.Runtime.CompilerServices;
using SwitchBox.Utility.ViewFieldValidator;
using SwitchBox.Command;
using SwitchBox.Utility.ViewFieldValidator.Rules;
using Translations;

namespace SwitchBox.ViewModels
{
    public class SwitchBoxExtensionDetailsViewModel : Screen
    {
        private readonly IEventAggregator _eventHandler;
        private readonly IWindowManager _windowManager;
        /// <summary>
        /// Show returns this field as it stands, so a window closed without Ok or Cancel returns
        /// the field's previous value, which is null on a first call.
        /// </summary>
        private DialogResult<SwitchBoxExtensionModel> response;
        private SwitchBoxExtensionModel _selectedSwitchBoxExtension;
        private bool _isActiveLeg;
        /// <summary>
        /// Holds the message from the last validation run; Ok shows it and then resets it to empty.
        /// </summary>
        private string _validationMessage = string.Empty;
        private SimpleDelegateCommand cancelCommand;
        private SimpleDelegateCommand okCommand;

        public SwitchBoxExtensionDetailsViewModel(IEventAggregator eventHandler, IWindowManager windowManager)
        {
            _eventHandler = eventHandler;
            _windowManager = windowManager;
        }

        [Validate(typeof(NotNulllOrEmptyRule))]
        public string Name
        {
            // Every model-backed accessor dereferences SelectedSwitchBoxExtension, so it must be
            // set before the view binds, as Show does first; otherwise these accessors throw
            // NullReferenceException.
            get => SelectedSwitchBoxExtension.Name;
            set
            {
                SelectedSwitchBoxExtension.Name = value;
                NotifyOfPropertyChange(() => Name);
            }
        }

        public string Comment
        {
            get => SelectedSwitchBoxExtension.Comment;
            set
            {
                SelectedSwitchBoxExtension.Comment = value;
                NotifyOfPropertyChange(() => Comment);
            }
        }

        public bool IsFailOverLeg
        {
            get => SelectedSwitchBoxExtension.IsFailOverLeg;
            set
            {
                SelectedSwitchBoxExtension.IsFailOverLeg = value;
                NotifyOfPropertyChange(() => IsFailOverLeg);
            }
        }

        [Validate(typeof(IsNumericRule))]
        public string GoToExtension
        {
            get => SelectedSwitchBoxExtension.GoToExtension;
            set
            {
                SelectedSwitchBoxExtension.GoToExtension = value;
                NotifyOfPropertyChange(() => GoToExtension);
            }
        }

        public int Number
        {
            get => SelectedSwitchBoxExtension.Number;
            set
            {
                SelectedSwitchBoxExtension.Number = value;
                NotifyOfPropertyChange(() => Number);
            }
        }

        public SwitchBoxExtensionModel SelectedSwitchBoxExtension
        {
            get => _selectedSwitchBoxExtension;
            set
            {
                _selectedSwitchBoxExtension = value;
                NotifyOfPropertyChange(() => SelectedSwitchBoxExtension);
            }
        }

        /// <summary>
        /// Unlike the properties above, IsActiveLeg is kept in this view model's own field and is
        /// not written to the model.
        /// </summary>
        public bool IsActiveLeg
        {
            get => _isActiveLeg;
            set
            {
                _isActiveLeg = value;
                NotifyOfPropertyChange(() => IsActiveLeg);
            }
        }

        /// <summary>
        /// Both commands are null until Show creates them, and each call to Show replaces them.
        /// </summary>
        public SimpleDelegateCommand CancelCommand => cancelCommand;

        public SimpleDelegateCommand OkCommand => okCommand;

        public DialogResult<SwitchBoxExtensionModel> Show(SwitchBoxExtensionModel switchBoxExtensionModel, string title)
        {
            SelectedSwitchBoxExtension = switchBoxExtensionModel;
            dynamic settings = new ExpandoObject();

            settings.WindowStyle = WindowStyle.ThreeDBorderWindow;
            settings.ShowInTaskbar = true;
            settings.Title = title;
            settings.WindowState = WindowState.Normal;
            settings.ResizeMode = ResizeMode.NoResize;
            settings.MinWidth = 300;
            settings.MinHeight = 600;
            settings.MaxWidth = 900;
            settings.MaxHeight = 750;

            cancelCommand = new SimpleDelegateCommand((x) => Cancel());
            cancelCommand.GestureKey = Key.Escape;
            okCommand = new SimpleDelegateCommand((x) => Ok());
            okCommand.GestureKey = Key.S;
            okCommand.GestureModifier = ModifierKeys.Control;

            // Returns only after the window has closed, and only then is response read.
            _windowManager.ShowDialog(this, null, settings);

            return response;
        }

        public void Ok()
        {
            if (!ValidateProperties())
            {
                // On failure the dialog stays open: the message is shown, cleared for the next
                // attempt, and the method returns before response is set.
                MessageBox.Show(
                    Translation.GetTranslation(_validationMessage ?? ""),
                    Translation.GetTranslation("Validation Errors!"),
                    MessageBoxButton.OK,
                    MessageBoxImage.Question
                );
                _validationMessage = string.Empty;
                return;
            }

            // TryClose(true) passes a true dialog result, and the edited model travels back inside
            // response.
            response = new DialogResult<SwitchBoxExtensionModel>(System.Windows.Forms.DialogResult.OK, SelectedSwitchBoxExtension);
            TryClose(true);
        }

        public void Cancel()
        {
            // Cancel still returns the model, which already holds any edits made through the
            // properties.
            response = new DialogResult<SwitchBoxExtensionModel>(System.Windows.Forms.DialogResult.Cancel, SelectedSwitchBoxExtension);
            TryClose();
        }

        private bool ValidateProperties()
        {
            // Item1 decides pass or fail, and Item2 is stored as the message that Ok shows.
            var validationResult = Validator.Validate(this);
            var isUsernameValid = validationResult.Item1;
            _validationMessage = validationResult.Item2;

            return isUsernameValid;
        }
    }
}
