/*
 * Serves overdraft reports for an operator through IOverdraftReportRepository. Three
 * GetOverdraftReports overloads read either by period, returning a FullReport list or a mapped
 * OverdraftReport list, or by company and period. GetOverdraftReport reads one report by id. The
 * report-returning methods check Success first and return only the errors on failure. The PDF,
 * statistics, invoice creation and delete calls return the repository's response directly.
 */
using AutoMapper;
using CommonDTO;
using ContractRating.Contracts.DTOs;
using ContractRating.Contracts.Enums;
using CustomerContracts.Interfaces.Repositories;
using CustomerContracts.Interfaces.Services;
using CustomerContracts.Model;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace CustomerContracts.Services
{
    public class OverdraftReportService : IOverdraftReportService
    {
        private readonly IOverdraftReportRepository repository;
        private readonly IMapper mapper;

        public OverdraftReportService(IOverdraftReportRepository repository, IMapper mapper)
        {
            this.repository = repository;
            this.mapper = mapper;
        }

        /// <summary>
        /// Calls the repository's period query with null type and status, then wraps each returned
        /// item in a FullReport through its constructor instead of AutoMapper. ForEach keeps the
        /// order, so two items in give two FullReports in the same order.
        /// </summary>
        public async Task<ResponseDTO<List<FullReport>>> GetOverdraftReports(int wlOperatorId, DateTime period)
        {
            var response = await repository.GetOverdraftReports(wlOperatorId, period, null, null);

            if (!response.Success) return new ResponseDTO<List<FullReport>>(response.Errors);

            List<FullReport> res = new List<FullReport>();

            response.Data.ForEach(r => res.Add(new FullReport(r)));

            return new ResponseDTO<List<FullReport>>(res);

        }

        /// <summary>
        /// Same repository query as the period-only overload, but with the caller's type and
        /// status, and the results are mapped to OverdraftReport models with AutoMapper.
        /// </summary>
        public async Task<ResponseDTO<List<OverdraftReport>>> GetOverdraftReports(int wlOperatorId, DateTime period, OverdraftType? type, OverdraftReportStatus? status)
        {
            var response = await repository.GetOverdraftReports(wlOperatorId, period, type, status);

            if (!response.Success) return new ResponseDTO<List<OverdraftReport>>(response.Errors);

            var mapped = mapper.Map<List<OverdraftReport>>(response.Data);

            return new ResponseDTO<List<OverdraftReport>>(mapped);

        }

        /// <summary>
        /// Here a company id is added, and the repository returns a single report for the period,
        /// so the result is one OverdraftReport rather than a list.
        /// </summary>
        public async Task<ResponseDTO<OverdraftReport>> GetOverdraftReports(int wlOperatorId, int companyId, DateTime period)
        {
            var response = await repository.GetOverdraftReports(wlOperatorId, companyId, period);

            if (!response.Success)
            {
                return new ResponseDTO<OverdraftReport>(response.Errors);
            }

            return new ResponseDTO<OverdraftReport>(mapper.Map<OverdraftReport>(response.Data));
        }

        /// <summary>
        /// Looks up one report by its id within the operator and company, mapping it to
        /// OverdraftReport on success.
        /// </summary>
        public async Task<ResponseDTO<OverdraftReport>> GetOverdraftReport(int wlOperatorId, int companyId, int overdraftReportId)
        {
            var response = await repository.GetOverdraftReport(wlOperatorId, companyId, overdraftReportId);

            if (!response.Success)
            {
                return new ResponseDTO<OverdraftReport>(response.Errors);
            }

            return new ResponseDTO<OverdraftReport>(mapper.Map<OverdraftReport>(response.Data));
        }

        public async Task<ResponseDTO<MemoryStream>> GetOverdraftPDF(int wlOperatorId, int companyId, int overdraftReportId)
        {
            return await repository.GetOverdraftPDF(wlOperatorId, companyId, overdraftReportId);
        }

        public async Task<ResponseDTO<OverdraftReportPDFDTO>> GetOverdraftPDFInfo(int wlOperatorId, int companyId, int overdraftReportId)
        {
            return await repository.GetOverdraftPDFInfo(wlOperatorId, companyId, overdraftReportId);
        }

        /// <summary>
        /// All requested report ids go to the repository in a single call, and its MemoryStream
        /// response is returned as it is.
        /// </summary>
        public async Task<ResponseDTO<MemoryStream>> GetOverdraftPDFCombined(int wlOperatorId, List<int> overdraftReportIds)
        {
            return await repository.GetOverdraftPDFCombined(wlOperatorId, overdraftReportIds);
        }

        public async Task<ResponseDTO<OverdraftReportsDTO>> GetOverdraftStatistics(int wlOperatorId, DateTime startPeriod, DateTime endPeriod)
        {
            return await repository.GetOverdraftStatistics(wlOperatorId, startPeriod, endPeriod);
        }

        /// <summary>
        /// The invoice config DTO is forwarded without checks; none of its values are validated
        /// here.
        /// </summary>
        public async Task<ResponseDTO> CreateOverdraftInvoices(int wlOperatorId, OverdraftInvoiceConfigDTO config)
        {
            return await repository.CreateOverdraftInvoices(wlOperatorId, config);
        }

        public async Task<ResponseDTO> DeleteOverdraftReport(int wlOperatorId, int companyId, int overdraftReportId)
        {
            return await repository.DeleteOverdraftReport(wlOperatorId, companyId, overdraftReportId);
        }

    }
}
