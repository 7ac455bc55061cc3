/*
 * Service layer over the OCH repository that forwards the porting ID and returns the repository's
 * operator list unchanged.
 */
using DDI.Interfaces.Repositories;
using DDI.Interfaces.Services;
using OCHService.Contracts.DTOs;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace DDI.Services
{
    public class OCHAPIService : IOCHAPIService
    {
        private readonly IOCHAPIRepository repository;

        public OCHAPIService(IOCHAPIRepository repository)
        {
            this.repository = repository;
        }
        public async Task<List<OperatorDTO>> GetMissingUpdateCompleteOperators(int ochPortingID)
        {
            // Exceptions from the repository are not caught here and reach the caller.
            var result = await repository.GetMissingUpdateCompleteOperators(ochPortingID);
            return result;
        }
    }
}
