/*
 * Opens detail dialogs for sale-price records. Each method builds a fresh dialog view model from
 * the two injected services and returns whatever that view model's Show call returns, typed to the
 * record being edited. Between calls the class holds only the event aggregator and window manager,
 * so the methods need no set order and nothing from one dialog reaches the next.
 */
using System.Collections.Generic;
using Caliburn.Micro;
using Telerik.Windows.Controls;
using IdentityService.DTO;
using SalesPricesSystem.Contracts.DTOs;
using SalePricesWPF.Interfaces;
using SalePricesWPF.ViewModels.Dialogs;
using WPFDialogs.DialogResults;
using SalePricesWPF.Presentations;


namespace SalePricesWPF
{
    public class SalePriceDialog : ISalePriceDialog
    {
        #region Fields

        /// <summary>
        /// Handed to every dialog view model this class creates; both are set once in the
        /// constructor and never replaced.
        /// </summary>
        private readonly IEventAggregator eventAggregator;
        private readonly IWindowManager windowManager;

        #endregion

        #region Constructors

        public SalePriceDialog(
            IEventAggregator eventAggregator,
            IWindowManager windowManager) 
        {
            this.eventAggregator = eventAggregator;
            this.windowManager = windowManager;
        }

        #endregion

        #region Methods

        /// <summary>
        /// A new view model per call means no edit state from an earlier dialog carries over into
        /// this one.
        /// </summary>
        public DialogResult<SalePriceReferenceTable> ShowSalePriceReferenceTableDetail(
            SalePriceReferenceTable value,
            Theme telerikTheme,
            string title)
        {
            var vm = new SalePriceReferenceTableDetailViewModel(eventAggregator, windowManager);
            return vm.Show(value, telerikTheme, title);
        }

        /// <summary>
        /// The candidate reference tables and identity functions are passed through unchanged,
        /// together with the record, the theme and the title.
        /// </summary>
        public DialogResult<SalePriceReferenceFunction> ShowSalePriceReferenceFunctionDetail(
            SalePriceReferenceFunction value,
            List<SalePriceReferenceTable> references,
            List<Function> functions,
            Theme telerikTheme,
            string title)
        {
            var vm = new SalePriceReferenceFunctionDetailViewModel(eventAggregator, windowManager);
            return vm.Show(value, references, functions, telerikTheme, title);
        }

        /// <summary>
        /// supportData goes to the view model alongside the record; nothing here reads or checks
        /// it.
        /// </summary>
        public DialogResult<SalePrice> ShowSalePriceDetail(
            SalePrice value,
            SupportDataDTO supportData,
            Theme telerikTheme,
            string title)
        {
            var vm = new SalePriceDetailViewModel(eventAggregator, windowManager);
            return vm.Show(value, supportData, telerikTheme, title);
        }

        /// <summary>
        /// Follows the same pattern as the table dialog: one record, a theme and a title in, a
        /// typed dialog result out.
        /// </summary>
        public DialogResult<SalePriceDataExchangeHistory> ShowSalePriceDataExchangeHistoryDetail(
            SalePriceDataExchangeHistory value,
            Theme telerikTheme,
            string title)
        {
            var vm = new SalePriceDataExchangeHistoryDetailViewModel(eventAggregator, windowManager);
            return vm.Show(value, telerikTheme, title);
        }

        #endregion
    }

}
