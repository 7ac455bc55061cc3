/*
 * Exposes the same call and DTO result as IContactRepositories.
 */
using CommonDTO;
using ContactService.Contracts.DTOs;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Employees.Services.Interfaces
{
    public interface IContactService
    {
        Task<ResponseDTO<List<MobileNumberOtherDTO>>> GetMobilesOthersWithoutEmployee(int companyID);
    }
}
