/*
 * Declares the data-access contracts the reseller services build on. Every call is asynchronous
 * and returns a ResponseDTO: the generic form carries the data, the plain form only the outcome.
 * Nearly every call is scoped by wlOperatorId, and the import, import-log, normalized and
 * aggregated reads are also limited to one period.
 */
using CashReseller.Contracts.DTOs;
using CommonDTO;
using CompanyService.Contracts.DTOs;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Reseller.Repositories
{
    public interface IAggregatedRepository
    {
        /// <summary>
        /// companyId is nullable, so aggregated rows can be requested without naming a company.
        /// </summary>
        Task<ResponseDTO<List<AggregatedDTO>>> GetAggregated(int wlOperatorId, int? companyId, DateTime period);
    }

    public interface ICompanyRepository
    {
        Task<ResponseDTO<List<CompanySimpleDTO>>> GetCompanies(int wlOperatorId);
    }

    public interface IHistoryRepository
    {
        Task<ResponseDTO<List<Imported_LorvaNoHistoryDTO>>> GetImportedHistory(int wlOperatorId, int importedId);
        Task<ResponseDTO<List<MobileHistoryDTO>>> GetMobileHistory(int wlOperatorId, int mobileId);
    }

    public interface IImportLogRepository
    {
        Task<ResponseDTO<List<ImportLogDTO>>> GetImportLogs(int wlOperatorId, DateTime period);
        /// <summary>
        /// ReNormalize returns only success or errors, so callers must read the logs again to see
        /// its effect.
        /// </summary>
        Task<ResponseDTO> ReNormalize(int wlOperatorId, int importLogId);
    }

    public interface IImportRepository
    {
        /// <summary>
        /// Import works from a file path and a hasHeader flag and returns only the outcome, not the
        /// imported rows.
        /// </summary>
        Task<ResponseDTO> Import(int wlOperatorId, DateTime period, string filePath, bool hasHeader);
        Task<ResponseDTO<List<Imported_Hi3GDTO>>> GetRows(int wlOperatorId, DateTime period);
        /// <summary>
        /// UpdateRows sends the whole list of rows in one call rather than one row at a time.
        /// </summary>
        Task<ResponseDTO> UpdateRows(int wlOperatorId, List<Imported_Hi3GDTO> rows);
        Task<ResponseDTO> ClearData(int wlOperatorId, DateTime period);
    }

    public interface IInvoiceRepository
    {
        /// <summary>
        /// Invoicing takes a single request DTO, while IInvoiceService receives the operator id and
        /// period instead.
        /// </summary>
        Task<ResponseDTO> InvoiceCompany(CreateInvoiceRequestDTO request);
    }

    public interface IMobileRepository
    {
        Task<ResponseDTO<List<MobileDTO>>> GetMobiles(int wlOperatorId);
        /// <summary>
        /// This overload narrows the operator's mobiles to one company.
        /// </summary>
        Task<ResponseDTO<List<MobileDTO>>> GetMobiles(int wlOperatorId, int companyId);
        Task<ResponseDTO<MobileDTO>> CreateMobile(MobileDTO mobile);
        Task<ResponseDTO<MobileDTO>> UpdateMobile(MobileDTO mobile);
        Task<ResponseDTO> DeleteMobile(int wlOperatorId, int mobileId);
    }

    public interface INormalizedRepository
    {
        Task<ResponseDTO<List<NormalizedDTO>>> GetNormalized(int wlOperatorId, DateTime period);
    }

    public interface IProductRepository
    {
        Task<ResponseDTO<List<ProductDTO>>> GetProducts(int wlOperatorId);
    }
}
