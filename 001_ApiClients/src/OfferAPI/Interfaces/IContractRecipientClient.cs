/*
 * Declares asynchronous CRUD for ContractRecipientDTO: listing is by wlOperatorId, delete needs
 * both wlOperatorId and the recipient id, and create and update pass only the DTO with no separate
 * operator argument.
 */
using CommonDTO;
using OfferSystem.Contracts.DTOs;

namespace ApiClients.OfferAPI.Interfaces;

public interface IContractRecipientClient
{
    Task<ResponseDTO<List<ContractRecipientDTO>>> GetContractRecipients(int wlOperatorId);
    Task<ResponseDTO<ContractRecipientDTO>> CreateContractRecipient(ContractRecipientDTO contractRecipient);
    Task<ResponseDTO<ContractRecipientDTO>> UpdateContractRecipient(ContractRecipientDTO contractRecipient);
    Task<ResponseDTO> DeleteContractRecipient(int wlOperatorId, int id);
}
