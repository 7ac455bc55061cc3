/*
 * A base class for modal dialogs that list a switch box's extensions. Show stores the box, the
 * title and the active leg, then blocks in the window manager's ShowDialog until Ok or Cancel sets
 * the response and closes the window. Ok validates that extension numbers are unique. When leg
 * changes are allowed and a different extension is now the active leg, Ok sends that leg to the
 * switch box service. Show must run before the commands, Ok or Cancel are used, because it sets
 * SelectedSwitchBox and creates the commands.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Authentication;
using Caliburn.Micro;
using CommonDTO;
using SwitchBox.Command;
using SwitchBox.Interfaces;
using SwitchBox.Presentation;
using Translations;
using WPFDialogs.DialogResults;
using WPFDialogs.Interfaces;

namespace SwitchBox.ViewModels
{
    public abstract class BaseSwitchBoxExtensionsViewModel : Screen
    {
        private readonly IWindowManager _windowManager;
        private readonly ISwitchBoxExtensionDialog _switchBoxExtensionDialog;
        private readonly ITokenManager _tokenManager;
        private readonly IDialogHandler dialogHandler;
        private readonly ISwitchBoxService switchBoxService;
        /// <summary>
        /// Holds the result of the current showing. Show resets it to null, and only Ok or Cancel
        /// set it.
        /// </summary>
        private DialogResult<SwitchBoxModel> response;

        private string title;

        /// <summary>
        /// The number of the extension that was the active leg when Show ran, or 0 if none was
        /// active. IsLegChanged compares against it.
        /// </summary>
        public double CurrentLeg { get; private set; }

        /// <summary>
        /// Show sets this from its changeLeg argument. Ok sends a leg change to the service only
        /// when it is true.
        /// </summary>
        public bool CanChangeLeg { get; set; }

        public BaseSwitchBoxExtensionsViewModel(IWindowManager windowManager,
            ISwitchBoxExtensionDialog switchBoxExtensionDialog, ITokenManager tokenManager, IDialogHandler dialogHandler, ISwitchBoxService switchBoxService)
        {
            _windowManager = windowManager;
            _switchBoxExtensionDialog = switchBoxExtensionDialog;
            this._tokenManager = tokenManager;
            this.dialogHandler = dialogHandler;
            this.switchBoxService = switchBoxService;
        }

        public string Username
        {
            get { return this._tokenManager.GetUsername(); }
        }

        private ObservableCollection<SwitchBoxExtensionModel> switchBoxeExtesions = new ObservableCollection<SwitchBoxExtensionModel>();

        public ObservableCollection<SwitchBoxExtensionModel> SwitchBoxExtensions
        {
            get { return switchBoxeExtesions; }
            set
            {
                switchBoxeExtesions = value;
                NotifyOfPropertyChange(() => SwitchBoxExtensions);
            }
        }

        private SwitchBoxModel _selectedSwitchBox;

        public SwitchBoxModel SelectedSwitchBox
        {
            get { return _selectedSwitchBox; }
            set
            {
                _selectedSwitchBox = value;
                NotifyOfPropertyChange(() => SelectedSwitchBox);
            }
        }

        private SwitchBoxExtensionModel _selectedSwitchBoxExtesion;

        public SwitchBoxExtensionModel SelectedSwitchBoxExtesion
        {
            get { return _selectedSwitchBoxExtesion; }
            set
            {
                _selectedSwitchBoxExtesion = value;
                NotifyOfPropertyChange(() => SelectedSwitchBoxExtesion);
            }
        }

        /// <summary>
        /// Compares the first extension now marked IsActiveLeg with CurrentLeg. Example: the dialog
        /// opened with leg 2 active and the user marks extension 3, so 3 != 2 and this returns
        /// true. If no extension is marked active, it returns false, so no service call is made.
        /// </summary>
        private bool IsLegChanged()
        {
            var selectedLeg = SelectedSwitchBox.SwitchBoxExtensions.Where(s => s.IsActiveLeg).FirstOrDefault();
            if(selectedLeg == null)
            {
                return false;
            }
            return CurrentLeg != selectedLeg.Number;
        }

        public DialogResult<SwitchBoxModel> Show(SwitchBoxModel switchBoxModel, string title, bool changeLeg)
        {
            CanChangeLeg = changeLeg;
            response = null;
            this.title = title;
            SelectedSwitchBox = switchBoxModel;
            // If no extension is the active leg, the ?. gives null and ?? turns it into 0.
            CurrentLeg = SelectedSwitchBox.SwitchBoxExtensions.Where(s => s.IsActiveLeg).FirstOrDefault()?.Number ?? 0;
            dynamic settings = new System.Dynamic.ExpandoObject();

            settings.WindowStyle = WindowStyle.ThreeDBorderWindow;
            settings.ShowInTaskbar = true;
            settings.Title = title;
            settings.WindowState = WindowState.Normal;
            settings.ResizeMode = ResizeMode.NoResize;
            settings.MinWidth = 300;
            settings.MinHeight = 600;
            settings.MaxWidth = 900;
            settings.MaxHeight = 750;
            // The commands are rebuilt on every Show, and the bindings read them through
            // CancelCommand and OkCommand. Escape triggers Cancel and Ctrl+S triggers Ok.
            cancelCommand = new SimpleDelegateCommand(x => Cancel()) { GestureKey = Key.Escape };
            okCommand = new SimpleDelegateCommand(x => Ok()) { GestureKey = Key.S, GestureModifier = ModifierKeys.Control };

            // This is a copy sorted by Number that holds the same extension objects as the box's
            // own list.
            SwitchBoxExtensions = new ObservableCollection<SwitchBoxExtensionModel>(SelectedSwitchBox.SwitchBoxExtensions.OrderBy(x => x.Number).ToList());

            // Blocks until the window closes.
            _windowManager.ShowDialog(this, null, settings);

           // If the window is closed another way, response keeps the null it was given at the start
           // of this showing.
           return response;
        }

        SimpleDelegateCommand cancelCommand;
        SimpleDelegateCommand okCommand;

        public SimpleDelegateCommand CancelCommand
        {
            get { return cancelCommand; }
        }

        public SimpleDelegateCommand OkCommand
        {
            get { return okCommand; }
        }

        /// <summary>
        /// The steps run in a fixed order: validate, send any leg change, set the response, then
        /// close. If validation fails, the window stays open and the response stays null.
        /// </summary>
        public virtual async Task Ok()
        {
            var errors = ValidateProperties();
            if (errors.Any())
            {
                dialogHandler.ShowErrors(title, errors);
                return;
            }

            if (CanChangeLeg && IsLegChanged())
            {
                SwitchBoxExtensionModel activeLeg = SelectedSwitchBox.SwitchBoxExtensions.Where(s => s.IsActiveLeg).FirstOrDefault();
                // The service takes the leg number as a string.
                await switchBoxService.SetSwitchBoxLeg(SelectedSwitchBox.Company, SelectedSwitchBox.Extension, activeLeg.Number.ToString());
            }

            // Returns the same SelectedSwitchBox instance that was passed to Show, including any
            // changes made to it in the dialog.
            response = new DialogResult<SwitchBoxModel>(System.Windows.Forms.DialogResult.OK, SelectedSwitchBox);
            TryClose(true);
        }

       
        public virtual void Cancel()
        {
            // A cancelled result carries no model.
            response = new DialogResult<SwitchBoxModel>(System.Windows.Forms.DialogResult.Cancel, null);
            TryClose();
        }

        public void RowDoubleClick(SwitchBoxExtensionModel value)
        {
            // The dialog's result is not used here.
            _switchBoxExtensionDialog.ShowSwitchBoxExtensionDetailsDialog(value, Translation.GetTranslation("Edit SwitchBox Extension") ?? "");
        }

        public void showEmptySwitchBoxExtensionDetailScreen(SwitchBoxExtensionModel model)
        {
            // This local response hides the field of the same name. The extension is added only
            // when the dialog returns a non-null result that is not Cancel.
            var response = _switchBoxExtensionDialog.ShowSwitchBoxExtensionDetailsDialog(model, Translation.GetTranslation("Edit SwitchBox Extension") ?? "");
            if (response == null || response.Response == System.Windows.Forms.DialogResult.Cancel)
            {
                return;
            }

            SelectedSwitchBox.SwitchBoxExtensions.Add(model);
            // Rebuilt in the box's own list order, not sorted by Number as in Show.
            SwitchBoxExtensions = new ObservableCollection<SwitchBoxExtensionModel>(SelectedSwitchBox.SwitchBoxExtensions);

        }

        /// <summary>
        /// Only one rule is checked: extension numbers must be unique. Example: numbers 1, 2, 2, 3,
        /// 3, 3 give Dupes 2 and 3, and the translated message ends with "2 3 ".
        /// </summary>
        private List<ErrorDTO> ValidateProperties()
        {
            List<ErrorDTO> errors = new List<ErrorDTO>();

            var numbers = SelectedSwitchBox.SwitchBoxExtensions.Select(x => x.Number).ToList();
            var Dupes = numbers.GroupBy(i => i).Where(g => g.Count() > 1).Select(g => g.Key).ToList();
            if(Dupes.Any())
            {
                string validationError = Translation.GetTranslation("You cannot have duplicated numbers. Duplicated numbers: ");
                Dupes.ForEach(x => validationError += string.Format("{0} ", x));
                errors.Add(new ErrorDTO(0, validationError, "Number"));
            }


            return errors;
        }

    }
}
