/*
 * Declares the DTO-level calls for release notes, each returning a CommonDTO ResponseDTO; a single
 * note is always addressed within a softwareId.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using CommonDTO;
using ReleaseSystem.Contracts.DTOs;

namespace ReleaseNotesWPF.Interfaces.Repositories
{
    public interface IReleaseNoteRepository
    {
        Task<ResponseDTO<List<ReleaseNoteDTO>>> GetAllReleaseNotes();

        Task<ResponseDTO<ReleaseNoteDTO>> GetReleaseNote(int softwareId, int id);

        /// <summary>
        /// Looks a note up by its version string instead of its numeric id.
        /// </summary>
        Task<ResponseDTO<ReleaseNoteDTO>> GetReleaseNote(int softwareId, string version);

        Task<ResponseDTO<ReleaseNoteDTO>> CreateReleaseNote(ReleaseNoteDTO releaseNote);

        Task<ResponseDTO<ReleaseNoteDTO>> UpdateReleaseNote(ReleaseNoteDTO releaseNote);

        Task<ResponseDTO> DeleteReleaseNote(int softwareId, int id);
    }
}
