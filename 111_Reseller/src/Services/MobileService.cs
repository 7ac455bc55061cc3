/*
 * Bridges mobile presentation models and the mobile repository: listing mobiles for an operator or
 * for one company of that operator, and creating, updating and deleting a mobile. Models going to
 * the repository are mapped to MobileDTO with AutoMapper, and data coming back is mapped to
 * Mobile. Any failure returns the repository's errors without mapping.
 */
using AutoMapper;
using CommonDTO;
using CashReseller.Contracts.DTOs;
using Reseller.Presentations;
using Reseller.Repositories;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Reseller.Services
{
    public class MobileService : IMobileService
    {
        private readonly IMobileRepository mobileRepository;
        private readonly IMapper mapper;

        public MobileService(IMobileRepository mobileRepository, IMapper mapper)
        {
            this.mobileRepository = mobileRepository;
            this.mapper = mapper;
        }

        public async Task<ResponseDTO<List<Mobile>>> GetMobiles(int wlOperatorId)
        {
            var response = await mobileRepository.GetMobiles(wlOperatorId);
            if(!response.Success)
            {
                return new ResponseDTO<List<Mobile>>(response.Errors);
            }

            return new ResponseDTO<List<Mobile>>(mapper.Map<List<Mobile>>(response.Data));
            
        }

        /// <summary>
        /// This overload adds a company filter and differs from the operator-wide listing only in
        /// the repository call.
        /// </summary>
        public async Task<ResponseDTO<List<Mobile>>> GetMobiles(int wlOperatorId, int companyId)
        {
            var response = await mobileRepository.GetMobiles(wlOperatorId, companyId);
            if (!response.Success)
            {
                return new ResponseDTO<List<Mobile>>(response.Errors);
            }

            return new ResponseDTO<List<Mobile>>(mapper.Map<List<Mobile>>(response.Data));
        }

        public async Task<ResponseDTO<Mobile>> CreateMobile(Mobile mobile)
        {
            // The caller gets a Mobile built from the returned data, not the object it passed in.
            var response = await mobileRepository.CreateMobile(mapper.Map<MobileDTO>(mobile));
            if (!response.Success)
            {
                return new ResponseDTO<Mobile>(response.Errors);
            }

            return new ResponseDTO<Mobile>(mapper.Map<Mobile>(response.Data));
        }

        public async Task<ResponseDTO<Mobile>> UpdateMobile(Mobile mobile)
        {
            // Same flow as CreateMobile: map outward, call the repository, then map the returned
            // data back.
            var response = await mobileRepository.UpdateMobile(mapper.Map<MobileDTO>(mobile));
            if (!response.Success)
            {
                return new ResponseDTO<Mobile>(response.Errors);
            }

            return new ResponseDTO<Mobile>(mapper.Map<Mobile>(response.Data));
        }

        
        /// <summary>
        /// Delete carries no data back, so the repository's response is returned unchanged.
        /// </summary>
        public async Task<ResponseDTO> DeleteMobile(int wlOperatorId, int mobileId)
        {
            return await mobileRepository.DeleteMobile(wlOperatorId, mobileId);
        }

    }
}
