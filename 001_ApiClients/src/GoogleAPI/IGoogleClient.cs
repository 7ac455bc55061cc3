/*
 * Declares asynchronous per-employee reads of contact-book state and a request to synchronize that
 * contact book.
 */
using CommonDTO;
using GoogleIntegration.Contracts.DTOs;
using System.Threading.Tasks;

namespace ApiClients.GoogleAPI
{
    public interface IGoogleClient
    {
        Task<ContactBookStateDTO> GetContactBookState(int employeeId);
        Task<ResponseDTO> SynchronizeContactBook(int employeeId);
    }
}
