using IdentityService.DTO;
using IdentityWPF.Presentations;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace IdentityWPF.Services.Interfaces
{
    /// <summary>
    /// The client secrets, as presentation rows; the simple list is passed through as DTOs.
    /// </summary>
    public interface IClientSecretService
    {
        Task<List<ClientSecret>> GetClientSecrets();
        Task<List<ClientSecretSimpleDTO>> GetClientSecretsSimple();
        Task<ClientSecret> GetClientSecret(int id);
        Task<ClientSecret> CreateClientSecret(ClientSecret clientSecret);
        Task<ClientSecret> UpdateClientSecret(ClientSecret clientSecret);
        Task<bool> DeleteClientSecret(int id);
    }
}
