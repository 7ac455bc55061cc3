/*
 * Passes a request for aggregated records to the repository and, when it succeeds, maps the
 * returned data objects into presentation models with AutoMapper, keeping the same response
 * wrapper shape.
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
    public class AggregatedService : IAggregatedService
    {
        private readonly IAggregatedRepository repository;
        private readonly IMapper mapper;

        public AggregatedService(IAggregatedRepository repository, IMapper mapper)
        {
            this.repository = repository;
            this.mapper = mapper;
        }

        public async Task<ResponseDTO<List<Aggregated>>> GetAggragated(int wlOperatorId, int? companyId, DateTime period)
        {
            var response = await repository.GetAggregated(wlOperatorId, companyId, period);
            // On failure only the repository's errors are carried over, so no mapping is attempted
            // on data that may be absent.
            if (!response.Success)
            {
                return new ResponseDTO<List<Aggregated>>(response.Errors);
            }

            return new ResponseDTO<List<Aggregated>>(mapper.Map<List<Aggregated>>(response.Data));
        }
    }
}
