using System.Collections.Generic;
using System.Threading.Tasks;

namespace SIPExtensionSystem.Interfaces.Services
{
    /// <summary>
    /// Employee pick list (id, name) of one company; implemented by EmployeeService.
    /// </summary>
    public interface IEmployeeService
    {
        Task<List<KeyValuePair<int?, string>>> GetEmployees(int companyId);
    }
}
