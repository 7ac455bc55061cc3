/*
 * Opens the product mapping dialog. The factory holds the event aggregator, window manager and
 * product service it was built with. Each call creates a new dialog view model from those
 * services, passes in the value, lists, theme and title, and returns whatever result that view
 * model's Show produces.
 */
using Caliburn.Micro;
using GarvoMex.Presentations;
using GarvoMex.Services;
using GarvoMex.ViewModels.Dialogs;
using System.Collections.Generic;
using Telerik.Windows.Controls;
using WPFDialogs.DialogResults;

namespace GarvoMex
{
    public class ZenranixBillingDialogFactory : IZenranixBillingDialogFactory
    {
        private readonly IEventAggregator eventAggregator;
        private readonly IWindowManager windowManager;
        private readonly IProductService productService;

        public ZenranixBillingDialogFactory(IEventAggregator eventAggregator, IWindowManager windowManager, IProductService productService)
        {
            this.eventAggregator = eventAggregator;
            this.windowManager = windowManager;
            this.productService = productService;
        }

        public DialogResult<ZenranixProductMapping> ShowProductMappingDialog(ZenranixProductMapping newValue, List<Models.Item> wlOperators, List<Models.Item> products, Theme telerikTheme, string title)
        {
            // A new view model for each call, so nothing from an earlier dialog carries over.
            ZenranixProductMappingDialogViewModel viewModel = new ZenranixProductMappingDialogViewModel(eventAggregator, windowManager, productService);
            return viewModel.Show(newValue, wlOperators, products, telerikTheme, title);
        }
    }
}
