using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;
using CommonDTO;
using Microsoft.Extensions.Configuration;
using TeamsPresence.Contracts.DTOs;
using TeamsPresence.Interfaces.Repositories;

namespace TeamsPresence.Repositories;

/// <summary>
/// Reads the company's staff from the Teams presence service behind the gateway, the same
/// "jalvanoGatewayUrl" + "/Teams/v1" base the tenant client uses.
/// </summary>
public class EmployeeRepository : IEmployeeRepository
{
    private readonly HttpClient client;
    private readonly string apiUrl;

    public EmployeeRepository(HttpClient client, IConfiguration configuration)
    {
        this.client = client;
        apiUrl = configuration["jalvanoGatewayUrl"] + "/Teams";
    }

    public async Task<ResponseDTO<List<EmployeeDTO>>> GetEmployees(int companyId)
    {
        var response = await client.GetAsync($"{apiUrl}/v1/Employees/{companyId}");
        return await response.Content.ReadFromJsonAsync<ResponseDTO<List<EmployeeDTO>>>();
    }
}
