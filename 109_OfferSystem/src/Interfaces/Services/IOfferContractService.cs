/*
 * Async access to offer contracts, scoped by operator, company and offer. Past the list overloads,
 * each call needs the full operator, company and offer ids plus the contract id, and results come
 * wrapped in ResponseDTO.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using CommonDTO;
using OfferSystem.Contracts.DTOs;
using OfferSystem.Presentations;

namespace OfferSystem.Interfaces.Services
{
    public interface IOfferContractService
    {
        /// <summary>
        /// The three list overloads narrow the scope step by step: first operator only, then
        /// company, then one offer.
        /// </summary>
        Task<ResponseDTO<List<OfferContract>>> GetOfferContracts(int wlOperatorId);

        Task<ResponseDTO<List<OfferContract>>> GetOfferContracts(int wlOperatorId, int companyId);

        Task<ResponseDTO<List<OfferContract>>> GetOfferContracts(int wlOperatorId, int companyId, int offerId);
        
        Task<ResponseDTO<OfferContract>> GetOfferContract(int wlOperatorId, int companyId, int offerId, int id);

        Task<ResponseDTO<OfferContract>> CreateOfferContract(int wlOperatorId, int companyId, int offerId, CreateOfferContractDTO dto);
     
        Task<ResponseDTO> ResendOfferContract(int wlOperatorId, int companyId, int offerId, int id);
        
        /// <summary>
        /// Voiding takes a reason string in addition to the contract's ids and returns no payload.
        /// </summary>
        Task<ResponseDTO> VoidOfferContract(int wlOperatorId, int companyId, int offerId, int id, string reason);
      
        /// <summary>
        /// The signed document comes back as a MemoryStream inside the ResponseDTO.
        /// </summary>
        Task<ResponseDTO<MemoryStream>> DownloadSignedOfferContract(int wlOperatorId, int companyId, int offerId, int id);
    }
}
