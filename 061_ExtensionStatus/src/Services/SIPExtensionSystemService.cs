/*
 * Fetches the SIP extension DTOs for a company from the client and converts them with AutoMapper
 * into presentation rows for the grid.
 */
using ApiClients.SIPExtensionSystemAPI;
using AutoMapper;
using ExtensionStatus.Interfaces.Clients;
using ExtensionStatus.Interfaces.Services;
using ExtensionStatus.Presentation;
using SIPExtensionSystem.Contracts.DTOs;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ExtensionStatus.Services
{
    public class SIPExtensionSystemService : ISIPExtensionSystemService
    {
        private readonly ISIPExtensionSystemClient client;
        private readonly IMapper mapper;
        public SIPExtensionSystemService(ISIPExtensionSystemClient client, IMapper mapper)
        {
            this.client = client;
            this.mapper = mapper;
        }
        public async Task<List<Presentation.ExtensionStatus>> GetSIPExtensions(int companyId)
        {
            // The second argument is false on every call, and whatever the client returns goes
            // straight to the mapper.
            List<SIPExtensionDTO> result = await client.GetSIPExtensions(companyId, false);
            return mapper.Map<List<Presentation.ExtensionStatus>>(result);
        }
    }
}
