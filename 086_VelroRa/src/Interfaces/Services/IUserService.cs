/*
 * Declares awaitable user calls keyed by WL operator, company and employee id. Create and update
 * pass only these keys. SetClosedUser takes a nullable close date and returns the user, while
 * setting a password and deleting return an untyped ResponseDTO.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CommonDTO;
using VelroRa.Presentations;
using VelroRaSystem.Contracts.DTOs;

namespace VelroRa.Interfaces.Services
{
    public interface IUserService
    {
        Task<ResponseDTO<List<User>>> GetUsers(int wlOperatorId, int companyId);
        Task<ResponseDTO<User>> CreateUser(int wlOperatorId, int companyId, int employeeId);
        Task<ResponseDTO<User>> UpdateUser(int wlOperatorId, int companyId, int employeeId);
        Task<ResponseDTO<User>> SetClosedUser(int wlOperatorId, int companyId, int employeeId, DateTime? closed);
        Task<ResponseDTO> SetUserPassword(int wlOperatorId, int companyId, int employeeId, UserSetPasswordDTO userSetPassword);
        Task<ResponseDTO> DeleteUser(int wlOperatorId, int companyId, int employeeId);
    }
}
