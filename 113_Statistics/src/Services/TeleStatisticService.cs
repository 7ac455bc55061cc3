/*
 * Loads tele statistics of one type for a set of operator ids and a time window from
 * ITeleStatisticRepository. On success it maps the rows into a list of TeleStatistic with
 * AutoMapper; otherwise it returns only the repository's errors.
 */
using AutoMapper;
using CommonDTO;
using Statistics.Contracts.Enums;
using Statistics.Interfaces.Repositories;
using Statistics.Interfaces.Services;
using Statistics.Presentations;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Statistics.Services
{
    public class TeleStatisticService : ITeleStatisticService
    {
        private readonly ITeleStatisticRepository repository;
        private readonly IMapper mapper;

        public TeleStatisticService(ITeleStatisticRepository repository, IMapper mapper)
        {
            this.repository = repository;
            this.mapper = mapper;
        }

        /// <summary>
        /// The type, the operator list and the times go to the repository unchanged; an empty
        /// wlOperators list is not rejected here.
        /// </summary>
        public async Task<ResponseDTO<List<TeleStatistic>>> GetTeleStatistics(TeleStatisticType type, List<int> wlOperators, DateTime startTime, DateTime endTime)
        {
            var response = await repository.GetTeleStatistics(type, wlOperators, startTime, endTime);
            if (!response.Success)
            {
                return new ResponseDTO<List<TeleStatistic>>(response.Errors);
            }

            // Requires an AutoMapper mapping from the repository's row type to TeleStatistic.
            return new ResponseDTO<List<TeleStatistic>>(mapper.Map<List<TeleStatistic>>(response.Data));
        }
    }
}
