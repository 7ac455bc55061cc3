/*
 * Reads ResponseDTO envelopes from HTTP responses as JSON with case-insensitive property names.
 * The throwing methods check the status first and pass the envelope to EnsureNoErrors, which
 * raises one exception joining every error message. The WithoutExceptions variants return the
 * envelope as it is, so the caller checks Success and Errors. The two DTO variants can be called
 * as extension methods; they turn 401 and 403 into an error envelope and an empty or 204 response
 * into a successful one without reading the body.
 */
using CommonDTO;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Threading.Tasks;

namespace ApiClients;

public static class HelperMethods
{
    /// <summary>
    /// Shared by every read here so that camelCase JSON from the services still binds to the
    /// PascalCase DTO properties.
    /// </summary>
    private static JsonSerializerOptions options = new() { PropertyNameCaseInsensitive = true };

    public static async Task<T> ProcessResponse<T>(HttpResponseMessage response)
    {
        // A non-success status throws HttpRequestException here, before the body is read.
        response.EnsureSuccessStatusCode();
        ResponseDTO<T> result = await response.Content.ReadFromJsonAsync<ResponseDTO<T>>(options);

        if (result == null)
        {
            response.EnsureSuccessStatusCode();
        }

        EnsureNoErrors(result);

        return result.Data;
    }

    public static async Task<ResponseDTO> ProcessResponse(HttpResponseMessage response)
    {
        response.EnsureSuccessStatusCode();
        ResponseDTO result = await response.Content.ReadFromJsonAsync<ResponseDTO>(options);

        if (result == null)
        {
            response.EnsureSuccessStatusCode();
        }

        EnsureNoErrors(result);

        return result;
    }

    public static async Task<ResponseDTO> ProcessResponseWithoutExceptions(HttpResponseMessage response)
    {
        // The status is not checked first, so an error response whose body is an envelope is
        // returned, not thrown; only a body of JSON null reaches the status check below.
        ResponseDTO result = await response.Content.ReadFromJsonAsync<ResponseDTO>(options);

        if (result == null)
        {
            response.EnsureSuccessStatusCode();
        }

        return result;
    }

    public static async Task<ResponseDTO<T>> ProcessResponseDTOWithoutExceptions<T>(this HttpResponseMessage response)
    {
        // Access failures come back as an envelope whose error code is the status code (401 or
        // 403), instead of as an exception.
        if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
        {
            return new ResponseDTO<T>(new ErrorDTO((int)response.StatusCode, "No access"));
        }

        // A 204 or a declared zero-length body has nothing to parse, so a successful envelope with
        // default Data is returned.
        if (response.StatusCode == HttpStatusCode.NoContent || response.Content.Headers.ContentLength == 0)
            return new ResponseDTO<T>() { Success = true };

        ResponseDTO<T> result = await response.Content.ReadFromJsonAsync<ResponseDTO<T>>(options);

        if (result == null)
        {
            response.EnsureSuccessStatusCode();
        }

        return result;
    }

    public static async Task<ResponseDTO<T>> ProcessResponseDTO<T>(this HttpResponseMessage response)
    {
        if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
        {
            return new ResponseDTO<T>(new ErrorDTO((int)response.StatusCode, "No access"));
        }

        if (response.StatusCode == HttpStatusCode.NoContent || response.Content.Headers.ContentLength == 0)
            return new ResponseDTO<T>() { Success = true };

        ResponseDTO<T> result = await response.Content.ReadFromJsonAsync<ResponseDTO<T>>(options);

        if (result == null)
        {
            response.EnsureSuccessStatusCode();
        }

        // Unlike the WithoutExceptions twin, this turns an envelope with Success false and errors
        // into an exception.
        EnsureNoErrors(result);

        return result;
    }

    /// <summary>
    /// Works like ProcessResponse&lt;T&gt; but reads a paged envelope and returns its Data together
    /// with TotalPages as a tuple.
    /// </summary>
    public static async Task<(T Data, int TotalPages)> ProcessPagedResponse<T>(HttpResponseMessage response)
    {
        response.EnsureSuccessStatusCode();
        PagedResponseDTO<T> result = await response.Content.ReadFromJsonAsync<PagedResponseDTO<T>>(options);

        if (result == null)
        {
            response.EnsureSuccessStatusCode();
        }

        EnsureNoErrors(result);

        return (result.Data, result.TotalPages);
    }

    private static void EnsureNoErrors(ResponseDTO result)
    {
        // Throws only when Success is false and at least one error collection exists; a failed
        // envelope with neither goes back to the caller unchanged.
        if (!result.Success && (result.Errors != null || result.GroupedErrors != null))
        {
            string errorMessage = "";

            if (result.Errors != null)
            {
                foreach (ErrorDTO errorDto in result.Errors)
                {
                    errorMessage += errorDto.Message + System.Environment.NewLine;
                }
            }

            if (result.GroupedErrors != null)
            {
                // Each group becomes one line, "Key: m1, m2"; a null list gives "Key: " and a null
                // error or message adds an empty item.
                foreach (KeyValuePair<string, List<ErrorDTO>> errorDtoPair in result.GroupedErrors)
                {
                    string groupMessages = string.Join(", ", errorDtoPair.Value?.Select(e => e?.Message) ?? Enumerable.Empty<string>());
                    errorMessage += $"{errorDtoPair.Key}: {groupMessages}{System.Environment.NewLine}";
                }
            }

            // Example: Errors A and B plus group Name with x and y give "A", "B" and "Name: x, y"
            // on three lines; Trim removes the final newline.
            errorMessage = errorMessage.Trim();

            throw new System.Exception(errorMessage);
        }
    }
}
