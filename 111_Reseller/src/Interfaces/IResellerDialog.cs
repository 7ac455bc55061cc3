/*
 * Declares the dialogs the reseller screens open. Each returns a DialogResult, typed with the
 * entered values wherever the dialog collects input, such as the period and file paths of an
 * import.
 */
using CashReseller.Contracts.DTOs;
using CompanyService.Contracts.DTOs;
using Reseller.Models;
using Reseller.Presentations;
using System;
using System.Collections.Generic;
using Telerik.Windows.Controls;
using WPFDialogs.DialogResults;

namespace Reseller
{
    public interface IResellerDialog
    {
        DialogResult<ImportDialogResult> ShowImportCSV(string title);
        DialogResult<ClearDataDialogResult> ShowClearData(string title);
        DialogResult ShowMobileHistory(int mobileId, string title);
        DialogResult ShowImportHistory(int importId, string title);
        DialogResult<InvoiceCompanyDialogResult> ShowInvoiceCompany(DateTime period, string title);
        /// <summary>
        /// EditMobile receives the company and product lists to choose from and returns the edited
        /// Mobile.
        /// </summary>
        DialogResult<Mobile> EditMobile(Mobile mobile, List<CompanySimpleDTO> companies, List<ProductDTO> products, string title, Theme theme);
    }
}
