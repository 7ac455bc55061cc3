/*
 * Declares one asynchronous call that imports a company's contacts.
 */
using CommonDTO;
using System.Threading.Tasks;

namespace HubSpot.Interfaces.Services
{
    public interface IImportService
    {
        Task<ResponseDTO> ImportContacts(int companyId);
    }
}
