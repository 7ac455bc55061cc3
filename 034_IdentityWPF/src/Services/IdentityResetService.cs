/*
 * Reads and deletes scheduled password resets for a list of IDs by forwarding each call to a reset
 * repository and returning its results unchanged.
 */
using IdentityWPF.DTO;
using IdentityWPF.Repositories.Interfaces;
using IdentityWPF.Services.Interfaces;
using System.Threading.Tasks;
using System.Collections.Generic;
using IdentityWPF.Presentations;
using AutoMapper;
using System.Net.Http;

namespace IdentityWPF.Services
{
    public class IdentityResetService : IIdentityResetService
    {
        private readonly IIdentityResetRepository identityResetRepository;
        public IdentityResetService(IIdentityResetRepository identityResetRepository)
        {
            this.identityResetRepository = identityResetRepository;
        }

        public async Task<List<PasswordResetSchedule>> GetResetSchedules(List<int> idList)
        {
            return await this.identityResetRepository.GetPasswordSchedules(idList);
        }

        /// <summary>
        /// The raw HTTP response is handed back, so the caller has to inspect its status to learn
        /// whether the deletion succeeded.
        /// </summary>
        public async Task<HttpResponseMessage> DeleteScheduleForSelectedEmployee(List<int> ids)
        {
            return await this.identityResetRepository.DeleteScheduledReset(ids);
        }
    }
}
