/*
 * Client for the SIP-extension service at the sipExtensionsApiUrl setting, using System.Text.Json.
 * It reads a company's extensions that have no employees and sends extension updates, returning
 * the service's ResponseDTO envelope.
 */
using System.Net.Http.Json;
using System.Text;
using System.Text.Json;
using System.Net.Http.Headers;
using CommonDTO;
using SIPExtensionSystem.Contracts.DTOs;
using Microsoft.Extensions.Configuration;
using Employees.Repositories.Interfaces;

namespace Employees.Repositories;

public class SipExtensionClient : ISipExtensionClient
{
    private readonly HttpClient httpClient;
    private readonly string apiUrl;

    public SipExtensionClient(HttpClient httpClient, IConfiguration configuration)
    {
        this.httpClient = httpClient;
        apiUrl = configuration["sipExtensionsApiUrl"];
    }
    
    public async Task<ResponseDTO<List<SIPExtensionDTO>>> GetSipExtensionsWithOutEmployees(int companyID)
    {
        var response = await httpClient.GetAsync($"{apiUrl}SipExtensions/WithOutEmployees/{companyID}");
        // The status code is not checked, so the body is parsed as a ResponseDTO whatever the
        // status. An empty or non-JSON body makes ReadFromJsonAsync throw.
        return await response.Content.ReadFromJsonAsync<ResponseDTO<List<SIPExtensionDTO>>>();
    }

	public async Task<ResponseDTO<SIPExtensionDTO>> UpdateSIPExtension(SIPExtensionDTO sipExtension)
	{
		var json = JsonSerializer.Serialize(sipExtension);
		var buffer = Encoding.UTF8.GetBytes(json);
		var byteContent = new ByteArrayContent(buffer);
		byteContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");

		var response = await httpClient.PutAsync($"{apiUrl}SIPExtensions", byteContent);

		// A 400 is let through so the service's error envelope is returned. Other failures throw
		// HttpRequestException.
		if (response.StatusCode != System.Net.HttpStatusCode.BadRequest)
		{
			response.EnsureSuccessStatusCode();
		}

		return await response.Content.ReadFromJsonAsync<ResponseDTO<SIPExtensionDTO>>();
	}
}
