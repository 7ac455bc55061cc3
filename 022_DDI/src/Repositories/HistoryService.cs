/*
 * Fetches a page of DDI change history through the DDI API client and returns it in presentation
 * form. The result is either a paged list of DDIHistory records mapped by AutoMapper, or an error
 * result that carries the client's errors.
 */
using ApiClients.DDIAPI;
using AutoMapper;
using CommonDTO;
using DDI.Interfaces;
using DDI.Presentation;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace DDI.Repositories
{
    public class HistoryService : IHistoryService
    {
        private readonly IDDIClient historyRepository;
        private readonly IMapper mapper;

        public HistoryService(IDDIClient historyRepository, IMapper mapper)
        {
            this.historyRepository = historyRepository;
            this.mapper = mapper;
        }
        /// <summary>
        /// pageNumber and pageSize default to -1 and are passed to the client unchanged.
        /// </summary>
        public async Task<PagedResponseDTO<List<DDIHistory>>> GetDDIHistory(int companyID, int ddiID, int pageNumber = -1, int pageSize = -1)
        {
            var response = await historyRepository.GetDDIHistory(companyID, ddiID, pageNumber, pageSize);

            if (!response.Success)
            {
                // On failure each client error is copied field by field into an ErrorDTO, and no
                // data or paging values are returned.
                var errors = new List<ErrorDTO>();

                foreach (var error in response.Errors)
                {
                    errors.Add(new ErrorDTO(error.ErrorCode, error.PropertyName, error.Message));
                }
                return new PagedResponseDTO<List<DDIHistory>>(errors);
            }
            else
            {
                var mappedResult = mapper.Map<List<DDIHistory>>(response.Data);
                // Paging values come from the client's response, not from the arguments of the
                // request.
                return new PagedResponseDTO<List<DDIHistory>>(mappedResult, response.PageNumber, response.PageSize);
            }
        }
    }
}
