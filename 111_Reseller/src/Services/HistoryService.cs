/*
 * Reads the change history for an imported row or for a mobile through the history repository and
 * converts the data objects into presentation models with AutoMapper. Both methods follow the same
 * pattern: call the repository, return its errors on failure, and otherwise wrap the mapped list
 * in a new response.
 */
using AutoMapper;
using CommonDTO;
using Reseller.Presentations;
using Reseller.Repositories;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Reseller.Services
{
    public class HistoryService : IHistoryService
    {
        private readonly IHistoryRepository historyRepository;
        private readonly IMapper mapper;

        public HistoryService(IHistoryRepository historyRepository, IMapper mapper)
        {
            this.historyRepository = historyRepository;
            this.mapper = mapper;
        }

        public async Task<ResponseDTO<List<Imported_LorvaNoHistory>>> GetImportedHistory(int wlOperatorId, int importedId)
        {
            var response = await historyRepository.GetImportedHistory(wlOperatorId, importedId);
            // Errors are copied into a response of the presentation type because the repository's
            // response is typed to the data objects.
            if (!response.Success)
            {
                return new ResponseDTO<List<Imported_LorvaNoHistory>>(response.Errors);
            }

            return new ResponseDTO<List<Imported_LorvaNoHistory>>(mapper.Map<List<Imported_LorvaNoHistory>>(response.Data));
        }

        public async Task<ResponseDTO<List<MobileHistory>>> GetMobileHistory(int wlOperatorId, int mobileId)
        {
            var response = await historyRepository.GetMobileHistory(wlOperatorId, mobileId);
            // Same flow as GetImportedHistory, keyed by the mobile id instead of the imported row
            // id.
            if (!response.Success)
            {
                return new ResponseDTO<List<MobileHistory>>(response.Errors);
            }

            return new ResponseDTO<List<MobileHistory>>(mapper.Map<List<MobileHistory>>(response.Data));
        }
    }
}
