/*
 * Declares asynchronous CRUD for TemplateTypeDTO in which every method takes wlOperatorId; single
 * reads and deletes add the type id, and create and update pass the DTO beside it.
 */
using CommonDTO;
using OfferSystem.Contracts.DTOs;

namespace ApiClients.OfferAPI.Interfaces;

public interface ITemplateTypeClient
{
    Task<ResponseDTO<List<TemplateTypeDTO>>> GetTemplateTypes(int wlOperatorId);
    Task<ResponseDTO<TemplateTypeDTO>> GetTemplateType(int wlOperatorId, int id);

    Task<ResponseDTO<TemplateTypeDTO>> CreateTemplateType(int wlOperatorId, TemplateTypeDTO templateType);
    Task<ResponseDTO<TemplateTypeDTO>> UpdateTemplateType(int wlOperatorId, TemplateTypeDTO templateType);
    Task<ResponseDTO> DeleteTemplateType(int wlOperatorId, int id);
}
