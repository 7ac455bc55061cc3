/*
 * Connects employee-location operations between the EmployeeCompanyLocation presentation model and
 * the employee-locations client, and forwards wlOperatorId on every call. Create and update map
 * the model to EmployeeCompanyLocationDTO, await the client, and map the returned DTO back. Delete
 * reports only success or errors. Get maps the loaded list and sets each entry's ObjectState to
 * Unchanged. Every method returns the client's errors without mapping when the call fails.
 */
using AutoMapper;
using Employees.Presentations;
using Employees.Repositories.Interfaces;
using Employees.Services.Interfaces;
using CommonDTO;
using EmployeeService.Contracts.DTOs;
using System.Collections.Generic;
using System.Threading.Tasks;
using WPFDialogs.DialogResults;
using WpfControls.Layout;
using System;
using CompanyService.Contracts.DTOs;

namespace Employees.Services
{
    public class EmployeeLocationsService : IEmployeeLocationsService
    {
        private readonly IEmployeeLocationsClient _employeeLocationsClient;
        private readonly IMapper mapper;

        public EmployeeLocationsService(IEmployeeLocationsClient employeeLocationsClient, IMapper mapper)
        {
            _employeeLocationsClient = employeeLocationsClient;
            this.mapper = mapper;
        }

        public async Task<ResponseDTO<EmployeeCompanyLocation>> CreateEmployeeLocation(EmployeeCompanyLocation companyLocation, int wlOperatorId)
        {
            // The client receives the mapped DTO, and the caller gets a fresh model mapped from
            // the client's returned data rather than the object it passed in.
            var request = await _employeeLocationsClient.CreateEmployeeLocation(mapper.Map<EmployeeCompanyLocationDTO>(companyLocation), wlOperatorId);
            if (!request.Success)
            {
                return new ResponseDTO<EmployeeCompanyLocation>(request.Errors);
            }
            return new ResponseDTO<EmployeeCompanyLocation>(mapper.Map<EmployeeCompanyLocation>(request.Data));
        }

        public async Task<ResponseDTO> DeleteEmployeeLocation(int locationId, int wlOperatorId)
        {
            var requst = await _employeeLocationsClient.DeleteEmployeeLocation(locationId, wlOperatorId);
            if (!requst.Success)
            {
                // The untyped ResponseDTO is built from a new List<ErrorDTO> filled with the
                // client's errors.
                return new ResponseDTO(new List<ErrorDTO>(requst.Errors));
            }
            // On success it returns a generic response with Success set and no data, which the
            // caller receives as the untyped ResponseDTO the method declares.
            return new ResponseDTO<EmployeeCompanyLocation>() { Success = true };
        }

        public async Task<ResponseDTO<List<EmployeeCompanyLocation>>> GetEmployeeLocations(int employeeID, int wlOperatorId)
        {
            var res = await _employeeLocationsClient.GetEmployeeLocations(employeeID, wlOperatorId);
            // A failed call returns its errors without mapping any data.
            if (!res.Success)
            {
                return new ResponseDTO<List<EmployeeCompanyLocation>>(res.Errors);
            }
            var list = mapper.Map<List<EmployeeCompanyLocation>>(res.Data);
            foreach (var loc in list)
            {
                // Each location just loaded gets ObjectState Unchanged, whatever value the mapping
                // left, so every entry starts out as an unedited record.
                loc.ObjectState = ObjectState.Unchanged;
            }

            return new ResponseDTO<List<EmployeeCompanyLocation>>(list);
        }

        public async Task<ResponseDTO<EmployeeCompanyLocation>> UpdateEmployeeLocation(EmployeeCompanyLocation companyLocation, int wlOperatorId)
        {
            // Follows the same path as create: the model is mapped to a DTO for the client, and
            // the client's returned data is mapped back into a new model.
            var request = await _employeeLocationsClient.UpdateEmployeeLocation(mapper.Map<EmployeeCompanyLocationDTO>(companyLocation), wlOperatorId);
            if (!request.Success)
            {
                return new ResponseDTO<EmployeeCompanyLocation>(request.Errors);
            }
            return new ResponseDTO<EmployeeCompanyLocation>(mapper.Map<EmployeeCompanyLocation>(request.Data));
        }
    }

}
