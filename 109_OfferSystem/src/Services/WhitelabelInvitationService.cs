/*
 * Forwards invitation requests for a wlOperatorId to the whitelabel invitation client and returns
 * its ResponseDTO of string unchanged, errors included, without any mapping.
 */
using ApiClients.OfferAPI.Interfaces;
using AutoMapper;
using CommonDTO;
using OfferSystem.Interfaces.Services;
using System.Threading.Tasks;

namespace OfferSystem.Services;

public class WhitelabelInvitationService : IWhitelabelInvitationService
{
    private readonly IWhitelabelInvitationClient client;

    public WhitelabelInvitationService(IWhitelabelInvitationClient client)
    {
        this.client = client;
    }

    public async Task<ResponseDTO<string>> GenerateInvitation(int wlOperatorId)
    {
        var response = await client.GenerateInvitation(wlOperatorId);
        return response;
    }
}
