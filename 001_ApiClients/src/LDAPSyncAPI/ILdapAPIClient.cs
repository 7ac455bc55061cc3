/*
 * Declares one asynchronous sync call driven by a token string, returning a bare bool.
 */
using System.Threading.Tasks;

namespace ApiClients.LDAPSyncAPI
{
    public interface ILdapAPIClient
    {
        Task<bool> SyncLDAPforCompany(string token);
    }
}
