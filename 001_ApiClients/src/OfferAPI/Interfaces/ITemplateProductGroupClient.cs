/*
 * Declares asynchronous CRUD for TemplateProductGroupDTO per wlOperatorId, with a
 * GetTemplateProductGroups overload that also takes templateId; create and update carry the group
 * in the DTO, while delete uses its id.
 */
using CommonDTO;
using OfferSystem.Contracts.DTOs;

namespace ApiClients.OfferAPI.Interfaces;

public interface ITemplateProductGroupClient
{
    Task<ResponseDTO<List<TemplateProductGroupDTO>>> GetTemplateProductGroups(int wlOperatorId);
    Task<ResponseDTO<List<TemplateProductGroupDTO>>> GetTemplateProductGroups(int wlOperatorId, int templateId);

    Task<ResponseDTO<TemplateProductGroupDTO>> CreateTemplateProductGroup(int wlOperatorId, TemplateProductGroupDTO dto);
    Task<ResponseDTO<TemplateProductGroupDTO>> UpdateTemplateProductGroup(int wlOperatorId, TemplateProductGroupDTO dto);
    Task<ResponseDTO> DeleteTemplateProductGroup(int wlOperatorId, int id);
}
