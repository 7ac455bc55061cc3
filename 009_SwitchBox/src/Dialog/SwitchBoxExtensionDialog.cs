/*
 * Shows the details window for one switch box extension by building a
 * SwitchBoxExtensionDetailsViewModel from the stored window manager and event aggregator, and
 * returns what its Show method returns.
 */
using Authentication;
using Caliburn.Micro;
using SwitchBox.Interfaces;
using SwitchBox.Presentation;
using SwitchBox.ViewModels;
using WPFDialogs.DialogResults;
using WPFDialogs.ViewModels;

namespace SwitchBox.Dialog
{
    public class SwitchBoxExtensionDialog : ISwitchBoxExtensionDialog
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly IWindowManager _windowManager;

        public SwitchBoxExtensionDialog(IWindowManager windowManager, IEventAggregator eventAggregator)
        {
            _windowManager = windowManager;
            _eventAggregator = eventAggregator;
        }

        public DialogResult<SwitchBoxExtensionModel> ShowSwitchBoxExtensionDetailsDialog(SwitchBoxExtensionModel value, string title)
        {
            // A fresh view model per call, so no view model state carries over between dialogs.
            var vm = new SwitchBoxExtensionDetailsViewModel(_eventAggregator, _windowManager);
            return vm.Show(value,title);
        }
    }
}
