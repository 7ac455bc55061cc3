/*
 * Declares listing, fetching, creating, updating and deleting template types for a wlOperatorId,
 * each answered with a ResponseDTO; TemplateTypeService implements it by mapping to and from API
 * DTOs.
 */
using CommonDTO;
using OfferSystem.Presentations;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace OfferSystem.Interfaces.Services;

public interface ITemplateTypeService
{
    Task<ResponseDTO<List<TemplateType>>> GetTemplateTypes(int wlOperatorId);
    Task<ResponseDTO<TemplateType>> GetTemplateType(int wlOperatorId, int id);
    Task<ResponseDTO<TemplateType>> CreateTemplateType(int wlOperatorId, TemplateType templateType);
    Task<ResponseDTO<TemplateType>> UpdateTemplateType(int wlOperatorId, TemplateType templateType);
    Task<ResponseDTO> DeleteTemplateType(int wlOperatorId, int id);
}
