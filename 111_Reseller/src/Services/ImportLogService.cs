/*
 * Lists import logs for an operator and period, converting the repository's data objects into
 * presentation models, and asks the repository to re-normalize one import log. Failed listings
 * pass the repository's errors through without mapping.
 */
using AutoMapper;
using CommonDTO;
using CashReseller.Contracts.DTOs;
using Reseller.Presentations;
using Reseller.Repositories;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Reseller.Services
{
    public class ImportLogService : IImportLogService
    {
        private readonly IImportLogRepository importLogRepository;
        private readonly IMapper mapper;
        public ImportLogService(IImportLogRepository importLogRepository, IMapper mapper)
        {
            this.importLogRepository = importLogRepository;
            this.mapper = mapper;
        }

        public async Task<ResponseDTO<List<ImportLog>>> GetImportLogs(int wlOperatorId, DateTime period)
        {
            var response = await importLogRepository.GetImportLogs(wlOperatorId,period);
            if(!response.Success)
            {
                return new ResponseDTO<List<ImportLog>>(response.Errors);
            }

            return new ResponseDTO<List<ImportLog>>(mapper.Map<List<ImportLog>>(response.Data));
        }

        /// <summary>
        /// The repository's untyped response is returned as is, and nothing is mapped because no
        /// data is carried back.
        /// </summary>
        public async Task<ResponseDTO> ReNormalize(int wlOperatorId, int importLogId)
        {
            return await importLogRepository.ReNormalize(wlOperatorId, importLogId);
        }
    }
}
