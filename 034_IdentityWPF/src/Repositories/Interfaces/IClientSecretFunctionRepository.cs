/*
 * Async data access for the functions under one client secret. List and single lookups take the
 * parent secret id, delete takes only the function's own id, and create and update hand back the
 * stored DTO.
 */
using IdentityService.DTO;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace IdentityWPF.Repositories.Interfaces
{
    /// <summary>
    /// The functions linked to a client secret in the identity service.
    /// </summary>
    public interface IClientSecretFunctionRepository
    {
        Task<List<ClientSecretFunctionDTO>> GetClientSecretFunctions(int clientSecretId);
        Task<ClientSecretFunctionDTO> GetClientSecretFunction(int clientSecretId, int id);
        Task<ClientSecretFunctionDTO> CreateClientSecretFunction(ClientSecretFunctionDTO clientSecret);
        Task<ClientSecretFunctionDTO> UpdateClientSecretFunction(ClientSecretFunctionDTO clientSecret);
        Task<bool> DeleteClientSecretFunction(int id);
    }
}
