/*
 * HTTP client for a mobile-device service whose base address comes from the MobileUrl setting.
 * Each request path is appended directly to that address. Every reply goes through GetResponse<T>,
 * which lets 400 responses through so their error payload can be read and throws on other
 * failures. It also turns a failed reply that has no error lists into a thrown exception.
 */
using CommonDTO;
using Mobiles.Contracts.DTOs;
using System.Net;
using System.Net.Http.Headers;
using System.Text;
using System.Net.Http;
using Employees.Repositories.Interfaces;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;

namespace Employees.Repositories;

public class MobileRepositories : IMobileRepositories
{
    private readonly HttpClient httpClient;
    private readonly string apiUrl;

    public MobileRepositories(HttpClient httpClient, IConfiguration configuration)
    {
        this.httpClient = httpClient;
        this.apiUrl = configuration["MobileUrl"];
    }

    public async Task<ResponseDTO<List<MobileDTO>>> GetMobilesWithOutEmployees(int companyId)
    {
        // apiUrl is joined without a separator, so it must end in a slash. With companyId 5, the
        // path ends in Mobiles/GetMobilesWithoutEmployees/5.
        var response = await httpClient.GetAsync($"{apiUrl}Mobiles/GetMobilesWithoutEmployees/{companyId}");
        return await GetResponse<List<MobileDTO>>(response);
    }

	public async Task<ResponseDTO<List<MobileDTO>>> UpdateMobiles(List<MobileDTO> mobiles)
	{
		// The whole list goes out as one UTF-8 JSON body in a single PUT, with Newtonsoft's
		// default naming.
		var json = JsonConvert.SerializeObject(mobiles);
		var buffer = Encoding.UTF8.GetBytes(json);
		var byteContent = new ByteArrayContent(buffer);
		byteContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");

		var response = await httpClient.PutAsync($"{apiUrl}Mobiles", byteContent);

		if (response.StatusCode != HttpStatusCode.BadRequest)
		{
			response.EnsureSuccessStatusCode();
		}

		return await GetResponse<List<MobileDTO>>(response);
	}

	protected async Task<ResponseDTO> GetResponse(HttpResponseMessage response)
	{
		if (response.StatusCode != HttpStatusCode.BadRequest)
		{
			response.EnsureSuccessStatusCode();
		}

		var jsonString = await response.Content.ReadAsStringAsync();

		var result = JsonConvert.DeserializeObject<ResponseDTO>(jsonString);

		if (result is null || (!result.Success && result.Errors is null && result.GroupedErrors is null))
		{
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
		if (response.StatusCode != HttpStatusCode.BadRequest)
		{
			response.EnsureSuccessStatusCode();
		}

		var jsonString = await response.Content.ReadAsStringAsync();

		var result = JsonConvert.DeserializeObject<ResponseDTO<T>>(jsonString);

		// A null result, or a failure with neither Errors nor GroupedErrors, is parsed again as an
		// Exception and thrown. If that also yields null, the result is returned as it is and may
		// be null.
		if (result is null || (!result.Success && result.Errors is null && result.GroupedErrors is null))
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
