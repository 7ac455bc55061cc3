/*
 * Declares the create, read, update and delete calls for website config values at the contract DTO
 * level, each scoped to an operator. WLWebsiteConfigValueRepository implements it over HTTP, and
 * every result is wrapped in a ResponseDTO.
 */
using CommonDTO;
using System.Collections.Generic;
using System.Threading.Tasks;
using WhitelabelService.Contracts.DTOs;

namespace WhitelabelsWPF.Interfaces.Repositories;

public interface IWLWebsiteConfigValueRepository
{
    Task<ResponseDTO<List<WLWebsiteConfigValueDTO>>> GetWLWebsiteConfigValues(int wlOperatorId, int wlWebsiteConfigId);
    Task<ResponseDTO<WLWebsiteConfigValueDTO>> GetWLWebsiteConfigValue(int wlOperatorId, int wlWebsiteConfigId, int id);
    Task<ResponseDTO<WLWebsiteConfigValueDTO>> CreateWLWebsiteConfigValue(int wlOperatorId, WLWebsiteConfigValueDTO dto);
    Task<ResponseDTO<WLWebsiteConfigValueDTO>> UpdateWLWebsiteConfigValue(int wlOperatorId, WLWebsiteConfigValueDTO dto);
    Task<ResponseDTO> DeleteWLWebsiteConfigValue(int wlOperatorId, int wlWebsiteConfigId, int id);
}
