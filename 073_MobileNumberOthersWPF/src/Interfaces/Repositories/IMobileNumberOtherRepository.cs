/*
 * Data access contract for a company's other mobile numbers at DTO level. It covers list, get,
 * create, update and delete by company and id, a page of one number's change history that can be
 * narrowed to a column, and the history column names.
 */
using CommonDTO;
using CommonDTO.Filters;
using ContactService.Contracts.DTOs;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MobileNumberOthersWPF.Interfaces.Repositories
{
    public interface IMobileNumberOtherRepository
    {
        Task<ResponseDTO<List<MobileNumberOtherDTO>>> GetMobileNumbers(int companyId);
        Task<ResponseDTO<MobileNumberOtherDTO>> GetMobileNumber(int companyId, int id);
        Task<ResponseDTO<MobileNumberOtherDTO>> CreateMobileNumber(MobileNumberOtherDTO mobileNumberOther);
        Task<ResponseDTO<MobileNumberOtherDTO>> UpdateMobileNumber(MobileNumberOtherDTO mobileNumberOther);
        Task<ResponseDTO> DeleteMobileNumber(int companyId, int id);
        Task<PagedResponseDTO<List<MobileNumberOtherHistoryDTO>>> GetHistory(int companyId, int id, string columnName, PaginationFilter filter);
        Task<ResponseDTO<List<string>>> GetHistoryColumnNames(int companyId, int id);
    }
}
