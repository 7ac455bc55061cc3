/*
 * Declares the same operator lookup by OCH porting ID as the repository interface.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using OCHService.Contracts.DTOs;

namespace DDI.Interfaces.Services
{
    public interface IOCHAPIService
    {
        Task<List<OperatorDTO>> GetMissingUpdateCompleteOperators(int ochPortingID);
    }
}
