/*
 * Declares GetQueues per companyId, with showHidden required rather than defaulted.
 */
using CommonDTO;
using QueueService.Contracts.DTOs;

namespace ApiClients.QueueAPI.Interfaces;

public interface IQueueClient
{
    Task<ResponseDTO<List<QueueDTO>>> GetQueues(int companyId, bool showHidden);
}
