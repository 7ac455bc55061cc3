using IdentityService.DTO;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace IdentityWPF.Services.Interfaces
{
    /// <summary>
    /// The functions the identity service knows about.
    /// </summary>
    public interface IFunctionService
    {
        Task<List<Function>> GetFunctions();
    }
}
