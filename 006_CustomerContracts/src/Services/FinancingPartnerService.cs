/*
 * Handles financing partners for an operator. List, create and update go through
 * IFinancingPartnerRepository, with AutoMapper converting between FinancingPartner and
 * FinancingPartnerDTO; a failure returns only the repository's errors before any mapping. The
 * simple list, delete, column names and paged change histories are passed straight through with
 * their DTO results.
 */
using AutoMapper;
using CommonDTO;
using CommonDTO.Filters;
using CustomerContracts.Contracts.DTOs;
using CustomerContracts.Model;
using CustomerContracts.Repositories;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CustomerContracts.Services
{
    public class FinancingPartnerService : IFinancingPartnerService
    {
        private readonly IFinancingPartnerRepository repository;

        private readonly IMapper mapper;
        public FinancingPartnerService(IFinancingPartnerRepository repository, IMapper mapper)
        {
            this.repository = repository;
            this.mapper = mapper;
        }

        /// <summary>
        /// showActive is forwarded unchanged, and the repository's list is mapped to
        /// FinancingPartner models only when Success is true.
        /// </summary>
        public async Task<ResponseDTO<List<FinancingPartner>>> GetFinancingPartners(int wlOperatorId, bool showActive)
        {
            var response = await repository.GetFinancingPartners(wlOperatorId, showActive);

            if (!response.Success)
            {
                return new ResponseDTO<List<FinancingPartner>>(response.Errors);
            }

            return new ResponseDTO<List<FinancingPartner>>(mapper.Map<List<FinancingPartner>>(response.Data));
        }

        /// <summary>
        /// Unlike GetFinancingPartners, this returns the repository's FinancingPartnerSimpleDTO
        /// list without mapping it to models.
        /// </summary>
        public async Task<ResponseDTO<List<FinancingPartnerSimpleDTO>>> GetFinancingPartnersSimple(int wlOperatorId, bool showActive)
        {
            return await repository.GetFinancingPartnersSimple(wlOperatorId, showActive);
        }

        public async Task<ResponseDTO<FinancingPartner>> CreateFinancingPartner(FinancingPartner financingPartner)
        {
            // The partner is mapped to FinancingPartnerDTO for saving and the saved record is
            // mapped back, so the caller gets a new FinancingPartner rather than its own instance.
            var response = await repository.CreateFinancingPartner(mapper.Map<FinancingPartnerDTO>(financingPartner));

            if (!response.Success)
            {
                return new ResponseDTO<FinancingPartner>(response.Errors);
            }

            return new ResponseDTO<FinancingPartner>(mapper.Map<FinancingPartner>(response.Data));
        }

        public async Task<ResponseDTO<FinancingPartner>> UpdateFinancingPartner(FinancingPartner financingPartner)
        {
            var response = await repository.UpdateFinancingPartner(mapper.Map<FinancingPartnerDTO>(financingPartner));

            if (!response.Success)
            {
                return new ResponseDTO<FinancingPartner>(response.Errors);
            }

            return new ResponseDTO<FinancingPartner>(mapper.Map<FinancingPartner>(response.Data));
        }

        public async Task<ResponseDTO> DeleteFinancingPartner(int wlOperatorId, int id)
        {
            return await repository.DeleteFinancingPartner(wlOperatorId, id);
        }

        public async Task<ResponseDTO<List<string>>> GetColumnNames(int wlOperatorId, int partnerId)
        {
            return await repository.GetColumnNames(wlOperatorId, partnerId);
        }

        /// <summary>
        /// Paging is driven by the PaginationFilter and columnName, both handed to the repository
        /// unchanged, and the PagedResponseDTO comes back as it is.
        /// </summary>
        public async Task<PagedResponseDTO<List<FinancingPartnerHistoryDTO>>> GetHistories(int wlOperatorId, int partnerId, string columnName, PaginationFilter filter)
        {
            return await repository.GetHistories(wlOperatorId, partnerId, columnName, filter);
        }
    }
}
