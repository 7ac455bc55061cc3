/*
 * Fetches normalized records for an operator and period from the normalized repository and maps
 * them to presentation models with AutoMapper. When the call fails, the repository's errors are
 * returned in a new typed response.
 */
using AutoMapper;
using CommonDTO;
using Reseller.Presentations;
using Reseller.Repositories;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Reseller.Services
{
    public class NormalizedService : INormalizedService
    {
        private readonly INormalizedRepository normalizedRepository;
        private readonly IMapper mapper;

        public NormalizedService(INormalizedRepository normalizedRepository, IMapper mapper)
        {
            this.normalizedRepository = normalizedRepository;
            this.mapper = mapper;
        }

        public async Task<ResponseDTO<List<Normalized>>> GetNormalized(int wlOperatorId, DateTime period)
        {
            var response = await normalizedRepository.GetNormalized(wlOperatorId, period);
            // Mapping is reached only when the repository reports success.
            if (!response.Success)
            {
                return new ResponseDTO<List<Normalized>>(response.Errors);
            }

            return new ResponseDTO<List<Normalized>>(mapper.Map<List<Normalized>>(response.Data));
        }
    }
}
