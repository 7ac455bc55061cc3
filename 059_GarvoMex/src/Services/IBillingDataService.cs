/*
 * Declares the billing data calls: add, update, delete and list product mappings; fetch raw CDRs
 * and raw and rated sales records for a period; and list WlOperatorDTO values. Every result is
 * wrapped in ResponseDTO.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CommonDTO;
using TaldeFen.Contracts;
using GarvoMex.Presentations;

namespace GarvoMex.Services
{
    public interface IBillingDataService
    {
        Task<ResponseDTO<ZenranixProductMapping>> AddProductMapping(ZenranixProductMapping mappingEntity);
        Task<ResponseDTO<ZenranixProductMapping>> UpdateProductMapping(ZenranixProductMapping mappingEntity);
        Task<ResponseDTO> DeleteProductMapping(int id);
        Task<ResponseDTO<List<ZenranixProductMapping>>> GetProductMappings();
        /// <summary>
        /// startPeriod is required, while endPeriod may be null.
        /// </summary>
        Task<ResponseDTO<List<ZenranixRawCDR>>> GetRawCDRs(DateTime startPeriod, DateTime? endPeriod);
        Task<ResponseDTO<List<ZenranixRawSalesRecord>>> GetRawSalesRecords(DateTime startPeriod, DateTime? endPeriod);
        Task<ResponseDTO<List<ZenranixSalesRecord>>> GetRatedSalesRecords(DateTime startPeriod, DateTime? endPeriod);
        Task<ResponseDTO<List<WlOperatorDTO>>> GetWlOperators();
    }
}
