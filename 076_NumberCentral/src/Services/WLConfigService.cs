/*
 * Wraps a remote client for white-label configuration records and converts between the WLConfig
 * presentation type and the WLConfigDTO wire type with AutoMapper. Each method forwards a single
 * call to the client. On failure it returns a ResponseDTO built from the client's errors without
 * mapping anything. On success it maps the returned data back into the presentation type.
 */
using AutoMapper;
using CommonDTO;
using NumberCentral.Contracts.DTO;
using NumberCentral.Interfaces;
using NumberCentral.Presentations;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace NumberCentral.Services
{
    public class WLConfigService : IWLConfigService
    {
        private readonly ApiClients.NumberCentralAPI.IWLConfigClient client;
        private readonly IMapper mapper;

        public WLConfigService(ApiClients.NumberCentralAPI.IWLConfigClient client, IMapper mapper)
        {
            this.client = client;
            this.mapper = mapper;
        }

        public async Task<ResponseDTO<List<WLConfig>>> GetWLConfigs()
        {
            var response = await client.GetWLConfigs();

            // A failed response is passed on as its error list only, so Data is not mapped when
            // Success is false.
            if (!response.Success)
            {
                return new ResponseDTO<List<WLConfig>>(response.Errors);
            }
            return new ResponseDTO<List<WLConfig>>(mapper.Map<List<WLConfig>>(response.Data));
        }
        public async Task<ResponseDTO<WLConfig>> GetWLConfig(int wlOperatorId)
        {
            var response = await client.GetWLConfig(wlOperatorId);

            if (!response.Success)
            {
                return new ResponseDTO<WLConfig>(response.Errors);
            }
            return new ResponseDTO<WLConfig>(mapper.Map<WLConfig>(response.Data));
        }

        public async Task<ResponseDTO<WLConfig>> CreateWLConfig(WLConfig config)
        {
            // The outgoing config is mapped to the DTO first, and the caller receives the record
            // the server returns rather than the input.
            var response = await client.CreateWLConfig(mapper.Map<WLConfigDTO>(config));

            if (!response.Success)
            {
                return new ResponseDTO<WLConfig>(response.Errors);
            }
            return new ResponseDTO<WLConfig>(mapper.Map<WLConfig>(response.Data));
        }

        public async Task<ResponseDTO<WLConfig>> UpdateWLConfig(WLConfig config)
        {
            var response = await client.UpdateWLConfig(mapper.Map<WLConfigDTO>(config));

            if (!response.Success)
            {
                return new ResponseDTO<WLConfig>(response.Errors);
            }
            return new ResponseDTO<WLConfig>(mapper.Map<WLConfig>(response.Data));
        }

        /// <summary>
        /// Delete returns the client's task as is, with no mapping or error repackaging, because
        /// there is no data to convert.
        /// </summary>
        public Task<ResponseDTO> DeleteWLConfig(int wlOperatorId)
        {
            return client.DeleteWLConfig(wlOperatorId);
        }
    }
}
