/*
 * Declares normalizing one import batch, chosen by its billing type and batch id.
 */
using System.Threading.Tasks;
using CommonDTO;
using TaldeFen.Enums;

namespace GarvoMex.Services
{
    public interface INormalizationService
    {
        Task<ResponseDTO> NormalizeBatch(BillingType billingType, int batchId);
    }
}
