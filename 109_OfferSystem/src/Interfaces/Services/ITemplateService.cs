/*
 * Declares template operations scoped by wlOperatorId: listing, fetching, downloading the stored
 * file, creating or updating a template together with an uploaded file, rendering a preview, and
 * deleting; TemplateService forwards these to an API client.
 */
using CommonDTO;
using Microsoft.AspNetCore.Http;
using OfferSystem.Contracts.DTOs;
using OfferSystem.Presentations;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace OfferSystem.Interfaces.Services;

public interface ITemplateService
{
    Task<ResponseDTO<List<Template>>> GetTemplates(int wlOperatorId);
    Task<ResponseDTO<Template>> GetTemplate(int wlOperatorId, int templateId);
    Task<ResponseDTO<MemoryStream>> DownloadTemplate(int wlOperatorId, int templateId);
    Task<ResponseDTO<Template>> CreateTemplate(int wlOperatorId, Template upload, IFormFile file);
        
    /// <summary>
    /// templateId names the template to change, while the Template carries the new field values.
    /// </summary>
    Task<ResponseDTO<Template>> UpdateTemplate(
        int wlOperatorId,
        int templateId,
        Template upload,
        IFormFile file);
         
    /// <summary>
    /// Returns the preview as a MemoryStream for the template given by templateId.
    /// </summary>
    Task<ResponseDTO<MemoryStream>> CreateTemplatePreview(
        int wlOperatorId,
        int templateId,
        TemplatePreviewDTO dto);

    Task<ResponseDTO> DeleteTemplate(int wlOperatorId, int templateId);
}
