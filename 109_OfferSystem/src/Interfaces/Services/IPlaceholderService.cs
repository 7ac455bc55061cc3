using System.Collections.Generic;
using System.Threading.Tasks;
using CommonDTO;
using OfferSystem.Presentations;

namespace OfferSystem.Interfaces.Services
{
    /// <summary>
    /// Placeholders are shared by all operators; only the example values are filled per operator, company and employee.
    /// </summary>
    public interface IPlaceholderService
    {
        Task<ResponseDTO<List<Placeholder>>> GetPlaceholders();
        Task<ResponseDTO<List<KeyValuePair<string, string>>>> GetPlaceholdersExample(int wlOperatorId, int companyId, int employeeId);
        Task<ResponseDTO<Placeholder>> CreatePlaceholder(Placeholder placeholder);
        Task<ResponseDTO<Placeholder>> UpdatePlaceholder(Placeholder placeholder);
        Task<ResponseDTO> DeletePlaceholder(int id);
    }
}
