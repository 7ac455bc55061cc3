/*
 * Fetches a company's employees from the repository and converts them to presentation Employee
 * objects with AutoMapper, wrapped in a ResponseDTO. A failed repository response is passed on as
 * a new ResponseDTO carrying only its Errors, so Data is mapped only on success.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using CommonDTO;
using TeamsPresence.Interfaces.Repositories;
using TeamsPresence.Interfaces.Services;
using AutoMapper;
using TeamsPresence.Presentation;

namespace TeamsPresence.Services;

public class EmployeeService : IEmployeeService
{
    private readonly IEmployeeRepository repository;
    private readonly IMapper mapper;

    public EmployeeService(IEmployeeRepository repository, IMapper mapper)
    {
        this.repository = repository;
        this.mapper = mapper;
    }

    public async Task<ResponseDTO<List<Employee>>> GetEmployees(int companyId)
    {
        var response = await repository.GetEmployees(companyId);

        if (!response.Success)
        {
            return new ResponseDTO<List<Employee>>(response.Errors);
        }

        return new ResponseDTO<List<Employee>>(mapper.Map<List<Employee>>(response.Data));
    }
}
