/*
 * Exposes template type operations to the presentation layer through the template type API client.
 * Reads, create and update await the client and return only the errors when it reports failure;
 * otherwise they map the data into TemplateType with AutoMapper. Create and update also map the
 * incoming TemplateType to TemplateTypeDTO before the call. Delete returns the client's response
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

public class TemplateTypeService : ITemplateTypeService
{
    private readonly ITemplateTypeClient client;
    private readonly IMapper mapper;

    public TemplateTypeService(
        ITemplateTypeClient client,
        IMapper mapper)
    {
        this.client = client;
        this.mapper = mapper;
    }

    public async Task<ResponseDTO<List<TemplateType>>> GetTemplateTypes(int wlOperatorId)
    {
        var response = await client.GetTemplateTypes(wlOperatorId);

        // On failure nothing is mapped; the caller gets the client's errors in a fresh ResponseDTO
        // of the list type.
        if (!response.Success)
        {
            return new ResponseDTO<List<TemplateType>>(response.Errors);
        }

        return new ResponseDTO<List<TemplateType>>
        (
            this.mapper.Map<List<TemplateType>>(response.Data)
        );
    }

    public async Task<ResponseDTO<TemplateType>> GetTemplateType(int wlOperatorId, int id)
    {
        // id selects one template type within the operator given by wlOperatorId.
        var response = await client.GetTemplateType(
            wlOperatorId,
            id);

        if (!response.Success)
        {
            return new ResponseDTO<TemplateType>(response.Errors);
        }

        return new ResponseDTO<TemplateType>
        (
            this.mapper.Map<TemplateType>(response.Data)
        );
    }

    public async Task<ResponseDTO<TemplateType>> CreateTemplateType(
        int wlOperatorId,
        TemplateType templateType)
    {
        // Mapping happens before the request, so a missing TemplateType-to-TemplateTypeDTO map in
        // AutoMapper fails here without reaching the client.
        var response = await client.CreateTemplateType(
            wlOperatorId,
            this.mapper.Map<TemplateTypeDTO>(templateType));

        if (!response.Success)
        {
            return new ResponseDTO<TemplateType>(response.Errors);
        }

        return new ResponseDTO<TemplateType>
        (
            this.mapper.Map<TemplateType>(response.Data)
        );
    }

    public async Task<ResponseDTO<TemplateType>> UpdateTemplateType(
        int wlOperatorId,
        TemplateType templateType)
    {
        // No separate id is passed; the client receives only the mapped TemplateTypeDTO.
        var response = await client.UpdateTemplateType(
            wlOperatorId,
            this.mapper.Map<TemplateTypeDTO>(templateType));

        if (!response.Success)
        {
            return new ResponseDTO<TemplateType>(response.Errors);
        }

        return new ResponseDTO<TemplateType>
        (
            this.mapper.Map<TemplateType>(response.Data)
        );
    }

    public async Task<ResponseDTO> DeleteTemplateType(int wlOperatorId, int id)
    {
        var response = await client.DeleteTemplateType(
            wlOperatorId,
            id);

        return response;
    }
}
