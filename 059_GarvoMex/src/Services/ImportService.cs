/*
 * Forwards import operations to the billing API client. Batch deletes and CDR or sales file
 * uploads pass the client's response straight back. Import logs are fetched, have their UTC
 * timestamps converted to Romance Standard Time in place, and are wrapped in ImportLog objects; a
 * failed fetch returns only the client's errors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ApiClients.TaldeFenAPI;
using CommonDTO;
using TaldeFen.Contracts;
using TaldeFen.Enums;
using GarvoMex.Models;
using GarvoMex.Presentations;

namespace GarvoMex.Services
{
    public class ImportService : IImportService
    {
        private readonly ITaldeFenClient client;
        
        private readonly TimeZoneInfo tz = TimeZoneInfo.FindSystemTimeZoneById("Romance Standard Time");

        public ImportService(ITaldeFenClient billingClient)
        {
            client = billingClient;
        }

        public async Task<ResponseDTO> DeleteBatch(BillingType billingType, int batchId)
        {
            return await client.DeleteBatch(billingType, batchId);
        }

        public async Task<ResponseDTO<List<ImportLog>>> GetImportLogs()
        {
            var response = await client.GetLogs();
            if(!response.Success)
                return new ResponseDTO<List<ImportLog>>(response.Errors);

            response.Data.ForEach(x => {
                x.ImportedDate = TimeZoneInfo.ConvertTimeFromUtc(x.ImportedDate, tz);
                // NormalizedDate stays null for logs that have none; only a present value is
                // converted.
                if(x.NormalizedDate.HasValue)
                {
                    x.NormalizedDate = TimeZoneInfo.ConvertTimeFromUtc(x.NormalizedDate.Value, tz);
                }
            });

            var res = response.Data.Select(x => new ImportLog(x)).ToList();

            return new ResponseDTO<List<ImportLog>>(res);
        }

        public async Task<ResponseDTO<ImportLogDTO>> UploadCdrData(DateTime period, string filePath)
        {
            // Period and file path are sent as given, and the returned import log gets no time
            // zone conversion here.
            return await client.UploadCdrData(period, filePath);
        }

        public async Task<ResponseDTO<ImportLogDTO>> UploadSalesData(DateTime period, string filePath)
        {
            return await client.UploadSalesData(period, filePath);
        }
    }
}
