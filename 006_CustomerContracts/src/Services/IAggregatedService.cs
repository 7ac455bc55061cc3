/*
 * Declares one call that returns the Aggregated rows for a company and a period, wrapped in
 * ResponseDTO.
 */
using CommonDTO;
using CustomerContracts.Model;
using ContractRating.Contracts.DTOs;
using WhitelabelService.Contracts.DTOs;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CustomerContracts.Services
{
    public interface IAggregatedService
    {
        Task<ResponseDTO<List<Aggregated>>> GetAggregated(int companyId, DateTime period);
    }
}
