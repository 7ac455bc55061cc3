/*
 * Client for task groups and task setups at the ipofficeGatewayUrl setting, under /Tasks/v1. Reads
 * check the status and throw ApiException with the HTTP code. Create and update send the setup as
 * a JSON body and parse whatever body comes back as a ResponseDTO.
 */
using CommonDTO;
using System.Net.Http.Json;
using TaskService.Contracts.DTOs;
using System.Text;
using System.Text.Json;
using System.Net.Http.Headers;
using RoleSystem;
using Employees.Repositories.Interfaces;
using Microsoft.Extensions.Configuration;

namespace Employees.Repositories;

public class TaskClient : ITaskClient
{
	private readonly HttpClient httpClient;
	private readonly string apiUrl;

	public TaskClient(HttpClient httpClient, IConfiguration configuration)
	{
		this.httpClient = httpClient;
		apiUrl = configuration["ipofficeGatewayUrl"];
	}

	public async Task<ResponseDTO<List<TaskGroupDTO>>> GetTaskGroups(int wlOperatorId)
	{
		// Paths here start with a slash, so the configured address should not end in one. For
		// example, wlOperatorId 3 gives {apiUrl}/Tasks/v1/TaskGroups/3.
		string requestURI = $"{apiUrl}/Tasks/v1/TaskGroups/{wlOperatorId}";
		var response = await httpClient.GetAsync(requestURI);
		// Any non-2xx code, 400 included, throws with the reason phrase in the message and the
		// numeric code in StatusCode, so callers of the reads never receive an error envelope.
		if (!response.IsSuccessStatusCode)
			throw new ApiException("Problem getting task groups: " + response.ReasonPhrase)
			{
				StatusCode = (int)response.StatusCode
			};
		return await response.Content.ReadFromJsonAsync<ResponseDTO<List<TaskGroupDTO>>>();
	}

	public async Task<ResponseDTO<TaskSetupDTO>> GetTaskSetup(int employeeID)
	{
		string requestURI = $"{apiUrl}/Tasks/v1/TaskSetups/{employeeID}";
		var response = await httpClient.GetAsync(requestURI);
		if (!response.IsSuccessStatusCode)
			throw new ApiException("Problem getting task setup: " + response.ReasonPhrase)
			{
				StatusCode = (int)response.StatusCode
			};
		return await response.Content.ReadFromJsonAsync<ResponseDTO<TaskSetupDTO>>();
	}

	public async Task<ResponseDTO<TaskSetupDTO>> CreateTaskSetup(TaskSetupDTO taskSetupDTO)
	{
		string myContent = JsonSerializer.Serialize<TaskSetupDTO>(taskSetupDTO);

		var buffer = System.Text.Encoding.UTF8.GetBytes(myContent);
		var byteContent = new ByteArrayContent(buffer);
		byteContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");

		// The status is not checked before parsing, so a failed POST shows up only through the
		// returned envelope or a JSON parse exception.
		var response = await httpClient.PostAsync(apiUrl + "/Tasks/v1/TaskSetups/", byteContent);

		return await response.Content.ReadFromJsonAsync<ResponseDTO<TaskSetupDTO>>();
	}

	public async Task<ResponseDTO<TaskSetupDTO>> UpdateTaskSetup(TaskSetupDTO taskSetupDTO)
	{
		string myContent = JsonSerializer.Serialize<TaskSetupDTO>(taskSetupDTO);

		var buffer = System.Text.Encoding.UTF8.GetBytes(myContent);
		var byteContent = new ByteArrayContent(buffer);
		byteContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");

		// Update uses the same path as create and differs only by PUT. Which setup is changed is
		// decided by the serialized body.
		var response = await httpClient.PutAsync(apiUrl + "/Tasks/v1/TaskSetups/", byteContent);

		return await response.Content.ReadFromJsonAsync<ResponseDTO<TaskSetupDTO>>();
	}
}
