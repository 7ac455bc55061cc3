/*
 * Loads service fee lines for an operator and a period through the repository. One overload can
 * narrow the result to a single company. AutoMapper maps the returned DTO list to ServiceFeeLine
 * models. A failed response is rebuilt with only its errors, so nothing is mapped when Success is
 * false.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using AutoMapper;
using CommonDTO;
using ContractRating.Contracts.DTOs;
using CustomerContracts.Interfaces.Repositories;
using CustomerContracts.Interfaces.Services;
using CustomerContracts.Model;

namespace CustomerContracts.Services
{
public class ServiceFeeService : IServiceFeeService
{
    private readonly IServiceFeeRepository repository;
    private readonly IMapper mapper;

    public ServiceFeeService(IServiceFeeRepository repository, IMapper mapper)
    {
        this.repository = repository;
        this.mapper = mapper;
    }
    
    public async Task<ResponseDTO<List<ServiceFeeLine>>> GetServiceFees(int wlOperatorId, System.DateTime period)
    {
        ResponseDTO<List<ServiceFeeLineDTO>> response = await this.repository.GetServiceFees(wlOperatorId, period);
        if (!response.Success) return new ResponseDTO<List<ServiceFeeLine>>(response.Errors);
        // The whole list is mapped in one call, and the mapper's configuration decides how each
        // DTO becomes a ServiceFeeLine.
        return new ResponseDTO<List<ServiceFeeLine>>(mapper.Map<List<ServiceFeeLine>>(response.Data));
    }
    
    /// <summary>
    /// Follows the same flow as the overload above, with companyId also passed to the repository.
    /// </summary>
    public async Task<ResponseDTO<List<ServiceFeeLine>>> GetServiceFees(int wlOperatorId, int companyId, System.DateTime period)
    {
        ResponseDTO<List<ServiceFeeLineDTO>> response = await this.repository.GetServiceFees(wlOperatorId, companyId, period);
        if (!response.Success) return new ResponseDTO<List<ServiceFeeLine>>(response.Errors);
        return new ResponseDTO<List<ServiceFeeLine>>(mapper.Map<List<ServiceFeeLine>>(response.Data));
    }
}
}
