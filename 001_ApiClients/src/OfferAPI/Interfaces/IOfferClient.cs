/*
 * Declares asynchronous operations on offers nested under operator, company and order: listing,
 * reading, downloading, creating, updating, status changes and deletion. Every method repeats
 * wlOperatorId and companyId, and single-offer calls add orderId and the offer id.
 */
using CommonDTO;
using OfferSystem.Contracts.DTOs;

namespace ApiClients.OfferAPI.Interfaces;

public interface IOfferClient
{
    Task<ResponseDTO<List<OfferDTO>>> GetOffers(int wlOperatorId, int companyId);
    Task<ResponseDTO<List<OfferDTO>>> GetOffers(int wlOperatorId, int companyId, int orderId);
    Task<ResponseDTO<OfferDetailDTO>> GetOffer(int wlOperatorId, int companyId, int orderId, int id);
    /// <summary>
    /// The offer document comes back as a MemoryStream inside the envelope rather than as a DTO.
    /// </summary>
    Task<ResponseDTO<MemoryStream>> DownloadOffer(int wlOperatorId, int companyId, int orderId, int id);

    Task<ResponseDTO<OfferDetailDTO>> CreateOffer(int wlOperatorId, int companyId, int orderId, OfferDetailDTO offer);
    Task<ResponseDTO<OfferDetailDTO>> UpdateOffer(int wlOperatorId, int companyId, int orderId, OfferDetailDTO offer);
    /// <summary>
    /// Takes a bare status id rather than an OfferStatusDTO.
    /// </summary>
    Task<ResponseDTO> UpdateOfferStatus(int wlOperatorId, int companyId, int orderId, int id, int newStatusId);
    Task<ResponseDTO> DeleteOffer(int wlOperatorId, int companyId, int orderId, int id);
}
