/*
 * Fetches aggregated rows for a company and period from the repository and maps them to Aggregated
 * models with AutoMapper. When the repository reports failure, its errors are passed on in a new
 * response instead.
 */
using AutoMapper;
using CommonDTO;
using CustomerContracts.Model;
using CustomerContracts.Repositories;
using ContractRating.Contracts.DTOs;
using WhitelabelService.Contracts.DTOs;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CustomerContracts.Services;

public class AggregatedService : IAggregatedService
{
    private readonly IAggregatedRepository repository;
    private readonly IMapper mapper;

    public AggregatedService(IAggregatedRepository repository, IMapper mapper)
    {
        this.repository = repository;
        this.mapper = mapper;
    }
    public async Task<ResponseDTO<List<Aggregated>>> GetAggregated(int companyId, DateTime period)
    {
        var response = await repository.GetAggregated(companyId, period);
        // On failure the data is not mapped at all; only the repository's error list goes into the
        // returned response.
        if (!response.Success)
            return new ResponseDTO<List<Aggregated>>(response.Errors);

        return new ResponseDTO<List<Aggregated>>(mapper.Map<List<Aggregated>>(response.Data)); ;
    }
}
