/*
 * Reads mobiles for a company id and updates them as a batch, with each call returning a
 * ResponseDTO list.
 */
using CommonDTO;
using Mobiles.Contracts.DTOs;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Employees.Repositories.Interfaces
{
    public interface IMobileRepositories
    {
        Task<ResponseDTO<List<MobileDTO>>> GetMobilesWithOutEmployees(int companyId);

        Task<ResponseDTO<List<MobileDTO>>> UpdateMobiles(List<MobileDTO> mobiles);
    }
}
