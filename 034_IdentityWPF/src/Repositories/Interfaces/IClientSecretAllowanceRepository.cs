using IdentityService.DTO;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace IdentityWPF.Repositories.Interfaces
{
    /// <summary>
    /// The identity service's client service allowances (which client secret may reach which
    /// service).
    /// </summary>
    public interface IClientSecretAllowanceRepository
    {
        Task<ClientServiceAllowanceDTO> CreateClientServiceAllowances(ClientServiceAllowanceDTO clientServiceAllowanceDTO);
        Task DeleteClientService(int ID);
        Task<List<ClientServiceAllowanceDTO>> GetClientServiceAllowances();
        Task<ClientServiceAllowanceDTO> UpdateClientServiceAllowances(ClientServiceAllowanceDTO clientServiceAllowanceDTO);
    }
}
