/*
 * Contract for per-company customer-service data: reading and saving infosec settings, setting a
 * data-protection date, and reading and updating location numbers. The three setters return a
 * bool.
 */
using ErpService.Contracts.DTO;

namespace ApiClients.CustomerServiceAPI
{
    public interface ICustomerServiceClient
    {
        Task<InfosecSettingsDTO?> GetInfosecSettings(int companyId);
        Task<bool> SetInfosecSettings(InfosecSettingsDTO infosecSettings);
        Task<bool> SetDataProtectionDate(DataProtectionDateDTO dataProtection);
        Task<LocationNumbersDTO?> GetNumbers(int companyId);
        Task<bool> UpdateNumbers(int companyId, LocationNumbersDTO locations);
    }
}
