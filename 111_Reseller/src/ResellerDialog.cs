/*
 * Opens the reseller module's dialogs by creating a new view model on every call and returning
 * what that view model's Show method gives back, so no dialog state carries over between calls.
 * The constructor only stores its five dependencies, and each method hands a view model just the
 * ones it needs. The import, clear-data, invoice and mobile-edit dialogs get only the window
 * manager, while both history dialogs get all five.
 */
using CompanyService.Contracts.DTOs;
using Caliburn.Micro;
using CashReseller.Contracts.DTOs;
using Events.Reseller;
using Microsoft.Extensions.Configuration;
using Reseller.Models;
using Reseller.Presentations;
using Reseller.Services;
using Reseller.ViewModels;
using Reseller.ViewModels.Dialogs;
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using WPFDialogs.DialogResults;
using WPFDialogs.Interfaces;
using ClearDataDialogResult = Reseller.Models.ClearDataDialogResult;

namespace Reseller
{
    public class ResellerDialog : IResellerDialog
    {
        /// <summary>
        /// These nullable fields are stored and passed on as given, with no null check here.
        /// </summary>
        private readonly IWindowManager? windowManager;
        private readonly IEventAggregator? eventAggregator;
        private readonly IConfiguration? configuration;
        private readonly IDialogHandler dialogHandler;
        private readonly IHistoryService historyService;

        /// <summary>
        /// Initializes a new instance of the <see cref="ResellerDialog"/> class.
        /// </summary>
        public ResellerDialog(IWindowManager? windowManager, IEventAggregator? eventAggregator, IConfiguration? configuration, IDialogHandler dialogHandler, IHistoryService historyService)
        {
            this.windowManager = windowManager;
            this.eventAggregator = eventAggregator;
            this.configuration = configuration;
            this.dialogHandler = dialogHandler;
            this.historyService = historyService;
        }
        public DialogResult<ImportDialogResult> ShowImportCSV(string title) 
        {
            ImportCSVDialogViewModel vm = new (windowManager);
            return vm.Show(title);
        }

        public DialogResult<ClearDataDialogResult> ShowClearData(string title) 
        {
            ClearDataDialogViewModel vm = new(windowManager);
            return vm.Show(title);
        }

        /// <summary>
        /// The id picks which mobile's history the view model shows.
        /// </summary>
        public DialogResult ShowMobileHistory(int mobileId, string title)
        {
            MobileHistoryViewModel vm = new(eventAggregator, configuration, dialogHandler, windowManager, historyService);
            return vm.Show(mobileId, title);
        }

        /// <summary>
        /// The import id is passed through to pick the import whose history is shown.
        /// </summary>
        public DialogResult ShowImportHistory(int importId, string title)
        {
            ImportHistoryViewModel vm = new (eventAggregator, configuration, dialogHandler, windowManager, historyService);
            return vm.Show(importId, title);
        }

        public DialogResult<InvoiceCompanyDialogResult> ShowInvoiceCompany(DateTime period, string title)
        {
            InvoiceCompanyDialogViewModel vm = new(windowManager);
            // The view model's Show takes the title before the period, the reverse of this
            // method's parameter order.
            return vm.Show(title, period);
        }

        public DialogResult<Mobile> EditMobile(Mobile mobile, List<CompanySimpleDTO> companies, List<ProductDTO> products, string title, Theme theme)
        {
            ResellerMobileDetailViewModel vm = new(windowManager);
            // The theme is handed to the detail dialog unchanged, along with the company and
            // product lists.
            return vm.Show(mobile, companies, products, title, theme);
        }
    }
}
