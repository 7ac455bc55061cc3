/*
 * Declares reading, creating, updating and deleting of template product groups, each scoped by
 * wlOperatorId and answered with a ResponseDTO; TemplateProductGroupService implements it over an
 * API client.
 */
using CommonDTO;
using OfferSystem.Presentations;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace OfferSystem.Interfaces.Services;

public interface ITemplateProductGroupService
{
    Task<ResponseDTO<List<TemplateProductGroup>>> GetTemplateProductGroups(int wlOperatorId);

    /// <summary>
    /// Overload that narrows the list to the groups of the template given by templateId.
    /// </summary>
    Task<ResponseDTO<List<TemplateProductGroup>>> GetTemplateProductGroups(int wlOperatorId, int templateId);

    Task<ResponseDTO<TemplateProductGroup>> CreateTemplateProductGroup(int wlOperatorId,
        TemplateProductGroup group);

    Task<ResponseDTO<TemplateProductGroup>> UpdateTemplateProductGroup(int wlOperatorId,
        TemplateProductGroup group);

    Task<ResponseDTO> DeleteTemplateProductGroup(int wlOperatorId, int id);
}
