/*
 * Declares reads of service fee lines for a period, either across an operator or narrowed to one
 * company. Both return a list.
 */
using CommonDTO;
using ContractRating.Contracts.DTOs;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CustomerContracts.Interfaces.Repositories
{

    public interface IServiceFeeRepository
    {
        Task<ResponseDTO<List<ServiceFeeLineDTO>>> GetServiceFees(int wlOperatorId, DateTime period);
        Task<ResponseDTO<List<ServiceFeeLineDTO>>> GetServiceFees(int wlOperatorId, int companyId, DateTime period);
    }
}
