/*
 * Fetches MobileNumberOtherDTO entries for one company id, wrapped in ResponseDTO.
 */
using CommonDTO;
using ContactService.Contracts.DTOs;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Employees.Repositories.Interfaces
{
    public interface IContactRepositories
    {
        Task<ResponseDTO<List<MobileNumberOtherDTO>>> GetMobilesOthersWithoutEmployee(int companyID);
    }
}
