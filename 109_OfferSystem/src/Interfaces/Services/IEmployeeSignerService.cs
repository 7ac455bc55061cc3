/*
 * Async create, read, update and delete for employee signers scoped to one white-label operator.
 * Unlike the recipient and placeholder services, Create and Update take the operator id as well as
 * the object.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using CommonDTO;
using OfferSystem.Presentations;

namespace OfferSystem.Interfaces.Services
{
    public interface IEmployeeSignerService
    {
        Task<ResponseDTO<List<EmployeeSigner>>> GetEmployeeSigners(int wlOperatorId);
        /// <summary>
        /// Fetches a single signer by operator id and signer id.
        /// </summary>
        Task<ResponseDTO<EmployeeSigner>> GetEmployeeSigner(int wlOperatorId, int id);
        Task<ResponseDTO<EmployeeSigner>> CreateEmployeeSigner(int wlOperatorId, EmployeeSigner employeeSigner);
        Task<ResponseDTO<EmployeeSigner>> UpdateEmployeeSigner(int wlOperatorId, EmployeeSigner employeeSigner);
        Task<ResponseDTO> DeleteEmployeeSigner(int wlOperatorId, int id);
    }
}
