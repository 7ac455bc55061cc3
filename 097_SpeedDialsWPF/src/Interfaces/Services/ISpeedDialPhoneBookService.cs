/*
 * Presentation-level counterpart of ISpeedDialPhoneBookRepository, offering the same operations
 * with SpeedDialPhoneBook and SpeedDialPhoneBookHistory types.
 */
using CommonDTO;
using CommonDTO.Filters;
using SpeedDialsWPF.Presentations;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SpeedDialsWPF.Interfaces.Services
{
    public interface ISpeedDialPhoneBookService
    {
        Task<ResponseDTO<List<SpeedDialPhoneBook>>> GetPhoneBooks(int companyId);
        Task<ResponseDTO<SpeedDialPhoneBook>> GetPhoneBook(int companyId, int phoneBookId);
        /// <summary>
        /// Create and update take the whole row, so its company and id travel inside it rather than
        /// as arguments.
        /// </summary>
        Task<ResponseDTO<SpeedDialPhoneBook>> CreatePhoneBook(SpeedDialPhoneBook phoneBook);
        Task<ResponseDTO<SpeedDialPhoneBook>> UpdatePhoneBook(SpeedDialPhoneBook phoneBook);
        Task<ResponseDTO> DeletePhoneBook(int companyId, int phoneBookId);
        Task<PagedResponseDTO<List<SpeedDialPhoneBookHistory>>> GetHistories(int companyId, int speedDialId, PaginationFilter filter);
    }
}
