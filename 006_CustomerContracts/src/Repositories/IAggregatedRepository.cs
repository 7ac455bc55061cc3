/*
 * Declares the read of aggregated rows for one company in one period, wrapped in a ResponseDTO.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CommonDTO;
using ContractRating.Contracts.DTOs;

namespace CustomerContracts.Repositories
{
    public interface IAggregatedRepository
    {
        Task<ResponseDTO<List<AggregatedDTO>>> GetAggregated(int companyId, DateTime period);
    }
}
