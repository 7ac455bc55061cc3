/*
 * Declares one asynchronous call that returns a plain list of SIPExtensionStateDTO values for a
 * given wlOperatorId.
 */
using SIPExtensionSystem.Contracts.DTOs;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ApiClients.SIPExtensionSystemAPI
{
    public interface ISIPExtensionStateClient
    {
        Task<List<SIPExtensionStateDTO>> GetSIPExtensionStates(int wlOperatorId);
    }
}
