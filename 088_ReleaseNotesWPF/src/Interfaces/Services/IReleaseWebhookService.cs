/*
 * Mirrors IReleaseWebhookRepository with ReleaseWebhook rows in place of DTOs. The overload
 * without softwareId lists all webhooks, and the one with it lists a single software's.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using CommonDTO;
using ReleaseNotesWPF.Presentations;

namespace ReleaseNotesWPF.Interfaces.Services
{
    public interface IReleaseWebhookService
    {
        Task<ResponseDTO<List<ReleaseWebhook>>> GetReleaseWebhooks();

        Task<ResponseDTO<List<ReleaseWebhook>>> GetReleaseWebhooks(int softwareId);

        Task<ResponseDTO<ReleaseWebhook>> CreateReleaseWebhook(ReleaseWebhook releaseWebhook);

        Task<ResponseDTO<ReleaseWebhook>> UpdateReleaseWebhook(ReleaseWebhook releaseWebhook);

        Task<ResponseDTO> DeleteReleaseWebhook(int id);
    }
}
