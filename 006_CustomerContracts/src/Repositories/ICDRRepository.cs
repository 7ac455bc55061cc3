/*
 * Declares CDR access for one company and period: either a list filtered by service code id, or an
 * export as a stream in the chosen FileType.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using CommonDTO;
using CustomerContracts.Contracts.Enums;
using ContractRating.Contracts.DTOs;

namespace CustomerContracts.Repositories
{
    public interface ICDRRepository
    {
        Task<ResponseDTO<List<StatisticCDRDTO>>> GetCDRs(int companyId, DateTime period, int serviceCodeId);
        Task<ResponseDTO<MemoryStream>> ExportCDRs(int companyId, DateTime period, FileType fileType);
    }
}
