using IdentityService.DTO;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace IdentityWPF.Repositories.Interfaces
{
    /// <summary>
    /// Active employees that have no account in the identity service yet.
    /// </summary>
    public interface IIdentityEmployeeRepository
    {
        Task<List<EmployeeWithCompanyDTO>> GetActiveEmployeesNotClosedNotInIdentity(int wlOperatorId, int? companyId);
        Task<MemoryStream> ExportActiveEmployeesNotClosedNotInIdentity(int wlOperatorId, int? companyId);
    }
}
