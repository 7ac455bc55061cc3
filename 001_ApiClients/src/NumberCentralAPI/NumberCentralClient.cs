/*
 * Wraps the number-central HTTP API. Each method builds a URL from the configured base address
 * plus a route and query string, sends one request through the injected HttpClient and
 * deserializes the reply. Methods that take a list of NumberDTO send it as a JSON body: PUT for
 * the update and move calls, POST for withhold, release and reserve. Only GetNumberInfo checks the
 * status code. Every other method reads the body as a ResponseDTO whatever the status, so error
 * replies must carry that shape too. The only state kept is the base URL, read once in the
 * constructor.
 */
using CommonDTO;
using Microsoft.Extensions.Configuration;
using NumberCentral.Contracts.DTO;
using NumberCentral.Contracts.Enums;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace ApiClients.NumberCentralAPI
{
    public class NumberCentralClient : INumberCentralClient
    {

        private readonly HttpClient httpClient;
        /// <summary>
        /// Routes are appended with no separator (base + "Number/Withhold"), so the configured
        /// value must end in a slash.
        /// </summary>
        private readonly string numberCentralApiUrl;
        public NumberCentralClient(HttpClient httpClient, IConfiguration configuration)
        {
            this.httpClient = httpClient;
            
            // A missing "NumberCentralUrl" key yields null, so every URL then starts directly with
            // the route and resolves only against a BaseAddress on the HttpClient.
            numberCentralApiUrl = configuration["NumberCentralUrl"];

        }

        public async Task<ResponseDTO<List<NumberDTO>>> UpdateNumbersToSmartwatch(List<NumberDTO> numbers)
        {
            string URI = numberCentralApiUrl + "Number/UpdateToSmartwatchNumber";
            // JsonSerializer.Serialize with default options keeps property names exactly as
            // declared in NumberDTO. The reply, by contrast, is read with the web defaults of
            // ReadFromJsonAsync, which match names case-insensitively. The same serialize, encode
            // and set-content-type steps repeat in each list-sending method.
            var json = JsonSerializer.Serialize(numbers);
            var buffer = Encoding.UTF8.GetBytes(json);
            var content = new ByteArrayContent(buffer);
            // ByteArrayContent carries no content type of its own, so the header is set here so
            // that the body is labelled as JSON.
            content.Headers.ContentType = new MediaTypeHeaderValue("application/json");

            // The status code is not inspected, so a failing status still falls through to
            // deserialization on the next line.
            var res = await httpClient.PutAsync(URI, content);

            return await res.Content.ReadFromJsonAsync<ResponseDTO<List<NumberDTO>>>();

        }        

        public async Task<ResponseDTO<List<NumberDTO>>> UpdateNumbersToStandard(List<NumberDTO> numbers)
        {
            string URI = numberCentralApiUrl + "Number/UpdateToStandardNumber";
            var json = JsonSerializer.Serialize(numbers);
            var buffer = Encoding.UTF8.GetBytes(json);
            var content = new ByteArrayContent(buffer);
            content.Headers.ContentType = new MediaTypeHeaderValue("application/json");

            var res = await httpClient.PutAsync(URI, content);
            return await res.Content.ReadFromJsonAsync<ResponseDTO<List<NumberDTO>>>();
                

        }

        public async Task<ResponseDTO<List<NumberDTO>>> MoveNumberWL(List<NumberDTO> numbers, int WLOperator)
        {
            // WLOperator travels in the query string and the numbers in the body, so a single PUT
            // carries both.
            string URI = $"{numberCentralApiUrl}Number/MoveWL?WLOperator={WLOperator}";
            var json = JsonSerializer.Serialize(numbers);
            var buffer = Encoding.UTF8.GetBytes(json);
            var content = new ByteArrayContent(buffer);
            content.Headers.ContentType = new MediaTypeHeaderValue("application/json");

            var res = await httpClient.PutAsync(URI, content);

            return await res.Content.ReadFromJsonAsync<ResponseDTO<List<NumberDTO>>>();

        }

        public async Task<ResponseDTO<List<NumberDTO>>> GetNumbers(string status, int WlOperatorID, bool includeSmartwatchNumbers = false)
        {
            // Interpolation writes the bool as "True" or "False". status is inserted unescaped, so
            // it must not contain characters such as & or # that would change the query.
            var res = await httpClient.GetAsync($"{numberCentralApiUrl}Number/Numbers?status={status}&WlOperatorID={WlOperatorID}&includeSmartWatchNumbers={includeSmartwatchNumbers}");



            return await res.Content.ReadFromJsonAsync<ResponseDTO<List<NumberDTO>>>();


        }
        public async Task<ResponseDTO<List<NumberDTO>>> WithholdNumbers(List<NumberDTO> numbers)
        {
            string withholdURI = numberCentralApiUrl + "Number/Withhold";
            var json = JsonSerializer.Serialize(numbers);
            var buffer = Encoding.UTF8.GetBytes(json);
            var content = new ByteArrayContent(buffer);
            content.Headers.ContentType = new MediaTypeHeaderValue("application/json");

            // This is a POST, unlike the PUT used by the update and move calls above, though the
            // body is built the same way.
            var res = await httpClient.PostAsync(withholdURI, content);
            return await res.Content.ReadFromJsonAsync<ResponseDTO<List<NumberDTO>>>();
        }

        public async Task<ResponseDTO<List<NumberDTO>>> ReleaseNumbers(List<NumberDTO> numbers)
        {
            string releaseURI = numberCentralApiUrl + "Number/Release";
            var json = JsonSerializer.Serialize(numbers);
            var buffer = Encoding.UTF8.GetBytes(json);
            var content = new ByteArrayContent(buffer);
            content.Headers.ContentType = new MediaTypeHeaderValue("application/json");

            var res = await httpClient.PostAsync(releaseURI, content);
            return await res.Content.ReadFromJsonAsync<ResponseDTO<List<NumberDTO>>>();
        }

        public async Task<ResponseDTO<List<NumberDTO>>> ReleaseAgingNumbers(List<NumberDTO> numbers)
        {
            string releaseURI = numberCentralApiUrl + "Number/MakeAgingNumbersAvailable";
            var json = JsonSerializer.Serialize(numbers);
            var buffer = Encoding.UTF8.GetBytes(json);
            var content = new ByteArrayContent(buffer);
            content.Headers.ContentType = new MediaTypeHeaderValue("application/json");

            var res = await httpClient.PostAsync(releaseURI, content);
            return await res.Content.ReadFromJsonAsync<ResponseDTO<List<NumberDTO>>>();
        }

        public async Task<ResponseDTO<List<NumberDTO>>> ReserveNumbers(List<NumberDTO> numbers, int company)
        {
            // company is sent in the query string and the numbers in the body of the POST.
            string reserveURI = $"{numberCentralApiUrl}Number/ReserveNumbers?company={company}";
            var json = JsonSerializer.Serialize(numbers);
            var buffer = Encoding.UTF8.GetBytes(json);
            var content = new ByteArrayContent(buffer);
            content.Headers.ContentType = new MediaTypeHeaderValue("application/json");

            var res = await httpClient.PostAsync(reserveURI, content);
            return await res.Content.ReadFromJsonAsync<ResponseDTO<List<NumberDTO>>>();

        }

        public async Task<ResponseDTO<List<NumberRangeDTO>>> GetNumberSeriesAndReserved(int wloperatorID, int companyID, NetworkOperator networkOperator)
        {
            // Interpolating the enum writes its member name, not its number. AddNewNumberRange
            // below casts to int instead, so the two routes receive the operator in different
            // forms.
            var res = await httpClient.GetAsync($"{numberCentralApiUrl}Number/NumberSeriesAndReserved?WlOperatorID={wloperatorID}&companyID={companyID}&networkOperator={networkOperator}");

            return await res.Content.ReadFromJsonAsync<ResponseDTO<List<NumberRangeDTO>>>();
        }

        public async Task<ResponseDTO<int>> ReleaseAllNumbersForCompany(int companyID)
        {
            var res = await httpClient.GetAsync($"{numberCentralApiUrl}number/ReleaseAllNumbersForCompany?CompanyID={companyID}");
            // The reply's Data here is a single int rather than a list.
            return await res.Content.ReadFromJsonAsync<ResponseDTO<int>>();
        }

        public async Task<NumberInfoDTO> GetNumberInfo(long msisdn)
        {
            var res = await httpClient.GetAsync($"{numberCentralApiUrl}number/GetNumberInfo?msisdn={msisdn}");

            // A non-success status of any kind returns null. On success the ResponseDTO wrapper is
            // dropped and only its Data is returned, which can itself be null if the body holds
            // none.
            if (res.IsSuccessStatusCode)
            {
                var responseDTO = await res.Content.ReadFromJsonAsync<ResponseDTO<NumberInfoDTO>>();
                var content = responseDTO.Data;
                return content;
            }
            return null;
        }
        public async Task<ResponseDTO> AddNewNumberRange(int wlOperatorId, int rangeFrom, int rangeTo, string rangeHolderCPSID, NetworkOperator networkOperator)
        {
            // Every argument goes into the query string. rangeHolderCPSID is inserted unescaped,
            // and networkOperator is cast to int so that its numeric value is sent.
            var url = $"{numberCentralApiUrl}number/AddNewNumberRange?wlOperatorID={wlOperatorId}&rangeFrom={rangeFrom}&rangeTo={rangeTo}&rangeHolderCPSID={rangeHolderCPSID}&networkOperator={(int)networkOperator}";

            // The request is built explicitly because this PUT has no body; all input travels in
            // the URL.
            var request = new HttpRequestMessage(HttpMethod.Put, url);
            var response = await httpClient.SendAsync(request);

            return await response.Content.ReadFromJsonAsync<ResponseDTO>();
        }
    }
}
