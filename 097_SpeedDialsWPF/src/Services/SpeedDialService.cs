/*
 * Maps speed dials between the presentation model and the contract DTO around each
 * ISpeedDialRepository call, using the injected AutoMapper instance in both directions. A failed
 * envelope becomes a new envelope of the presentation type that holds only its Errors, while a
 * successful one has its Data mapped. Delete returns the repository's result untouched.
 * GetHistories rebuilds the paged envelope with mapped items and copied page metadata.
 */
using AutoMapper;
using CommonDTO;
using CommonDTO.Filters;
using ContactService.Contracts.DTOs;
using SpeedDialsWPF.Interfaces.Repositories;
using SpeedDialsWPF.Interfaces.Services;
using SpeedDialsWPF.Presentations;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SpeedDialsWPF.Services
{
    public class SpeedDialService : ISpeedDialService
    {
        private readonly ISpeedDialRepository repository;
        private readonly IMapper mapper;

        public SpeedDialService(ISpeedDialRepository repository, IMapper mapper)
        {
            this.repository = repository;
            this.mapper = mapper;
        }

        public async Task<ResponseDTO<List<SpeedDial>>> GetSpeedDials(int companyId)
        {
            var response = await repository.GetSpeedDials(companyId);
            if (!response.Success)
            {
                // On failure the DTO data is never mapped, so the mapping profiles are not
                // exercised for error replies.
                return new ResponseDTO<List<SpeedDial>>(response.Errors);
            }

            return new ResponseDTO<List<SpeedDial>>(mapper.Map<List<SpeedDial>>(response.Data));
        }

        public async Task<ResponseDTO<SpeedDial>> GetSpeedDial(int companyId, int id)
        {
            var response = await repository.GetSpeedDial(companyId, id);
            if (!response.Success)
            {
                return new ResponseDTO<SpeedDial>(response.Errors);
            }

            return new ResponseDTO<SpeedDial>(mapper.Map<SpeedDial>(response.Data));
        }

        public async Task<ResponseDTO<SpeedDial>> CreateSpeedDial(SpeedDial speedDial)
        {
            // The model is mapped to SpeedDialDTO before the request, and the returned DTO is
            // mapped back so the caller sees the gateway's copy, not the one it passed in.
            var response = await repository.CreateSpeedDial(mapper.Map<SpeedDialDTO>(speedDial));
            if (!response.Success)
            {
                return new ResponseDTO<SpeedDial>(response.Errors);
            }

            return new ResponseDTO<SpeedDial>(mapper.Map<SpeedDial>(response.Data));
        }

        public async Task<ResponseDTO<SpeedDial>> UpdateSpeedDial(SpeedDial speedDial)
        {
            var response = await repository.UpdateSpeedDial(mapper.Map<SpeedDialDTO>(speedDial));
            if (!response.Success)
            {
                return new ResponseDTO<SpeedDial>(response.Errors);
            }

            return new ResponseDTO<SpeedDial>(mapper.Map<SpeedDial>(response.Data));
        }

        public async Task<ResponseDTO> DeleteSpeedDial(int companyId, int id)
        {
            // ResponseDTO is already the type the caller expects, so nothing is mapped.
            return await repository.DeleteSpeedDial(companyId, id);
        }

        public async Task<PagedResponseDTO<List<SpeedDialHistory>>> GetHistories(int companyId, int speedDialId, PaginationFilter filter)
        {
            var response = await repository.GetHistories(companyId, speedDialId, filter);
            if (!response.Success)
            {
                return new PagedResponseDTO<List<SpeedDialHistory>>(response.Errors);
            }

            // Only the items are mapped; the page number and size go into the constructor and the
            // other page fields are copied below, so for example TotalRecords 57 and TotalPages 6
            // pass through unchanged.
            var newResponse = new PagedResponseDTO<List<SpeedDialHistory>>(mapper.Map<List<SpeedDialHistory>>(response.Data),
            response.PageNumber, response.PageSize);
            newResponse.FirstPage = response.FirstPage;
            newResponse.LastPage = response.LastPage;
            newResponse.TotalPages = response.TotalPages;
            newResponse.TotalRecords = response.TotalRecords;
            newResponse.NextPage = response.NextPage;
            newResponse.PreviousPage = response.PreviousPage;
            return newResponse;
        }
    }
}
