/*
 * Reads project metadata from the TFS sync service: areas, iterations in two forms, projects,
 * backlogs, users and work item types. Every method builds a GET address from the configured base
 * URL plus a fixed path and sends it on the shared HttpClient. A non-success status raises
 * HttpRequestException carrying the reason phrase; otherwise the JSON body is deserialized with
 * System.Net.Http.Json. No state is kept between calls beyond the client and base URL set in the
 * constructor, so the methods can be called in any order.
 */
using ApiClients;
using Microsoft.Extensions.Configuration;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;
using System.Web;
using TFSSync.Contracts.DTOs;

namespace ApiClients.TFSSyncAPI
{
    public class TFSProjectService : ITFSProjectService
    {
        /// <summary>
        /// Shared client for all requests; this class only sends on it and never disposes it.
        /// </summary>
        private readonly HttpClient httpClient;
        /// <summary>
        /// Read once from the "TFSUrl" setting. Every path is appended with a leading slash, so the
        /// setting is expected without a trailing one.
        /// </summary>
        private readonly string tfsUrl;

        public TFSProjectService(HttpClient httpClient, IConfiguration configuration)
        {
            this.httpClient = httpClient;
            this.tfsUrl = configuration["TFSUrl"];
        }

        public async Task<List<string>> GetAreas()
        {
            // Only the last path segment differs between the methods; the failure check and
            // deserialization that follow are repeated in each.
            string requestUri = tfsUrl + "/api/projects/Areas";
            HttpResponseMessage response = await this.httpClient.GetAsync(requestUri);

            if (!response.IsSuccessStatusCode)
            {
                throw new HttpRequestException(response.ReasonPhrase);
            }

            // A JSON null body yields null rather than an empty list, so callers may need to
            // handle both.
            return await response.Content.ReadFromJsonAsync<List<string>>();
        }

        public async Task<List<string>> GetTFSIterations()
        {
            // Returns iteration names as plain strings, unlike GetIterations, which reads
            // IterationDTO objects from a different route.
            string requestUri = tfsUrl + "/api/projects/TFSIterations";
            HttpResponseMessage response = await this.httpClient.GetAsync(requestUri);

            if (!response.IsSuccessStatusCode)
            {
                throw new HttpRequestException(response.ReasonPhrase);
            }

            return await response.Content.ReadFromJsonAsync<List<string>>();
        }

        public async Task<List<IterationDTO>> GetIterations()
        {
            string requestUri = tfsUrl + "/api/projects/Iterations";
            HttpResponseMessage response = await this.httpClient.GetAsync(requestUri);

            if (!response.IsSuccessStatusCode)
            {
                throw new HttpRequestException(response.ReasonPhrase);
            }

            return await response.Content.ReadFromJsonAsync<List<IterationDTO>>();
        }

        public async Task<List<string>> GetProjects()
        {
            string requestUri = tfsUrl + "/api/projects";
            HttpResponseMessage response = await this.httpClient.GetAsync(requestUri);

            if (!response.IsSuccessStatusCode)
            {
                throw new HttpRequestException(response.ReasonPhrase);
            }

            return await response.Content.ReadFromJsonAsync<List<string>>();
        }

        public async Task<List<BacklogDTO>> GetBacklogs()
        {
            string requestUri = tfsUrl + "/api/projects/Backlogs";
            HttpResponseMessage response = await this.httpClient.GetAsync(requestUri);

            if (!response.IsSuccessStatusCode)
            {
                throw new HttpRequestException(response.ReasonPhrase);
            }

            return await response.Content.ReadFromJsonAsync<List<BacklogDTO>>();
        }

        public async Task<List<TFSUserDTO>> GetUsers()
        {
            // This overload reads TFSUserDTO objects, while the projectName overload below reads
            // only strings from a separate route.
            string requestUri = tfsUrl + "/api/projects/Users";
            HttpResponseMessage response = await this.httpClient.GetAsync(requestUri);

            if (!response.IsSuccessStatusCode)
            {
                throw new HttpRequestException(response.ReasonPhrase);
            }

            return await response.Content.ReadFromJsonAsync<List<TFSUserDTO>>();
        }

        public async Task<List<string>> GetUsers(string projectName)
        {
            string requestUri = tfsUrl + "/api/projects/Users/Project";
            UriBuilder builder = new UriBuilder(requestUri);

            // When projectName is null, empty or whitespace, the query is left off and the bare
            // Users/Project route is requested.
            if (!string.IsNullOrWhiteSpace(projectName))
            {
                var query = HttpUtility.ParseQueryString(builder.Query);
                query["projectName"] = projectName;
                builder.Query = query.ToString();
                // The collection's ToString URL-encodes values, so a project "A B" is sent as
                // "?projectName=A+B". The encoded text is appended to requestUri, which is the
                // address actually requested.
                requestUri = $"{requestUri}?{query}";
            }

            HttpResponseMessage response = await this.httpClient.GetAsync(requestUri);

            if (!response.IsSuccessStatusCode)
            {
                throw new HttpRequestException(response.ReasonPhrase);
            }

            return await response.Content.ReadFromJsonAsync<List<string>>();
        }

        public async Task<List<string>> GetWorkItemTypes()
        {
            string requestUri = tfsUrl + "/api/projects/WorkItemTypes";
            HttpResponseMessage response = await this.httpClient.GetAsync(requestUri);

            if (!response.IsSuccessStatusCode)
            {
                throw new HttpRequestException(response.ReasonPhrase);
            }

            return await response.Content.ReadFromJsonAsync<List<string>>();
        }
    }
}
