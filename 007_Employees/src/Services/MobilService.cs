/*
 * Exposes mobile device lookups and updates from the mobile repository as CommonDTO envelopes,
 * passing DTOs through without mapping. In both methods a failed repository response is rewrapped
 * with only its Errors.
 */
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
    /// Wraps the single-mobile update around the repository's batch call.
    /// </summary>
    public class MobilService : IMobileService
    {
        private readonly IMobileRepositories _mobileRepositories;

        public MobilService(IMobileRepositories mobileRepositories)
        {
            _mobileRepositories = mobileRepositories;
        }

        public async Task<ResponseDTO<List<MobileDTO>>> GetMobilesWithOutEmployees(int companyId)
        {
            var response = await _mobileRepositories.GetMobilesWithOutEmployees(companyId);
            if (!response.Success)
            {
                return new ResponseDTO<List<MobileDTO>>(response.Errors);
            }
            return new ResponseDTO<List<MobileDTO>>(response.Data);
        }

        public async Task<ResponseDTO<MobileDTO>> UpdateMobile(MobileDTO mobile)
        {
            var response = await _mobileRepositories.UpdateMobiles(new List<MobileDTO>() { mobile });
            if (!response.Success)
            {
                return new ResponseDTO<MobileDTO>(response.Errors);
            }

            // This is reached only after a successful response, so Success is true here. Errors
            // and GroupedErrors are copied so that any messages on a successful batch still reach
            // the caller. Null Data gives null; otherwise the first element is taken, matching the
            // one-item list sent, and an empty list would make First throw.
            var convertedResponse = new ResponseDTO<MobileDTO>()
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
