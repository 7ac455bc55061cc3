/*
 * Passes through the repository's list of other mobile numbers that have no employee for a
 * company. On failure it returns the repository's errors. On success it returns the
 * MobileNumberOtherDTO list without mapping, so callers get the contract type.
 */
using Employees.Repositories.Interfaces;
using Employees.Services.Interfaces;
using CommonDTO;
using ContactService.Contracts.DTOs;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Employees.Services
{
    public class ContactServices : IContactService
    {
        private readonly IContactRepositories contactRepositories;

        public ContactServices(IContactRepositories contactRepositories)
        {
            this.contactRepositories = contactRepositories;
        }

        public async Task<ResponseDTO<List<MobileNumberOtherDTO>>> GetMobilesOthersWithoutEmployee(int companyID)
        {
            var response = await contactRepositories.GetMobilesOthersWithoutEmployee(companyID);
            if (!response.Success)
            {
                return new ResponseDTO<List<MobileNumberOtherDTO>>(response.Errors);
            }
            return new ResponseDTO<List<MobileNumberOtherDTO>>(response.Data);
        }
    }
}
