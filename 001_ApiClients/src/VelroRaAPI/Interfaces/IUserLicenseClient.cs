/*
 * Declares asynchronous create, read, update and delete calls for UserLicenseDTO records,
 * addressed by employee id under a wlOperatorId and companyId, with results in ResponseDTO
 * wrappers.
 */
using CommonDTO;
using VelroRaSystem.Contracts.DTOs;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ApiClients.VelroRaAPI.Interfaces
{
    public interface IUserLicenseClient
    {
        Task<ResponseDTO<List<UserLicenseDTO>>> GetUserLicenses(int wlOperatorId, int companyId);
        Task<ResponseDTO<UserLicenseDTO>> GetUserLicense(int wlOperatorId, int companyId, int employeeId);
        Task<ResponseDTO<UserLicenseDTO>> CreateUserLicense(int wlOperatorId, int companyId, int employeeId, UserLicenseDTO userLicense);
        Task<ResponseDTO<UserLicenseDTO>> UpdateUserLicense(int wlOperatorId, int companyId, int employeeId, UserLicenseDTO userLicense);
        /// <summary>
        /// Deletion needs only the three ids and returns the untyped ResponseDTO.
        /// </summary>
        Task<ResponseDTO> DeleteUserLicense(int wlOperatorId, int companyId, int employeeId);
    }
}
