/*
 * Declares GenerateInvitation, which returns a string in a ResponseDTO for a given wlOperatorId.
 */
using CommonDTO;

namespace ApiClients.OfferAPI.Interfaces;

public interface IWhitelabelInvitationClient
{
    Task<ResponseDTO<string>> GenerateInvitation(int wlOperatorId);
}
