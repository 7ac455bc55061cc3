/*
 * The service-side counterpart of the service fee repository. It returns ServiceFeeLine models for
 * either an operator's period or one company's period.
 */
using CommonDTO;
using CustomerContracts.Model;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CustomerContracts.Interfaces.Services
{
    public interface IServiceFeeService
    {
        Task<ResponseDTO<List<ServiceFeeLine>>> GetServiceFees(int wlOperatorId, DateTime period);
        Task<ResponseDTO<List<ServiceFeeLine>>> GetServiceFees(int wlOperatorId, int companyId, DateTime period);
    }
}
