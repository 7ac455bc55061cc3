/*
 * Declares the same value calls as IWLWebsiteConfigValueRepository, but in terms of the
 * WLWebsiteConfigValue presentation type instead of the contract DTO, so view models can work with
 * the presentation type.
 */
using CommonDTO;
using System.Collections.Generic;
using System.Threading.Tasks;
using WhitelabelsWPF.Presentations;

namespace WhitelabelsWPF.Interfaces.Services;

public interface IWLWebsiteConfigValueService
{
    Task<ResponseDTO<List<WLWebsiteConfigValue>>> GetWLWebsiteConfigValues(int wlOperatorId, int wlWebsiteConfigId);
    Task<ResponseDTO<WLWebsiteConfigValue>> GetWLWebsiteConfigValue(int wlOperatorId, int wlWebsiteConfigId, int id);
    Task<ResponseDTO<WLWebsiteConfigValue>> CreateWLWebsiteConfigValue(int wlOperatorId, WLWebsiteConfigValue dto);
    Task<ResponseDTO<WLWebsiteConfigValue>> UpdateWLWebsiteConfigValue(int wlOperatorId, WLWebsiteConfigValue dto);
    Task<ResponseDTO> DeleteWLWebsiteConfigValue(int wlOperatorId, int wlWebsiteConfigId, int id);
}
