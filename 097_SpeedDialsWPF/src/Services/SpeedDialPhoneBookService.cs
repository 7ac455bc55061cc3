/*
 * Sits between the view side and the phone book repository. It converts presentation models to
 * contract DTOs with AutoMapper on the way out and converts DTOs back to presentation models on
 * the way in. Each call awaits one repository method; when the envelope reports failure, its
 * Errors are moved into a fresh envelope of the presentation type and nothing is mapped. Deletion
 * passes the repository's envelope straight through, and history paging rebuilds the paged
 * envelope field by field.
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
    public class SpeedDialPhoneBookService : ISpeedDialPhoneBookService
    {
        private readonly ISpeedDialPhoneBookRepository repository;
        private readonly IMapper mapper;

        public SpeedDialPhoneBookService(ISpeedDialPhoneBookRepository repository, IMapper mapper)
        {
            this.repository = repository;
            this.mapper = mapper;
        }

        public async Task<ResponseDTO<List<SpeedDialPhoneBook>>> GetPhoneBooks(int companyId)
        {
            var response = await repository.GetPhoneBooks(companyId);
            if (!response.Success)
            {
                // The failure envelope carries only the errors, and response.Data is left
                // unmapped.
                return new ResponseDTO<List<SpeedDialPhoneBook>>(response.Errors);
            }

            // AutoMapper maps the whole list in one call, so an empty list comes back as an empty
            // list of presentation models.
            return new ResponseDTO<List<SpeedDialPhoneBook>>(mapper.Map<List<SpeedDialPhoneBook>>(response.Data));
        }

        public async Task<ResponseDTO<SpeedDialPhoneBook>> GetPhoneBook(int companyId, int phoneBookId)
        {
            var response = await repository.GetPhoneBook(companyId, phoneBookId);
            if (!response.Success)
            {
                return new ResponseDTO<SpeedDialPhoneBook>(response.Errors);
            }

            return new ResponseDTO<SpeedDialPhoneBook>(mapper.Map<SpeedDialPhoneBook>(response.Data));
        }

        public async Task<ResponseDTO<SpeedDialPhoneBook>> CreatePhoneBook(SpeedDialPhoneBook phoneBook)
        {
            // The model is mapped to the contract DTO before sending, and the result is mapped
            // back from what the gateway returned rather than reusing the argument.
            var response = await repository.CreatePhoneBook(mapper.Map<SpeedDialPhoneBookDTO>(phoneBook));
            if (!response.Success)
            {
                return new ResponseDTO<SpeedDialPhoneBook>(response.Errors);
            }

            return new ResponseDTO<SpeedDialPhoneBook>(mapper.Map<SpeedDialPhoneBook>(response.Data));
        }

        public async Task<ResponseDTO<SpeedDialPhoneBook>> UpdatePhoneBook(SpeedDialPhoneBook phoneBook)
        {
            var response = await repository.UpdatePhoneBook(mapper.Map<SpeedDialPhoneBookDTO>(phoneBook));
            if (!response.Success)
            {
                return new ResponseDTO<SpeedDialPhoneBook>(response.Errors);
            }

            return new ResponseDTO<SpeedDialPhoneBook>(mapper.Map<SpeedDialPhoneBook>(response.Data));
        }

        public async Task<ResponseDTO> DeletePhoneBook(int companyId, int phoneBookId)
        {
            // ResponseDTO carries no typed data to convert, so the repository envelope is returned
            // as-is.
            return await repository.DeletePhoneBook(companyId, phoneBookId);
        }

        /// <summary>
        /// The speedDialId argument is forwarded as the phone book id that the repository puts in
        /// the History path.
        /// </summary>
        public async Task<PagedResponseDTO<List<SpeedDialPhoneBookHistory>>> GetHistories(int companyId, int speedDialId, PaginationFilter filter)
        {
            var response = await repository.GetHistories(companyId, speedDialId, filter);
            if (!response.Success)
            {
                return new PagedResponseDTO<List<SpeedDialPhoneBookHistory>>(response.Errors);
            }

            // The constructor takes only data, page number and page size, so the remaining page
            // metadata is copied across one property at a time; dropping any of these assignments
            // would leave that field at its default.
            var newResponse = new PagedResponseDTO<List<SpeedDialPhoneBookHistory>>(mapper.Map<List<SpeedDialPhoneBookHistory>>(response.Data),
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
