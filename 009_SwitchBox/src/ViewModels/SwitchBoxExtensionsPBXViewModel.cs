/*
 * Adds a save step to the base extensions screen. Ok first syncs the switch box's FailExtension
 * from the extension flagged IsFailOverLeg. When neither the data nor the active leg changed, it
 * closes without saving; otherwise it asks for confirmation and calls SaveData. SaveData saves the
 * switch box through ISwitchBoxService when its data changed, after dropping the failover-leg
 * entries. Separately, it sends the active leg when that leg differs from CurrentLeg.
 */
using Authentication;
using Caliburn.Micro;
using Events;
using SwitchBox.Interfaces;
using SwitchBox.Presentation;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using WPFDialogs.DialogResults;
using WPFDialogs.Interfaces;

namespace SwitchBox.ViewModels
{
    public class SwitchBoxExtensionsPBXViewModel : BaseSwitchBoxExtensionsViewModel
    {
        private readonly ISwitchBoxService _switchBoxService;

        public SwitchBoxExtensionsPBXViewModel(IWindowManager windowManager, ISwitchBoxExtensionDialog switchBoxExtensionDialog, ITokenManager tokenManager, ISwitchBoxService switchBoxService, IDialogHandler dialogHandler) : base(windowManager, switchBoxExtensionDialog, tokenManager, dialogHandler, switchBoxService)
        {
            _switchBoxService = switchBoxService;
        }

        public override async Task Ok()
        {
            // FailExtension is copied from the failover leg before the change check, so a changed
            // failover number counts as a change. With no extension marked IsFailOverLeg,
            // FailExtension is left as it is.
            CheckAndSetFailoverExtension();

            if (NoNeedToSave)
            {
                // Nothing changed, so the screen closes through the base Cancel path instead of
                // Ok.
                base.Cancel();
                return;
            }

            var response = MessageBox.Show("Do you want to save your changes?", "Warning", MessageBoxButton.OKCancel, MessageBoxImage.Warning);
            if (response == MessageBoxResult.OK)
            {
                // The screen stays open when SaveData returns false.
                if (await SaveData())
                    base.Ok();
                else
                    MessageBox.Show("An error occured while saving", "Error", MessageBoxButton.OK, MessageBoxImage.Warning);

            }
        }

        /// <summary>
        /// Failover-leg extensions are left out of the extension check, and SaveData removes them
        /// from the list before saving.
        /// </summary>
        private bool IsDataChanged => SelectedSwitchBox.ObjectState != WpfControls.Layout.ObjectState.Unchanged || SelectedSwitchBox.SwitchBoxExtensions.Any(y => y.ObjectState != WpfControls.Layout.ObjectState.Unchanged && !y.IsFailOverLeg);

        private bool IsLegChanged()
        {
            // Only the first extension flagged IsActiveLeg is compared, and with none flagged the
            // leg counts as unchanged. Example: CurrentLeg 2 and an active extension with Number 3
            // gives true.
            var switchBoxExtensionModel = SelectedSwitchBox.SwitchBoxExtensions.Where(s => s.IsActiveLeg).FirstOrDefault();
            if (switchBoxExtensionModel is null)
                return false;

            var activeLegChanged = CurrentLeg != switchBoxExtensionModel.Number;
            return activeLegChanged;
        }

        private bool NoNeedToSave => !IsDataChanged && !IsLegChanged();

        public async Task<bool> SaveData()
        {
            // Read before RemoveFailOverLegs alters the list. It can be null, but the leg call
            // below runs only when IsLegChanged found an active extension.
            var activeLeg = SelectedSwitchBox.SwitchBoxExtensions.Where(s => s.IsActiveLeg).FirstOrDefault()?.Number;
            // A false result here means nothing needed saving; Ok checks NoNeedToSave itself
            // before calling.
            if (NoNeedToSave)
                return false;
            try
            {
                if (IsDataChanged)
                {
                    // Failover entries are dropped from the list before it is sent; Ok copies
                    // their GoToExtension into FailExtension beforehand.
                    RemoveFailOverLegs();
                    var result = await _switchBoxService.Save(SelectedSwitchBox);
                    if (!result)
                        return false;

                    // Marking the switch box Unchanged makes IsDataChanged false again if the save
                    // runs a second time.
                    SelectedSwitchBox.ObjectState = WpfControls.Layout.ObjectState.Unchanged;
                }

                if (IsLegChanged())
                {
                    await _switchBoxService.SetSwitchBoxLeg(SelectedSwitchBox.Company, SelectedSwitchBox.Extension, activeLeg.ToString());
                    SelectedSwitchBox.ObjectState = WpfControls.Layout.ObjectState.Unchanged;
                }

                return true;
            }
            catch (Exception)
            {
                // The error is shown here and then rethrown, so the caller's await faults instead
                // of receiving false.
                MessageBox.Show("An error occured while saving", "Error", MessageBoxButton.OK, MessageBoxImage.Warning);
                throw;
            }
        }

        private void CheckAndSetFailoverExtension()
        {
            var failOverLeg = SelectedSwitchBox.SwitchBoxExtensions.Where(s => s.IsFailOverLeg).FirstOrDefault();
            if (failOverLeg is null)
                return;
            var failOverExtension = failOverLeg.GoToExtension;
            if (SelectedSwitchBox.FailExtension != failOverExtension)
                SelectedSwitchBox.FailExtension = failOverExtension;
        }

        private void RemoveFailOverLegs() => SelectedSwitchBox.SwitchBoxExtensions.RemoveAll(s => s.IsFailOverLeg);
    }
}
