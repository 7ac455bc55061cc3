/*
 * Declares import batch handling: upload CDR or sales files for a period from a file path, list
 * the logs as ImportLog rows, and delete a batch by billing type and id.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CommonDTO;
using TaldeFen.Contracts;
using TaldeFen.Enums;
using GarvoMex.Presentations;

namespace GarvoMex.Services
{
    public interface IImportService
    {
        Task<ResponseDTO> DeleteBatch(BillingType billingType, int batchId);
        Task<ResponseDTO<List<ImportLog>>> GetImportLogs();
        Task<ResponseDTO<ImportLogDTO>> UploadCdrData(DateTime period, string filePath);
        Task<ResponseDTO<ImportLogDTO>> UploadSalesData(DateTime period, string filePath);
    }
}
