/*
 * Declares calls that list a company's invite states and create one more invite for that company.
 */
using CommonDTO;
using HubSpotIntegration.Contracts.DTOs;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace HubSpot.Interfaces.Services
{
    public interface IInviteService
    {
        Task<ResponseDTO<List<InviteStateDTO>>> GetInvites(int companyId);
        Task<ResponseDTO<InviteStateDTO>> CreateInvite(int companyId);
    }
}
