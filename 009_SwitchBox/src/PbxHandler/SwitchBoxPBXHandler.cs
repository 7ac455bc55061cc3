/*
 * Opens the switch box extensions editor for one switch box and reports whether anything changed.
 * Each call creates a new SwitchBoxExtensionsPBXViewModel from the injected window manager,
 * extension dialog, token manager, service and dialog handler. It shows that view model, then
 * reads the ObjectState of the returned data.
 */
using WpfControls.Editors.PBXLists;
using WpfControls.PBXlists;
using Caliburn.Micro;
using System.Runtime.CompilerServices;
using SwitchBox.Presentation;
using Authentication;
using Telerik.Windows.Controls;
using SwitchBox.ViewModels;
using SwitchBox.Interfaces;
using WPFDialogs.DialogResults;
using System.Windows.Forms;
using WpfControls.Editors.PBXLists.PBXHandler;
using WpfControls.Layout;
using WPFDialogs.Interfaces;
using DialogResult = System.Windows.Forms.DialogResult;

namespace SwitchBox.PbxHandler
{
    public class SwitchBoxPBXHandler : ISwitchBoxPBXHandler
    {
        Caliburn.Micro.IWindowManager _windowManager;
        ISwitchBoxExtensionDialog _switchBoxExtensionDialog;
        ITokenManager _tokenManager;
        ISwitchBoxService _service;
        private readonly IDialogHandler dialogHandler;

        public SwitchBoxPBXHandler(IWindowManager windowManager, ISwitchBoxExtensionDialog switchBoxExtensionDialog, ITokenManager tokenManager, ISwitchBoxService service, IDialogHandler dialogHandler)
        {
            _windowManager = windowManager;
            _switchBoxExtensionDialog = switchBoxExtensionDialog;
            _tokenManager = tokenManager;
            _service = service;
            this.dialogHandler = dialogHandler;
        }

        public bool OpenSwitchBoxDetails(SwitchBoxModel switchBox)
        {
            var dialog = new SwitchBoxExtensionsPBXViewModel(_windowManager,_switchBoxExtensionDialog,_tokenManager,_service,dialogHandler);
            var result = dialog.Show(switchBox, "Edit SwitchBox Extensions", false);

            // A null result or a Cancel response counts as no change, so the caller gets false
            // without result.Data being read.
            if (result is null || result?.Response == DialogResult.Cancel) return false;

            // Returns true only when the returned model has left Unchanged, for example Modified
            // after a property edit, or Added. A dialog closed with OK but no edits gives false.
            return result.Data.ObjectState != ObjectState.Unchanged ;
        }

    }
}
