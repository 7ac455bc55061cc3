/*
 * Wraps the mobile-number repository for the presentation layer, using AutoMapper to turn the
 * presentation model MobileNumberOther into MobileNumberOtherDTO on the way in and back into
 * MobileNumberOther on the way out. Each CRUD call maps, calls the repository, and on failure
 * builds a new response that carries only the repository's errors and no mapped data. Delete and
 * the two history calls hand the repository's response straight back without any mapping.
 */
using AutoMapper;
using MobileNumberOthersWPF.Interfaces.Repositories;
using MobileNumberOthersWPF.Interfaces.Services;
using MobileNumberOthersWPF.Presentations;
using CommonDTO;
using CommonDTO.Filters;
using ContactService.Contracts.DTOs;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MobileNumberOthersWPF.Services
{
    public class MobileNumberOtherService : IMobileNumberOtherService
    {
        private readonly IMobileNumberOtherRepository repository;
        private readonly IMapper mapper;

        public MobileNumberOtherService(IMobileNumberOtherRepository repository, IMapper mapper)
        {
            this.repository = repository;
            this.mapper = mapper;
        }
            
        public async Task<ResponseDTO<List<MobileNumberOther>>> GetMobileNumbers(int companyId)
        {
            var response = await repository.GetMobileNumbers(companyId);
            
            if (!response.Success)
            {
                // A failed repository response is rewrapped in the presentation type, so callers
                // read Success and Errors the same way, but Data is not mapped.
                return new ResponseDTO<List<MobileNumberOther>>(response.Errors);
            }
            // The list is mapped as a whole, so an empty repository list becomes an empty
            // presentation list.
            return new ResponseDTO<List<MobileNumberOther>>(mapper.Map<List<MobileNumberOther>>(response.Data));
        }

        public async Task<ResponseDTO<MobileNumberOther>> GetMobileNumber(int companyId, int id)
        {
            var response = await repository.GetMobileNumber(companyId, id);
            
            if (!response.Success)
            {
                return new ResponseDTO<MobileNumberOther>(response.Errors);
            }
            return new ResponseDTO<MobileNumberOther>(mapper.Map<MobileNumberOther>(response.Data));
        }

        public async Task<ResponseDTO<MobileNumberOther>> CreateMobileNumber(MobileNumberOther mobileNumberOther)
        {
            // The caller's model is mapped to the DTO before sending, and the result is built from
            // the repository's returned data rather than from the input object.
            var response = await repository.CreateMobileNumber(mapper.Map<MobileNumberOtherDTO>(mobileNumberOther));

            if (!response.Success)
            {
                return new ResponseDTO<MobileNumberOther>(response.Errors);
            }
            return new ResponseDTO<MobileNumberOther>(mapper.Map<MobileNumberOther>(response.Data));
        }
        
        public async Task<ResponseDTO<MobileNumberOther>> UpdateMobileNumber(MobileNumberOther mobileNumberOther)
        {
            // Same pattern as create: the returned record, not the edited input, becomes the new
            // presentation model.
            var response = await repository.UpdateMobileNumber(mapper.Map<MobileNumberOtherDTO>(mobileNumberOther));
            if (!response.Success)
            {
                return new ResponseDTO<MobileNumberOther>(response.Errors);
            }
            return new ResponseDTO<MobileNumberOther>(mapper.Map<MobileNumberOther>(response.Data));
        }

        public async Task<ResponseDTO> DeleteMobileNumber(int companyId, int id)
        {
            // No mapping is needed because the delete response carries no data.
            return await repository.DeleteMobileNumber(companyId, id);
        }

        public async Task<PagedResponseDTO<List<MobileNumberOtherHistoryDTO>>> GetHistory(int companyId, int id, string columnName, PaginationFilter filter)
        {
            // History rows stay as DTOs, and paging metadata such as page number and totals comes
            // through from the repository unchanged.
            return await repository.GetHistory(companyId, id, columnName, filter);
        }

        public async Task<ResponseDTO<List<string>>> GetHistoryColumnNames(int companyId, int id)
        {
            return await repository.GetHistoryColumnNames(companyId, id);
        }
    }
}
