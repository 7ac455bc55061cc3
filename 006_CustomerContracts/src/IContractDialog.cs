/*
 * Declares the modal dialogs that the contracts views open. They cover editing summary settings,
 * extension product types, economic service codes and financing partners; showing partner history
 * and CDRs; creating an invoice; and setting a date. The editing dialogs return a DialogResult<T>
 * that carries the chosen value. The history and CDR dialogs return only a Windows Forms
 * DialogResult.
 */
using Butterfly.Contracts.DTOs;
using CustomerContracts.ViewModels.Dialogs;
using CustomerContracts.Contracts.DTOs;
using CustomerContracts.Model;
using Telerik.Windows.Controls;
using WhitelabelService.Contracts.DTOs;
using WPFDialogs.DialogResults;
using System.Windows.Forms;
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using ProductGroupDTO = Butterfly.Contracts.DTOs.ProductGroupDTO;

namespace CustomerContracts
{
    public interface IContractDialog
    {
        DialogResult<WLSummarySetting> ShowEditWLSummary(ObservableCollection<ProductGroupDTO> productGroups, string title, WLSummarySetting setting);
        /// <summary>
        /// The Butterfly ProductDTO is written out in full because another ProductDTO is reachable
        /// through this file's CustomerContracts imports, and the full name picks which one the
        /// dialog lists.
        /// </summary>
        DialogResult<ExtensionProductType> ShowEditExtensionProductType(ObservableCollection<Butterfly.Contracts.DTOs.ProductDTO> products, ObservableCollection<ExtensionType> extensionTypes, string title, ExtensionProductType extensionProductType);
        DialogResult<EconomicServiceCode> ShowEditEconomicServiceCode(ObservableCollection<ContractRating.Contracts.DTOs.ServiceCodeDTO> serviceCodes, string title, EconomicServiceCode economicServiceCode);
        DialogResult<FinancingPartner> ShowEditFinancingPartner(FinancingPartner configValue, string title, Theme theme);
        System.Windows.Forms.DialogResult ShowFinancingPartnerHistory(int wlOperatorId, int id, string title);
        System.Windows.Forms.DialogResult ShowCDRs(AggregatedGroup row, List<CommunicationAreaDTO> areas);
        DialogResult<CreateInvoiceResult> ShowCreateInvoice(WLInvoiceSettingDTO invoiceSetting, DateTime period, string title);

        DialogResult<DateTime?> ShowSetDateDialog(string title, string text, DateTime? currentTime);
    }
}
