/*
 * Declares one call returning a company's employees as presentation Employee models.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using CommonDTO;
using TeamsPresence.Presentation;

namespace TeamsPresence.Interfaces.Services;

public interface IEmployeeService
{
    Task<ResponseDTO<List<Employee>>> GetEmployees(int companyId);
}
