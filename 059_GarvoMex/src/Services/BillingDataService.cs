/*
 * Adapts the billing API client for the UI layer: each call forwards to the client and, on
 * failure, returns a new response carrying only the client's errors. On success, product mappings
 * have their Created and LastEdit values converted from UTC to the Romance Standard Time zone,
 * changing the returned DTOs in place, and are then wrapped in ZenranixProductMapping rows. Raw
 * CDRs and raw and rated sales records are wrapped as received, while deletes and operator lookups
 * pass the client's response through unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ApiClients.TaldeFenAPI;
using CommonDTO;
using TaldeFen.Contracts;
using TaldeFen.Enums;
using GarvoMex.Presentations;

namespace GarvoMex.Services
{
    public class BillingDataService : IBillingDataService
    {
        private readonly ITaldeFenClient client;
        
        /// <summary>
        /// FindSystemTimeZoneById throws TimeZoneNotFoundException when the ID is not known on the
        /// machine, so a missing zone fails construction of the service.
        /// </summary>
        private readonly TimeZoneInfo tz = TimeZoneInfo.FindSystemTimeZoneById("Romance Standard Time");

        public BillingDataService(ITaldeFenClient billingClient)
        {
            client = billingClient;
        }

        public async Task<ResponseDTO<ZenranixProductMapping>> AddProductMapping(ZenranixProductMapping mappingEntity)
        {
            // Sends the wrapped DTO itself; the caller's row object is not refreshed from the
            // reply.
            var dto = mappingEntity.Data;
            var response = await client.AddProductMapping(dto);
            if(!response.Success)
                return new ResponseDTO<ZenranixProductMapping>(response.Errors);

            // ConvertTimeFromUtc treats an Unspecified kind as UTC and throws for a Local kind, so
            // the client's timestamps must be UTC or unspecified.
            response.Data.Created = TimeZoneInfo.ConvertTimeFromUtc(response.Data.Created, tz);
            response.Data.LastEdit = TimeZoneInfo.ConvertTimeFromUtc(response.Data.LastEdit, tz);
            // A new wrapper starts with ObjectState Unchanged, so the saved row comes back without
            // a pending edit mark.
            var res = new ZenranixProductMapping(response.Data);
            return new ResponseDTO<ZenranixProductMapping>(res);
        }

        public async Task<ResponseDTO<ZenranixProductMapping>> UpdateProductMapping(ZenranixProductMapping mappingEntity)
        {
            var dto = mappingEntity.Data;
            // Same flow as adding: errors pass through, timestamps are converted, and a fresh
            // wrapper is returned.
            var response = await client.UpdateProductMapping(dto);
            if(!response.Success)
                return new ResponseDTO<ZenranixProductMapping>(response.Errors);

            response.Data.Created = TimeZoneInfo.ConvertTimeFromUtc(response.Data.Created, tz);
            response.Data.LastEdit = TimeZoneInfo.ConvertTimeFromUtc(response.Data.LastEdit, tz);
            var res = new ZenranixProductMapping(response.Data);
            return new ResponseDTO<ZenranixProductMapping>(res);
        }

        public async Task<ResponseDTO> DeleteProductMapping(int id)
        {
            return await client.DeleteProductMapping(id);
        }

        public async Task<ResponseDTO<List<ZenranixProductMapping>>> GetProductMappings()
        {
            var response = await client.GetProductMappings();
            if(!response.Success)
                return new ResponseDTO<List<ZenranixProductMapping>>(response.Errors);

            // Mutates each DTO in place; the wrappers read these fields on every access, so their
            // Created and LastEdit strings show the converted time. An empty list yields an empty
            // result.
            response.Data.ForEach(x =>
            {
                x.Created = TimeZoneInfo.ConvertTimeFromUtc(x.Created, tz);
                x.LastEdit = TimeZoneInfo.ConvertTimeFromUtc(x.LastEdit, tz);
            });

            var res = response.Data.Select(x => new ZenranixProductMapping(x)).ToList();
            return new ResponseDTO<List<ZenranixProductMapping>>(res);

        }

        public async Task<ResponseDTO<List<ZenranixRawCDR>>> GetRawCDRs(DateTime startPeriod, DateTime? endPeriod)
        {
            // endPeriod is passed on as given, null included; what a null end means is decided by
            // the client.
            var response = await client.GetRawCdrs(startPeriod, endPeriod);
            if(!response.Success)
                return new ResponseDTO<List<ZenranixRawCDR>>(response.Errors);

            // Records are wrapped without any time zone conversion here.
            var res = response.Data.Select(x => new ZenranixRawCDR(x)).ToList();
            return new ResponseDTO<List<ZenranixRawCDR>>(res);
        }

        public async Task<ResponseDTO<List<ZenranixRawSalesRecord>>> GetRawSalesRecords(DateTime startPeriod, DateTime? endPeriod)
        {
            var response = await client.GetRawSalesRecords(startPeriod, endPeriod);
            if(!response.Success)
                return new ResponseDTO<List<ZenranixRawSalesRecord>>(response.Errors);

            var res = response.Data.Select(x => new ZenranixRawSalesRecord(x)).ToList();
            return new ResponseDTO<List<ZenranixRawSalesRecord>>(res);
        }

        public async Task<ResponseDTO<List<ZenranixSalesRecord>>> GetRatedSalesRecords(DateTime startPeriod, DateTime? endPeriod)
        {
            var response = await client.GetRatedSalesRecords(startPeriod, endPeriod);
            if(!response.Success)
                return new ResponseDTO<List<ZenranixSalesRecord>>(response.Errors);

            var res = response.Data.Select(x => new ZenranixSalesRecord(x)).ToList();
            return new ResponseDTO<List<ZenranixSalesRecord>>(res);
        }

        public async Task<ResponseDTO<List<WlOperatorDTO>>> GetWlOperators()
        {
            // Returns the client's response as is, without wrapping.
            return await client.GetWlOperators();
        }
    }
}
