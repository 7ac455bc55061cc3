/*
 * Declares asynchronous license operations per wlOperatorId and companyId. Create and update also
 * take a CustomerLicenseDTO, while UpgradeTrialLicense takes only the two ids and still returns a
 * CustomerLicenseDTO.
 */
using CommonDTO;
using VelroRaSystem.Contracts.DTOs;

namespace ApiClients.VelroRaAPI.Interfaces;

public interface ICustomerLicenseClient
{
    Task<ResponseDTO<List<CustomerLicenseDTO>>> GetCustomerLicenses(int wlOperatorId);
    Task<ResponseDTO<CustomerLicenseDTO>> GetCustomerLicense(int wlOperatorId, int companyId);
    Task<ResponseDTO<CustomerLicenseDTO>> CreateCustomerLicenese(int wlOperatorId, int companyId, CustomerLicenseDTO customerLicense);
    Task<ResponseDTO<CustomerLicenseDTO>> UpdateCustomerLicenese(int wlOperatorId, int companyId, CustomerLicenseDTO customerLicense);
    Task<ResponseDTO<CustomerLicenseDTO>> UpgradeTrialLicense(int wlOperatorId, int companyId);
    Task<ResponseDTO> DeleteCustomerLicense(int wlOperatorId, int companyId);
}
