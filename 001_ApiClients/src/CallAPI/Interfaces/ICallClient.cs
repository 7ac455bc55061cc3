using CallControllerService.Contracts.DTOs;
using CommonDTO;

namespace ApiClients.CallAPI.Interfaces
{
    /// <summary>
    /// Reads calls in progress through the gateway.
    /// </summary>
    public interface ICallClient
    {
        /// <summary>
        /// Get active calls by company
        /// </summary>
        /// <param name="companyId">Company ID</param>
        /// <returns>List of ActiveCallDTO</returns>
        Task<ResponseDTO<List<ActiveCallDTO>>> GetActiveCalls(int companyId);

    }
}
