/*
 * Sends contact-person reads and writes for one company to the gateway under
 * "/Companies/v1/ContactPersons/{companyId}". Each call deserializes the reply body into a
 * ResponseDTO, whatever the HTTP status. Failures therefore reach ContactPersonService through the
 * DTO's Success flag and Errors. Create and update send the whole list in one request and get a
 * list back.
 */
using CommonDTO;
using CompanyWPF.Interfaces.Repositories;
using Microsoft.Extensions.Configuration;
using CompanyService.Contracts.DTOs;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace CompanyWPF.Repositories
{
    public class ContactPersonRepository : IContactPersonRepository
    {
        private readonly HttpClient client;
        private string apiUrl;
        public ContactPersonRepository(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            // Built once per instance; a missing ipofficeGatewayUrl setting leaves only the
            // relative "/Companies".
            apiUrl = configuration["ipofficeGatewayUrl"] + "/Companies";
        }

        public async Task<ResponseDTO<List<ContactPersonDTO>>> GetContactPersons(int companyId)
        {
            string url = $"{apiUrl}/v1/ContactPersons/{companyId}";
            var response = await client.GetAsync(url);

            // The reply is expected to wrap the list in ResponseDTO's Data.
            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<ContactPersonDTO>>>();
        }

        public async Task<ResponseDTO<List<ContactPersonDTO>>> CreateContactPersons(int companyId, List<ContactPersonDTO> contactPersons)
        {
            // System.Text.Json with default options writes property names as declared.
            // ByteArrayContent carries no content type of its own, so the next lines set
            // application/json explicitly.
            var myContent = JsonSerializer.Serialize(contactPersons);
            byte[] buffer = System.Text.Encoding.UTF8.GetBytes(myContent);
            var byteContent = new ByteArrayContent(buffer);
            byteContent.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");
            // All Added rows go in this single POST; an empty list is still sent.
            var response = await client.PostAsync($"{apiUrl}/v1/ContactPersons/{companyId}", byteContent);

            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<ContactPersonDTO>>>();

        }

        /// <summary>
        /// Same body building as CreateContactPersons, but sent with PUT, for rows already stored.
        /// </summary>
        public async Task<ResponseDTO<List<ContactPersonDTO>>> UpdateContactPersons(int companyId, List<ContactPersonDTO> contactPersons)
        {
            var myContent = JsonSerializer.Serialize(contactPersons);
            byte[] buffer = System.Text.Encoding.UTF8.GetBytes(myContent);
            var byteContent = new ByteArrayContent(buffer);
            byteContent.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");
            var response = await client.PutAsync($"{apiUrl}/v1/ContactPersons/{companyId}", byteContent);

            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<ContactPersonDTO>>>();
        }

        /// <summary>
        /// Deletes one contact person, addressed by both the company id and the contact id. The
        /// reply is the non-generic ResponseDTO, which carries only success and errors.
        /// </summary>
        public async Task<ResponseDTO> DeleteContactPerson(int companyId, int id)
        {
            var url = $"{apiUrl}/v1/ContactPersons/{companyId}/{id}";
            var response = await client.DeleteAsync(url);

            return await response.Content.ReadFromJsonAsync<ResponseDTO>();
        }
    }
}
