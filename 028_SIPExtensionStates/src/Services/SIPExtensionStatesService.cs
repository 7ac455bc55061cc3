/*
 * Sits between the view models and two API clients, and uses AutoMapper to convert between
 * contract DTOs and presentation models in both directions. The state list is read through the
 * shared client; create, update, delete and every history call go through the private client. The
 * class keeps no state beyond the three injected dependencies, so calls need no set order. Errors
 * from the clients are not caught here and reach the caller.
 */
using ApiClients.SIPExtensionSystemAPI;
using AutoMapper;
using Caliburn.Micro;
using SIPExtensionStates.Interfaces.Clients;
using SIPExtensionStates.Interfaces.Services;
using SIPExtensionStates.Presentation;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SIPExtensionStates.Services
{
    public class SIPExtensionStatesService : ISIPExtensionStatesService
    {
        private readonly ISIPExtensionStateClient sharedClient;
        private readonly ISIPExtensionStatesClient privateClient;
        private readonly IMapper mapper;

        public SIPExtensionStatesService(ISIPExtensionStateClient sharedClient, ISIPExtensionStatesClient privateClient,
            IMapper mapper)
        {
            this.sharedClient = sharedClient;
            this.privateClient = privateClient;
            this.mapper = mapper;
        }

        /// <summary>
        /// Maps the whole client result to a presentation list in one call.
        /// </summary>
        public async Task<List<SIPExtensionState>> GetSIPExtensionStates(int wlOperatorId)
        {
            var result = await sharedClient.GetSIPExtensionStates(wlOperatorId);
            return mapper.Map<List<SIPExtensionState>>(result);
        }
        /// <summary>
        /// Maps the model to a SIPExtensionStateDTO, sends it, and maps the returned DTO back. The
        /// caller gets the object the client returned, not the instance it passed in.
        /// </summary>
        public async Task<SIPExtensionState> CreateSIPExtensionState(SIPExtensionState sipExtensionState)
        {
            var sipExtensionStateDTO = mapper.Map<SIPExtensionSystem.Contracts.DTOs.SIPExtensionStateDTO>(sipExtensionState);

            var result = await privateClient.CreateSIPExtensionState(sipExtensionStateDTO);
            var sipExtensionStateResult = mapper.Map<SIPExtensionState>(result);

            return sipExtensionStateResult;
        }

        /// <summary>
        /// Same round trip as create, but through the client's update call.
        /// </summary>
        public async Task<SIPExtensionState> UpdateSIPExtensionState(SIPExtensionState sipExtensionState)
        {
            var sipExtensionStateDTO = mapper.Map<SIPExtensionSystem.Contracts.DTOs.SIPExtensionStateDTO>(sipExtensionState);

            var result = await privateClient.UpdateSIPExtensionState(sipExtensionStateDTO);
            var sipExtensionStateResult = mapper.Map<SIPExtensionState>(result);

            return sipExtensionStateResult;
        }

        /// <summary>
        /// Needs both the operator id and the row id; nothing is returned.
        /// </summary>
        public async Task DeleteSIPExtensionState(int wlOperatorId, int id)
        {
            await privateClient.DeleteSIPExtensionState(wlOperatorId, id);
        }

        /// <summary>
        /// Returns the client's list unchanged, with no mapping. The history dialog uses these
        /// names as its filter choices.
        /// </summary>
        public async Task<List<string>> GetSIPExtensionStateHistoryColumnNames(int wlOperatorId, int tableRowId)
        {
            var result = await privateClient.GetSIPExtensionStateHistoryColumnNames(wlOperatorId, tableRowId);
            return result;
        }

        /// <summary>
        /// The client returns a tuple. Item1 is mapped to presentation entries and Item2 is passed
        /// through unchanged; the history view model reads it as the total page count. columnName
        /// is forwarded as given, including null.
        /// </summary>
        public async Task<(List<SIPExtensionStateHistory>, int)> GetSIPExtensionStateHistory(int wlOperatorId, int tableRowId, int currentPage, string columnName = null)
        {
            var result = await privateClient.GetSIPExtensionStateHistory(wlOperatorId, tableRowId, currentPage, columnName);
            var sipExtensionStateHistories = mapper.Map<List<SIPExtensionStateHistory>>(result.Item1);

            return (sipExtensionStateHistories, result.Item2);
        }
    }
}
