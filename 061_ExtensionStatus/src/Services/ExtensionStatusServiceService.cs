/*
 * Forwards a company id to the peer-status client and returns its dictionary unchanged. The view
 * model looks rows up in this dictionary by their Extension string.
 */
using ApiClients.ExtensionStatusServiceAPI;
using ExtensionStatus.Interfaces.Clients;
using ExtensionStatus.Interfaces.Services;
using ExtensionStatusService.Contracts.DTOs;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ExtensionStatus.Services
{
    public class ExtensionStatusServiceService : IExtensionStatusServiceService
    {
        private readonly IExtensionStatusServiceClient client;
        public ExtensionStatusServiceService(IExtensionStatusServiceClient client)
        {
            this.client = client;
        }
        public async Task<Dictionary<string,PeerStatusDTO>> GetPeerStatuses(int companyId)
        {
            return await client.GetPeerStatuses(companyId);
        }
    }
}
