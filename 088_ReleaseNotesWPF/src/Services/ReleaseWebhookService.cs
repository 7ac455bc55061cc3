/*
 * Forwards release-webhook operations to the repository, mapping ReleaseWebhook objects to
 * ReleaseWebhookDTO before create and update and mapping each returned DTO or list back for the
 * caller. A failed repository response becomes a new response of the presentation type that holds
 * only its errors, and no mapping is done. Webhooks can be listed all at once or for one software,
 * while delete takes only the webhook id.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using AutoMapper;
using CommonDTO;
using ReleaseNotesWPF.Interfaces;
using ReleaseNotesWPF.Interfaces.Repositories;
using ReleaseNotesWPF.Interfaces.Services;
using ReleaseNotesWPF.Presentations;
using ReleaseSystem.Contracts.DTOs;

namespace ReleaseNotesWPF.Services;

public class ReleaseWebhookService : IReleaseWebhookService
{
    private readonly IReleaseWebhookRepository repository;
    private readonly IMapper mapper;

    public ReleaseWebhookService(IReleaseWebhookRepository repository, IMapper mapper)
    {
        this.repository = repository;
        this.mapper = mapper;
    }

    public async Task<ResponseDTO<List<ReleaseWebhook>>> GetReleaseWebhooks()
    {
        // Load ReleaseWebhook
        ResponseDTO<List<ReleaseWebhookDTO>> response = await repository.GetReleaseWebhooks();

        if (!response.Success)
        {
            return new ResponseDTO<List<ReleaseWebhook>>(response.Errors);
        }

        return new ResponseDTO<List<ReleaseWebhook>>(mapper.Map<List<ReleaseWebhook>>(response.Data));
    }

    /// <summary>
    /// Same as the parameterless overload but asks the repository only for webhooks of the given
    /// software, and it follows the same failure rule.
    /// </summary>
    public async Task<ResponseDTO<List<ReleaseWebhook>>> GetReleaseWebhooks(int softwareId)
    {        
        ResponseDTO<List<ReleaseWebhookDTO>> response = await repository.GetReleaseWebhooks(softwareId);

        if (!response.Success)
        {
            return new ResponseDTO<List<ReleaseWebhook>>(response.Errors);
        }

        return new ResponseDTO<List<ReleaseWebhook>>(mapper.Map<List<ReleaseWebhook>>(response.Data));
    }

    public async Task<ResponseDTO<ReleaseWebhook>> CreateReleaseWebhook(ReleaseWebhook releaseWebhook)
    {
        // Create ReleaseWebhook
        ResponseDTO<ReleaseWebhookDTO> response = await repository.CreateReleaseWebhook(mapper.Map<ReleaseWebhookDTO>(releaseWebhook));

        if (!response.Success)
        {
            return new ResponseDTO<ReleaseWebhook>(response.Errors);
        }

        return new ResponseDTO<ReleaseWebhook>(mapper.Map<ReleaseWebhook>(response.Data));
    }

    /// <summary>
    /// The webhook returned by the repository is mapped back, not the argument, so any values the
    /// repository set on it reach the caller.
    /// </summary>
    public async Task<ResponseDTO<ReleaseWebhook>> UpdateReleaseWebhook(ReleaseWebhook releaseWebhook)
    {
        // Update ReleaseWebhook
        ResponseDTO<ReleaseWebhookDTO> response = await repository.UpdateReleaseWebhook(mapper.Map<ReleaseWebhookDTO>(releaseWebhook));

        if (!response.Success)
        {
            return new ResponseDTO<ReleaseWebhook>(response.Errors);
        }

        return new ResponseDTO<ReleaseWebhook>(mapper.Map<ReleaseWebhook>(response.Data));
    }

    /// <summary>
    /// Unlike release notes, deletion needs no software id, and the untyped response is passed
    /// through.
    /// </summary>
    public async Task<ResponseDTO> DeleteReleaseWebhook(int id)
    {
        // Delete ReleaseWebhook
        return await repository.DeleteReleaseWebhook(id);
    }
}
