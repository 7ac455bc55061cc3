/*
 * Ribbon handler for the number-series overview. Its one command shows an add-number-series
 * dialog, sends the entered range to the NumberCentral client and reloads the overview on success.
 * On form open, the add command is turned off for employees who lack the add function. The dialog,
 * the dialog handler and the API client are each resolved lazily from the global container and
 * then cached, while DIContainer is only stored. During the API call the command is disabled and
 * the view's busy indicator is shown, and both are restored in a finally block.
 */
using Autofac;
using Events;
using NumberCentral.Dialogs;
using System.Windows.Forms;
using WebOrderModel;
using WPFDialogs.Interfaces;
using IOC_Container = jalvoTra.IOC;

namespace jalvoTra.RibbonClasses
{
    public class NumberOverviewRibbon : RibbonClass, IEventAggregatorHandler, IAutofacRibbon
    {
        private Caliburn.Micro.IEventAggregator _eventAggregator = null;
        public Caliburn.Micro.IEventAggregator EventAggregator
        {
            get { return _eventAggregator; }
            set
            {
                _eventAggregator = value;

                if (_eventAggregator != null) { _eventAggregator.Subscribe(this); }
            }
        }

        public ILifetimeScope DIContainer { get; set; }

        /// <summary>
        /// Cached after the first resolve, so every dialog this ribbon instance shows comes from
        /// the same resolved object.
        /// </summary>
        private INumberCentralDialog dialog = null;
        public INumberCentralDialog Dialog
        {
            get
            {
                if (dialog == null)
                {
                    dialog = IOC_Container.diContainer.Resolve<INumberCentralDialog>();
                }
                return dialog;
            }
        }

        private IDialogHandler dialogHandler = null;
        public IDialogHandler DialogHandler
        {
            get
            {
                if (dialogHandler == null)
                {
                    dialogHandler = IOC_Container.diContainer.Resolve<IDialogHandler>();
                }
                return dialogHandler;
            }
        }

        private global::ApiClients.NumberCentralAPI.INumberCentralClient client = null;
        public global::ApiClients.NumberCentralAPI.INumberCentralClient Client
        { 
            get
            {
                if (client == null)
                {
                    client = IOC_Container.diContainer.Resolve<global::ApiClients.NumberCentralAPI.INumberCentralClient>();
                }
                return client;
            }
        }

        public override void OnCommand(MyjalvoTraRibbon command)
        {
            switch (command.Command)
            {
                case "AddNewNumberSeries":
                    AddNewNumberSeries();
                    break;
            }
        }

        private async void AddNewNumberSeries()
        {
            // Captured as program so the finally block resets the same view, even if another child
            // becomes active during the await.
            if (RadProgram.MdiChild is not NumbersOverviewTempView program) return; ;

            var result = Dialog.ShowAddNewNumberSeries(program.ViewModel.TelerikTheme, Translations.Translation.GetTranslation("Add New Number Series"));
            // A null result, or any response other than OK such as Cancel, ends here before the
            // command is disabled, so nothing needs restoring.
            if (result == null || result.Response != DialogResult.OK)
            {
                return;
            }

            try
            {
                SetCommandVisibility("AddNewNumberSeries", false);
                program.ViewModel.ShowBusyIndicator = true;

                // Helper.WLOperatorID scopes the new range; the range bounds, holder CPS id and
                // network operator all come from the dialog's data.
                var response = await Client.AddNewNumberRange(Helper.WLOperatorID, result.Data.RangeFrom, result.Data.RangeTo, result.Data.RangeHolderCPSId, result.Data.NetworkOperator);
                if (!response.Success)
                {
                    DialogHandler.ShowErrors(Translations.Translation.GetTranslation("Add New Number Series"), response.Errors);
                    // Returning inside try still runs finally, so the command and busy indicator
                    // are restored on failure. The list is reloaded only after success.
                    return;
                }

                await program.ViewModel.LoadData();
            }
            finally
            {
                SetCommandVisibility("AddNewNumberSeries", true);
                program.ViewModel.ShowBusyIndicator = false;
            }
        }

        #region selectedrowchanged
        public override void OnSelectedRowChanged()
        {
        }
        #endregion

        private void CheckAccess()
        {
            var hasAddFunction = Helper.ValidateEmployeeFunction(EmployeeFunctions.NumberCentral_Numbers_Add);
            if (!hasAddFunction)
            {
                // Called only when the function is missing. With access, nothing is changed here
                // and the command keeps the state the base class gives it.
                SetCommandVisibility("AddNewNumberSeries", false, true);
            }
        }

        public override bool OnOpenForm()
        {
            CheckAccess();
            return base.OnOpenForm();
        }
    }
}
