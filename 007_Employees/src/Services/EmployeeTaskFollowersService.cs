/*
 * Bridges the employee task follower API client and the EmployeeTaskFollowers presentation model.
 * Each method awaits one client call. A failed response is rewrapped, with its Errors, into a
 * ResponseDTO of the presentation type, and a successful one has its Data mapped through
 * AutoMapper. The create path also maps the outgoing model to EmployeeTaskFollowerDTO first, so
 * the mapper must have both directions configured.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using AutoMapper;
using CommonDTO;
using CommonDTO.Extensions;
using EmployeeService.Contracts.DTOs;
using Employees.Presentations;
using Employees.Repositories.Interfaces;
using Employees.Services.Interfaces;

namespace Employees.Services
{
    public class EmployeeTaskFollowersService : IEmployeeTaskFollowersService
    {
        private readonly IEmployeeTaskFollowersClient _employeeTaskFollowersClient;
        private readonly AutoMapper.IMapper mapper;

        public EmployeeTaskFollowersService(IEmployeeTaskFollowersClient _employeeTaskFollowersClient, AutoMapper.IMapper mapper)
        {
            this._employeeTaskFollowersClient = _employeeTaskFollowersClient;
            this.mapper = mapper;
        }

        public async Task<ResponseDTO<EmployeeTaskFollowers>> CreateEmployeeTaskFollowers(EmployeeTaskFollowers employeeTaskFollower)
        {
            var request = await _employeeTaskFollowersClient.CreateEmployeeTaskFollowers(mapper.Map<EmployeeTaskFollowerDTO>(employeeTaskFollower));
            if (!request.Success)
            {
                return new ResponseDTO<EmployeeTaskFollowers>(request.Errors);
            }
            return new ResponseDTO<EmployeeTaskFollowers>(mapper.Map<EmployeeTaskFollowers>(request.Data));
        }

        /// <summary>
        /// The delete response's Data is mapped and returned just like a created record. The class
        /// holds no list, so nothing local needs updating after a delete.
        /// </summary>
        public async Task<ResponseDTO<EmployeeTaskFollowers>> DeleteEmployeeTaskFollowers(int employeeID, int followersID)
        {
            var request = await _employeeTaskFollowersClient.DeleteEmployeeTaskFollowers(employeeID, followersID);
            if (!request.Success)
            {
                return new ResponseDTO<EmployeeTaskFollowers>(request.Errors);
            }
            return new ResponseDTO<EmployeeTaskFollowers>(mapper.Map<EmployeeTaskFollowers>(request.Data));
        }

        public async Task<ResponseDTO<List<EmployeeTaskFollowers>>> GetEmployeeTaskFollowers(int employeeID)
        {
            var request = await _employeeTaskFollowersClient.GetEmployeeTaskFollowers(employeeID);
            if (!request.Success)
            {
                return new ResponseDTO<List<EmployeeTaskFollowers>>(request.Errors);
            }
            return new ResponseDTO<List<EmployeeTaskFollowers>>(mapper.Map<List<EmployeeTaskFollowers>>(request.Data));
        }

        /// <summary>
        /// Takes the same employee id as GetEmployeeTaskFollowers but calls a different client
        /// endpoint, GetEmployeeTaskFollowedBy. Its data is mapped to the same model list type, so
        /// both queries share one result shape.
        /// </summary>
        public async Task<ResponseDTO<List<EmployeeTaskFollowers>>> GetEmployeeTaskFollowedBy(int employeeID)
        {
            var request = await _employeeTaskFollowersClient.GetEmployeeTaskFollowedBy(employeeID);
            if (!request.Success)
            {
                return new ResponseDTO<List<EmployeeTaskFollowers>>(request.Errors);
            }
            return new ResponseDTO<List<EmployeeTaskFollowers>>(mapper.Map<List<EmployeeTaskFollowers>>(request.Data));
        }
    }
}
