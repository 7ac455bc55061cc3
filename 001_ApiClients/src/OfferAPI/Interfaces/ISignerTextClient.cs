/*
 * Declares asynchronous CRUD for SignerTextDTO in which every method takes wlOperatorId; create
 * and update pass it next to the DTO, and single reads and deletes add the text id.
 */
using CommonDTO;
using OfferSystem.Contracts.DTOs;

namespace ApiClients.OfferAPI.Interfaces;

public interface ISignerTextClient
{
    Task<ResponseDTO<List<SignerTextDTO>>> GetSignerTexts(int wlOperatorId);
    Task<ResponseDTO<SignerTextDTO>> GetSignerText(int wlOperatorId, int id);
    Task<ResponseDTO<SignerTextDTO>> CreateSignerText(int wlOperatorId, SignerTextDTO signerText);
    Task<ResponseDTO<SignerTextDTO>> UpdateSignerText(int wlOperatorId, SignerTextDTO signerText);
    Task<ResponseDTO> DeleteSignerText(int wlOperatorId, int id);
}
