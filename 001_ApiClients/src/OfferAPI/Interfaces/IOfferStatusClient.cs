/*
 * Declares asynchronous CRUD for OfferStatusDTO with no operator or company parameter, so statuses
 * are listed and changed without any wlOperatorId scope.
 */
using CommonDTO;
using OfferSystem.Contracts.DTOs;

namespace ApiClients.OfferAPI.Interfaces;

public interface IOfferStatusClient
{
    Task<ResponseDTO<List<OfferStatusDTO>>> GetOfferStatuses();
    Task<ResponseDTO<OfferStatusDTO>> CreateOfferStatus(OfferStatusDTO offerStatus);
    Task<ResponseDTO<OfferStatusDTO>> UpdateOfferStatus(OfferStatusDTO offerStatus);
    Task<ResponseDTO> DeleteOfferStatus(int id);
}
