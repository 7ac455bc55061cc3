/*
 * Adapts the template product group API client to the presentation layer. Each method awaits the
 * client with the given wlOperatorId. On failure it returns a new ResponseDTO carrying only the
 * client's errors; on success it maps the returned data into TemplateProductGroup objects with
 * AutoMapper. Create and update first map the presentation object to TemplateProductGroupDTO, so
 * AutoMapper needs maps in both directions, while delete hands back the client's response
 * unchanged.
 */
using ApiClients.OfferAPI.Interfaces;
using AutoMapper;
using CommonDTO;
using OfferSystem.Interfaces.Services;
using OfferSystem.Presentations;
using OfferSystem.Contracts.DTOs;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace OfferSystem.Services;

public class TemplateProductGroupService : ITemplateProductGroupService
{
    private readonly ITemplateProductGroupClient client;
    private readonly IMapper mapper;

    public TemplateProductGroupService(
        ITemplateProductGroupClient client,
        IMapper mapper)
    {
        this.client = client;
        this.mapper = mapper;
    }

    public async Task<ResponseDTO<List<TemplateProductGroup>>> GetTemplateProductGroups(int wlOperatorId)
    {
        var response = await client.GetTemplateProductGroups(wlOperatorId);

        // Errors pass through, and response.Data is not mapped on failure.
        if (!response.Success)
        {
            return new ResponseDTO<List<TemplateProductGroup>>(response.Errors);
        }

        // AutoMapper converts the whole list in one call: a list of three DTOs becomes three
        // TemplateProductGroup items in the same order.
        return new ResponseDTO<List<TemplateProductGroup>>
        (
            this.mapper.Map<List<TemplateProductGroup>>(response.Data)
        );
    }

    /// <summary>
    /// Same flow as the operator-wide overload, but templateId is passed so the client returns the
    /// groups of that template.
    /// </summary>
    public async Task<ResponseDTO<List<TemplateProductGroup>>> GetTemplateProductGroups(
        int wlOperatorId,
        int templateId)
    {
        var response = await client.GetTemplateProductGroups(wlOperatorId, templateId);

        if (!response.Success)
        {
            return new ResponseDTO<List<TemplateProductGroup>>(response.Errors);
        }

        return new ResponseDTO<List<TemplateProductGroup>>
        (
            this.mapper.Map<List<TemplateProductGroup>>(response.Data)
        );
    }

    public async Task<ResponseDTO<TemplateProductGroup>> CreateTemplateProductGroup(
        int wlOperatorId,
        TemplateProductGroup group)
    {
        // The presentation object is mapped to TemplateProductGroupDTO before the await. On
        // success the caller receives an object built from the API's reply, not the one it passed
        // in.
        var response = await client.CreateTemplateProductGroup(
            wlOperatorId,
            this.mapper.Map<TemplateProductGroupDTO>(group));

        if (!response.Success)
        {
            return new ResponseDTO<TemplateProductGroup>(response.Errors);
        }

        return new ResponseDTO<TemplateProductGroup>
        (
            this.mapper.Map<TemplateProductGroup>(response.Data)
        );
    }

    public async Task<ResponseDTO<TemplateProductGroup>> UpdateTemplateProductGroup(
        int wlOperatorId,
        TemplateProductGroup group)
    {
        var response = await client.UpdateTemplateProductGroup(
            wlOperatorId,
            this.mapper.Map<TemplateProductGroupDTO>(group));

        if (!response.Success)
        {
            return new ResponseDTO<TemplateProductGroup>(response.Errors);
        }

        return new ResponseDTO<TemplateProductGroup>
        (
            this.mapper.Map<TemplateProductGroup>(response.Data)
        );
    }

    /// <summary>
    /// No mapping is done: the client's ResponseDTO, success or errors, is returned as is.
    /// </summary>
    public async Task<ResponseDTO> DeleteTemplateProductGroup(
        int wlOperatorId,
        int id)
    {
        var response = await client.DeleteTemplateProductGroup(
            wlOperatorId,
            id);

        return response;
    }
}
