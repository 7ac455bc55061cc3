/*
 * Ribbon handler whose only command clears the injected client's product cache for the current
 * Helper.WLOperatorID; the command name is matched after lower-casing and trimming.
 */
using ApiClients.EconomicAPI;
using Autofac;
using jalvoTra;
using jalvoTra.RibbonClasses;
using System;
using System.Windows.Forms;
using Telerik.WinControls;
using WebOrderModel;

namespace jalvano.RibbonClasses
{
    public class EconomicsJobRibbon : RibbonClass
    {
        private readonly IEconomicProductClient client;

        public EconomicsJobRibbon()
        {
            client = IOC.diContainer.Resolve<IEconomicProductClient>();
        }

        /// <summary>
        /// No command visibility depends on the selection.
        /// </summary>
        public override void OnSelectedRowChanged()
        {

        }

        public override void OnCommand(MyjalvoTraRibbon command)
        {
            var cmd = command.Command.ToLower().Trim();
            switch (cmd)
            {
                case "deleteproductcache":
                    {
                        client.DeleteProductCache(Helper.WLOperatorID);
                    }
                    break;
            }
        }
    }
}
