/*
 * Presentation-level counterpart of ISpeedDialRepository, with SpeedDial and SpeedDialHistory in
 * place of the DTOs.
 */
using CommonDTO;
using CommonDTO.Filters;
using SpeedDialsWPF.Presentations;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SpeedDialsWPF.Interfaces.Services
{
    public interface ISpeedDialService
    {
        Task<ResponseDTO<List<SpeedDial>>> GetSpeedDials(int companyId);
        Task<ResponseDTO<SpeedDial>> GetSpeedDial(int companyId, int id);
        Task<ResponseDTO<SpeedDial>> CreateSpeedDial(SpeedDial speedDial);
        Task<ResponseDTO<SpeedDial>> UpdateSpeedDial(SpeedDial speedDial);
        Task<ResponseDTO> DeleteSpeedDial(int companyId, int id);
        /// <summary>
        /// Unlike the other calls, history is paged by a PaginationFilter and wrapped in a
        /// PagedResponseDTO.
        /// </summary>
        Task<PagedResponseDTO<List<SpeedDialHistory>>> GetHistories(int companyId, int speedDialId, PaginationFilter filter);
    }
}
