/*
 * Declares list, create, update and delete for summary settings keyed by id. Unlike the
 * repository, it has no fetch for a single setting, and the list comes back unwrapped.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using CommonDTO;
using CustomerContracts.Contracts.DTOs;
using CustomerContracts.Model;

namespace CustomerContracts.Services
{
    public interface IWLSummarySettingsService
    {
        Task<List<WLSummarySetting>> GetSettings();
        Task<ResponseDTO<WLSummarySetting>> CreateSetting(WLSummarySettingDTO setting);
        Task<ResponseDTO<WLSummarySetting>> UpdateSetting(WLSummarySettingDTO setting);
        Task<ResponseDTO> DeleteSetting(int id);
    }
}
