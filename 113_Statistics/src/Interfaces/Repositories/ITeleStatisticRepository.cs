/*
 * Declares the tele statistics data source: one asynchronous query by statistic type, operator ids
 * and a start and end time, returning DTO rows inside a response wrapper.
 */
using CommonDTO;
using Statistics.Contracts.DTOs;
using Statistics.Contracts.Enums;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Statistics.Interfaces.Repositories
{
    public interface ITeleStatisticRepository
    {
        Task<ResponseDTO<List<TeleStatisticDTO>>> GetTeleStatistics(TeleStatisticType type, List<int> wlOperators, DateTime startTime, DateTime endTime);
    }
}
