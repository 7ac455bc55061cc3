/*
 * Declares the DTO-level calls for one company's contact persons: list, bulk create, bulk update
 * and single delete, each wrapped in ResponseDTO.
 */
using CommonDTO;
using CompanyService.Contracts.DTOs;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CompanyWPF.Interfaces.Repositories
{
    /// <summary>
    /// A company's contact persons on the company service; implemented by ContactPersonRepository.
    /// </summary>
    public interface IContactPersonRepository
    {
        Task<ResponseDTO<List<ContactPersonDTO>>> GetContactPersons(int companyId);

        /// <summary>
        /// Create and update take and return whole lists, so one call can carry every new or edited
        /// row.
        /// </summary>
        Task<ResponseDTO<List<ContactPersonDTO>>> CreateContactPersons(int companyId, List<ContactPersonDTO> contactPersons);

        Task<ResponseDTO<List<ContactPersonDTO>>> UpdateContactPersons(int companyId, List<ContactPersonDTO> contactPersons);

        /// <summary>
        /// Deletes by id and returns a ResponseDTO with no payload.
        /// </summary>
        Task<ResponseDTO> DeleteContactPerson(int companyId, int id);
    }
}
