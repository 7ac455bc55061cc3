using CommonDTO;
using CompanyService.Contracts.DTOs;
using System.Threading.Tasks;

namespace CompanyWPF.Interfaces.Repositories
{
    /// <summary>
    /// Looks a company up in the CVR registry; implemented by CompanyLookupRepository.
    /// </summary>
    public interface ICompanyLookupRepository
    {
        Task<ResponseDTO<CVRLookupDTO>> SearchCVR(string cvrNumber);
    }
}
