/*
 * Declares asynchronous CRUD for OfferTypeDTO; as with offer statuses, no method takes a
 * wlOperatorId, and deletion needs only the type id.
 */
using CommonDTO;
using OfferSystem.Contracts.DTOs;

namespace ApiClients.OfferAPI.Interfaces;

public interface IOfferTypeClient
{
    Task<ResponseDTO<List<OfferTypeDTO>>> GetOfferTypes();
    Task<ResponseDTO<OfferTypeDTO>> CreateOfferType(OfferTypeDTO OfferType);
    Task<ResponseDTO<OfferTypeDTO>> UpdateOfferType(OfferTypeDTO OfferType);
    Task<ResponseDTO> DeleteOfferType(int id);
}
