/*
 * Data access for speed dials as ContactService DTOs: a company-scoped list, single read, delete
 * and paged history, with create and update taking the DTO alone.
 */
using CommonDTO;
using CommonDTO.Filters;
using ContactService.Contracts.DTOs;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SpeedDialsWPF.Interfaces.Repositories
{
    public interface ISpeedDialRepository
    {
        Task<ResponseDTO<List<SpeedDialDTO>>> GetSpeedDials(int companyId);
        Task<ResponseDTO<SpeedDialDTO>> GetSpeedDial(int companyId, int id);
        Task<ResponseDTO<SpeedDialDTO>> CreateSpeedDial(SpeedDialDTO speedDial);
        Task<ResponseDTO<SpeedDialDTO>> UpdateSpeedDial(SpeedDialDTO speedDial);
        Task<ResponseDTO> DeleteSpeedDial(int companyId, int id);
        /// <summary>
        /// Only history is paged; GetSpeedDials returns the company's full list.
        /// </summary>
        Task<PagedResponseDTO<List<SpeedDialHistoryDTO>>> GetHistories(int companyId, int speedDialId, PaginationFilter filter);
    }
}
