/*
 * Declares the DTO-level calls for software records, each returning a ResponseDTO. Single records
 * are addressed by int id, and delete returns no data.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using CommonDTO;
using ReleaseSystem.Contracts.DTOs;

namespace ReleaseNotesWPF.Interfaces.Repositories
{
    public interface ISoftwareRepository
    {
        Task<ResponseDTO<List<SoftwareDTO>>> GetSoftwares();

        Task<ResponseDTO<SoftwareDTO>> GetSoftware(int id);

        Task<ResponseDTO<SoftwareDTO>> CreateSoftware(SoftwareDTO software);

        Task<ResponseDTO<SoftwareDTO>> UpdateSoftware(SoftwareDTO software);

        Task<ResponseDTO> DeleteSoftware(int id);
    }
}
