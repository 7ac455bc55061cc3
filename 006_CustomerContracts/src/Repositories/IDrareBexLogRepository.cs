/*
 * Declares reads of rating logs for a period, of per-company logs for one rating (optionally only
 * the failed ones), and of overall or per-rating progress. None of these use a ResponseDTO.
 */
using ContractRating.Contracts.DTOs;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CustomerContracts.Repositories
{
    public interface IDrareBexLogRepository
    {
        Task<List<RatingLogDTO>> GetRatingLogs(DateTime period);
        Task<List<RatingLogCompanyDTO>> GetCompanyLogs(int ratingId, bool showOnlyFailed);
        Task<RatingProgressDTO> GetOverallProgress();
        Task<RatingProgressDTO> GetProgress(int ratingId);
    }
}
