/*
 * Declares the lookup of one company's queue calls between two dates, returned as presentation
 * rows in a ResponseDTO.
 */
using CommonDTO;
using Statistics.Presentations;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Statistics.Interfaces.Services
{
    public interface IQueueCallbackService
    {
        Task<ResponseDTO<List<QueueCallToCustomer>>> GetQueueCalls(int companyId, DateTime fromDate, DateTime toDate);
    }
}
