/*
 * Data access for speed dial phone books as ContactService DTOs. Reads, delete and history are
 * keyed by company and phone book id; create and update carry everything in the DTO.
 */
using CommonDTO;
using CommonDTO.Filters;
using ContactService.Contracts.DTOs;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SpeedDialsWPF.Interfaces.Repositories
{
    public interface ISpeedDialPhoneBookRepository
    {
        Task<ResponseDTO<List<SpeedDialPhoneBookDTO>>> GetPhoneBooks(int companyId);
        Task<ResponseDTO<SpeedDialPhoneBookDTO>> GetPhoneBook(int companyId, int phoneBookId);
        Task<ResponseDTO<SpeedDialPhoneBookDTO>> CreatePhoneBook(SpeedDialPhoneBookDTO phoneBook);
        Task<ResponseDTO<SpeedDialPhoneBookDTO>> UpdatePhoneBook(SpeedDialPhoneBookDTO phoneBook);
        Task<ResponseDTO> DeletePhoneBook(int companyId, int phoneBookId);
        /// <summary>
        /// Paged by the filter rather than returned whole.
        /// </summary>
        Task<PagedResponseDTO<List<SpeedDialPhoneBookHistoryDTO>>> GetHistories(int companyId, int phoneBookId, PaginationFilter filter);
    }
}
