/*
 * The service-side counterpart of the overdraft report repository. It returns the OverdraftReport
 * model where the repository returns DTOs, and passes PDF streams, PDF info and statistics through
 * in the repository's own types.
 */
using ContractRating.Contracts.DTOs;
using ContractRating.Contracts.Enums;
using CommonDTO;
using CustomerContracts.Model;
using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.IO;

namespace CustomerContracts.Interfaces.Services
{
    public interface IOverdraftReportService
    {
        /// <summary>
        /// This overload has no repository counterpart: it takes only an operator and a period and
        /// returns FullReport items. A call such as GetOverdraftReports(1, p) picks it, while
        /// adding type and status selects the filtered overload below.
        /// </summary>
        Task<ResponseDTO<List<FullReport>>> GetOverdraftReports(int wlOperatorId, DateTime period);
        Task<ResponseDTO<List<OverdraftReport>>> GetOverdraftReports(int wlOperatorId, DateTime period, OverdraftType? type, OverdraftReportStatus? status);
        Task<ResponseDTO<OverdraftReport>> GetOverdraftReports(int wlOperatorId, int companyId, DateTime period);
        Task<ResponseDTO<OverdraftReport>> GetOverdraftReport(int wlOperatorId, int companyId, int overdraftReportId);
        Task<ResponseDTO<MemoryStream>> GetOverdraftPDF(int wlOperatorId, int companyId, int overdraftReportId);
        Task<ResponseDTO<OverdraftReportPDFDTO>> GetOverdraftPDFInfo(int wlOperatorId, int companyId, int overdraftReportId);
        Task<ResponseDTO<MemoryStream>> GetOverdraftPDFCombined(int wlOperatorId, List<int> overdraftReportIds);
        Task<ResponseDTO<OverdraftReportsDTO>> GetOverdraftStatistics(int wlOperatorId, DateTime startPeriod, DateTime endPeriod);
        Task<ResponseDTO> CreateOverdraftInvoices(int wlOperatorId, OverdraftInvoiceConfigDTO config);
        Task<ResponseDTO> DeleteOverdraftReport(int wlOperatorId, int companyId, int overdraftReportId);

    }
}
