/*
 * Opens the contract editing dialogs. Each method builds a new view model, passing the window
 * manager and any services that dialog needs. It then returns whatever that view model's Show
 * returns for the given data and title. The constructor only stores the injected services, and no
 * state is kept between calls, so every dialog starts fresh. Generic results carry the edited
 * value back to the caller. Because of the using alias, the plain DialogResult returned by the
 * history and CDR dialogs is the Windows Forms enum.
 */
using System;
using System.Collections.Generic;
using Caliburn.Micro;
using Microsoft.Extensions.Configuration;
using System.Collections.ObjectModel;
using System.Windows.Forms;
using Telerik.Windows.Controls;
using Butterfly.Contracts.DTOs;
using ContractRating.Contracts.DTOs;
using CustomerContracts.Contracts.DTOs;
using CustomerContracts.Model;
using CustomerContracts.Services;
using CustomerContracts.ViewModels;
using CustomerContracts.ViewModels.Dialogs;
using WPFDialogs.DialogResults;
using WPFDialogs.Interfaces;
using Authentication;
using WhitelabelService.Contracts.DTOs;
using ProductGroupDTO = Butterfly.Contracts.DTOs.ProductGroupDTO;
using ProductDTO = Butterfly.Contracts.DTOs.ProductDTO;
using ServiceCodeDTO = ContractRating.Contracts.DTOs.ServiceCodeDTO;
using CommunicationAreaDTO = CustomerContracts.Contracts.DTOs.CommunicationAreaDTO;
using DialogResult = System.Windows.Forms.DialogResult;

namespace CustomerContracts
{
    public class ContractDialog : IContractDialog
    {
        /// <summary>
        /// These services are stored only to pass into view models; the window manager goes to
        /// every dialog, the rest to one or two.
        /// </summary>
        private readonly IWindowManager windowManager;
        private readonly IFinancingPartnerService financingPartnerService;
        private readonly IConfiguration configuration;
        private readonly IEventAggregator eventAggregator;
        private readonly ICDRService cdrService;
        private readonly IDialogHandler dialogHandler;
        private readonly ITokenManager tokenManager;

        /// <summary>
        /// Stores the references with no null checks, so a missing service is not reported here.
        /// </summary>
        public ContractDialog(IWindowManager windowManager,
            IFinancingPartnerService financingPartnerService,
            IConfiguration configuration,
            IEventAggregator eventAggregator,
            ICDRService cdrService,
            IDialogHandler dialogHandler,
            ITokenManager tokenManager)
        {
            this.windowManager = windowManager;
            this.financingPartnerService = financingPartnerService;
            this.configuration = configuration;
            this.eventAggregator = eventAggregator;
            this.cdrService = cdrService;
            this.dialogHandler = dialogHandler;
            this.tokenManager = tokenManager;
        }

        public DialogResult<WLSummarySetting> ShowEditWLSummary(ObservableCollection<ProductGroupDTO> productGroups, string title, WLSummarySetting setting)
        {
            // A new view model is created on every call, so nothing left over from an earlier edit
            // reaches this one.
            WLSummaryViewModel dialog = new(windowManager);
            return dialog.Show(productGroups, title, setting);
        }

        public DialogResult<ExtensionProductType> ShowEditExtensionProductType(ObservableCollection<ProductDTO> products, ObservableCollection<ExtensionType> extensionTypes, string title, ExtensionProductType extensionProductType)
        {
            ExtensionTypeProductViewModel dialog = new(windowManager);
            return dialog.Show(products, extensionTypes, title, extensionProductType);
        }

        public DialogResult<EconomicServiceCode> ShowEditEconomicServiceCode(ObservableCollection<ServiceCodeDTO> serviceCodes, string title, EconomicServiceCode economicServiceCode)
        {
            EconomicServiceCodeViewModel dialog = new(windowManager);
            return dialog.Show(serviceCodes, title, economicServiceCode);
        }

        public DialogResult<FinancingPartner> ShowEditFinancingPartner(FinancingPartner configValue, string title, Theme theme)
        {
            FinancingPartnerDetailViewModel dialog = new(windowManager);
            return dialog.Show(configValue, title, theme);
        }

        public DialogResult ShowFinancingPartnerHistory(int wlOperatorId, int id, string title)
        {
            // The history dialog is the only one given the financing partner service.
            FinancingPartnerHistoryViewModel dialog = new(windowManager, financingPartnerService);
            return dialog.Show(wlOperatorId, id, title);
        }

        public DialogResult ShowCDRs(AggregatedGroup row, List<CommunicationAreaDTO> areas)
        {
            // Configuration, event aggregator, CDR service and dialog handler are used only by
            // this dialog.
            ServiceCodeCDRsViewModel dialog = new(configuration, eventAggregator, cdrService, dialogHandler, windowManager);
            return dialog.Show(row, areas);
        }

        public DialogResult<CreateInvoiceResult> ShowCreateInvoice(WLInvoiceSettingDTO invoiceSetting, DateTime period, string title)
        {
            CreateOvedraftInvoiceViewModel dialog = new(windowManager);
            // The username is read from the token manager when the dialog opens, not when this
            // class is built, so it reflects the user at that moment.
            return dialog.Show(invoiceSetting, period, title, tokenManager.GetUsername());
        }

        public DialogResult<DateTime?> ShowSetDateDialog(string title, string text, DateTime? currentTime)
        {
            // The current value may be null, and the result is a nullable date.
            SetDateViewModel dialog = new(windowManager);
            return dialog.Show(title, text, currentTime);
        }
    }
}
