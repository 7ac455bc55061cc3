/*
 * Declares awaitable customer calls keyed by WL operator and company id. Create and update take
 * only these keys and no customer data. Closing takes a nullable close date, and closing and
 * deleting return an untyped ResponseDTO.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CommonDTO;
using VelroRa.Presentations;
using VelroRaSystem.Contracts.DTOs;

namespace VelroRa.Interfaces.Services
{
    public interface ICustomerService
    {
        Task<ResponseDTO<List<Customer>>> GetCustomers(int wlOperatorId);
        Task<ResponseDTO<Customer>> GetCustomer(int wlOperatorId, int companyId);
        Task<ResponseDTO<Customer>> CreateCustomer(int wlOperatorId, int companyId);
        Task<ResponseDTO<Customer>> UpdateCustomer(int wlOperatorId, int companyId);
        Task<ResponseDTO> SetCloseCustomer(int wlOperatorId, int companyId, DateTime? closeDate);
        Task<ResponseDTO> DeleteCustomer(int wlOperatorId, int companyId);
    }
}
