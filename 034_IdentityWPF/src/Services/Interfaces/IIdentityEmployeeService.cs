using IdentityWPF.Presentations;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace IdentityWPF.Services.Interfaces
{
    /// <summary>
    /// Active employees that have no account in the identity service yet, as rows or as an export.
    /// </summary>
    public interface IIdentityEmployeeService
    {
        Task<List<EmployeeWithCompany>> GetActiveEmployeesNotClosedNotInIdentity(int wlOperatorId, int? companyId);
        Task<MemoryStream> ExportActiveEmployeesNotClosedNotInIdentity(int wlOperatorId, int? companyId);
    }
}
