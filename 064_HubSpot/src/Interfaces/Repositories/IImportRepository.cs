/*
 * Declares one asynchronous call that imports contacts for a company.
 */
using CommonDTO;
using System.Threading.Tasks;

namespace HubSpot.Interfaces.Repositories
{
    public interface IImportRepository
    {
        Task<ResponseDTO> ImportContacts(int companyId);
    }
}
