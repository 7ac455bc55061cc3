/*
 * Contract for fetching the blocked IP address list, which may be null.
 */
using BlockedNumbers.Contracts;

namespace ApiClients.BlockedIpAddressesAPI
{
    public interface IBlockedIpAddressesClient
    {
        public Task<List<BlockedIpAddress>?> GetBlockedIpAddresses();

    
    }

}
