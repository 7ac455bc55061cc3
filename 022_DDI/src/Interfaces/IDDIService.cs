using System.Collections.Generic;
using System.Threading.Tasks;
using CommonDTO;
using DDI.Presentation;

namespace DDI.Interfaces
{
    /// <summary>
    /// Loads a company's direct-dial numbers as grid rows and sends created, changed and deleted
    /// rows back to the DDI service.
    /// </summary>
    public interface IDDIService
    {
        /// <summary>
        /// The lookup lists are handed to every row so it can show company, employee and location
        /// names.
        /// </summary>
        Task<ResponseDTO<List<DisplayDDI>>> GetRows(int companyId, List<Company> companies, List<Employee> employees, List<CompanyLocation> companyLocations);
        Task<ResponseDTO> CreateRows(List<DisplayDDI> rows);
        Task<ResponseDTO> UpdateRows(List<DisplayDDI> rows);
        Task<ResponseDTO> DeleteRows(List<DisplayDDI> rows);
    }
}
