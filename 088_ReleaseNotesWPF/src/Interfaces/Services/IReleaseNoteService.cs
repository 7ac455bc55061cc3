/*
 * Mirrors IReleaseNoteRepository one for one, but in ReleaseNote presentation rows instead of
 * DTOs, so its callers deal only in rows.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using CommonDTO;
using ReleaseNotesWPF.Presentations;

namespace ReleaseNotesWPF.Interfaces.Services
{
    public interface IReleaseNoteService
    {
        Task<ResponseDTO<List<ReleaseNote>>> GetAllReleaseNotes();

        Task<ResponseDTO<ReleaseNote>> GetReleaseNote(int softwareId, int id);

        /// <summary>
        /// Same lookup as the one by id, keyed by version string instead.
        /// </summary>
        Task<ResponseDTO<ReleaseNote>> GetReleaseNote(int softwareId, string version);

        Task<ResponseDTO<ReleaseNote>> CreateReleaseNote(ReleaseNote releaseNote);

        Task<ResponseDTO<ReleaseNote>> UpdateReleaseNote(ReleaseNote releaseNote);

        Task<ResponseDTO> DeleteReleaseNote(int softwareId, int id);
    }
}
