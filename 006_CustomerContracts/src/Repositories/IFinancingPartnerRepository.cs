/*
 * Declares financing partner storage: full and simple partner lists filtered by the showActive
 * flag, create and update with the full DTO, and delete by operator and id.
 */
using CommonDTO;
using CommonDTO.Filters;
using CustomerContracts.Contracts.DTOs;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CustomerContracts.Repositories
{
    public interface IFinancingPartnerRepository
    {
        Task<ResponseDTO<List<FinancingPartnerDTO>>> GetFinancingPartners(int wlOperatorId, bool showActive);
        Task<ResponseDTO<List<FinancingPartnerSimpleDTO>>> GetFinancingPartnersSimple(int wlOperatorId , bool showActive);
        Task<ResponseDTO<FinancingPartnerDTO>> CreateFinancingPartner(FinancingPartnerDTO financingPartner);
        Task<ResponseDTO<FinancingPartnerDTO>> UpdateFinancingPartner(FinancingPartnerDTO financingPartner);
        Task<ResponseDTO> DeleteFinancingPartner(int wlOperatorId, int id);
        Task<ResponseDTO<List<string>>> GetColumnNames(int wlOperatorId, int partnerId);
        /// <summary>
        /// Returns a paged history for one partner, narrowed by a column name such as those
        /// GetColumnNames returns, with paging driven by the PaginationFilter.
        /// </summary>
        Task<PagedResponseDTO<List<FinancingPartnerHistoryDTO>>> GetHistories(int wlOperatorId, int partnerId, string columnName, PaginationFilter filter);
    }
}
