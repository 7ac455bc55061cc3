/*
 * Declares one call that fetches a company's employees as DTOs in a ResponseDTO.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using CommonDTO;
using TeamsPresence.Contracts.DTOs;

namespace TeamsPresence.Interfaces.Repositories;

public interface IEmployeeRepository
{
    Task<ResponseDTO<List<EmployeeDTO>>> GetEmployees(int companyId);
}
