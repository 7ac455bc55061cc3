/*
 * Declares the modal dialogs of the offer UI, each opened with a Telerik Theme and a window title.
 * Most take one item and return a DialogResult of that same type, so callers read the edited item
 * from the result. Some also receive OfferType or employee lists next to the item.
 */
using OfferSystem.Presentations;
using Telerik.Windows.Controls;
using WPFDialogs.DialogResults;
using System.Collections.Generic;
using OfferSystem.Models;
using OfferSystem.Contracts.DTOs;
using EmployeeService.Contracts.DTOs;

namespace OfferSystem.Interfaces
{
    public interface IOfferDialogs
    {
        DialogResult<OfferStatus> ShowOfferStatusDetail(OfferStatus value, Theme telerikTheme, string title);

        DialogResult<OfferType> ShowOfferTypeDetail(OfferType value, Theme telerikTheme, string title);

        DialogResult<Placeholder> ShowPlaceholderDetail(Placeholder value, Theme telerikTheme, string title);

        DialogResult<CustomPlaceholder> ShowCustomPlaceholderDetail(CustomPlaceholder value, Theme telerikTheme, string title);

        DialogResult<CreateContract> ShowCreateContractDialog(CreateContract contract, Theme telerikTheme, string title);

        /// <summary>
        /// Takes no item and returns a DialogResult carrying a string, unlike the detail dialogs.
        /// </summary>
        DialogResult<string> ShowVoidContractDialog(Theme telerikTheme, string title);

        /// <summary>
        /// Returns the non-generic DialogResult, so no value comes back beyond the result itself.
        /// </summary>
        DialogResult ShowContractDetailDialog(OfferContract contract, Theme telerikTheme, string title);

        DialogResult<ContractRecipient> ShowContractRecipientDetail(ContractRecipient value, Theme telerikTheme, string title);

        DialogResult<OfferTypeConfig> ShowOfferTypeConfigDetail(OfferTypeConfig value, List<OfferType> offerTypes, Theme telerikTheme, string title);

        DialogResult<TemplateType> ShowTemplateTypeDetail(TemplateType value, List<OfferType> offerTypes, Theme telerikTheme, string title);

        /// <summary>
        /// Takes the whole TemplateType list at once and returns a list rather than a single item.
        /// </summary>
        DialogResult<List<TemplateType>> ShowTemplateTypeSort(List<TemplateType> templates, List<OfferType> offerTypes, Theme telerikTheme, string title);

        DialogResult<EmployeeSigner> ShowEmployeeSignerDetail(EmployeeSigner value, List<EmployeeSimpleDTO> employees, Theme telerikTheme, string title);

        DialogResult<SignerText> ShowSignerTextDetail(SignerText value, Theme telerikTheme, string title);
    }
}
