/*
 * Data access for speed dial phone book extensions as ContactService DTOs. Reads and delete are
 * keyed by company and id, while create and update take only the DTO, with no separate company
 * argument.
 */
using CommonDTO;
using CommonDTO.Filters;
using ContactService.Contracts.DTOs;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SpeedDialsWPF.Interfaces.Repositories
{
    public interface ISpeedDialPhoneBookExtensionRepository
    {
        Task<ResponseDTO<List<SpeedDialPhoneBookExtensionDTO>>> GetBookExtensions(int companyId);
        Task<ResponseDTO<SpeedDialPhoneBookExtensionDTO>> GetPhoneBookExtension(int companyId, int id);
        Task<ResponseDTO<SpeedDialPhoneBookExtensionDTO>> CreatePhoneBookExtension(SpeedDialPhoneBookExtensionDTO phoneBookExtension);
        Task<ResponseDTO<SpeedDialPhoneBookExtensionDTO>> UpdatePhoneBookExtension(SpeedDialPhoneBookExtensionDTO phoneBookExtension);
        Task<ResponseDTO> DeletePhoneBookExtension(int companyId, int id);
        /// <summary>
        /// History comes back one page at a time, as chosen by the PaginationFilter.
        /// </summary>
        Task<PagedResponseDTO<List<SpeedDialPhoneBookExtensionHistoryDTO>>> GetHistories(int companyId, int phoneBookExtensionId, PaginationFilter filter);
    }
}
