/*
 * Declares one query returning TeleStatistic rows of a chosen TeleStatisticType for several
 * operators at once, between startTime and endTime.
 */
using CommonDTO;
using Statistics.Contracts.Enums;
using Statistics.Presentations;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Statistics.Interfaces.Services
{
    public interface ITeleStatisticService
    {
        Task<ResponseDTO<List<TeleStatistic>>> GetTeleStatistics(TeleStatisticType type, List<int> wlOperators, DateTime startTime, DateTime endTime);
    }
}
