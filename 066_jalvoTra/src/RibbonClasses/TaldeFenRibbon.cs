/*
 * Serves as the ribbon for the billing import log view, EnreachBillingImportLogsView. It forwards
 * three commands to that view's model: upload, delete batch and renormalize batch. Through the
 * event aggregator it also handles RowSelectionChangedEvent, reacting only to events whose Source
 * is "ImportLogsViewModel". Those events rerun the same visibility logic that runs on row change
 * and on form open. Each command does nothing while another kind of MDI child is active.
 */
using Autofac;
using Caliburn.Micro;
using System;
using System.Threading.Tasks;
using Events;
using WebOrderModel;
using System.Windows.Forms;
using Translations;
using GarvoMex.Presentations;
using TaldeFen.Enums;

namespace jalvoTra.RibbonClasses
{    public class TaldeFenRibbon : RibbonClass, IEventAggregatorHandler, IHandle<RowSelectionChangedEvent>, IAutofacRibbon
    {
        private IEventAggregator _eventAggregator = null;
        private ILifetimeScope _dIContainer = null;
        public ILifetimeScope DIContainer
        {
            get
            {
                return _dIContainer;
            }
            set
            {
                _dIContainer = value;
            }
        }
        public IEventAggregator EventAggregator
        {
            get
            {
                return _eventAggregator;
            }
            set
            {
                _eventAggregator = value;
                if (_eventAggregator != null)
                {
                    _eventAggregator.Subscribe(this);
                }
            }
        }
        #region METHODS

        public override async void OnCommand(MyjalvoTraRibbon command)
        {
            // While DisableEvent is set, commands are ignored.
            if (DisableEvent) return;

            // Matching is case-sensitive after trimming, and unknown command names throw.
            string sCommand = command.Command.Trim();

            switch (sCommand)
            {
                case "UploadFinancialData":
                    // "UploadFinancialData" first asks for a file through a dialog; it does not
                    // upload directly.
                    await GetFilepath();
                    break;
                case "DeleteBatch":
                    await DeleteBatch();
                    break;
                case "RenormalizeBatch":
                    await RenormalizeBatch();
                    break;
                default:
                    throw new NotImplementedException("The Command: " + command.Command + " is not yet implemented!");
            }
        }

        private async System.Threading.Tasks.Task DeleteBatch()
        {
            mdiChild mdiChild = RadProgram.MdiChild;

            if (!(mdiChild is EnreachBillingImportLogsView program)) return;

            await program.ViewModel.DeleteBatch();
        }

        private async System.Threading.Tasks.Task RenormalizeBatch()
        {
            mdiChild mdiChild = RadProgram.MdiChild;

            if (!(mdiChild is EnreachBillingImportLogsView program)) return;

            await program.ViewModel.RenormalizeBatch();
        }

        private async System.Threading.Tasks.Task GetFilepath()
        {
            mdiChild mdiChild = RadProgram.MdiChild;

            if (!(mdiChild is EnreachBillingImportLogsView program)) return;

            // The dialog provides the billing type, period and file path, and is titled with the
            // translated "Upload operator data".
            frmZenranixOperatorFileSelector dialog = new frmZenranixOperatorFileSelector();
            dialog.Text = Translation.GetTranslation("Upload operator data");
            DialogResult res = dialog.ShowDialog();
            // Only OK starts the upload; any other result returns without a call.
            if (res == DialogResult.OK)
            {
                
                await program.ViewModel.UploadBillingData(dialog.SelectedBillingType, dialog.Period, dialog.FilePath);
            }
        }

        public override void OnSelectedRowChanged()
        {
            if (!(RadProgram.MdiChild is EnreachBillingImportLogsView program)) return;

            ImportLog selecdetImportLog = program.ViewModel.SelectedImportLog;
            // Both batch buttons are shown when a log is selected; a null selection leaves their
            // visibility unchanged.
            if (selecdetImportLog != null)
            {
                SetCommandVisibility("DeleteBatch", true);
                SetCommandVisibility("RenormalizeBatch", true);
            }
        }

        public void Handle(RowSelectionChangedEvent message)
        {
            // Selection events from other sources are ignored, so only the import log grid drives
            // these buttons.
            if (message.Source != "ImportLogsViewModel") return;
            this.OnSelectedRowChanged();
        }
        public override bool OnOpenForm()
        {
            // Button visibility is set from the current selection before the base form-open logic
            // runs.
            this.OnSelectedRowChanged();
            return base.OnOpenForm();
        }

        #endregion
    }
}
