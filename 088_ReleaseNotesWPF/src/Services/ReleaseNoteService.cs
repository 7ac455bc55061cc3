/*
 * Forwards each release-note operation to the repository and converts between the transport
 * ReleaseNoteDTO and the presentation ReleaseNote with the injected mapper. On failure, only the
 * repository's errors are copied into a new response of the presentation type, so the mapper never
 * runs on a failed result. Create and update map the argument to a DTO on the way in and map the
 * repository's returned DTO on the way out. Callers therefore get what the repository sent back
 * rather than their own object.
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

public class ReleaseNoteService : IReleaseNoteService
{
    private readonly IReleaseNoteRepository repository;
    private readonly IMapper mapper;

    public ReleaseNoteService(IReleaseNoteRepository repository, IMapper mapper)
    {
        this.repository = repository;
        this.mapper = mapper;
    }

    public async Task<ResponseDTO<List<ReleaseNote>>> GetAllReleaseNotes()
    {
        // Load ReleaseNote
        ResponseDTO<List<ReleaseNoteDTO>> response = await repository.GetAllReleaseNotes();

        // The response cannot be returned directly because its generic type differs, so its data
        // is dropped and only Errors is carried over.
        if (!response.Success)
        {
            return new ResponseDTO<List<ReleaseNote>>(response.Errors);
        }

        // The whole list is mapped in one call, so an empty list comes back as an empty list.
        return new ResponseDTO<List<ReleaseNote>>(mapper.Map<List<ReleaseNote>>(response.Data));
    }

    public async Task<ResponseDTO<ReleaseNote>> GetReleaseNote(int softwareId, int id)
    {
        // Load ReleaseNote
        ResponseDTO<ReleaseNoteDTO> response = await repository.GetReleaseNote(softwareId, id);

        if (!response.Success)
        {
            return new ResponseDTO<ReleaseNote>(response.Errors);
        }

        return new ResponseDTO<ReleaseNote>(mapper.Map<ReleaseNote>(response.Data));
    }

    /// <summary>
    /// Same flow as the id overload, but the note is found by its version string within the given
    /// software.
    /// </summary>
    public async Task<ResponseDTO<ReleaseNote>> GetReleaseNote(int softwareId, string version)
    {
        // Load ReleaseNote
        ResponseDTO<ReleaseNoteDTO> response = await repository.GetReleaseNote(softwareId, version);

        if (!response.Success)
        {
            return new ResponseDTO<ReleaseNote>(response.Errors);
        }

        return new ResponseDTO<ReleaseNote>(mapper.Map<ReleaseNote>(response.Data));
    }

    public async Task<ResponseDTO<ReleaseNote>> CreateReleaseNote(ReleaseNote releaseNote)
    {
        // Create ReleaseNote
        ResponseDTO<ReleaseNoteDTO> response = await repository.CreateReleaseNote(mapper.Map<ReleaseNoteDTO>(releaseNote));

        // The DTO the repository returned, not the argument, is what gets mapped back below.
        if (!response.Success)
        {
            return new ResponseDTO<ReleaseNote>(response.Errors);
        }

        return new ResponseDTO<ReleaseNote>(mapper.Map<ReleaseNote>(response.Data));
    }

    public async Task<ResponseDTO<ReleaseNote>> UpdateReleaseNote(ReleaseNote releaseNote)
    {
        // Update ReleaseNote
        ResponseDTO<ReleaseNoteDTO> response = await repository.UpdateReleaseNote(mapper.Map<ReleaseNoteDTO>(releaseNote));

        if (!response.Success)
        {
            return new ResponseDTO<ReleaseNote>(response.Errors);
        }

        return new ResponseDTO<ReleaseNote>(mapper.Map<ReleaseNote>(response.Data));
    }

    /// <summary>
    /// There is no data to convert, so the repository's untyped response is returned unchanged.
    /// </summary>
    public async Task<ResponseDTO> DeleteReleaseNote(int softwareId, int id)
    {
        // Delete ReleaseNote
        return await repository.DeleteReleaseNote(softwareId, id);
    }
}
