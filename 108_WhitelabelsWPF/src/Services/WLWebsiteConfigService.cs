/*
 * Passes website-config lookups for an operator straight through to the repository, with no
 * mapping or error handling, so callers get the repository's ResponseDTO unchanged.
 */
using CommonDTO;
using System.Collections.Generic;
using System.Threading.Tasks;
using WhitelabelService.Contracts.DTOs;
using WhitelabelsWPF.Interfaces.Repositories;
using WhitelabelsWPF.Interfaces.Services;

namespace WhitelabelsWPF.Services;

public class WLWebsiteConfigService(IWLWebsiteConfigRepository repository) : IWLWebsiteConfigService
{
    public async Task<ResponseDTO<List<WLWebsiteConfigSimpleDTO>>> GetWLWebsiteConfigSimples(int wlOperatorId)
    {
        return await repository.GetWLWebsiteConfigSimples(wlOperatorId);
    }
}
