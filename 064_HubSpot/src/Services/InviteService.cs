/*
 * Forwards invite reads and creation for one company to the repository. The contract DTOs reach
 * the caller unmapped.
 */
using CommonDTO;
using HubSpot.Interfaces.Repositories;
using HubSpot.Interfaces.Services;
using HubSpotIntegration.Contracts.DTOs;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace HubSpot.Services
{
    public class InviteService : IInviteService
    {
        private readonly IInviteRepository repository;

        public InviteService(IInviteRepository repository)
        {
            this.repository = repository;
        }

        public async Task<ResponseDTO<List<InviteStateDTO>>> GetInvites(int companyId)
        {
            return await repository.GetInvites(companyId);
        }

        /// <summary>
        /// Only the company id is sent, and the new invite state comes back in the result.
        /// </summary>
        public async Task<ResponseDTO<InviteStateDTO>> CreateInvite(int companyId)
        {
            return await repository.CreateInvite(companyId);
        }
    }
}
