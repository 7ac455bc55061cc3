/*
 * Declares two asynchronous phone-sync overloads: one for a whole company and one narrowed to a
 * single employee.
 */
using System.Threading.Tasks;
using CommonDTO;

namespace ApiClients.VelroRaAPI.Interfaces
{
    public interface IUserPhoneClient
    {
        Task<ResponseDTO> SyncPhones(int wlOperatorId, int companyId);
        Task<ResponseDTO> SyncPhones(int wlOperatorId, int companyId, int employeeId);
    }
}
