/*
 * Wraps the attachment endpoints of a remote task service and turns each HTTP reply into a
 * ResponseDTO. All four calls build their URL from apiUrl plus an operator id and a task or
 * attachment id, then pass the raw response to one of two GetResponse helpers. The helpers share
 * one rule: a 400 reply is read as a normal body so its error list reaches the caller, any other
 * failure status throws, and a body with no usable result is tried as a serialized exception.
 */
using CommonDTO;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using TaskService.Contracts.DTOs;
using TaskSystem.Interfaces.Repositories;

namespace TaskSystem.Repositories
{
    public class TaskAttachmentRepository : ITaskAttachmentRepository
    {
        private readonly HttpClient client;
        private readonly string apiUrl;

        public TaskAttachmentRepository(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            // Every URL starts from this base, so with a gateway value of G, GetAttachments(3, 42)
            // requests G/Tasks/v1/Attachments/3/42.
            apiUrl = configuration["ipofficeGatewayUrl"] + "/Tasks";
        }

        public async Task<ResponseDTO<System.Collections.Generic.List<TaskAttachmentDTO>>> GetAttachments(int wlOperatorId, int taskId)
        {
            HttpResponseMessage response = await client.GetAsync($"{apiUrl}/v1/Attachments/{wlOperatorId}/{taskId}");

            return await GetResponse<System.Collections.Generic.List<TaskAttachmentDTO>>(response);
        }
        public async Task<ResponseDTO<TaskAttachmentDTO>> GetAttachment(int wlOperatorId, int attachmentId)
        {
            // The same Attachments segment as GetAttachments, but the second id is an attachment
            // id and the /Download suffix selects the single-file route.
            HttpResponseMessage response = await client.GetAsync($"{apiUrl}/v1/Attachments/{wlOperatorId}/{attachmentId}/Download");

            return await GetResponse<TaskAttachmentDTO>(response);
        }

        public async Task<ResponseDTO<int>> CreateAttachment(int wlOperatorId, int taskId, string filePath)
        {
            // Both usings enclose the awaited post and GetResponse, so the file stays open until
            // the upload has been sent and the reply read; the returned int is whatever the
            // service puts in Data.
            using (Stream stream = File.OpenRead(filePath))
            using (MultipartFormDataContent content = new MultipartFormDataContent())
            {
                // The form field is named "file" and carries only the file name, not the local
                // directory path.
                content.Add(new StreamContent(stream), "file", Path.GetFileName(filePath));
                HttpResponseMessage response = await client
                                            .PostAsync($"{apiUrl}/v1/Attachments/{wlOperatorId}/{taskId}", content);

                return await GetResponse<int>(response);
            }
        }

        public async Task<ResponseDTO> DeleteAttachment(int wlOperatorId, int attachmentId)
        {
            HttpResponseMessage response = await client.DeleteAsync($"{apiUrl}/v1/Attachments/{wlOperatorId}/{attachmentId}");
       
            return await GetResponse(response);
        }

        protected async Task<ResponseDTO> GetResponse(HttpResponseMessage response)
        {
            // A 400 skips EnsureSuccessStatusCode so the service's error body is still parsed; any
            // other non-success status throws HttpRequestException before the body is read.
            if (response.StatusCode != HttpStatusCode.BadRequest)
            {
                response.EnsureSuccessStatusCode();
            }

            var jsonString = await response.Content.ReadAsStringAsync();

            var result = JsonConvert.DeserializeObject<ResponseDTO>(jsonString);

            // A reply counts as unusable when nothing deserialized, or when it reports failure but
            // carries neither Errors nor GroupedErrors.
            if (result == null || (!result.Success && result.Errors == null && result.GroupedErrors == null))
            {
                // The body is then read as an Exception and thrown if that succeeds; if it yields
                // null, the possibly null result is returned as is.
                var exception = JsonConvert.DeserializeObject<Exception>(jsonString);
                if (exception != null)
                {
                    throw exception;
                }
            }

            return result;
        }

        protected async Task<ResponseDTO<T>> GetResponse<T>(HttpResponseMessage response)
        {
            // Same status and body rules as the non-generic helper above, differing only in
            // deserializing to ResponseDTO<T> so Data is typed.
            if (response.StatusCode != HttpStatusCode.BadRequest)
            {
                response.EnsureSuccessStatusCode();
            }

            var jsonString = await response.Content.ReadAsStringAsync();

            var result = JsonConvert.DeserializeObject<ResponseDTO<T>>(jsonString);

            if (result == null || (!result.Success && result.Errors == null && result.GroupedErrors == null))
            {
                var exception = JsonConvert.DeserializeObject<Exception>(jsonString);
                if (exception != null)
                {
                    throw exception;
                }
            }

            return result;
        }
    }
}
