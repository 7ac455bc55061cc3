/*
 * Fetches speed-dial phone book extensions and their change history from the repository and
 * converts between repository DTOs and presentation models with AutoMapper. Every method forwards
 * its arguments to the matching repository call and awaits the result. On failure it returns a new
 * response that carries only the repository's errors. On success the data is mapped into the
 * presentation type. Create and update also map the incoming model to a DTO before sending it.
 * Delete returns the repository response unchanged.
 */
using AutoMapper;
using CommonDTO;
using CommonDTO.Filters;
using ContactService.Contracts.DTOs;
using SpeedDialsWPF.Interfaces.Repositories;
using SpeedDialsWPF.Interfaces.Services;
using SpeedDialsWPF.Presentations;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SpeedDialsWPF.Services

{
    public class SpeedDialPhoneBookExtensionService : ISpeedDialPhoneBookExtensionService
    {

        #region Methods
        /// <summary>
        /// Both dependencies come in through the constructor and are never reassigned, so all calls
        /// share the same repository and mapper.
        /// </summary>
        private readonly ISpeedDialPhoneBookExtensionRepository repository;
        private readonly IMapper mapper;

        public SpeedDialPhoneBookExtensionService(ISpeedDialPhoneBookExtensionRepository repository,
            IMapper mapper)
        {
            this.repository = repository;
            this.mapper = mapper;
        }

        /// <summary>
        /// A failed repository call produces a response holding only the errors, so callers must
        /// check Success before reading Data. On success the whole DTO list is mapped in one call.
        /// </summary>
        public async Task<ResponseDTO<List<SpeedDialPhoneBookExtension>>> GetBookExtensions(int companyId)
        {
            ResponseDTO<List<SpeedDialPhoneBookExtensionDTO>> response = await repository.GetBookExtensions(companyId);
            if (!response.Success)
            {
                return new ResponseDTO<List<SpeedDialPhoneBookExtension>>(response.Errors);
            }
            return new ResponseDTO<List<SpeedDialPhoneBookExtension>>(mapper.Map<List<SpeedDialPhoneBookExtension>>(response.Data));
        }

        public async Task<ResponseDTO<SpeedDialPhoneBookExtension>> GetPhoneBookExtension(int companyId, int id)
        {
           var response= await repository.GetPhoneBookExtension(companyId, id);
            if (!response.Success)
            {
                return new ResponseDTO<SpeedDialPhoneBookExtension>(response.Errors);
            }
            return new ResponseDTO<SpeedDialPhoneBookExtension>(mapper.Map<SpeedDialPhoneBookExtension>(response.Data));
        }

        /// <summary>
        /// The result is mapped from the DTO the repository sent back, not from the argument, so
        /// the caller gets the stored state rather than its own input.
        /// </summary>
        public async Task<ResponseDTO<SpeedDialPhoneBookExtension>> CreatePhoneBookExtension(SpeedDialPhoneBookExtension phoneBookExtension)
        {
           var response=await repository.CreatePhoneBookExtension(mapper.Map<SpeedDialPhoneBookExtensionDTO>(phoneBookExtension));
            if (!response.Success)
            {
                return new ResponseDTO<SpeedDialPhoneBookExtension>(response.Errors);
            }
            return new ResponseDTO<SpeedDialPhoneBookExtension>(mapper.Map<SpeedDialPhoneBookExtension>(response.Data));
        }

        public async Task<ResponseDTO<SpeedDialPhoneBookExtension>> UpdatePhoneBookExtension(SpeedDialPhoneBookExtension phoneBookExtension)
        {
            var response = await repository.UpdatePhoneBookExtension(mapper.Map<SpeedDialPhoneBookExtensionDTO>(phoneBookExtension));
            if (!response.Success)
            {
                return new ResponseDTO<SpeedDialPhoneBookExtension>(response.Errors);
            }
            return new ResponseDTO<SpeedDialPhoneBookExtension>(mapper.Map<SpeedDialPhoneBookExtension>(response.Data));
        }

        /// <summary>
        /// Delete needs no mapping because the plain ResponseDTO carries no data, so success and
        /// errors reach the caller exactly as the repository produced them.
        /// </summary>
        public async Task<ResponseDTO> DeletePhoneBookExtension(int companyId,int id)
        {
            return await repository.DeletePhoneBookExtension(companyId, id);
        }

        public async Task<PagedResponseDTO<List<SpeedDialPhoneBookExtensionHistory>>> GetHistories(int companyId, int phoneBookExtensionId, PaginationFilter filter)
        {
            var response=await repository.GetHistories(companyId,phoneBookExtensionId,filter);
            if (!response.Success)
            {
                return new PagedResponseDTO<List<SpeedDialPhoneBookExtensionHistory>>(response.Errors);
            }
            // The constructor takes only the data, page number and page size. The remaining paging
            // fields are copied one by one below, so a new paging field on PagedResponseDTO would
            // keep its default here unless a line is added for it.
            var newResponse = new PagedResponseDTO<List<SpeedDialPhoneBookExtensionHistory>>(mapper.Map<List<SpeedDialPhoneBookExtensionHistory>>(response.Data), response.PageNumber, response.PageSize);
            newResponse.FirstPage = response.FirstPage;
            newResponse.LastPage = response.LastPage;
            newResponse.TotalPages = response.TotalPages;
            newResponse.TotalRecords = response.TotalRecords;
            newResponse.NextPage = response.NextPage;
            newResponse.PreviousPage = response.PreviousPage;
            return newResponse;
        }
        #endregion
    }
}
