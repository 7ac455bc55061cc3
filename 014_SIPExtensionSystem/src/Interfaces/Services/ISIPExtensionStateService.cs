using System.Collections.Generic;
using System.Threading.Tasks;

namespace SIPExtensionSystem.Interfaces.Services
{
    /// <summary>
    /// Extension-state pick list (id, description) of one operator; implemented by
    /// SIPExtensionStateService.
    /// </summary>
    public interface ISIPExtensionStateService
    {
        Task<List<KeyValuePair<int?, string>>> GetSIPExtensionStates(int wlOperatorId);
    }
}
