/*
 * Declares the DTO-level calls for release webhooks, each returning a ResponseDTO. Unlike a note,
 * a webhook is deleted by its own id alone.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using CommonDTO;
using ReleaseSystem.Contracts.DTOs;

namespace ReleaseNotesWPF.Interfaces.Repositories
{
    public interface IReleaseWebhookRepository
    {
        Task<ResponseDTO<List<ReleaseWebhookDTO>>> GetReleaseWebhooks();

        /// <summary>
        /// Lists only the webhooks of one software.
        /// </summary>
        Task<ResponseDTO<List<ReleaseWebhookDTO>>> GetReleaseWebhooks(int softwareId);

        Task<ResponseDTO<ReleaseWebhookDTO>> CreateReleaseWebhook(ReleaseWebhookDTO releaseWebhook);

        Task<ResponseDTO<ReleaseWebhookDTO>> UpdateReleaseWebhook(ReleaseWebhookDTO releaseWebhook);

        Task<ResponseDTO> DeleteReleaseWebhook(int id);
    }
}
