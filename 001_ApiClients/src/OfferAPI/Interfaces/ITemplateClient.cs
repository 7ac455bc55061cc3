/*
 * Declares asynchronous template operations per wlOperatorId: listing, reading, downloading,
 * uploading, previewing and deleting. Create and update take metadata as TemplateUploadDTO plus
 * the raw ASP.NET Core IFormFile, which ties callers to Microsoft.AspNetCore.Http.
 */
using CommonDTO;
using Microsoft.AspNetCore.Http;
using OfferSystem.Contracts.DTOs;

namespace ApiClients.OfferAPI.Interfaces;

public interface ITemplateClient
{
    Task<ResponseDTO<List<TemplateDTO>>> GetTemplates(int wlOperatorId);
    Task<ResponseDTO<TemplateDTO>> GetTemplate(int wlOperatorId, int templateId);
    Task<ResponseDTO<MemoryStream>> DownloadTemplate(int wlOperatorId, int templateId);

    Task<ResponseDTO<TemplateDTO>> CreateTemplate(int wlOperatorId, TemplateUploadDTO upload, IFormFile file);
    Task<ResponseDTO<TemplateDTO>> UpdateTemplate(int wlOperatorId, int templateId, TemplateUploadDTO upload, IFormFile file);
    /// <summary>
    /// The preview takes TemplatePreviewDTO input and returns a MemoryStream rather than a
    /// TemplateDTO.
    /// </summary>
    Task<ResponseDTO<MemoryStream>> CreateTemplatePreview(int wlOperatorId, int templateId, TemplatePreviewDTO dto);
    Task<ResponseDTO> DeleteTemplate(int wlOperatorId, int templateId);
}
