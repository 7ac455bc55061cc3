/*
 * Async offer management under operator, company and order, with each operation returning a
 * ResponseDTO. Single-offer calls use OfferDetail while lists use Offer.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using CommonDTO;
using OfferSystem.Presentations;

namespace OfferSystem.Interfaces.Services
{
    public interface IOfferService
    {
        Task<ResponseDTO<List<Offer>>> GetOffers(int wlOperatorId, int companyId);

        /// <summary>
        /// Adding an order id narrows the company-wide listing to one order.
        /// </summary>
        Task<ResponseDTO<List<Offer>>> GetOffers(int wlOperatorId, int companyId, int orderId);

        Task<ResponseDTO<OfferDetail>> GetOffer(int wlOperatorId, int companyId, int orderId, int id);

        /// <summary>
        /// The offer document comes back as a MemoryStream in the ResponseDTO.
        /// </summary>
        Task<ResponseDTO<MemoryStream>> DownloadOffer(int wlOperatorId, int companyId, int orderId, int id);

        Task<ResponseDTO<OfferDetail>> CreateOffer(int wlOperatorId, int companyId, int orderId, OfferDetail offer);

        Task<ResponseDTO<OfferDetail>> UpdateOffer(int wlOperatorId, int companyId, int orderId, OfferDetail offer);

        /// <summary>
        /// Changes the status by passing a new status id rather than an OfferStatus object, and
        /// returns no payload.
        /// </summary>
        Task<ResponseDTO> UpdateOfferStatus(int wlOperatorId, int companyId, int orderId, int id, int newStatusId);

        Task<ResponseDTO> DeleteOffer(int wlOperatorId, int companyId, int orderId, int id);
    }
}
