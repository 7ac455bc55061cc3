/*
 * Wraps IPhoneConnectorClient so callers work with PhoneConnector rows. Create and Update map the
 * row to a PhoneConnectorDTO before the call. Every typed reply goes through the private Map
 * helper, so the caller gets back a new row built from the reply, never the instance it passed in.
 * Delete carries no data and returns the client's task unchanged.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ApiClients.VelroRaAPI.Interfaces;
using AutoMapper;
using CommonDTO;
using VelroRa.Interfaces.Services;
using VelroRa.Presentations;
using VelroRaSystem.Contracts.DTOs;

namespace VelroRa.Services
{
    /// <summary>
    /// Maps between the screen's rows and the VelroRa API's DTOs. On failure the client's errors
    /// are passed on and nothing is mapped.
    /// </summary>
    public class PhoneConnectorService : IPhoneConnectorService
    {
        private readonly IPhoneConnectorClient client;
        private readonly IMapper mapper;

        public PhoneConnectorService(IPhoneConnectorClient client, IMapper mapper)
        {
            this.client = client;
            this.mapper = mapper;
        }

        public async Task<ResponseDTO<List<PhoneConnector>>> GetPhoneConnectors()
            => Map<List<PhoneConnector>, List<PhoneConnectorDTO>>(await client.GetPhoneConnectors());

        public async Task<ResponseDTO<PhoneConnector>> CreatePhoneConnector(PhoneConnector phoneConnector)
            => Map<PhoneConnector, PhoneConnectorDTO>(await client.CreatePhoneConnector(mapper.Map<PhoneConnectorDTO>(phoneConnector)));

        public async Task<ResponseDTO<PhoneConnector>> UpdatePhoneConnector(PhoneConnector phoneConnector)
            => Map<PhoneConnector, PhoneConnectorDTO>(await client.UpdatePhoneConnector(mapper.Map<PhoneConnectorDTO>(phoneConnector)));

        public Task<ResponseDTO> DeletePhoneConnector(int id)
            => client.DeletePhoneConnector(id);

        /// <summary>
        /// T is the row type and TSource the DTO type the reply carries. Both are spelled out at
        /// each call, e.g. Map&lt;List&lt;PhoneConnector&gt;, List&lt;PhoneConnectorDTO&gt;&gt;,
        /// because C# cannot infer T from the argument. Only a reply whose Success is false skips
        /// the mapper.
        /// </summary>
        private ResponseDTO<T> Map<T, TSource>(ResponseDTO<TSource> response)
        {
            if (response.Success == false)
                return new ResponseDTO<T>(response.Errors);

            return new ResponseDTO<T>(mapper.Map<T>(response.Data));
        }
    }
}
