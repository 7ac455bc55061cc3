/*
 * Wraps IWhitelabelResellerClient, where every call is keyed by wlOperatorId alone and the get
 * returns a single WhitelabelReseller rather than a list. Create and Update map the row to a
 * WhitelabelResellerDTO and send it with the id. The reply is then mapped back through Map into a
 * new row. Delete returns the client's untyped reply unchanged.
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
    public class WhitelabelResellerService : IWhitelabelResellerService
    {
        private readonly IWhitelabelResellerClient client;
        private readonly IMapper mapper;

        public WhitelabelResellerService(IWhitelabelResellerClient client, IMapper mapper)
        {
            this.client = client;
            this.mapper = mapper;
        }

        public async Task<ResponseDTO<WhitelabelReseller>> GetWhitelabelReseller(int wlOperatorId)
            => Map<WhitelabelReseller, WhitelabelResellerDTO>(await client.GetWhitelabelReseller(wlOperatorId));

        public async Task<ResponseDTO<WhitelabelReseller>> CreateWhitelabelReseller(int wlOperatorId, WhitelabelReseller whitelabelReseller)
            => Map<WhitelabelReseller, WhitelabelResellerDTO>(await client.CreateWhitelabelReseller(wlOperatorId, mapper.Map<WhitelabelResellerDTO>(whitelabelReseller)));

        public async Task<ResponseDTO<WhitelabelReseller>> UpdateWhitelabelReseller(int wlOperatorId, WhitelabelReseller whitelabelReseller)
            => Map<WhitelabelReseller, WhitelabelResellerDTO>(await client.UpdateWhitelabelReseller(wlOperatorId, mapper.Map<WhitelabelResellerDTO>(whitelabelReseller)));

        public Task<ResponseDTO> DeleteWhitelabelReseller(int wlOperatorId)
            => client.DeleteWhitelabelReseller(wlOperatorId);

        /// <summary>
        /// Success is compared with false, so only an explicit failure takes the first branch.
        /// Every other reply has its Data mapped as T, e.g. a WhitelabelResellerDTO becomes a
        /// WhitelabelReseller.
        /// </summary>
        private ResponseDTO<T> Map<T, TSource>(ResponseDTO<TSource> response)
        {
            if (response.Success == false)
                return new ResponseDTO<T>(response.Errors);

            return new ResponseDTO<T>(mapper.Map<T>(response.Data));
        }
    }
}
