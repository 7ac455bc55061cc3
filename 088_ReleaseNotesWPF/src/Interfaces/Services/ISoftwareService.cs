/*
 * Mirrors ISoftwareRepository with Software rows in place of DTOs; delete takes only the id and
 * returns an untyped ResponseDTO.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using CommonDTO;
using ReleaseNotesWPF.Presentations;

namespace ReleaseNotesWPF.Interfaces.Services
{
    public interface ISoftwareService
    {
        Task<ResponseDTO<List<Software>>> GetSoftwares();

        Task<ResponseDTO<Software>> GetSoftware(int id);

        Task<ResponseDTO<Software>> CreateSoftware(Software software);

        Task<ResponseDTO<Software>> UpdateSoftware(Software software);

        Task<ResponseDTO> DeleteSoftware(int id);
    }
}
