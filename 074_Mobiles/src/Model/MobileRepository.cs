/*
 * Wraps a remote HTTP API for mobiles, porting, network profiles, history and mobile files behind
 * typed async methods, using the client, base address and response parsing inherited from
 * MobileApi. Each call builds a path from `url`, sends the request, and most hand the reply to
 * `GetResponse`. Read methods that return bare data unwrap the result and throw an Exception on
 * failure, while write methods return the ResponseDTO so callers can inspect Success, Errors and
 * GroupedErrors themselves. Single-item create and update calls go through the same list-based
 * helper as the batch calls.
 */
using Mobiles.Contracts.DTOs;
using Mobiles.Contracts.Enums;

using System.Collections.Generic;
using System.IO;
using Microsoft.Extensions.Configuration;
using System.Net.Http.Json;
using System.Threading.Tasks;
using System.Net.Http;
using System.Linq;
using System;
using System.Text;

namespace Mobiles.Model;

/// <summary>
/// Callers can depend on IMobileRepository, and subclasses can override the virtual history and
/// batch-send methods to change how requests are sent.
/// </summary>
public class MobileRepository : MobileApi, IMobileRepository
{
	/// <summary>
	/// Both arguments go straight to the base class, which supplies `Client` and `url` to every
	/// method below.
	/// </summary>
	public MobileRepository(HttpClient httpClient, IConfiguration configuration)
		: base(httpClient, configuration)
	{
	}

	/// <summary>
	/// Returns the list the server sends for this company and mobile id rather than a single item,
	/// so the caller decides how to handle zero or several matches.
	/// </summary>
	public async Task<List<MobileDTO>> GetMobile(int companyId, int mobileId)
	{
		var response = await Client.GetAsync($"{url}Mobiles/{companyId}/{mobileId}");

		var result = await GetResponse<List<MobileDTO>>(response);

		if (result.Success)
		{
			var mobiles = result!.Data!;
			return mobiles;
		}

		// The first server error message wins. Only when Errors is null or empty is a fallback
		// built, e.g. "Failed to get Mobile." followed by two line breaks and "StatusCode:
		// NotFound" for a 404, because the status enum prints as its name.
		var error = result!.Errors is not null && result.Errors.Any() ? result.Errors.First().Message : $"Failed to get Mobile.{Environment.NewLine}{Environment.NewLine}StatusCode: {response.StatusCode}";
		throw new Exception(error);
	}

	public async Task<List<MobileDTO>> GetMobiles(int companyId)
	{
		var response = await Client.GetAsync($"{url}Mobiles/{companyId}");

		var result = await GetResponse<List<MobileDTO>>(response);

		if (result.Success)
		{
			var mobiles = result!.Data!;
			return mobiles;
		}

		var error = result!.Errors is not null && result.Errors.Any() ? result.Errors.First().Message : $"Failed to get Mobiles.{Environment.NewLine}{Environment.NewLine}StatusCode: {response.StatusCode}";
		throw new Exception(error);
	}

	/// <summary>
	/// The enum is cast to int for the query string, so an operator whose underlying value is 2 is
	/// sent as `networkOperator=2`.
	/// </summary>
	public async Task<MobileDTO> GetNewMobile(int companyId, NetworkOperator networkOperator)
	{
		var response = await Client.GetAsync($"{url}Mobiles/{companyId}/new?networkOperator={(int)networkOperator}");

		var result = await GetResponse<MobileDTO>(response);

		if (result.Success)
		{
			var newMobile = result!.Data!;
			return newMobile;
		}

		var error = result!.Errors is not null && result.Errors.Any() ? result.Errors.First().Message : $"Failed to get new Mobiles.{Environment.NewLine}{Environment.NewLine}StatusCode: {response.StatusCode}";
		throw new Exception(error);
	}

	public async Task<MobileSupportDataDTO> GetMobileSupportData(int companyId)
	{
		var response = await Client.GetAsync($"{url}Mobiles/{companyId}/supportdata");

		var result = await GetResponse<MobileSupportDataDTO>(response);

		if (result.Success)
		{
			var supportData = result!.Data!;
			return supportData;
		}

		var error = result!.Errors is not null && result.Errors.Any() ? result.Errors.First().Message : $"Failed to get Mobile support data.{Environment.NewLine}{Environment.NewLine}StatusCode: {response.StatusCode}";
		throw new Exception(error);
	}

	/// <summary>
	/// A single mobile is sent as a one-element list through the POST branch of UpdateMobilesData.
	/// isPorting is passed through to the query string.
	/// </summary>
	public async Task<ResponseDTO<MobileDTO>> CreateMobile(MobileDTO mobile, bool isPorting = false)
	{
		var result = await UpdateMobilesData(new List<MobileDTO> { mobile }, true, isPorting);

		var response = new ResponseDTO<MobileDTO>
		{
			Success = result.Success,
			Errors = result.Errors,
			GroupedErrors = result.GroupedErrors,
			Data = result.Data is not null ? result.Data.First() : null
		};

		return response;
	}

	public async Task<ResponseDTO<MobileDTO>> UpdateMobile(MobileDTO mobile)
	{
		// A one-element PUT, so the server's reply is matched back to the caller's mobile by Id
		// below.
		var result = await UpdateMobilesData(new List<MobileDTO> { mobile }, false);

		var response = new ResponseDTO<MobileDTO>
		{
			Success = result.Success,
			Errors = result.Errors,
			GroupedErrors = result.GroupedErrors,
			Data = result.Data?.First(m => m.Id == mobile.Id)
		};

		return response;
	}

	/// <summary>
	/// The whole list is serialized as JSON and sent in one PUT. The server's ResponseDTO is
	/// returned unchanged and not unwrapped.
	/// </summary>
	public async Task<ResponseDTO<List<MobileDTO>>> ReopenMobiles(List<MobileDTO> mobiles)
	{
		var myContent = Newtonsoft.Json.JsonConvert.SerializeObject(mobiles);
		var buffer = System.Text.Encoding.UTF8.GetBytes(myContent);
		var byteContent = new ByteArrayContent(buffer);
		byteContent.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");

		var result = await Client.PutAsync(url + "Mobiles/Reopen", byteContent);
		return await GetResponse<List<MobileDTO>>(result);
	}

	public async Task<ResponseDTO<List<MobileDTO>>> UpdateMobiles(List<MobileDTO> mobiles)
	{
		return await UpdateMobilesData(mobiles, false);
	}

	public async Task<ResponseDTO<List<MobileDTO>>> CreateMobiles(List<MobileDTO> mobiles, bool isPorting = false)
	{
		return await UpdateMobilesData(mobiles, true, isPorting);
	}

	/// <summary>
	/// Shared sender for single and batch create and update calls. The list is serialized with
	/// Newtonsoft as UTF-8 JSON with an application/json content type.
	/// </summary>
	protected virtual async Task<ResponseDTO<List<MobileDTO>>> UpdateMobilesData(List<MobileDTO> mobiles, bool isNew, bool isPorting = false)
	{
		var myContent = Newtonsoft.Json.JsonConvert.SerializeObject(mobiles);
		var buffer = System.Text.Encoding.UTF8.GetBytes(myContent);
		var byteContent = new ByteArrayContent(buffer);
		byteContent.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");
		// isNew picks POST for creation and PUT for update. isPorting reaches the server only on
		// the POST path, and a bool interpolates as "True" or "False", e.g.
		// `Mobiles/?isPorting=False`.
		var response = isNew
			? await Client.PostAsync($"{url}Mobiles/?isPorting={isPorting}", byteContent)
			: await Client.PutAsync(url + "Mobiles", byteContent);

		return await GetResponse<List<MobileDTO>>(response);
	}

	/// <summary>
	/// The card ids travel in the query string while the mobile goes in the body.
	/// </summary>
	public async Task<ResponseDTO<MobileDTO>> ActivateReplacementCard(MobileDTO mobile, int cardId, int replacementCardId)
	{
		var myContent = Newtonsoft.Json.JsonConvert.SerializeObject(mobile);
		var buffer = System.Text.Encoding.UTF8.GetBytes(myContent);
		var byteContent = new ByteArrayContent(buffer);
		byteContent.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");
		var response = await Client.PutAsync($"{url}Mobiles/activatereplacementcard?cardid={cardId}&replacementcardid={replacementCardId}", byteContent);

		return await GetResponse<MobileDTO>(response);
	}

	public async Task<int> GetMobileExtensionStartNumber(int companyId, bool startFromBegining)
	{
		// The bool is written into the path as "True" or "False", so a call with companyId 5 and
		// true requests `Mobiles/5/True/mobileextensionstartnumber`.
		var response = await Client.GetAsync($"{url}Mobiles/{companyId}/{startFromBegining}/mobileextensionstartnumber");

		var result = await GetResponse<int>(response);

		if (result.Success)
		{
			// Data is an int, so it needs no null handling here.
			return result.Data;
		}

		var error = result!.Errors is not null && result.Errors.Any() ? result.Errors.First().Message : $"Failed to get Mobile extension start number.{Environment.NewLine}{Environment.NewLine}StatusCode: {response.StatusCode}";
		throw new Exception(error);
	}

	/// <summary>
	/// Sends a starting extension number for the company and returns the int the server reports.
	/// </summary>
	public async Task<int> GetFirstFreeExtensionNumber(int companyId, int extensionNumber)
	{
		var response = await Client.GetAsync($"{url}Mobiles/{companyId}/{extensionNumber}/firstfreeextensionnumber");

		var result = await GetResponse<int>(response);

		if (result.Success)
		{
			return result.Data;
		}

		var error = result!.Errors is not null && result.Errors.Any() ? result.Errors.First().Message : $"Failed to get first free extension number.{Environment.NewLine}{Environment.NewLine}StatusCode: {response.StatusCode}";
		throw new Exception(error);
	}

	public async Task<MSISDNInfoDTO> GetMSISDNInfo(string msisdn)
	{
		// msisdn is concatenated into the path as given, without URL escaping.
		var response = await Client.GetAsync(url + "Mobiles/" + msisdn + "/msisdninfo");

		var result = await GetResponse<MSISDNInfoDTO>(response);
		// Success is not checked, so on failure this returns whatever Data holds, possibly null,
		// instead of throwing like the other getters.
		return result.Data!;
	}

	/// <summary>
	/// Only the list of mobile ids is sent as the JSON body. The company goes in the path, and the
	/// untyped GetResponse overload is used.
	/// </summary>
	public async Task<ResponseDTO> CreateSIPExtensions(int companyId, List<int> mobileIds)
	{
		var myContent = Newtonsoft.Json.JsonConvert.SerializeObject(mobileIds);
		var buffer = System.Text.Encoding.UTF8.GetBytes(myContent);
		var byteContent = new ByteArrayContent(buffer);
		byteContent.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");

		var response = await Client.PostAsync($"{url}Mobiles/{companyId}/createsipextensions", byteContent);

		return await GetResponse(response);
	}

	public async Task<List<ResponseDTO<MobileDTO>>> MoveMobile(int companyId, bool updateOperator, MoveMobileDTO moveMobileData)
	{
		var myContent = Newtonsoft.Json.JsonConvert.SerializeObject(moveMobileData);
		var buffer = System.Text.Encoding.UTF8.GetBytes(myContent);
		var byteContent = new ByteArrayContent(buffer);
		byteContent.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");

		var res = await Client.PutAsync($"{url}Mobiles/Move/{companyId}/{updateOperator}", byteContent);
		// The body is read straight as a list of per-mobile ResponseDTOs without passing through
		// GetResponse and without checking the status code. Each moved mobile can therefore carry
		// its own success or errors.
		return await res.Content.ReadFromJsonAsync<List<ResponseDTO<MobileDTO>>>();
	}

	/// <summary>
	/// Sent to the NetworkOperators route rather than Mobiles, with the whole mobile as the body.
	/// </summary>
	public async Task<ResponseDTO> PortMobile(int companyId, MobileDTO mobile)
	{
		var content = Newtonsoft.Json.JsonConvert.SerializeObject(mobile);
		var buffer = System.Text.Encoding.UTF8.GetBytes(content);
		var byteContent = new ByteArrayContent(buffer);
		byteContent.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");

		var response = await Client.PutAsync($"{url}NetworkOperators/{companyId}/Port", byteContent);

		return await GetResponse(response);
	}

	/// <summary>
	/// Same body shape as PortMobile but PUT to the company's NetworkOperators root.
	/// </summary>
	public async Task<ResponseDTO> UpdateNetworkOperator(int companyId, MobileDTO mobile)
	{
		var content = Newtonsoft.Json.JsonConvert.SerializeObject(mobile);
		var buffer = System.Text.Encoding.UTF8.GetBytes(content);
		var byteContent = new ByteArrayContent(buffer);
		byteContent.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");

		var response = await Client.PutAsync($"{url}NetworkOperators/{companyId}", byteContent);

		return await GetResponse(response);
	}

	public async Task<List<NumberSeriesAndReservedDTO>> GetNumberSeriesAndReserved(int companyId, NetworkOperator networkOperator)
	{
		// The operator goes into the path as its numeric value. The SimCards and NetworkOperators
		// lookups further down interpolate the enum directly, which writes its member name
		// instead.
		int no = (int)networkOperator;
		var response = await Client.GetAsync($"{url}Mobiles/{companyId}/{no}/findnumberseriesandreserved");

		var result = await GetResponse<List<NumberSeriesAndReservedDTO>>(response);

		if (result.Success)
		{
			var numberSeriesAndReserved = result!.Data!;
			return numberSeriesAndReserved;
		}

		var error = result!.Errors is not null && result.Errors.Any() ? result.Errors.First().Message : $"Failed to get NumberSeriesAndReserved.{Environment.NewLine}{Environment.NewLine}StatusCode: {response.StatusCode}";
		throw new Exception(error);
	}

	/// <summary>
	/// Virtual, like GetMobileHistory, so a subclass can replace how history is fetched.
	/// </summary>
	public virtual async Task<List<string>> GetMobileHistoryTableNames()
	{
		var response = await Client.GetAsync(url + "History/tablenames/mobile");

		var result = await GetResponse<List<string>>(response);

		if (result.Success)
		{
			var mobileHistoryTableNames = result!.Data!;
			return mobileHistoryTableNames;
		}

		var error = result!.Errors is not null && result.Errors.Any() ? result.Errors.First().Message : $"Failed to get mobile history data.{Environment.NewLine}{Environment.NewLine}StatusCode: {response.StatusCode}";
		throw new Exception(error);
	}

	public virtual async Task<List<DataHistoryDTO>> GetMobileHistory(string tableName, int mobileId)
	{
		// tableName is placed into the path unescaped, between the History segment and the mobile
		// id.
		var response = await Client.GetAsync($"{url}History/{tableName}/{mobileId}/mobile");

		var result = await GetResponse<List<DataHistoryDTO>>(response);

		if (result.Success)
		{
			var mobileDataHistory = result!.Data!;
			return mobileDataHistory;
		}

		var error = result!.Errors is not null && result.Errors.Any() ? result.Errors.First().Message : $"Failed to get mobile history data.{Environment.NewLine}{Environment.NewLine}StatusCode: {response.StatusCode}";
		throw new Exception(error);
	}

	/// <summary>
	/// HttpClient has no DeleteAsync overload that takes content, so a DELETE carrying the JSON
	/// list of mobiles is built by hand and sent with SendAsync.
	/// </summary>
	public async Task<ResponseDTO> DeleteMobiles(List<MobileDTO> mobiles)
	{
		var request = new HttpRequestMessage();
		var myContent = Newtonsoft.Json.JsonConvert.SerializeObject(mobiles);
		var data = new StringContent(myContent, System.Text.Encoding.UTF8, "application/json");
		data.Headers.Add("Content-Encoding", "gzip, deflate");
		request.Content = data;
		request.Method = HttpMethod.Delete;
		// new Uri(string) accepts only an absolute URI, so this call needs `url` to be absolute,
		// unlike the other calls that pass strings to Client.
		request.RequestUri = new Uri(url + "Mobiles");
		var response = await Client.SendAsync(request);

		return await GetResponse(response);
	}

	/// <summary>
	/// Requests the same endpoint as GetNewMobile. The two differ only in the nullable return type
	/// and in an error text that includes the company id.
	/// </summary>
	public async Task<MobileDTO?> GetMobileTemplate(int companyId, NetworkOperator networkOperator)
	{
		var response = await Client.GetAsync($"{url}Mobiles/{companyId}/new?networkOperator={(int)networkOperator}");

		var result = await GetResponse<MobileDTO>(response);

		if (result.Success)
		{
			var template = result!.Data!;
			return template;
		}

		var error = result!.Errors is not null && result.Errors.Any() ? result.Errors.First().Message : $"Failed to get Mobile template for Company,{companyId},.{Environment.NewLine}{Environment.NewLine}StatusCode: {response.StatusCode}";
		throw new Exception(error);
	}

	public async Task<List<OrderDTO>> GetOrders(int companyId)
	{
		var response = await Client.GetAsync($"{url}Mobiles/Orders/{companyId}");

		var result = await GetResponse<List<OrderDTO>>(response);

		if (result.Success)
		{
			var orders = result!.Data!;
			return orders;
		}

		var error = result!.Errors is not null && result.Errors.Any() ? result.Errors.First().Message : $"Failed to get orders for Company,{companyId},.{Environment.NewLine}{Environment.NewLine}StatusCode: {response.StatusCode}";
		throw new Exception(error);
	}

	/// <summary>
	/// The DTO is PUT to the company's AcceptExport route, and the server's list response is
	/// returned without unwrapping, so failures are reported through Success and Errors rather than
	/// an exception.
	/// </summary>
	public async Task<ResponseDTO<List<MobileDTO>>> AcceptExport(int companyId, AcceptExportDTO acceptExport)
	{
		var myContent = Newtonsoft.Json.JsonConvert.SerializeObject(acceptExport);
		var buffer = System.Text.Encoding.UTF8.GetBytes(myContent);
		var byteContent = new ByteArrayContent(buffer);
		byteContent.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");

		var response = await Client.PutAsync($"{url}NetworkOperators/{companyId}/AcceptExport", byteContent);
		var result = await GetResponse<List<MobileDTO>>(response);

		return result;
	}

	/// <summary>
	/// Mirrors AcceptExport, sending the RejectExport DTO to the matching route.
	/// </summary>
	public async Task<ResponseDTO<List<MobileDTO>>> RejectExport(int companyId, RejectExportDTO rejectExport)
	{
		var myContent = Newtonsoft.Json.JsonConvert.SerializeObject(rejectExport);
		var buffer = System.Text.Encoding.UTF8.GetBytes(myContent);
		var byteContent = new ByteArrayContent(buffer);
		byteContent.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");

		var response = await Client.PutAsync($"{url}NetworkOperators/{companyId}/RejectExport", byteContent);
		var result = await GetResponse<List<MobileDTO>>(response);

		return result;
	}

	public async Task<ResponseDTO<List<CompanySIMCardBackupDTO>>> GetReservedSimCards(NetworkOperator networkOperator)
	{
		// The enum is interpolated by name here, e.g. a member named X gives `ReservedSimCards/X`,
		// or its number if the value has no defined member.
		var response = await Client.GetAsync($"{url}SimCards/ReservedSimCards/{networkOperator}");

		var result = await GetResponse<List<CompanySIMCardBackupDTO>>(response);

		return result;
	}

	public async Task<ResponseDTO<List<PortingRejectDTO>>> GetRejectTypes(NetworkOperator network)
	{
		var response = await Client.GetAsync($"{url}NetworkOperators/RejectTypes/{network}");

		var result = await GetResponse<List<PortingRejectDTO>>(response);

		return result;
	}

	/// <summary>
	/// The company id in the route comes from mobile.Company, not from a separate argument.
	/// </summary>
	public async Task<ResponseDTO> CancelPorting(MobileDTO mobile)
	{
		var content = Newtonsoft.Json.JsonConvert.SerializeObject(mobile);
		var buffer = System.Text.Encoding.UTF8.GetBytes(content);
		var byteContent = new ByteArrayContent(buffer);
		byteContent.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");

		var response = await Client.PutAsync($"{url}NetworkOperators/{mobile.Company}/CancelPorting", byteContent);

		return await GetResponse(response);
	}

	/// <summary>
	/// POSTs the mobile to the company's internalporting route and returns the typed response as
	/// is.
	/// </summary>
	public async Task<ResponseDTO<MobileDTO>> CreateInternalPorting(MobileDTO mobile)
	{
		var myContent = Newtonsoft.Json.JsonConvert.SerializeObject(mobile);
		var buffer = System.Text.Encoding.UTF8.GetBytes(myContent);
		var byteContent = new ByteArrayContent(buffer);
		byteContent.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");

		var response = await Client.PostAsync($"{url}NetworkOperators/{mobile.Company}/internalporting", byteContent);
		var result = await GetResponse<MobileDTO>(response);

		return result;
	}

	/// <summary>
	/// Plain batch update. OnlyTask is false, so the statuses go to the general PortingStatuses
	/// route.
	/// </summary>
	public async Task<ResponseDTO<List<PortingStatusDTO>>> UpdatePortingStatuses(List<PortingStatusDTO> PortingStatuses)
	{
		return await UpdatePortingStatusesData(PortingStatuses, false);
	}

	public async Task<ResponseDTO<PortingStatusDTO>> PortingStatusGetNewTask(PortingStatusDTO PortingStatus)
	{
		//One second after, for task to work previous status have to be older
		PortingStatus.Updated = PortingStatus.Updated.AddSeconds(1);
		// The Updated value is changed on the caller's own object before sending, so the caller
		// sees the extra second, and each repeated call on the same object adds another.
		var result = await UpdatePortingStatusesData(new List<PortingStatusDTO> { PortingStatus }, true);

		var response = new ResponseDTO<PortingStatusDTO>
		{
			Success = result.Success,
			Errors = result.Errors,
			GroupedErrors = result.GroupedErrors,
			Data = result.Data?.First(m => m.Id == PortingStatus.Id)
		};

		return response;
	}

	protected virtual async Task<ResponseDTO<List<PortingStatusDTO>>> UpdatePortingStatusesData(List<PortingStatusDTO> PortingStatuses, bool OnlyTask)
	{
		var myContent = Newtonsoft.Json.JsonConvert.SerializeObject(PortingStatuses);
		var buffer = System.Text.Encoding.UTF8.GetBytes(myContent);
		var byteContent = new ByteArrayContent(buffer);
		byteContent.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");
		// Both branches are PUT. OnlyTask only switches the route to NewTask.
		var response = OnlyTask
			? await Client.PutAsync(url + "Mobiles/PortingStatuses/NewTask", byteContent)
			: await Client.PutAsync(url + "Mobiles/PortingStatuses", byteContent);

		return await GetResponse<List<PortingStatusDTO>>(response);
	}

	public async Task<ResponseDTO<MobileNetworkDetailDTO>> GetMobileNetworkDetails(int mobileId)
	{
		var response = await Client.GetAsync($"{url}NetworkOperators/{mobileId}/details");

		var result = await GetResponse<MobileNetworkDetailDTO>(response);

		return result;
	}

	/// <summary>
	/// The three lookups below return id-to-name maps from the server, keyed by operator name in
	/// the path.
	/// </summary>
	public async Task<ResponseDTO<Dictionary<int, string>>> GetHLRAPNs(NetworkOperator networkOperator)
	{
		var response = await Client.GetAsync($"{url}NetworkOperators/{networkOperator}/apn/hlr");

		var result = await GetResponse<Dictionary<int, string>>(response);

		return result;
	}

	public async Task<ResponseDTO<Dictionary<int, string>>> GetHSSAPNs(NetworkOperator networkOperator)
	{
		var response = await Client.GetAsync($"{url}NetworkOperators/{networkOperator}/apn/hss");

		var result = await GetResponse<Dictionary<int, string>>(response);

		return result;
	}

	public async Task<ResponseDTO<Dictionary<int, string>>> GetCamels(NetworkOperator networkOperator)
	{
		var response = await Client.GetAsync($"{url}NetworkOperators/{networkOperator}/camel");

		var result = await GetResponse<Dictionary<int, string>>(response);

		return result;
	}

	/// <summary>
	/// The originating and terminating profile ids go in the query string and the mobile in the
	/// body. The reply holds the refreshed network details.
	/// </summary>
	public async Task<ResponseDTO<MobileNetworkDetailDTO>> UpdateCamelProfiles(MobileDTO mobile, int originatingId, int terminatingId)
	{
		var content = Newtonsoft.Json.JsonConvert.SerializeObject(mobile);
		var buffer = System.Text.Encoding.UTF8.GetBytes(content);
		var byteContent = new ByteArrayContent(buffer);
		byteContent.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");

		var response = await Client.PutAsync($"{url}NetworkOperators/UpdateCamelProfiles?originatingId={originatingId}&terminatingId={terminatingId}", byteContent);

		return await GetResponse<MobileNetworkDetailDTO>(response);
	}

	/// <summary>
	/// Same pattern as UpdateCamelProfiles, with the HSS and HLR ids in the query string.
	/// </summary>
	public async Task<ResponseDTO<MobileNetworkDetailDTO>> UpdateAPNProfiles(MobileDTO mobile, int hssId, int hlrId)
	{
		var content = Newtonsoft.Json.JsonConvert.SerializeObject(mobile);
		var buffer = System.Text.Encoding.UTF8.GetBytes(content);
		var byteContent = new ByteArrayContent(buffer);
		byteContent.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");

		var response = await Client.PutAsync($"{url}NetworkOperators/UpdateAPNProfiles?hssId={hssId}&hlrId={hlrId}", byteContent);

		return await GetResponse<MobileNetworkDetailDTO>(response);
	}

	public async Task<ResponseDTO<MobileFileUpdatedResultDTO>> UpdateMobilesFile(int companyId, string filePath)
	{
		var endpoint = $"{url}MobileFiles/{companyId}/UpdateMobiles";

		// Uploads the file as multipart form data under the field name "file", keeping its file
		// name.
		var content = new MultipartFormDataContent();

		// `using var` keeps the file open until the method returns, after PostAsync has finished
		// reading it. Disposing it before the send would leave nothing to upload. A missing path
		// throws from File.OpenRead before any request is made.
		using var stream = File.OpenRead(filePath);
		content.Add(new StreamContent(stream), "file", Path.GetFileName(filePath));

		var result = await Client.PostAsync(endpoint, content);

		return await GetResponse<MobileFileUpdatedResultDTO>(result);

	}

	public async Task<ResponseDTO<MemoryStream>> GetMobileFileTemplate(int companyId, FileType fileType)
	{
		var requestUri = $"{url}MobileFiles/{companyId}/GetTemplate?fileType={(int)fileType}";
		var response = await Client.GetAsync(requestUri);

		// On a failure status the body is expected to be a JSON ResponseDTO describing the error,
		// and it is returned as is.
		if (!response.IsSuccessStatusCode)
		{
			return await response.Content.ReadFromJsonAsync<ResponseDTO<MemoryStream>>();
		}

		// On success the raw bytes are buffered in memory, and Position is reset to 0 so the
		// caller reads from the start. The caller owns the returned stream.
		var stream = new MemoryStream();
		await response.Content.CopyToAsync(stream);
		stream.Position = 0;
		return new ResponseDTO<MemoryStream>(stream);
	}

	public async Task<ResponseDTO<bool>> DeactivateSmartwatch(int mobileId)
	{
		// The removal is requested with GET, and the server's bool result is returned inside the
		// ResponseDTO.
		var response = await Client.GetAsync($"{url}Smartwatch/Remove/{mobileId}");

		return await GetResponse<bool>(response);
	}

	/// <summary>
	/// Returns every porting status the server holds for this company and mobile, without
	/// unwrapping.
	/// </summary>
	public async Task<ResponseDTO<List<PortingStatusDTO>>> GetPortingStatuses(int companyId, int mobileId)
	{
		var uri = $"{url}Mobiles/PortingStatus/{companyId}/{mobileId}";
		var response = await Client.GetAsync(uri);

		return await GetResponse<List<PortingStatusDTO>>(response);
	}
}
