/*
 * Connects template handling to the template API client. Reads and writes follow one pattern:
 * await the client, return a ResponseDTO with only the errors when it fails, and otherwise map the
 * API data to Template with AutoMapper. Create and update build a TemplateUploadDTO by hand from
 * the Template and send it with the uploaded file. Download, preview and delete return the
 * client's response unchanged, streams included.
 */
using ApiClients.OfferAPI.Interfaces;
using AutoMapper;
using CommonDTO;
using Microsoft.AspNetCore.Http;
using OfferSystem.Contracts.DTOs;
using OfferSystem.Interfaces.Services;
using OfferSystem.Presentations;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace OfferSystem.Services;

public class TemplateService : ITemplateService
{
    private readonly ITemplateClient client;
    private readonly IMapper mapper;

    public TemplateService(
        ITemplateClient client,
        IMapper mapper)
    {
        this.client = client;
        this.mapper = mapper;
    }

    public async Task<ResponseDTO<List<Template>>> GetTemplates(int wlOperatorId)
    {
        var response = await client.GetTemplates(wlOperatorId);

        if (!response.Success)
        {
            return new ResponseDTO<List<Template>>(response.Errors);
        }

        return new ResponseDTO<List<Template>>
        (
            this.mapper.Map<List<Template>>(response.Data)
        );
    }

    public async Task<ResponseDTO<Template>> GetTemplate(int wlOperatorId, int templateId)
    {
        var response = await client.GetTemplate(wlOperatorId, templateId);

        if (!response.Success)
        {
            return new ResponseDTO<Template>(response.Errors);
        }

        return new ResponseDTO<Template>
        (
            this.mapper.Map<Template>(response.Data)
        );
    }

    /// <summary>
    /// This service neither reads nor disposes the stream; the caller receives it as the client
    /// returned it.
    /// </summary>
    public async Task<ResponseDTO<MemoryStream>> DownloadTemplate(int wlOperatorId, int templateId)
    {
        var response = await client.DownloadTemplate(wlOperatorId, templateId);

        return response;
    }

    public async Task<ResponseDTO<Template>> CreateTemplate(int wlOperatorId,
        Template upload,
        IFormFile file)
    {
        // Copies the upload fields one by one instead of using the mapper. The Template's
        // TomeStone feeds the DTO's TombStone, and no Id is set on the DTO.
        var dto = new TemplateUploadDTO
        {
            Name = upload.Name,
            TemplateTypeId = upload.TemplateTypeId,
            Description = upload.Description,
            IsDefault = upload.IsDefault,
            LockTemplate = upload.LockTemplate,
            TombStone = upload.TomeStone,
            MaxPageAmount = upload.MaxPageAmount,
        };

        // The uploaded file is forwarded as is alongside the DTO.
        var response = await client.CreateTemplate(wlOperatorId, dto, file);

        if (!response.Success)
        {
            return new ResponseDTO<Template>(response.Errors);
        }

        // On success, returns the API's template mapped back, not the upload object passed in.
        return new ResponseDTO<Template>
        (
            this.mapper.Map<Template>(response.Data)
        );
    }

    public async Task<ResponseDTO<Template>> UpdateTemplate(
        int wlOperatorId,
        int templateId,
        Template upload,
        IFormFile file)
    {
        // Same field copy as CreateTemplate, with the template to change identified by templateId,
        // which is passed separately rather than in the DTO. A field added to TemplateUploadDTO
        // must be copied in both places.
        var dto = new TemplateUploadDTO
        {
            Name = upload.Name,
            TemplateTypeId = upload.TemplateTypeId,
            Description = upload.Description,
            IsDefault = upload.IsDefault,
            LockTemplate = upload.LockTemplate,
            TombStone = upload.TomeStone,
            MaxPageAmount = upload.MaxPageAmount
        };

        var response = await client.UpdateTemplate(
            wlOperatorId,
            templateId,
            dto, file);

        if (!response.Success)
        {
            return new ResponseDTO<Template>(response.Errors);
        }

        return new ResponseDTO<Template>
        (
            this.mapper.Map<Template>(response.Data)
        );
    }

    /// <summary>
    /// Forwards TemplatePreviewDTO unmapped; the preview stream comes straight from the client.
    /// </summary>
    public async Task<ResponseDTO<MemoryStream>> CreateTemplatePreview(
        int wlOperatorId,
        int templateId,
        TemplatePreviewDTO dto)
    {
        var response = await client.CreateTemplatePreview(wlOperatorId,
            templateId,
            dto);

        return response;
    }

    /// <summary>
    /// Returns the client's result as is, errors included.
    /// </summary>
    public async Task<ResponseDTO> DeleteTemplate(int wlOperatorId, int templateId)
    {
        var response = await client.DeleteTemplate(wlOperatorId, templateId);

        return response;
    }    
}
