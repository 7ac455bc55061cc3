/*
 * Offers the same operations as the function repository, but on presentation rows instead of DTOs.
 * Lookups take the parent client secret id, while delete takes only the function id and returns
 * success as a bool.
 */
using IdentityWPF.Presentations;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace IdentityWPF.Services.Interfaces
{
    /// <summary>
    /// The functions linked to a client secret, as presentation rows.
    /// </summary>
    public interface IClientSecretFunctionService
    {
        Task<List<ClientSecretFunction>> GetClientSecretFunctions(int clientSecretId);
        Task<ClientSecretFunction> GetClientSecretFunction(int clientSecretId, int id);
        Task<ClientSecretFunction> CreateClientSecretFunction(ClientSecretFunction clientSecret);
        Task<ClientSecretFunction> UpdateClientSecretFunction(ClientSecretFunction clientSecret);
        Task<bool> DeleteClientSecretFunction(int id);
    }
}
