/*
 * Forwards CDR report requests for a company and a date range to an ICDRClient and turns the
 * client's result into lists of presentation models with AutoMapper. All six methods share one
 * shape: await the client call, pass the client's errors on in a new ResponseDTO when Success is
 * false, and otherwise map Data into a list of the matching report type. The injected client and
 * mapper are only read, never reassigned, so the methods can be called in any order.
 */
using ApiClients.StatisticsAPI.Interfaces;
using AutoMapper;
using CommonDTO;
using Statistics.Interfaces.Services;
using Statistics.Presentations;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Statistics.Services
{
    /// <summary>
    /// Holds no state besides the two injected dependencies.
    /// </summary>
    public class CDRReportService : ICDRReportService
    {
        private readonly ICDRClient client;
        private readonly IMapper mapper;

        /// <summary>
        /// Both dependencies are stored as given with no null check, so a null client or mapper
        /// only shows up when the first report method runs.
        /// </summary>
        public CDRReportService(ICDRClient client, IMapper mapper)
        {
            this.client = client;
            this.mapper = mapper;
        }

        /// <summary>
        /// companyId, dateFrom and dateTo reach the client unchanged; no range check is made here,
        /// so a dateFrom later than dateTo is passed on as is.
        /// </summary>
        public async Task<ResponseDTO<List<CDRCallDurationReport>>> GetCDRCallDurationReports(int companyId, DateTime dateFrom, DateTime dateTo)
        {
            var response = await client.GetCDRCallDurationReports(companyId, dateFrom, dateTo);

            // On failure only the errors are kept and Data is never mapped, so AutoMapper never
            // sees the data of a failed response.
            if (!response.Success)
            {
                return new ResponseDTO<List<CDRCallDurationReport>>(response.Errors);
            }

            // Map builds a new list of the presentation type; AutoMapper needs a mapping
            // registered from the client's element type to this one, or this line throws at
            // runtime instead of returning an error response.
            return new ResponseDTO<List<CDRCallDurationReport>>(mapper.Map<List<CDRCallDurationReport>>(response.Data));
        }

        public async Task<ResponseDTO<List<CDRConcurrentCallReport>>> GetCDRConcurrentCallReports(int companyId, DateTime dateFrom, DateTime dateTo)
        {
            var response = await client.GetCDRConcurrentCallReports(companyId, dateFrom, dateTo);

            if (!response.Success)
            {
                return new ResponseDTO<List<CDRConcurrentCallReport>>(response.Errors);
            }

            return new ResponseDTO<List<CDRConcurrentCallReport>>(mapper.Map<List<CDRConcurrentCallReport>>(response.Data));
        }

        public async Task<ResponseDTO<List<CDRInboundCallReport>>> GetCDRInboundCallReports(int companyId, DateTime dateFrom, DateTime dateTo)
        {
            var response = await client.GetCDRInboundCallReports(companyId, dateFrom, dateTo);

            if (!response.Success)
            {
                return new ResponseDTO<List<CDRInboundCallReport>>(response.Errors);
            }

            return new ResponseDTO<List<CDRInboundCallReport>>(mapper.Map<List<CDRInboundCallReport>>(response.Data));
        }

        /// <summary>
        /// The result type here is MobileCallReport rather than a CDR-prefixed type, so the
        /// AutoMapper profile must target that class.
        /// </summary>
        public async Task<ResponseDTO<List<MobileCallReport>>> GetCDRMobileCallReports(int companyId, DateTime dateFrom, DateTime dateTo)
        {
            var response = await client.GetCDRMobileCallReports(companyId, dateFrom, dateTo);

            if (!response.Success)
            {
                return new ResponseDTO<List<MobileCallReport>>(response.Errors);
            }

            return new ResponseDTO<List<MobileCallReport>>(mapper.Map<List<MobileCallReport>>(response.Data));
        }

        /// <summary>
        /// The method and client call are named TotalAgentData, while the result type is
        /// CDRTotalAgentReport.
        /// </summary>
        public async Task<ResponseDTO<List<CDRTotalAgentReport>>> GetCDRTotalAgentDataReports(int companyId, DateTime dateFrom, DateTime dateTo)
        {
            var response = await client.GetCDRTotalAgentDataReports(companyId, dateFrom, dateTo);

            if (!response.Success)
            {
                return new ResponseDTO<List<CDRTotalAgentReport>>(response.Errors);
            }

            return new ResponseDTO<List<CDRTotalAgentReport>>(mapper.Map<List<CDRTotalAgentReport>>(response.Data));
        }

        public async Task<ResponseDTO<List<CDRNumberOfCallReport>>> GetCDRNumberOfCallReports(int companyId, DateTime dateFrom, DateTime dateTo)
        {
            var response = await client.GetCDRNumberOfCallReports(companyId, dateFrom, dateTo);

            if (!response.Success)
            {
                return new ResponseDTO<List<CDRNumberOfCallReport>>(response.Errors);
            }

            return new ResponseDTO<List<CDRNumberOfCallReport>>(mapper.Map<List<CDRNumberOfCallReport>>(response.Data));
        }
    }
}
