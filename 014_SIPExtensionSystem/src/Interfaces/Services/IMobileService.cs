using System.Collections.Generic;
using System.Threading.Tasks;

namespace SIPExtensionSystem.Interfaces.Services
{
    /// <summary>
    /// Mobile number pick list (id, number) of one company; implemented by MobileService.
    /// </summary>
    public interface IMobileService
    {
        Task<List<KeyValuePair<int?, string>>> GetMobiles(int companyId);
    }
}
