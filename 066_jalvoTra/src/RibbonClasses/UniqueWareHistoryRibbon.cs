/*
 * Lets the user pick a product that has unique ids and enter one unique id, then loads that item's
 * history into the open UniqueWareHistoryListView. Products come from the warehouse API client. If
 * the product query fails, a message is shown and the action stops before any input is asked.
 */
using Autofac;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Telerik.WinControls;
using WebOrderModel;

namespace jalvoTra.RibbonClasses
{
    public class UniqueWareHistoryRibbon : RibbonClass
    {
        private ILifetimeScope _dIContainer = null;
        private global::ApiClients.WarehouseAPI.IWarehouseClient warehouseClient;
        public global::ApiClients.WarehouseAPI.IWarehouseClient WarehouseClient
        {
            get
            {
                // Resolved on first access from IOC.diContainer and reused afterwards.
                if (warehouseClient == null) warehouseClient = IOC.diContainer.Resolve<global::ApiClients.WarehouseAPI.IWarehouseClient>();
                return warehouseClient;
            }
        }

        public override async void OnCommand(MyjalvoTraRibbon command)
        {
            if (DisableEvent)
            {
                return;
            }
            string sCommand = command.Command.Trim();
            switch (sCommand)
            {
                case "GetHistoryOfUniqueWare":
                    await FindUniqueWare(); break;
                // Unknown commands, after trimming, throw NotImplementedException; the
                // DisableEvent check above suppresses all of them.
                default: throw new NotImplementedException("The Command: " + command.Command + " is not yet implemented!");
            }
        }

        private async System.Threading.Tasks.Task FindUniqueWare()
        {
            if(!(RadProgram.MdiChild is UniqueWareHistoryListView program))
            {
                return;
            }
            var products = await WarehouseClient.GetProductsWithUniqueIds();
            if (!products.Success)
            {
                RadMessageBox.Show(Translations.Translation.GetTranslation("Could not load a list of products to pick from"), "Could not load products", System.Windows.Forms.MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                return;
            }
            // Product ids become the combo keys and names the shown text; ToDictionary throws if
            // two products share an Id.
            Dictionary<int, string> comboValues = products.Data.ToDictionary(x => x.Id, x => x.Name);
            frmComboInputBox inputFrm = new frmComboInputBox();
            System.Windows.Forms.DialogResult res = inputFrm.ShowInputForm(Translations.Translation.GetTranslation("Get history of unique id"), comboValues, "Product", "Unique ID", null, "", true, false);
            // Anything other than OK ends the action without loading.
            if (res != System.Windows.Forms.DialogResult.OK)
                return;
            // The selected combo key is the product id and the text box holds the unique id; both
            // go unchanged to the view model.
            int prodId = inputFrm.ComboValue.Key;
            string uniqueId = inputFrm.TxtBoxValue;

            await program.ViewModel.LoadUniqueWareHistory(prodId, uniqueId);

        }
        public override void OnSelectedRowChanged()
        {
        }
    }
}
