/*
 * Declares asynchronous create, read, update and delete calls for a company's SetVariableDTO
 * records, plus a read of one record's change history as DataHistoryDTO entries.
 */
using CommonDTO;
using System.Collections.Generic;
using System.Threading.Tasks;
using SetVariablesService.Contracts.DTOs;

namespace ApiClients.SetVariableServiceAPI
{
    public interface ISetVariableAPIClient
    {
        Task<ResponseDTO<List<SetVariableDTO>>> GetSetVariables(int companyId);
        Task<ResponseDTO<SetVariableDTO>> GetSetVariable(int companyId, int Id);
        /// <summary>
        /// Update and create take only the DTO, with no separate companyId argument.
        /// </summary>
        Task<ResponseDTO<SetVariableDTO>> UpdateSetVariable(SetVariableDTO setVariableDTO);
        Task<ResponseDTO<SetVariableDTO>> CreateSetVariable(SetVariableDTO setVariableDTO);
        Task<ResponseDTO> DeleteSetVariable(int companyId, int id);
        Task<ResponseDTO<List<DataHistoryDTO>>> GetSetVariableHistory(int companyId, int id);

    }
}
