/*
 * Opens the extensions window for a switch box. The class keeps the dependencies it receives from
 * the container and hands them to a new SwitchBoxExtensionsViewModel on each call, whose Show
 * method displays the window and returns the dialog result.
 */
using Authentication;
using Caliburn.Micro;
using SwitchBox.Interfaces;
using SwitchBox.Presentation;
using SwitchBox.ViewModels;
using WPFDialogs.DialogResults;
using WPFDialogs.Interfaces;
using WPFDialogs.ViewModels;

namespace SwitchBox.Dialog
{
    public class SwitchBoxDetailsDialog : ISwitchBoxDetailsDialog
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly IWindowManager _windowManager;
        private readonly ISwitchBoxExtensionDialog _switchBoxExtensionDialog;
        private readonly ITokenManager _tokenManager;
        private readonly IDialogHandler dialogHandler;
        private readonly ISwitchBoxService switchBoxService;

        /// <summary>
        /// All six dependencies are stored only so they can be passed on to the view model built in
        /// ShowSwitchBoxExtensionDialog.
        /// </summary>
        public SwitchBoxDetailsDialog(IWindowManager windowManager, IEventAggregator eventAggregator, ISwitchBoxExtensionDialog switchBoxExtensionDialog, ITokenManager tokenManager, IDialogHandler dialogHandler, ISwitchBoxService switchBoxService)
        {
            _windowManager = windowManager;
            _eventAggregator = eventAggregator;
            _switchBoxExtensionDialog = switchBoxExtensionDialog;
            _tokenManager = tokenManager;
            this.dialogHandler = dialogHandler;
            this.switchBoxService = switchBoxService;
        }

        public DialogResult<SwitchBoxModel> ShowSwitchBoxExtensionDialog(SwitchBoxModel value, string title, bool changeLeg)
        {
            // Built with new rather than resolved, so every call gets its own view model instead
            // of the lifetime-scoped instance.
            var vm = new SwitchBoxExtensionsViewModel(_eventAggregator, _windowManager, _switchBoxExtensionDialog, _tokenManager, dialogHandler, switchBoxService);
            return vm.Show(value, title, changeLeg);
        }
    }
}
