/*
 * Forwards a contact import request for one company to the repository and returns its result
 * unchanged.
 */
using CommonDTO;
using HubSpot.Interfaces.Repositories;
using HubSpot.Interfaces.Services;
using System.Threading.Tasks;

namespace HubSpot.Services
{
    public class ImportService : IImportService
    {
        private readonly IImportRepository repository;

        public ImportService(IImportRepository repository)
        {
            this.repository = repository;
        }

        public async Task<ResponseDTO> ImportContacts(int companyId)
        {
            return await repository.ImportContacts(companyId);
        }
    }
}
