/*
 * Declares list reads, a single create-or-update call and deletes of offer type configs, each
 * result wrapped in a ResponseDTO.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using CommonDTO;
using OfferSystem.Presentations;

namespace OfferSystem.Interfaces.Services
{
    /// <summary>
    /// Offer type settings are kept per operator.
    /// </summary>
    public interface IOfferTypeConfigService
    {
        Task<ResponseDTO<List<OfferTypeConfig>>> GetOfferTypeConfigs(int wlOperatorId);
        Task<ResponseDTO<OfferTypeConfig>> CreateOrUpdateOfferTypeConfig(int wlOperatorId, OfferTypeConfig config);
        Task<ResponseDTO> DeleteOfferTypeConfig(int wlOperatorId, int id);
    }
}
