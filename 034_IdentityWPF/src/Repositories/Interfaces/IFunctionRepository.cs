using IdentityService.DTO;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace IdentityWPF.Repositories.Interfaces
{
    /// <summary>
    /// The functions the identity service knows about.
    /// </summary>
    public interface IFunctionRepository
    {
        Task<List<Function>> GetFunctions();
    }
}
