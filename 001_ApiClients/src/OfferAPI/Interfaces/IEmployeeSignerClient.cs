/*
 * Declares asynchronous CRUD for EmployeeSignerDTO in which every method takes wlOperatorId,
 * including create and update, which pass it alongside the DTO; single reads and deletes also need
 * the signer id.
 */
using CommonDTO;
using OfferSystem.Contracts.DTOs;

namespace ApiClients.OfferAPI.Interfaces;

public interface IEmployeeSignerClient
{
    Task<ResponseDTO<List<EmployeeSignerDTO>>> GetEmployeeSigners(int wlOperatorId);
    Task<ResponseDTO<EmployeeSignerDTO>> GetEmployeeSigner(int wlOperatorId, int id);
    Task<ResponseDTO<EmployeeSignerDTO>> CreateEmployeeSigner(int wlOperatorId, EmployeeSignerDTO employeeSigner);
    Task<ResponseDTO<EmployeeSignerDTO>> UpdateEmployeeSigner(int wlOperatorId, EmployeeSignerDTO employeeSigner);
    Task<ResponseDTO> DeleteEmployeeSigner(int wlOperatorId, int id);
}
