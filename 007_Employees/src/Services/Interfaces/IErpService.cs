/*
 * ERP operations at the presentation level, where operators, companies and departments come back
 * as presentation types without a response wrapper. The document calls still return ERP DTOs.
 * CreateDepartment takes a DepartmentDTO but returns a presentation Department.
 */
using ErpService.Contracts.DTO;
using System.Collections.Generic;
using System.Threading.Tasks;
using Employees.Presentations;
using Employees.Presentations.Dialog;

namespace Employees.Services.Interfaces
{
    public interface IErpService
    {
        Task<List<WLOperators>> GetWLOperators();

        Task<List<global::Employees.Presentations.Company>> GetActiveCompanies(int wlOperatorID);

        Task<List<global::Employees.Presentations.Department>> GetDepartments(int wlOperatorId);

        Task<global::Employees.Presentations.Department> CreateDepartment(DepartmentDTO department);

        Task<ERPDocumentDTO> GetERPDoc(int documentID, int wlOperatorId, string language);

        Task<JalvoTraAttachedFilesDTO> GetErpDocumentAttachedFiles(int documentID, int wlOperatorId, string language);
    }
}
