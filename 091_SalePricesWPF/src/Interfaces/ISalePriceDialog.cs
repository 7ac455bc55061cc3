/*
 * Declares dialogs that each show a detail view of one sale-price record and return a DialogResult
 * typed to that record, given a Telerik theme and window title. The function dialog also takes the
 * reference tables and functions to choose from, and the sale price dialog takes support data.
 */
using SalesPricesSystem.Contracts.DTOs;
using System.Collections.Generic;
using IdentityService.DTO;
using Telerik.Windows.Controls;
using WPFDialogs.DialogResults;
using SalePricesWPF.Presentations;

namespace SalePricesWPF.Interfaces
{
    public interface ISalePriceDialog
    {
        DialogResult<SalePriceReferenceTable> ShowSalePriceReferenceTableDetail(SalePriceReferenceTable value, Theme telerikTheme, string title);
        DialogResult<SalePriceReferenceFunction> ShowSalePriceReferenceFunctionDetail(SalePriceReferenceFunction value, List<SalePriceReferenceTable> references, List<Function> functions, Theme telerikTheme, string title);
        DialogResult<SalePrice> ShowSalePriceDetail(SalePrice value, SupportDataDTO supportData, Theme telerikTheme, string title);
        DialogResult<SalePriceDataExchangeHistory> ShowSalePriceDataExchangeHistoryDetail(SalePriceDataExchangeHistory value, Theme telerikTheme, string title);
    }
}
