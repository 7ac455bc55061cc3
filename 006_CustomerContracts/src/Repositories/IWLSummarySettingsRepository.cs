/*
 * Declares settings storage keyed by id alone, with no operator parameter. The two reads return
 * WLSummarySetting models unwrapped, while create, update and delete wrap their outcome in
 * ResponseDTO; create and update take the DTO form.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CommonDTO;
using CustomerContracts.Contracts.DTOs;
using CustomerContracts.Model;
using CustomerContracts.PresentationTypes;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace CustomerContracts.Repositories
{
    public interface IWLSummarySettingsRepository
    {
        Task<List<WLSummarySetting>> GetSettings();
        Task<WLSummarySetting> GetSetting(int id);
        Task<ResponseDTO<WLSummarySetting>> CreateSetting(WLSummarySettingDTO setting);
        Task<ResponseDTO<WLSummarySetting>> UpdateSetting(WLSummarySettingDTO setting);
        Task<ResponseDTO> DeleteSetting(int id);
    }
}
