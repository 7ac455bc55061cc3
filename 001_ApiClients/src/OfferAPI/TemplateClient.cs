/*
 * Talks to the gateway's offers template endpoints for one operator. It lists and fetches template
 * metadata, downloads a template file, uploads new or replacement templates as multipart form
 * data, renders a preview and deletes. Metadata and mutation calls follow one pattern: 401 or 403
 * becomes a local ErrorDTO, and anything else is read as a JSON ResponseDTO. The two binary calls
 * differ: a success body is raw bytes wrapped in a MemoryStream, while a non-success body is read
 * as a JSON error envelope whose Errors are copied into the result.
 */
using System.Net;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using ApiClients.OfferAPI.Interfaces;
using CommonDTO;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using OfferSystem.Contracts.DTOs;

namespace ApiClients.OfferAPI;

public class TemplateClient : ITemplateClient
{
    private readonly HttpClient client;
    private readonly string baseUrl;

    public TemplateClient(HttpClient client, IConfiguration configuration)
    {
        this.client = client;
        baseUrl = configuration["ipofficeGatewayUrl"] + "/offers";
    }

    public async Task<ResponseDTO<List<TemplateDTO>>> GetTemplates(int wlOperatorId)
    {
        HttpResponseMessage response = await client.GetAsync($"{baseUrl}/v1/templates/{wlOperatorId}");

        if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
            return new ResponseDTO<List<TemplateDTO>>(
                new ErrorDTO((int) response.StatusCode, "No access to templates endpoint"));

        return await response.Content
            .ReadFromJsonAsync<ResponseDTO<List<TemplateDTO>>>();
    }

    public async Task<ResponseDTO<TemplateDTO>> GetTemplate(int wlOperatorId, int templateId)
    {
        HttpResponseMessage response =
            await client.GetAsync($"{baseUrl}/v1/templates/{wlOperatorId}/{templateId}");

        if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
            return new ResponseDTO<TemplateDTO>(
                new ErrorDTO((int) response.StatusCode, "No access to templates endpoint"));

        return await response.Content
            .ReadFromJsonAsync<ResponseDTO<TemplateDTO>>();
    }

    /// <summary>
    /// Returns the file content itself rather than a DTO, so the status code decides how the body
    /// is parsed.
    /// </summary>
    public async Task<ResponseDTO<MemoryStream>> DownloadTemplate(int wlOperatorId, int templateId)
    {
        HttpResponseMessage response =
            await client.GetAsync($"{baseUrl}/v1/templates/{wlOperatorId}/{templateId}/Download");

        if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
            return new ResponseDTO<MemoryStream>(
                new ErrorDTO((int) response.StatusCode, "No access to download templates endpoint"));

        // This check comes before reading bytes because an error body is JSON, not the file. For
        // example, a 404 with an error envelope yields a ResponseDTO<MemoryStream> built from that
        // envelope's Errors.
        if (!response.IsSuccessStatusCode)
        {
            ResponseDTO result = await response.Content
                .ReadFromJsonAsync<ResponseDTO>();

            return new ResponseDTO<MemoryStream>(result.Errors);
        }
        
        // The whole body is buffered. A MemoryStream built over the array starts at position 0, so
        // callers can read it without rewinding, and it cannot grow.
        byte[] data = await response.Content.ReadAsByteArrayAsync();
        return new ResponseDTO<MemoryStream>(new MemoryStream(data));
    }

    public async Task<ResponseDTO<TemplateDTO>> CreateTemplate(int wlOperatorId, TemplateUploadDTO upload, IFormFile file)
    {
        // The upload is copied fully into memory so its bytes can back a ByteArrayContent, which
        // means a large file costs its full size in memory here.
        using var stream = new MemoryStream();
        file.OpenReadStream().CopyTo(stream);
        byte[] bytes = stream.ToArray();

        var byteContent = new ByteArrayContent(bytes);
        // The part keeps the client-supplied media type. MediaTypeHeaderValue.Parse throws
        // FormatException if ContentType is not a valid media type, before any request is sent.
        byteContent.Headers.ContentType = MediaTypeHeaderValue.Parse(file.ContentType);

        // Each metadata field is sent as a text part named after the property, so the server can
        // bind them by name. Booleans become "True" or "False" and numbers take their ToString
        // form. The file part is named "file" and carries the original file name.
        var content = new MultipartFormDataContent
        {
            { new StringContent(upload.TemplateTypeId.ToString()), "TemplateTypeId" },
            { new StringContent(upload.Name.ToString()), "Name" },
            { new StringContent(upload.Description.ToString()), "Description" },
            { new StringContent(upload.IsDefault.ToString()), "IsDefault" },
            { new StringContent(upload.LockTemplate.ToString()), "LockTemplate" },
            { new StringContent(upload.TombStone.ToString()), "TombStone" },
            { new StringContent(upload.MaxPageAmount.ToString()), "MaxPageAmount" },
            { byteContent, "file", file.FileName }
        };

        // A POST to the operator path creates a new template. UpdateTemplate sends the same form
        // with PUT to a path that also holds the template id.
        HttpResponseMessage response = await client.PostAsync($"{baseUrl}/v1/templates/{wlOperatorId}", content);

        if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
            return new ResponseDTO<TemplateDTO>(
                new ErrorDTO((int) response.StatusCode, "No access to create templates endpoint"));

        return await response.Content
            .ReadFromJsonAsync<ResponseDTO<TemplateDTO>>();
    }

    public async Task<ResponseDTO<TemplateDTO>> UpdateTemplate(int wlOperatorId, int templateId, TemplateUploadDTO upload, IFormFile file)
    {
        // Uses the same buffering and form layout as CreateTemplate. A change to the field names
        // must be made in both methods, since create and update send identical forms.
        using var stream = new MemoryStream();
        file.OpenReadStream().CopyTo(stream);
        byte[] bytes = stream.ToArray();

        var byteContent = new ByteArrayContent(bytes);
        byteContent.Headers.ContentType = MediaTypeHeaderValue.Parse(file.ContentType);

        var content = new MultipartFormDataContent
        {
            { new StringContent(upload.TemplateTypeId.ToString()), "TemplateTypeId" },
            { new StringContent(upload.Name.ToString()), "Name" },
            { new StringContent(upload.Description.ToString()), "Description" },
            { new StringContent(upload.IsDefault.ToString()), "IsDefault" },
            { new StringContent(upload.LockTemplate.ToString()), "LockTemplate" },
            { new StringContent(upload.TombStone.ToString()), "TombStone" },
            { new StringContent(upload.MaxPageAmount.ToString()), "MaxPageAmount" },
            { byteContent, "file", file.FileName }
        };

        HttpResponseMessage response =
            await client.PutAsync($"{baseUrl}/v1/templates/{wlOperatorId}/{templateId}", content);

        if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
            return new ResponseDTO<TemplateDTO>(
                new ErrorDTO((int) response.StatusCode, "No access to update templates endpoint"));

        return await response.Content
            .ReadFromJsonAsync<ResponseDTO<TemplateDTO>>();
    }

    public async Task<ResponseDTO<MemoryStream>> CreateTemplatePreview(int wlOperatorId, int templateId, TemplatePreviewDTO dto)
    {
        HttpResponseMessage response =
            await client.PostAsJsonAsync($"{baseUrl}/v1/templates/{wlOperatorId}/{templateId}/Preview", dto);

        if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
            return new ResponseDTO<MemoryStream>(
                new ErrorDTO((int) response.StatusCode, "No access to create preview templates endpoint"));

        if (!response.IsSuccessStatusCode)
        {
            ResponseDTO result = await response.Content
                .ReadFromJsonAsync<ResponseDTO>();

            return new ResponseDTO<MemoryStream>(result.Errors);
        }
        
        byte[] data = await response.Content.ReadAsByteArrayAsync();
        return new ResponseDTO<MemoryStream>(new MemoryStream(data));
    }

    public async Task<ResponseDTO> DeleteTemplate(int wlOperatorId, int templateId)
    {
        // The path holds both ids, e.g. operator 5 and template 9 give .../templates/5/9. The
        // result is the untyped ResponseDTO.
        HttpResponseMessage response = await client.DeleteAsync($"{baseUrl}/v1/templates/{wlOperatorId}/{templateId}");

        if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
            return new ResponseDTO(
                new ErrorDTO((int) response.StatusCode, "No access to delete templates endpoint"));

        return await response.Content
            .ReadFromJsonAsync<ResponseDTO>();
    }
}
