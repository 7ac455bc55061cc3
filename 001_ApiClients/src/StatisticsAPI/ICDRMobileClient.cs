/*
 * Declares asynchronous statistics queries for a company: MobileCDRDTO lists by date range or by
 * year and month, DNDTimeDTO and CDRCallDataDTO lists for a date range, and typed monthly mobile
 * statistics. The export method returns a MemoryStream whose format is chosen by a FileGenerators
 * FileType.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using FileGenerators.Enums;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Statistics.Contracts;
using Statistics.Contracts.DTOs;

using static Statistics.Contracts.EndPoints.CDREndpoint;

namespace ApiClients.StatisticsAPI
{    
    public interface ICDRMobileClient
    {
        Task<List<MobileCDRDTO>> GetCDRMobileByRange(int companyId, DateTime fromDate, DateTime toDate, string number);
        /// <summary>
        /// Optional flags default to showing numbers and not fetching all lines.
        /// </summary>
        Task<List<MobileCDRDTO>> GetCDRMobileByMonth(int companyId, int year, int month, string extension, string number, string servicecodetext, bool showNumbers = true, bool getAllLines = false);
        Task<List<MobileCDRDTO>> GetCDRMobileLinesByMonth(int companyId, int year, int month, string extension, string number, string servicecodetext, bool showNumbers);
        Task<List<DNDTimeDTO>> FindDNDTime(int companyId, DateTime fromDate, DateTime toDate);
        Task<List<CDRCallDataDTO>> GetCDR(int companyId, DateTime fromDate, DateTime toDate, string extension, string answered, bool showPrice);
        /// <summary>
        /// Generic, so callers pick a MobileStatisticDTO subtype as the element type.
        /// </summary>
        Task<List<T>> GetMobileStatisticsByMonth<T>(int companyId, int year, int month, string extension, string number, string servicecodetext) where T : MobileStatisticDTO;
        /// <summary>
        /// Only the company, fileType and month filters are required; the time zone, header, sheet
        /// name, grouping and logger have defaults.
        /// </summary>
        Task<MemoryStream> ExportMobileStatisticsByMonth(int companyId, FileType fileType, int year, int month, string extension, string number, string servicecodetext, TimeZoneInfo timeZone = null, bool includeHeader = true, string spreadsheetName = null, bool grouped = true, Microsoft.Extensions.Logging.ILogger logger = null);
    }
}
