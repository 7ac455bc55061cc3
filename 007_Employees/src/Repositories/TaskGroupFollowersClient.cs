/*
 * Client for an employee's task-group follow links at the employeeApiUrl setting. Each call sends
 * one request under /TaskGroupFollowers and parses the body as a ResponseDTO without checking the
 * HTTP status, so failures show up in that envelope or as a JSON parse error.
 */
using CommonDTO;
using System.Net.Http.Json;
using EmployeeService.Contracts.DTOs;
using System.Text;
using System.Text.Json;
using System.Net.Http.Headers;
using Employees.Repositories.Interfaces;
using Microsoft.Extensions.Configuration;

namespace Employees.Repositories;

public class TaskGroupFollowersClient : ITaskGroupFollowersClient
{
    private readonly HttpClient httpClient;
    private readonly string apiUrl;
    
    public TaskGroupFollowersClient(HttpClient httpClient, IConfiguration configuration)
    {
        this.httpClient = httpClient;
        apiUrl = configuration["employeeApiUrl"];
    }

    public async Task<ResponseDTO<EmployeeTaskGroupFollowerDTO>> CreateTaskGroupFollowers(
        EmployeeTaskGroupFollowerDTO taskGroupFollower)
    {
        string myContent = JsonSerializer.Serialize(taskGroupFollower);

        var buffer = Encoding.UTF8.GetBytes(myContent);
        var byteContent = new ByteArrayContent(buffer);
        byteContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");

        var response = await httpClient.PostAsync(apiUrl + "/TaskGroupFollowers", byteContent);

        return await response.Content.ReadFromJsonAsync<ResponseDTO<EmployeeTaskGroupFollowerDTO>>();
    }

    /// <summary>
    /// The follow link is addressed by both ids in the path, employee first. For example,
    /// /TaskGroupFollowers/12/4 is employee 12 and task group 4.
    /// </summary>
    public async Task<ResponseDTO<EmployeeTaskGroupFollowerDTO>> DeleteTaskGroupFollowers(int employeeID, int taskGroupId)
    {
        var response = await httpClient.DeleteAsync($"{apiUrl}/TaskGroupFollowers/{employeeID}/{taskGroupId}");
        return await response.Content.ReadFromJsonAsync<ResponseDTO<EmployeeTaskGroupFollowerDTO>>();
    }

    public async Task<ResponseDTO<List<EmployeeTaskGroupFollowerDTO>>> GetEmployeeTaskGroupFollowers(int employeeID)
    {
        // Lists the follow links of one employee, using the create path with only the employee id
        // appended.
        var response = await httpClient.GetAsync($"{apiUrl}/TaskGroupFollowers/{employeeID}");
        return await response.Content.ReadFromJsonAsync<ResponseDTO<List<EmployeeTaskGroupFollowerDTO>>>();
    }
}
