/*
 * Declares asynchronous reads of WebhookCallDTO records for an operator and company: a list
 * between two dates, or a single call by its long id.
 */
using CommonDTO;
using VelroRaSystem.Contracts.DTOs;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ApiClients.VelroRaAPI.Interfaces
{
    public interface IWebhookCallClient
    {
        Task<ResponseDTO<List<WebhookCallDTO>>> GetWebhookCalls(int wlOperatorId, int companyId, DateTime fromDate, DateTime toDate);
        Task<ResponseDTO<WebhookCallDTO>> GetWebhookCall(int wlOperatorId, int companyId, long id);
    }
}
