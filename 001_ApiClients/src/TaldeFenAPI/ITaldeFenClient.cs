/*
 * Declares asynchronous operations for import logs, raw and rated records over a period, file
 * uploads, batch deletion, wl operators, products, product mappings and sales-data normalizing.
 * Each result comes wrapped in a ResponseDTO.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using CommonDTO;
using TaldeFen.Contracts;
using TaldeFen.Enums;

namespace ApiClients.TaldeFenAPI
{
    public interface ITaldeFenClient
    {
        Task<ResponseDTO<List<ImportLogDTO>>> GetLogs();
        /// <summary>
        /// startPeriod is required while endPeriod is nullable, in this read and the next two.
        /// </summary>
        Task<ResponseDTO<List<ZenranixCDRRawDTO>>> GetRawCdrs(System.DateTime startPeriod, System.DateTime? endPeriod);
        Task<ResponseDTO<List<ZenranixSalesRecordRawDTO>>> GetRawSalesRecords(System.DateTime startPeriod, System.DateTime? endPeriod);
        Task<ResponseDTO<List<ZenranixSalesRecordRatedDTO>>> GetRatedSalesRecords(System.DateTime startPeriod, System.DateTime? endPeriod);

        /// <summary>
        /// Each upload takes a period and a filepath string and returns an ImportLogDTO.
        /// </summary>
        Task<ResponseDTO<ImportLogDTO>> UploadCdrData(System.DateTime period, string filepath);
        Task<ResponseDTO<ImportLogDTO>> UploadSalesData(System.DateTime period, string filepath);

        /// <summary>
        /// A batch is chosen by BillingType and batchId together.
        /// </summary>
        Task<ResponseDTO> DeleteBatch(BillingType billingType, int batchId);

        Task<ResponseDTO<List<WlOperatorDTO>>> GetWlOperators();
        Task<ResponseDTO<List<ProductDTO>>> GetProducts(int whitelabel);

        Task<ResponseDTO<List<ProductMappingDTO>>> GetProductMappings();
        Task<ResponseDTO<ProductMappingDTO>> AddProductMapping(ProductMappingDTO dto);
        Task<ResponseDTO<ProductMappingDTO>> UpdateProductMapping(ProductMappingDTO dto);
        Task<ResponseDTO> DeleteProductMapping(int id);

        /// <summary>
        /// Normalizing takes only a batchId, with no BillingType.
        /// </summary>
        Task<ResponseDTO> NormalizeSalesData(int batchId);
    }
}
