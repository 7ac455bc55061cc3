/*
 * Builds the matching detail view model from the shared event aggregator and window manager, then
 * hands the row, theme and title to its blocking Show. It returns whatever dialog result that call
 * produces.
 */
using System.Collections.Generic;
using Caliburn.Micro;
using GarbeVia.Interfaces;
using GarbeVia.Models;
using GarbeVia.Presentations;
using GarbeVia.ViewModels.Dialogs;
using Telerik.Windows.Controls;
using WPFDialogs.DialogResults;

namespace GarbeVia;

/// <summary>
/// Opens each detail dialog with a new view model per call, so no dialog state carries over.
/// </summary>
public class BraraLiaDialog : IBraraLiaDialog
{
    private readonly IEventAggregator eventAggregator;
    private readonly IWindowManager windowManager;

    public BraraLiaDialog(IEventAggregator eventAggregator, IWindowManager windowManager)
    {
        this.eventAggregator = eventAggregator;
        this.windowManager = windowManager;
    }

    public DialogResult<CustomerSubscription> ShowCustomerSubscriptionDetail(CustomerSubscription value, Theme telerikTheme, string title)
    {
        var vm = new CustomerSubscriptionDetailViewModel(eventAggregator, windowManager);
        return vm.Show(value, telerikTheme, title);
    }

    public DialogResult<ProductCloudFactoryMapping> ShowProductCloudFactoryMappingDetail(ProductCloudFactoryMapping value, List<Item> products, List<Item> cfProducts, Theme telerikTheme, string title)
    {
        // The view model subscribes itself to the event aggregator in its constructor, so every
        // call registers one more subscriber. Both product lists are passed through unchanged as
        // the choices for the two sides.
        var vm = new ProductCloudFactoryMappingDetailViewModel(eventAggregator, windowManager);
        return vm.Show(value, products, cfProducts, telerikTheme, title);
    }
}
