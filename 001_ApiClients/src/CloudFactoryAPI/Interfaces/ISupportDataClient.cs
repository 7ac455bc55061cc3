/*
 * Contract for fetching Cloud Factory support data for one wlOperatorId.
 */
using CloudFactorySystem.Contracts.DTOs;
using CommonDTO;

namespace ApiClients.CloudFactoryAPI.Interfaces;

public interface ISupportDataClient
{
    public Task<ResponseDTO<SupportDataDTO?>> GetSupportData(int wlOperatorId);
}
