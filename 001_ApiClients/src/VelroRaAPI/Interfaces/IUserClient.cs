/*
 * Declares asynchronous management of an employee's user under an operator and company: list, get,
 * create, update, close, set password and delete. Create and update take only the employee id, not
 * a UserDTO.
 */
using CommonDTO;
using VelroRaSystem.Contracts.DTOs;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ApiClients.VelroRaAPI.Interfaces
{
    public interface IUserClient
    {
        Task<ResponseDTO<List<UserDTO>>> GetUsers(int wlOperatorId, int companyId);
        Task<ResponseDTO<UserDTO>> GetUser(int wlOperatorId, int companyId, int employeeId);
        Task<ResponseDTO<UserDTO>> CreateUser(int wlOperatorId, int companyId, int employeeId);
        Task<ResponseDTO<UserDTO>> UpdateUser(int wlOperatorId, int companyId, int employeeId);
        /// <summary>
        /// closed is a nullable DateTime, so null can be passed.
        /// </summary>
        Task<ResponseDTO<UserDTO>> SetClosedUser(int wlOperatorId, int companyId, int employeeId, DateTime? closed);
        Task<ResponseDTO> SetUserPassword(int wlOperatorId, int companyId, int employeeId, UserSetPasswordDTO userSetPassword);
        Task<ResponseDTO> DeleteUser(int wlOperatorId, int companyId, int employeeId);
    }
}
