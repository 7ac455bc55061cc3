/*
 * Declares an asynchronous read of states, with showHidden defaulting to false when omitted.
 */
using CommonDTO;
using EmployeeStateSystem.Contracts.DTOs;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ApiClients.EmployeeStateAPI
{
    public interface IStateClient
    {
        Task<ResponseDTO<List<StateSimpleDTO>>> GetStatesSimple(bool showHidden = false);
    }
}
