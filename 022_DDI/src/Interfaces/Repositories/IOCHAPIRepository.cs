/*
 * Declares one asynchronous lookup returning the operator DTOs tied to an OCH porting ID.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using OCHService.Contracts.DTOs;

namespace DDI.Interfaces.Repositories
{
    public interface IOCHAPIRepository
    {
        Task<List<OperatorDTO>> GetMissingUpdateCompleteOperators(int ochPortingID);
    }
}
