/*
 * Mirrors IContactPersonRepository, but it takes and returns ContactPerson grid rows instead of
 * ContactPersonDTO. Callers therefore work with the row type.
 */
using CommonDTO;
using CompanyWPF.Presentation;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CompanyWPF.Interfaces.Services
{
    /// <summary>
    /// A company's contact persons as grid rows; implemented by ContactPersonService.
    /// </summary>
    public interface IContactPersonService
    {
        Task<ResponseDTO<List<ContactPerson>>> GetContactPersons(int companyId);

        Task<ResponseDTO<List<ContactPerson>>> CreateContactPersons(int companyId, List<ContactPerson> contactPersons);

        Task<ResponseDTO<List<ContactPerson>>> UpdateContactPersons(int companyId, List<ContactPerson> contactPersons);

        /// <summary>
        /// Returns a ResponseDTO with no row data.
        /// </summary>
        Task<ResponseDTO> DeleteContactPerson(int companyId, int id);
    }
}
