/*
 * Asynchronous contract for reading and changing the financing partners of one operator, including
 * per-column change history with paging. Results arrive wrapped in ResponseDTO or
 * PagedResponseDTO, whose Success flag, Errors and Data the list view checks.
 */
using CommonDTO;
using CommonDTO.Filters;
using CustomerContracts.Contracts.DTOs;
using CustomerContracts.Model;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CustomerContracts.Services
{
    public interface IFinancingPartnerService
    {
        /// <summary>
        /// The list view passes false for showActive.
        /// </summary>
        Task<ResponseDTO<List<FinancingPartner>>> GetFinancingPartners(int wlOperatorId, bool showActive = false);
        Task<ResponseDTO<List<FinancingPartnerSimpleDTO>>> GetFinancingPartnersSimple(int wlOperatorId, bool showActive);
        Task<ResponseDTO<FinancingPartner>> CreateFinancingPartner(FinancingPartner financingPartner);
        Task<ResponseDTO<FinancingPartner>> UpdateFinancingPartner(FinancingPartner financingPartner);
        /// <summary>
        /// Carries no data, so the list view wraps its outcome into a typed response itself.
        /// </summary>
        Task<ResponseDTO> DeleteFinancingPartner(int wlOperatorId, int id);
        Task<ResponseDTO<List<string>>> GetColumnNames(int wlOperatorId, int partnerId);
        Task<PagedResponseDTO<List<FinancingPartnerHistoryDTO>>> GetHistories(int wlOperatorId, int partnerId, string columnName, PaginationFilter filter);
    }
}
