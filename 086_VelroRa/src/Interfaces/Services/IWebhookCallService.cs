/*
 * Declares one awaitable read of webhook calls for an operator and company between two dates,
 * wrapped in ResponseDTO.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CommonDTO;
using VelroRa.Presentations;
using VelroRaSystem.Contracts.DTOs;

namespace VelroRa.Interfaces.Services
{
    public interface IWebhookCallService
    {
        Task<ResponseDTO<List<WebhookCall>>> GetWebhookCalls(int wlOperatorId, int companyId, DateTime fromDate, DateTime toDate);
    }
}
