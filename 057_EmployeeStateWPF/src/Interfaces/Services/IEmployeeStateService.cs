using CommonDTO;
using EmployeeStateWPF.Presentations;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EmployeeStateWPF.Interfaces.Services
{
    /// <summary>
    /// Employee states as presentation rows; a failed response carries only the client's errors.
    /// </summary>
    public interface IEmployeeStateService
    {
        Task<ResponseDTO<List<EmployeeState>>> GetActiveEmployeeStates(int companyId);
        Task<ResponseDTO<List<EmployeeState>>> GetEmployeeStates(int companyId);
        Task<ResponseDTO<List<EmployeeState>>> GetEmployeeStates(int companyId, int employeeId);
    }
}
