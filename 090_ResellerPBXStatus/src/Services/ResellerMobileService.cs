/*
 * Gives the reseller mobile screens list, create, update and delete calls for one operator and
 * company. Create and update map the ResellerMobile row to a ResellerMobileDTO before calling the
 * client, then map the DTO the client returns back to a row. The caller therefore receives what
 * the client sent back, not the row it passed in. Any failed reply is passed on as its errors with
 * nothing mapped. Delete hands back the client's response untouched.
 */
namespace ResellerPBXStatus.Services
{
    #region using

    using ApiClients.ResellerStatusAPI.Interfaces;

    using AutoMapper;

    using CommonDTO;

    using ResellerPBXStatus.Interfaces.Services;
    using ResellerPBXStatus.Presentations;

    using ResellerSystem.Contracts.DTOs;

    using System.Collections.Generic;
    using System.Threading.Tasks;

    #endregion

    /// <summary>
    /// Wraps the reseller mobile client and maps between its DTOs and ResellerMobile rows. Each
    /// call returns either the mapped data or the client's errors.
    /// </summary>
    public class ResellerMobileService : IResellerMobileService
    {
        private readonly IResellerMobileClient client;
        private readonly IMapper mapper;

        public ResellerMobileService(IResellerMobileClient client, IMapper mapper)
        {
            this.client = client;
            this.mapper = mapper;
        }

        public async Task<ResponseDTO<List<ResellerMobile>>> GetResellerMobiles(int wlOperatorId, int companyId)
        {
            var response = await client.GetResellerMobiles(wlOperatorId, companyId);
            if (!response.Success)
            {
                return new ResponseDTO<List<ResellerMobile>>(response.Errors);
            }

            return new ResponseDTO<List<ResellerMobile>>(mapper.Map<List<ResellerMobile>>(response.Data));
        }

        /// <summary>
        /// The result is a new object mapped from the reply, and this method never changes the
        /// argument. A caller that keeps the row it passed in does not see any values the client
        /// changed.
        /// </summary>
        public async Task<ResponseDTO<ResellerMobile>> CreateResellerMobile(int wlOperatorId, int companyId, ResellerMobile resellerMobile)
        {
            var response = await client.CreateResellerMobile(wlOperatorId, companyId, mapper.Map<ResellerMobileDTO>(resellerMobile));
            if (!response.Success)
            {
                return new ResponseDTO<ResellerMobile>(response.Errors);
            }

            return new ResponseDTO<ResellerMobile>(mapper.Map<ResellerMobile>(response.Data));
        }

        public async Task<ResponseDTO<ResellerMobile>> UpdateResellerMobile(int wlOperatorId, int companyId, ResellerMobile resellerMobile)
        {
            var response = await client.UpdateResellerMobile(wlOperatorId, companyId, mapper.Map<ResellerMobileDTO>(resellerMobile));
            if (!response.Success)
            {
                return new ResponseDTO<ResellerMobile>(response.Errors);
            }

            return new ResponseDTO<ResellerMobile>(mapper.Map<ResellerMobile>(response.Data));
        }

        /// <summary>
        /// Not async and nothing is mapped: the client's task and its ResponseDTO go straight back
        /// to the caller, since a delete has no data to convert.
        /// </summary>
        public Task<ResponseDTO> DeleteResellerMobile(int wlOperatorId, int companyId, int id)
        {
            return client.DeleteResellerMobile(wlOperatorId, companyId, id);
        }
    }
}
