/*
 * Opens the switch box details dialog. Each call builds a fresh SwitchBoxDetailsViewModel from the
 * services injected here and returns the result of its Show. The class keeps no state between
 * calls, and its fields exist only to be handed to each new view model.
 */
using Authentication;
using SwitchBox.Interfaces;
using SwitchBox.Presentation;
using SwitchBox.ViewModels;
using WpfControls.UserDialogs;
using Caliburn.Micro;
using Translations;
using WPFDialogs.DialogResults;
using WPFDialogs.Interfaces;

namespace SwitchBox.Dialog
{
    public class SwitchBoxDialog : ISwitchBoxDialog
    {
        private readonly ISwitchBoxService _switchBoxService;
        private readonly IEventAggregator _eventAggregator;
        private readonly IWindowManager _windowManager;
        private readonly ISwitchBoxDetailsDialog _detailsDialog;
        private readonly IDialogHandler dialogHandler;

        public SwitchBoxDialog(IWindowManager windowManager, IEventAggregator eventAggregator, ISwitchBoxService switchBoxService, ISwitchBoxDetailsDialog detailsDialog, IDialogHandler dialogHandler)
        {
            _windowManager = windowManager;
            _eventAggregator = eventAggregator;
            _switchBoxService = switchBoxService;
            _detailsDialog = detailsDialog;
            this.dialogHandler = dialogHandler;
        }

        /// <summary>
        /// The model, title and changeActive flag pass straight through to the view model's Show.
        /// Because a new view model is built per call, no edit state carries over from an earlier
        /// dialog.
        /// </summary>
        public DialogResult<SwitchBoxModel> ShowSwitchBoxDetailDialog(SwitchBoxModel switchBoxModel, string title, bool changeActive)
        {
            var vm = new SwitchBoxDetailsViewModel(_switchBoxService,_eventAggregator,_windowManager,_detailsDialog, dialogHandler);

            return vm.Show(switchBoxModel, title, changeActive);
        }
    }
}
