/*
 * Declares asynchronous calls for reading and maintaining release notes, looked up by software id,
 * software id plus version, or note id. Results come back as plain DTOs, lists or a bool, not
 * inside a response wrapper.
 */
using ErpService.Contracts.DTO;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ApiClients.ReleaseNotesAPI
{
    public interface IReleaseNotesClient
    {
        Task<List<ReleaseNoteDTO>> GetReleaseNotes(int softwareId);
        /// <summary>
        /// Overload that narrows the list by a version string as well as the software id.
        /// </summary>
        Task<List<ReleaseNoteDTO>> GetReleaseNotes(int softwareId, string version);
        Task<ReleaseNoteDTO> GetReleaseNote(int releaseId);
        Task<ReleaseNoteDTO> CreateReleaseNote(ReleaseNoteDTO releaseNote);
        Task<ReleaseNoteDTO> UpdateReleaseNote(ReleaseNoteDTO releaseNote);
        Task<bool> RemoveReleaseNote(int releaseNoteId);
        Task<VersionDTO> GetLastVersion(int softwareId);
        Task<List<ReleaseNoteDTO>> GetLastestReleaseNotes(int softwareId);
    }

}
