/*
 * Declares the asynchronous queries behind the CDR reports, one per report shape. Each is filtered
 * by a company id and a from and to date and returns a list of rows inside a response wrapper. The
 * six methods match the six CDRReportType kinds by name, and each row type has a two-way map to
 * its DTO in StatisticMapping.
 */
using CommonDTO;
using Statistics.Contracts.DTOs;
using Statistics.Contracts.DTOs.StoredProcedure;
using Statistics.Presentations;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Statistics.Interfaces.Services
{
    public interface ICDRReportService
    {
        Task<ResponseDTO<List<CDRCallDurationReport>>> GetCDRCallDurationReports(int companyId, DateTime dateFrom, DateTime dateTo);
        Task<ResponseDTO<List<CDRConcurrentCallReport>>> GetCDRConcurrentCallReports(int companyId, DateTime dateFrom, DateTime dateTo);
        Task<ResponseDTO<List<CDRInboundCallReport>>> GetCDRInboundCallReports(int companyId, DateTime dateFrom, DateTime dateTo);
        Task<ResponseDTO<List<MobileCallReport>>> GetCDRMobileCallReports(int companyId, DateTime dateFrom, DateTime dateTo);
        Task<ResponseDTO<List<CDRTotalAgentReport>>> GetCDRTotalAgentDataReports(int companyId, DateTime dateFrom, DateTime dateTo);
        Task<ResponseDTO<List<CDRNumberOfCallReport>>> GetCDRNumberOfCallReports(int companyId, DateTime dateFrom, DateTime dateTo);
    }
}
