/*
 * Talks to the SimCards endpoints: it uploads a CSV file of SIM cards and asks for one or several
 * free cards. The network operator and SIM card type enums travel as their integer values, and
 * every reply goes through MobileApi.GetResponse.
 */
using Mobiles.Contracts.DTOs;
using Mobiles.Contracts.Enums;
using Microsoft.Extensions.Configuration;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace Mobiles.Model

{
    public class SimCardRepository : MobileApi, ISimCardRepository
    {
        public SimCardRepository(HttpClient httpClient, IConfiguration configuration) : base(httpClient, configuration)
        {
        }

        public async Task<ResponseDTO> CreateSimCards(int wlOperator, NetworkOperator networkOperator, string filePath,SimCardType simCardType)
        {
            string endpoint = $"{url}SimCards/{wlOperator}/{(int)networkOperator}/csv?simCardType={(int)simCardType}";
            // Both the multipart content and the file stream are disposed at the end of the
            // method, after the request has completed, so the stream stays open while it is being
            // sent.
            using var content = new MultipartFormDataContent();

            using var stream = File.OpenRead(filePath);
            // The server receives the file under the form field name file, with the local file
            // name stripped of its directory.
            content.Add(new StreamContent(stream), "file", Path.GetFileName(filePath));
            var result = await Client.PostAsync(endpoint, content);

            return await GetResponse(result);
        }

        public async Task<ResponseDTO<SimCardDTO>> GetFreeSimCard(int wloperator, NetworkOperator networkoperator,SimCardType simCardType, List<string> excluded)
        {
            // Each excluded ICC becomes its own query parameter, e.g. [A, B] gives
            // &excluded=A&excluded=B; a null or empty list adds nothing, and GetFreeSimCards
            // builds the same string.
            var excludedUrl = "";
            if (excluded != null)
            {
                foreach (var icc in excluded)
                {
                    excludedUrl += $"&excluded={icc}";
                }
                
            }
            var response = await Client.GetAsync($"{url}SimCards/{wloperator}/{(int)networkoperator}/FreeSimCard?simCardType={(int)simCardType}{excludedUrl}");
            return await GetResponse<SimCardDTO>(response);
        }
        public async Task<ResponseDTO<List<SimCardDTO>>> GetFreeSimCards(int wloperator, NetworkOperator networkoperator, SimCardType simCardType,int amount, List<string> excluded)
        {
            var excludedUrl = "";
            if (excluded != null)
            {
                foreach (var icc in excluded)
                {
                    excludedUrl += $"&excluded={icc}";
                }
                
            }
            var response = await Client.GetAsync($"{url}SimCards/{wloperator}/{(int)networkoperator}/FreeSimCard/Multiple?simCardType={(int)simCardType}&amount={amount}{excludedUrl}");
            return await GetResponse<List<SimCardDTO>>(response);
        }
    }
}
