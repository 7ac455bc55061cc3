/*
 * Declares awaitable user license calls keyed by WL operator, company and employee id; listing
 * needs only the operator and company. Create and update send a UserLicense, and deletion returns
 * an untyped ResponseDTO.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CommonDTO;
using VelroRa.Presentations;
using VelroRaSystem.Contracts.DTOs;

namespace VelroRa.Interfaces.Services
{
    public interface IUserLicenseService
    {
        Task<ResponseDTO<List<UserLicense>>> GetUserLicenses(int wlOperatorId, int companyId);
        Task<ResponseDTO<UserLicense>> CreateUserLicense(int wlOperatorId, int companyId, int employeeId, UserLicense userLicense);
        Task<ResponseDTO<UserLicense>> UpdateUserLicense(int wlOperatorId, int companyId, int employeeId, UserLicense userLicense);
        Task<ResponseDTO> DeleteUserLicense(int wlOperatorId, int companyId, int employeeId);
    }
}
