/*
 * Queries the statistics service for mobile call records, do-not-disturb time and call data, and
 * exports monthly mobile statistics as a file. The query methods implement ICDRMobileClient
 * explicitly, so they are reachable only through that interface; each builds a GET URL from
 * StatisticsURL plus a route, fills an encoded query collection, sends it through the shared
 * HttpClient and deserializes a JSON list. Optional string filters are added only when they hold
 * non-whitespace text. Failure handling differs per method: some return null and others throw. The
 * export goes over a SignalR hub connection instead of HTTP and returns the file bytes as a
 * stream.
 */
using ApiClients.SignalRClient.Contracts;
using FileGenerators.Enums;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using Statistics.Contracts.DTOs;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;
using System.Web;

namespace ApiClients.StatisticsAPI
{
    public class CDRMobileClient : ICDRMobileClient
    {
        private readonly System.Net.Http.HttpClient httpClient;
        private readonly string baseUrl;
        /// <summary>
        /// Supplies the SignalR connection used only by ExportMobileStatisticsByMonth; the HTTP
        /// query methods never touch it.
        /// </summary>
        private readonly IHubConnectionFactory hubConnectionFactory;

        public CDRMobileClient(System.Net.Http.HttpClient httpClient, IHubConnectionFactory hubConnectionFactory, IConfiguration configuration)
        {
            this.httpClient = httpClient;
            this.baseUrl = configuration["StatisticsURL"];
            this.hubConnectionFactory = hubConnectionFactory;
        }

        async Task<List<MobileCDRDTO>> ICDRMobileClient.GetCDRMobileByRange(int companyId, DateTime fromDate, DateTime toDate, string number)
        {
            // The UriBuilder only provides an empty query to start the collection from; the URL
            // actually sent is requestUri joined to the collection's encoded string.
            var requestUri = baseUrl + @"/api/CDRMobile/GetCDRMobileByRange";
            var builder = new UriBuilder(requestUri);
            builder.Port = -1;
            // ParseQueryString returns a collection whose ToString URL-encodes keys and values, so
            // the space inside each date string is sent as '+' and special characters in number
            // are escaped.
            var query = HttpUtility.ParseQueryString(builder.Query);
            query["companyId"] = companyId.ToString();
            // The invariant culture keeps ':' as the time separator; under a culture with a
            // different separator, the ':' characters in the pattern would be replaced.
            query["fromDate"] = fromDate.ToString("yyyy-MM-dd 00:00:00", CultureInfo.InvariantCulture);
            // The range ends at 23:59:59, so calls in the last minute of toDate fall inside it.
            query["toDate"] = toDate.ToString("yyyy-MM-dd 23:59:59", CultureInfo.InvariantCulture);
            // A null, empty or whitespace number sends no number key at all, rather than an empty
            // value.
            if (!string.IsNullOrWhiteSpace(number))
                query["number"] = number;
            builder.Query = query.ToString();
            var url = $"{requestUri}?{query}";
            var request = new HttpRequestMessage(HttpMethod.Get, url);
            var response = await httpClient.SendAsync(request);
            // Any non-success status returns null without reading the body, so callers must check
            // for null instead of catching.
            if (!response.IsSuccessStatusCode)
            {
                return null;
            }

            return await response.Content.ReadFromJsonAsync<List<MobileCDRDTO>>();
        }

        async Task<List<MobileCDRDTO>> ICDRMobileClient.GetCDRMobileByMonth(int companyId, int year, int month, string extension, string number, string servicecodetext, bool showNumbers, bool getAllLines)
        {
            var requestUri = baseUrl + @"/api/CDRMobile/GetCDRMobileByMonth";
            var builder = new UriBuilder(requestUri);
            builder.Port = -1;
            var query = HttpUtility.ParseQueryString(builder.Query);
            query["companyID"] = companyId.ToString();
            query["year"] = year.ToString();
            query["month"] = month.ToString();
            if (!string.IsNullOrWhiteSpace(extension))
                query["extension"] = extension;
            if (!string.IsNullOrWhiteSpace(number))
                query["number"] = number;
            if (!string.IsNullOrWhiteSpace(servicecodetext))
                query["servicecodetext"] = servicecodetext;
            // bool.ToString gives "True" or "False", and both flags are always sent, unlike the
            // string filters.
            query["showNumbers"] = showNumbers.ToString();
            query["getAllLines"] = getAllLines.ToString();

            builder.Query = query.ToString();
            var url = $"{requestUri}?{query}";
            var request = new HttpRequestMessage(HttpMethod.Get, url);
            var response = await httpClient.SendAsync(request);
            // Unlike the range query, a failure here throws UserFriendlyException with two
            // messages: one holding the full URL and status, and one worded for the user with only
            // the status.
            if (!response.IsSuccessStatusCode)
            {
                throw new UserFriendlyException($"Request to {url} returned status {response.StatusCode}",
                    $"An error occoured requesting data from the Statistics Api Service and have been logged. StatusCode: {response.StatusCode}");
            }

            return await response.Content.ReadFromJsonAsync<List<MobileCDRDTO>>();
        }

        async Task<List<MobileCDRDTO>> ICDRMobileClient.GetCDRMobileLinesByMonth(int companyId, int year, int month, string extension, string number, string servicecodetext, bool showNumbers)
        {
            var requestUri = baseUrl + @"/api/CDRMobile/GetCDRMobileLinesByMonth";
            var builder = new UriBuilder(requestUri);
            builder.Port = -1;
            var query = HttpUtility.ParseQueryString(builder.Query);
            query["companyId"] = companyId.ToString();
            query["year"] = year.ToString();
            query["month"] = month.ToString();
            // No getAllLines flag is sent on this route, unlike GetCDRMobileByMonth.
            query["showNumbers"] = showNumbers.ToString();
            if (!string.IsNullOrWhiteSpace(extension))
                query["extension"] = extension;
            if (!string.IsNullOrWhiteSpace(number))
                query["number"] = number;
            if (!string.IsNullOrWhiteSpace(servicecodetext))
                query["servicecodetext"] = servicecodetext;
            builder.Query = query.ToString();
            // Here the URL is assembled from builder.Query, whose getter includes the leading '?',
            // so the result has the same form as in the other methods.
            var url = requestUri + builder.Query;
            var request = new HttpRequestMessage(HttpMethod.Get, url);
            var response = await httpClient.SendAsync(request);
            if (!response.IsSuccessStatusCode)
            {
                return null;
            }

            return await response.Content.ReadFromJsonAsync<List<MobileCDRDTO>>();
        }

        async Task<List<DNDTimeDTO>> ICDRMobileClient.FindDNDTime(int companyId, DateTime fromDate, DateTime toDate)
        {
            // Uses the DNDHistory route rather than CDRMobile, with the same whole-day range and
            // the same null on failure as GetCDRMobileByRange.
            var requestUri = baseUrl + @"/api/DNDHistory/FindDNDTime";
            var builder = new UriBuilder(requestUri);
            builder.Port = -1;
            var query = HttpUtility.ParseQueryString(builder.Query);
            query["companyId"] = companyId.ToString();
            query["fromDate"] = fromDate.ToString("yyyy-MM-dd 00:00:00", CultureInfo.InvariantCulture);
            query["toDate"] = toDate.ToString("yyyy-MM-dd 23:59:59", CultureInfo.InvariantCulture);
            builder.Query = query.ToString();
            var url = $"{requestUri}?{query}";
            var request = new HttpRequestMessage(HttpMethod.Get, url);
            var response = await httpClient.SendAsync(request);
            if (!response.IsSuccessStatusCode)
            {
                return null;
            }

            return await response.Content.ReadFromJsonAsync<List<DNDTimeDTO>>();
        }

        async Task<List<CDRCallDataDTO>> ICDRMobileClient.GetCDR(int companyId, DateTime fromDate, DateTime toDate, string extension, string answered, bool showPrice)
        {
            var requestUri = baseUrl + @"/api/CDR/GetCDR";
            var builder = new UriBuilder(requestUri);
            builder.Port = -1;
            var query = HttpUtility.ParseQueryString(builder.Query);
            query["companyId"] = companyId.ToString();
            query["fromDate"] = fromDate.ToString("yyyy-MM-dd 00:00:00", CultureInfo.InvariantCulture);
            query["toDate"] = toDate.ToString("yyyy-MM-dd 23:59:59", CultureInfo.InvariantCulture);
            if (!string.IsNullOrWhiteSpace(extension))
            {
                query["extension"] = extension;
            }

            // answered is forwarded verbatim as text and left out when blank; this client does not
            // check its value.
            if (!string.IsNullOrWhiteSpace(answered))
            {
                query["answered"] = answered;
            }
            query["showPrice"] = showPrice.ToString();
            builder.Query = query.ToString();
            var url = $"{requestUri}?{query}";
            var request = new HttpRequestMessage(HttpMethod.Get, url);
            var response = await httpClient.SendAsync(request);
            if (!response.IsSuccessStatusCode)
            {
                // 401 and 403 both become ForbiddenAccessException carrying the method and URI, so
                // callers can tell access problems apart; any other failure throws a plain
                // Exception with the numeric and named status, e.g. 500 (InternalServerError).
                if (response.StatusCode == System.Net.HttpStatusCode.Forbidden || response.StatusCode == System.Net.HttpStatusCode.Unauthorized)
                {
                    throw new Authentication.ForbiddenAccessException(request.Method, request.RequestUri?.ToString());
                }
                else
                {
                    throw new Exception($"Something went wrong. StatusCode: {(int)response.StatusCode} ({response.StatusCode})");
                }
            }

            return await response.Content.ReadFromJsonAsync<List<CDRCallDataDTO>>();
        }

        /// <summary>
        /// Generic over T, so the caller chooses which DTO the JSON rows are read into; only
        /// properties of T whose names match the JSON are filled.
        /// </summary>
        async Task<List<T>> ICDRMobileClient.GetMobileStatisticsByMonth<T>(int companyId, int year, int month, string extension, string number, string servicecodetext)
        {
            var requestUri = baseUrl + @"/api/CDRMobile/GetMobileStatisticsByMonth";
            var builder = new UriBuilder(requestUri);
            builder.Port = -1;
            var query = HttpUtility.ParseQueryString(builder.Query);
            query["companyID"] = companyId.ToString();
            query["year"] = year.ToString();
            query["month"] = month.ToString();
            if (!string.IsNullOrWhiteSpace(extension))
                query["extension"] = extension;
            if (!string.IsNullOrWhiteSpace(number))
                query["number"] = number;
            if (!string.IsNullOrWhiteSpace(servicecodetext))
                query["servicecodetext"] = servicecodetext;
            builder.Query = query.ToString();
            var url = $"{requestUri}?{query}";
            var request = new HttpRequestMessage(HttpMethod.Get, url);
            var response = await httpClient.SendAsync(request);
            if (!response.IsSuccessStatusCode)
            {
                throw new UserFriendlyException($"Request to {url} returned status {response.StatusCode}",
                    $"An error occoured requesting data from the Statistics Api Service and have been logged. StatusCode: {response.StatusCode}");
            }

            return await response.Content.ReadFromJsonAsync<List<T>>();
        }


        /// <summary>
        /// Has the hub build the file and return it as one byte array. The optional parameters
        /// default to no time zone, a header row, no sheet name, grouped rows and no logger; the
        /// logger is only handed to the connection factory.
        /// </summary>
        public async Task<MemoryStream> ExportMobileStatisticsByMonth(int companyId, FileType fileType, int year, int month, string extension, string number, string servicecodetext, TimeZoneInfo timeZone = null, bool includeHeader = true, string spreadsheetName = null, bool grouped = true, ILogger logger = null)
        {
            MemoryStream stream = null;

            // The factory is asked for a connection to the CDRMobileHub endpoint on every call;
            // whether that connection is new or shared is up to the factory.
            HubConnection hub = await hubConnectionFactory.GetHubConnection(baseUrl + "/CDRMobileHub", logger);
            // FileType is sent as its integer value and the time zone as its Id string; a null
            // timeZone sends a null TimeZone.
            var paremeters = new ExportMobileStatisticsParameter
            {
                CompanyId = companyId,
                Extension = extension,
                FileType = (int)fileType,
                Year = year,
                Month = month,
                Grouped = grouped,
                IncludeHeader = includeHeader,
                SpreadsheetName = spreadsheetName,
                Number = number,
                Servicecodetext = servicecodetext,
                TimeZone = timeZone?.Id.ToString(),
            };
            // Invokes the hub method by name, so the string must match the server method exactly;
            // the await completes only once the whole file has arrived.
            var fileStream = await hub.InvokeAsync<byte[]>("ExportMobileStatisticsByMonth", paremeters);

            // A null result yields a null stream instead of an empty one; a non-null array is
            // wrapped without copying, with the position at zero so it reads from the start.
            if (fileStream != null)
            {
                stream = new MemoryStream(fileStream);
            }

            return stream;
        }

    }
}
