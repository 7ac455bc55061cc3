/*
 * Service counterpart of the repository contract: listing, reading, creating and updating hand out
 * MobileNumberOther rows instead of DTOs. Delete, the paged history and its column names keep the
 * repository's signatures, so history rows stay MobileNumberOtherHistoryDTO.
 */
using CommonDTO;
using CommonDTO.Filters;
using ContactService.Contracts.DTOs;
using MobileNumberOthersWPF.Presentations;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MobileNumberOthersWPF.Interfaces.Services
{
    public interface IMobileNumberOtherService
    {
        Task<ResponseDTO<List<MobileNumberOther>>> GetMobileNumbers(int companyId);
        Task<ResponseDTO<MobileNumberOther>> GetMobileNumber(int companyId, int id);
        Task<ResponseDTO<MobileNumberOther>> CreateMobileNumber(MobileNumberOther mobileNumberOther);
        Task<ResponseDTO<MobileNumberOther>> UpdateMobileNumber(MobileNumberOther mobileNumberOther);
        /// <summary>
        /// Takes only the keys and returns a response without payload.
        /// </summary>
        Task<ResponseDTO> DeleteMobileNumber(int companyId, int id);
        /// <summary>A null columnName asks for the history of all columns.</summary>
        Task<PagedResponseDTO<List<MobileNumberOtherHistoryDTO>>> GetHistory(int companyId, int id, string columnName, PaginationFilter filter);
        Task<ResponseDTO<List<string>>> GetHistoryColumnNames(int companyId, int id);
    }
}
