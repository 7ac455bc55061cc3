/*
 * Reads the state of an employee's contact book and triggers its synchronization on the service at
 * the "googleUrl" setting. Both calls pass the response to GetResponse, which lets through success
 * statuses and 400 and deserializes the body with Newtonsoft.Json into a ResponseDTO. If that
 * result is null or a failure carrying no errors, GetResponse tries to read the body as a
 * serialized exception and throws it. GetContactBookState turns a failed result into an exception,
 * while SynchronizeContactBook turns every exception into a failed ResponseDTO.
 */
using CommonDTO;
using GoogleIntegration.Contracts.DTOs;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace ApiClients.GoogleAPI
{
    public class GoogleClient : IGoogleClient
    {
        private readonly HttpClient httpClient;
        private readonly string googleUrl;

        public GoogleClient(HttpClient httpClient, IConfiguration configuration)
        {
            this.httpClient = httpClient;
            googleUrl = configuration["googleUrl"];
        }

        public async Task<ContactBookStateDTO> GetContactBookState(int employeeId)
        {
            var response = await httpClient.GetAsync(string.Format("{0}ContactBook/ContactBookState/{1}", googleUrl, employeeId));
            var result = await GetResponse<ContactBookStateDTO>(response);
            if (result.Success)
            {
                var state = result.Data;
                return state;
            }
            // Only the first error message is carried into the exception; an empty or null error
            // list falls back to the fixed text.
            string error = result.Errors != null && result.Errors.Any() ? result.Errors.First().Message : "Failed to get ContactBookState.";
            throw new Exception(error);
        }
        public async Task<ResponseDTO> SynchronizeContactBook(int employeeId)
        {
            try
            {
                var response = await httpClient.GetAsync(string.Format("{0}ContactBook/SynchronizeContactBook/{1}", googleUrl, employeeId));
                var result = await GetResponse(response);
                if (result != null) return result;
                // When GetResponse gives null, success is judged from the status alone, and only
                // 202 Accepted counts.
                return new ResponseDTO(response.StatusCode == HttpStatusCode.Accepted);
            }
            catch (Exception ex)
            {
                return new ResponseDTO(new List<ErrorDTO>()
                {
                    new ErrorDTO()
                    {
                        Message = ex.Message
                    }
                });
            }
        }
        protected async Task<ResponseDTO> GetResponse(HttpResponseMessage response)
        {
            // For any status other than 400 that is outside 2xx, EnsureSuccessStatusCode throws
            // HttpRequestException before the body is read. A 400 is let through so that its body
            // can be read as a ResponseDTO with errors.
            if (response.StatusCode != HttpStatusCode.BadRequest) //BadRequest = 400 (not internal server error) - will always contain an ResponseDTO
            {
                response.EnsureSuccessStatusCode();
            }
            var jsonString = await response.Content.ReadAsStringAsync();
            var result = JsonConvert.DeserializeObject<ResponseDTO>(jsonString);
            // A body that gives null, or a failure without Errors and GroupedErrors, is tried as a
            // serialized exception and rethrown. If that also gives null, the result is returned
            // as it is, possibly null.
            if (result == null || (!result.Success && result.Errors == null && result.GroupedErrors == null))
            {
                var exception = JsonConvert.DeserializeObject<System.Exception>(jsonString);
                if (exception != null)
                {
                    throw exception;
                }
            }
            return result;
        }

        protected async Task<ResponseDTO<T>> GetResponse<T>(HttpResponseMessage response)
        {
            if (response.StatusCode != HttpStatusCode.BadRequest) //BadRequest = 400 (not internal server error) - will always contain an ResponseDTO
            {
                response.EnsureSuccessStatusCode();
            }
            var jsonString = await response.Content.ReadAsStringAsync();
            var result = JsonConvert.DeserializeObject<ResponseDTO<T>>(jsonString);
            if (result == null || (!result.Success && result.Errors == null && result.GroupedErrors == null))
            {
                var exception = JsonConvert.DeserializeObject<System.Exception>(jsonString);
                if (exception != null)
                {
                    throw exception;
                }
            }
            return result;
        }
    }
}
