/*
 * Declares one call that generates an invitation string for a wlOperatorId.
 */
using CommonDTO;
using System.Threading.Tasks;

namespace OfferSystem.Interfaces.Services;

public interface IWhitelabelInvitationService
{
    Task<ResponseDTO<string>> GenerateInvitation(int wlOperatorId);
}
