/*
 * Declares asynchronous customer operations per wlOperatorId; create and update take only the
 * companyId, with no DTO body, and return a CustomerDTO.
 */
using CommonDTO;
using VelroRaSystem.Contracts.DTOs;

namespace ApiClients.VelroRaAPI.Interfaces;

public interface ICustomerClient
{
    Task<ResponseDTO<List<CustomerDTO>>> GetCustomers(int wlOperatorId);
    Task<ResponseDTO<CustomerDTO>> GetCustomer(int wlOperatorId, int companyId);
    Task<ResponseDTO<CustomerDTO>> CreateCustomer(int wlOperatorId, int companyId);
    Task<ResponseDTO<CustomerDTO>> UpdateCustomer(int wlOperatorId, int companyId);
    /// <summary>
    /// closeDate is nullable, so the signature accepts null as well as a date.
    /// </summary>
    Task<ResponseDTO> SetCloseCustomer(int wlOperatorId, int companyId, DateTime? closeDate);
    Task<ResponseDTO> DeleteCustomer(int wlOperatorId, int companyId);
}
