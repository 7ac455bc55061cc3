/*
 * Declares listing, deletion and a single combined create-or-update call for OfferTypeConfigDTO,
 * each taking wlOperatorId; there are no separate create and update methods.
 */
using CommonDTO;
using OfferSystem.Contracts.DTOs;

namespace ApiClients.OfferAPI.Interfaces;

public interface IOfferTypeConfigClient
{
    Task<ResponseDTO<List<OfferTypeConfigDTO>>> GetOfferTypeConfigs(int wlOperatorId);
    Task<ResponseDTO<OfferTypeConfigDTO>> CreateOrUpdateOfferTypeConfig(int wlOperatorId, OfferTypeConfigDTO config);
    Task<ResponseDTO> DeleteOfferTypeConfig(int wlOperatorId, int id);
}
