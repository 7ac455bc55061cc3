/*
 * Forwards reads and changes of whitelabel summary settings to the repository without any
 * conversion. The two reads return bare models or lists with no ResponseDTO wrapper, so they carry
 * no error details. Create, update and delete return the repository's ResponseDTO.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using CommonDTO;
using CustomerContracts.Contracts.DTOs;
using CustomerContracts.Model;
using CustomerContracts.Repositories;

namespace CustomerContracts.Services
{
    public class WLSummarySettingsService : IWLSummarySettingsService
    {
        private readonly IWLSummarySettingsRepository settingsRepository;
        public WLSummarySettingsService(IWLSummarySettingsRepository settingsRepository)
        {
            this.settingsRepository = settingsRepository;
        }
        
        public async Task<List<WLSummarySetting>> GetSettings()
        {
            return await settingsRepository.GetSettings();
        }
        
        public async Task<WLSummarySetting> GetSetting(int id)
        {
            return await settingsRepository.GetSetting(id);
        }
        
        /// <summary>
        /// Takes a DTO as input but returns the model type that the repository produces.
        /// </summary>
        public async Task<ResponseDTO<WLSummarySetting>> CreateSetting(WLSummarySettingDTO setting)
        {
            return await settingsRepository.CreateSetting(setting);
        }
        
        /// <summary>
        /// Like creation, it returns whatever ResponseDTO the repository builds for the updated
        /// setting.
        /// </summary>
        public async Task<ResponseDTO<WLSummarySetting>> UpdateSetting(WLSummarySettingDTO setting)
        {
            return await settingsRepository.UpdateSetting(setting);
        }
        
        public async Task<ResponseDTO> DeleteSetting(int id)
        {
            return await settingsRepository.DeleteSetting(id);
        }
        
    }
}
