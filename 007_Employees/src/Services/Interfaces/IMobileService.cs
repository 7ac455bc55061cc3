/*
 * Updates a single mobile, unlike IMobileRepositories, whose update takes and returns a list.
 */
using CommonDTO;
using Mobiles.Contracts.DTOs;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Employees.Services.Interfaces
{
    public interface IMobileService
    {
        Task<ResponseDTO<List<MobileDTO>>> GetMobilesWithOutEmployees(int companyId);

        Task<ResponseDTO<MobileDTO>> UpdateMobile(MobileDTO mobile);
    }
}
