/*
 * Async create, read, update and delete for offer statuses. Unlike the other services here, no
 * call takes an operator id, so the statuses are not scoped by operator.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using CommonDTO;
using OfferSystem.Presentations;

namespace OfferSystem.Interfaces.Services
{
    public interface IOfferStatusService
    {
        Task<ResponseDTO<List<OfferStatus>>> GetOfferStatuses();
        Task<ResponseDTO<OfferStatus>> CreateOfferStatus(OfferStatus offerStatus);
        Task<ResponseDTO<OfferStatus>> UpdateOfferStatus(OfferStatus offerStatus);
        Task<ResponseDTO> DeleteOfferStatus(int id);
    }
}
