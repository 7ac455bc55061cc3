/*
 * Declares data access for one operator's overdraft reports. It covers listing and reading
 * reports, fetching their PDFs singly or combined, statistics over a period range, creating
 * invoices from the reports and deleting a report.
 */
using CommonDTO;
using ContractRating.Contracts.DTOs;
using ContractRating.Contracts.Enums;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace CustomerContracts.Interfaces.Repositories
{
    public interface IOverdraftReportRepository
    {
        /// <summary>
        /// Overloaded with the next member. This one returns a list for the whole operator with
        /// nullable type and status arguments; the next returns a single report for one company in
        /// the period.
        /// </summary>
        Task<ResponseDTO<List<OverdraftReportDTO>>> GetOverdraftReports(int wlOperatorId, DateTime period, OverdraftType? type, OverdraftReportStatus? status);
        Task<ResponseDTO<OverdraftReportDTO>> GetOverdraftReports(int wlOperatorId, int companyId, DateTime period);
        Task<ResponseDTO<OverdraftReportDTO>> GetOverdraftReport(int wlOperatorId, int companyId, int overdraftReportId);
        Task<ResponseDTO<MemoryStream>> GetOverdraftPDF(int wlOperatorId, int companyId, int overdraftReportId);
        Task<ResponseDTO<OverdraftReportPDFDTO>> GetOverdraftPDFInfo(int wlOperatorId, int companyId, int overdraftReportId);
        Task<ResponseDTO<MemoryStream>> GetOverdraftPDFCombined(int wlOperatorId, List<int> overdraftReportIds);
        Task<ResponseDTO<OverdraftReportsDTO>> GetOverdraftStatistics(int wlOperatorId, DateTime startPeriod, DateTime endPeriod);
        Task<ResponseDTO> CreateOverdraftInvoices(int wlOperatorId, OverdraftInvoiceConfigDTO config);
        Task<ResponseDTO> DeleteOverdraftReport(int wlOperatorId, int companyId, int overdraftReportId);
    }
}
