/*
 * Declares asynchronous get, create, update and delete for a WhitelabelContractConfigDTO per
 * wlOperatorId: reads and deletes take only the operator id, while create and update take the
 * whole DTO with no separate operator argument.
 */
using CommonDTO;
using OfferSystem.Contracts.DTOs;

namespace ApiClients.OfferAPI.Interfaces;

public interface IContractConfigurationClient
{
    Task<ResponseDTO<WhitelabelContractConfigDTO>> GetWhitelabelContractConfig(int wlOperatorId);
    Task<ResponseDTO<WhitelabelContractConfigDTO>> CreateWhitelabelContractConfig(WhitelabelContractConfigDTO dto);
    Task<ResponseDTO<WhitelabelContractConfigDTO>> UpdateWhitelabelContractConfig(WhitelabelContractConfigDTO dto);
    Task<ResponseDTO> DeleteWhitelabelContractConfig(int wlOperatorId);
}
