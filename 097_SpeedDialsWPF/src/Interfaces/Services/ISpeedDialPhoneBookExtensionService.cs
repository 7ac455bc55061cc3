/*
 * Presentation-level counterpart of ISpeedDialPhoneBookExtensionRepository. It has the same six
 * operations with the same keys, but uses SpeedDialsWPF.Presentations types instead of
 * ContactService DTOs.
 */
using CommonDTO;
using CommonDTO.Filters;
using SpeedDialsWPF.Presentations;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SpeedDialsWPF.Interfaces.Services
{
    public interface ISpeedDialPhoneBookExtensionService
    {
        Task<ResponseDTO<List<SpeedDialPhoneBookExtension>>> GetBookExtensions(int companyId);
        Task<ResponseDTO<SpeedDialPhoneBookExtension>> GetPhoneBookExtension(int companyId, int id);
        Task<ResponseDTO<SpeedDialPhoneBookExtension>> CreatePhoneBookExtension(SpeedDialPhoneBookExtension phoneBookExtension);
        Task<ResponseDTO<SpeedDialPhoneBookExtension>> UpdatePhoneBookExtension(SpeedDialPhoneBookExtension phoneBookExtension);
        /// <summary>
        /// Delete returns a plain ResponseDTO with no row to hand back, so success or errors are
        /// all the caller gets.
        /// </summary>
        Task<ResponseDTO> DeletePhoneBookExtension(int companyId, int id);
        Task<PagedResponseDTO<List<SpeedDialPhoneBookExtensionHistory>>> GetHistories(int companyId, int phoneBookExtensionId, PaginationFilter filter);
    }
}
