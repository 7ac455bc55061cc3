/*
 * Declares one call that starts an overdraft rating event for a given period and reports the
 * outcome as a bool.
 */
using ContractRating.Contracts.DTOs;
using ContractRating.Contracts.Enums;
using System;
using System.Threading.Tasks;

namespace CustomerContracts.Repositories
{
    public interface IQueueEventRepository
    {
        Task<bool> StartOverdraftRatingEvent(StartRatingConfigDTO ratingConfig, DateTime period);
    }
}
