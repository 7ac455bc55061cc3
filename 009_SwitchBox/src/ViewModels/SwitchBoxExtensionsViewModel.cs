/*
 * Provides the base extensions screen as it is, passing its services to
 * BaseSwitchBoxExtensionsViewModel. Unlike the PBX variant it adds no save logic, and it does not
 * pass on the event aggregator it receives.
 */
using Authentication;
using Caliburn.Micro;
using SwitchBox.Interfaces;
using WPFDialogs.Interfaces;

namespace SwitchBox.ViewModels
{
    public class SwitchBoxExtensionsViewModel : BaseSwitchBoxExtensionsViewModel
    {
        public SwitchBoxExtensionsViewModel(
            IEventAggregator eventHandler,
            IWindowManager windowManager,
            ISwitchBoxExtensionDialog switchBoxExtensionDialog,
            ITokenManager tokenManager,
            IDialogHandler dialogHandler,
            ISwitchBoxService switchBoxService) : base
            (windowManager,
                switchBoxExtensionDialog,
                tokenManager,
                dialogHandler,
                switchBoxService)
        {
            
        }
    }
}
