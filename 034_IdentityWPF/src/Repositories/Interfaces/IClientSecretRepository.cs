/*
 * Async data access for client secrets: a full list and a simple list, lookup by id, create and
 * update that return the stored DTO, and a delete that reports success as a bool.
 */
using IdentityService.DTO;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace IdentityWPF.Repositories.Interfaces
{
    /// <summary>
    /// The client secrets of the identity service.
    /// </summary>
    public interface IClientSecretRepository
    {
        Task<List<ClientSecretDTO>> GetClientSecrets();
        Task<List<ClientSecretSimpleDTO>> GetClientSecretsSimple();
        Task<ClientSecretDTO> GetClientSecret(int id);
        Task<ClientSecretDTO> CreateClientSecret(ClientSecretDTO clientSecret);
        Task<ClientSecretDTO> UpdateClientSecret(ClientSecretDTO clientSecret);
        Task<bool> DeleteClientSecret(int id);
    }
}
