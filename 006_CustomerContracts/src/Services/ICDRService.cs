/*
 * Declares CDR access for a company and a period: a list filtered by service code id, and an
 * export into a MemoryStream in the format that FileType selects.
 */
using CommonDTO;
using CustomerContracts.Contracts.Enums;
using CustomerContracts.Model;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace CustomerContracts.Services
{
    public interface ICDRService
    {
        Task<ResponseDTO<List<StatisticCDR>>> GetCDRs(int companyId, DateTime period, int serviceCodeId);
        Task<ResponseDTO<MemoryStream>> ExportCDRs(int companyId, DateTime period, FileType fileType);
    }
}
