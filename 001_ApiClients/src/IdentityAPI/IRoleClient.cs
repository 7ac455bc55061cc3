/*
 * Declares asynchronous reads of all functions and of the functions for one employee.
 */
using IdentityService.DTO;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ApiClients.IdentityAPI
{
    public interface IRoleClient
    {
        Task<List<Function>> GetFunctions();
        Task<List<Function>> GetFunctionsByUser(int employeeID);
    }
}
