using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CommonDTO;
using Employees.Repositories.Interfaces;
using Employees.Services.Interfaces;
using Mobiles.Contracts.DTOs;

namespace Employees.Services
{
    /// <summary>
    /// Works with the Mobiles contract's own ResponseDTO rather than the one in CommonDTO.
    /// </summary>
    public class MobilService : IMobileService
    {
        private readonly IMobileRepositories _mobileRepositories;

        public MobilService(IMobileRepositories mobileRepositories)
        {
            _mobileRepositories = mobileRepositories;
        }

        public async Task<Mobiles.Contracts.DTOs.ResponseDTO<List<MobileDTO>>> GetMobilesWithOutEmployees(int companyId)
        {
            var response = await _mobileRepositories.GetMobilesWithOutEmployees(companyId);
            if (!response.Success)
            {
                return new Mobiles.Contracts.DTOs.ResponseDTO<List<MobileDTO>>(response.Errors);
            }
            return new Mobiles.Contracts.DTOs.ResponseDTO<List<MobileDTO>>(response.Data);
        }

        public async Task<Mobiles.Contracts.DTOs.ResponseDTO<MobileDTO>> UpdateMobile(MobileDTO mobile)
        {
            // The repository only takes a list, so the single mobile is wrapped in a list of one.
            var response = await _mobileRepositories.UpdateMobiles(new List<MobileDTO>() { mobile });
            if (!response.Success)
            {
                return new Mobiles.Contracts.DTOs.ResponseDTO<MobileDTO>(response.Errors);
            }

            // Only the first returned item is used. If Data is present but empty, First() throws.
            var convertedResponse = new Mobiles.Contracts.DTOs.ResponseDTO<MobileDTO>()
            {
                Data = response.Data != null ? response.Data.First() : null,
                Errors = response.Errors,
                GroupedErrors = response.GroupedErrors,
                Success = response.Success
            };

            return convertedResponse;
        }
    }

}
