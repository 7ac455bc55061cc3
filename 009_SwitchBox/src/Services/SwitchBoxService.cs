/*
 * Converts between the presentation models and the API DTOs with AutoMapper and forwards each
 * operation to the switch box API client. Reads map DTOs to SwitchBoxModel, and writes map the
 * model back to a DTO before the call. Leg queries pass their strings through unchanged.
 */
using ApiClients.SwitchBoxAPI;
using AutoMapper;
using CommonDTO;
using Communicator.Services.DTO;
using Events.Messages;
using SwitchBox.Interfaces;
using SwitchBox.Presentation;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using WpfControls.Layout;

namespace SwitchBox.Services
{
    public class SwitchBoxService : ISwitchBoxService
    {
        private ISwitchBoxClient _apiClient;
        private IMapper _mapper;

        public SwitchBoxService(IMapper mapper, ISwitchBoxClient apiClient)
        {
            _mapper = mapper;
            _apiClient = apiClient;
        }

        public async Task<List<SwitchBoxModel>> GetSwitchBoxes(int company)
        {
            var switchBoxDtos = await _apiClient.GetSwitchBoxes(company);
            // States are not reset here; the list view model resets them after loading, because
            // the mapper's property writes leave the models Modified.
            return _mapper.Map<List<SwitchBoxModel>>(switchBoxDtos);
        }



        public async Task<SwitchBoxModel> GetSwitchBox(int company, decimal extension)
        {
            var switchBoxDto = await _apiClient.GetSwitchBox(company, extension);
            // A missing switch box returns null rather than an empty model.
            if (switchBoxDto == null) return null;

            var switchBoxModel = _mapper.Map<SwitchBoxModel>(switchBoxDto);
            // Reset after mapping because the mapper's property writes mark the box and each
            // extension Modified. Without this, a freshly read box would count as unsaved.
            switchBoxModel.ObjectState = ObjectState.Unchanged;
            switchBoxModel.SwitchBoxExtensions.ForEach(s => s.ObjectState = ObjectState.Unchanged);
            return switchBoxModel;
        }

        public async Task<bool> Remove(SwitchBoxModel switchBox)
        {
            var switchBoxDto = _mapper.Map<Communicator.Services.DTO.SwitchBox>(switchBox);
            return await _apiClient.Remove(switchBoxDto);
        }

        public async Task<bool> Save(SwitchBoxModel switchBox)
        {
            var switchBoxDto = _mapper.Map<Communicator.Services.DTO.SwitchBox>(switchBox);
            return await _apiClient.Save(switchBoxDto);
        }

        public async Task<string> GetSwitchBoxActiveLeg(int company, string extension)
        {
            return await _apiClient.GetSwitchBoxActiveLeg(company, extension);
        }

        public async Task<string> SetSwitchBoxLeg(int company, string extension, string state)
        {
            return await _apiClient.SetSwitchBoxLeg(company, extension, state);
        }


    }
}
