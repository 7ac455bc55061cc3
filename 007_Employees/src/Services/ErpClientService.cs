/*
 * Wraps the ERP client so screens get presentation models for operators, companies and
 * departments, plus raw ERP document DTOs. Department lists are kept per operator id in an
 * in-memory dictionary. After a success, repeated GetDepartments calls for one operator reach the
 * client only once.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using AutoMapper;
using Employees.Presentations;
using Employees.Presentations.Dialog;
using Employees.Repositories.Interfaces;
using Employees.Services.Interfaces;
using ErpService.Contracts.DTO;

namespace Employees.Services
{
    public class ErpClientService : IErpService
    {

        private readonly IerpClient erpClient;
        private readonly AutoMapper.IMapper mapper;
        /// <summary>
        /// Keyed by operator id, filled only by GetDepartments and never cleared in this class, so
        /// a cached list lives as long as the service instance. Callers receive the cached List
        /// instance itself, so any change they make to it is seen by later callers.
        /// </summary>
        private Dictionary<int, List<Department>> departmets = new Dictionary<int, List<Department>>();

        public ErpClientService(IerpClient wLOperatorsClient, AutoMapper.IMapper mapper)
        {
            this.erpClient = wLOperatorsClient;
            this.mapper = mapper;
        }

        public async Task<List<WLOperators>> GetWLOperators()
        {
            var response = await erpClient.GetWLOperators();
            // The client result is mapped straight to models, with no success check like the one
            // in GetDepartments.
            return mapper.Map<List<WLOperators>>(response);
        }

        public async Task<List<Company>> GetActiveCompanies(int wlOperatorID)
        {
            var response = await erpClient.GetActiveCompanies(wlOperatorID);
            return mapper.Map<List<Company>>(response);
        }


        public async Task<List<Department>> GetDepartments(int wlOperatorId)
        {
            if (departmets.TryGetValue(wlOperatorId, out var wlDepartmet))
            {
                return wlDepartmet;
            }
            var response = await erpClient.GetDepartments(wlOperatorId);
            if (response.Success)
            {
                var departmetList = mapper.Map<List<Department>>(response.Value);
                departmets[wlOperatorId] = departmetList;
                return departmetList;
            }

            // A failed response is not cached and gives an empty list, so the next call for that
            // operator asks the client again.
            return new List<Department>();
        }

        public async Task<Department> CreateDepartment(DepartmentDTO department)
        {
            var response = await erpClient.CreateDepartment(mapper.Map<DepartmentDTO>(department));
            if (response.Success)
            {
                return mapper.Map<Department>(response.Value);
            }

            // Null signals a failed create, so callers must check for it.
            return null;
        }

        public async Task<ERPDocumentDTO> GetERPDoc(int documentID, int wlOperatorId, string language)
        {
            return await erpClient.GetERPDoc(documentID, wlOperatorId, language);
        }

        public async Task<JalvoTraAttachedFilesDTO> GetErpDocumentAttachedFiles(int documentID, int wlOperatorId, string language)
        {
            return await erpClient.GetErpDocumentAttachedFiles(documentID, wlOperatorId, language);
        }

    }
}
