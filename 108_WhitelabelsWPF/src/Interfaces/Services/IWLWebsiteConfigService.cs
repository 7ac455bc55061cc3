/*
 * Declares the service-level read of one operator's simple website configs, matching the
 * repository call of the same name.
 */
using CommonDTO;
using System.Collections.Generic;
using System.Threading.Tasks;
using WhitelabelService.Contracts.DTOs;

namespace WhitelabelsWPF.Interfaces.Services;

public interface IWLWebsiteConfigService
{
    Task<ResponseDTO<List<WLWebsiteConfigSimpleDTO>>> GetWLWebsiteConfigSimples(int wlOperatorId);
}
