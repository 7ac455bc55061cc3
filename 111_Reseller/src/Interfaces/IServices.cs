/*
 * Declares the services the reseller view models call. They mirror the repository contracts but
 * hand back the presentation types that ResellerMappingConfiguration maps the DTOs to, still
 * wrapped in ResponseDTO.
 */
using CashReseller.Contracts.DTOs;
using CommonDTO;
using Reseller.Presentations;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Reseller.Services
{
    public interface IAggregatedService
    {
        /// <summary>
        /// ResellerViewModel passes null for companyId whenever its own CompanyId is zero or below.
        /// </summary>
        Task<ResponseDTO<List<Aggregated>>> GetAggragated(int wlOperatorId, int? companyId, DateTime period);
    }

    public interface IHistoryService
    {
        Task<ResponseDTO<List<Imported_LorvaNoHistory>>> GetImportedHistory(int wlOperatorId, int importedId);
        Task<ResponseDTO<List<MobileHistory>>> GetMobileHistory(int wlOperatorId, int mobileId);
    }

    public interface IImportLogService
    {
        Task<ResponseDTO<List<ImportLog>>> GetImportLogs(int wlOperatorId, DateTime period);
        Task<ResponseDTO> ReNormalize(int wlOperatorId, int importLogId);
    }

    public interface IImportService
    {
        Task<ResponseDTO> Import(int wlOperatorId, DateTime period, string filePath, bool hasHeader);
        Task<ResponseDTO<List<Imported_LorvaNo>>> GetRows(int wlOperatorId, DateTime period);
        /// <summary>
        /// Imported_LorvaNo has a reverse map to Imported_Hi3GDTO, which is what lets edited rows
        /// reach the repository's DTO form.
        /// </summary>
        Task<ResponseDTO> UpdateRows(int wlOperatorId, List<Imported_LorvaNo> rows);
        Task<ResponseDTO> ClearData(int wlOperatorId, DateTime period);
    }

    public interface IInvoiceService
    {
        /// <summary>
        /// Takes only the operator and period, whereas the repository call takes a
        /// CreateInvoiceRequestDTO.
        /// </summary>
        Task<ResponseDTO> InvoiceCompany(int wlOperatorId, DateTime period);
    }

    public interface IMobileService
    {
        Task<ResponseDTO<List<Mobile>>> GetMobiles(int wlOperatorId);
        Task<ResponseDTO<List<Mobile>>> GetMobiles(int wlOperatorId, int companyId);
        /// <summary>
        /// Mobile also has a reverse map, so created and updated mobiles can be turned back into
        /// MobileDTO.
        /// </summary>
        Task<ResponseDTO<Mobile>> CreateMobile(Mobile mobile);
        Task<ResponseDTO<Mobile>> UpdateMobile(Mobile mobile);
        Task<ResponseDTO> DeleteMobile(int wlOperatorId, int mobileId);
    }

    public interface INormalizedService
    {
        Task<ResponseDTO<List<Normalized>>> GetNormalized(int wlOperatorId, DateTime period);
    }

    public interface IProductService
    {
        /// <summary>
        /// Products stay ProductDTO because the mapping profile declares no product presentation.
        /// </summary>
        Task<ResponseDTO<List<ProductDTO>>> GetProducts(int wlOperatorId);
    }
}
