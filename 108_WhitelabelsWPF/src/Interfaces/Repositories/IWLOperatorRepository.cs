/*
 * Declares a read of all operators as simple DTOs, wrapped in a ResponseDTO.
 */
using CommonDTO;
using System.Collections.Generic;
using System.Threading.Tasks;
using WhitelabelService.Contracts.DTOs;

namespace WhitelabelsWPF.Interfaces.Repositories;

public interface IWLOperatorRepository
{
    Task<ResponseDTO<List<WLOperatorSimpleDTO>>> GetWlOperators();
}
