/*
 * Declares CallControlLogDTO list queries by operator, company and a fromDate to toDate range.
 */
using CommonDTO;
using VelroRaSystem.Contracts.DTOs;

namespace ApiClients.VelroRaAPI.Interfaces;

public interface ICallControlLogClient
{
    Task<ResponseDTO<List<CallControlLogDTO>>> GetCallControlLogs(int wlOperatorId, int companyId, DateTime fromDate, DateTime toDate);
}
