/*
 * Uploads an operator's import file for a period, then reads, updates or clears the imported rows
 * through the reseller API. All calls share the Imports/{operator} route and are told apart by
 * HTTP verb: POST uploads, GET reads, PUT updates and DELETE clears. Period-based calls send only
 * the date part of the period.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using CashReseller.Contracts.DTOs;
using CommonDTO;
using Microsoft.Extensions.Configuration;

namespace Reseller.Repositories
{
    public class ImportRepository : IImportRepository
    {
        private readonly HttpClient client;
        private readonly string apiUrl;

        public ImportRepository(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            apiUrl = configuration["ResellerAPI"];
        }

        public async Task<ResponseDTO> Import(int wlOperatorId,DateTime period, string filePath, bool hasHeader)
        {
            // hasHeader is interpolated as True or False, and the period keeps only its date part.
            var requestUri = $"{apiUrl}Imports/{wlOperatorId}?hasHeader={hasHeader}&period={period.ToString("yyyy-MM-dd")}";
            
            // File.OpenRead throws before any request is made if the path cannot be opened.
            var stream = File.OpenRead(filePath);

            var content = new MultipartFormDataContent();
            // Sent as a multipart field named "file" that carries only the file name, not the
            // local directory.
            content.Add(new StreamContent(stream), "file",
                Path.GetFileName(filePath));

            var response = await client.PostAsync(requestUri, content);
            // Closed only after the response arrives, since the upload content is read from this
            // stream while the request is sent.
            stream.Close();
            var result = await response.Content.ReadFromJsonAsync<ResponseDTO>();

            return result;
        }

        public async Task<ResponseDTO<List<Imported_Hi3GDTO>>> GetRows(int wlOperatorId, DateTime period)
        {
            var url = $"{apiUrl}Imports/{wlOperatorId}?period={period.ToString("yyyy-MM-dd")}";
            var resposne = await client.GetAsync(url);
            var result = await resposne.Content.ReadFromJsonAsync<ResponseDTO<List<Imported_Hi3GDTO>>>();

            return result;
        }

        public async Task<ResponseDTO> UpdateRows(int wlOperatorId, List<Imported_Hi3GDTO> rows)
        {
            // Serialized with default options, so property names keep the DTO's own casing.
            var myContent = JsonSerializer.Serialize(rows);
            var buffer = Encoding.UTF8.GetBytes(myContent);
            var byteContent = new ByteArrayContent(buffer);
            byteContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");

            var response = await client.PutAsync($"{apiUrl}Imports/{wlOperatorId}", byteContent);
            // Read as a MobileDTO envelope and returned as the plain ResponseDTO.
            var result = await response.Content.ReadFromJsonAsync<ResponseDTO<MobileDTO>>();

            return result;
        }

        public async Task<ResponseDTO> ClearData(int wlOperatorId, DateTime period)
        {
            var url = $"{apiUrl}Imports/{wlOperatorId}?period={period.ToString("yyyy-MM-dd")}";
            // Same URL as GetRows; only the DELETE verb makes it remove that period's rows.
            var resposne = await client.DeleteAsync(url);
            var result = await resposne.Content.ReadFromJsonAsync<ResponseDTO>();

            return result;
        }
    }
}
