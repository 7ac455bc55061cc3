/*
 * Declares awaitable customer license calls keyed by WL operator and company id. Reads and writes
 * return CustomerLicense objects in ResponseDTO, deletion returns an untyped ResponseDTO, and
 * UpgradeTrialLicense needs only the keys.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CommonDTO;
using VelroRa.Presentations;
using VelroRaSystem.Contracts.DTOs;

namespace VelroRa.Interfaces.Services
{
    public interface ICustomerLicenseService
    {
        Task<ResponseDTO<List<CustomerLicense>>> GetCustomerLicenses(int wlOperatorId);
        Task<ResponseDTO<CustomerLicense>> GetCustomerLicense(int wlOperatorId, int companyId);
        /// <summary>
        /// Create and update keep the Licenese spelling, which implementers and callers must match.
        /// </summary>
        Task<ResponseDTO<CustomerLicense>> CreateCustomerLicenese(int wlOperatorId, int companyId, CustomerLicense customerLicense);
        Task<ResponseDTO<CustomerLicense>> UpdateCustomerLicenese(int wlOperatorId, int companyId, CustomerLicense customerLicense);
        Task<ResponseDTO<CustomerLicense>> UpgradeTrialLicense(int wlOperatorId, int companyId);
        Task<ResponseDTO> DeleteCustomerLicense(int wlOperatorId, int companyId);
    }
}
