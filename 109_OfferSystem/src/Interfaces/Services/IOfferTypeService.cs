using System.Collections.Generic;
using System.Threading.Tasks;
using CommonDTO;
using OfferSystem.Presentations;

namespace OfferSystem.Interfaces.Services
{
    /// <summary>
    /// Offer types have no operator scope, unlike the type settings.
    /// </summary>
    public interface IOfferTypeService
    {
        Task<ResponseDTO<List<OfferType>>> GetOfferTypes();
        Task<ResponseDTO<OfferType>> CreateOfferType(OfferType offerType);
        Task<ResponseDTO<OfferType>> UpdateOfferType(OfferType offerType);
        Task<ResponseDTO> DeleteOfferType(int id);
    }
}
