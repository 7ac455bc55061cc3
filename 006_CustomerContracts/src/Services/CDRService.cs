/*
 * Sits between callers and ICDRRepository for CDR data. GetCDRs fetches the repository's results
 * for one company, period and service code and maps them to StatisticCDR models with AutoMapper.
 * ExportCDRs hands the repository's file stream back untouched.
 */
using AutoMapper;
using CommonDTO;
using CustomerContracts.Contracts.Enums;
using CustomerContracts.Model;
using CustomerContracts.Repositories;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace CustomerContracts.Services
{
    public class CDRService : ICDRService
    {
        private readonly ICDRRepository repository;
        private readonly IMapper mapper;

        public CDRService(ICDRRepository repository, IMapper mapper)
        {
            this.repository = repository;
            this.mapper = mapper;
        }

        public async Task<ResponseDTO<List<StatisticCDR>>> GetCDRs(int companyId, DateTime period, int serviceCodeId)
        {
            var response = await repository.GetCDRs(companyId, period, serviceCodeId);

            // On failure only the repository's errors are carried over, and mapping is skipped, so
            // no list is built from data a failed call may not have.
            if (!response.Success)
            {
                return new ResponseDTO<List<StatisticCDR>>(response.Errors);
            }

            return new ResponseDTO<List<StatisticCDR>>(mapper.Map<List<StatisticCDR>>(response.Data));
        }

        public async Task<ResponseDTO<MemoryStream>> ExportCDRs(int companyId, DateTime period, FileType fileType)
        {
            return await repository.ExportCDRs(companyId, period, fileType);
        }

    }
}
