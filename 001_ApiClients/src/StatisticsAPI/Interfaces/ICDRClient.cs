/*
 * Declares six asynchronous CDR report queries. Each takes a companyId and a dateFrom/dateTo pair
 * and returns a ResponseDTO list of its own report DTO from the StoredProcedure namespace: call
 * duration, concurrent calls, inbound calls, mobile calls, total agent data and number of calls.
 */
using CommonDTO;
using Statistics.Contracts.DTOs.StoredProcedure;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ApiClients.StatisticsAPI.Interfaces
{
    public interface ICDRClient
    {
        Task<ResponseDTO<List<CDRCallDurationReportDTO>>> GetCDRCallDurationReports(int companyId, DateTime dateFrom, DateTime dateTo);
        Task<ResponseDTO<List<CDRConcurrentCallReportDTO>>> GetCDRConcurrentCallReports(int companyId, DateTime dateFrom, DateTime dateTo);
        Task<ResponseDTO<List<CDRInboundCallReportDTO>>> GetCDRInboundCallReports(int companyId, DateTime dateFrom, DateTime dateTo);
        Task<ResponseDTO<List<CDRMobileCallReportDTO>>> GetCDRMobileCallReports(int companyId, DateTime dateFrom, DateTime dateTo);
        Task<ResponseDTO<List<CDRTotalAgentDataReportDTO>>> GetCDRTotalAgentDataReports(int companyId, DateTime dateFrom, DateTime dateTo);
        Task<ResponseDTO<List<CDRNumberOfCallReportDTO>>> GetCDRNumberOfCallReports(int companyId, DateTime dateFrom, DateTime dateTo);
    }
}
