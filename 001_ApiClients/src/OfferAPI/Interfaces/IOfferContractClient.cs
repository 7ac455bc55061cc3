/*
 * Declares asynchronous operations on offer contracts: the three GetOfferContracts overloads each
 * add one more id, from operator to company to offer, and single-contract calls take all four ids.
 * Creation takes a CreateOfferContractDTO rather than OfferContractDTO, and the signed document is
 * returned as a MemoryStream.
 */
using CommonDTO;
using OfferSystem.Contracts.DTOs;

namespace ApiClients.OfferAPI.Interfaces;

public interface IOfferContractClient
{
    Task<ResponseDTO<List<OfferContractDTO>>> GetOfferContracts(int wlOperatorId);
    Task<ResponseDTO<List<OfferContractDTO>>> GetOfferContracts(int wlOperatorId, int companyId);
    Task<ResponseDTO<List<OfferContractDTO>>> GetOfferContracts(int wlOperatorId, int companyId, int offerId);
    Task<ResponseDTO<OfferContractDTO>> GetOfferContract(int wlOperatorId, int companyId, int offerId, int id);

    Task<ResponseDTO<OfferContractDTO>> CreateOfferContract(int wlOperatorId, int companyId, int offerId, CreateOfferContractDTO dto);
    Task<ResponseDTO> ResendOfferContract(int wlOperatorId, int companyId, int offerId, int id);
    /// <summary>
    /// The reason is passed as free text with the void request.
    /// </summary>
    Task<ResponseDTO> VoidOfferContract(int wlOperatorId, int companyId, int offerId, int id, string reason);
    Task<ResponseDTO<MemoryStream>> DownloadSignedOfferContract(int wlOperatorId, int companyId, int offerId, int id);
}
