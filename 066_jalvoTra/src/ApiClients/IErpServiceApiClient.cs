/*
 * Declares the asynchronous calls to the back-office service. They cover menus and programs,
 * operators, email forwarding, hotdesk phone lookup by MAC, and additional customer numbers per
 * company and number type. Reads return DTOs or lists. Writes return either the raw
 * HttpResponseMessage or an ErpResponseDTO.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using ErpService.Contracts;
using ErpService.Contracts.DTO;
using ErpService.Contracts.Enums;

namespace jalvoTra.ApiClients
{
    /// <summary>
    /// The back-office service's calls that ErpServiceApiClient makes (base address: "ErpURL").
    /// </summary>
    public interface IErpServiceApiClient
    {
        Task<MenusAndProgramsDTO> GetMenus();
        Task<WLOperatorDTO> GetWLOperator(int id);
        Task<List<WLOperatorDTO>> GetWLOperators();
        Task<List<WLOperatorDTO>> GetWLWithSubscription();
        Task<EmailForwardDTO> GetEmailForwardDTO(int id);
        Task<List<EmailForwardRuleDTO>> GetEmailForwardRules();
        Task<List<EmailForwardDTO>> GetEmailForwardsByWL(int WlID);
        /// <summary>
        /// These two return the raw HttpResponseMessage, so the caller has to read the status
        /// itself.
        /// </summary>
        Task<HttpResponseMessage> UpdateEmailForwardRules(List<EmailForwardDTO> dto);
        Task<HttpResponseMessage> CreateEmailForwardRule(EmailForwardRuleDTO dto);
        /// <summary>
        /// Answers only true or false for the given MAC address.
        /// </summary>
        Task<bool> GetHotdeskPhoneByMAC(string mac);
        Task<CompanyAdditionalCustomerNumberDTO> GetAdditionalCustomerNumber(int companyID, AdditionalCustomerNumberType numberType);
        Task<ErpResponseDTO> AddOrUpdateAdditionalCustomerNumber(CompanyAdditionalCustomerNumberDTO dto);
        Task<ErpResponseDTO> DeleteAdditionalCustomerNumber(int companyID, AdditionalCustomerNumberType numberType);
        Task<ErpResponseDTO> CheckIfAdditionalCustomerNumberExistInOtherCompany(CompanyAdditionalCustomerNumberDTO dto);
    }
}
