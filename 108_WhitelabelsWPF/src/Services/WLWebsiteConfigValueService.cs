/*
 * Sits between the website-config-value repository, which works with WLWebsiteConfigValueDTO, and
 * the WPF layer, which works with the WLWebsiteConfigValue presentation model. Each read or write
 * calls the repository first. On failure it returns a new ResponseDTO that carries only the
 * errors. On success AutoMapper converts the data. Writes map the presentation model to a DTO
 * before sending it, then map the returned DTO back, while delete hands back the repository's
 * result as is.
 */
using AutoMapper;
using CommonDTO;
using System.Collections.Generic;
using System.Threading.Tasks;
using WhitelabelService.Contracts.DTOs;
using WhitelabelsWPF.Interfaces.Repositories;
using WhitelabelsWPF.Interfaces.Services;
using WhitelabelsWPF.Presentations;

namespace WhitelabelsWPF.Services;

public class WLWebsiteConfigValueService(IWLWebsiteConfigValueRepository repository, IMapper mapper) : IWLWebsiteConfigValueService
{
    public async Task<ResponseDTO<List<WLWebsiteConfigValue>>> GetWLWebsiteConfigValues(int wlOperatorId, int wlWebsiteConfigId)
    {
        var response = await repository.GetWLWebsiteConfigValues(wlOperatorId, wlWebsiteConfigId);
        if(!response.Success)
        {
            // On failure only Errors are carried over and the mapper is not called, so missing
            // Data never reaches AutoMapper.
            return new(response.Errors);
        }

        return new(mapper.Map<List<WLWebsiteConfigValue>>(response.Data));
    }

    public async Task<ResponseDTO<WLWebsiteConfigValue>> GetWLWebsiteConfigValue(int wlOperatorId, int wlWebsiteConfigId, int id)
    {
        var response = await repository.GetWLWebsiteConfigValue(wlOperatorId, wlWebsiteConfigId, id);
        if(!response.Success)
        {
            return new(response.Errors);
        }

        // A single value follows the same error-then-map pattern as the list read above, keyed
        // additionally by its own id.
        return new(mapper.Map<WLWebsiteConfigValue>(response.Data));
    }

    public async Task<ResponseDTO<WLWebsiteConfigValue>> CreateWLWebsiteConfigValue(int wlOperatorId, WLWebsiteConfigValue dto)
    {
        // The value is mapped before the call and the reply is mapped back, so the caller gets the
        // mapped reply rather than the object it passed in.
        var response = await repository.CreateWLWebsiteConfigValue(wlOperatorId, mapper.Map<WLWebsiteConfigValueDTO>(dto));

        if(!response.Success)
        {
            return new(response.Errors);
        }
        return new(mapper.Map<WLWebsiteConfigValue>(response.Data));
    }

    public async Task<ResponseDTO<WLWebsiteConfigValue>> UpdateWLWebsiteConfigValue(int wlOperatorId, WLWebsiteConfigValue dto)
    {
        var response = await repository.UpdateWLWebsiteConfigValue(wlOperatorId, mapper.Map<WLWebsiteConfigValueDTO>(dto));

        if(!response.Success)
        {
            return new(response.Errors);
        }

        return new(mapper.Map<WLWebsiteConfigValue>(response.Data));
    }

    public async Task<ResponseDTO> DeleteWLWebsiteConfigValue(int wlOperatorId, int wlWebsiteConfigId, int id)
    {
        // The untyped ResponseDTO has no data to convert, so it is returned without mapping.
        return await repository.DeleteWLWebsiteConfigValue(wlOperatorId, wlWebsiteConfigId, id);
    }

}
