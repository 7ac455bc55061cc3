/*
 * Declares asynchronous calls that list a company's invite states and create a new invite for it.
 */
using CommonDTO;
using HubSpotIntegration.Contracts.DTOs;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace HubSpot.Interfaces.Repositories
{
    public interface IInviteRepository
    {
        Task<ResponseDTO<List<InviteStateDTO>>> GetInvites(int companyId);
        Task<ResponseDTO<InviteStateDTO>> CreateInvite(int companyId);
    }
}
