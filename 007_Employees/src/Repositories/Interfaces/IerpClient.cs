/*
 * ERP client contract. Operator and company reads return bare lists with no status, while location
 * and department calls wrap results in ErpResponseDTO. The document calls take a language string
 * alongside the document and operator ids.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using ErpService.Contracts.DTO;

namespace Employees.Repositories.Interfaces
{
    public interface IerpClient
    {
        Task<List<WLOperatorDTO>> GetWLOperators();

        Task<List<CompanyDTO>> GetActiveCompanies(int wlOperatorID);

        Task<ErpResponseDTO<List<CompanyLocationDTO>>> GetCompanyLocations(int companyID);

        Task<ErpResponseDTO<List<DepartmentDTO>>> GetDepartments(int wlOperatorId);

        Task<ErpResponseDTO<DepartmentDTO>> CreateDepartment(DepartmentDTO departmentDTO);

        Task<ERPDocumentDTO> GetERPDoc(int documentID, int WlOperatorId, string language);

        Task<JalvoTraAttachedFilesDTO> GetErpDocumentAttachedFiles(int documentID, int wlOperatorId, string language);
    }
}
